/*
 * Polls the device for the status of an upload. When the status byte is 1 or 2, it sets
 * Form1.flag_i and shows the result in Form1's list and progress bar. The query gets a CRC over
 * four bytes and is sent with up to three tries while the channel lock is held.
 */
using GarteVia.communication;

namespace GarteVia.action
{
    //升级功能码F3
    public class Action_F3 : IAction
    {
        /// <summary>
        /// 执行类型F3定义的动作
        /// </summary>
        /// <param name="entity0">tag实体实例</param>
        /// <returns>是否成功</returns>
        public bool doRead(EntityBase entity0)
        {
            if (!Form1.getInstance().newclient.Connected)
            {
                return false;
            }
            EntityModbus entity = (EntityModbus)entity0;
            byte[] retBytes = null;
            bool retB = false;
            lock (CCommModbus.getInstance().obj)
            {
                ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 4);
                entity.read_inquire[4] = (byte)(crc16 >> 8);
                entity.read_inquire[5] = (byte)(crc16 & 0xFF);
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                    {
                        continue;
                    }
                    retBytes = CCommModbus.getInstance().rcv_msg(6, entity);
                    if (retBytes != null)
                    {
                        break;
                    }
                }
                if (retBytes == null)
                {
                    return false;
                }

                if (retBytes != null && retBytes.Length >= 4)
                {
                    // Only status 1 or 2 starts the UI update; any other status returns true and
                    // has no other effect.
                    if (retBytes[3] == 1 || retBytes[3] == 2)
                    {
                        Form1.getInstance().flag_i = true;
                        Form1.getInstance().BeginInvoke(new DelegateUpdateValue(updateValue), entity, (int)retBytes[3]);
                    }
                    retB = true;
                }
            }
            return retB;
        }
        public bool doWrite(EntityBase entity0)
        {
            return false;
        }

        public delegate void DelegateUpdateValue(EntityBase entity, int data);
        /// <summary>
        /// Runs on the form's thread through BeginInvoke. The bar maximum becomes binData.Length /
        /// 128 + 1, so 1000 bytes gives 8. Status 1 adds a success entry and fills the bar; status
        /// 2 adds a failure entry and leaves the bar as it is. In both cases page_id is reset to 0
        /// and timer1 is stopped.
        /// </summary>
        public void updateValue(GarteVia.communication.EntityBase entity, int data)
        {
            System.Windows.Forms.ListViewItem item = null;
            string re = "";
            Form1.getInstance().progressBar1.Maximum = Form1.getInstance().binData.Length / 128 + 1;
            if (data == 1)
            {
                re = "升级成功";
                item = new System.Windows.Forms.ListViewItem(re);
                Form1.getInstance().listView1.Items.Add(item);
                Form1.getInstance().progressBar1.Value = Form1.getInstance().progressBar1.Maximum;
            }
            else if (data == 2)
            {
                re = "升级失败";
                item = new System.Windows.Forms.ListViewItem(re);
                Form1.getInstance().listView1.Items.Add(item);
            }
            Form1.getInstance().page_id = 0;
            Form1.getInstance().timer1.Enabled = false;
        }
    }
}

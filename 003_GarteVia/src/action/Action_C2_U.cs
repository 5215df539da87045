/*
 * Reads one counter value for the I/O channel selected on Form1, formats it with the decimal
 * places the device reports, and posts the text to the tag's control when it has changed. On every
 * call, request byte 4 is overwritten with Form1's IO_num before the CRC is computed.
 */
using System;
using GarteVia.communication;
using GarteVia.util;
using System.Windows.Forms;

namespace GarteVia.action
{
    //C2的计数器功能码
    public class Action_C2_U : IAction
    {
        /// <summary>
        /// 执行类型C2_U定义的动作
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
                // Setting byte 4 must come before the CRC, because the CRC covers bytes 0–5.
                entity.read_inquire[4] = Form1.getInstance().IO_num;
                ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 6);
                entity.read_inquire[6] = (byte)(crc16 >> 8);
                entity.read_inquire[7] = (byte)(crc16 & 0xFF);
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                    {
                        continue;
                    }
                    // The reply size is a fixed 11 bytes, whatever para_num holds.
                    retBytes = CCommModbus.getInstance().rcv_msg(11, entity);
                    if (retBytes != null)
                    {
                        break;
                    }
                }
                if (retBytes == null)
                {
                    return false;
                }

                if (retBytes != null && retBytes.Length >= 7)
                {
                    String st = "";
                    ushort x = ByteUtil.toUInt16(ByteUtil.subBytes(retBytes, 6, 2));
                    // Byte 8 gives the decimal places from 0 to 4; for example, x = 5 with type 1
                    // formats as "0.5". Other types leave st empty.
                    int type = retBytes[8];

                    if (type == 0)
                    {
                        st = x.ToString();
                    }
                    else if (type == 1)
                    {
                        st = Math.Round(x / 10.0, 1).ToString("0.0");
                    }
                    else if (type == 2)
                    {
                        st = Math.Round(x / 100.0, 2).ToString("0.00");
                    }
                    else if (type == 3)
                    {
                        st = Math.Round(x / 1000.0, 3).ToString("0.000");
                    }
                    else if (type == 4)
                    {
                        st = Math.Round(x / 10000.0, 4).ToString("0.0000");
                    }
                    // An update is posted only when the formatted text differs. BeginInvoke runs
                    // updateValue on the form's UI thread without waiting for it.
                    if (st != entity.component.Text)
                    {
                        //更新值界面
                        Form1.getInstance().BeginInvoke(new DelegateUpdateValue(updateValue), entity, st);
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

        public delegate void DelegateUpdateValue(EntityBase entity, String str);
        /// <summary>
        /// Called on the UI thread through BeginInvoke; it only assigns the text.
        /// </summary>
        public void updateValue(GarteVia.communication.EntityBase entity, String str)
        {
            entity.component.Text = str;
        }
    }
}

/*
 * Reads one value from the device and stores its raw 16-bit form on the entity. It formats the
 * value with the number of decimal places the device reports and posts the text to the tag's UI
 * control when it has changed. The request gets its CRC, is sent with up to three tries and is
 * parsed, all while the shared channel lock is held.
 */
using System;
using GarteVia.communication;
using GarteVia.util;

namespace GarteVia.action
{
    public class Action_C2 : IAction
    {
        /// <summary>
        /// 执行类型C2定义的动作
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
                // CRC over request bytes 0–5, stored high byte first in bytes 6 and 7.
                ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 6);
                entity.read_inquire[6] = (byte)(crc16 >> 8);
                entity.read_inquire[7] = (byte)(crc16 & 0xFF);
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                    {
                        continue;
                    }
                    // The size asked of rcv_msg grows by three bytes per parameter: 8 + 3 ×
                    // para_num, so 11 for one parameter.
                    retBytes = CCommModbus.getInstance().rcv_msg(8 + 3 *entity.para_num, entity);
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
                    entity.data = ByteUtil.toUInt16(ByteUtil.subBytes(retBytes, 6, 2));
                    ushort x = ByteUtil.toUInt16(ByteUtil.subBytes(retBytes, 6, 2));
                    // Reply byte 8 selects the decimals: x is divided by 10 to the power of type
                    // and rounded, so x = 1234 with type 2 gives "12.34". A type above 4 leaves st
                    // empty.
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
                    // The UI is updated only when the text differs. BeginInvoke makes the change
                    // on the form's thread without blocking this read.
                    if (entity.component.Text != null)
                    {
                        if (st != entity.component.Text)
                        {
                            //更新值界面
                            Form1.getInstance().BeginInvoke(new DelegateUpdateValue(updateValue), entity, st);
                        }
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
        public void updateValue(GarteVia.communication.EntityBase entity, String str)
        {
            entity.component.Text = str;
        }
    }
}

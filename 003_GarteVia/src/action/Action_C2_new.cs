/*
 * Reads one value and stores its raw 16-bit form in entity.data, with no formatting and no UI
 * change. The reply size is 8 + 3 × para_num. A reply starting with 0xDD counts as failure and
 * leaves entity.data unchanged.
 */
using GarteVia.communication;
using GarteVia.util;
using System.Windows.Forms;

namespace GarteVia.action
{
    //C2的新功能码，只读值不读小数点
    public class Action_C2_new : IAction
    {
        /// <summary>
        /// 执行类型C2_new定义的动作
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
                // CRC over request bytes 0–5, high byte first into bytes 6 and 7; up to three
                // tries while the channel lock is held.
                ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 6);
                entity.read_inquire[6] = (byte)(crc16 >> 8);
                entity.read_inquire[7] = (byte)(crc16 & 0xFF);
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                    {
                        continue;
                    }
                    retBytes = CCommModbus.getInstance().rcv_msg(8 + 3 * entity.para_num, entity);
                    if (retBytes != null)
                    {
                        break;
                    }
                }
            }
            if (retBytes == null)
            {
                return false;
            }

            // A reply shorter than five bytes returns false.
            if (retBytes != null && retBytes.Length >= 5)
            {
                if(retBytes[0] == 0xDD)
                {
                    retB = false;
                }
                else
                {
                    // The value comes from reply bytes 6 and 7.
                    entity.data = ByteUtil.toUInt16(ByteUtil.subBytes(retBytes, 6, 2));
                    retB = true;
                }
                
            }
            return retB;
        }
        public bool doWrite(EntityBase entity0)
        {
            return false;
        }
    }
}

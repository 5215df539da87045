/*
 * Sends a fixed read request for a tag entity over the shared Modbus channel and reports whether a
 * reply arrived; nothing from the reply is kept. The request gets its CRC and is retried while the
 * channel lock is held, and the write side always reports failure.
 */
using GarteVia.communication;

namespace GarteVia.action
{
    public class Action_A : IAction
    {
        /// <summary>
        /// 执行类型A定义的动作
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
                // The CRC covers the first four request bytes and goes high byte first into bytes
                // 4 and 5, which makes a six-byte request.
                ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 4);
                entity.read_inquire[4] = (byte)(crc16 >> 8);
                entity.read_inquire[5] = (byte)(crc16 & 0xFF);
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                    {
                        continue;
                    }
                    retBytes = CCommModbus.getInstance().rcv_msg(8, entity);
                    if (retBytes != null)
                    {
                        break;
                    }
                }
            }
            if (retBytes == null)
            {
                retB = false;
            }
            // Success needs only a reply of at least five bytes; the reply's content is never
            // inspected.
            if (retBytes != null && retBytes.Length >= 5)
            {
                retB = true;
            }
            return retB;
        }
        public bool doWrite(EntityBase entity0)
        {
            return false;
        }
    }
}

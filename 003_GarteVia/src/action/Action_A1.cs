/*
 * Sends a short read request for a tag entity and reports success when a reply comes back that
 * does not start with 0xDD. The rest of the reply is discarded, and writes always fail.
 */
using GarteVia.communication;

namespace GarteVia.action
{
    /// <summary>
    /// 指令FF速度平滑曲线
    /// </summary>
    public class Action_A1 : IAction
    {
        /// <summary>
        /// 执行类型A1定义的动作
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
                // Only three header bytes go into the CRC, which lands high byte first in bytes 3
                // and 4. send_msg is told to send 5 bytes, so nothing past the CRC goes out.
                ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 3);
                entity.read_inquire[3] = (byte)(crc16 >> 8);
                entity.read_inquire[4] = (byte)(crc16 & 0xFF);

                // Up to three tries while the channel lock is held, so no other action's exchange
                // can interleave with this one.
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(5, entity.read_inquire) == false)
                    {
                        continue;
                    }
                    retBytes = CCommModbus.getInstance().rcv_msg(10, entity);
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

            if (retBytes != null && retBytes.Length >= 5)
            {
                if (retBytes[0] == 0xDD)
                {
                    retB = false;
                }
                else
                {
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

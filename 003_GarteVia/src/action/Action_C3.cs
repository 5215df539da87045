/*
 * Reads an erase count from the device into Form1.erase_num, and writes the value of
 * Form2.erase_plc back to the device. In both directions the entity's prepared request gets its
 * CRC and is sent with up to three tries while the shared channel lock is held, then the code
 * waits for a reply of fixed size.
 */
using GarteVia.communication;
using GarteVia.util;
using System.Windows.Forms;

namespace GarteVia.action
{
    //C3 功能码
    public class Action_C3 : IAction
    {
        /// <summary>
        /// 执行类型C3定义的动作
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
                ushort crc16 = CCommModbus.CRC16(entity.read_inquire, 0, 6);
                entity.read_inquire[6] = (byte)(crc16 >> 8);
                entity.read_inquire[7] = (byte)(crc16 & 0xFF);
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(entity.read_inquire) == false)
                    {
                        continue;
                    }
                    // A reply of at least seven bytes counts as success; reply bytes 6 and 7 give
                    // the 16-bit value.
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
                    Form1.getInstance().erase_num = ByteUtil.toUInt16(ByteUtil.subBytes(retBytes, 6, 2));
                    retB = true;
                }
            }
            return retB;
        }
        public bool doWrite(EntityBase entity0)
        {
            if (!Form1.getInstance().newclient.Connected)
            {
                return false;
            }
            // The data bytes of the write request are filled before the lock is taken, so only the
            // CRC and the exchange run under it.
            EntityModbus entity = (EntityModbus)entity0;
            byte[] retBytes = null;
            // erase_plc is cast to ushort and placed in write bytes 6 and 7 in ByteUtil's byte
            // order. The CRC that follows covers bytes 0–7 and lands in bytes 8 and 9.
            byte[] data1 = ByteUtil.to2Bytes((ushort)Form2.getInstance().erase_plc);
            entity.write_inquire[6] = data1[0];
            entity.write_inquire[7] = data1[1];

            lock (CCommModbus.getInstance().obj)
            {
                ushort crc16 = CCommModbus.CRC16(entity.write_inquire, 0, 8);
                entity.write_inquire[8] = (byte)(crc16 >> 8);
                entity.write_inquire[9] = (byte)(crc16 & 0xFF);
                for (int i = 0; i < 3; i++)
                {
                    if (CCommModbus.getInstance().send_msg(entity.write_inquire) == false)
                    {
                        continue;
                    }
                    // The write reply size is 9 bytes.
                    retBytes = CCommModbus.getInstance().rcv_msg(9, entity);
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

            // The write succeeds only when reply byte 6 is zero; any other value there is reported
            // as failure.
            if (retBytes[6] == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public delegate void DelegateUpdateValue(EntityBase entity, int index);
        public void updateValue(GarteVia.communication.EntityBase entity, int index)
        {
            if (index == 1)
            {
            }
            else if (index == 13)
            {
            }
        }
    }
}

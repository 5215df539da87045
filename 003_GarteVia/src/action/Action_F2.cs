/*
 * Announces an upload to the device. The image length and the entity's type byte are placed in the
 * write request, which gets its CRC and is sent with up to three tries while the channel lock is
 * held. Reply byte 3 is saved as Form1.up_flag.
 */
using System;
using System.Text;
using GarteVia.communication;
using GarteVia.util;
using System.Windows.Forms;

namespace GarteVia.action
{
    //F2 功能码
    public class Action_F2 : IAction
    {
        public bool doRead(EntityBase entity0)
        {
            return false;
        }
        public bool doWrite(EntityBase entity0)
        {
            if (!Form1.getInstance().newclient.Connected)
            {
                return false;
            }
            EntityModbus entity = (EntityModbus)entity0;
            byte[] retBytes = null;
            bool retB = false;
            // The length of binData goes to bytes 3–6 in BitConverter's machine byte order, and
            // the type goes to byte 7. The CRC over bytes 0–7 fills bytes 8 and 9.
            ByteUtil.copyBytes(System.BitConverter.GetBytes(Form1.getInstance().binData.Length), 0, 4, entity.write_inquire, 3);
            entity.write_inquire[7] = entity.type;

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
                // The reply size is six bytes; at least four are needed to read byte 3.
                if (retBytes != null && retBytes.Length >= 4)
                {
                    Form1.getInstance().up_flag = retBytes[3];
                    retB = true;
                }
            }
            return retB;
        }
    }
}

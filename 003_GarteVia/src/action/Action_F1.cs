/*
 * Uploads the firmware image held in Form1.binData as numbered packets of up to 120 bytes and
 * updates Form1's progress bar. Each packet puts its index and payload into the entity's write
 * buffer, adds a CRC and is sent with up to three tries while the channel lock is held. Reply byte
 * 7 is stored as complete_index. A full packet with no reply after three tries stops the upload
 * with false; the final partial packet instead sets the result to false.
 */
using System;
using System.Text;
using GarteVia.communication;
using GarteVia.util;
using System.Windows.Forms;


namespace GarteVia.action
{
    //升级功能码F1 升级命令包
    public class Action_F1 : IAction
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

            // Example: a 250-byte image gives n = 2 full packets (indexes 0 and 1), and res = 10
            // bytes are sent as packet 2.
            int n = Form1.getInstance().binData.Length / 120;
            int res = Form1.getInstance().binData.Length % 120;
            // Progress bar changes are posted with BeginInvoke, so they run on the form's thread
            // while this loop keeps sending.
            Form1.getInstance().BeginInvoke(new Action<int>(value => Form1.getInstance().progressBar1.Value = value), 0);
            Form1.getInstance().BeginInvoke(new Action<int>(value => Form1.getInstance().progressBar1.Maximum = value), n + 1 + 1000);

            for (int i2 = 0; i2 < n; i2++)
            {
                // The packet index is written into buffer bytes 3–6 as four bytes from
                // BitConverter, which follow the machine's byte order.
                byte[] d12 = System.BitConverter.GetBytes(i2);
                retBytes = null;

                ByteUtil.copyBytes(d12, 0, 4, entity.write_inquire, 3);
                // The payload fills bytes 7–126, and the CRC over bytes 0–126 goes to bytes 127
                // and 128. Bytes 0–2 keep whatever the entity already holds.
                ByteUtil.copyBytes(Form1.getInstance().binData, i2 * 120, 120, entity.write_inquire, 7);

                lock (CCommModbus.getInstance().obj)
                {
                    ushort crc16 = CCommModbus.CRC16(entity.write_inquire, 0, 127);
                    entity.write_inquire[127] = (byte)(crc16 >> 8);
                    entity.write_inquire[128] = (byte)(crc16 & 0xFF);
                    for (int i = 0; i < 3; i++)
                    {
                        if (CCommModbus.getInstance().send_msg(entity.write_inquire) == false)
                        {
                            continue;
                        }
                        if (i2 + 1 == n)
                        {
                            retBytes = CCommModbus.getInstance().rcv_msg(10, entity);
                        }
                        else
                        {
                            retBytes = CCommModbus.getInstance().rcv_msg(10, entity);
                        }
                        if (retBytes != null)
                        {
                            break;
                        }
                    }
                    // If a packet fails after all retries, the upload stops and reports failure.
                    if (retBytes == null)
                    {
                        return false;
                    }

                    if (retBytes != null && retBytes.Length >= 4)
                    {
                        Form1.getInstance().complete_index = retBytes[7];
                        retB = true;
                        Form1.getInstance().BeginInvoke(new Action<int>(value => Form1.getInstance().progressBar1.Value = value), i2);
                    }
                }
            }

            if (res != 0)
            {
                // The partial packet uses index n and a shorter frame: the CRC covers res + 7
                // bytes and send_msg sends res + 9 bytes. With res = 10, that is a 19-byte frame.
                byte[] d2 = System.BitConverter.GetBytes(n);
                retBytes = null;
                ByteUtil.copyBytes(d2, 0, 4, entity.write_inquire, 3);
                ByteUtil.copyBytes(Form1.getInstance().binData, n * 120, res, entity.write_inquire, 7);

                lock (CCommModbus.getInstance().obj)
                {
                    ushort crc161 = CCommModbus.CRC16(entity.write_inquire, 0, res + 7);
                    entity.write_inquire[res + 7] = (byte)(crc161 >> 8);
                    entity.write_inquire[res + 8] = (byte)(crc161 & 0xFF);
                    for (int i1 = 0; i1 < 3; i1++)
                    {
                        if (CCommModbus.getInstance().send_msg(res + 9, entity.write_inquire) == false)
                        {
                            continue;
                        }
                        retBytes = CCommModbus.getInstance().rcv_msg(10, entity);
                        if (retBytes != null)
                        {
                            break;
                        }
                    }
                    if (retBytes == null)
                    {
                        retB = false;
                    }

                    if (retBytes != null && retBytes.Length >= 4)
                    {
                        Form1.getInstance().complete_index = retBytes[7];
                        retB = true;
                    }
                }

            }
            // With an empty image nothing is sent and the result is false. When res is 0, the
            // result is true once any full packet got a reply of at least four bytes.
            return retB;
        }
    }
}

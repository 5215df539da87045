using System;
using System.Net.Sockets;
using GarteVia.util;

namespace GarteVia.communication
{
    /// <summary>
    /// The link to the device over Form1.newclient; every exchange holds obj.
    /// </summary>
    public class CCommModbus
    {
        private static readonly CCommModbus instance = new CCommModbus();
        public object obj = new object();

        public static CCommModbus getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Modbus CRC16 of buf[start, start+count); the callers put the high byte first, so the value
        /// returned holds the byte sent first (the CRC's low byte) in its high byte.
        /// </summary>
        public static ushort CRC16(byte[] buf, int start, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= buf[i];
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return (ushort)((crc << 8) | (crc >> 8));
        }

        public bool send_msg(byte[] frame)
        {
            return send_msg(frame.Length, frame);
        }

        public bool send_msg(int length, byte[] frame)
        {
            TcpClient client = Form1.getInstance().newclient;
            try
            {
                // A late reply to an earlier attempt is dropped so it is not read as this one's.
                Socket socket = client.Client;
                while (socket.Available > 0)
                {
                    socket.Receive(new byte[socket.Available]);
                }
                client.GetStream().Write(frame, 0, length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a reply of up to length bytes within ConstDef.TIMEOUT_RECEIVE ms; a shorter one (at
        /// least 5 bytes) is taken too. Returns null on timeout or a bad CRC.
        /// </summary>
        public byte[] rcv_msg(int length, EntityBase entity)
        {
            byte[] buf = new byte[length];
            int n = 0;
            try
            {
                Socket socket = Form1.getInstance().newclient.Client;
                DateTime end = DateTime.Now.AddMilliseconds(ConstDef.TIMEOUT_RECEIVE);
                while (n < length)
                {
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0 || !socket.Poll(left * 1000, SelectMode.SelectRead))
                    {
                        break;
                    }
                    int r = socket.Receive(buf, n, length - n, SocketFlags.None);
                    if (r == 0)
                    {
                        break;
                    }
                    n += r;
                }
            }
            catch (Exception)
            {
                return null;
            }
            if (n < 5)
            {
                return null;
            }
            ushort crc16 = CRC16(buf, 0, n - 2);
            if (buf[n - 2] != (byte)(crc16 >> 8) || buf[n - 1] != (byte)(crc16 & 0xFF))
            {
                return null;
            }
            return ByteUtil.subBytes(buf, 0, n);
        }
    }
}

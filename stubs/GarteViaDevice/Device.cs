// Stand-in for the device that GarteVia drives (not in this repository): a TCP server on loopback that
// checks each frame's CRC and answers each function code with the reply layout GarteVia's actions
// parse, from the values it holds. Usage: GarteViaDevice PORT
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GarteViaDevice
{
    public class Device
    {
        // C2 tables by address ([2..3]): monitored values (0x0000) and a counter per IO (0x0020)
        // change by one at each read while the device runs; 0x0100 is a parameter group.
        public readonly Dictionary<int, ushort[]> values = new Dictionary<int, ushort[]>();
        public readonly Dictionary<int, byte[]> dots = new Dictionary<int, byte[]>();
        public bool running;
        public byte smooth;
        public ushort erase_num = 3;
        // Upgrade: announced length and type (F2), the packets received in order (F1).
        public int image_len = -1;
        public byte image_type;
        public readonly List<byte> image = new List<byte>();
        private int next_packet;
        private readonly TcpListener listener;

        public Device(int port)
        {
            values[0x0000] = new ushort[] { 1500, 1234, 220, 42 };
            dots[0x0000] = new byte[] { 1, 2, 0, 0 };
            values[0x0020] = new ushort[256];
            dots[0x0020] = new byte[256];
            values[0x0100] = new ushort[300];
            dots[0x0100] = new byte[300];
            for (int i = 0; i < 300; i++)
            {
                values[0x0100][i] = (ushort)(i * 10);
                dots[0x0100][i] = (byte)(i % 3);
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            Device device = new Device(int.Parse(args[0]));
            Console.WriteLine("GarteViaDevice listening on port " + device.Port);
            device.Serve();
        }

        public void Start()
        {
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    Socket client = listener.AcceptSocket();
                    new Thread(() => Talk(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        // A frame ends where its CRC checks; bytes that never make a valid frame are dropped after a
        // pause, as a serial device drops a bad frame.
        private void Talk(Socket client)
        {
            byte[] buf = new byte[1024];
            int n = 0;
            try
            {
                while (true)
                {
                    if (n > 0 && !client.Poll(50000, SelectMode.SelectRead))
                    {
                        n = 0;
                        continue;
                    }
                    int r = client.Receive(buf, n, buf.Length - n, SocketFlags.None);
                    if (r == 0)
                    {
                        break;
                    }
                    n += r;
                    if (n >= 5 && Crc(buf, n - 2) == (buf[n - 2] | buf[n - 1] << 8))
                    {
                        byte[] reply;
                        lock (this)
                        {
                            reply = Answer(buf, n);
                        }
                        n = 0;
                        if (reply != null)
                        {
                            client.Send(reply);
                        }
                    }
                }
            }
            catch (SocketException)
            {
            }
            client.Close();
        }

        // Replies echo the request header, then the payload, then the CRC (low byte first).
        private byte[] Answer(byte[] f, int n)
        {
            List<byte> reply = new List<byte>();
            switch (f[1])
            {
                case 0xA0: // start (1) / stop (0) at [2..3]
                    running = f[3] == 1;
                    reply.AddRange(Head(f, 4));
                    reply.AddRange(new byte[] { 0, (byte)(running ? 1 : 0) });
                    break;
                case 0xFF: // speed smoothing curve at [2]
                    smooth = f[2];
                    reply.AddRange(Head(f, 3));
                    reply.AddRange(new byte[5]);
                    break;
                case 0xC2: // table [2..3], first entry [4], count [5]: value (LE) and decimals per entry
                    int table = f[2] << 8 | f[3];
                    reply.AddRange(Head(f, 6));
                    for (int i = f[4]; i < f[4] + f[5]; i++)
                    {
                        ushort value = values.ContainsKey(table) && i < values[table].Length ? values[table][i] : (ushort)0;
                        reply.AddRange(BitConverter.GetBytes(value));
                        reply.Add(dots.ContainsKey(table) && i < dots[table].Length ? dots[table][i] : (byte)0);
                        if (running && table < 0x0100 && values.ContainsKey(table) && i < values[table].Length)
                        {
                            values[table][i]++;
                        }
                    }
                    break;
                case 0xC3: // 8 bytes: read the erase count; 10 bytes: erase, setting it to [6..7] (LE)
                    reply.AddRange(Head(f, 6));
                    if (n == 10)
                    {
                        erase_num = BitConverter.ToUInt16(f, 6);
                        reply.Add(0);
                    }
                    else
                    {
                        reply.AddRange(BitConverter.GetBytes(erase_num));
                        reply.Add(0);
                    }
                    break;
                case 0xF2: // image length [3..6] (LE), type [7]; 1 = ready
                    image_len = BitConverter.ToInt32(f, 3);
                    image_type = f[7];
                    image.Clear();
                    next_packet = 0;
                    reply.AddRange(Head(f, 3));
                    reply.Add(1);
                    break;
                case 0xF1: // packet number [3..6] (LE), data up to the CRC; 1 = taken, 0 = out of order
                    int packet = BitConverter.ToInt32(f, 3);
                    if (packet == next_packet)
                    {
                        for (int i = 7; i < n - 2; i++)
                        {
                            image.Add(f[i]);
                        }
                        next_packet++;
                    }
                    reply.AddRange(Head(f, 7));
                    reply.Add((byte)(packet < next_packet ? 1 : 0));
                    break;
                case 0xF3: // upgrade result: 0 none, 1 success (the whole image came), 2 failure
                    reply.AddRange(Head(f, 3));
                    reply.Add((byte)(image_len < 0 ? 0 : image.Count == image_len ? 1 : 2));
                    break;
                default:
                    return null;
            }
            int crc = Crc(reply.ToArray(), reply.Count);
            reply.Add((byte)(crc & 0xFF));
            reply.Add((byte)(crc >> 8));
            return reply.ToArray();
        }

        private static byte[] Head(byte[] f, int count)
        {
            byte[] head = new byte[count];
            Array.Copy(f, head, count);
            return head;
        }

        // Modbus CRC (polynomial 0xA001, start 0xFFFF), sent low byte first.
        private static int Crc(byte[] data, int count)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) == 1 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return crc;
        }
    }
}

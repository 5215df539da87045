// Stand-in for GDBDEVLib.Gdb, the COM device link to the motion controller that the host hands out
// through CallFunction("logiclab.GetDeviceLink"). There is no controller here: the link simulates its
// axes and answers the "ADebug" frames of the servo debug page from the state the commands set.
using System;
using System.Collections.Generic;
using System.Text;

namespace GDBDEVLib
{
    public class Gdb
    {
        /// <summary>
        /// Link state; while false Success is 0 and every packet fails.
        /// </summary>
        public bool Connected = true;

        /// <summary>
        /// Set by the host between GetDeviceLink and UnlockComm; a packet sent without the lock fails.
        /// </summary>
        public bool Locked;

        private readonly Dictionary<int, Axis> axes = new Dictionary<int, Axis>();

        public int Success
        {
            get { return Connected ? 1 : 0; }
        }

        /// <summary>
        /// The simulated axis with this ID, made on first use.
        /// </summary>
        public Axis GetAxis(int id)
        {
            Axis axis;
            if (!axes.TryGetValue(id, out axis))
            {
                axes[id] = axis = new Axis();
            }
            return axis;
        }

        /// <summary>
        /// Sends one frame and returns the reply. Frame: bytes 0-5 the ASCII command ("ADebug"), byte 6
        /// the axis ID, byte 7 the action, bytes 8-11 the first value (little-endian: uint32, or float32
        /// for 'T' and 'Z'). Reply: axis ID, action, then for 'r' the index (uint16) and its value.
        /// </summary>
        public byte[] PacketVARIANT(short lockHandle, byte[] data, int timeout, int destination)
        {
            if (!Connected || !Locked)
            {
                throw new InvalidOperationException("The device link is not connected or not locked.");
            }
            if (data == null || data.Length < 12 || Encoding.ASCII.GetString(data, 0, 6) != "ADebug")
            {
                throw new ArgumentException("Not an ADebug frame.");
            }
            byte id = data[6];
            char action = (char)data[7];
            uint d1 = BitConverter.ToUInt32(data, 8);
            float f1 = BitConverter.ToSingle(data, 8);
            Axis axis = GetAxis(id);
            List<byte> reply = new List<byte> { id, (byte)action };
            switch (action)
            {
                case 'r':
                    reply.AddRange(BitConverter.GetBytes((ushort)d1));
                    reply.AddRange(axis.Read((int)d1));
                    break;
                case 'E':
                    axis.Enable(d1 != 0);
                    break;
                case 'R':
                    axis.Reset();
                    break;
                case 'S':
                    axis.Stop();
                    break;
                case 'T':
                    axis.SetPosition(f1);
                    break;
                case 'Z':
                    axis.Jog(f1);
                    break;
                default:
                    throw new ArgumentException("Unknown action " + action);
            }
            return reply.ToArray();
        }

        /// <summary>
        /// One simulated axis. The status numbers are those of MC_AxisStatus (0 disabled, 1 standstill,
        /// 4 continuous motion, 7 error stop) and the error codes those of the controller's axis errors.
        /// </summary>
        public class Axis
        {
            public const ushort ErrorAxisDisabled = 1280;

            public bool Enabled;

            /// <summary>
            /// Servo debug mode, which the controller's PLC program sets; the simulated controller has
            /// its axes in it, so that the debug page's commands are open.
            /// </summary>
            public bool DebugMode = true;
            public ushort AxisError;

            // Limits, the origin switch, torque and servo errors are not simulated: fixed replies.
            private const bool PositiveHardwareLimit = false;
            private const bool NegativeHardwareLimit = false;
            private const bool OriginSwitch = false;
            private const bool PositiveSoftwareLimit = false;
            private const bool NegativeSoftwareLimit = false;
            private const ushort ServoError = 0;
            public double Velocity;

            private double position;
            private DateTime since = DateTime.Now;

            /// <summary>
            /// Position now: the last set position moved on by the velocity since then.
            /// </summary>
            public double Position
            {
                get { return position + Velocity * (DateTime.Now - since).TotalSeconds; }
            }

            public byte Status
            {
                get
                {
                    if (AxisError != 0) return 7;
                    if (!Enabled) return 0;
                    return (byte)(Velocity != 0 ? 4 : 1);
                }
            }

            public void Enable(bool on)
            {
                Stop();
                Enabled = on;
            }

            public void Reset()
            {
                AxisError = 0;
            }

            public void Stop()
            {
                SetPosition(Position);
            }

            public void SetPosition(double value)
            {
                position = value;
                Velocity = 0;
                since = DateTime.Now;
            }

            /// <summary>
            /// Moves at the given velocity until Stop; a disabled or faulted axis refuses and reports
            /// the axis error.
            /// </summary>
            public void Jog(double velocity)
            {
                if (!Enabled || Status == 7)
                {
                    AxisError = ErrorAxisDisabled;
                    return;
                }
                SetPosition(Position);
                Velocity = velocity;
            }

            /// <summary>
            /// The value of one read index: 0-7 float32 (set and actual position, velocity,
            /// acceleration, torque), 8-13 bool (moving, hardware +/-, origin, software +/-), 14 the
            /// status byte, 15 and 16 the axis and servo error (uint16), 17 debug mode, 18 enabled.
            /// </summary>
            public byte[] Read(int index)
            {
                switch (index)
                {
                    case 0:
                    case 1: return BitConverter.GetBytes((float)Position);
                    case 2:
                    case 3: return BitConverter.GetBytes((float)Velocity);
                    case 4:
                    case 5:
                    case 6:
                    case 7: return BitConverter.GetBytes(0f);
                    case 8: return Flag(Velocity != 0);
                    case 9: return Flag(PositiveHardwareLimit);
                    case 10: return Flag(NegativeHardwareLimit);
                    case 11: return Flag(OriginSwitch);
                    case 12: return Flag(PositiveSoftwareLimit);
                    case 13: return Flag(NegativeSoftwareLimit);
                    case 14: return new[] { Status };
                    case 15: return BitConverter.GetBytes(AxisError);
                    case 16: return BitConverter.GetBytes(ServoError);
                    case 17: return Flag(DebugMode);
                    case 18: return Flag(Enabled);
                    default: throw new ArgumentOutOfRangeException("index");
                }
            }

            private static byte[] Flag(bool value)
            {
                return new[] { value ? (byte)1 : (byte)0 };
            }
        }
    }
}

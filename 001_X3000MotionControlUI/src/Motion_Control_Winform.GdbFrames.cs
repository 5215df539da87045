using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Builds the 42-byte debug frame sent through the device link: the command text, the axis
        /// id, the action, d1..d4 as 32-bit values, d5 as one byte, d6..d9 as 32-bit values and
        /// d10 as one byte. The mode has no place in the frame.
        /// </summary>
        private byte[] SendDataGDB(string cmd, int id, char action, short mode, uint d1, uint d2, uint d3, uint d4, int d5, uint d6, uint d7, uint d8, uint d9, byte d10)
        {
            List<byte> frame = new List<byte>(Encoding.ASCII.GetBytes(cmd));
            frame.Add((byte)id);
            frame.Add((byte)action);
            foreach (uint d in new uint[] { d1, d2, d3, d4 })
            {
                frame.AddRange(BitConverter.GetBytes(d));
            }
            frame.Add((byte)d5);
            foreach (uint d in new uint[] { d6, d7, d8, d9 })
            {
                frame.AddRange(BitConverter.GetBytes(d));
            }
            frame.Add(d10);
            return frame.ToArray();
        }

        /// <summary>
        /// The same frame as SendDataGDB with 32-bit floats in place of the 32-bit values.
        /// </summary>
        private byte[] SendDataGDB2(string cmd, int id, char action, short mode, float f1, float f2, float f3, float f4, byte d5, float f6, float f7, float f8, float f9, byte d10)
        {
            List<byte> frame = new List<byte>(Encoding.ASCII.GetBytes(cmd));
            frame.Add((byte)id);
            frame.Add((byte)action);
            foreach (float f in new float[] { f1, f2, f3, f4 })
            {
                frame.AddRange(BitConverter.GetBytes(f));
            }
            frame.Add(d5);
            foreach (float f in new float[] { f6, f7, f8, f9 })
            {
                frame.AddRange(BitConverter.GetBytes(f));
            }
            frame.Add(d10);
            return frame.ToArray();
        }
    }
}

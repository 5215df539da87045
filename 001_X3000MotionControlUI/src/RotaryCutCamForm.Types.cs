/*
 * Declares plain data structs nested in RotaryCutCamForm, grouping double arrays and counts into
 * input, parameter and kinematics sets, plus a parallel set for the B-spline variant.
 */
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class RotaryCutCamForm : Form
    {
        /// <summary>
        /// As a struct, a copy shares its array references with the original, and a default
        /// instance holds null arrays and zero counts.
        /// </summary>
        public struct Input_varibles
        {
            public double[] M_P;

            public double[] S_P;

            public double[] Or_L_S;

            public double[] Weight;

            public uint Axis_N;

            /// <summary>
            /// The count is unsigned here, while the B-spline input uses ulong for its n.
            /// </summary>
            public uint n;
        }

        public struct Real_para
        {
            public double[] DSDM;

            public double[] DDSDM;

            public double[] DDDSDM;
        }

        public struct Realtime_KINEMATICS
        {
            public double[] Slave_position;

            public double[] Slave_velocity;

            public double[] Slave_acceleration;

            public double[] Slave_Jerk;
        }

        public struct Input_varibles_CAM_Bspline
        {
            public double[] S_P;

            public double[] M_P;

            /// <summary>
            /// Master Start Velocity.
            /// </summary>
            public double Start_velocity;

            /// <summary>
            /// Master End Velocity.
            /// </summary>
            public double End_velocity;

            /// <summary>
            /// Master Start Acceleration.
            /// </summary>
            public double Start_acceleration;

            /// <summary>
            /// Master End Acceleration.
            /// </summary>
            public double End_acceleration;

            public ulong n;
        }

        /// <summary>
        /// Unlike Real_para, this type carries its own count n beside its arrays.
        /// </summary>
        public struct Real_para_CAM_Bspline
        {
            public double[] Control_points;

            public double[] Knot_vector;

            public ulong n;
        }

        /// <summary>
        /// Holds single scalars, not the arrays used by Realtime_KINEMATICS.
        /// </summary>
        public struct Realtime_KINEMATICS_CAM_Bspline
        {
            public double Jerk_abs;

            public double Acc_abs;

            public double Vel_abs;

            public double Dis_abs;
        }
    }
}

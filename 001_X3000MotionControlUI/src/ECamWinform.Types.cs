/*
 * Declares, nested in ECamWinform, six plain data structs with sequential layout that group double
 * arrays, scalar doubles and unsigned counts. They carry no logic, and nothing in them checks that
 * a count matches the length of any array.
 */
namespace X3000_MotionControlUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ECATCfg;
    using System.Dynamic;
    using System.Drawing.Drawing2D;
    using static ECATCfg.EtherCAT_Master_SDK;
    using static ECATCfg.EtherCAT_Master_Motion_SDK;
    using System.Security.AccessControl;
    using System.Windows;
    using System.Security.Cryptography;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Policy;
    using static X3000_MotionControlUI.ECamWinform;
    using static System.Net.Mime.MediaTypeNames;
    using Steema.TeeChart;
    using Steema.TeeChart.Styles;
    using Label = System.Windows.Forms.Label;

    public partial class ECamWinform : UserControl
    {
        #region struct & Param_Variable
        /// <summary>
        /// Sequential layout keeps the fields in declared order in memory, so reordering or
        /// inserting fields changes the layout any native code reading this struct sees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Input_varibles
        {
            /// <summary>
            /// Array fields hold references, so copying the struct copies only the references and
            /// every copy shares the same elements.
            /// </summary>
            public double[] M_P;
            public double[] S_P;
            public double[] Or_L_S;
            public double[] Weight;
            /// <summary>
            /// Both counts are unsigned and cannot be negative.
            /// </summary>
            public UInt32 Axis_N;
            public UInt32 n;
        };

        [StructLayout(LayoutKind.Sequential)]
        public struct Realtime_KINEMATICS
        {
            public double[] Slave_position;
            public double[] Slave_velocity;
            public double[] Slave_acceleration;
            public double[] Slave_Jerk;
        };

        [StructLayout(LayoutKind.Sequential)]
        public struct Real_para
        {
            public double[] DSDM;
            public double[] DDSDM;
            public double[] DDDSDM;
        };

        [StructLayout(LayoutKind.Sequential)]
        public struct Input_varibles_CAM_Bspline
        {
            public double[] S_P;
            public double[] M_P;
            public double Start_velocity;
            public double End_velocity;
            public double Start_acceleration;
            public double End_acceleration;
            /// <summary>
            /// This count is 64-bit unsigned, unlike the 32-bit counts in Input_varibles, which
            /// matters when the struct is passed across an interop boundary.
            /// </summary>
            public UInt64 n;
        };

        /// <summary>
        /// Only scalar doubles here, so copying this struct copies all of its data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Realtime_KINEMATICS_CAM_Bspline
        {
            public double Jerk_abs;
            public double Acc_abs;
            public double Vel_abs;
            public double Dis_abs;
        };

        [StructLayout(LayoutKind.Sequential)]
        public struct Real_para_CAM_Bspline
        {
            public double[] Control_points;
            public double[] Knot_vector;
            public UInt64 n;
        };
        #endregion
    }
}

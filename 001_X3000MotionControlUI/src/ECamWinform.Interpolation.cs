/*
 * Computes the slave position, velocity, acceleration and jerk at one master position Mp by
 * interpolating over a table of master/slave points. The point table is read through DataToStruct
 * on every call, while the endpoint derivatives for the higher-order curves come from the caller's
 * R_p, and both are indexed by the same point numbers. The method first finds the segment that
 * holds Mp. CurveType then selects either a straight line or a Hermite-style polynomial of degree
 * 3, 5 or 7 that matches position and one, two or three stored derivatives at both segment ends.
 * The same value is written to each of the first Axis_N entries of four result arrays.
 */
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        /// <summary>
        /// CurveType 1, 3, 5 or 7 selects the curve, and any other value returns arrays of zeros.
        /// R_p.DSDM, DDSDM and DDDSDM hold the first, second and third derivatives of slave with
        /// respect to master at each table point. Only DSDM is read for degree 3, DSDM and DDSDM
        /// for degree 5, and all three for degree 7.
        /// </summary>
        private Realtime_KINEMATICS Real_interpolation(double Mp, Real_para R_p, byte CurveType)
        {
            Realtime_KINEMATICS result = new Realtime_KINEMATICS();

            // The table is rebuilt on every call, so one call reflects whatever DataToStruct
            // yields at that moment.
            Input_varibles In_V = DataToStruct();
            // The arrays are sized n but filled for Axis_N entries, so Axis_N must not exceed n.
            // C# zero-initialises them, which is the value returned wherever no branch writes.
            result.Slave_position = new double[In_V.n];
            result.Slave_velocity = new double[In_V.n];
            result.Slave_acceleration = new double[In_V.n];
            result.Slave_Jerk = new double[In_V.n];

            // k stays 0 when no segment is found, and every case below then skips its work because
            // of its k >= 1 guard.
            int k = 0, J = 0;

            // Starting at 1 makes k the upper end of segment [k-1, k]. The first point at or above
            // Mp wins, so M_P must ascend. For example, M_P = {0, 10, 20} and Mp = 12 give k = 2.
            // If Mp is above every M_P[i] for i >= 1, or n < 2, k remains 0. If Mp is below
            // M_P[0], k = 1 is still chosen and x below comes out negative.
            for (int i = 1; i < In_V.n; i++)
            {
                if (Mp <= In_V.M_P[i])
                {
                    k = i;
                    break;
                }
            }

            double s, x, y;
            double pos_s0, pos_s1, pos_v0, pos_v1, pos_a0, pos_a1, pos_j0, pos_j1;
            double vel_s0, vel_s1, vel_v0, vel_v1, vel_a0, vel_a1, vel_j0, vel_j1;
            double acc_s0, acc_s1, acc_v0, acc_v1, acc_a0, acc_a1, acc_j0, acc_j1;
            double jerk_s0, jerk_s1, jerk_v0, jerk_v1, jerk_a0, jerk_a1, jerk_j0, jerk_j1;

            // Each case number is the polynomial degree of the blend.
            switch (CurveType)
            {
                // Degree 1 is a straight line through the two segment end points.
                case 1:
                    if (k >= 1)
                    {
                        for (J = 0; J < In_V.Axis_N; J++)
                        {
                            // For example, with M_P[k-1] = 0, M_P[k] = 10, S_P[k-1] = 0, S_P[k] =
                            // 5 and Mp = 4, the position is 0 + 4 * 5 / 10 = 2. Equal consecutive
                            // M_P values make the divisor zero and give infinite or NaN doubles.
                            result.Slave_position[J] = In_V.S_P[k - 1] + (Mp - In_V.M_P[k - 1]) * (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                            // The velocity is the constant segment slope, 0.5 in that example, so
                            // it steps at every table point.
                            result.Slave_velocity[J] = (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                            result.Slave_acceleration[J] = 0;
                            result.Slave_Jerk[J] = 0;
                        }
                    }
                    break;
                case 3:
                    if (k >= 1)
                    {
                        // s is the master length of the segment. x runs from 0 at M_P[k-1] to 1 at
                        // M_P[k], and y = 1 - x. For example, a segment from 10 to 20 with Mp = 12
                        // gives s = 10, x = 0.2 and y = 0.8.
                        s = In_V.M_P[k] - In_V.M_P[k - 1];
                        x = (Mp - In_V.M_P[k - 1]) / s;
                        y = (In_V.M_P[k] - Mp) / s;

                        // These are the cubic end-point weights. At x = 0, pos_s0 is 1 and the
                        // other three position weights are 0, so the position equals S_P[k-1]. At
                        // x = 0.5 the four weights are 0.5, 0.5, s/8 and -s/8.
                        pos_s0 = (2 * x + 1) * y * y;
                        // This is the x-derivative of pos_s0 using dy/dx = -1. Dividing by s
                        // converts it to a derivative per master unit, and each further order
                        // divides by s once more.
                        vel_s0 = 2 * y * y - 2 * (2 * x + 1) * y;
                        vel_s0 = vel_s0 / s;
                        acc_s0 = -8 * y + 2 * (2 * x + 1);
                        acc_s0 = acc_s0 / (s * s);
                        // The third x-derivative of a cubic is constant, so the jerk weights
                        // depend only on s and not on where Mp lies in the segment.
                        jerk_s0 = 12 / (s * s * s);

                        pos_s1 = (2 * y + 1) * x * x;
                        vel_s1 = -2 * x * x + 2 * (2 * y + 1) * x;
                        vel_s1 = vel_s1 / s;
                        acc_s1 = -8 * x + 2 * (2 * y + 1);
                        acc_s1 = acc_s1 / (s * s);
                        jerk_s1 = -12 / (s * s * s);

                        // The factor s rescales DSDM, which is per master unit, to per segment
                        // fraction. That is why the velocity weights here skip the 1/s and the
                        // acceleration weights divide only once.
                        pos_v0 = s * x * y * y;
                        vel_v0 = y * y - 2 * x * y;
                        acc_v0 = -4 * y + 2 * x;
                        acc_v0 = acc_v0 / s;
                        jerk_v0 = 6 / (s * s);

                        // The minus sign makes this weight's derivative equal 1 at x = 1, so the
                        // velocity at the segment end comes out as DSDM[k].
                        pos_v1 = -s * y * x * x;
                        vel_v1 = x * x - 2 * y * x;
                        acc_v1 = 4 * x - 2 * y;
                        acc_v1 = acc_v1 / s;
                        jerk_v1 = 6 / (s * s);

                        // Nothing inside depends on J, so every axis entry receives the same
                        // value.
                        for (J = 0; J < In_V.Axis_N; J++)
                        {
                            // Or_L_S below 0.1 selects the polynomial blend for this segment.
                            // Otherwise the straight-line position and velocity are written, and
                            // acceleration and jerk keep their initial zero.
                            if (In_V.Or_L_S[k - 1] < 0.1)
                            {
                                // At x = 0 this evaluates to S_P[k-1] with velocity DSDM[k-1], and
                                // at x = 1 it evaluates to S_P[k] with velocity DSDM[k].
                                // Neighbouring blended segments share DSDM at their common point,
                                // so position and slope agree there.
                                result.Slave_position[J] = In_V.S_P[k - 1] * pos_s0
                                                         + In_V.S_P[k] * pos_s1
                                                         + R_p.DSDM[k - 1] * pos_v0
                                                         + R_p.DSDM[k] * pos_v1;

                                result.Slave_velocity[J] = In_V.S_P[k - 1] * vel_s0
                                                         + In_V.S_P[k] * vel_s1
                                                         + R_p.DSDM[k - 1] * vel_v0
                                                         + R_p.DSDM[k] * vel_v1;

                                // The cubic takes no acceleration data, so acceleration follows
                                // from positions and slopes alone and can differ on either side of
                                // a table point.
                                result.Slave_acceleration[J] = In_V.S_P[k - 1] * acc_s0
                                                             + In_V.S_P[k] * acc_s1
                                                             + R_p.DSDM[k - 1] * acc_v0
                                                             + R_p.DSDM[k] * acc_v1;

                                result.Slave_Jerk[J] = In_V.S_P[k - 1] * jerk_s0
                                                     + In_V.S_P[k] * jerk_s1
                                                     + R_p.DSDM[k - 1] * jerk_v0
                                                     + R_p.DSDM[k] * jerk_v1;
                            }
                            else
                            {
                                // This is the same straight line as case 1.
                                result.Slave_position[J] = In_V.S_P[k - 1] + (Mp - In_V.M_P[k - 1]) * (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                                result.Slave_velocity[J] = (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                            }
                        }
                    }
                    break;

                // Degree 5 also matches the second derivative DDSDM at both segment ends.
                case 5:
                    if (k >= 1)
                    {
                        s = In_V.M_P[k] - In_V.M_P[k - 1];
                        x = (Mp - In_V.M_P[k - 1]) / s;
                        y = (In_V.M_P[k] - Mp) / s;

                        // These are the quintic position weights. At x = 0.5, pos_s0 = (1.5 + 1.5
                        // + 1) * 0.125 = 0.5, and pos_s1 is also 0.5 by symmetry.
                        pos_s0 = (6 * x * x + 3 * x + 1) * y * y * y;
                        vel_s0 = (12 * x + 3) * y * y * y - 3 * (6 * x * x + 3 * x + 1) * y * y;
                        // As in the cubic, dividing by s, s*s and s*s*s turns x-derivatives into
                        // derivatives per master unit.
                        vel_s0 = vel_s0 / s;
                        acc_s0 = 12 * (y * y * y) - 6 * (12 * x + 3) * (y * y) + 6 * (6 * (x * x) + 3 * x + 1) * y;
                        acc_s0 = acc_s0 / (s * s);
                        jerk_s0 = -108 * (y * y) + 18 * (12 * x + 3) * y - 6 * (6 * (x * x) + 3 * x + 1);
                        jerk_s0 = jerk_s0 / (s * s * s);

                        pos_s1 = (6 * y * y + 3 * y + 1) * x * x * x;
                        vel_s1 = (-12 * y - 3) * x * x * x + 3 * (6 * y * y + 3 * y + 1) * x * x;
                        vel_s1 = vel_s1 / s;
                        acc_s1 = 12 * (x * x * x) + 6 * (-12 * y - 3) * (x * x) + 6 * (6 * (y * y) + 3 * y + 1) * x;
                        acc_s1 = acc_s1 / (s * s);
                        jerk_s1 = 108 * (x * x) + 18 * (-12 * y - 3) * x + 6 * (6 * (y * y) + 3 * y + 1);
                        jerk_s1 = jerk_s1 / (s * s * s);

                        // The leading s plays the same scaling role as in the cubic, so the
                        // derivative weights carry one fewer power of s in their divisors.
                        pos_v0 = s * (3 * x * x + x) * y * y * y;
                        vel_v0 = (6 * x + 1) * y * y * y - 3 * (3 * x * x + x) * y * y;
                        acc_v0 = 6 * (y * y * y) - 6 * (6 * x + 1) * (y * y) + 6 * (3 * (x * x) + x) * y;
                        acc_v0 = acc_v0 / s;
                        jerk_v0 = -54 * (y * y) + 18 * (6 * x + 1) * y - 6 * (3 * (x * x) + x);
                        jerk_v0 = jerk_v0 / (s * s);

                        pos_v1 = -s * (3 * y * y + y) * x * x * x;
                        vel_v1 = -((-6 * y - 1) * x * x * x + 3 * (3 * y * y + y) * x * x);
                        acc_v1 = -(6 * (x * x * x) + 6 * (-6 * y - 1) * (x * x) + 6 * (3 * (y * y) + y) * x);
                        acc_v1 = acc_v1 / s;
                        jerk_v1 = -(54 * (x * x) + 18 * (-6 * y - 1) * x + 6 * (3 * (y * y) + y));
                        jerk_v1 = jerk_v1 / (s * s);

                        // The s*s factor rescales DDSDM to per-fraction-squared units. At x = 0,
                        // acc_a0 = 0.5 * 2 = 1, so the acceleration there equals DDSDM[k-1].
                        pos_a0 = 0.5 * s * s * x * x * y * y * y;
                        vel_a0 = 0.5 * s * (2 * x * y * y * y - 3 * x * x * y * y);
                        acc_a0 = 0.5 * (2 * (y * y * y) - 12 * x * (y * y) + 6 * (x * x) * y);
                        // Only one division by s remains, because s*s is already built into
                        // pos_a0.
                        jerk_a0 = 0.5 * (-18 * y * y + 36 * x * y - 6 * x * x);
                        jerk_a0 = jerk_a0 / s;

                        pos_a1 = 0.5 * s * s * y * y * x * x * x;
                        vel_a1 = 0.5 * s * (-2 * y * x * x * x + 3 * y * y * x * x);
                        acc_a1 = 0.5 * (2 * (x * x * x) - 12 * y * (x * x) + 6 * (y * y) * x);
                        jerk_a1 = 0.5 * (18 * x * x - 36 * y * x + 6 * y * y);
                        jerk_a1 = jerk_a1 / s;

                        // The blend-or-line choice by Or_L_S[k-1] works as in the cubic case.
                        for (J = 0; J < In_V.Axis_N; J++)
                        {
                            if (In_V.Or_L_S[k - 1] < 0.1)
                            {
                                // At each segment end, position, velocity and acceleration equal
                                // the stored S_P, DSDM and DDSDM values. For example, at x = 0
                                // every acceleration weight except acc_a0 is zero, so acceleration
                                // is continuous across joints where both neighbours blend.
                                result.Slave_position[J] = In_V.S_P[k - 1] * pos_s0
                                                         + In_V.S_P[k] * pos_s1
                                                         + R_p.DSDM[k - 1] * pos_v0
                                                         + R_p.DSDM[k] * pos_v1
                                                         + R_p.DDSDM[k - 1] * pos_a0
                                                         + R_p.DDSDM[k] * pos_a1;

                                result.Slave_velocity[J] = In_V.S_P[k - 1] * vel_s0
                                                         + In_V.S_P[k] * vel_s1
                                                         + R_p.DSDM[k - 1] * vel_v0
                                                         + R_p.DSDM[k] * vel_v1
                                                         + R_p.DDSDM[k - 1] * vel_a0
                                                         + R_p.DDSDM[k] * vel_a1;

                                result.Slave_acceleration[J] = In_V.S_P[k - 1] * acc_s0
                                                             + In_V.S_P[k] * acc_s1
                                                             + R_p.DSDM[k - 1] * acc_v0
                                                             + R_p.DSDM[k] * acc_v1
                                                             + R_p.DDSDM[k - 1] * acc_a0
                                                             + R_p.DDSDM[k] * acc_a1;

                                result.Slave_Jerk[J] = In_V.S_P[k - 1] * jerk_s0
                                                     + In_V.S_P[k] * jerk_s1
                                                     + R_p.DSDM[k - 1] * jerk_v0
                                                     + R_p.DSDM[k] * jerk_v1
                                                     + R_p.DDSDM[k - 1] * jerk_a0
                                                     + R_p.DDSDM[k] * jerk_a1;
                            }
                            else
                            {
                                // The straight-line fallback leaves acceleration and jerk at zero,
                                // as in the cubic case.
                                result.Slave_position[J] = In_V.S_P[k - 1] + (Mp - In_V.M_P[k - 1]) * (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                                result.Slave_velocity[J] = (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                            }
                        }
                    }
                    break;
                // Degree 7 also matches the third derivative DDDSDM, so jerk is defined by stored
                // data at both ends as well.
                case 7:
                    if (k >= 1)
                    {
                        s = In_V.M_P[k] - In_V.M_P[k - 1];
                        x = (Mp - In_V.M_P[k - 1]) / s;
                        y = (In_V.M_P[k] - Mp) / s;

                        // These are the septic position weights. At x = 0.5, pos_s0 = (2.5 + 2.5 +
                        // 2 + 1) / 16 = 0.5.
                        pos_s0 = (20 * x * x * x + 10 * x * x + 4 * x + 1) * y * y * y * y;
                        vel_s0 = (60 * x * x + 20 * x + 4) * y * y * y * y - 4 * (20 * x * x * x + 10 * x * x + 4 * x + 1) * y * y * y;
                        // The velocity, acceleration and jerk weights divide by increasing powers
                        // of s, as in the lower degrees.
                        vel_s0 = vel_s0 / s;
                        acc_s0 = (120 * x + 20) * y * y * y * y - 8 * (60 * x * x + 20 * x + 4) * y * y * y + 12 * (20 * x * x * x + 10 * x * x + 4 * x + 1) * y * y;
                        acc_s0 = acc_s0 / (s * s);
                        jerk_s0 = 120 * y * y * y * y - 12 * (120 * x + 20) * y * y * y + 36 * (60 * x * x + 20 * x + 4) * y * y - 24 * (20 * x * x * x + 10 * x * x + 4 * x + 1) * y;
                        jerk_s0 = jerk_s0 / (s * s * s);

                        pos_s1 = (20 * y * y * y + 10 * y * y + 4 * y + 1) * x * x * x * x;
                        vel_s1 = -(60 * y * y + 20 * y + 4) * x * x * x * x + 4 * (20 * y * y * y + 10 * y * y + 4 * y + 1) * x * x * x;
                        vel_s1 = vel_s1 / s;
                        acc_s1 = (120 * y + 20) * x * x * x * x - 8 * (60 * y * y + 20 * y + 4) * x * x * x + 12 * (20 * y * y * y + 10 * y * y + 4 * y + 1) * x * x;
                        acc_s1 = acc_s1 / (s * s);
                        jerk_s1 = -120 * x * x * x * x + 12 * (120 * y + 20) * x * x * x - 36 * (60 * y * y + 20 * y + 4) * x * x + 24 * (20 * y * y * y + 10 * y * y + 4 * y + 1) * x;
                        jerk_s1 = jerk_s1 / (s * s * s);

                        // The leading s converts DSDM to per-fraction units, as before.
                        pos_v0 = s * (10 * x * x * x + 4 * x * x + x) * y * y * y * y;
                        vel_v0 = (30 * x * x + 8 * x + 1) * y * y * y * y - 4 * (10 * x * x * x + 4 * x * x + x) * y * y * y;
                        acc_v0 = (60 * x + 8) * y * y * y * y - 8 * (30 * x * x + 8 * x + 1) * y * y * y + 12 * (10 * x * x * x + 4 * x * x + x) * y * y;
                        acc_v0 = acc_v0 / s;
                        jerk_v0 = 60 * y * y * y * y - 12 * (60 * x + 8) * y * y * y + 36 * (30 * x * x + 8 * x + 1) * y * y - 24 * (10 * x * x * x + 4 * x * x + x) * y;
                        jerk_v0 = jerk_v0 / (s * s);

                        pos_v1 = -s * (10 * y * y * y + 4 * y * y + y) * x * x * x * x;
                        vel_v1 = (30 * y * y + 8 * y + 1) * x * x * x * x - 4 * (10 * y * y * y + 4 * y * y + y) * x * x * x;
                        acc_v1 = -(60 * y + 8) * x * x * x * x + 8 * (30 * y * y + 8 * y + 1) * x * x * x - 12 * (10 * y * y * y + 4 * y * y + y) * x * x;
                        acc_v1 = acc_v1 / s;
                        jerk_v1 = 60 * x * x * x * x - 12 * (60 * y + 8) * x * x * x + 36 * (30 * y * y + 8 * y + 1) * x * x - 24 * (10 * y * y * y + 4 * y * y + y) * x;
                        jerk_v1 = jerk_v1 / (s * s);

                        // The s*s factor serves DDSDM. The 0.5 on x*x makes the second
                        // x-derivative 1 at x = 0.
                        pos_a0 = s * s * (2 * x * x * x + 0.5 * x * x) * y * y * y * y;
                        vel_a0 = s * (6 * x * x + x) * y * y * y * y - 4 * s * (2 * x * x * x + 0.5 * x * x) * y * y * y;
                        acc_a0 = (12 * x + 1) * y * y * y * y - 8 * (6 * x * x + x) * y * y * y + 12 * (2 * x * x * x + 0.5 * x * x) * y * y;
                        jerk_a0 = 12 * y * y * y * y - 12 * (12 * x + 1) * y * y * y + 36 * (6 * x * x + x) * y * y - 24 * (2 * x * x * x + 0.5 * x * x) * y;
                        jerk_a0 = jerk_a0 / s;

                        pos_a1 = s * s * (2 * y * y * y + 0.5 * y * y) * x * x * x * x;
                        vel_a1 = -s * (6 * y * y + y) * x * x * x * x + 4 * s * (2 * y * y * y + 0.5 * y * y) * x * x * x;
                        acc_a1 = (12 * y + 1) * x * x * x * x - 8 * (6 * y * y + y) * x * x * x + 12 * (2 * y * y * y + 0.5 * y * y) * x * x;
                        jerk_a1 = -12 * x * x * x * x + 12 * (12 * y + 1) * x * x * x - 36 * (6 * y * y + y) * x * x + 24 * (2 * y * y * y + 0.5 * y * y) * x;
                        jerk_a1 = jerk_a1 / s;

                        // The s³/6 factor makes the third x-derivative equal s³ at x = 0. Once the
                        // chain rule removes s³, jerk_j0 there is 1, so jerk at the segment start
                        // equals DDDSDM[k-1].
                        pos_j0 = s * s * s * x * x * x * y * y * y * y / 6;
                        vel_j0 = s * s * x * x * y * y * y * y / 2 - 2 * s * s * x * x * x * y * y * y / 3;
                        acc_j0 = s * x * y * y * y * y - 4 * s * x * x * y * y * y + 2 * s * x * x * x * y * y;
                        // No division by s is needed, because all three powers of s come from
                        // pos_j0.
                        jerk_j0 = y * y * y * y - 12 * x * y * y * y + 18 * x * x * y * y - 4 * x * x * x * y;

                        // The leading minus offsets the three sign flips from dy/dx = -1, so the
                        // jerk weight at x = 1 is +1.
                        pos_j1 = -s * s * s * y * y * y * x * x * x * x / 6;
                        vel_j1 = s * s * (y * y * x * x * x * x / 2 - 2 * y * y * y * x * x * x / 3);
                        acc_j1 = s * (-y * x * x * x * x + 4 * y * y * x * x * x - 2 * y * y * y * x * x);
                        jerk_j1 = x * x * x * x - 12 * y * x * x * x + 18 * y * y * x * x - 4 * y * y * y * x;

                        // Every axis entry again receives the same value.
                        for (J = 0; J < In_V.Axis_N; J++)
                        {
                            if (In_V.Or_L_S[k - 1] < 0.1)
                            {
                                // Position, velocity, acceleration and jerk all equal the stored
                                // end values at x = 0 and x = 1.
                                result.Slave_position[J] = In_V.S_P[k - 1] * pos_s0
                                                         + In_V.S_P[k] * pos_s1
                                                         + R_p.DSDM[k - 1] * pos_v0
                                                         + R_p.DSDM[k] * pos_v1
                                                         + R_p.DDSDM[k - 1] * pos_a0
                                                         + R_p.DDSDM[k] * pos_a1
                                                         + R_p.DDDSDM[k - 1] * pos_j0
                                                         + R_p.DDDSDM[k] * pos_j1;

                                result.Slave_velocity[J] = In_V.S_P[k - 1] * vel_s0
                                                         + In_V.S_P[k] * vel_s1
                                                         + R_p.DSDM[k - 1] * vel_v0
                                                         + R_p.DSDM[k] * vel_v1
                                                         + R_p.DDSDM[k - 1] * vel_a0
                                                         + R_p.DDSDM[k] * vel_a1
                                                         + R_p.DDDSDM[k - 1] * vel_j0
                                                         + R_p.DDDSDM[k] * vel_j1;

                                result.Slave_acceleration[J] = In_V.S_P[k - 1] * acc_s0
                                                             + In_V.S_P[k] * acc_s1
                                                             + R_p.DSDM[k - 1] * acc_v0
                                                             + R_p.DSDM[k] * acc_v1
                                                             + R_p.DDSDM[k - 1] * acc_a0
                                                             + R_p.DDSDM[k] * acc_a1
                                                             + R_p.DDDSDM[k - 1] * acc_j0
                                                             + R_p.DDDSDM[k] * acc_j1;

                                result.Slave_Jerk[J] = In_V.S_P[k - 1] * jerk_s0
                                                     + In_V.S_P[k] * jerk_s1
                                                     + R_p.DSDM[k - 1] * jerk_v0
                                                     + R_p.DSDM[k] * jerk_v1
                                                     + R_p.DDSDM[k - 1] * jerk_a0
                                                     + R_p.DDSDM[k] * jerk_a1
                                                     + R_p.DDDSDM[k - 1] * jerk_j0
                                                     + R_p.DDDSDM[k] * jerk_j1;
                            }
                            else
                            {
                                // This is the straight-line fallback with zero acceleration and
                                // jerk.
                                result.Slave_position[J] = In_V.S_P[k - 1] + (Mp - In_V.M_P[k - 1]) * (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                                result.Slave_velocity[J] = (In_V.S_P[k] - In_V.S_P[k - 1]) / (In_V.M_P[k] - In_V.M_P[k - 1]);
                            }
                        }
                    }
                    break;
            }

            // Entries past Axis_N, and every entry when k is 0 or CurveType is unmatched, are
            // returned as zero.
            return result;

        }
    }
}

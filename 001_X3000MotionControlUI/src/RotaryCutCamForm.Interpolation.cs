/*
 * Computes slave position, velocity, acceleration and jerk at one master position Mp by
 * interpolating a table of master points M_P and slave points S_P. The table is fetched through
 * DataToStruct on every call. A forward scan finds the segment holding Mp, and CurveType then
 * picks the formula: a straight line, or a Hermite polynomial of degree 3, 5 or 7. The Hermite
 * forms also match the first, second and third derivatives with respect to Mp that R_p supplies at
 * each table point. The same values are written to every axis index below Axis_N, because none of
 * the formulas depend on the axis index.
 */
using System.Windows.Forms;
using X3000_MotionControlUI;

namespace X3000_MotionControlUI
{
    public partial class RotaryCutCamForm : Form
    {
        /// <summary>
        /// Returns a new result on each call. CurveType decides which R_p arrays are read: 3 uses
        /// DSDM, 5 adds DDSDM, and 7 adds DDDSDM, each at indices i-1 and i. Any other CurveType,
        /// or a Mp above the last table point, returns arrays that are all zero.
        /// </summary>
        Realtime_KINEMATICS Real_interpolation(double Mp, Real_para R_p, byte CurveType)
        {
            Realtime_KINEMATICS Real_Kinematics = new Realtime_KINEMATICS();
            //
            Input_varibles Input_varibles2 = new Input_varibles();
            // The table is read again on every evaluation; nothing is cached between calls.
            Input_varibles2 = DataToStruct();
            // The arrays are sized by the point count n but filled only for indices below Axis_N.
            // Entries that are not written keep the default 0, which is how the straight-segment
            // branches leave acceleration and jerk at zero.
            Real_Kinematics.Slave_position = new double[Input_varibles2.n];
            Real_Kinematics.Slave_velocity = new double[Input_varibles2.n];
            Real_Kinematics.Slave_acceleration = new double[Input_varibles2.n];
            Real_Kinematics.Slave_Jerk = new double[Input_varibles2.n];

            // j is the axis index, i will hold the right-end index of the found segment (0 means
            // none), and k scans from 1 so that i-1 is always a valid left end.
            int j = 0;

            int i = 0;

            int k = 1;
            //
            while (k < Input_varibles2.n)
            {
                // The scan stops at the first k with Mp ≤ M_P[k], so M_P must rise for the segment
                // to contain Mp. Example: with M_P = {0, 10, 20} and Mp = 14, k=1 fails and k
                // becomes 2; 14 ≤ 20 gives i=2, the segment 10..20. A Mp equal to a knot selects
                // the segment ending there. A Mp below M_P[0] still gives i=1, and the formulas
                // extrapolate. A Mp above M_P[n-1] leaves i at 0.
                if (Mp > Input_varibles2.M_P[k])
                    k++;
                else
                {
                    i = k;
                    break;
                }
            }


            //
            switch (CurveType)
            {
                // Straight-line interpolation between the two ends of the segment, with constant
                // slope.
                case 1:           //----------------------------------------------------------------------------------------
                    if (i >= 1)
                    {
                        for (j = 0; j < Input_varibles2.Axis_N; j++)
                        {
                            // Example: with M_P 10 and 20, S_P 0 and 5, and Mp = 14, position = 0
                            // + 4·5/10 = 2 and velocity = 0.5. If two neighbouring M_P values are
                            // equal, the double division yields infinity or NaN rather than
                            // throwing.
                            Real_Kinematics.Slave_position[j] = Input_varibles2.S_P[i - 1] + (Mp - Input_varibles2.M_P[i - 1]) * (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                            Real_Kinematics.Slave_velocity[j] = (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                            Real_Kinematics.Slave_acceleration[j] = 0;
                            Real_Kinematics.Slave_Jerk[j] = 0;
                        }
                    }
                    break;

                case 3:            //------------------------------------------------------------------------
                    if (i >= 1)
                    {
                        // x is the fraction of the segment covered from the left end, and y is the
                        // fraction remaining, so x + y = 1. For Mp = 14 in 10..20, x = 0.4 and y =
                        // 0.6.
                        double Step1 = Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1];

                        double x = (Mp - Input_varibles2.M_P[i - 1]) / Step1;

                        double y = (Input_varibles2.M_P[i] - Mp) / Step1;


                        double A = (2 * x + 1) * y * y;
                        double B = (2 * y * y - 2 * (2 * x + 1) * y);

                        B = B / Step1;

                        double C = (-8 * y + 2 * (2 * x + 1));

                        C = C / (Step1 * Step1);

                        // The third derivative of a cubic is constant, so within a segment the
                        // jerk does not vary with Mp; only the end values weighted here and by H,
                        // L and P set it.
                        double D = 12 / (Step1 * Step1 * Step1);


                        double E = (2 * y + 1) * x * x;
                        double F = (-2 * x * x + 2 * (2 * y + 1) * x);

                        F = F / Step1;

                        double G = (-8 * x + 2 * (2 * y + 1));

                        G = G / (Step1 * Step1);

                        double H = -12 / (Step1 * Step1 * Step1);


                        double I = Step1 * x * y * y;
                        double J = (y * y - 2 * x * y);

                        double K = (-4 * y + 2 * x);

                        K = K / Step1;

                        double L = 6 / (Step1 * Step1);

                        double M = -Step1 * y * x * x;
                        double N = (x * x - 2 * y * x);

                        double O = (4 * x - 2 * y);

                        O = O / Step1;

                        double P = 6 / (Step1 * Step1);

                        for (j = 0; j < Input_varibles2.Axis_N; j++)
                        {
                            // An Or_L_S value below 0.1 selects the blended curve. Otherwise the
                            // segment is straight: position and its slope as velocity are written,
                            // leaving acceleration and jerk at 0.
                            if (Input_varibles2.Or_L_S[i - 1] < 0.1)
                            {
                                // Example at x=0.4, y=0.6: A = 1.8·0.36 = 0.648 and E = 2.2·0.16 =
                                // 0.352, which sum to 1. With S_P 0 and 5 and zero slopes, the
                                // position is 5·0.352 = 1.76.
                                Real_Kinematics.Slave_position[j] = Input_varibles2.S_P[i - 1] * A + Input_varibles2.S_P[i] * E +
                                R_p.DSDM[i - 1] * I + R_p.DSDM[i] * M;

                                Real_Kinematics.Slave_velocity[j] = Input_varibles2.S_P[i - 1] * B + Input_varibles2.S_P[i] * F +
                                R_p.DSDM[i - 1] * J + R_p.DSDM[i] * N;

                                Real_Kinematics.Slave_acceleration[j] = Input_varibles2.S_P[i - 1] * C + Input_varibles2.S_P[i] * G +
                                R_p.DSDM[i - 1] * K + R_p.DSDM[i] * O;

                                // Where both neighbouring segments take this branch, position and
                                // velocity agree at the shared knot, because both read S_P and
                                // DSDM at the same index. Acceleration and jerk may jump there.
                                Real_Kinematics.Slave_Jerk[j] = Input_varibles2.S_P[i - 1] * D + Input_varibles2.S_P[i] * H +
                                R_p.DSDM[i - 1] * L + R_p.DSDM[i] * P;
                            }
                            else
                            {
                                // Same straight line as CurveType 1; only position and velocity
                                // are written.
                                Real_Kinematics.Slave_position[j] = Input_varibles2.S_P[i - 1] + (Mp - Input_varibles2.M_P[i - 1]) * (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                                Real_Kinematics.Slave_velocity[j] = (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                            }

                        }
                    }
                    break;

                case 5:          //-----------------------------------------------------------------------------------------
                    if (i >= 1)
                    {
                        // Same segment fraction as the cubic. The quintic adds the second
                        // derivatives DDSDM at both ends through the weights Q–T and U–Y.
                        double Step1 = Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1];

                        double x = (Mp - Input_varibles2.M_P[i - 1]) / Step1;

                        double y = (Input_varibles2.M_P[i] - Mp) / Step1;


                        // A = (6x²+3x+1)y³ equals 1 at x=0 and 0 at x=1. E mirrors it, so the ends
                        // still reproduce S_P[i-1] and S_P[i].
                        double A = (6 * x * x + 3 * x + 1) * y * y * y;
                        double B = ((12 * x + 3) * y * y * y - 3 * (6 * x * x + 3 * x + 1) * y * y);

                        B = B / Step1;

                        double C = (12 * (y * y * y) - 6 * (12 * x + 3) * (y * y) + 6 * (6 * (x * x) + 3 * x + 1) * y);


                        C = C / (Step1 * Step1);

                        double D = (-108 * (y * y) + 18 * (12 * x + 3) * y - 6 * (6 * (x * x) + 3 * x + 1));

                        D = D / (Step1 * Step1 * Step1);


                        double E = (6 * y * y + 3 * y + 1) * x * x * x;
                        double F = ((-12 * y - 3) * x * x * x + 3 * (6 * y * y + 3 * y + 1) * x * x);

                        F = F / Step1;

                        double G = (12 * (x * x * x) + 6 * (-12 * y - 3) * (x * x) + 6 * (6 * (y * y) + 3 * y + 1) * x);


                        G = G / (Step1 * Step1);

                        double H = (108 * (x * x) + 18 * (-12 * y - 3) * x + 6 * (6 * (y * y) + 3 * y + 1));

                        H = H / (Step1 * Step1 * Step1);


                        double I = Step1 * (3 * x * x + x) * y * y * y;
                        double J = (6 * x + 1) * y * y * y - 3 * (3 * x * x + x) * y * y;

                        double K = 6 * (y * y * y) - 6 * (6 * x + 1) * (y * y) + 6 * (3 * (x * x) + x) * y;

                        K = K / Step1;

                        double L = (-54 * (y * y) + 18 * (6 * x + 1) * y - 6 * (3 * (x * x) + x));

                        L = L / (Step1 * Step1);

                        double M = -Step1 * (3 * y * y + y) * x * x * x;
                        double N = -((-6 * y - 1) * x * x * x + 3 * (3 * y * y + y) * x * x);

                        double O = -(6 * (x * x * x) + 6 * (-6 * y - 1) * (x * x) + 6 * (3 * (y * y) + y) * x);

                        O = O / Step1;

                        double P = -(54 * (x * x) + 18 * (-6 * y - 1) * x + 6 * (3 * (y * y) + y));

                        P = P / (Step1 * Step1);




                        // Q and U scale by 0.5·Step1², turning a second derivative per Mp² into a
                        // position change. At x=0, y=1: Q=R=0 and S = 0.5·2 = 1, so the
                        // acceleration there equals DDSDM[i-1]. W does the same for DDSDM[i] at
                        // x=1.
                        double Q = 0.5 * Step1 * Step1 * x * x * y * y * y;
                        double R = 0.5 * Step1 * (2 * x * y * y * y - 3 * x * x * y * y);

                        double S = 0.5 * (2 * (y * y * y) - 12 * x * (y * y) + 6 * (x * x) * y);


                        double T = 0.5 * (-18 * y * y + 36 * x * y - 6 * x * x);


                        T = T / Step1;

                        double U = 0.5 * Step1 * Step1 * y * y * x * x * x;
                        double V = 0.5 * Step1 * (-2 * y * x * x * x + 3 * y * y * x * x);

                        double W = 0.5 * (2 * (x * x * x) - 12 * y * (x * x) + 6 * (y * y) * x);

                        double Y = 0.5 * (18 * x * x - 36 * y * x + 6 * y * y);


                        Y = Y / Step1;


                        for (j = 0; j < Input_varibles2.Axis_N; j++)
                        {

                            if (Input_varibles2.Or_L_S[i - 1] < 0.1)
                            {
                                // Each output sums six weighted terms: two positions, two slopes
                                // and two second derivatives. The ends therefore match S_P, DSDM
                                // and DDSDM, and acceleration agrees at knots shared by blended
                                // segments.
                                Real_Kinematics.Slave_position[j] = Input_varibles2.S_P[i - 1] * A + Input_varibles2.S_P[i] * E +
                                R_p.DSDM[i - 1] * I + R_p.DSDM[i] * M + R_p.DDSDM[i - 1] * Q + R_p.DDSDM[i] * U;

                                Real_Kinematics.Slave_velocity[j] = Input_varibles2.S_P[i - 1] * B + Input_varibles2.S_P[i] * F +
                                R_p.DSDM[i - 1] * J + R_p.DSDM[i] * N + R_p.DDSDM[i - 1] * R + R_p.DDSDM[i] * V;

                                Real_Kinematics.Slave_acceleration[j] = Input_varibles2.S_P[i - 1] * C + Input_varibles2.S_P[i] * G +
                                R_p.DSDM[i - 1] * K + R_p.DSDM[i] * O + R_p.DDSDM[i - 1] * S + R_p.DDSDM[i] * W;

                                // Jerk still takes contributions from all six end values, but no
                                // jerk value is supplied, so jerk can differ on either side of a
                                // knot.
                                Real_Kinematics.Slave_Jerk[j] = Input_varibles2.S_P[i - 1] * D + Input_varibles2.S_P[i] * H +
                                R_p.DSDM[i - 1] * L + R_p.DSDM[i] * P + R_p.DDSDM[i - 1] * T + R_p.DDSDM[i] * Y;
                            }
                            else
                            {
                                // Straight fallback: position and velocity only, with acceleration
                                // and jerk left at 0.
                                Real_Kinematics.Slave_position[j] = Input_varibles2.S_P[i - 1] + (Mp - Input_varibles2.M_P[i - 1]) * (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                                Real_Kinematics.Slave_velocity[j] = (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                            }
                        }
                    }
                    break;

                case 7:          //------------------------------------------------------------------------------
                    if (i >= 1)
                    {
                        // The septic form adds the third derivatives DDDSDM at both ends, so jerk
                        // also matches supplied values at the knots.
                        double Step1 = Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1];

                        double x = (Mp - Input_varibles2.M_P[i - 1]) / Step1;

                        double y = (Input_varibles2.M_P[i] - Mp) / Step1;


                        // Example at x=0.4, y=0.6: A = (1.28+1.6+1.6+1)·0.1296 = 0.710208 and E =
                        // (4.32+3.6+2.4+1)·0.0256 = 0.289792. They sum to 1, so equal end
                        // positions give a flat position.
                        double A = (20 * x * x * x + 10 * x * x + 4 * x + 1) * y * y * y * y;
                        double B = (60 * x * x + 20 * x + 4) * y * y * y * y - 4 * (20 * x * x * x + 10 * x * x + 4 * x + 1) * y * y * y;

                        B = B / Step1;

                        double C = (120 * x + 20) * y * y * y * y - 8 * (60 * x * x + 20 * x + 4) * y * y * y + 12 * (20 * x * x * x + 10 * x * x + 4 * x + 1) * y * y;


                        C = C / (Step1 * Step1);

                        double D = 120 * y * y * y * y - 12 * (120 * x + 20) * y * y * y + 36 * (60 * x * x + 20 * x + 4) * y * y - 24 * (20 * x * x * x + 10 * x * x + 4 * x + 1) * y;

                        D = D / (Step1 * Step1 * Step1);


                        double E = (20 * y * y * y + 10 * y * y + 4 * y + 1) * x * x * x * x;
                        double F = -(60 * y * y + 20 * y + 4) * x * x * x * x + 4 * (20 * y * y * y + 10 * y * y + 4 * y + 1) * x * x * x;

                        F = F / Step1;

                        double G = (120 * y + 20) * x * x * x * x - 8 * (60 * y * y + 20 * y + 4) * x * x * x + 12 * (20 * y * y * y + 10 * y * y + 4 * y + 1) * x * x;


                        G = G / (Step1 * Step1);

                        double H = -120 * x * x * x * x + 12 * (120 * y + 20) * x * x * x - 36 * (60 * y * y + 20 * y + 4) * x * x + 24 * (20 * y * y * y + 10 * y * y + 4 * y + 1) * x;

                        H = H / (Step1 * Step1 * Step1);


                        double I = Step1 * (10 * x * x * x + 4 * x * x + x) * y * y * y * y;
                        double J = (30 * x * x + 8 * x + 1) * y * y * y * y - 4 * (10 * x * x * x + 4 * x * x + x) * y * y * y;

                        double K = (60 * x + 8) * y * y * y * y - 8 * (30 * x * x + 8 * x + 1) * y * y * y + 12 * (10 * x * x * x + 4 * x * x + x) * y * y;

                        K = K / Step1;

                        double L = 60 * y * y * y * y - 12 * (60 * x + 8) * y * y * y + 36 * (30 * x * x + 8 * x + 1) * y * y - 24 * (10 * x * x * x + 4 * x * x + x) * y;

                        L = L / (Step1 * Step1);

                        double M = -Step1 * (10 * y * y * y + 4 * y * y + y) * x * x * x * x;
                        double N = (30 * y * y + 8 * y + 1) * x * x * x * x - 4 * (10 * y * y * y + 4 * y * y + y) * x * x * x;

                        double O = -(60 * y + 8) * x * x * x * x + 8 * (30 * y * y + 8 * y + 1) * x * x * x - 12 * (10 * y * y * y + 4 * y * y + y) * x * x;

                        O = O / Step1;

                        double P = 60 * x * x * x * x - 12 * (60 * y + 8) * x * x * x + 36 * (30 * y * y + 8 * y + 1) * x * x - 24 * (10 * y * y * y + 4 * y * y + y) * x;

                        P = P / (Step1 * Step1);




                        // Q and U again weight DDSDM with Step1², here paired with quartic factors
                        // in y and x. Their second derivatives S and W equal 1 at the matching
                        // end.
                        double Q = Step1 * Step1 * (2 * x * x * x + 0.5 * x * x) * y * y * y * y;
                        double R = Step1 * (6 * x * x + x) * y * y * y * y - 4 * Step1 * (2 * x * x * x + 0.5 * x * x) * y * y * y;

                        double S = (12 * x + 1) * y * y * y * y - 8 * (6 * x * x + x) * y * y * y + 12 * (2 * x * x * x + 0.5 * x * x) * y * y;


                        double T = 12 * y * y * y * y - 12 * (12 * x + 1) * y * y * y + 36 * (6 * x * x + x) * y * y - 24 * (2 * x * x * x + 0.5 * x * x) * y;


                        T = T / Step1;

                        double U = Step1 * Step1 * (2 * y * y * y + 0.5 * y * y) * x * x * x * x;
                        double V = -Step1 * (6 * y * y + y) * x * x * x * x + 4 * Step1 * (2 * y * y * y + 0.5 * y * y) * x * x * x;

                        double W = (12 * y + 1) * x * x * x * x - 8 * (6 * y * y + y) * x * x * x + 12 * (2 * y * y * y + 0.5 * y * y) * x * x;

                        double Y = -12 * x * x * x * x + 12 * (12 * y + 1) * x * x * x - 36 * (6 * y * y + y) * x * x + 24 * (2 * y * y * y + 0.5 * y * y) * x;


                        Y = Y / Step1;

                        // Z–ZC weight DDDSDM[i-1] and ZD–ZG weight DDDSDM[i]. The Step1 powers
                        // fall by one with each derivative, so no further division is applied. At
                        // x=0, y=1 only ZC is nonzero, equal to 1, so the jerk there is
                        // DDDSDM[i-1]. At x=1 only ZG is nonzero, equal to 1.
                        double Z = Step1 * Step1 * Step1 * x * x * x * y * y * y * y / 6;
                        double ZA = Step1 * Step1 * x * x * y * y * y * y / 2 - 2 * Step1 * Step1 * x * x * x * y * y * y / 3;

                        double ZB = Step1 * x * y * y * y * y - 4 * Step1 * x * x * y * y * y + 2 * Step1 * x * x * x * y * y;

                        double ZC = y * y * y * y - 12 * x * y * y * y + 18 * x * x * y * y - 4 * x * x * x * y;



                        double ZD = -Step1 * Step1 * Step1 * y * y * y * x * x * x * x / 6;
                        double ZE = Step1 * Step1 * (y * y * x * x * x * x / 2 - 2 * y * y * y * x * x * x / 3);



                        double ZF = Step1 * (-y * x * x * x * x + 4 * y * y * x * x * x - 2 * y * y * y * x * x);
                        double ZG = x * x * x * x - 12 * y * x * x * x + 18 * y * y * x * x - 4 * y * y * y * x;


                        for (j = 0; j < Input_varibles2.Axis_N; j++)
                        {
                            if (Input_varibles2.Or_L_S[i - 1] < 0.1)
                            {
                                // Each output sums eight weighted terms: positions, slopes, second
                                // and third derivatives at both ends.
                                Real_Kinematics.Slave_position[j] = Input_varibles2.S_P[i - 1] * A + Input_varibles2.S_P[i] * E +
                                R_p.DSDM[i - 1] * I + R_p.DSDM[i] * M + R_p.DDSDM[i - 1] * Q + R_p.DDSDM[i] * U +
                                R_p.DDDSDM[i - 1] * Z + R_p.DDDSDM[i] * ZD;

                                Real_Kinematics.Slave_velocity[j] = Input_varibles2.S_P[i - 1] * B + Input_varibles2.S_P[i] * F +
                                R_p.DSDM[i - 1] * J + R_p.DSDM[i] * N + R_p.DDSDM[i - 1] * R + R_p.DDSDM[i] * V +
                                R_p.DDDSDM[i - 1] * ZA + R_p.DDDSDM[i] * ZE;

                                Real_Kinematics.Slave_acceleration[j] = Input_varibles2.S_P[i - 1] * C + Input_varibles2.S_P[i] * G +
                                R_p.DSDM[i - 1] * K + R_p.DSDM[i] * O + R_p.DDSDM[i - 1] * S + R_p.DDSDM[i] * W +
                                R_p.DDDSDM[i - 1] * ZB + R_p.DDDSDM[i] * ZF;

                                Real_Kinematics.Slave_Jerk[j] = Input_varibles2.S_P[i - 1] * D + Input_varibles2.S_P[i] * H +
                                R_p.DSDM[i - 1] * L + R_p.DSDM[i] * P + R_p.DDSDM[i - 1] * T + R_p.DDSDM[i] * Y +
                                R_p.DDDSDM[i - 1] * ZC + R_p.DDDSDM[i] * ZG;
                            }
                            else
                            {
                                // Straight fallback, identical to the other degrees.
                                Real_Kinematics.Slave_position[j] = Input_varibles2.S_P[i - 1] + (Mp - Input_varibles2.M_P[i - 1]) * (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                                Real_Kinematics.Slave_velocity[j] = (Input_varibles2.S_P[i] - Input_varibles2.S_P[i - 1]) / (Input_varibles2.M_P[i] - Input_varibles2.M_P[i - 1]);
                            }

                        }
                    }
                    break;

            }
            // Holds zeros wherever no case wrote a value, including every axis index at or above
            // Axis_N.
            return Real_Kinematics;
        }
    }
}

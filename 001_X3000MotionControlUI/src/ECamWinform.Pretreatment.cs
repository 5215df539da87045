/*
 * Computes derivative arrays for a cam profile from master positions M_P and slave positions S_P,
 * or copies them back from grid columns. The input comes from DataToStruct, and CurveType decides
 * how many derivative orders are filled. Segments flagged in Or_L_S are held straight.
 */
using System;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using System.Runtime.CompilerServices;
using Steema.TeeChart;

namespace X3000_MotionControlUI
{
	public partial class ECamWinform : UserControl
	{
		/// <summary>
		/// When ECAM_Load_Flag is set, CurveType values other than 3, 5 and 7 get only DSDM
		/// computed, and DDSDM and DDDSDM stay zero.
		/// </summary>
		public Real_para Pre_treatment_for_profile(byte CurveType)
		{
			Real_para real_para = default(Real_para);
			Input_varibles tempinput_paravs = default(Input_varibles);
			tempinput_paravs = DataToStruct();
			tempinput_paravs.Weight = new double[tempinput_paravs.n];
			real_para.DSDM = new double[tempinput_paravs.n];
			real_para.DDSDM = new double[tempinput_paravs.n];
			real_para.DDDSDM = new double[tempinput_paravs.n];
			double prevSlope;
			double slope = 0.0;
			double prevAccel;
			double accel = 0.0;
			double prevJerk;
			double jerk = 0.0;
			double segmentSlope;
			int index;
			prevSlope = 0.0;
			// With ECAM_Load_Flag false, nothing is computed: grid columns 3, 4 and 5 of the first
			// n rows are taken as the three derivatives.
			if (!ECAM_Load_Flag)
			{
				for (index = 0; index < tempinput_paravs.n; index++)
				{
					real_para.DSDM[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[3].Value);
					real_para.DDSDM[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[4].Value);
					real_para.DDDSDM[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[5].Value);
				}
				return real_para;
			}
			// A point's slope is the mean of the segment slopes on either side, with zero assumed
			// before the first point. For example, M_P 0,10,20 and S_P 0,10,30 give segment slopes
			// 1 and 2, so DSDM[0] is 0.5 and DSDM[1] is 1.5.
			for (index = 1; index < tempinput_paravs.n; index++)
			{
				slope = ((tempinput_paravs.S_P[index] - tempinput_paravs.S_P[index - 1]) / (tempinput_paravs.M_P[index] - tempinput_paravs.M_P[index - 1]));
				real_para.DSDM[index - 1] = (prevSlope + slope) / 2.0;
				prevSlope = slope;
			}
			// The loop leaves index at n, so the last point takes the last segment's slope, which
			// is 2 in the example.
			real_para.DSDM[index - 1] = slope;
			// Each segment's two ends move toward its slope s by weight w, as (d + w*s)/(1 + w).
			for (index = 1; index < tempinput_paravs.n; index++)
			{
				segmentSlope = ((tempinput_paravs.S_P[index] - tempinput_paravs.S_P[index - 1]) / (tempinput_paravs.M_P[index] - tempinput_paravs.M_P[index - 1]));
				real_para.DSDM[index - 1] = (real_para.DSDM[index - 1] + tempinput_paravs.Weight[index - 1] * segmentSlope) / (1.0 + tempinput_paravs.Weight[index - 1]);
				real_para.DSDM[index] = (real_para.DSDM[index] + tempinput_paravs.Weight[index - 1] * segmentSlope) / (1.0 + tempinput_paravs.Weight[index - 1]);
			}
			switch (CurveType)
			{
			case 1:
				break;
			// Where Or_L_S is above 0.1, both segment ends take the exact segment slope and
			// replace the averages.
			case 3:
				{
					for (index = 0; index < tempinput_paravs.n - 1u; index++)
					{
						if (tempinput_paravs.Or_L_S[index] > 0.1)
						{
							segmentSlope = (tempinput_paravs.S_P[index + 1] - tempinput_paravs.S_P[index]) / (tempinput_paravs.M_P[index + 1] - tempinput_paravs.M_P[index]);
							real_para.DSDM[index] = segmentSlope;
							real_para.DSDM[index + 1] = segmentSlope;
						}
					}
					break;
				}
			// DDSDM is averaged from DSDM before the straight-segment override, then zeroed at
			// flagged segment ends. Unflagged neighbours keep values derived from the unflattened
			// slopes.
			case 5:
				{
					prevAccel = 0.0;
					for (index = 1; index < tempinput_paravs.n; index++)
					{
						accel = (real_para.DSDM[index] - real_para.DSDM[index - 1]) / (tempinput_paravs.M_P[index] - tempinput_paravs.M_P[index - 1]);
						real_para.DDSDM[index - 1] = (prevAccel + accel) / 2.0;
						prevAccel = accel;
					}
					real_para.DDSDM[index - 1] = accel;
					for (index = 0; index < tempinput_paravs.n - 1u; index++)
					{
						if (tempinput_paravs.Or_L_S[index] > 0.1)
						{
							segmentSlope = (tempinput_paravs.S_P[index + 1] - tempinput_paravs.S_P[index]) / (tempinput_paravs.M_P[index + 1] - tempinput_paravs.M_P[index]);
							real_para.DSDM[index] = segmentSlope;
							real_para.DSDM[index + 1] = segmentSlope;
							real_para.DDSDM[index] = 0.0;
							real_para.DDSDM[index + 1] = 0.0;
						}
					}
					break;
				}
			// Repeats case 5, then derives DDDSDM from DDSDM the same way and zeroes it on flagged
			// segments too.
			case 7:
				{
					prevAccel = 0.0;
					for (index = 1; index < tempinput_paravs.n; index++)
					{
						accel = (real_para.DSDM[index] - real_para.DSDM[index - 1]) / (tempinput_paravs.M_P[index] - tempinput_paravs.M_P[index - 1]);
						real_para.DDSDM[index - 1] = (prevAccel + accel) / 2.0;
						prevAccel = accel;
					}
					real_para.DDSDM[index - 1] = accel;
					prevJerk = 0.0;
					for (index = 1; index < tempinput_paravs.n; index++)
					{
						jerk = (real_para.DDSDM[index] - real_para.DDSDM[index - 1]) / (tempinput_paravs.M_P[index] - tempinput_paravs.M_P[index - 1]);
						real_para.DDDSDM[index - 1] = (prevJerk + jerk) / 2.0;
						prevJerk = jerk;
					}
					real_para.DDDSDM[index - 1] = jerk;
					for (index = 0; index < tempinput_paravs.n - 1u; index++)
					{
						if (tempinput_paravs.Or_L_S[index] > 0.1)
						{
							segmentSlope = (tempinput_paravs.S_P[index + 1] - tempinput_paravs.S_P[index]) / (tempinput_paravs.M_P[index + 1] - tempinput_paravs.M_P[index]);
							real_para.DSDM[index] = segmentSlope;
							real_para.DSDM[index + 1] = segmentSlope;
							real_para.DDSDM[index] = 0.0;
							real_para.DDSDM[index + 1] = 0.0;
							real_para.DDDSDM[index] = 0.0;
							real_para.DDDSDM[index + 1] = 0.0;
						}
					}
					break;
				}
			}
			return real_para;
		}
	}
}

/*
 * Links a grid of control points to four TeeChart charts, where each chart has a sampled curve
 * series in linen and a control-point series in points. Grid row i holds point i's X in cell 1,
 * the Y values of points[0] to points[3] in cells 2 to 5, and a segment type in cell 6.
 * DragPoint1_Drag clamps a dragged point, writes it into the grid and hands LINE segments to
 * Line_deal before calling Getgid. dell_curve_point_on copies sampled curve values back into the
 * grid and point series. Click handlers highlight a point on all charts, and mouse-move handlers
 * show a coordinate tip, which needs Modify_curve to have run first.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Xml.Serialization;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using static System.Math;

namespace X3000_MotionControlUI
{
	public partial class ECamWinform : UserControl
	{
		public void gid()
		{
		}

		/// <summary>
		/// move the point ,the point attachment point follow up
		/// </summary>
		/// <param name="index_"> index_==-1?all the point :one point</param>
		/// <param name="step"></param>
		private void dell_curve_point_on(int index_, double step)
		{
			double num;
			int ik, j;

			if (index_ == -1)
			{
				for (ik = 0; ik < dataGridView1.RowCount; ik++)
				{
					// Estimates the sample index of this row from its X distance to row 0 in units
					// of step, e.g. X 12.5, row 0 at 10 and step 0.5 gives 5; Convert.ToInt16
					// rounds to nearest (ties to even) and throws OverflowException outside the
					// Int16 range.
					j = Convert.ToInt16((Convert.ToDouble(dataGridView1.Rows[ik].Cells[1].Value) - Convert.ToDouble(dataGridView1.Rows[0].Cells[1].Value)) / step);
					// In the all-rows pass, LINE and POLY3 rows refresh cells 4 and 5 (points[2],
					// points[3]), while POLY5 rows refresh cell 5 alone; cell 3 changes here for
					// row 0 only, below.
					if (dataGridView1.Rows[ik].Cells[6].Value.ToString() == Curve_Type.LINE)
					{
						// The estimate j is refined to the neighbouring sample of linen[0] nearest
						// the control point's own X, and that sample's Y on the later curves
						// becomes the new value.
						int index = BinarySearch(linen[0].XValues.Value, points[0][ik].X, j);
						dataGridView1.Rows[ik].Cells[4].Value = num = linen[2][index].Y;
						points[2][ik].Y = num;
						dataGridView1.Rows[ik].Cells[5].Value = num = linen[3][index].Y;
						points[3][ik].Y = num;
					}
					if (dataGridView1.Rows[ik].Cells[6].Value.ToString() == Curve_Type.POLY3)
					{
						int index = BinarySearch(linen[0].XValues.Value, points[0][ik].X, j);
						dataGridView1.Rows[ik].Cells[4].Value = num = linen[2][index].Y;
						points[2][ik].Y = num;
						dataGridView1.Rows[ik].Cells[5].Value = num = linen[3][index].Y;
						points[3][ik].Y = num;
					}
					if (dataGridView1.Rows[ik].Cells[6].Value.ToString() == Curve_Type.POLY5)
					{
						int index = BinarySearch(linen[0].XValues.Value, points[0][ik].X, j);
						dataGridView1.Rows[ik].Cells[5].Value = num = linen[3][index].Y;
						points[3][ik].Y = num;
					}
				}
				// Row 0 is then set to the first sample of curves 1 to 3 whatever its type, so the
				// start point matches the curves' start.
				dataGridView1.Rows[0].Cells[3].Value = num = linen[1][0].Y;
				points[1][0].Y = num;
				dataGridView1.Rows[0].Cells[4].Value = num = linen[2][0].Y;
				points[2][0].Y = num;
				dataGridView1.Rows[0].Cells[5].Value = num = linen[3][0].Y;
				points[3][0].Y = num;
			}
			else
			{
				ik = index_;
				// An index past the last row leaves grid and series unchanged.
				if (ik >= dataGridView1.RowCount)
					return;
				j = Convert.ToInt16((Convert.ToDouble(dataGridView1.Rows[ik].Cells[1].Value) - Convert.ToDouble(dataGridView1.Rows[0].Cells[1].Value)) / step);
				// Unlike the all-rows pass, a single LINE row also refreshes cell 3 from linen[1].
				if (dataGridView1.Rows[ik].Cells[6].Value.ToString() == Curve_Type.LINE)
				{
					int index = BinarySearch(linen[0].XValues.Value, points[0][ik].X, j);
					dataGridView1.Rows[ik].Cells[3].Value = num = linen[1][index].Y;
					points[1][ik].Y = num;
					dataGridView1.Rows[ik].Cells[4].Value = num = linen[2][index].Y;
					points[2][ik].Y = num;
					dataGridView1.Rows[ik].Cells[5].Value = num = linen[3][index].Y;
					points[3][ik].Y = num;
				}
				if (dataGridView1.Rows[ik].Cells[6].Value.ToString() == Curve_Type.POLY3)
				{
					int index = BinarySearch(linen[0].XValues.Value, points[0][ik].X, j);
					dataGridView1.Rows[ik].Cells[4].Value = num = linen[2][index].Y;
					points[2][ik].Y = num;
					dataGridView1.Rows[ik].Cells[5].Value = num = linen[3][index].Y;
					points[3][ik].Y = num;
				}
				if (dataGridView1.Rows[ik].Cells[6].Value.ToString() == Curve_Type.POLY5)
				{
					int index = BinarySearch(linen[0].XValues.Value, points[0][ik].X, j);
					dataGridView1.Rows[ik].Cells[5].Value = num = linen[3][index].Y;
					points[3][ik].Y = num;
				}
			}
		}

		/// <summary>
		/// Picks whichever of index_temp-1, index_temp and index_temp+1 lies nearest target,
		/// preferring index_temp-1, then index_temp+1, on ties; index_temp 0 returns 0 and one at
		/// or past the second-last element returns the last index without comparing. E.g. {0, 0.5,
		/// 1, 1.5}, target 0.9, index_temp 1 gives distances 0.9, 0.4, 0.1, so 2. It returns -1
		/// only when no comparison holds, as with a NaN target.
		/// </summary>
		private static int BinarySearch(double[] array, double target, int index_temp)
		{
			if (index_temp + 1 >= array.Length) return array.Length - 1;
			else if (index_temp == 0) return 0;
			else
			{
				double pre = Math.Abs(array[index_temp - 1] - target);
				double next = Math.Abs(array[index_temp + 1] - target);
				double now = Math.Abs(array[index_temp] - target);
				double min_temp = Math.Min(pre, Math.Min(next, now));
				if (min_temp == pre) return index_temp - 1;
				else if (min_temp == next) return index_temp + 1;
				else if (min_temp == now) return index_temp;
				else return -1;
			}
		}

		/// <summary>
		/// Creates each chart's Annotation tip once, hidden, then turns each cursor tool on and
		/// following the mouse when its yb flag is false, off when it is true; the mouse-move
		/// handlers leave their flag false on exit.
		/// </summary>
		public void Modify_curve()
		{
			if (tip1 == null)
			{
				tip1 = new Annotation(tChart1.Chart);
				tip1.Active = false;
			}
			if (tip2 == null)
			{
				tip2 = new Annotation(tChart2.Chart);
				tip2.Active = false;
			}
			if (tip3 == null)
			{
				tip3 = new Annotation(tChart3.Chart);
				tip3.Active = false;
			}
			if (tip4 == null)
			{
				tip4 = new Annotation(tChart4.Chart);
				tip4.Active = false;
			}
			if (!yb1flag)
			{
				cursorTool1.Active = true;
				cursorTool1.FollowMouse = true;
			}
			else
			{
				cursorTool1.Active = false;
				cursorTool1.FollowMouse = false;
			}
			if (!yb2flag)
			{
				cursorTool2.Active = true;
				cursorTool2.FollowMouse = true;
			}
			else
			{
				cursorTool2.Active = false;
				cursorTool2.FollowMouse = false;
			}
			if (!yb3flag)
			{
				cursorTool3.Active = true;
				cursorTool3.FollowMouse = true;
			}
			else
			{
				cursorTool3.Active = false;
				cursorTool3.FollowMouse = false;
			}
			if (!yb4flag)
			{
				cursorTool4.Active = true;
				cursorTool4.FollowMouse = true;
			}
			else
			{
				cursorTool4.Active = false;
				cursorTool4.FollowMouse = false;
			}
		}

		/// <summary>
		/// Shows only this chart's tip with the pointer position in axis units; tip2 to tip4 are
		/// used without a null check, so Modify_curve must have created them first.
		/// </summary>
		private void TChart1_MouseMove(object sender, MouseEventArgs e)
		{
			yb1flag = true;
			if (yb1flag)
			{
				if (tip1 != null)
				{
					tip1.Active = true;
					tip2.Active = false;
					tip3.Active = false;
					tip4.Active = false;
					string text = "";
					if (linen != null)
					{
						if (linen[0].XValues.Count > 1)
						{
							cursorTool1.Series = linen[0];
							double x = Round(cursorTool1.GetHorizAxis.CalcPosPoint(e.X), 3);
							// Turns x into a sample number by dividing by the spacing of the first
							// two samples, e.g. x 2.345 with spacing 0.01 gives 234, truncated
							// toward zero; inside the sampled range X shows to 3 decimals, outside
							// it to 2.
							int sampleIndex = (int)(x / (linen[0].XValues[1] - linen[0].XValues[0]));
							if (sampleIndex < linen[0].YValues.Count - 1 && sampleIndex > -1)
							{
								text = text + x + "," + Round(cursorTool1.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
							}
							else
							{
								text = text + Round(cursorTool1.GetHorizAxis.CalcPosPoint(e.X), 2).ToString() + "," + Round(cursorTool1.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
							}
						}
						// The tip sits 20 px right of the pointer, or left of it when less than
						// its own width remains to the chart's right edge; with one sample or
						// fewer its text is empty.
						if (tChart1.Size.Width - e.X < tip1.Width)
						{
							tip1.Text = text;
							tip1.Top = e.Y;
							tip1.Left = e.X - tip1.Width - 20;
						}
						else
						{
							tip1.Text = text;
							tip1.Top = e.Y;
							tip1.Left = e.X + 20;
						}
					}
				}
				yb1flag = false;
			}
		}

		/// <summary>
		/// Same as TChart1_MouseMove for chart 2 over linen[1], except that outside the sampled
		/// range X is rounded to whole units.
		/// </summary>
		private void TChart2_MouseMove(object sender, MouseEventArgs e)
		{
			yb2flag = true;
			if (yb2flag)
			{
				if (tip2 != null)
				{
					tip1.Active = false;
					tip2.Active = true;
					tip3.Active = false;
					tip4.Active = false;
					string text = "";
					if (linen != null)
					{
						if (linen[1].XValues.Count > 1)
						{
							cursorTool2.Series = linen[1];
							{
								double x = Round(cursorTool2.GetHorizAxis.CalcPosPoint(e.X), 3);
								int sampleIndex = (int)(x / (linen[1].XValues[1] - linen[1].XValues[0]));
								if (sampleIndex < linen[1].YValues.Count - 1 && sampleIndex > -1)
								{
									text = text + x + "," + Round(cursorTool2.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
								}
								else
								{
									text = text + Round(cursorTool2.GetHorizAxis.CalcPosPoint(e.X), 0).ToString() + "," + Round(cursorTool2.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
								}
							}
						}
						if (tChart2.Size.Width - e.X < tip2.Width)
						{
							tip2.Text = text;
							tip2.Top = e.Y;
							tip2.Left = e.X - tip2.Width - 20;
						}
						else
						{
							tip2.Text = text;
							tip2.Top = e.Y;
							tip2.Left = e.X + 20;
						}
					}
				}
				yb2flag = false;
			}
		}

		/// <summary>
		/// Chart 3 counterpart over linen[2], with the same whole-unit X outside the sampled range.
		/// </summary>
		private void TChart3_MouseMove(object sender, MouseEventArgs e)
		{
			yb3flag = true;
			if (yb3flag)
			{
				if (tip3 != null)
				{
					tip1.Active = false;
					tip2.Active = false;
					tip3.Active = true;
					tip4.Active = false;
					string text = "";
					if (linen != null)
					{
						if (linen[2].XValues.Count > 1)
						{
							cursorTool3.Series = linen[2];
							{
								double x = Round(cursorTool3.GetHorizAxis.CalcPosPoint(e.X), 3);
								int sampleIndex = (int)(x / (linen[2].XValues[1] - linen[2].XValues[0]));
								if (sampleIndex < linen[2].YValues.Count - 1 && sampleIndex > -1)
								{
									text = text + x + "," + Round(cursorTool3.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
								}
								else
								{
									text = text + Round(cursorTool3.GetHorizAxis.CalcPosPoint(e.X), 0).ToString() + "," + Round(cursorTool3.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
								}
							}
						}
						if (tChart3.Size.Width - e.X < tip3.Width)
						{
							tip3.Text = text;
							tip3.Top = e.Y;
							tip3.Left = e.X - tip3.Width - 20;
						}
						else
						{
							tip3.Text = text;
							tip3.Top = e.Y;
							tip3.Left = e.X + 20;
						}
					}
				}
				yb3flag = false;
			}
		}

		/// <summary>
		/// Chart 4 counterpart over linen[3], with the same whole-unit X outside the sampled range.
		/// </summary>
		private void TChart4_MouseMove(object sender, MouseEventArgs e)
		{
			yb4flag = true;
			if (yb4flag)
			{
				if (tip4 != null)
				{
					tip1.Active = false;
					tip2.Active = false;
					tip3.Active = false;
					tip4.Active = true;
					string text = "";
					if (linen != null)
					{
						if (linen[3].XValues.Count > 1)
						{
							cursorTool4.Series = linen[3];
							{
								double x = Round(cursorTool4.GetHorizAxis.CalcPosPoint(e.X), 3);
								int sampleIndex = (int)(x / (linen[3].XValues[1] - linen[3].XValues[0]));
								if (sampleIndex < linen[3].YValues.Count - 1 && sampleIndex > -1)
								{
									text = text + x + "," + Round(cursorTool4.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
								}
								else
								{
									text = text + Round(cursorTool4.GetHorizAxis.CalcPosPoint(e.X), 0).ToString() + "," + Round(cursorTool4.GetVertAxis.CalcPosPoint(e.Y), 2).ToString() + "\r\n";
								}
							}
						}
						if (tChart4.Size.Width - e.X < tip4.Width)
						{
							tip4.Text = text;
							tip4.Top = e.Y;
							tip4.Left = e.X - tip4.Width - 20;
						}
						else
						{
							tip4.Text = text;
							tip4.Top = e.Y;
							tip4.Left = e.X + 20;
						}
					}
				}
				yb4flag = false;
			}
		}

		private void TChart1_Zoomed(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Colours control point valueIndex black in all four point series and every other point
		/// orange, then selects that row's cell 2; the loop bound comes from points[0], so the
		/// other series need at least as many points.
		/// </summary>
		private void ECamWinform_ClickPointer1(CustomPoint series, int valueIndex, int x, int y)
		{
			for (int i = 0; i < points[0].Count; i++)
			{
				if (i == valueIndex)
				{
					points[0][i].Color = Color.Black;
					points[1][i].Color = Color.Black;
					points[2][i].Color = Color.Black;
					points[3][i].Color = Color.Black;
				}
				else
				{
					points[0][i].Color = Color.Orange;
					points[1][i].Color = Color.Orange;
					points[2][i].Color = Color.Orange;
					points[3][i].Color = Color.Orange;
				}
			}
			dataGridView1.Rows[valueIndex].Cells[2].Selected = true;
		}

		/// <summary>
		/// Same highlighting, bounded by points[1]'s count, selecting cell 3.
		/// </summary>
		private void ECamWinform_ClickPointer2(CustomPoint series, int valueIndex, int x, int y)
		{
			for (int i = 0; i < points[1].Count; i++)
			{
				if (i == valueIndex)
				{
					points[0][i].Color = Color.Black;
					points[1][i].Color = Color.Black;
					points[2][i].Color = Color.Black;
					points[3][i].Color = Color.Black;
				}
				else
				{
					points[0][i].Color = Color.Orange;
					points[1][i].Color = Color.Orange;
					points[2][i].Color = Color.Orange;
					points[3][i].Color = Color.Orange;
				}
			}
			dataGridView1.Rows[valueIndex].Cells[3].Selected = true;
		}

		/// <summary>
		/// Same highlighting, bounded by points[2]'s count, selecting cell 4.
		/// </summary>
		private void ECamWinform_ClickPointer3(CustomPoint series, int valueIndex, int x, int y)
		{
			for (int i = 0; i < points[2].Count; i++)
			{
				if (i == valueIndex)
				{
					points[0][i].Color = Color.Black;
					points[1][i].Color = Color.Black;
					points[2][i].Color = Color.Black;
					points[3][i].Color = Color.Black;
				}
				else
				{
					points[0][i].Color = Color.Orange;
					points[1][i].Color = Color.Orange;
					points[2][i].Color = Color.Orange;
					points[3][i].Color = Color.Orange;
				}
			}
			dataGridView1.Rows[valueIndex].Cells[4].Selected = true;
		}

		private void DragPoint1_Drag(DragPoint sender, int index)
		{
			// The first point cannot move: both coordinates are reset from row 0 of the grid.
			if (index == 0)
			{
				sender.Series.XValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[1].Value);
				sender.Series.YValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[2].Value);
			}
			else
			{
				// The last point keeps its grid X and moves only vertically.
				if (index == (dataGridView1.RowCount - 1))
				{
					sender.Series.XValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[1].Value);
				}
				//设置控制点不交叉
				if ((index != dataGridView1.RowCount - 1) && sender.Series.XValues.Value[index] >= sender.Series.XValues.Value[index + 1])
				{
					// A middle point reaching its right neighbour is pulled back to 0.05 short of
					// it, e.g. neighbours at 10 and 20, dragged to 21, ends at 19.95.
					sender.Series.XValues.Value[index] = sender.Series.XValues.Value[index + 1] - 0.05;
				}

				// Likewise a point at or left of its left neighbour is pushed to 0.05 past it; the
				// last row is exempt because its X is already pinned.
				if (sender.Series.XValues.Value[index] <= sender.Series.XValues.Value[index - 1] && (index != dataGridView1.RowCount - 1))
				{
					sender.Series.XValues.Value[index] = sender.Series.XValues.Value[index - 1] + 0.05;
				}

				// Y is clamped to SlaveStart_drag..SlaveEnd_drag with the upper bound applied
				// first, so if the start exceeds the end the point ends at the start.
				if (sender.Series.YValues.Value[index] > SlaveEnd_drag)
				{

					sender.Series.YValues.Value[index] = SlaveEnd_drag;
				}
				if (sender.Series.YValues.Value[index] < SlaveStart_drag)
				{
					{
						sender.Series.YValues.Value[index] = SlaveStart_drag;
					}
				}
				DragPoint_flag = 1;
				dataGridView1.Rows[index].Cells[1].Value = sender.Series.XValues.Value[index];
				//yvalue
				if (Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SmoothOver", 0)) && index == dataGridView1.RowCount - 1)
				{
					// When the SmoothOver setting is true and the last point is dragged, its Y is
					// copied to the first point in both grid and series, so the curve starts and
					// ends at the same height.
					dataGridView1.Rows[index].Cells[2].Value = dataGridView1.Rows[0].Cells[2].Value = sender.Series.YValues.Value[0] = sender.Series.YValues.Value[index];
				}
				else
				{
					dataGridView1.Rows[index].Cells[2].Value = sender.Series.YValues.Value[index];
				}

				// Only points with a following row reach Line_deal: drag_line_falg and the
				// argument are 1 when the next row is LINE and 2 when this row is, and both calls
				// run when both rows are LINE.
				if (index + 1 < dataGridView1.RowCount)
				{
					if (dataGridView1.Rows[index + 1].Cells[6].Value.ToString() == Curve_Type.LINE)
					{
						drag_line_falg = 1;
						Line_deal(index, 1);
					}
					if (dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.LINE)
					{
						drag_line_falg = 2;
						Line_deal(index, 2);
					}
				}
				// The dragged index is stored before Getgid runs.
				DragPoint_index = index;
				Getgid();

			}
		}



	}//class

} //namespace X3000_MotionControlUI

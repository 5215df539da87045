/*
 * Builds a form of three charts over the caller's cam table grid and keeps that grid's
 * straight-line rows consistent. The constructor stores the grid, lets Line_deal adjust the slope
 * cells around row 2, copies the table into keyPoints and then calls Getgid. Line_deal reads and
 * writes the grid in place, using column 1 as x, column 2 as y, column 3 as slope and column 6 as
 * the segment type. The three mouse-move handlers share the linen series array and the tip
 * annotations, and each shows a coordinate readout beside the cursor on its own chart.
 */
namespace X3000_MotionControlUI
{
	using Steema.TeeChart;
	using Steema.TeeChart.Styles;
	using Steema.TeeChart.Tools;
    using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows;


    using System.Windows.Forms;
	public partial class RotaryCutCamForm : Form
	{
		/// <summary>
		/// One point per grid row, with x from column 1 and y from column 2, in row order; rebuilt
		/// from scratch by DataGridViewConverToPointF_List.
		/// </summary>
		public System.Collections.Generic.List<PointD> keyPoints = new System.Collections.Generic.List<PointD>();

        /// <summary>
        /// The mouse-move handlers index this as linen[0], linen[1] and linen[2] for charts 1, 2
        /// and 3, so once set it needs at least three series.
        /// </summary>
        public Line[] linen = null;
		public Points[] points = null;

		private double[,] _data;

		/// <summary>
		/// Three series titles (displacement, velocity, acceleration) that pair by index with the
		/// first three entries of line_color.
		/// </summary>
		private string[] line_title = new string[] { "位移", "速度", "加速度" };
		private Color[] line_color = new Color[] { Color.Red, Color.Blue, Color.Green, Color.BlueViolet };
        public DataGridView dataGridView1 = new DataGridView();
        private double SlaveEnd_drag;
        private double SlaveStart_drag;
        public object m_BNFrameworkIntf;
		public object m_datapath;

		/// <summary>
		/// Each flag is raised at the start of its chart's mouse-move handler and cleared at the
		/// end, so it is true only while that handler runs.
		/// </summary>
		public bool yb1flag = false;
		public bool yb2flag = false;
		public bool yb3flag = false;
		public bool yb4flag = false;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox MpSagroupBox;
		public Steema.TeeChart.TChart tChart3;
		private System.Windows.Forms.GroupBox MpSvgroupBox;
		public Steema.TeeChart.TChart tChart2;
		private System.Windows.Forms.GroupBox MpSpGroupBox;
		public Steema.TeeChart.Tools.Annotation tip1;
		public Steema.TeeChart.Tools.Annotation tip2;
		public Steema.TeeChart.Tools.Annotation tip3;
		public Steema.TeeChart.TChart tChart1;
		private Steema.TeeChart.Tools.DragPoint dragPoint3;
		private Steema.TeeChart.Tools.DragPoint dragPoint2;
		private Steema.TeeChart.Tools.DragPoint dragPoint1;
		private System.Windows.Forms.ToolTip chart1_toolTip;
		public Steema.TeeChart.Tools.CursorTool cursorTool1;
		public Steema.TeeChart.Tools.CursorTool cursorTool2;
		public Steema.TeeChart.Tools.CursorTool cursorTool3;

        /// <summary>
        /// The grid is kept by reference, so the slope and y edits Line_deal makes show up in the
        /// caller's grid as well.
        /// </summary>
        public RotaryCutCamForm(DataGridView dataGridView,object m_BNFrameworkIntf1, object m_datapath1)
		{
			InitializeComponent();
			this.m_BNFrameworkIntf = m_BNFrameworkIntf1;
			this.m_datapath = m_datapath1;
            dataGridView1 = dataGridView;
			// Runs the column-1 slope update on row 2, when the grid has one, before the key points
			// are read, so keyPoints holds the adjusted slope table.
			if (dataGridView1.RowCount > 2)
				Line_deal(2, 1);
            // Runs after the slope update so the points match the edited grid, and before Getgid.
            DataGridViewConverToPointF_List();
            Getgid();
		}

		/// <summary>
		/// Clears keyPoints first, so repeated calls replace the list rather than append to it.
		/// </summary>
		private void DataGridViewConverToPointF_List()
		{
			int COL_XValue;
			int COL_YValue;
			double x;
			double y;

			COL_XValue = 1;
			COL_YValue = 2;
			keyPoints.Clear();
			for (int i = 0; i < dataGridView1.RowCount; i++)
			{
				// Columns 1 and 2 are read for every row, including any row where they are empty.
				x = Convert.ToDouble(dataGridView1.Rows[i].Cells[COL_XValue].Value);
				y = Convert.ToDouble(dataGridView1.Rows[i].Cells[COL_YValue].Value);
				PointD keyPoint = new PointD(x, y);
				keyPoints.Add(keyPoint);
			}
		}


		/// <summary>
		/// columnIndex names the grid column that changed: 1 and 2 (x or y) recompute the slope
		/// shared by a LINE row and its neighbour, and 3 (slope) keeps that slope and moves one
		/// row's y to fit it.
		/// </summary>
		private void Line_deal(int rowindex, int columnIndex)
			{
				double k;
				double xi1;
				double yi;
                double yi1;
				double xi;

                // A columnIndex other than 1, 2 or 3 matches no case, and the grid is left
                // unchanged.
                switch (columnIndex)
					{
						case 1:
							// The row is read here before any bounds check, so the constructor only
							// calls this when the grid has at least three rows. An empty column 6
							// cell in this row or its neighbour reads as an empty string.
							if (Convert.ToString(dataGridView1.Rows[rowindex].Cells[6].Value) == "LINE")
							{
								// A LINE row is paired with the row above it. The check guards the
								// read of rowindex - 1 and only applies when the row before is not
								// itself LINE.
								if (rowindex - 1 >= 0 && rowindex < dataGridView1.RowCount)
								{
									if (Convert.ToString(dataGridView1.Rows[rowindex - 1].Cells[6].Value) != "LINE")
									{
										xi = Convert.ToDouble(dataGridView1.Rows[rowindex - 1].Cells[1].Value);
										xi1 = Convert.ToDouble(dataGridView1.Rows[rowindex].Cells[1].Value);
										yi = Convert.ToDouble(dataGridView1.Rows[rowindex - 1].Cells[2].Value);
										yi1 = Convert.ToDouble(dataGridView1.Rows[rowindex].Cells[2].Value);

										// Slope of the chord between the two points, e.g. (0, 0)
										// and (90, 45) give k = 0.5. Equal x values make this
										// double division infinite or NaN, and that value is
										// stored.
										k = (yi1 - yi) / (xi1 - xi);

										// The same slope goes into column 3 of both rows, rounded
										// to 8 decimal places.
										dataGridView1.Rows[rowindex - 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = Math.Round(k,8);
									}
								}
							}
							else
							{
								// A non-LINE row is paired with the row below it when that row is
								// LINE, so the slope still lands on the segment's start and end
								// rows.
								if (rowindex + 1 < dataGridView1.RowCount)
								{
									if (Convert.ToString(dataGridView1.Rows[rowindex + 1].Cells[6].Value) == "LINE")
									{
										xi1 = Convert.ToDouble(dataGridView1.Rows[rowindex + 1].Cells[1].Value);
										xi = Convert.ToDouble(dataGridView1.Rows[rowindex].Cells[1].Value);
										yi1 = Convert.ToDouble(dataGridView1.Rows[rowindex + 1].Cells[2].Value);
										yi = Convert.ToDouble(dataGridView1.Rows[rowindex].Cells[2].Value);

										k = (yi1 - yi) / (xi1 - xi);

										// In this branch the slope is written without rounding.
										dataGridView1.Rows[rowindex + 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = k;
									}

								}
							}
							break;

						// Same pairing as case 1, except that the values in this case's else
						// branch are read through Convert.ToSingle, so they carry float precision
						// before the slope is computed.
						case 2:
							if (dataGridView1.Rows[rowindex].Cells[6].Value.ToString() == "LINE")
							{                                
								if (rowindex - 1 >= 0 && rowindex < dataGridView1.RowCount)
								{
									if (dataGridView1.Rows[rowindex - 1].Cells[6].Value.ToString() != "LINE")
									{
										xi = Convert.ToDouble(dataGridView1.Rows[rowindex - 1].Cells[1].Value);
										xi1 = Convert.ToDouble(dataGridView1.Rows[rowindex].Cells[1].Value);
										yi = Convert.ToDouble(dataGridView1.Rows[rowindex - 1].Cells[2].Value);
										yi1 = Convert.ToDouble(dataGridView1.Rows[rowindex].Cells[2].Value);

										k = (yi1 - yi) / (xi1 - xi);

										dataGridView1.Rows[rowindex - 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = Math.Round(k,8);
									}
								}
							}
							else
							{
								if (rowindex + 1 < dataGridView1.RowCount)
								{
									if (dataGridView1.Rows[rowindex + 1].Cells[6].Value.ToString() == "LINE")
									{
										xi1 = Convert.ToSingle(dataGridView1.Rows[rowindex + 1].Cells[1].Value);
										xi = Convert.ToSingle(dataGridView1.Rows[rowindex].Cells[1].Value);
										yi1 = Convert.ToSingle(dataGridView1.Rows[rowindex + 1].Cells[2].Value);
										yi = Convert.ToSingle(dataGridView1.Rows[rowindex].Cells[2].Value);

										k = (yi1 - yi) / (xi1 - xi);

										dataGridView1.Rows[rowindex + 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = Math.Round(k,8);
									}
								}
							}
							break;

						// Here the slope in column 3 is the input and a y value is recomputed, so
						// the segment's end points lie on a line of that slope.
						case 3:
							if (dataGridView1.Rows[rowindex].Cells[6].Value.ToString() == "LINE")
							{							
								if (rowindex - 1 >= 0 && rowindex < dataGridView1.RowCount)
								{
									if (dataGridView1.Rows[rowindex - 1].Cells[6].Value.ToString() != "LINE")
									{
                                        if (dataGridView1.Rows[rowindex - 1].Cells[3].Value == dataGridView1.Rows[rowindex].Cells[3].Value)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            // The edited row's slope is used for the line, and the
                                            // y of the row above stays fixed as its anchor.
                                            k = Convert.ToSingle(dataGridView1.Rows[rowindex].Cells[3].Value);
                                            xi = Convert.ToSingle(dataGridView1.Rows[rowindex - 1].Cells[1].Value);
                                            xi1 = Convert.ToSingle(dataGridView1.Rows[rowindex].Cells[1].Value);
                                            yi = Convert.ToSingle(dataGridView1.Rows[rowindex - 1].Cells[2].Value);
                                            // Example: k = 2, previous point (10, 5), this x = 15
                                            // gives y = 2 × 5 + 5 = 15, written to column 2.
                                            yi1 = k * (xi1 - xi) + yi;
                                            dataGridView1.Rows[rowindex].Cells[2].Value = yi1;

                                            // Copies the slope up so both rows of the segment
                                            // carry the same value.
                                            dataGridView1.Rows[rowindex - 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value;
                                        }
									}
								}
							}
							else
							{							
								if (rowindex + 1 < dataGridView1.RowCount)
								{
									if (dataGridView1.Rows[rowindex + 1].Cells[6].Value.ToString() == "LINE")
									{
                                        if (dataGridView1.Rows[rowindex + 1].Cells[3].Value == dataGridView1.Rows[rowindex].Cells[3].Value)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            // The next row is the fixed anchor here, and the
                                            // current row's y is solved backwards from it.
                                            k = Convert.ToSingle(dataGridView1.Rows[rowindex].Cells[3].Value);                                         
                                            xi = Convert.ToSingle(dataGridView1.Rows[rowindex].Cells[1].Value);
                                            xi1 = Convert.ToSingle(dataGridView1.Rows[rowindex + 1].Cells[1].Value);                                            
                                            yi1 = Convert.ToSingle(dataGridView1.Rows[rowindex + 1].Cells[2].Value);
                                            // Example: k = 2, x = 10, next point (15, 20) gives y
                                            // = 20 − 2 × 5 = 10.
                                            yi = yi1 - k * (xi1 - xi);

                                            // The slope is copied down to the LINE row before the
                                            // new y is stored in the current row.
                                            dataGridView1.Rows[rowindex + 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value ;
                                            dataGridView1.Rows[rowindex].Cells[2].Value = yi;
                                        }
									}
								}
							}
							break;
					}
				}
		


		/// <summary>
		/// Shows the cursor's data coordinates on chart 1 in tip1, and hides the other two charts'
		/// tips so only one readout is active.
		/// </summary>
		private void TChart1_MouseMove(object sender, MouseEventArgs e)
		{
			yb1flag = true;
			if (yb1flag)
			{
				// Only tip1 is tested for null, although tip2 and tip3 are also written.
				if (tip1 != null)
				{
					tip1.Active = true;
					tip2.Active = false;
					tip3.Active = false;
					String str = "";
					if (linen != null)
					{
						// At least two samples are needed to get a sample spacing. With fewer, str
						// stays empty and the tip is only moved.
						if (linen[0].XValues.Count > 1)
						{
							this.cursorTool1.Series = linen[0];
							var x = Math.Round(this.cursorTool1.GetHorizAxis.CalcPosPoint(e.X),3);
							// Assumes even spacing from x = 0: with a spacing of 0.5 and x = 3.2
							// the cast truncates 6.4 to 6.
							int sampleIndex = (int)(x / (linen[0].XValues[1] - linen[0].XValues[0]));
							// Inside the sampled range the readout shows x to 3 decimals, and
							// outside it x to 2. y is always the cursor's axis value to 2
							// decimals, not the series' value.
							if (sampleIndex < linen[0].YValues.Count - 1 && sampleIndex > -1)
							{
                                    str = str + x + ","+Math.Round(this.cursorTool1.GetVertAxis.CalcPosPoint(e.Y),2).ToString() + "\r\n";                                      
							}
							else
							{

								str = str + Math.Round(this.cursorTool1.GetHorizAxis.CalcPosPoint(e.X),2).ToString() + "," + Math.Round(this.cursorTool1.GetVertAxis.CalcPosPoint(e.Y),2).ToString() + "\r\n";
							}
						}


						// Near the right edge, where the tip would not fit, it is placed 20 px to
						// the left of the cursor. Otherwise it goes 20 px to the right.
						if (this.tChart1.Size.Width - e.X < tip1.Width)
						{
							tip1.Text = str;
							tip1.Top = e.Y;
							tip1.Left = e.X - tip1.Width - 20;
						}
						else
						{
							tip1.Text = str;
							tip1.Top = e.Y;
							tip1.Left = e.X + 20;
						}

					}
				}
				yb1flag = false;
			}		
		}

		/// <summary>
		/// Same readout as chart 1 but for chart 2, using linen[1], cursorTool2 and tip2.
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
					String str = "";
					if (linen != null)
					{
						if (linen[1].XValues.Count > 1)
						{
							this.cursorTool2.Series = linen[1];
							double x = Math.Round(this.cursorTool2.GetHorizAxis.CalcPosPoint(e.X),3);
							// Sample index from the even spacing of the first two x values,
							// truncated toward zero.
							int sampleIndex = (int)(x/(linen[1].XValues[1] - linen[1].XValues[0]));
							if (sampleIndex < linen[1].YValues.Count - 1 && sampleIndex > -1)
							{
									str = str + x + "," + Math.Round(this.cursorTool2.GetVertAxis.CalcPosPoint(e.Y),2).ToString() + "\r\n";
							}
							else
							{

								// Outside the sampled range x is rounded to a whole number on this
								// chart, unlike chart 1.
								str = str + Math.Round(this.cursorTool2.GetHorizAxis.CalcPosPoint(e.X),0).ToString() + "," + Math.Round(this.cursorTool2.GetVertAxis.CalcPosPoint(e.Y),2).ToString() + "\r\n";
							}
						}


						if (this.tChart2.Size.Width - e.X < tip2.Width)
						{
							tip2.Text = str;
							tip2.Top = e.Y;
							tip2.Left = e.X - tip2.Width - 20;
						}
						else
						{
							tip2.Text = str;
							tip2.Top = e.Y;
							tip2.Left = e.X + 20;
						}

					}
				}
				yb2flag = false;
			}
		}

		/// <summary>
		/// Same readout for chart 3, driven by linen[2], cursorTool3 and tip3.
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
					String str = "";
					if (linen != null)
					{
						// Needs two or more samples in linen[2]. Otherwise the tip keeps an empty
						// text but still follows the cursor.
						if (linen[2].XValues.Count > 1)
						{
							this.cursorTool3.Series = linen[2];
							double x = Math.Round(this.cursorTool3.GetHorizAxis.CalcPosPoint(e.X),3);
							int sampleIndex = (int)(x / (linen[2].XValues[1] - linen[2].XValues[0]));
							if (sampleIndex < linen[2].YValues.Count - 1 && sampleIndex > -1)
							{
									str = str + x + "," + Math.Round(this.cursorTool3.GetVertAxis.CalcPosPoint(e.Y),2).ToString() + "\r\n";
							}
							else
							{

								// Out-of-range positions show x with no decimals and y with 2.
								str = str + Math.Round(this.cursorTool3.GetHorizAxis.CalcPosPoint(e.X),0).ToString() + "," + Math.Round(this.cursorTool3.GetVertAxis.CalcPosPoint(e.Y),2).ToString() + "\r\n";
							}
						}


						// The flip test uses tChart3's own width, so the tip stays inside the
						// chart it belongs to.
						if (this.tChart3.Size.Width - e.X < tip3.Width)
						{
							tip3.Text = str;
							tip3.Top = e.Y;
							tip3.Left = e.X - tip3.Width - 20;
						}
						else
						{
							tip3.Text = str;
							tip3.Top = e.Y;
							tip3.Left = e.X + 20;
						}

					}
				}
				yb3flag = false;
			}		
		}
		
        
    }
}

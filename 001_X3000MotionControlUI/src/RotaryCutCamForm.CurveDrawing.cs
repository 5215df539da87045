/*
 * Plots the cam table held in dataGridView1 on three TeeChart charts. In each row, column 1 is the
 * master position, columns 2 to 5 hold slave position, velocity, acceleration and jerk, and column
 * 6 names the segment type. Getgid rebuilds the series and marks every table row as a point. It
 * then samples the master range finely, asks Ecam_Planer for the slave state at each sample, and
 * draws lines for position, velocity and acceleration. It next calls Adjust_axes, which pads the
 * left-axis label formats with spaces so the three charts line up, and Modify_curve, which sets up
 * annotations and cursor tools from the yb flags.
 */
using System.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using System;
using System.Windows.Forms;
using Steema.TeeChart;
using System.Collections.Generic;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// 摆剪Ecam编辑器窗口
    /// 自定义从端规划使用
    /// </summary>
    public partial class RotaryCutCamForm : Form
    {
        public void Getgid()     //得到要画的数据并且画出来
        {
            // start and end are the master positions of the first and last rows, and the sampling
            // loop runs between them, so the rows must be sorted by column 1.
            double start = Convert.ToDouble(dataGridView1.Rows[0].Cells[1].Value);
            double end = Convert.ToDouble(dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[1].Value);
            // Clearing first makes each call redraw from scratch instead of stacking new series on
            // the old ones.
            this.tChart1.Series.Clear();
            this.tChart2.Series.Clear();
            this.tChart3.Series.Clear();
            // Only slots 0 to 2 of each array get a series, one per chart, in the order position,
            // velocity, acceleration.
            this.linen = new Line[4];
            this.points = new Points[4];
            this.linen[0] = new Line(this.tChart1.Chart);
            this.linen[1] = new Line(this.tChart2.Chart);
            this.linen[2] = new Line(this.tChart3.Chart);
            this.points[0] = new Points(this.tChart1.Chart);
            this.points[1] = new Points(this.tChart2.Chart);
            this.points[2] = new Points(this.tChart3.Chart);

            //设置从端起终点
            SlaveEnd_drag = Convert.ToDouble(m_BNFrameworkIntf.GetType().InvokeMember("DataGet", System.Reflection.BindingFlags.Default | System.Reflection.BindingFlags.InvokeMethod, null, m_BNFrameworkIntf, new object[] { m_datapath + "ECAM_From/@" + "SlaveEnd", 0 }));
            SlaveStart_drag = Convert.ToDouble(m_BNFrameworkIntf.GetType().InvokeMember("DataGet", System.Reflection.BindingFlags.Default | System.Reflection.BindingFlags.InvokeMethod, null, m_BNFrameworkIntf, new object[] { m_datapath + "ECAM_From/@" + "SlaveStart", 0 }));

            // Colours and titles come from line_color and line_title at the same index as the
            // series they style.
            for (int i = 0; i < this.line_title.Length; i++)     //添加曲线上的点(蓝色,橙色，紫色)
            {
                this.linen[i].Color = this.line_color[i];
                this.linen[i].Title = this.line_title[i];
                this.linen[i].ShowInLegend = false;

                this.points[i].ShowInLegend = false;
                this.points[i].Title = "";
                // The 5 by 5 circles mark the table rows so they stand out from the sampled line.
                this.points[i].Pointer.HorizSize = 5;
                this.points[i].Pointer.VertSize = 5;
                this.points[i].Pointer.Style = PointerStyles.Circle;
            }
            for (int i = 0; i < dataGridView1.RowCount; i++)  //数据添加
            {
                //点的画法
                float masterPosition = Convert.ToSingle(dataGridView1.Rows[i].Cells[1].Value);     //循环得到单元格的值
                float slavePosition = Convert.ToSingle(dataGridView1.Rows[i].Cells[2].Value);
                float velocity = Convert.ToSingle(dataGridView1.Rows[i].Cells[3].Value);
                float acceleration = Convert.ToSingle(dataGridView1.Rows[i].Cells[4].Value);
                float jerk = Convert.ToSingle(dataGridView1.Rows[i].Cells[5].Value);

                // _data is rebuilt for each row as a 4 by 1 column, so index j1 picks position,
                // velocity, acceleration or jerk in the same order as the series.
                this._data = new double[4, 1] { { slavePosition }, { velocity }, { acceleration }, { jerk } };

                for (int j1 = 0; j1 < this.line_title.Length; j1++)     //设置下方三向图的值                                       
                {
                    // Each table row becomes one marker at its master position on each chart.
                    this.points[j1].Add(masterPosition, this._data[j1, 0]);
                }
            }
            //曲线的画法
            byte curveType = 1;
            int segmentEndRow = 1;
            float delta1 = Convert.ToSingle(dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[1].Value) - Convert.ToSingle(dataGridView1.Rows[0].Cells[1].Value);
            // The step is 1/7200 of the master span, so the loop takes about 7200 samples. A span
            // of 360 gives d = 0.05.
            double d = 0.0001388888888888889 * delta1;
            // The d > 0 test skips the loop when the span is zero or negative, because i1 would
            // then never pass end.
            for (double i1 = start; d > 0 && i1 <= end; i1 += d)   //d代表离散度
            {
                // Row segmentEndRow is the end of the current segment, and that segment's type is
                // read from its end row. Row 0 is only the start point, so the table needs at least
                // two rows.
                double tmp_x_value = Convert.ToDouble(dataGridView1.Rows[segmentEndRow].Cells[1].Value); //得到x的值
                // While the sample is at or before the current segment's end, the type is read
                // again from that segment's end row.
                if (i1 <= tmp_x_value)
                {
                    if (Convert.ToString(dataGridView1.Rows[segmentEndRow].Cells[6].Value) == "LINE")
                    {
                        // A type other than LINE or POLY5 keeps curveType from the previous sample.
                        curveType = 1;
                    }
                    else if (Convert.ToString(dataGridView1.Rows[segmentEndRow].Cells[6].Value) == "POLY5")  //这一段序号的类型是多项式类型 
                    {
                        curveType = 5;
                    }
                }
                else
                {
                    // This advances only one row per sample. Column 1 must therefore ascend, and
                    // each segment must be wider than the step. Because the loop stops at the last
                    // row's value, segmentEndRow never passes the last row.
                    segmentEndRow++;
                    if (Convert.ToString(dataGridView1.Rows[segmentEndRow].Cells[6].Value) == "LINE")  //第二段序号的类型是线性类型 
                    {
                        curveType = 1;
                    }
                    else if (Convert.ToString(dataGridView1.Rows[segmentEndRow].Cells[6].Value) == "POLY5") //画出来是S型曲线
                    {
                        curveType = 5;
                    }
                }
                //从端规划
                Realtime_KINEMATICS Ecam_Axis_Pointxy = Ecam_Planer(i1, curveType);
                double x1 = Ecam_Axis_Pointxy.Slave_position[0];
                double x2 = Ecam_Axis_Pointxy.Slave_velocity[0];
                double x3 = Ecam_Axis_Pointxy.Slave_acceleration[0];
                double x4 = Ecam_Axis_Pointxy.Slave_Jerk[0];
                // Each line series goes to its own chart: position on tChart1, velocity on
                // tChart2, acceleration on tChart3.
                this.linen[0].Add(i1, x1);

                this.linen[1].Add(i1, x2);
                this.linen[2].Add(i1, x3);
            }
            // This runs after all series are filled, because Adjust_axes reads each chart's Y
            // range.
            Adjust_axes();
            Modify_curve();

            //去除三向下方注释文字
            this.tChart1.Legend.Visible = false;
            this.tChart2.Legend.Visible = false;
            this.tChart3.Legend.Visible = false;
        }

        //Y轴的坐标对齐
        private void Adjust_axes()
        {
            // Slots 0 to 2 hold each chart's maximum and slots 4 to 6 its minimum. Slots 3 and 7
            // stay 0 and become "0".
            double[] YMax_YMin = new double[8];
            string[] YMax_YMin_Modify = new string[8] { "", "", "", "", "", "", "", "" };
            YMax_YMin[0] = this.tChart1.Axes.Left.MaxYValue;
            YMax_YMin[1] = this.tChart2.Axes.Left.MaxYValue;
            YMax_YMin[2] = this.tChart3.Axes.Left.MaxYValue;
            YMax_YMin[4] = this.tChart1.Axes.Left.MinYValue;
            YMax_YMin[5] = this.tChart2.Axes.Left.MinYValue;
            YMax_YMin[6] = this.tChart3.Axes.Left.MinYValue;
            for (int i = 0; i < YMax_YMin.Length; i++)
            {
                // Label width is judged from the truncated integer part: 123.7 gives "123" (length
                // 3) and -45.2 gives "-45" (length 3). Values between -1 and 0 truncate to "0", so
                // a "-" is appended to count the sign, giving length 2.
                YMax_YMin_Modify[i] = ((int)YMax_YMin[i]).ToString();
                if (YMax_YMin[i] < 0 && YMax_YMin[i] > -1)
                {
                    YMax_YMin_Modify[i] += "-";
                }
            }
            int one, two, three, four = 0;
            // Each chart's width is the longer of its max and min strings.
            if (YMax_YMin_Modify[0].Length > YMax_YMin_Modify[4].Length)
            {
                one = YMax_YMin_Modify[0].Length;
            }
            else one = YMax_YMin_Modify[4].Length;

            if (YMax_YMin_Modify[1].Length > YMax_YMin_Modify[5].Length)
            {
                two = YMax_YMin_Modify[1].Length;
            }
            else two = YMax_YMin_Modify[5].Length;
            if (YMax_YMin_Modify[2].Length > YMax_YMin_Modify[6].Length)
            {
                three = YMax_YMin_Modify[2].Length;
            }
            else three = YMax_YMin_Modify[6].Length;
            if (YMax_YMin_Modify[3].Length > YMax_YMin_Modify[7].Length)
            {
                four = YMax_YMin_Modify[3].Length;
            }
            else four = YMax_YMin_Modify[7].Length;
            // ax records which chart has the widest labels, and a tie keeps the earlier chart. For
            // example, widths 3, 5, 4 give max 5 and ax 2.
            int max = one;
            int ax = 1;
            if (two > max)
            {
                max = two;
                ax = 2;
            }
            if (three > max)
            {
                max = three;
                ax = 3;
            }
            if (four > max)
            {
                max = four;
                ax = 4;
            }
            int r = 0;
            switch (ax)
            {
                case 1:
                    // r is the left-axis position of the widest chart, and tChart1's labels are
                    // shifted toward it.
                    r = this.tChart1.Axes.Left.Position;
                    break;
                case 2:
                    r = this.tChart2.Axes.Left.Position;
                    break;
                case 3:
                    r = this.tChart3.Axes.Left.Position;
                    break;
            }
            string yvf = "0.0000;-0.0000";
            // tChart1's format gets one leading space per 4.5 of position gap, less one: a gap of
            // 18 runs j = 1 to 3 and inserts 3 spaces. When tChart1 lies further right, the next
            // loop removes leading spaces instead, only while the format still starts with one.
            for (int j = 1; j < (r - this.tChart1.Axes.Left.Position) / 4.5; j++)
            {
                this.tChart1.Axes.Left.Labels.ValueFormat = this.tChart1.Axes.Left.Labels.ValueFormat.Insert(0, " ");
            }
            for (int j = 1; j < (this.tChart1.Axes.Left.Position - r) / 4.5; j++)
            {
                if (this.tChart1.Axes.Left.Labels.ValueFormat[0] == ' ')
                {
                    this.tChart1.Axes.Left.Labels.ValueFormat = this.tChart1.Axes.Left.Labels.ValueFormat.Remove(0, 1);
                }
            }

            // tChart2 is padded by label width. With two = 2 and max = 5, two drops to 1, the loop
            // inserts four spaces and ks ends with five, then yvf follows. The ';' in yvf splits
            // the positive and negative patterns, each with four decimals. A chart already as wide
            // as max keeps its format.
            if (two < max)
            {
                two--;
                string ks = " ";
                for (; two < max; two++)
                {
                    ks = ks.Insert(0, " ");
                }
                tChart2.Axes.Left.Labels.ValueFormat = ks + yvf;
            }
            if (three < max)
            {
                // tChart3 gets the same padding rule as tChart2, written as a while loop.
                string space3 = " ";
                three--;
                while (three < max)
                {
                    space3 = space3.Insert(0, " ");
                    three++;
                }
                tChart3.Axes.Left.Labels.ValueFormat = space3 + yvf;
            }
        }

        public void Modify_curve()
        {
            // The annotations are created only on the first call and start hidden. Later calls
            // reuse them.
            if (tip1 == null)
            {
                tip1 = new Steema.TeeChart.Tools.Annotation(this.tChart1.Chart);
                tip1.Active = false;
            }
            if (tip2 == null)
            {
                tip2 = new Steema.TeeChart.Tools.Annotation(this.tChart2.Chart);
                tip2.Active = false;
            }
            if (tip3 == null)
            {
                tip3 = new Steema.TeeChart.Tools.Annotation(this.tChart3.Chart);
                tip3.Active = false;
            }
            // Each cursor tool follows the mouse to read points off its chart only while its yb
            // flag is false. A true flag turns it off.
            if (yb1flag == false)
            {
                this.cursorTool1.Active = true;//活动窗口  用鼠标读取曲线上点
                this.cursorTool1.FollowMouse = true;
            }
            else
            {
                this.cursorTool1.Active = false;//非活动窗口
                this.cursorTool1.FollowMouse = false;
            }
            if (yb2flag == false)
            {
                this.cursorTool2.Active = true;//活动窗口  用鼠标读取曲线上点
                this.cursorTool2.FollowMouse = true;
            }
            else
            {
                this.cursorTool2.Active = false;//非活动窗口
                this.cursorTool2.FollowMouse = false;
            }
            if (yb3flag == false)
            {
                this.cursorTool3.Active = true;//活动窗口  用鼠标读取曲线上点
                this.cursorTool3.FollowMouse = true;
            }
            else
            {
                this.cursorTool3.Active = false;//非活动窗口
                this.cursorTool3.FollowMouse = false;
            }
        }
    }
}

/*
 * Draws a cam profile from the rows of dataGridView1 onto four TeeChart charts. Each chart has a
 * Points series for the table's key points and a Line series for the sampled curve. Getgid either
 * rebuilds everything or, after a drag, patches the dragged key point in place. A full build
 * samples the whole X span in steps of one 7200th and asks Ecam_Planer for each sample. A drag
 * update resamples only a window around the dragged point, writing into existing Line values by
 * index, so it needs a full build first. DragPoint_flag, DragPoint_index and drag_line_falg carry
 * the drag state in, and the method always leaves DragPoint_flag at 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {

        #region 重新获取每个参数点的XYZ轴值Getgid（）
        /// <summary>
        /// Column 1 of every row is the X shared by all four charts, and column 6 names the segment
        /// type (LINE, POLY3, POLY5 or POLY7). DragPoint_flag 1 to 4 patch the dragged row's table
        /// values into the point series and then resample a window. Flag 0, or any other value,
        /// clears and rebuilds every series, and only 0 then samples the whole curve.
        /// </summary>
        public void Getgid()
        {
            //获取csv导入值
            
            double csv_start = Convert.ToDouble(dataGridView1.Rows[0].Cells[1].Value);                      //HID起点位置
            // csv_start and csv_end are the bounds of the full sampling loop used when
            // DragPoint_flag is 0.
            double csv_end = Convert.ToDouble(dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[1].Value);//HID终点位置


            // This is the polynomial order passed to Ecam_Planer, chosen from a row's column 6
            // text. If the text matches none of the four types, the order from the previous sample
            // is kept.
            byte Curve_counts = 1;             //位置曲线采样数
            // This is the row whose X closes the segment being sampled. Starting at 1 makes the
            // first segment run from row 0 to row 1 and take its type from row 1, so a row's type
            // describes the segment that ends at it.
            int accuracy_a = 1;
            float Curve_cycle;
            double curve_cycle;

            //每次拖动后，只刷新相应的曲线数据和显示功能
            if (DragPoint_flag == 1)
            {
                float master_positon = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[1].Value);
                float master_velocity = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[2].Value);
                float slave_positon = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[3].Value);
                float slave_velocity = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[4].Value);
                float slave_acceleration = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[5].Value);

                // drag_line_falg 1 copies the new column 3 value to the dragged point and the one
                // after it. Flag 2 copies it to the dragged point and the one before it. Either
                // way both points of that pair in chart 2 move together.
                if (drag_line_falg == 1)
                {
                    this.points[1].YValues.Value[DragPoint_index] = slave_positon;
                    this.points[1].YValues.Value[DragPoint_index + 1] = slave_positon;
                }

                if (drag_line_falg == 2)
                {
                    this.points[1].YValues.Value[DragPoint_index] = slave_positon;
                    this.points[1].YValues.Value[DragPoint_index - 1] = slave_positon;
                }
                
                //拖动曲线，更新velocity,acceleration,jerk 数据源
                this.points[1].XValues.Value[DragPoint_index] = master_positon;
                // The dragged point's X is set from column 1 in charts 2 to 4, while chart 1's
                // point series keeps its old X here.
                this.points[2].XValues.Value[DragPoint_index] = master_positon;
                this.points[3].XValues.Value[DragPoint_index] = master_positon;
             
            }
            else if (DragPoint_flag == 2)
            {
                // This branch writes column 3 into points[1] and column 2 into points[0] at the
                // dragged row. drag_line_falg 3 and 5 also copy column 3 to the next point of
                // points[1], and 4 copies it to the previous one.
                float velocity= Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[3].Value);

                // 拖动整条曲线
                if (drag_line_falg == 3)
                {
                    float slave_position = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[2].Value);
                    this.points[0].YValues.Value[DragPoint_index] = slave_position;
                    this.points[1].YValues.Value[DragPoint_index +1] = velocity;
                }
                //拖动左侧曲线
                if (drag_line_falg == 4)
                {
                    float slave_position = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[2].Value);
                    this.points[0].YValues.Value[DragPoint_index] = slave_position;
                    this.points[1].YValues.Value[DragPoint_index -1] = velocity;
                }
                //拖动5次／7次曲线拉链处取值稳定
                if (drag_line_falg==5 )
                {
                    float slave_position = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[2].Value);
                    this.points[0].YValues.Value[DragPoint_index] = slave_position;
                    this.points[1].YValues.Value[DragPoint_index + 1] = velocity;
                }
                // This runs for every drag_line_falg, so the dragged point itself always gets the
                // new column 3 value.
                this.points[1].YValues.Value[DragPoint_index] = velocity;
            }
            else if  (DragPoint_flag == 3)
            {
                // Flag 3 writes column 4 into chart 3's point, and flag 4 below writes column 5
                // into chart 4's.
                float acceleration = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[4].Value);
                this.points[2].YValues.Value[DragPoint_index] = acceleration;
            }
            else if (DragPoint_flag == 4)
            {
                float Jerk = Convert.ToSingle(dataGridView1.Rows[DragPoint_index].Cells[5].Value);
                this.points[3].YValues.Value[DragPoint_index] = Jerk;
            }
            else 
        //原有功能重建曲线----一次性载入所有CSV数据
            {
            //一次刷新，清理数据，使用绘制功能模式
            tChart1.Series.Clear();
            tChart2.Series.Clear();
            tChart3.Series.Clear();
            tChart4.Series.Clear();
            
            //根据功能模式添加折线列表
            linen = new Line[4];
            points = new Points[4];
            // Index k of linen and points always belongs to chart k + 1, and later drag calls
            // address these new series by that index.
            linen[0] = new Line(this.tChart1.Chart);
            linen[1] = new Line(this.tChart2.Chart);
            linen[2] = new Line(this.tChart3.Chart);
            linen[3] = new Line(this.tChart4.Chart);
            points[0] = new Points(this.tChart1.Chart);
            points[1] = new Points(this.tChart2.Chart);
            points[2] = new Points(this.tChart3.Chart);
            points[3] = new Points(this.tChart4.Chart);

            // Each point series gets its drag tool. points[3] can be clicked by nothing here.
            this.dragPoint1.Series = points[0];
            this.dragPoint2.Series = points[1];
            this.dragPoint3.Series = points[2];
            this.dragPoint4.Series = points[3];

            points[0].ClickPointer += new Steema.TeeChart.Styles.CustomPoint.ClickPointerEventHandler(this.ECamWinform_ClickPointer1);
            points[1].ClickPointer += new Steema.TeeChart.Styles.CustomPoint.ClickPointerEventHandler(this.ECamWinform_ClickPointer2);
            points[2].ClickPointer += new Steema.TeeChart.Styles.CustomPoint.ClickPointerEventHandler(this.ECamWinform_ClickPointer3);

            // SlaveEnd 和 SlaveStart  标示ECAM起点和终点
            SlaveEnd_drag = Convert.ToDouble(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveEnd", 0));
            SlaveStart_drag = Convert.ToDouble(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveStart", 0));

            // Styling runs over line_title.Length series, which has to stay within the four slots
            // of linen and points.
            for (int k = 0; k < line_title.Length; k++)
                {
                    linen[k].Color = line_color[k];
                    linen[k].Title = line_title[k];
                    linen[k].ShowInLegend = false;
                    points[k].ShowInLegend = false;
                    points[k].Title = "";
                    points[k].Pointer.HorizSize = 5;
                    points[k].Pointer.VertSize = 5;
                    points[k].Pointer.Style = PointerStyles.Circle;

                }
            //数据源设定为表格此刻值


            for (int i = 0; i < this.dataGridView1.RowCount; i++)
            {               
                // Column 1 gives X for all four point series, and columns 2 to 5 give the Y of
                // points[0] to points[3] in that order, through the one-column _data matrix.
                float master_positon = Convert.ToSingle(dataGridView1.Rows[i].Cells[1].Value);
                float master_velocity = Convert.ToSingle(dataGridView1.Rows[i].Cells[2].Value);
                float slave_positon = Convert.ToSingle(dataGridView1.Rows[i].Cells[3].Value);
                float slave_velocity = Convert.ToSingle(dataGridView1.Rows[i].Cells[4].Value);
                float slave_acceleration = Convert.ToSingle(dataGridView1.Rows[i].Cells[5].Value);


                _data = new double[4, 1]
                {
                    {master_velocity},{slave_positon},{slave_velocity},{slave_acceleration}
                };
                //列出每条曲线的值
                for (int ii = 0; ii < line_title.Length; ii++)
                    {
                        this.points[ii].Add(master_positon, _data[ii, 0]);

                    }
            }
        }
        #region  插补时间点计算
        //插补时间点计算部分
        //// cycle=0.0001388 × HID行程
        Curve_cycle = Convert.ToSingle(dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[1].Value) - Convert.ToSingle(dataGridView1.Rows[0].Cells[1].Value);

        // The step is the X span divided by 7200. For example, a span from 0 to 360 gives 0.05, so
        // the full curve has about 7201 samples, and Line index n sits near X = first row X + n ×
        // step.
        curve_cycle = 0.0001388888888888889 * Curve_cycle;
        #endregion

        bool mode;
        // On the partial path, only the samples from Min_x to Max_x are recomputed and overwritten
        // in place, so the Line sample count stays as the full build made it.
        if (DragPoint_flag != 0)
        {

            // Every branch below reads row DragPoint_index - 1, so a partial update expects the
            // dragged row to be after row 0.
            double Min_x = 0;
            double Max_x = 0;

            // Dragging the last row resamples only its own segment, from the previous row to it.
            if (DragPoint_index == dataGridView1.RowCount - 1)//最后一个点不修改值直接相加插补函数
            {
                Max_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index].Cells[1].Value);
                Min_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[1].Value);
            }
            else
            {
                // Flags 1 and 3 stretch the window from the row before the drag to two rows after it,
                // or to the last row when the drag is on the row before it.
                if (drag_line_falg == 1 || drag_line_falg == 3)
                {
                    Min_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[1].Value);
                    Max_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index + 1].Cells[1].Value);
                    if (DragPoint_index + 2 < dataGridView1.RowCount)
                    {
                        Max_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index + 2].Cells[1].Value);
                        // drag_line_falg is cleared only when the wider window exists, so a drag
                        // next to the end keeps its flag for the next call.
                        drag_line_falg = 0;
                    }
                }
                else if (drag_line_falg == 2 || drag_line_falg == 4)
                {
                    // Flags 2 and 4 stretch the window to two rows before the drag (the first row
                    // when the drag is on row 1) and one row after.
                    Min_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[1].Value);
                    if ((DragPoint_index - 2) >= 0)
                    {
                        Min_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 2].Cells[1].Value);
                        drag_line_falg = 0;
                    }
                    Max_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index + 1].Cells[1].Value);
                }
                //如果曲线拉链为5次7次曲线，则重新设置插补X范围为前后相邻点
                else if(drag_line_falg==5)
                {
                    // Flag 5 uses just the two neighbouring rows and is always cleared.
                    Min_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[1].Value);
                    Max_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index + 1].Cells[1].Value);
                    drag_line_falg = 0;
                }
                else
                {
                    // Any other flag, including 0, resamples from the previous row to the next
                    // row.
                    Min_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[1].Value);
                    Max_x = Convert.ToDouble(dataGridView1.Rows[DragPoint_index + 1].Cells[1].Value);
                }
            }

            // Turns Min_x into a sample index using that rule, rounded to nearest.
            int num = Convert.ToInt16((Min_x - Convert.ToDouble(dataGridView1.Rows[0].Cells[1].Value)) / curve_cycle);

            // m_num becomes the Line index of the sample at Min_x, which itself is left unchanged.
            // For example, with first X 0, step 0.05 and Min_x 90, num is 1800.
            int m_num = 0;
            if (num <= 0) { m_num = 0; }
            else
            {
               // Near num, the code looks for the sample whose position Y equals column 2 of the
               // row before the drag. An exact hit at num - 1, num or num + 1 keeps m_num at num.
               if (this.linen[0].YValues.Value[num] == Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[2].Value))
                  {
                     m_num = num;
                  }
               else if (this.linen[0].YValues.Value[num - 1] == Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[2].Value))
                  {
                     m_num = num;
                  }
               else if (this.linen[0].YValues.Value[num + 1] == Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[2].Value))
                  {
                     m_num = num;
                  }
               else
              {
                    // Without an exact hit, the closest of the three samples wins. The checks run
                    // in order, so on a tie num + 1 beats num - 1, which beats num. For example,
                    // distances of 0.2 at num, 0.1 at num - 1 and 0.1 at num + 1 give num + 1.
                    double chazhi = Math.Abs(this.linen[0].YValues.Value[num] - Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[2].Value));
                    double chazhi2 = Math.Abs(this.linen[0].YValues.Value[num - 1] - Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[2].Value));
                    double chazhi3 = Math.Abs(this.linen[0].YValues.Value[num + 1] - Convert.ToDouble(dataGridView1.Rows[DragPoint_index - 1].Cells[2].Value));
                    if (Math.Min(Math.Min(chazhi, chazhi2), chazhi3) == chazhi) { m_num = num; };
                    if (Math.Min(Math.Min(chazhi, chazhi2), chazhi3) == chazhi2) { m_num = num - 1; };
                    if (Math.Min(Math.Min(chazhi, chazhi2), chazhi3) == chazhi3) { m_num = num + 1; };
                }
            }

            

            // SmoothOver is read fresh from the data interface on each partial update.
            mode = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SmoothOver", 0));
            // accuracy_a starts at the row whose type governs the first resampled sample. For a
            // LINE row that is the previous row; otherwise it is the dragged row itself.
            if (this.dataGridView1.Rows[DragPoint_index].Cells[6].Value.ToString()==Curve_Type.LINE)
            {
                accuracy_a= DragPoint_index-1;
            }
            else
            {
                accuracy_a= DragPoint_index ; 
            }
            
            //如果是首尾曲线S形变速曲线
            if (mode&& DragPoint_index == dataGridView1.RowCount - 1)
            {
                //直线插补
                double min_x = Convert.ToDouble(dataGridView1.Rows[0].Cells[1].Value);
                double max_x = Convert.ToDouble(dataGridView1.Rows[1].Cells[1].Value);
                int count5 = 0;
                for (double i = min_x; i <= max_x; i += curve_cycle)
                {
                    if (i <= Convert.ToDouble(dataGridView1.Rows[1].Cells[1].Value))
                    {
                        
                       
                        // Either branch takes the order from row 1's type, since this loop stays
                        // within row 1's X.
                        if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "LINE")
                        {
                            Curve_counts = 1;
                        }
                        if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "POLY3")
                        {
                            Curve_counts = 3;
                        } else if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "POLY5")
                        {
                            Curve_counts = 5;
                        } else if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "POLY7")
                        {
                            Curve_counts = 7;
                        }
                    }
                    else
                    {
                        if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "LINE")
                        {
                            Curve_counts = 1;
                        }
                        if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "POLY3")
                        {
                            Curve_counts = 3;
                        }
                        else if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "POLY5")
                        {
                            Curve_counts = 5;
                        }
                        else if (dataGridView1.Rows[1].Cells[6].Value.ToString() == "POLY7")
                        {
                            Curve_counts = 7;
                        }
                    }

                    // Only element 0 of each array is used. linen[0] to linen[3] take position,
                    // velocity, acceleration and jerk in that order.
                    Realtime_KINEMATICS Curvecalculate = Ecam_Planer(i, Curve_counts);
                    double position_Y = Curvecalculate.Slave_position[0];
                    double velocity_Y = Curvecalculate.Slave_velocity[0];
                    double accele_Y = Curvecalculate.Slave_acceleration[0];
                    double jerk_Y = Curvecalculate.Slave_Jerk[0];


                    this.linen[0].YValues.Value[count5] = position_Y;
                    this.linen[1].YValues.Value[count5] = velocity_Y;
                    this.linen[2].YValues.Value[count5] = accele_Y;
                    this.linen[3].YValues.Value[count5] = jerk_Y;
                    count5++;
                }
                // dell_curve_point_on is called with the dragged row and the same step that the
                // window pass below uses.
                dell_curve_point_on(DragPoint_index, curve_cycle);
            }


            //曲线平滑插补
            for (double i = Min_x + curve_cycle; i <= Max_x; i += curve_cycle)
            {
                // Once i passes row accuracy_a's X, accuracy_a moves one row forward and that
                // row's type sets the order. A sample exactly on a row's X therefore still belongs
                // to the segment ending there: with rows at X 10 and 20, i = 20 uses the row at
                // 20, and i = 20.05 uses the next row.
                if (i <= Convert.ToDouble(dataGridView1.Rows[accuracy_a].Cells[1].Value))
                {
                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "LINE")
                    {
                        Curve_counts = 1;
                    }

                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY3")
                    {
                        Curve_counts = 3;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY5")
                    {
                        Curve_counts = 5;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY7")
                    {
                        Curve_counts = 7;
                    }
                }
                else
                {
                    accuracy_a++;
                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "LINE")
                    {
                        Curve_counts = 1;
                    }
                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY3")
                    {
                        Curve_counts = 3;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY5")
                    {
                        Curve_counts = 5;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY7")
                    {
                        Curve_counts = 7;
                    }
                }
               


                Realtime_KINEMATICS Curvecalculate = Ecam_Planer(i, Curve_counts);
                double position_Y = Curvecalculate.Slave_position[0];
                double velocity_Y = Curvecalculate.Slave_velocity[0];
                double accele_Y = Curvecalculate.Slave_acceleration[0];
                double jerk_Y = Curvecalculate.Slave_Jerk[0];



                // Incrementing before the write keeps the sample at Min_x untouched and puts Min_x
                // + step at m_num + 1. This matches the loop starting one step past Min_x.
                m_num++;//HID到了固定值自加一次

                this.linen[0].YValues.Value[m_num] = position_Y;
                this.linen[1].YValues.Value[m_num] = velocity_Y;
                this.linen[2].YValues.Value[m_num] = accele_Y;
                this.linen[3].YValues.Value[m_num] = jerk_Y;

            }
            // This is applied to the dragged row and the row after it, with the same step.
            dell_curve_point_on(DragPoint_index, curve_cycle);
            dell_curve_point_on(DragPoint_index + 1, curve_cycle);
            //拖动状态下tChart整条刷新

            this.tChart1.Refresh();
            this.tChart2.Refresh();
            this.tChart3.Refresh();
            this.tChart4.Refresh();

        }
        else if (DragPoint_flag == 0)                                                           //第一次加载进入显示功能状态
        {
            // On the first build, Add grows each Line from empty, so Line index n holds X near
            // csv_start + n × step. Later partial updates rely on that layout.
            for (double i = csv_start; i <= csv_end; i += curve_cycle)
            {                
                if (i <= Convert.ToDouble(dataGridView1.Rows[accuracy_a].Cells[1].Value))
                {
                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "LINE")
                    {
                        Curve_counts = 1;
                    }
                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY3")
                    {
                        Curve_counts = 3;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY5")
                    {
                        Curve_counts = 5;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY7")
                    {
                        Curve_counts = 7;
                    }
                }
                else
                {
                    accuracy_a++;
                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "LINE")
                    {
                        Curve_counts = 1;
                    }
                    if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY3")
                    {
                        Curve_counts = 3;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY5")
                    {
                        Curve_counts = 5;
                    }
                    else if (dataGridView1.Rows[accuracy_a].Cells[6].Value.ToString() == "POLY7")
                    {
                        Curve_counts = 7;
                    }
                }


                Realtime_KINEMATICS Curvecalculate = Ecam_Planer(i, Curve_counts);
                double position_Y = Curvecalculate.Slave_position[0];
                double velocity_Y = Curvecalculate.Slave_velocity[0];
                double accele_Y = Curvecalculate.Slave_acceleration[0];
                double jerk_Y = Curvecalculate.Slave_Jerk[0];

                this.linen[0].Add(i, position_Y);
                this.linen[1].Add(i, velocity_Y);
                this.linen[2].Add(i, accele_Y);
                this.linen[3].Add(i, jerk_Y);

            }
            // DragPoint_flag is 1 only for this call with index -1. It is set back to 0 right
            // after, so Modify_curve below still runs.
            DragPoint_flag = 1;
            dell_curve_point_on(-1, curve_cycle);
            DragPoint_flag = 0;
        }

        //调整轴向坐标Adjust_axes（）
        Adjust_axes();

        //快捷修改属性
        if (DragPoint_flag == 0)
        {
            // This runs only after a full first build; drag updates skip it.
            Modify_curve();
        }


        //隐藏图例
        tChart1.Legend.Visible = false;
        tChart2.Legend.Visible = false;
        tChart3.Legend.Visible = false;
        tChart4.Legend.Visible = false;

        //恢复默认模式
        DragPoint_flag = 0;

    }
        #endregion
    }
}

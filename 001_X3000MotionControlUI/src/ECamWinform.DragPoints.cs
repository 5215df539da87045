/*
 * Keeps a chart and its point table in step: drag handlers for three chart series copy a dragged
 * point's X and Y into dataGridView1 (X in column 1, Y in column 3, 4 or 5), or snap the point
 * back to the table's values where that row may not move. After an accepted drag they record which
 * series and row moved in DragPoint_flag and DragPoint_index, may call Line_deal depending on the
 * curve types in column 6, and then call Getgid. Row selection in the grid colours the matching
 * point black in all four point lists, and a splitter handler resizes four group boxes.
 */
using System;
using System.Windows.Forms;


namespace X3000_MotionControlUI
{


    public partial class ECamWinform : UserControl
    {

        #region

        private void DragPoint2_Drag(Steema.TeeChart.Tools.DragPoint sender, int index)
        {

            // Row 0 is fixed: writing the grid's stored X and Y back into the series undoes
            // whatever the drag did, so the first point never moves.
            if (index == 0)
            {
                sender.Series.XValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[1].Value);
                sender.Series.YValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[3].Value);
            }
            else
            {

                if (dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.LINE)
                {

                }
                DragPoint_flag = 2;
                DragPoint_index = index;
                dataGridView1.Rows[index].Cells[1].Value = sender.Series.XValues.Value[index];
                dataGridView1.Rows[index].Cells[3].Value = sender.Series.YValues.Value[index];


                // With the SmoothOver setting on, dragging the last row also copies its Y into row
                // 0 of both grid and series, so the curve ends at the height it starts.
                if (Convert.ToBoolean(m_BNFrameworkIntf.DataGet((m_datapath + "ECAM_From/@SmoothOver"), 0)) && index == dataGridView1.RowCount - 1)
                {
                    dataGridView1.Rows[index].Cells[3].Value
                        = dataGridView1.Rows[0].Cells[3].Value
                        = sender.Series.YValues.Value[0] = sender.Series.YValues.Value[index];
                }
                else
                {
                    dataGridView1.Rows[index].Cells[3].Value = sender.Series.YValues.Value[index];

                }

                // True only when the dragged row is before the second-to-last row, e.g. 5 rows and
                // index 2 gives 3 < 4; index is at least 1 here, so index - 1 below is a valid
                // row.
                if (index + 1 < dataGridView1.RowCount - 1)
                {
                    // Each branch records in drag_line_falg which neighbour layout caused
                    // Line_deal to run: 3 when the next row is a LINE segment, 4 when this row
                    // starts a run of LINE segments.
                    if (dataGridView1.Rows[index + 1].Cells[6].Value.ToString() == Curve_Type.LINE && index + 1 != dataGridView1.RowCount - 1)
                    {

                        drag_line_falg = 3;
                        Line_deal(index, 3);
                    }
                    else if (dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.LINE && dataGridView1.Rows[index - 1].Cells[6].Value.ToString() != Curve_Type.LINE)
                    {
                        drag_line_falg = 4;

                        Line_deal(index, 3);
                    }



                }
                // Handles a drag on the second-to-last row, e.g. 5 rows and index 3, where the row
                // after it is the last row.
                if (index + 1 == dataGridView1.RowCount - 1)
                {
                    if (dataGridView1.Rows[index + 1].Cells[6].Value.ToString() == Curve_Type.LINE && dataGridView1.Rows[index].Cells[6].Value.ToString() != Curve_Type.LINE)
                    {

                        drag_line_falg = 5;
                        Line_deal(index, 3);
                    }
                }
                Getgid();
            }
        }

        /// <summary>
        /// Same scheme as DragPoint2_Drag but with the Y value in column 4; rows whose curve type
        /// is LINE or POLY3 are snapped back to the grid instead of being edited.
        /// </summary>
        private void DragPoint3_Drag(Steema.TeeChart.Tools.DragPoint sender, int index)
        {
            if (index == 0)
            {

                sender.Series.XValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[1].Value);
                sender.Series.YValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[4].Value);
            }
            else if (dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.LINE || dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.POLY3)
            {
                sender.Series.XValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[1].Value);
                sender.Series.YValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[4].Value);
            }
            else
            {

                DragPoint_flag = 3;
                DragPoint_index = index;

                dataGridView1.Rows[index].Cells[1].Value = sender.Series.XValues.Value[index];
                dataGridView1.Rows[index].Cells[4].Value = sender.Series.YValues.Value[index];

                Getgid();
            }
        }

        /// <summary>
        /// Same scheme with the Y value in column 5; rows of type LINE, POLY3 or POLY5 snap back,
        /// so only other curve types accept a drag here.
        /// </summary>
        private void DragPoint4_Drag(Steema.TeeChart.Tools.DragPoint sender, int index)
        {

            if (index == 0)
            {

                sender.Series.XValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[1].Value);
                sender.Series.YValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[5].Value);
            }
            else if (dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.LINE || dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.POLY3 || dataGridView1.Rows[index].Cells[6].Value.ToString() == Curve_Type.POLY5)
            {
                sender.Series.XValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[1].Value);
                sender.Series.YValues.Value[index] = Convert.ToDouble(dataGridView1.Rows[index].Cells[5].Value);
            }
            else
            {

                DragPoint_flag = 4;
                DragPoint_index = index;

                dataGridView1.Rows[index].Cells[1].Value = sender.Series.XValues.Value[index];
                dataGridView1.Rows[index].Cells[5].Value = sender.Series.YValues.Value[index];

                Getgid();
            }
        }

        #endregion

        /// <summary>
        /// Fits the four group boxes to the left panel with a 30-pixel margin, e.g. a 200-pixel
        /// panel gives 170-pixel boxes; panels narrower than 40 pixels leave the widths as they
        /// were.
        /// </summary>
        private void SplitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {

            int m = 30;
            if (splitContainer2.Panel1.Width >= 40)
            {
                MpSpGroupBox.Width = splitContainer2.Panel1.Width - m;
                MpSvgroupBox.Width = splitContainer2.Panel1.Width - m;
                MpSagroupBox.Width = splitContainer2.Panel1.Width - m;
                MpSjgroupBox.Width = splitContainer2.Panel1.Width - m;
            }

        }

        private void DataGridView1_SelectionChanged(object sender, System.EventArgs e)
        {


            // Skipped while ECAM_Load_Flag is set.
            if (!ECAM_Load_Flag)
            {
                var count = dataGridView1.CurrentRow.Index;
                // The loop runs over the length of points[0], so points[1] to points[3] are
                // indexed with the same i and need at least that many points.
                for (int i = 0; i < points[0].Count; i++)
                {
                    if (i == count)
                    {
                        points[0][i].Color = System.Drawing.Color.Black;
                        points[1][i].Color = System.Drawing.Color.Black;
                        points[2][i].Color = System.Drawing.Color.Black;
                        points[3][i].Color = System.Drawing.Color.Black;

                    }
                    else
                    {
                        points[0][i].Color = System.Drawing.Color.Orange;
                        points[1][i].Color = System.Drawing.Color.Orange;
                        points[2][i].Color = System.Drawing.Color.Orange;
                        points[3][i].Color = System.Drawing.Color.Orange;


                    }


                }


            }





        }

    }



}

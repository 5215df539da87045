/*
 * Keeps straight-line segments in the table consistent and sets which parameter cells of a row can
 * be edited. Line_deal is given the row and column of an edited cell. For column 1 or 2, which its
 * slope formula uses as x and y, it recomputes the slope between two neighbouring rows and writes
 * it to column 3 of both. For column 3, the slope, it recomputes one row's y from the other row's
 * point. It only acts on a pair in which the later row's column 6 equals Curve_Type.LINE and the
 * earlier row's does not, and deal_line_flag is true only while it writes cells.
 * CurveSpeed_dV_dA_dJ locks or unlocks columns 3 to 5 of one row according to its curve type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        /// <summary>
        /// Columns other than 1, 2 and 3 fall to default and change nothing. Each handled column
        /// first reads column 6 of the edited row with ToString, so a null value there throws.
        /// </summary>
        private void Line_deal( int rowindex , int columnIndex )
        {
            double k = 0, xi = 0, xi1 = 0, yi = 0, yi1 = 0;
            switch( columnIndex )
            {
                case 1:
                    // A LINE row is paired with the row above it, and any other row with the row
                    // below it, so the pair is always an earlier non-LINE row and a later LINE
                    // row.
                    if( dataGridView1.Rows[rowindex].Cells[6].Value.ToString() == Curve_Type.LINE )
                    {
                        // Row 0 has no row above it, so a LINE in the first row is left as it is.
                        if( rowindex - 1 >= 0 && rowindex < dataGridView1.RowCount )
                        {
                            // If the row above is also LINE, no slope is recalculated.
                            if( dataGridView1.Rows[rowindex - 1].Cells[6].Value.ToString() != Curve_Type.LINE )
                            {
                                xi = Convert.ToDouble( dataGridView1.Rows[rowindex - 1].Cells[1].Value );
                                xi1 = Convert.ToDouble( dataGridView1.Rows[rowindex].Cells[1].Value );
                                yi = Convert.ToDouble( dataGridView1.Rows[rowindex - 1].Cells[2].Value );
                                yi1 = Convert.ToDouble( dataGridView1.Rows[rowindex].Cells[2].Value );
                                // Example: previous row (1, 2) and this row (3, 6) give k = (6 -
                                // 2) / (3 - 1) = 2. Equal x values give an infinite or NaN slope
                                // in double arithmetic rather than an exception.
                                k = ( yi1 - yi ) / ( xi1 - xi );
                                deal_line_flag = true;
                                // The slope is rounded to 8 decimal places and written to column 3
                                // of both rows, so the pair shows the same value.
                                dataGridView1.Rows[rowindex - 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = Math.Round( k , 8 );
                                deal_line_flag = false;
                            }
                        }
                    }
                    else
                    {
                        // The edited row is not LINE, so it only acts when a following row exists
                        // and that row is LINE.
                        if( rowindex + 1 < dataGridView1.RowCount )
                        {
                            if( dataGridView1.Rows[rowindex + 1].Cells[6].Value.ToString() == Curve_Type.LINE )
                            {
                                xi1 = Convert.ToDouble( dataGridView1.Rows[rowindex + 1].Cells[1].Value );
                                xi = Convert.ToDouble( dataGridView1.Rows[rowindex].Cells[1].Value );
                                yi1 = Convert.ToDouble( dataGridView1.Rows[rowindex + 1].Cells[2].Value );
                                yi = Convert.ToDouble( dataGridView1.Rows[rowindex].Cells[2].Value );
                                // Same formula with the edited row as the first point: this row
                                // (1, 2) and next row (3, 6) give k = 2.
                                k = ( yi1 - yi ) / ( xi1 - xi );
                                deal_line_flag = true;
                                dataGridView1.Rows[rowindex + 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = Math.Round( k , 8 );
                                deal_line_flag = false;
                            }
                        }

                    }
                    break;
                // Editing y goes through the same checks and the same slope formula as editing x.
                case 2:
                    if( dataGridView1.Rows[rowindex].Cells[6].Value.ToString() == Curve_Type.LINE )
                    {
                        if( rowindex - 1 >= 0 && rowindex < dataGridView1.RowCount )
                        {
                            if( dataGridView1.Rows[rowindex - 1].Cells[6].Value.ToString() != Curve_Type.LINE )
                            {
                                xi = Convert.ToDouble( dataGridView1.Rows[rowindex - 1].Cells[1].Value );
                                xi1 = Convert.ToDouble( dataGridView1.Rows[rowindex].Cells[1].Value );
                                yi = Convert.ToDouble( dataGridView1.Rows[rowindex - 1].Cells[2].Value );
                                yi1 = Convert.ToDouble( dataGridView1.Rows[rowindex].Cells[2].Value );
                                k = ( yi1 - yi ) / ( xi1 - xi );
                                deal_line_flag = true;
                                dataGridView1.Rows[rowindex - 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = Math.Round( k , 8 );
                                deal_line_flag = false;
                            }
                        }
                    }
                    else
                    {
                        if( rowindex + 1 < dataGridView1.RowCount )
                        {
                            if( dataGridView1.Rows[rowindex + 1].Cells[6].Value.ToString() == Curve_Type.LINE )
                            {
                                // Here the cell values are converted through single precision
                                // before the slope is computed in double.
                                xi1 = Convert.ToSingle( dataGridView1.Rows[rowindex + 1].Cells[1].Value );
                                xi = Convert.ToSingle( dataGridView1.Rows[rowindex].Cells[1].Value );
                                yi1 = Convert.ToSingle( dataGridView1.Rows[rowindex + 1].Cells[2].Value );
                                yi = Convert.ToSingle( dataGridView1.Rows[rowindex].Cells[2].Value );
                                k = ( yi1 - yi ) / ( xi1 - xi );
                                deal_line_flag = true;
                                dataGridView1.Rows[rowindex + 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value = Math.Round( k , 8 );
                                deal_line_flag = false;
                            }

                        }

                    }
                    break;
                // Editing the slope keeps both x values and one point fixed, and moves the other
                // point's y so that the segment matches the new slope.
                case 3:
                    if( dataGridView1.Rows[rowindex].Cells[6].Value.ToString() == Curve_Type.LINE )
                    {
                        if( rowindex - 1 >= 0 && rowindex < dataGridView1.RowCount )
                        {
                            if( dataGridView1.Rows[rowindex - 1].Cells[6].Value.ToString() != Curve_Type.LINE )
                            {
                                if( dataGridView1.Rows[rowindex - 1].Cells[3].Value != dataGridView1.Rows[rowindex].Cells[3].Value )
                                {
                                    k = Convert.ToSingle( dataGridView1.Rows[rowindex].Cells[3].Value );
                                    xi = Convert.ToSingle( dataGridView1.Rows[rowindex - 1].Cells[1].Value );
                                    xi1 = Convert.ToSingle( dataGridView1.Rows[rowindex].Cells[1].Value );
                                    yi = Convert.ToSingle( dataGridView1.Rows[rowindex - 1].Cells[2].Value );
                                    // The earlier point stays fixed. With k = 2, previous row (1,
                                    // 2) and this row's x = 3, y = 2 * (3 - 1) + 2 = 6, which is
                                    // written to this row's column 2.
                                    yi1 = k * ( xi1 - xi ) + yi;
                                    deal_line_flag = true;
                                    dataGridView1.Rows[rowindex].Cells[2].Value = yi1;
                                    // Copies the edited slope to the earlier row so both slope
                                    // cells agree.
                                    dataGridView1.Rows[rowindex - 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value;
                                    deal_line_flag = false;
                                }

                            }
                        }
                    }
                    else
                    {
                        if( rowindex + 1 < dataGridView1.RowCount )
                        {
                            if( dataGridView1.Rows[rowindex + 1].Cells[6].Value.ToString() == Curve_Type.LINE )
                            {
                                // Now the edited row is the earlier, non-LINE row of the pair.
                                if( dataGridView1.Rows[rowindex + 1].Cells[3].Value != dataGridView1.Rows[rowindex].Cells[3].Value )
                                {
                                    k = Convert.ToSingle( dataGridView1.Rows[rowindex].Cells[3].Value );
                                    xi = Convert.ToSingle( dataGridView1.Rows[rowindex].Cells[1].Value );
                                    xi1 = Convert.ToSingle( dataGridView1.Rows[rowindex + 1].Cells[1].Value );
                                    yi1 = Convert.ToSingle( dataGridView1.Rows[rowindex + 1].Cells[2].Value );
                                    // The later LINE point stays fixed and this row's y moves.
                                    // With k = 2, next row (3, 6) and this row's x = 1, y = 6 - 2
                                    // * (3 - 1) = 2.
                                    yi = yi1 - k * ( xi1 - xi );
                                    deal_line_flag = true;
                                    // The slope is copied to the later row before this row's y is
                                    // written, and both writes happen while the flag is true.
                                    dataGridView1.Rows[rowindex + 1].Cells[3].Value = dataGridView1.Rows[rowindex].Cells[3].Value;
                                    dataGridView1.Rows[rowindex].Cells[2].Value = yi;
                                    deal_line_flag = false;
                                }
                            }

                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sets whether columns 3 to 5 of row index can be edited, based on the curve type in
        /// value. Locked cells get a gray background and editable ones a white background. A value
        /// matching none of the four types leaves the row unchanged, and a null value throws on
        /// ToString.
        /// </summary>
        private void CurveSpeed_dV_dA_dJ( object value , int index )
        {
            if( value.ToString( ) == Curve_Type.LINE )
            {
                // LINE locks columns 4 and 5 and leaves column 3's read-only state and colour as
                // they were.
                dataGridView1.Rows[index].Cells[4].ReadOnly = true;
                dataGridView1.Rows[index].Cells[5].ReadOnly = true;
                dataGridView1.Rows[index].Cells[4].Style.BackColor = Color.Gray;
                dataGridView1.Rows[index].Cells[5].Style.BackColor = Color.Gray;
            }
            // POLY3 leaves only column 3 editable.
            if( value.ToString( ) == Curve_Type.POLY3 )
            {
                dataGridView1.Rows[index].Cells[3].ReadOnly = false;
                dataGridView1.Rows[index].Cells[4].ReadOnly = true;
                dataGridView1.Rows[index].Cells[5].ReadOnly = true;
                dataGridView1.Rows[index].Cells[3].Style.BackColor = Color.White;
                dataGridView1.Rows[index].Cells[4].Style.BackColor = Color.Gray;
                dataGridView1.Rows[index].Cells[5].Style.BackColor = Color.Gray;
            }
            // POLY5 makes columns 3 and 4 editable and keeps column 5 locked.
            if( value.ToString( ) == Curve_Type.POLY5 )
            {
                dataGridView1.Rows[index].Cells[3].ReadOnly = false;
                dataGridView1.Rows[index].Cells[4].ReadOnly = false;
                dataGridView1.Rows[index].Cells[5].ReadOnly = true;
                dataGridView1.Rows[index].Cells[3].Style.BackColor = Color.White;
                dataGridView1.Rows[index].Cells[4].Style.BackColor = Color.White;
                dataGridView1.Rows[index].Cells[5].Style.BackColor = Color.Gray;
            }
            // POLY7 makes all three parameter columns editable.
            if( value.ToString( ) == Curve_Type.POLY7 )
            {
                dataGridView1.Rows[index].Cells[3].ReadOnly = false;
                dataGridView1.Rows[index].Cells[4].ReadOnly = false;
                dataGridView1.Rows[index].Cells[5].ReadOnly = false;
                dataGridView1.Rows[index].Cells[3].Style.BackColor = Color.White;
                dataGridView1.Rows[index].Cells[4].Style.BackColor = Color.White;
                dataGridView1.Rows[index].Cells[5].Style.BackColor = Color.White;
            }
        }
    }
}

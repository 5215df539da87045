/*
 * Keeps the cam table grid consistent during editing and turns it into curve points. When the
 * SmoothOver setting is on, an edit to columns 2 or 3 of the first or last row is mirrored to the
 * other end row. Before an edit, the selected cell's value and position are recorded. The point
 * conversion rebuilds keyPoints from columns 1 and 2 of every row.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using static X3000_MotionControlUI.RotaryCutCamForm;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        private void DataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if ((bool)Convert.ToBoolean(this.m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SmoothOver", 0)))
            {
                // An edit in the last row is copied to row 0.
                if (dataGridView1.RowCount == e.RowIndex + 1 && (e.ColumnIndex == 2 || e.ColumnIndex == 3))
                {
                    dataGridView1.Rows[0].Cells[2].Value = dataGridView1.Rows[e.RowIndex].Cells[2].Value;
                    dataGridView1.Rows[0].Cells[3].Value = dataGridView1.Rows[e.RowIndex].Cells[3].Value;
                }
                // An edit in row 0 is copied to the last row.
                if (e.RowIndex == 0 && (e.ColumnIndex == 2 || e.ColumnIndex == 3))
                {
                    dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[2].Value = dataGridView1.Rows[0].Cells[2].Value;
                    dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[3].Value = dataGridView1.Rows[0].Cells[3].Value;
                }
            }
        }

        private void DataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Only the last selected cell in the loop is kept; with no selection the fields stay
            // unchanged.
            foreach (DataGridViewCell oneCell in dataGridView1.SelectedCells)
            {
                last_cell_data = dataGridView1.Rows[oneCell.RowIndex].Cells[oneCell.ColumnIndex].Value;
                rows_data = oneCell.RowIndex;
                colums_data = oneCell.ColumnIndex;
            }
        }

        private void DataGridViewConverToPointF_List()
        {
            int COL_XValue = 1;
            int COL_YValue = 2;

            keyPoints.Clear();
            double x; double y;
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                // A null cell gives 0, but text that is not a number throws FormatException.
                x = Convert.ToDouble(dataGridView1.Rows[i].Cells[COL_XValue].Value);  //为了防止将字符型转换为浮点型出现问题
                y = Convert.ToDouble(dataGridView1.Rows[i].Cells[COL_YValue].Value);

                PointD keyPoint = new PointD(x, y);
                keyPoints.Add(keyPoint);
            }
        }
    }
}

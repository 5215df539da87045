using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        /// <summary>
        /// Adds a point halfway between the selected point and the next one (the one before the last when the
        /// last is selected), on the chord between them, of the type of the segment it splits. The table is
        /// then written back and redrawn.
        /// </summary>
        private void Add_Click(object sender, EventArgs e)
        {
            int row = dataGridView1.CurrentRow == null ? 0 : dataGridView1.CurrentRow.Index;
            if (row == dataGridView1.RowCount - 1)
            {
                row--;
            }
            DataGridViewRow from = dataGridView1.Rows[row];
            DataGridViewRow to = dataGridView1.Rows[row + 1];
            double x0 = Convert.ToDouble(from.Cells[1].Value), x1 = Convert.ToDouble(to.Cells[1].Value);
            double y0 = Convert.ToDouble(from.Cells[2].Value), y1 = Convert.ToDouble(to.Cells[2].Value);

            // As while loading, the cells set here are neither checked nor written one by one.
            ECAM_Load_Flag = true;
            dataGridView1.Rows.Insert(row + 1, null, Math.Round((x0 + x1) / 2, 8), Math.Round((y0 + y1) / 2, 8), Math.Round((y1 - y0) / (x1 - x0), 8), 0.0, 0.0, to.Cells[6].Value);
            CurveSpeed_dV_dA_dJ(to.Cells[6].Value, row + 1);
            PointsChanged();
            // Writing the ordinal of the last point creates its node when the document has none.
            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[" + dataGridView1.RowCount + "]/@ordinal", 0, dataGridView1.RowCount - 1);
            DataSave();
            DataGridViewConverToPointF_List();
            Getgid();
        }

        /// <summary>
        /// Deletes the selected point. The first and last points hold the master start and end and stay.
        /// </summary>
        private void Del_Click(object sender, EventArgs e)
        {
            int row = dataGridView1.CurrentRow == null ? 0 : dataGridView1.CurrentRow.Index;
            if (row == 0 || row == dataGridView1.RowCount - 1)
            {
                return;
            }
            ECAM_Load_Flag = true;
            dataGridView1.Rows.RemoveAt(row);
            // A LINE segment after the deleted point now starts at the point before it.
            Line_deal(row, 1);
            PointsChanged();
            // DataSave writes the points left and their count; the node past them stays unused, as when the
            // properties dialog trims the table.
            DataSave();
            DataGridViewConverToPointF_List();
            Getgid();
        }

        /// <summary>
        /// Numbers the rows again from 0 and ends the edit begun by Add_Click or Del_Click.
        /// </summary>
        private void PointsChanged()
        {
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                dataGridView1.Rows[i].Cells[0].Value = i;
            }
            ECAM_Load_Flag = false;
        }

        private void DataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}

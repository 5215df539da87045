/*
 * Fills the cam table grid from the XML node under m_datapath. It reads the point count from
 * ECAM_Points, writes each point's attributes into one row, locks some cells, and writes the first
 * and last X values back as xStart and xEnd. ECAM_Load_Flag stays true during the load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DataGridViewComboBoxCell = System.Windows.Forms.DataGridViewComboBoxCell;
using Point = System.Drawing.Point;
using DataGridView = System.Windows.Forms.DataGridView;
using DataGridViewCheckBoxCell = System.Windows.Forms.DataGridViewCheckBoxCell;
using DataGridViewCell = System.Windows.Forms.DataGridViewCell;
using DataGridViewCellCollection = System.Windows.Forms.DataGridViewCellCollection;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;
using ScrollableControl = System.Windows.Forms.ScrollableControl;
using Panel = System.Windows.Forms.Panel;
using TextBox = System.Windows.Forms.TextBox;
using System.Drawing;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        private void ECAM_DataTablesLoad()
        {
            // Cleared at the end only when the first child node is ECAM_Points; otherwise it
            // remains true.
            ECAM_Load_Flag = true;
            dataGridView1.RowHeadersVisible = false;

            // Removes only the last '/' character, so a path such as "a/b/" becomes "a/b". A path
            // with no '/' gives -1, and Remove throws.
            string path_ = m_datapath.Remove(m_datapath.LastIndexOf("/"), 1);
            dynamic Doc = this.m_BNFrameworkIntf.SelectNodesXML(path_);
            dynamic node_list = Doc[0].childNodes;
            string node = node_list[0].nodeName;

            if (node == "ECAM_Points")
            {
                #region 讀取new file
                string node_Count = node_list[0].getAttribute("nElements");

                // Convert.ToInt16 throws on text that is not numeric or is above 32767. A count of
                // 0 leaves no rows, so the Rows[0] access below throws.
                int iNode = Convert.ToInt16(node_Count);
                dataGridView1.RowCount = iNode;
                dataGridView1.SuspendLayout();
                dataGridView1.Rows[0].Cells[6].ReadOnly = true;


                // XPath positions are 1-based, so row i reads point[i+1]. Columns 0–6 take
                // ordinal, dX, dY, dV, dA, dJ and type.
                for (int i = 0; i < iNode; i++)
                {
                    dataGridView1.Rows[i].Cells[0].Value = this.m_BNFrameworkIntf.DataGet(m_datapath + "/ECAM_Points/point[" + (i + 1) + "]/@ordinal",0);
                    dataGridView1.Rows[i].Cells[1].Value = this.m_BNFrameworkIntf.DataGet(m_datapath + "/ECAM_Points/point[" + (i + 1) + "]/@dX", 0);
                    dataGridView1.Rows[i].Cells[2].Value = this.m_BNFrameworkIntf.DataGet(m_datapath + "/ECAM_Points/point[" + (i + 1) + "]/@dY", 0);
                    dataGridView1.Rows[i].Cells[3].Value = this.m_BNFrameworkIntf.DataGet(m_datapath + "/ECAM_Points/point[" + (i + 1) + "]/@dV", 0);
                    dataGridView1.Rows[i].Cells[4].Value = this.m_BNFrameworkIntf.DataGet(m_datapath + "/ECAM_Points/point[" + (i + 1) + "]/@dA", 0);
                    dataGridView1.Rows[i].Cells[5].Value = this.m_BNFrameworkIntf.DataGet(m_datapath + "/ECAM_Points/point[" + (i + 1) + "]/@dJ", 0);
                    dataGridView1.Rows[i].Cells[6].Value = this.m_BNFrameworkIntf.DataGet(m_datapath + "/ECAM_Points/point[" + (i + 1) + "]/@type", 0);
                }
                dataGridView1.ResumeLayout(true);
                // The X cells of the first and last rows are locked, so the table's start and end
                // positions cannot be edited in the grid.
                dataGridView1.Rows[0].Cells[1].ReadOnly = true;
                dataGridView1.Columns[0].ReadOnly = true;
                dataGridView1.Columns[0].DefaultCellStyle.BackColor = Color.LightGray;
                dataGridView1.Rows[iNode - 1].Cells[1].ReadOnly = true;
                // xStart and xEnd come from the grid values just loaded, not from a new read of
                // the data.
                node_list[0].setAttribute("xStart", dataGridView1.Rows[0].Cells[1].Value);
                node_list[0].setAttribute("xEnd", dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[1].Value);

                #region Columns Translator
                dataGridView1.Columns[0].HeaderText = TranslateCH(dataGridView1.Columns[0].HeaderText);
                #endregion


                // Clears the selection the grid places on its first cell.
                dataGridView1.Rows[0].Cells[0].Selected = false;
                #endregion


                ECAM_Load_Flag = false;
            }
        }
    }
}

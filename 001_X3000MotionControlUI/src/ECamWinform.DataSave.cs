/*
 * Writes the edited cam table from the grid back into the XML node found from m_datapath, one
 * point element per row. It then updates the first child's element count and x range, and sets the
 * framework's modified flag.
 */
using ECATCfg;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        private void DataSave()
        {
            // Only the last '/' is removed, so "a/b/c" becomes "a/bc"; a path without '/' makes
            // Remove throw.
            string openpath1 = m_datapath.Remove(m_datapath.LastIndexOf("/"), 1);
            dynamic my_xmldoc = m_BNFrameworkIntf.SelectNodesXML(openpath1);
			dynamic dynamicChGroup = my_xmldoc[0].selectNodes("*/point");

			// Row i updates the i-th point node; grid column 0 is never written.
			for (int i = 0; i < dataGridView1.RowCount; i++)
            {
				dynamicChGroup[i].setAttribute("dX", dataGridView1.Rows[i].Cells[1].Value);

				dynamicChGroup[i].setAttribute("dY", dataGridView1.Rows[i].Cells[2].Value);

				dynamicChGroup[i].setAttribute("dV", dataGridView1.Rows[i].Cells[3].Value);

				dynamicChGroup[i].setAttribute("dA", dataGridView1.Rows[i].Cells[4].Value);

				dynamicChGroup[i].setAttribute("dJ", dataGridView1.Rows[i].Cells[5].Value);

				dynamicChGroup[i].setAttribute("type", dataGridView1.Rows[i].Cells[6].Value);
			}

			dynamic dynamicChGroup2 = my_xmldoc[0].childNodes;

			dynamicChGroup2[0].setAttribute("nElements", dataGridView1.RowCount);

			{
				// xStart and xEnd come from column 1 of the first and last rows, so an empty grid
				// throws here.
				dynamicChGroup2[0].setAttribute("xStart", dataGridView1.Rows[0].Cells[1].Value);

				dynamicChGroup2[0].setAttribute("xEnd", dataGridView1.Rows[dataGridView1.RowCount - 1].Cells[1].Value);

				m_BNFrameworkIntf.ModifiedFlag = true;
			}
        }

    }
}

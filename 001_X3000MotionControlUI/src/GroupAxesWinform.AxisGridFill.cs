/*
 * Builds and fills the kinematics axis grid of the group control from the axes defined under
 * motionD in the framework's XML document. AddAxesToDataGridView rebuilds the grid with rows A1–A3
 * or A1–A4 and sizes the grid and its group box to fit. load_axis_to_dataGridView records which
 * axes are already assigned in the shared Axse_used_info field. It then fills each row's two combo
 * columns from that record, reading the row label in the first cell of each existing row.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using X3000_MotionControlUI.util;

namespace X3000_MotionControlUI
{
    public partial class GroupAxesWinform : System.Windows.Forms.UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// Parallel arrays indexed by axis: entry k of used and AttributeName describes
        /// axisName[k], so all three must share one length.
        /// </summary>
        public struct AxseList
        {
            public string[] axisName;
            public bool[] used; // 사용 여부
            public string[] AttributeName;

        }
        private void load_axis_to_dataGridView()
        {
            // The flag stays set while the combo cells are being rewritten and is cleared again
            // only after both loops finish.
            Isload_axis_to_dataGridView = true;
            dynamic obj = m_BNFrameworkIntf.GetXMLDocument();
            dynamic motionD = obj.getElementsByTagName("motionD")[0].selectNodes("Axis_D");

            // 축 정보 들어있는 배열이 들어 있음.
            Axse_used_info.axisName = AddAxesToCombobox(motionD);


            // KinAxesName_dataGridView에 할당이 되어 있는 애들은  used true로 해줌.
            string[,] axisAssignments = getAllAxseNameDistribute();
            // Arrays are rebuilt on every call, so assignments from an earlier load do not carry
            // over.
            Axse_used_info.used = new bool[Axse_used_info.axisName.Length];
            Axse_used_info.AttributeName = new string[Axse_used_info.axisName.Length];
            // axisAssignments holds names in row 0 and attribute names in row 1, one column per
            // assignment. A name not among the defined axes is skipped.
            for (int i = 0; i < axisAssignments.GetLength(1); i++)
            {
                // Array.IndexOf matches the exact string and, for a name listed twice, returns
                // only the first position.
                int indexOf = Array.IndexOf(Axse_used_info.axisName,axisAssignments[0,i]);

                if (indexOf == -1)//-1이면 존재하지 않음
                    continue;
                Axse_used_info.used[indexOf] = true;

                Axse_used_info.AttributeName[indexOf] = axisAssignments[1, i];
            }

            // Column 1 pass. The Contains checks keep an axis from being listed twice in one combo
            // cell.
            for (int RowCount = 0; RowCount < KinAxesName_dataGridView.RowCount; RowCount++)
            {
                DataGridViewComboBoxCell combo = (DataGridViewComboBoxCell)KinAxesName_dataGridView.Rows[RowCount].Cells[1];
                for (int k = 0; k < Axse_used_info.axisName.Length; k++)
                {

                    
                    // Unassigned axes are offered in every row. An assigned axis whose attribute
                    // name equals this row's label is added and selected, unless it matches the
                    // assignment at index RowCount plus half the assignment count. For example,
                    // with 3 rows and 6 assignments, row 1 checks index 4. Any other assigned axis
                    // is removed from this cell.
                    if (Axse_used_info.used[k] == false)
                    {
                        if (combo.Items.Contains(Axse_used_info.axisName[k]))
                            continue;
                        combo.Items.Add(Axse_used_info.axisName[k]);
                    }
                    else if(Axse_used_info.AttributeName[k] == KinAxesName_dataGridView.Rows[RowCount].Cells[0].Value.ToString() && axisAssignments[0, RowCount + axisAssignments.GetLength(1) / 2] != Axse_used_info.axisName[k])
                    {
                        if (combo.Items.Contains(Axse_used_info.axisName[k]))
                            continue;
                        combo.Items.Add(Axse_used_info.axisName[k]);
                        KinAxesName_dataGridView.Rows[RowCount].Cells[1].Value = Axse_used_info.axisName[k];
                    }
                    else
                    {
                        if (combo.Items.Contains(Axse_used_info.axisName[k]))
                            combo.Items.Remove(Axse_used_info.axisName[k]);
                    }
                }
            }
            // Column 2 pass, same rules as column 1 but comparing against the assignment at index
            // RowCount. So an axis found in the first half of the assignments is selected in
            // column 1 and removed from column 2, and one found in the second half is selected in
            // column 2.
            for (int RowCount = 0; RowCount < KinAxesName_dataGridView.RowCount; RowCount++)
            {
                DataGridViewComboBoxCell combo = (DataGridViewComboBoxCell)KinAxesName_dataGridView.Rows[RowCount].Cells[2];
                for (int k = 0; k < Axse_used_info.axisName.Length; k++)
                {


                    if (Axse_used_info.used[k] == false)
                    {
                        if (combo.Items.Contains(Axse_used_info.axisName[k]))
                            continue;
                        combo.Items.Add(Axse_used_info.axisName[k]);
                    }
                    else if (Axse_used_info.AttributeName[k] == KinAxesName_dataGridView.Rows[RowCount].Cells[0].Value.ToString() && axisAssignments[0, RowCount] != Axse_used_info.axisName[k])
                    {
                        if (combo.Items.Contains(Axse_used_info.axisName[k]))
                            continue;
                        combo.Items.Add(Axse_used_info.axisName[k]);
                        KinAxesName_dataGridView.Rows[RowCount].Cells[2].Value = Axse_used_info.axisName[k];
                    }
                    else
                    {
                        if (combo.Items.Contains(Axse_used_info.axisName[k]))
                            combo.Items.Remove(Axse_used_info.axisName[k]);
                    }
                }
            }

            Isload_axis_to_dataGridView = false;
        }
        // 그룹 만들 시 그룹에 대한 축상자 생성
        public void AddAxesToDataGridView(string kinematicsName)
        {
            dynamic obj = m_BNFrameworkIntf.GetXMLDocument();
            dynamic motionD = obj.getElementsByTagName("motionD")[0].selectNodes("Axis_D");

            // Clearing the rows and resetting the height to the header-only size lets the loops
            // below grow the grid by one row height per added row.
            KinAxesName_dataGridView.Rows.Clear();
            KinAxesName_dataGridView.Height = 32;


            // The first branch rules out names containing the translated KIN_GANTRY3_C text, so
            // those names fall to the four-row branch instead.
            if (kinematicsName.Contains(logiclabInterface.Translate("KIN_GANTRY3")) && !kinematicsName.Contains(logiclabInterface.Translate("KIN_GANTRY3_C")))
            {
                string[] axe = new string[] { "A1", "A2", "A3" };

                for (int i = 0; i < axe.Length; i++)
                {
                    KinAxesName_dataGridView.Rows.Add();
                    // Each added row grows the height by the height of row 0. With three rows of
                    // height h, the grid ends at 32 + 3h.
                    KinAxesName_dataGridView.Height += KinAxesName_dataGridView.Rows[0].Height;
                    KinAxesName_dataGridView.Rows[i].Cells[0].Value = axe[i];

                    DataGridViewComboBoxCell element = (DataGridViewComboBoxCell)KinAxesName_dataGridView.Rows[i].Cells[1];
                    DataGridViewComboBoxCell element1 = (DataGridViewComboBoxCell)KinAxesName_dataGridView.Rows[i].Cells[2];
                    // Only the first item of each new combo cell is replaced by its translation,
                    // and the cell is then set to the translated "<Undistributed>" value.
                    element.Items[0] = logiclabInterface.Translate(element.Items[0]);
                    element1.Items[0] = logiclabInterface.Translate(element1.Items[0]);

                    KinAxesName_dataGridView.Rows[i].Cells[1].Value = logiclabInterface.Translate("<Undistributed>");
                    KinAxesName_dataGridView.Rows[i].Cells[2].Value = logiclabInterface.Translate("<Undistributed>");

                }
                KinAxesName_groupBox.Text = kinematicsName;
            }
            else if (kinematicsName.Contains(logiclabInterface.Translate("KIN_GANTRY3_C")))
            {

                // This branch differs from the first only in adding a fourth row, A4.
                string[] axe = new string[] { "A1", "A2","A3","A4" };

                for (int i = 0; i < axe.Length; i++)
                {
                    KinAxesName_dataGridView.Rows.Add();
                    KinAxesName_dataGridView.Height += KinAxesName_dataGridView.Rows[0].Height;
                    KinAxesName_dataGridView.Rows[i].Cells[0].Value = axe[i];

                    DataGridViewComboBoxCell element = (DataGridViewComboBoxCell)KinAxesName_dataGridView.Rows[i].Cells[1];
                    DataGridViewComboBoxCell element1 = (DataGridViewComboBoxCell)KinAxesName_dataGridView.Rows[i].Cells[2];
                    element.Items[0] = logiclabInterface.Translate(element.Items[0]);
                    element1.Items[0] = logiclabInterface.Translate(element1.Items[0]);


                    KinAxesName_dataGridView.Rows[i].Cells[1].Value = logiclabInterface.Translate("<Undistributed>");
                    KinAxesName_dataGridView.Rows[i].Cells[2].Value = logiclabInterface.Translate("<Undistributed>");

                }
                KinAxesName_groupBox.Text = kinematicsName;
            }
            else
            {
                // For any other kinematics name, no rows are added, so the grid keeps its height
                // of 32 and the box title says there is no kinematics.
                KinAxesName_groupBox.Text = logiclabInterface.Translate("NO kinematics");
            }



            // The group box is sized after the grid so it uses the final grid height plus a
            // 10-pixel margin.
            KinAxesName_groupBox.Height = KinAxesName_dataGridView.Height + 10;

            // Focus moves to the grid's parent once the rows are rebuilt.
            KinAxesName_dataGridView.Parent.Focus();

        }

    }
}

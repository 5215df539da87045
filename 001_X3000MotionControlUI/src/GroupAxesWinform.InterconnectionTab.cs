/*
 * Loads the Interconnection tab's axis grid from stored kinematics data whenever that tab is
 * opened. Each row's gantry flag and deviation are read through an attribute path keyed on the
 * axis name in the row's first cell. For kinematics types containing "_C", the last row's gantry
 * checkbox and column 4 are shaded, and column 4 is locked. The other handlers in this part have
 * empty bodies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using X3000_MotionControlUI.util;


namespace  X3000_MotionControlUI
{

    public partial class GroupAxesWinform : UserControl, IGroupAxesWinform
    {
        private void KinAxesName_dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        public void RefreshForm2(string str)
        {
        }


        private void Orientation_Kinematics_button_Click(object sender, EventArgs e)
        {
        }

        private void commbobox_itme_change()
        {
        }
        private void Group_axis_tabControl_Selected(object sender, TabControlEventArgs e)
        {
            // Other tabs are ignored, so the grid is reloaded from the data source each time this
            // tab is selected.
            if (e.TabPage == Interconnection) 
            {
                //預設會把所有新增的軸選取反灰色，造成第一個沒有選到軸，會導致outline定義只會顯示中間代碼。 ===>point 定義的時候會有錯誤代碼 
                if (KinAxesName_dataGridView.RowCount > 0)
                {
                    KinAxesName_dataGridView.Rows[0].Selected = false;
                    KinAxesName_dataGridView.Rows[0].Cells[0].Selected = false;
                }
                foreach (DataGridViewRow item in KinAxesName_dataGridView.Rows)
                {
                    string GetData;
                    // The axis name in the first cell becomes the attribute name, so an axis named
                    // X reads the attribute X under the gantry element.
                    string path = m_datapath + KinematicsXPathString.Kinematics_Interconnection_UseGantry + "/@" + item.Cells[0].Value;
                    GetData = logiclabInterface.DataGet(path);
                    // Convert.ToBoolean gives false for a null string and parses "True" or "false"
                    // regardless of case. Any other text throws FormatException.
                    item.Cells[UseGantry.Index].Value = Convert.ToBoolean(GetData);

                    path = m_datapath + KinematicsXPathString.Kinematics_Interconnection_Deviation + "/@" + KinAxesName_dataGridView.Rows[item.Index].Cells[0].Value;
                    GetData = logiclabInterface.DataGet(path);
                    item.Cells[DeviationDataGridViewTextBoxColumn.Index].Value = GetData;
                    //因為第四軸如果為線軸，就要選擇Gantry功能。
                    //point點定義時，不能為空值，所以不設置offset為0，只做隱藏offset。
                    if (item.Index == (KinAxesName_dataGridView.RowCount - 1))
                    {
                        // IndexOf must be greater than zero, so "_C" has to appear after the first
                        // character. Text that starts with "_C" or lacks it leaves the row
                        // unshaded.
                        if (TypeOfKinematics_comBoBoxEx1.Text.IndexOf("_C") > 0)
                        {
                            DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)KinAxesName_dataGridView.Rows[item.Index].Cells[UseGantry.Index];
                            cell.Style.BackColor = Color.LightGray;

                            // Column 4 is addressed by its fixed position rather than by a named
                            // column.
                            item.Cells[4].ReadOnly = true;
                            item.Cells[4].Style.BackColor = Color.LightGray;
                        }
                    }
                }
            }
        }

        private void AddNewRowToOline_datagridView()
        {
        }
    }
}

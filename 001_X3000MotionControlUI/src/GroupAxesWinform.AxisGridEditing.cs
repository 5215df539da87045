/*
 * Backs the kinematics axis grid, where each row names an axis and two drop-down columns pick its
 * mapping master axis and its gantry slave axis. A single click on an editable drop-down cell is
 * turned into an open list by CellClick1. Opening that list raises EditingControlShowing, which
 * hooks ComboBox_SelectedIndexChanged. That handler writes the chosen value into the group's XML
 * node, sets the framework's modified flag and calls load_axis_to_dataGridView again. The
 * Isload_axis_to_dataGridView flag, shared by both handlers, makes them ignore events raised while
 * the grid is being loaded.
 */
namespace X3000_MotionControlUI
{
    using System;
    using System.Windows.Forms;

    public partial class GroupAxesWinform : System.Windows.Forms.UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// Reads the "caption" attribute of each element in a dynamic node list, in order, so a
        /// list of three nodes gives three strings and an empty list gives an empty array.
        /// </summary>
        public string[] AddAxesToCombobox(dynamic motionDList)
        {
            // The array is sized from the list's length, so every index filled by the loop has a
            // slot.
            string[] strArray = new string[(int)motionDList.length];
            for (int i = 0; i < motionDList.length; i++)
            {
                strArray[i] = (string)motionDList[i].getAttribute("caption");
            }
            return strArray;
        }

        /// <summary>
        /// Raised by the grid whenever a cell's editing control is shown, including after the
        /// BeginEdit call in CellClick1.
        /// </summary>
        private void KinAxesName_dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // While the grid is being loaded, editing controls are left alone, so no selection
            // handler is hooked during loading.
            if (Isload_axis_to_dataGridView)
                return;

            // 判斷是否為我們處理的兩個下拉欄位
            bool isMappingColumn = KinAxesName_dataGridView.CurrentCell.OwningColumn.Name == "MappingAxisDataGridViewComboBoxColumn";
            // Only these two columns, matched by column name, get the selection handler, and the
            // header row (index -1) is excluded below.
            bool isGantryColumn = KinAxesName_dataGridView.CurrentCell.OwningColumn.Name == "GantrySlaveAxisDataGridViewComboBoxColumn";

            // 確認為我們感興趣的欄位且不為標題列
            if ((isMappingColumn || isGantryColumn) && 
                KinAxesName_dataGridView.CurrentCell.RowIndex != -1)
            {
                // 將編輯控制項轉換為ComboBox
                cbo = e.Control as ComboBox;
                // The grid reuses one editing ComboBox across cells, so any earlier subscription
                // is removed before the handler is added, keeping it attached only once.
                cbo.SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
                cbo.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Saves a drop-down choice into the XML node that matches the current column. For example,
        /// choosing "Y" in column 1 of the row for axis "X" sets the attribute X="Y" on the
        /// MappingMasterAxis node.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 由sender取得引發事件的ComboBox控制項
            ComboBox comboBoxSender = sender as ComboBox;
            comboBoxSender.Leave += new EventHandler(combox_Leave);

            // Selection changes caused by loading the grid are ignored, so loading never writes
            // values back into the nodes.
            if (Isload_axis_to_dataGridView)
                return;

            try
            {
                if (comboBoxSender.SelectedItem != null)
                {
                    dynamic anyAxisAnyPath = null;
                    // The node is chosen by column index (1 or 2), not by the column names checked
                    // in EditingControlShowing.
                    if (KinAxesName_dataGridView.CurrentCell.ColumnIndex == 1)
                    {
                        // 第2欄為映射主軸，對應MappingMasterAxis節點
                        anyAxisAnyPath = GroupNodePath[0].selectSingleNode(KinematicsNodeString.Kinematics_Interconnection_MappingMasterAxis);
                    }
                    else if (KinAxesName_dataGridView.CurrentCell.ColumnIndex == 2)
                    {
                        // 第3欄為龍門從軸，對應GantrySlaveAxis節點
                        anyAxisAnyPath = GroupNodePath[0].selectSingleNode(KinematicsNodeString.Kinematics_Interconnection_GantrySlaveAxis);
                    }
                    // 取得當前列軸名稱
                    string axis = KinAxesName_dataGridView.Rows[KinAxesName_dataGridView.CurrentCell.RowIndex].Cells[0].Value.ToString();
                    // The attribute name is the row's axis name from column 0. Its stored value is
                    // translated before it is compared with the displayed item, so picking the
                    // value already stored returns early. In that case the modified flag is not
                    // set and the grid is not reloaded.
                    string caption = anyAxisAnyPath.getAttribute(axis);
                    // 選擇與目前設定相同則不處理，否則檢查是否選擇未分配選項
                    if (logiclabInterface.Translate(caption) == comboBoxSender.SelectedItem.ToString())
                    {
                        return;
                    }
                    else if (comboBoxSender.SelectedItem.ToString() == logiclabInterface.Translate("<Undistributed>"))
                    {
                        // The untranslated "<Undistributed>" literal is stored, not its translated
                        // display text, so the node keeps the same marker whatever the display
                        // language.
                        anyAxisAnyPath.setAttribute(axis, "<Undistributed>");
                    }
                    else
                    {
                        // Any other choice is stored exactly as its display text.
                        anyAxisAnyPath.setAttribute(axis, comboBoxSender.SelectedItem.ToString());
                    }
                    // The flag is set only after a value has really changed, and the grid is
                    // loaded again from the nodes afterward.
                    m_BNFrameworkIntf.ModifiedFlag = true;
                    load_axis_to_dataGridView();
                }
            }
            catch (Exception exception1)
            {
                MessageBox.Show(exception1.ToString() + "ComboBox_SelectedIndexChanged");
            }
        }

        //--------------------------------------------------------------------------------------
        // Name: KinAxesName_dataGridView_CellEnter
        //--------------------------------------------------------------------------------------
        private void KinAxesName_dataGridView_CellEnter(Object sender, DataGridViewCellEventArgs e)
        {
            if (KinAxesName_dataGridView.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn && e.RowIndex != -1)
            {
            }
        }

        //--------------------------------------------------------------------------------------
        // Name: KinAxesName_dataGridView_CellClick1
        //--------------------------------------------------------------------------------------
        private void KinAxesName_dataGridView_CellClick1(Object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header row only moves focus to the parent control.
            if (e.RowIndex < 0)
            {
                KinAxesName_dataGridView.Parent.Focus();
                return;
            }
            // The Deviation and gantry slave cells cannot be used unless the row's UseGantry box
            // is checked. A null checkbox value converts to false, so it counts as unchecked.
            if ((e.ColumnIndex == DeviationDataGridViewTextBoxColumn.Index || e.ColumnIndex == GantrySlaveAxisDataGridViewComboBoxColumn.Index) && !Convert.ToBoolean(KinAxesName_dataGridView.Rows[e.RowIndex].Cells[UseGantry.Index].Value))
            {
                KinAxesName_dataGridView.Rows[e.RowIndex].Selected = false;
                KinAxesName_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
                KinAxesName_dataGridView.Parent.Focus();
                return;
            }
            // 當使用者點選核取方框，則取消選取
            if (e.ColumnIndex == UseGantry.Index || e.RowIndex < 0)
            {
                // Clicks on the checkbox column and on the name column leave no cell or row
                // highlighted.
                KinAxesName_dataGridView.Rows[e.RowIndex].Selected = false;
                KinAxesName_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
            }
            // 確認操作的DataGridCellView為Name軸名稱且不為標題列，則取消選取
            else if (e.ColumnIndex == 0 && !(e.RowIndex < 0))
            {
                ((DataGridView)sender).Rows[e.RowIndex].Selected = false;
                ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
            }
            // 確認操作的為ComboBox，則進入編輯並展開下拉選單
            if (e.ColumnIndex >= 0
                && e.RowIndex >= 0
                && KinAxesName_dataGridView[e.ColumnIndex, e.RowIndex] != null
                && !KinAxesName_dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly)
            {
                // Only drop-down columns reach the code below; an editable text cell is just
                // selected normally.
                DataGridViewComboBoxColumn cb = KinAxesName_dataGridView.Columns[e.ColumnIndex] as DataGridViewComboBoxColumn;
                if (cb != null)
                {
                    KinAxesName_dataGridView.CurrentCell = KinAxesName_dataGridView[e.ColumnIndex, e.RowIndex];
                    // Starting the edit shows the ComboBox editing control. Opening the list right
                    // away lets one click show the choices instead of needing a second click.
                    KinAxesName_dataGridView.BeginEdit(true);
                    ComboBox cb2 = KinAxesName_dataGridView.EditingControl as ComboBox;
                    if (cb2 != null)
                    {
                        cb2.DroppedDown = true;
                    }
                }
            }
        }
        //--------------------------------------------------------------------------------------
        // Name: remove_any_control_form_tablelayoutpanl
        // Desc: 移除TableLayoutPanel指定位置控制項
        //--------------------------------------------------------------------------------------
        public void remove_any_control_form_tablelayoutpanl(TableLayoutPanel tableLayoutPanel,int x, int y)
            {
                // Here x is the column and y is the row of the cell whose control is removed.
                Control control = tableLayoutPanel.GetControlFromPosition(x, y);

                tableLayoutPanel.Controls.Remove(control);            
            }

        //--------------------------------------------------------------------------------------
        // Name: Change_Kinematics_button_Click
        //--------------------------------------------------------------------------------------
        private void Change_Kinematics_button_Click(Object sender, EventArgs e)
        {
        }
    }
}

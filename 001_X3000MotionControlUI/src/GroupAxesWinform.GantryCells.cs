/*
 * Keeps the gantry columns of the kinematics axes grid in step with the data store reached through
 * logiclabInterface. When a row's UseGantry checkbox changes, the handler unlocks or greys out
 * that row's slave-axis combo and deviation cells. It then writes the flag under m_datapath, keyed
 * by the axis name in column 0, and redraws three preview pictures from the stored A1, A2 and A3
 * flags. Deviation edits are written only while the row's flag is ticked. Click handlers pull
 * focus away from locked cells and the checkbox, and the rest handles Enter in text boxes, picture
 * placement and disposal.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using X3000_MotionControlUI.util;
using System.Drawing;

namespace X3000_MotionControlUI
{
    public partial class GroupAxesWinform : System.Windows.Forms.UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// A negative row index is a header-cell event, so nothing is written. The deviation write
        /// comes before the UseGantry branch, but the two never run for the same column.
        /// </summary>
        private void KinAxesName_dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //e.ColumnIndex：列 ；e.RowIndex：行
            if (e.RowIndex < 0)
                return;

            // Convert.ToBoolean on a null cell value gives false, so a row whose checkbox was
            // never set counts as unticked. Its deviation edit is then kept only in the grid.
            if(e.ColumnIndex == this.DeviationDataGridViewTextBoxColumn.Index && Convert.ToBoolean(this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.UseGantry.Index].Value))
            {
                // The attribute name is the axis name in column 0. For example, an axis "A2"
                // writes to the deviation path plus "/@A2".
                logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics_Interconnection_Deviation + "/@" + this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[0].Value, this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }

            if(e.ColumnIndex == this.UseGantry.Index)
            {
                if (Convert.ToBoolean(this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
                {
                    // Ticking the flag makes the slave combo and deviation cells editable and
                    // gives them a white background, the opposite of the grey used for locked
                    // cells.
                    this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.GantrySlaveAxisDataGridViewComboBoxColumn.Index].ReadOnly = false; ;
                    DataGridViewComboBoxCell dataGridViewTxt = (DataGridViewComboBoxCell)(this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.GantrySlaveAxisDataGridViewComboBoxColumn.Index]);
                    dataGridViewTxt.Style.BackColor = Color.White;
                    this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.DeviationDataGridViewTextBoxColumn.Index].ReadOnly = false;
                    this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.DeviationDataGridViewTextBoxColumn.Index].Style.BackColor = Color.White;
                    // The flag is stored as the text "true", which is what
                    // UseGantryChangePictureBox later reads back and converts.
                    logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics_Interconnection + "/UseGantry/@" + this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[0].Value, "true");
                }
                else
                {
                    // Unticking locks the slave combo and the deviation cell again and clears the
                    // slave assignment.
                    this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.GantrySlaveAxisDataGridViewComboBoxColumn.Index].ReadOnly = true;
                    DataGridViewComboBoxCell dataGridViewTxt = (DataGridViewComboBoxCell)(this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.GantrySlaveAxisDataGridViewComboBoxColumn.Index]);
                    // The grid shows the translated text, while the data store receives the
                    // untranslated "<Undistributed>" token in the next line. The two must not be
                    // swapped.
                    dataGridViewTxt.Value = logiclabInterface.Translate("<Undistributed>");
                    logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics_Interconnection + "/GantrySlaveAxis/@" + this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[0].Value, "<Undistributed>");
                    // load_axis_to_dataGridView runs only after the cleared slave assignment has
                    // been written to the data store.
                    load_axis_to_dataGridView();
                    dataGridViewTxt.Style.BackColor = Color.LightGray;
                    this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.DeviationDataGridViewTextBoxColumn.Index].ReadOnly = true;
                    this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.DeviationDataGridViewTextBoxColumn.Index].Style.BackColor = Color.LightGray;
                    logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics_Interconnection + "/UseGantry/@" + this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[0].Value, "false");
                }
                // Runs for both tick and untick. It uses the currently selected kinematics type,
                // so the pictures match the flag that was just stored.
                UseGantryChangePictureBox(this.TypeOfKinematics_comBoBoxEx1.Text);
            }
        }

        /// <summary>
        /// Picks the preview image from the kinematics type and the A1–A3 UseGantry flags read from
        /// the data store, not from the grid. No flag gives XYZ, A1 alone gives XXYZ, A1+A2 gives
        /// XXYYZ, and A1+A3 gives XXYZZ. Any other mix, such as A2 alone or all three, clears all
        /// three pictures. For example, KIN_GANTRY3_C with A1 and A3 ticked shows
        /// KIN_GANTRY3_C_XXYZZ.
        /// </summary>
        private void UseGantryChangePictureBox(string Kinematics)
        {
            // Convert.ToBoolean accepts "true"/"false" in any letter case and turns null into
            // false. Text other than those throws a FormatException.
            bool ba1 = Convert.ToBoolean(logiclabInterface.DataGet(this.m_datapath + KinematicsXPathString.Kinematics_Interconnection + "/UseGantry/@A1"));
            bool ba2 = Convert.ToBoolean(logiclabInterface.DataGet(this.m_datapath + KinematicsXPathString.Kinematics_Interconnection + "/UseGantry/@A2"));
            bool ba3 = Convert.ToBoolean(logiclabInterface.DataGet(this.m_datapath + KinematicsXPathString.Kinematics_Interconnection + "/UseGantry/@A3"));

            // The comparison is exact and case-sensitive against the combo text.
            if (Kinematics == "KIN_GANTRY3")
            {
                if (!ba1 && !ba2 && !ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XYZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XYZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XYZ;
                }
                else if (ba1 && !ba2 && !ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYZ;
                }
                else if (ba1 && ba2 && !ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYYZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYYZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYYZ;
                }
                else if (ba1 && !ba2 && ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYZZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYZZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_XXYZZ;
                }
                else
                {
                    // Flag combinations with no matching image leave the pictures empty rather
                    // than showing an earlier image.
                    this.BasicParameters_pictureBox.Image = null;
                    this.Interconnection_pictureBox.Image = null;
                    this.Geometry_pictureBox.Image = null;
                }
            }
            else if (Kinematics == "KIN_GANTRY3_C")
            {
                if (!ba1 && !ba2 && !ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XYZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XYZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XYZ;
                }
                else if (ba1 && !ba2 && !ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYZ;
                }
                else if (ba1 && ba2 && !ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYYZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYYZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYYZ;
                }
                else if (ba1 && !ba2 && ba3)
                {
                    this.BasicParameters_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYZZ;
                    this.Interconnection_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYZZ;
                    this.Geometry_pictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.KIN_GANTRY3_C_XXYZZ;
                }
                else
                {
                    this.BasicParameters_pictureBox.Image = null;
                    this.Interconnection_pictureBox.Image = null;
                    this.Geometry_pictureBox.Image = null;
                }
            }
            else
            {
                // Kinematics types other than the two gantry types never show these pictures.
                this.BasicParameters_pictureBox.Image = null;
                this.Interconnection_pictureBox.Image = null;
                this.Geometry_pictureBox.Image = null;
            }
        }

        /// <summary>
        /// Handles a click on the UseGantry checkbox, or on a slave or deviation cell while the
        /// row's flag is unticked. It clears the row and cell selection and hands focus to the
        /// grid's parent, so no selection stays on those cells.
        /// </summary>
        private void KinAxesName_dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            // The checkbox column always matches. The slave and deviation columns match only when
            // UseGantry converts to false, which includes a null value.
            if (((e.ColumnIndex == this.DeviationDataGridViewTextBoxColumn.Index || e.ColumnIndex == this.GantrySlaveAxisDataGridViewComboBoxColumn.Index) && !(Convert.ToBoolean(this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.UseGantry.Index].Value))) || e.ColumnIndex == this.UseGantry.Index)
            {
                this.KinAxesName_dataGridView.Rows[e.RowIndex].Selected = false;
                this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
                this.KinAxesName_dataGridView.Parent.Focus();
            }
        }

        /// <summary>
        /// DataGridView.DoubleClick carries no cell coordinates, so the cell comes from
        /// CurrentCellAddress, where X is the column and Y is the row. The test that follows is the
        /// same one used by the click handlers.
        /// </summary>
        private void KinAxesName_dataGridView_DoubleClick(object sender, EventArgs e)
        {
            Point dgvp = this.KinAxesName_dataGridView.CurrentCellAddress;
            int rowindex = dgvp.Y;
            int colindex = dgvp.X;
            if (((colindex == this.DeviationDataGridViewTextBoxColumn.Index || colindex == this.GantrySlaveAxisDataGridViewComboBoxColumn.Index) && !(Convert.ToBoolean(this.KinAxesName_dataGridView.Rows[rowindex].Cells[this.UseGantry.Index].Value))) || colindex == this.UseGantry.Index)
            {
                this.KinAxesName_dataGridView.Rows[rowindex].Selected = false;
                this.KinAxesName_dataGridView.Rows[rowindex].Cells[colindex].Selected = false;
                this.KinAxesName_dataGridView.Parent.Focus();
            }
        }

        /// <summary>
        /// Same handling as the single-click handler, for double-clicks on cell content.
        /// </summary>
        private void KinAxesName_dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (((e.ColumnIndex == this.DeviationDataGridViewTextBoxColumn.Index || e.ColumnIndex == this.GantrySlaveAxisDataGridViewComboBoxColumn.Index) && !(Convert.ToBoolean(this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[this.UseGantry.Index].Value))) || e.ColumnIndex == this.UseGantry.Index)
            {
                this.KinAxesName_dataGridView.Rows[e.RowIndex].Selected = false;
                this.KinAxesName_dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
                this.KinAxesName_dataGridView.Parent.Focus();
            }
        }

        /// <summary>
        /// Pressing Enter moves focus to the text box's parent, so the text box loses focus. The
        /// sender is cast to TextBox, so this handler must only be attached to TextBox controls.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                ((TextBox)sender).Parent.Focus();
            }
        }

        /// <summary>
        /// Keeps the interconnection picture directly under the group box, aligned with its left
        /// edge. For example, a box at (10, 20) with height 200 puts the picture at (10, 220).
        /// </summary>
        private void KinAxesName_groupBox_SizeChanged(object sender, EventArgs e)
        {
            this.Interconnection_pictureBox.Location = new Point(this.KinAxesName_groupBox.Location.X, this.KinAxesName_groupBox.Location.Y + this.KinAxesName_groupBox.Height);
        }

        /// <summary>
        /// Standard designer disposal. The components container is disposed only on the disposing
        /// path, then the base UserControl cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

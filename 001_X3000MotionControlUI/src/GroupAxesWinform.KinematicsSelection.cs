/*
 * Handles the kinematics and dynamics selection on the axis group control. When the kinematics
 * combo changes outside a group load, its text and the matching KinType number are written to
 * project data under m_datapath. The pictures, project data, axis grid and geometry panel are then
 * rebuilt from that same text. The dynamics combo stores its index and swaps the hosted panel. The
 * shared flags LOADGROUPAXSE and Isload_axis_to_dataGridView keep loads from saving data or
 * refilling the grid again.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Drawing;
using System.Windows.Forms;
using X3000_MotionControlUI.Axisgroup;

namespace X3000_MotionControlUI
{
    public partial class GroupAxesWinform : UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// Removes attributes[0] again and again until the length reaches zero, which works because
        /// the collection shrinks after each removal. A node with no attributes is left as it is.
        /// Member lookup is dynamic, so a node without these members throws RuntimeBinderException
        /// at run time.
        /// </summary>
        private void removeAllAttribute(object node)
        {
            dynamic nodes = node;
            while (nodes.attributes.length > 0)
            {
                nodes.removeAttribute(nodes.attributes[0].name);
            }
        }
        #region 事件
        private void KinAxesNameOrientation_dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void KinAxesName_dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Any pending edit in the axis-name grid flags the project as modified.
            m_BNFrameworkIntf.ModifiedFlag = true;
        }

        private void ComboBox_SelectedIndexChanged2(object sender, EventArgs e)
        {
        }

        public void combox_Leave(object sender, EventArgs e)
        {
            // While the grid is being filled from data, leaving a combo keeps its handler
            // attached.
            if (Isload_axis_to_dataGridView)
            {
                return;
            }
            ComboBox cmb = sender as ComboBox;

            // Once detached, later changes to this combo no longer reach
            // ComboBox_SelectedIndexChanged. Removing a handler that is not attached does nothing.
            cmb.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
        }

        public void combox_Leave2(object sender, EventArgs e)
        {
            if (Isload_axis_to_dataGridView)
            {
                return;
            }

            ComboBox cmb = sender as ComboBox;

            // Same as combox_Leave, but it detaches the second handler.
            cmb.SelectedIndexChanged -= ComboBox_SelectedIndexChanged2;
        }
        #endregion 事件

        private void TypeOfKinematics_comBoBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!LOADGROUPAXSE)
            {
                //改變後直接存檔
                logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics_name, this.TypeOfKinematics_comBoBoxEx1.Text);
                // Enum.Parse needs the combo text to match a KinType member name exactly,
                // otherwise it throws ArgumentException. The name and the numeric value are stored
                // in two places: the name under Kinematics_name and the number as the
                // TypeOfKinematics attribute.
                KinType _Kinematics_Type = (KinType)Enum.Parse(typeof(KinType), TypeOfKinematics_comBoBoxEx1.Text.ToString());
                logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics + "@TypeOfKinematics", (int)_Kinematics_Type);
            }
            // These calls run during loading as well, so a loaded project still gets its views
            // refreshed for the stored kinematics.
            UseGantryChangePictureBox(TypeOfKinematics_comBoBoxEx1.Text);
            CreateData_to_PRJ(TypeOfKinematics_comBoBoxEx1.Text);
            AddAxesToDataGridView(TypeOfKinematics_comBoBoxEx1.Text);
            JoinPainelAxis(TypeOfKinematics_comBoBoxEx1.Text);
            // The grid reloads only on a user change and not when the grid is already being
            // loaded.
            if (!LOADGROUPAXSE && !Isload_axis_to_dataGridView)
            {
                load_axis_to_dataGridView();
            }
        }

        //傳入ComboBox的內容
        private void ChangeKinPictureBox(string KinematicName)
        {
            // The combo text is compared with translated names, so the match follows the current
            // language. Any other kinematics clears all three pictures.
            if (KinematicName == logiclabInterface.Translate("KIN_GANTRY3"))
            {
                BasicParameters_pictureBox.Image = Properties.Resources.KIN_GANTRY3_XYZ;
                Interconnection_pictureBox.Image = Properties.Resources.KIN_GANTRY3_XYZ;
                Geometry_pictureBox.Image = Properties.Resources.KIN_GANTRY3_XYZ;
            }
            else if (KinematicName == logiclabInterface.Translate("KIN_GANTRY3_C"))
            {
                BasicParameters_pictureBox.Image = Properties.Resources.KIN_GANTRY3_C_XYZ;
                Interconnection_pictureBox.Image = Properties.Resources.KIN_GANTRY3_C_XYZ;
                Geometry_pictureBox.Image = Properties.Resources.KIN_GANTRY3_C_XYZ;
            }
            else
            {
                BasicParameters_pictureBox.Image = null;
                Interconnection_pictureBox.Image = null;
                Geometry_pictureBox.Image = null;
            }
        }

        private void JoinPainelAxis(string KinematicName)
        {
            if (KinematicName == logiclabInterface.Translate("KIN_GANTRY3"))
            {
                GeometryNote_label.Visible = false;
                Axisgroup.Descartes_Gateway_3D.Geometry_KIN_GANTRY3_XYZ _Geometry_KIN_GANTRY3_XYZ = new Axisgroup.Descartes_Gateway_3D.Geometry_KIN_GANTRY3_XYZ(logiclabInterface, motionCommonInterface);
                // Clearing first leaves at most one geometry control in the panel.
                Geometry_joinUserControl_panel.Controls.Clear();
                Geometry_joinUserControl_panel.Controls.Add(_Geometry_KIN_GANTRY3_XYZ);
            }
            else if (KinematicName == logiclabInterface.Translate("KIN_GANTRY3_C"))
            {
                GeometryNote_label.Visible = false;
                Axisgroup.Descartes_Gateway_3D.Geometry_KIN_GANTRY3_C_XYZ Geometry_KIN_GANTRY3_C_XYZ = new Axisgroup.Descartes_Gateway_3D.Geometry_KIN_GANTRY3_C_XYZ(logiclabInterface, motionCommonInterface);
                Geometry_joinUserControl_panel.Controls.Clear();
                Geometry_joinUserControl_panel.Controls.Add(Geometry_KIN_GANTRY3_C_XYZ);
            }
            else
            {
                // For kinematics without a geometry control, the note is shown and the panel stays
                // empty.
                GeometryNote_label.Visible = true;
                Geometry_joinUserControl_panel.Controls.Clear();
            }
        }

        private void DynamicsSelect_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a user change is saved; while the group is loading the combo is being filled
            // from the project.
            if (!LOADGROUPAXSE)
            {
                logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics_Dynamics_DynamicsSelect, DynamicsSelect_comBoBoxEx.SelectedIndex);
            }

            // Index 0 hosts Dynamic1. Every other index, including -1 when nothing is selected,
            // hosts Dynamic2.
            if (((comBoBoxEx)sender).SelectedIndex == 0)
            {
                Axisgroup.Dynamics.Dynamic1 Dynamic1_d = new Axisgroup.Dynamics.Dynamic1(logiclabInterface, motionCommonInterface);
                DynamicJoin_panel.Controls.Clear();
                DynamicJoin_panel.Controls.Add(Dynamic1_d);
            }
            else
            {
                Axisgroup.Dynamics.Dynamic2 Dynamic2_d = new Axisgroup.Dynamics.Dynamic2(logiclabInterface, motionCommonInterface);
                DynamicJoin_panel.Controls.Clear();
                DynamicJoin_panel.Controls.Add(Dynamic2_d);
            }
        }
    }
}

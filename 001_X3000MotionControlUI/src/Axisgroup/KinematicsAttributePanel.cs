/*
 * Builds a two-column grid with one caption and one text box per attribute name, passed in by a
 * subclass. Each box is filled from the attribute's value under the node path, and every edit is
 * written straight back to the same path.
 */
using System;
using System.Windows.Forms;
using X3000_MotionControlUI.util;

namespace X3000_MotionControlUI.Axisgroup
{
    /// <summary>
    /// A page of the axis group: one text box per attribute of a Kinematics node, captioned with
    /// the attribute's name. The boxes show the group's stored values and write each change back.
    /// </summary>
    internal class KinematicsAttributePanel : UserControl
    {
        private readonly LogiclabInterface logiclabInterface;
        private readonly string nodePath;
        private TableLayoutPanel tableLayoutPanel1;

        protected KinematicsAttributePanel(LogiclabInterface logiclab, MotionCommonInterface common, string node, string[] attributes)
        {
            logiclabInterface = logiclab;
            nodePath = node;
            tableLayoutPanel1 = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Location = new System.Drawing.Point(28, 15) };
            foreach (string attribute in attributes)
            {
                Label label = new Label { Text = attribute, AutoSize = true, Anchor = AnchorStyles.Left };
                TextBox textBox = new TextBox { Name = attribute + "_textBox", Size = new System.Drawing.Size(115, 25), Anchor = AnchorStyles.Left };
                // The path is m_datapath + node + "/@" + attribute, so the attribute Xmax on the
                // geometry node reads ".../@Xmax". The text is set before TextChanged is hooked,
                // so filling the box does not write back.
                textBox.Text = logiclabInterface.DataGet(logiclabInterface.m_datapath + nodePath + "/@" + attribute);
                textBox.KeyPress += TextBox_KeyPress;
                textBox.TextChanged += TextBox_TextChanged;
                tableLayoutPanel1.Controls.Add(label);
                tableLayoutPanel1.Controls.Add(textBox);
            }
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            Controls.Add(tableLayoutPanel1);
            // This is called last, once every label and box is already in place.
            common.Tanslate_Control(this);
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Builds a Motion_Control_Winform on every key press only to run its input filter. It
            // passes the argument 1, the same value LinearModeWinform's limit boxes pass.
            new Motion_Control_Winform().NumInputLimit(sender, e, 1, logiclabInterface.m_BNFrameworkIntf);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // The attribute is taken back from the box name by removing the "_textBox" suffix set
            // in the constructor, so box names and attribute names must match. Every change is
            // written at once, with no range check.
            string attribute = ((TextBox)sender).Name.Replace("_textBox", "");
            logiclabInterface.DataSet(logiclabInterface.m_datapath + nodePath + "/@" + attribute, ((TextBox)sender).Text);
        }
    }
}

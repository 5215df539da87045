/*
 * Checks the slave start value when its text box loses focus, and filters key presses in the slave
 * end box. A start value that fails to parse, or that is not below the end value, is replaced by
 * the last accepted text and a message is shown. A valid start is stored, written through a helper
 * form, and any point whose dY lies below it is raised to it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using System.Windows.Forms.VisualStyles;
using X3000_MotionControlUI;
using System.Runtime.Remoting.Metadata;

namespace X3000_MotionControlUI
{
    public partial class EcamCaption : UserControl, IEcamCaption
    {
        private void SlaveStart_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            //开始值小于结束值
            double slaveStart, slaveEnd;
            // Start 10 with end 10 is rejected, as is either box holding text that does not parse.
            if (!double.TryParse(SlaveStart_textBox.Text, out slaveStart) || !double.TryParse(SlaveEnd_textBox.Text, out slaveEnd) || slaveStart >= slaveEnd)
            {
                // Restores the last accepted start text.
                SlaveStart_textBox.Text = SlaveStartValue;
                m_BNFrameworkIntf.MessageBox(TranslateCH("The starting value of the slave axis position must be less than the ending value of the slave axis position!"));
            }
            else
            {
                SlaveStartValue = SlaveStart_textBox.Text;
                int pointCount = Convert.ToInt16(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/@nElements", 0));
                // The range arguments are passed unchanged to the helper's own check.
                TB_Leave.TextBox_Leave(sender, e, 0, 9999999, -9999999, 8, "ECAM_From/@SlaveStart", m_BNFrameworkIntf, m_datapath);
                for (int j = 0; j < pointCount; j++)
                {
                    dynamic pointY;
                    pointY = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + j + "]/@dY", 0);
                    // With start 5, a point at dY 3 becomes 5 and one at dY 7 is left alone.
                    if (Convert.ToDouble(pointY) < Convert.ToDouble(SlaveStart_textBox.Text))
                    {
                        m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal=" + j + "]/@dY", 0, SlaveStart_textBox.Text);
                    }
                }
                // The OK button is enabled only on this accepted path.
                OK_button.Enabled = true;
            }
        }

        private void SlaveEnd_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            // Key filtering is delegated to a fresh helper instance.
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);
        }
    }
}

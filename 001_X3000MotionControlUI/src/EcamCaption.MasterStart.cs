/*
 * Checks the master-axis start value when its text box loses focus, and restores the last accepted
 * MasterStartValue if either box fails to parse or if the start is not below the end. An accepted
 * value is saved and passed to TextBox_Leave for ECAM_From/@MasterStart. The ECAM point list is
 * then adjusted so that its first point's dX equals the new start, and OK_button is enabled.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class EcamCaption : UserControl, IEcamCaption
    {
        private void MasterStart_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();

            double startValue, endValue;
            // The end box is parsed as well because the start is only accepted when it is strictly
            // less than the end.
            if (!double.TryParse(MasterStart_textBox.Text, out startValue) || !double.TryParse(MasterEnd_textBox.Text, out endValue))
            {
                MasterStart_textBox.Text = MasterStartValue;
                return;
            }
            if (startValue >= endValue)
            {
                MasterStart_textBox.Text = MasterStartValue;
                m_BNFrameworkIntf.MessageBox(TranslateCH("The starting value of the master axis position must be less than the ending value of the master axis position!"));
            }
            else
            {
                MasterStartValue = MasterStart_textBox.Text;
                TB_Leave.TextBox_Leave(sender, e, 0, 9999999, -9999999,
                    8, "ECAM_From/@MasterStart", m_BNFrameworkIntf, m_datapath);
                //如果起始值變大 -> 移除比輸入值小的點，第一個點設為輸入值，其後的點往前移
                int now = Convert.ToInt16(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/@nElements", 0));
                var x = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=0]/@dX", 0);
                if (Convert.ToDouble(x) < Convert.ToDouble(MasterStart_textBox.Text)) {
                    // The loop finds the first point i whose dX is above the new start, then packs
                    // points i onwards to start at ordinal 1. Example: dX 0,10,20,30 with start 15
                    // gives i=2 and the list 15,20,30.
                    for (int i = 0; i < now; i++)
                    {
                        var xx = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + i + "]/@dX", 0);
                        if (Convert.ToDouble(xx)> Convert.ToDouble(MasterStart_textBox.Text))
                        { 
                            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal=" + 0 +
                           "]/@dX", 0, MasterStart_textBox.Text);
                            // Point 0 was written before this loop, so the copy only fills
                            // ordinals 1 to now-i.
                            for (int j = i; j < now; j++)
                            {
                                string pointX = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + j + "]/@dX", 0);

                                m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal=" + (j - i + 1) +
                             "]/@dX", 0, pointX);
                            }
                            // One kept point for position 0 plus the now-i copied points; if no
                            // point exceeds the start, the list is left as it was.
                            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/@nElements", 0, now - i + 1);
                            break;
                        }
                    }
                }
                else
                {
                    // The first point is already at or above the new start, so only its dX is
                    // overwritten.
                    m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal=0]/@dX", 0,
                            MasterStart_textBox.Text);
                }
                OK_button.Enabled = true;
            }
        }
    }
}

/*
 * Handles input on the master end and slave start fields of an ECAM caption control. Key presses
 * are passed to a new Motion_Control_Winform for filtering. Leaving the master end field checks
 * the new end against the start, then stores it. It then reshapes the point list under m_datapath
 * so that its last dX equals the new end, and enables OK_button.
 */
using System; //EventArgs
using System.Windows.Forms; //Form, MessageBox

using System.Data;



namespace X3000_MotionControlUI
{
    public partial class EcamCaption : UserControl, IEcamCaption
    {
        private void MasterEnd_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);
        }

        private void MasterEnd_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // Runs when focus leaves the field. An empty end, or one at or below the start, is
            // rejected and the field goes back to the last accepted end.
            double masterEnd;
            if (!double.TryParse(MasterEnd_textBox.Text, out masterEnd) || Convert.ToDouble(MasterStart_textBox.Text) >= masterEnd)
            {
                MasterEnd_textBox.Text = MasterEndValue;
                m_BNFrameworkIntf.MessageBox(TranslateCH("<The end value of the master axis position must be greater than the start value of the master axis position!"));
            }
            else
            {
                MasterEndValue = MasterEnd_textBox.Text;
                // nElements is the point count, so the last point has ordinal maxPoint - 1.
                int maxPoint = Convert.ToInt16(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/@nElements", 0));
                TB_Leave.TextBox_Leave(sender, e, 0, 9999999, -9999999, 8, "ECAM_From/@MasterEnd", m_BNFrameworkIntf, m_datapath);
                var r = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + (maxPoint - 1) + "]/@dX", 0);
                // If the last point lies past the new end, the list is cut. For points at dX 0,
                // 10, 20, 30 and an end of 15, ordinal 2 (dX 20) becomes 15 and the count becomes
                // 3, which drops dX 30.
                if (Convert.ToDouble(r) > Convert.ToDouble(MasterEnd_textBox.Text))
                {
                    for (int i = 0; i < maxPoint; i++)
                    {
                        var pointX = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + i + "]/@dX", 0);
                        if (Convert.ToDouble(pointX) >= Convert.ToDouble(MasterEnd_textBox.Text))
                        {
                            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal=" + i + "]/@dX", 0, MasterEnd_textBox.Text);
                            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/@nElements", 0, i + 1);
                            break;
                        }
                    }
                }
                else
                {
                    // Otherwise the last point is moved out to the new end.
                    m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal=" + (maxPoint - 1) + "]/@dX", 0, MasterEnd_textBox.Text);
                }
                OK_button.Enabled = true;
            }
        }
        private void SlaveStart_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            // Same filtering as the master end field, but with 1 in place of 0.
            NumberDel.NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
        }
    }
}

/*
 * Two event handlers keep the cam profile stored under m_datapath consistent with edits made in
 * this caption control. Leaving the slave-end box checks the new end against the start box. If it
 * is accepted, it is saved through TB_Leave, and every point whose dY exceeds it is lowered to it.
 * Toggling smooth transition stores the flag and, when checked, makes point 0 repeat the last
 * point's dY and dV. Both paths enable OK_button.
 */
using System;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Design;
using TAxisName = System.Int32;//Caption 
using System.Xml.XPath;
using TAxisValue = System.Double;
using TAxisAble = System.Boolean;
using TRange = System.Tuple<double, double>;

namespace X3000_MotionControlUI
{
    public partial class EcamCaption : UserControl, IEcamCaption
    {
        #region "Number 1"
        /// <summary>
        /// Validation runs before anything is written, so rejected input restores the last accepted
        /// SlaveEndValue and leaves the data tree unchanged.
        /// </summary>
        private void SlaveEnd_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();

            double slaveEnd;
            // With a start of 10, entries of 10, 5 or non-numeric text are rejected, while 12
            // passes.
            if (!double.TryParse(SlaveEnd_textBox.Text, out slaveEnd) || slaveEnd <= Convert.ToDouble(SlaveStart_textBox.Text))
            {
                SlaveEnd_textBox.Text = SlaveEndValue;

                m_BNFrameworkIntf.MessageBox(TranslateCH("The end value of the slave axis position must be greater than the start value of the slave axis position!"));
            }
            else
            {
                //When the user finsh inputing the value, then save the value into the 'SlaveEndValue'
                SlaveEndValue = SlaveEnd_textBox.Text;

                int ECAM_npoints;
                // With a count of zero the clamping loop below does nothing.
                ECAM_npoints = Convert.ToInt16(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/@nElements", 0));

                TB_Leave.TextBox_Leave(sender, e, 0, 9999999, -9999999, 8, "ECAM_From/@SlaveEnd", m_BNFrameworkIntf, m_datapath);

                for (int i = 0; i < ECAM_npoints; i++)
                {
                    // Only the upper side is clamped: with an end of 50, a dY of 60 becomes 50 and
                    // a dY of 40 is kept.
                    if (Convert.ToDouble(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + i + "]/@dY", 0)) > Convert.ToDouble(SlaveEnd_textBox.Text))
                    {
                        m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal=" + i + "]/@dY", 0, SlaveEnd_textBox.Text);
                    }
                }
                OK_button.Enabled = true;
            }
            

        }

        private void SmoothOver_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is stored as the text of the bool, "True" or "False".
            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@SmoothOver", 0, Convert.ToString(SmoothOver_checkBox.Checked));

            int ECAM_npoints;

            ECAM_npoints = Convert.ToInt16(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/@nElements", 0));
            // With smooth transition the profile must start where it ends: the last point's
            // position and velocity are copied onto point 0. Nothing is copied when there are no
            // points.
            if (SmoothOver_checkBox.Checked && ECAM_npoints > 0)
            {
                // Ordinals run from 0 to n-1, so with 5 points ordinal 4 is copied onto ordinal 0.
                object temp = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + (ECAM_npoints - 1) + "]/@dY", 0);

                object tempV = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_Points/point[@ordinal=" + (ECAM_npoints - 1) + "]/@dV", 0);

                m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal = 0]/@dY", 0, temp);

                m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_Points/point[@ordinal = 0]/@dV", 0, tempV);
            }

            // OK is enabled whether or not any points were copied.
            OK_button.Enabled = true;
        }


        #endregion
    }
}

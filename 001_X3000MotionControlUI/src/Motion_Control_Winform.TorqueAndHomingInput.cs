/*
 * Leave handlers for the motion and homing text boxes each pass the box's text, numeric arguments
 * and parameter path to the shared TextBox_Leave helper, along with the framework interface and
 * data path. The jog and homing velocity handlers then compare their box with a related box. If
 * the pair is out of order, they show a translated message, copy in the other value and re-run
 * themselves.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Declared dynamic, so member calls on it bind at runtime. Every TextBox_Leave call in
        /// this file passes it.
        /// </summary>
        public dynamic m_BNFrameworkIntf;

        private void JogMaximumVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999, 0, 7, JogMaximumVelocity_Path,
                   m_BNFrameworkIntf, m_datapath);
            if (Convert.ToDouble(JogMaximumVelocity_textBox.Text) > Convert.ToDouble(MaximumVelocity_textBox.Text))
            {
                MessageBox.Show(TranslateCH("JOG maximum speed cannot be greater than maximum speed"));
                JogMaximumVelocity_textBox.Text = MaximumVelocity_textBox.Text;
                // Re-entering sends the clamped text through TextBox_Leave again. Equal values
                // fail the greater-than test, so the recursion stops after one more pass.
                JogMaximumVelocity_textBox_Leave(sender, e);
            }
        }


        private void PositiveTorqueMaximum_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 32767, 1, 5, PositiveTorqueMaximum_Path,
                  m_BNFrameworkIntf, m_datapath);
        }

        private void NegativeTorqueMaximum_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 32767, 1, 5, NegativeTorqueMaximum_Path,
                  m_BNFrameworkIntf, m_datapath);
        }

        private void OriginReturnVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0.1, 9999999, 0, 7, OriginReturnVelocity_Path,
            m_BNFrameworkIntf, m_datapath);
            // This handler raises the return velocity rather than lowering the approach velocity.
            // For example, approach 50 with return 30 sets return to 50.
            if (Convert.ToDouble(ReturnOForiginApproachVelocity_textBox.Text) > Convert.ToDouble(OriginReturnVelocity_textBox.Text))
            {
                MessageBox.Show(TranslateCH("The origin return velocity cannot be less than the origin return close to the maximum speed"));
                OriginReturnVelocity_textBox.Text = ReturnOForiginApproachVelocity_textBox.Text;
                OriginReturnVelocity_textBox_Leave(sender, e);
            }


        }

        private void OriginReturnAcceleration_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999, 0.1, 7, OriginReturnAcceleration_Path,
            m_BNFrameworkIntf, m_datapath);
        }


        private void ReturnOForiginApproachVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0.1, 9999999, 0, 7, ReturnOForiginApproachVelocity_Path,
          m_BNFrameworkIntf, m_datapath);
            // This is the same ordering rule seen from the other box: the approach velocity is
            // lowered to the return velocity.
            if (Convert.ToDouble(ReturnOForiginApproachVelocity_textBox.Text) > Convert.ToDouble(OriginReturnVelocity_textBox.Text))
            {
                MessageBox.Show(TranslateCH("The origin returns approach velocity, and the maximum velocity cannot be greater than the origin return velocity"));
                ReturnOForiginApproachVelocity_textBox.Text = OriginReturnVelocity_textBox.Text;
                ReturnOForiginApproachVelocity_textBox_Leave(sender, e);
            }

        }

        private void TimeoutOForiginReturn_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 216000, 0, 6, TimeoutOForiginReturn_Path,
            m_BNFrameworkIntf, m_datapath);
        }
    }
}

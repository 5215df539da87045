/*
 * Handles key presses and focus loss for the gear ratio, deceleration, threshold, velocity and
 * acceleration text boxes of the motion control view. Key presses are filtered by NumInputLimit,
 * and leaving a box hands its value to TextBox_Leave with per-field numeric arguments and the
 * field's data path. Leaving the maximum velocity box also checks it against the JOG maximum
 * velocity.
 */
namespace X3000_MotionControlUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    

    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        private void GearRatioNumerator_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumInputLimit(sender, e, 1, this.m_BNFrameworkIntf);
        }

        private void GearRatioDenominator_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 1.0, Int32.MaxValue, 1.0, 10, GearRatioDenominator_Path, this.m_BNFrameworkIntf, this.m_datapath); 
        }

        private void GearRatioDenominator_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumInputLimit(sender, e, 1, this.m_BNFrameworkIntf);
        }

        private void LimitDeceleration_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999.0, 0, 7, LimitDeceleration_Path, this.m_BNFrameworkIntf, this.m_datapath); 
        }

        private void AxisErrorDeceleration_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0.01, 9999999, 0.01, 7, AxisErrorDeceleration_Path, this.m_BNFrameworkIntf, this.m_datapath); 
        }

        private void FollowTheErrorThreshold_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999, 0, 7, FollowTheErrorThreshold_Path, this.m_BNFrameworkIntf, this.m_datapath);
        }

        private void VelocityEndThreshold_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999, 0.01, 7, VelocityEndThreshold_Path, this.m_BNFrameworkIntf, this.m_datapath);
        }

        private void MaximumVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999, 0, 7, MaximumVelocity_Path, this.m_BNFrameworkIntf, this.m_datapath);

            if (Convert.ToDouble(JogMaximumVelocity_textBox.Text) > Convert.ToDouble(MaximumVelocity_textBox.Text))
            {
                MessageBox.Show(TranslateCH("The maximum speed cannot be less than the JOG maximum speed"));

                MaximumVelocity_textBox.Text = JogMaximumVelocity_textBox.Text;
                // Re-running the handler sends the copied value through TextBox_Leave for its
                // path. If the text stays as copied, both boxes are equal, so the check does not
                // fire again and the recursion ends.
                MaximumVelocity_textBox_Leave(sender, e);
            }
        }

        private void MaximumAcceleration_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999, 0, 7, MaximumAcceleration_Path, this.m_BNFrameworkIntf, this.m_datapath);
        }
    }
}

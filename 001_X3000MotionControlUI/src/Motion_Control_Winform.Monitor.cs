/*
 * Refreshes the axis monitor labels on each timer tick from AxisVAR after calling mRedPlcVar. It
 * does so only when the framework interface is set, the logic connection is up, codeOK passes and
 * no compile is running. BuildCheck queries the custom build state and, when it reports 1, stops
 * that timer so polling ends.
 */
using System;
using System.Drawing.Design;
using System.IO.Ports;
using System.Security.Principal;
using System.Windows.Forms;
using X3000_MotionControlUI;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        private void Timer1_Tick(object sender, EventArgs e)
        {
            // Any failed guard returns without touching the labels, so they keep their last shown
            // values.
            if (!(m_BNFrameworkIntf == null))
            {
                if (!(bool)m_BNFrameworkIntf.CallFunction("logiclab.get_Connected"))
                {
                    return;
                }
                if (codeOK())
                {
                    bool flag = (bool)m_BNFrameworkIntf.CallFunction("logiclab.get_Compiling");
                    // A tick during compilation is skipped, and the next tick tries again.
                    if (flag)
                    {
                        return;
                    }
                    // mRedPlcVar is called first, so the labels below read AxisVAR as it stands
                    // after that call.
                    mRedPlcVar();
                    // Format "e4" is exponential notation with four decimals: for example, 1234.5
                    // shows as 1.2345e+003.
                    PositionSettingValue_label.Text = AxisVAR.mCmdPos.ToString("e4");
                    ActualValueOFposition_label.Text = AxisVAR.mActPos.ToString("e4");
                    SpeedSettingValue_label.Text = AxisVAR.mCmdVel.ToString("e4");
                    ActualVelocityValue_label.Text = AxisVAR.mActVel.ToString("e4");
                    AccelerationSettingValue_label.Text = AxisVAR.mCmdAcc.ToString("e4");
                    ActualAccelerationValue_label.Text = AxisVAR.mActAcc.ToString("e4");
                    TorqueSettingValue_label.Text = AxisVAR.mCmdTor.ToString("e4");
                    ActualTorqueValue_label.Text = AxisVAR.mActTor.ToString("e4");
                    MotionState_label.Text = AxisVAR.mMotionState.ToString() ?? "";
                    HardwarePositiveLimitState_label.Text = AxisVAR.mPhLimit.ToString() ?? "";
                    HardwareNegativeLimitState_label.Text = AxisVAR.mNhLimit.ToString() ?? "";
                    OriginSwitchingState_label.Text = AxisVAR.mHomeState.ToString() ?? "";
                    SoftwarePositiveLimitState_label.Text = AxisVAR.mPsLimit.ToString() ?? "";
                    SoftwareNegativeLimitState_label.Text = AxisVAR.mNsLimit.ToString() ?? "";
                }
            }
        }

        public void BuildCheck()
        {
            m_BNFrameworkIntf.PrintMessage(m_BNFrameworkIntf.CallFunction("MOTION.GetCustomBuildState", 1));
            // Only a result of 1 for argument 0 disables timer1, which halts Timer1_Tick until the
            // timer is enabled again.
            if (m_BNFrameworkIntf.CallFunction("MOTION.GetCustomBuildState", Convert.ToInt32(0)) == 1)
            {
                timer1.Enabled = false;
                m_BNFrameworkIntf.CallFunction("MOTION.GetCustomBuildState", Convert.ToInt32(0));
            }
        }
    }
}

using X3000_MotionControlUI.util;

namespace X3000_MotionControlUI.Axisgroup.Dynamics
{
    /// <summary>
    /// Dynamics of the positioning motion: the limits of velocity, acceleration, deceleration and
    /// jerk.
    /// </summary>
    internal class Dynamic2 : KinematicsAttributePanel
    {
        public Dynamic2(LogiclabInterface logiclab, MotionCommonInterface common)
            : base(logiclab, common, GroupAxesWinform.KinematicsNodeString.Kinematics_Dynamics,
                  new[] { "MaxVel", "MaxAcc", "MaxAccDec", "MaxDec", "MaxJerk" })
        {
        }
    }
}

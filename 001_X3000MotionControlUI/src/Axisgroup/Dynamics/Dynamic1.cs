using X3000_MotionControlUI.util;

namespace X3000_MotionControlUI.Axisgroup.Dynamics
{
    /// <summary>
    /// Dynamics of the kinematic mechanism movement: the preset velocity, acceleration,
    /// deceleration and jerk.
    /// </summary>
    internal class Dynamic1 : KinematicsAttributePanel
    {
        public Dynamic1(LogiclabInterface logiclab, MotionCommonInterface common)
            : base(logiclab, common, GroupAxesWinform.KinematicsNodeString.Kinematics_Dynamics,
                  new[] { "Vel", "AccDec", "Dec", "Jerk" })
        {
        }
    }
}

using X3000_MotionControlUI.util;

namespace X3000_MotionControlUI.Axisgroup.Descartes_Gateway_3D
{
    /// <summary>
    /// Geometry of the three-axis gantry with a rotary C axis: as the plain gantry, and the C range.
    /// </summary>
    internal class Geometry_KIN_GANTRY3_C_XYZ : KinematicsAttributePanel
    {
        public Geometry_KIN_GANTRY3_C_XYZ(LogiclabInterface logiclab, MotionCommonInterface common)
            : base(logiclab, common, GroupAxesWinform.KinematicsXPathString.Kinematics_Geometry,
                  new[] { "L1", "L2", "L3", "LF", "Xmax", "Xmin", "Ymax", "Ymin", "Zmax", "Zmin", "Cmax", "Cmin" })
        {
        }
    }
}

using System.Drawing;

namespace X3000_MotionControlUI.Properties
{
    internal partial class Resources
    {
        // GroupAxesWinform: the gantry layout for each kinematics type and set of gantry axes
        internal static Bitmap KIN_GANTRY3_XYZ => Blank();
        internal static Bitmap KIN_GANTRY3_XXYZ => Blank();
        internal static Bitmap KIN_GANTRY3_XXYYZ => Blank();
        internal static Bitmap KIN_GANTRY3_XXYZZ => Blank();
        internal static Bitmap KIN_GANTRY3_C_XYZ => Blank();
        internal static Bitmap KIN_GANTRY3_C_XXYZ => Blank();
        internal static Bitmap KIN_GANTRY3_C_XXYYZ => Blank();
        internal static Bitmap KIN_GANTRY3_C_XXYZZ => Blank();

        // GroupAxesWinform: the workpiece and tool coordinate systems
        internal static Bitmap _1751880193395 => Blank();
        internal static Bitmap _1751880251238 => Blank();
    }
}

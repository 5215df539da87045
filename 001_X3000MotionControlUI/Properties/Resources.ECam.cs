using System.Drawing;

namespace X3000_MotionControlUI.Properties
{
    internal partial class Resources
    {
        // ECamWinform: add and delete point buttons
        internal static Bitmap plus2 => Blank();
        internal static Bitmap minus2 => Blank();
    }
}

/*
 * Supplies every image the controls draw as a static Bitmap property. Each property is an
 * expression body that calls Blank, so every read builds a new 16 by 16 bitmap rather than
 * returning a shared one. Properties are grouped by the form that shows them. The other files of
 * this partial class add their own groups in the same way.
 */
using System.Drawing;

namespace X3000_MotionControlUI.Properties
{
    /// <summary>
    /// The images the controls show. The artwork is not part of the source, so each property
    /// returns a new blank bitmap in its place. A control with images of its own adds them in
    /// another file of this partial class.
    /// </summary>
    internal partial class Resources
    {
        /// <summary>
        /// This is the one source of every property here and in the other parts of this partial
        /// class, so changing the size here changes all the images at once. The designer's icons
        /// use Zoom mode, so they scale whatever this returns to their 24 by 24 boxes.
        /// </summary>
        internal static Bitmap Blank()
        {
            // Nothing is cached, so each call makes a new object. A caller that disposes its
            // bitmap does not affect any other caller, and every property read allocates one more
            // bitmap.
            return new Bitmap(16, 16);
        }

        // Motion_Control_Winform: servo state, mapping check and fold icons
        internal static Bitmap Enable => Blank();
        /// <summary>
        /// Enable and Disable are a pair for the servo's enable state. The designer starts the
        /// servo enable icon with Disable.
        /// </summary>
        internal static Bitmap Disable => Blank();
        /// <summary>
        /// correct and ERROR mark a mapping entry as right or wrong. The designer places ERROR
        /// beside the control word, target position, status word and encoder entries.
        /// </summary>
        internal static Bitmap correct => Blank();
        internal static Bitmap ERROR => Blank();
        /// <summary>
        /// The designer shows fold in both icons above the output and input mapping tables. unfold
        /// is the image for the other state.
        /// </summary>
        internal static Bitmap fold => Blank();
        internal static Bitmap unfold => Blank();

        // Motion_Control_Winform: diagram of each CiA 402 homing method (6098h), Chinese and English
        internal static Bitmap Homing6098h_1_zoom => Blank();
        /// <summary>
        /// Each homing method has two properties: the plain name and one ending in _EN for the
        /// English diagram.
        /// </summary>
        internal static Bitmap Homing6098h_1_zoom_EN => Blank();
        internal static Bitmap Homing6098h_2_zoom => Blank();
        internal static Bitmap Homing6098h_2_zoom_EN => Blank();
        internal static Bitmap Homing6098h_3_zoom => Blank();
        internal static Bitmap Homing6098h_3_zoom_EN => Blank();
        internal static Bitmap Homing6098h_4_zoom => Blank();
        internal static Bitmap Homing6098h_4_zoom_EN => Blank();
        internal static Bitmap Homing6098h_5_zoom => Blank();
        internal static Bitmap Homing6098h_5_zoom_EN => Blank();
        internal static Bitmap Homing6098h_6_zoom => Blank();
        internal static Bitmap Homing6098h_6_zoom_EN => Blank();
        internal static Bitmap Homing6098h_7_zoom => Blank();
        internal static Bitmap Homing6098h_7_zoom_EN => Blank();
        internal static Bitmap Homing6098h_8_zoom => Blank();
        internal static Bitmap Homing6098h_8_zoom_EN => Blank();
        internal static Bitmap Homing6098h_9_zoom => Blank();
        internal static Bitmap Homing6098h_9_zoom_EN => Blank();
        internal static Bitmap Homing6098h_10_zoom => Blank();
        internal static Bitmap Homing6098h_10_zoom_EN => Blank();
        internal static Bitmap Homing6098h_11_zoom => Blank();
        internal static Bitmap Homing6098h_11_zoom_EN => Blank();
        internal static Bitmap Homing6098h_12_zoom => Blank();
        internal static Bitmap Homing6098h_12_zoom_EN => Blank();
        internal static Bitmap Homing6098h_13_zoom => Blank();
        internal static Bitmap Homing6098h_13_zoom_EN => Blank();
        internal static Bitmap Homing6098h_14_zoom => Blank();
        internal static Bitmap Homing6098h_14_zoom_EN => Blank();
        /// <summary>
        /// The numbers jump here from 14 to 17, and later from 30 to 33. Only methods 1 to 14, 17
        /// to 30 and 33 to 35 have diagrams.
        /// </summary>
        internal static Bitmap Homing6098h_17_zoom => Blank();
        internal static Bitmap Homing6098h_17_zoom_EN => Blank();
        internal static Bitmap Homing6098h_18_zoom => Blank();
        internal static Bitmap Homing6098h_18_zoom_EN => Blank();
        internal static Bitmap Homing6098h_19_zoom => Blank();
        internal static Bitmap Homing6098h_19_zoom_EN => Blank();
        internal static Bitmap Homing6098h_20_zoom => Blank();
        internal static Bitmap Homing6098h_20_zoom_EN => Blank();
        internal static Bitmap Homing6098h_21_zoom => Blank();
        internal static Bitmap Homing6098h_21_zoom_EN => Blank();
        internal static Bitmap Homing6098h_22_zoom => Blank();
        internal static Bitmap Homing6098h_22_zoom_EN => Blank();
        internal static Bitmap Homing6098h_23_zoom => Blank();
        internal static Bitmap Homing6098h_23_zoom_EN => Blank();
        internal static Bitmap Homing6098h_24_zoom => Blank();
        internal static Bitmap Homing6098h_24_zoom_EN => Blank();
        internal static Bitmap Homing6098h_25_zoom => Blank();
        internal static Bitmap Homing6098h_25_zoom_EN => Blank();
        internal static Bitmap Homing6098h_26_zoom => Blank();
        internal static Bitmap Homing6098h_26_zoom_EN => Blank();
        internal static Bitmap Homing6098h_27_zoom => Blank();
        internal static Bitmap Homing6098h_27_zoom_EN => Blank();
        internal static Bitmap Homing6098h_28_zoom => Blank();
        internal static Bitmap Homing6098h_28_zoom_EN => Blank();
        internal static Bitmap Homing6098h_29_zoom => Blank();
        internal static Bitmap Homing6098h_29_zoom_EN => Blank();
        internal static Bitmap Homing6098h_30_zoom => Blank();
        internal static Bitmap Homing6098h_30_zoom_EN => Blank();
        internal static Bitmap Homing6098h_33_zoom => Blank();
        internal static Bitmap Homing6098h_33_zoom_EN => Blank();
        internal static Bitmap Homing6098h_34_zoom => Blank();
        internal static Bitmap Homing6098h_34_zoom_EN => Blank();
        internal static Bitmap Homing6098h_35_zoom => Blank();
        /// <summary>
        /// Method 35 is the highest number with a diagram.
        /// </summary>
        internal static Bitmap Homing6098h_35_zoom_EN => Blank();
    }
}

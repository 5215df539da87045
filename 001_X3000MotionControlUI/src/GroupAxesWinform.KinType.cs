/*
 * Adds the private KinType enumeration to the partial GroupAxesWinform user control.
 */
using System.Windows.Forms;
using UserControl = System.Windows.Forms.UserControl;

namespace X3000_MotionControlUI
{
    public partial class GroupAxesWinform : UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// The members take default values from 0 in declaration order, so KIN_NONE is 0 and
        /// KIN_TYPE_MAX is 18, one past KIN_CUSTOMER4.
        /// </summary>
        private enum KinType
        {
            KIN_NONE,
            KIN_GANTRY2,
            KIN_GANTRY2_C,
            KIN_GANTRY3,
            KIN_GANTRY3_C,
            KIN_HGANTRY2,
            KIN_HGANTRY2_C,
            KIN_HGANTRY3,
            KIN_HGANTRY3_C,
            KIN_POLAR2,
            KIN_POLAR2_C,
            KIN_POLAR3,
            KIN_POLAR3_C,
            KIN_SCARA2_C,
            KIN_SCARA3_C,
            KIN_PALLETIZER,
            KIN_CUSTOMER3,
            KIN_CUSTOMER4,
            KIN_TYPE_MAX
        }
    }
}

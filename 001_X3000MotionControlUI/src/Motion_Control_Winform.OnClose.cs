/*
 * Closing raises the shared closeWinform flag, stops timer2, then disposes the whole control and
 * returns true.
 */
using System.Windows.Forms;
namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        public bool OnClose(string winName)
        {
            closeWinform = true; // 用來終止所有while迴圈
            if (4 == MotionHome_tabControl.SelectedIndex)
            {
            }

            timer2.Dispose();
            timer2.Enabled = false;
            // Keeps clearing Enabled until it reads false, so the timer is off before the control
            // is disposed.
            while (timer2.Enabled)
            {
                timer2.Enabled = false;
            }
            Dispose(true);

            return true;
        }
    }
}

/*
 * Stops the mouse wheel from changing this combo box in two layers. WndProc swallows message 522
 * (WM_MOUSEWHEEL) before base handling, and the wheel override records the current text and sets
 * isWheel so that OnTextChanged puts that text back.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    class comBoBoxEx: ComboBox
    {

        public bool isWheel = false;
        public string strComB = null;

        public int Value
        {
            get;
            internal set;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg != 522) //WM_MOUSEWHEEL
            {
                base.WndProc(ref m);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            strComB = this.Text;
            isWheel = true;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A click clears the flag, so text changes the user makes afterwards are kept.
            isWheel = false; // 重置滚动状态
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (isWheel)
            {
                this.Text = strComB;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // comBoBoxEx
            // 
            this.ResumeLayout(false);

        }
    }
}

/*
 * Clips a WinForms button to an ellipse by rebuilding its window region from the current width and
 * height, once in the constructor and again on every size change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace X3000_MotionControlUI
{
    // 自定义圆形按钮
    public class CircleButton : Button
    {
        private GraphicsPath _path;
        private Region _region;

        public CircleButton()
        {
            // 启用自定义绘制
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateShape();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateShape();
        }

        private void UpdateShape()
        {
            _path = new GraphicsPath();
            // The ellipse fills the whole client rectangle, so a square button is a circle and a
            // 100 by 50 button is an oval.
            _path.AddEllipse(new Rectangle(0, 0, this.Width, this.Height));
            _region = new Region(_path);
            this.Region = _region;
        }
    }
}

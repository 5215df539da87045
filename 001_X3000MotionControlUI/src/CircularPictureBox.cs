/*
 * Clips a picture box to the ellipse that fits inside its bounds. The clip region is rebuilt
 * whenever the size changes, so the shape follows resizing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace X3000_MotionControlUI
{
    // 圆形图片框
    public class CircularPictureBox : PictureBox
    {
        private GraphicsPath _path;
        private Region _region;

        public CircularPictureBox()
        {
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
            // The 24 by 24 icons made in the designer become circles of diameter 24.
            _path.AddEllipse(new Rectangle(0, 0, this.Width, this.Height));
            _region = new Region(_path);
            this.Region = _region;
        }
    }
}

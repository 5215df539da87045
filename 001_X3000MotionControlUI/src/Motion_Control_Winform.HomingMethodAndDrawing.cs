/*
 * Handles events of the motion-control user control: picking a homing method, switching the
 * control-mode view, filtering keys typed into numeric text boxes, and owner-drawing the tab
 * headers and combo-box items. The homing combo box's selection is cut down to a mode number,
 * passed to BN_DataSet under two paths, and used to pick a diagram in the `language` in effect.
 * The control-mode combo box swaps which view is hosted in panel26 and moves panel27 to sit beside
 * it. MouseMove and MouseLeave keep hoveredTabIndex current and invalidate the tab control, which
 * repaints through MotionHome_tabControl_DrawItem. That handler reads hoveredTabIndex to choose
 * the hover colours.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using X3000_MotionControlUI.Properties;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Turns the selected homing entry into a mode number, stores it, and shows the matching
        /// diagram. Example: if the stripped item ends in "17", the text "17" is passed to
        /// BN_DataSet under both paths. Case 17 then loads the 17 diagram, or its _EN variant
        /// outside zh-CN.
        /// </summary>
        private void OriginReturnsList_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Motion_Control_Winform));
            string text = "";
            // Items carry a fixed-length prefix before the mode number: four characters in zh-CN
            // and fourteen otherwise. Whatever follows the prefix is taken as the number. An item
            // shorter than its prefix makes Substring throw.
            if (language == "zh-CN")
            {
                text = OriginReturnsList_comBoBoxEx.Text.Substring(4);
            }
            else
            {
                text = OriginReturnsList_comBoBoxEx.Text.Substring(14);
            }
            // More than two characters left means the entry is not a plain mode number, so nothing
            // is stored and the picture is left as it is.
            if (text.Length > 2)
            {
                return;
            }
            // Both paths get the same text, and they are written before the switch. A
            // two-character number that has no case below is therefore still stored, only without
            // a new picture.
            BN_DataSet(m_datapath+OriginReturnsList_Path, 0, text);
            BN_DataSet(m_datapath+HomingMode_Path, 0, text);
            // Mode numbers with no case here, such as 15, 16, 31 or 32, leave the previous image
            // in the picture box.
            switch (Convert.ToInt16(text))
            {
                case 1:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_1_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_1_zoom_EN;
                    }
                    break;
                case 2:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_2_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_2_zoom_EN;
                    }
                    break;
                case 3:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_3_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_3_zoom_EN;
                    }
                    break;
                case 4:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_4_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_4_zoom_EN;
                    }
                    break;
                case 5:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_5_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_5_zoom_EN;
                    }
                    break;
                case 6:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_6_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_6_zoom_EN;
                    }
                    break;
                case 7:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_7_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_7_zoom_EN;
                    }
                    break;
                case 8:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_8_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_8_zoom_EN;
                    }
                    break;
                case 9:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_9_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_9_zoom_EN;
                    }
                    break;
                case 10:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_10_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_10_zoom_EN;
                    }
                    break;
                case 11:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_11_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_11_zoom_EN;
                    }
                    break;
                case 12:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_12_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_12_zoom_EN;
                    }
                    break;
                case 13:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_13_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_13_zoom_EN;
                    }
                    break;
                case 14:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_14_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_14_zoom_EN;
                    }
                    break;
                case 17:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_17_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_17_zoom_EN;
                    }
                    break;
                case 18:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_18_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_18_zoom_EN;
                    }
                    break;
                case 19:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_19_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_19_zoom_EN;
                    }
                    break;
                case 20:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_20_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_20_zoom_EN;
                    }
                    break;
                case 21:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_21_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_21_zoom_EN;
                    }
                    break;
                case 22:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_22_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_22_zoom_EN;
                    }
                    break;
                case 23:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_23_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_23_zoom_EN;
                    }
                    break;
                case 24:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_24_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_24_zoom_EN;
                    }
                    break;
                case 25:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_25_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_25_zoom_EN;
                    }
                    break;
                case 26:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_26_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_26_zoom_EN;
                    }
                    break;
                case 27:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_27_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_27_zoom_EN;
                    }
                    break;
                case 28:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_28_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_28_zoom_EN;
                    }
                    break;
                case 29:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_29_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_29_zoom_EN;
                    }
                    break;
                case 30:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_30_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_30_zoom_EN;
                    }
                    break;
                case 33:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_33_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_33_zoom_EN;
                    }
                    break;
                case 34:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_34_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_34_zoom_EN;
                    }
                    break;
                case 35:
                    if (language == "zh-CN")
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_35_zoom;
                    }
                    else
                    {
                        Homing_pictureBox.Image = Resources.Homing6098h_35_zoom_EN;
                    }
                    break;
            }
            // Runs after every stored selection, whether or not the image changed, so the note
            // label stays directly under the picture box at its current height.
            HomingPS_label.Location = new Point(Homing_pictureBox.Location.X, Homing_pictureBox.Location.Y + Homing_pictureBox.Height);
        }

        /// <summary>
        /// Each case clears panel26 before adding a view, so panel26 holds only one view at a time.
        /// panel27 is then moved to panel26's X plus the new view's width, at the same Y, so it
        /// sits just to the right of whichever view is shown. Indices 0 and 1 share the same view.
        /// Indices outside 0–5 change nothing.
        /// </summary>
        private void ControlMode_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (ControlMode_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    panel26.Controls.Clear();
                    panel26.Controls.Add(AbsoluteRelativeModeShow);
                    panel27.Location = new Point(panel26.Location.X + AbsoluteRelativeModeShow.Width, panel26.Location.Y);
                    break;
                case 1:
                    panel26.Controls.Clear();
                    panel26.Controls.Add(AbsoluteRelativeModeShow);
                    panel27.Location = new Point(panel26.Location.X + AbsoluteRelativeModeShow.Width, panel26.Location.Y);
                    break;
                case 2:
                    panel26.Controls.Clear();
                    panel26.Controls.Add(ContinuousMotionShow);
                    panel27.Location = new Point(panel26.Location.X + ContinuousMotionShow.Width, panel26.Location.Y);
                    break;
                case 3:
                    panel26.Controls.Clear();
                    panel26.Controls.Add(ReciprocatingMotionShow);
                    panel27.Location = new Point(panel26.Location.X + ReciprocatingMotionShow.Width, panel26.Location.Y);
                    break;
                // Index 4 only shows a message and goes back to index 0. Setting SelectedIndex
                // raises this event again, and that second pass lays out the index-0 view.
                case 4:
                    MessageBox.Show("暂不支持，敬请期待！");
                    ControlMode_comBoBoxEx.SelectedIndex = 0;
                    break;
                case 5:
                    panel26.Controls.Clear();
                    panel26.Controls.Add(HomingDebugShow);
                    panel27.Location = new Point(panel26.Location.X + HomingDebugShow.Width, panel26.Location.Y);
                    break;
            }
        }

        /// <summary>
        /// Filters one keystroke for a TextBox sender by setting e.Handled; true discards the key.
        /// typeNumber 0 allows an unsigned decimal, 1 a signed decimal, and 2 an unsigned integer.
        /// Any other typeNumber leaves Handled untouched, so the key goes through. Types 0 and 1
        /// cast sender to TextBox, so they need a TextBox sender.
        /// </summary>
        public void NumInputLimit(object sender, KeyPressEventArgs e, uint typeNumber, object m_BNFrame)
        {
            switch (typeNumber)
            {
                case 0u:
                    // A dot is refused if the text already has one, or if the box is empty, so a
                    // leading dot cannot be typed.
                    if (e.KeyChar == '.' && (((TextBox)sender).Text.IndexOf(".") != -1 || ((TextBox)sender).Text.Length == 0))
                    {
                        e.Handled = true;
                    }
                    else if (e.KeyChar >= '0' && e.KeyChar <= '9' && ((TextBox)sender).Text.IndexOf(".") != -1 && ((TextBox)sender).Text.Length - ((TextBox)sender).Text.IndexOf(".") > 6)
                    {
                        e.Handled = true;
                    }
                    else if (e.KeyChar == '\b' || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.')
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                    break;
                case 1u:
                    if (e.KeyChar == '.' && (((TextBox)sender).Text.IndexOf(".") != -1 || ((TextBox)sender).Text.Length == 0))
                    {
                        e.Handled = true;
                    }
                    else if (e.KeyChar == '.' && ((TextBox)sender).SelectionStart == 1 && ((TextBox)sender).Text.IndexOf("-") != -1)
                    {
                        e.Handled = true;
                    }
                    else if (e.KeyChar == '-' && ((TextBox)sender).Text.IndexOf("-") == -1 && ((TextBox)sender).SelectionStart == 0)
                    {
                        e.Handled = false;
                    }
                    else if (e.KeyChar == '\b' && ((TextBox)sender).Text.Length == 1)
                    {
                        ((TextBox)sender).Text = "0";
                    }
                    else if (e.KeyChar >= '0' && e.KeyChar <= '9' && ((TextBox)sender).Text.IndexOf(".") != -1 && ((TextBox)sender).Text.Length - ((TextBox)sender).Text.IndexOf(".") > 6)
                    {
                        e.Handled = true;
                    }
                    else if (e.KeyChar == '\b' || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.')
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                    break;
                case 2u:
                    // Type 2 has no dot or sign, so only backspace and the digits 0–9 are
                    // accepted.
                    if (e.KeyChar == '\b' || (e.KeyChar >= '0' && e.KeyChar <= '9'))
                    {
                        e.Handled = false;
                    }
                    else
                    {
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets Panel1's background to a fixed ARGB colour every time the panel paints.
        /// </summary>
        private void SplitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
            splitContainer1.Panel1.BackColor = Color.FromArgb(-14526858);
        }

        /// <summary>
        /// Owner-draws one tab header. The selected tab is checked first, so it keeps its white
        /// look even while hovered. The hovered tab, from hoveredTabIndex, gets its own fill. Every
        /// other tab gets a third fill. In all cases the text is drawn 9 pixels below the tab's top
        /// edge.
        /// </summary>
        private void MotionHome_tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            Font font;
            Brush brush;
            Brush brush2;
            TabPage tabPage = MotionHome_tabControl.TabPages[e.Index];
            Rectangle tabRect = MotionHome_tabControl.GetTabRect(e.Index);
            if (MotionHome_tabControl.SelectedIndex == e.Index)
            {
                font = new Font("微软雅黑", 10f, FontStyle.Bold);
                brush = new SolidBrush(Color.White);
                brush2 = Brushes.Black;
                e.Graphics.FillRectangle(brush, tabRect);
                e.Graphics.DrawString(tabPage.Text, font, brush2, tabRect.X, tabRect.Y + 9);
            }
            else if (hoveredTabIndex == e.Index)
            {
                font = new Font("微软雅黑", 10f, FontStyle.Regular);
                brush = new SolidBrush(Color.FromArgb(-2035970));
                brush2 = new SolidBrush(Color.White);
                e.Graphics.FillRectangle(brush, tabRect);
                e.Graphics.DrawString(tabPage.Text, font, brush2, tabRect.X, tabRect.Y + 9);
            }
            else
            {
                font = new Font("微软雅黑", 10f, FontStyle.Regular);
                brush = new SolidBrush(Color.FromArgb(-16225120));
                brush2 = new SolidBrush(Color.White);
                // Only unselected, unhovered tabs are drawn 3 pixels narrower. The unpainted strip
                // on the right shows as a gap between neighbouring tabs.
                Rectangle rect = tabRect;
                rect.Width -= 3;
                e.Graphics.FillRectangle(brush, rect);
                e.Graphics.DrawString(tabPage.Text, font, brush2, rect.X, rect.Y + 9);
            }
        }

        /// <summary>
        /// Clearing hoveredTabIndex and repainting removes the hover colour once the pointer leaves
        /// the tab control.
        /// </summary>
        private void MotionHome_tabControl_MouseLeave(object sender, EventArgs e)
        {
            hoveredTabIndex = -1;
            MotionHome_tabControl.Invalidate();
        }

        /// <summary>
        /// Finds the first tab rectangle that contains the pointer, or -1 if none does. The control
        /// is invalidated only when that index changes, not on every mouse move.
        /// </summary>
        private void MotionHome_tabControl_MouseMove(object sender, MouseEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            int num = hoveredTabIndex;
            hoveredTabIndex = -1;
            for (int i = 0; i < tabControl.TabCount; i++)
            {
                if (tabControl.GetTabRect(i).Contains(e.Location))
                {
                    hoveredTabIndex = i;
                    break;
                }
            }
            if (num != hoveredTabIndex)
            {
                tabControl.Invalidate();
            }
        }

        /// <summary>
        /// Returns a tab's rectangle, mirrored across the control's client area when right-to-left
        /// layout is in effect. That needs both RightToLeftLayout and RightToLeft.Yes.
        /// </summary>
        public static Rectangle GetTabRect(TabControl tabCtl, int idx)
        {
            Rectangle rectangle = tabCtl.GetTabRect(idx);
            if (tabCtl.RightToLeftLayout && tabCtl.RightToLeft == RightToLeft.Yes)
            {
                rectangle = GetRTLCoordinates(tabCtl.ClientRectangle, rectangle);
            }
            return rectangle;
        }

        /// <summary>
        /// Mirrors the X position and keeps Y, width and height. Example: container Right = 400,
        /// rectangle X = 10, Width = 80 gives a new X of 400 - 80 - 10 = 310. The rectangle then
        /// sits as far from the right edge as it sat from the left.
        /// </summary>
        public static Rectangle GetRTLCoordinates(Rectangle container, Rectangle drawRectangle)
        {
            return new Rectangle(container.Right - drawRectangle.Width - drawRectangle.X, drawRectangle.Y, drawRectangle.Width, drawRectangle.Height);
        }

        /// <summary>
        /// Draws one item of a comBoBoxEx with a black border. The background is drawn first so the
        /// selection highlight is under the text. Index -1, which means there is no item to draw,
        /// returns after painting only the background.
        /// </summary>
        public void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index == -1)
            {
                return;
            }
            // Casting sender to comBoBoxEx means this handler only works when attached to that
            // type.
            string s = ((comBoBoxEx)sender).Items[e.Index].ToString();
            Font font;
            Brush brush = Brushes.Black;
            font = new Font("宋体", 10f);
            e.Graphics.DrawString(s, font, brush, e.Bounds.X, e.Bounds.Y + 3);
            // The DPI is read from a Graphics created for this user control, not for the combo
            // box. The using block releases that Graphics once the DPI check is done.
            using (Graphics graphics = CreateGraphics())
            {
                float dpiX = graphics.DpiX;
                float dpiY = graphics.DpiY;
                Rectangle rectangle = e.Bounds;
                // If either axis is at 96 DPI or lower, the border rectangle grows by one pixel
                // and moves one pixel up and left. Example: bounds (0, 20, 100, 18) become (-1,
                // 19, 101, 19).
                if (dpiX <= 96f || dpiY <= 96f)
                {
                    rectangle.Width += 1;
                    rectangle.Height += 1;
                    rectangle.X -= 1;
                    rectangle.Y -= 1;
                }
                using (Pen pen = new Pen(Color.Black))
                {
                    e.Graphics.DrawRectangle(pen, rectangle);
                }
            }
        }

        /// <summary>
        /// Uses type 2 filtering, so this box accepts only digits and backspace.
        /// </summary>
        private void MotorPulsePerCyc_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumInputLimit(sender, e, 2u, m_BNFrameworkIntf);
        }

        /// <summary>
        /// Uses type 0 filtering: an unsigned decimal with at most six fractional digits.
        /// </summary>
        private void WorkbenchMoveCyc_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumInputLimit(sender, e, 0u, m_BNFrameworkIntf);
        }

        /// <summary>
        /// Calls Focus on the tab page itself when it is clicked.
        /// </summary>
        private void UnitConversionSet_tabPage_Click(object sender, EventArgs e)
        {
            UnitConversionSet_tabPage.Focus();
        }
    }
}

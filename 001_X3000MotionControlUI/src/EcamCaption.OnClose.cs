/*
 * Closes this modal caption control and handles its UI events. Closing disposes the control and,
 * if the framework reports changes, fully reloads the current window. The OK button closes the
 * parent window, and other handlers draw combo box items and filter text box input.
 */
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class EcamCaption : UserControl, IEcamCaption
    {
        /// <summary>
        /// 关闭模态界面
        /// </summary>
        /// <param name="winName">模态界面名称</param>
        /// <returns></returns>
        public bool OnClose(string winName)
        {
            this.Dispose();
            // A full reload is requested only when the framework reports changes. Otherwise,
            // closing leaves the current window as it is.
            if (m_BNFrameworkIntf.ModifiedFlag)
            {
                var generalTypes = this.m_BNFrameworkIntf.CallFunction("common.GetGeneralTypes");
                this.m_BNFrameworkIntf.RefreshWindow(
                    this.m_BNFrameworkIntf.GetCurrentWindowName(),
                    generalTypes["enuRefreshWinType"]["refFullReload"]
                    );
            }

            return true;
        }

        //窗口关闭按键事件响应函数
        private void OK_button_MouseClick(object sender, MouseEventArgs e)
        {
            IntPtr hWnd2 = GetParent(this.Handle);
            // 0x10 is WM_CLOSE, so this asks the parent window to close.
            SendMessage(hWnd2, 0x10, IntPtr.Zero, IntPtr.Zero);
        }

        //下拉框列表文字加粗处理
        void Element_comBoBoxEx_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // An index of -1 means there is no item to draw, so only the background is painted.
            if (e.Index == -1)
            {
                return;
            }
            string text = ((comBoBoxEx)sender).Items[e.Index].ToString();
            Brush brush = Brushes.Black;

            Font MyFont = new Font("宋体", 10);
            // The text is drawn 3 pixels below the top edge of the item.
            e.Graphics.DrawString(text, MyFont, brush, e.Bounds.X, e.Bounds.Y + 3);
        }

        //从站起始位置和从站偏移地址只能输入数字
        private void MasterStart_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filtering is handed to NumInputLimit, which receives the key event and the framework
            // interface.
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);
        }
    }
}

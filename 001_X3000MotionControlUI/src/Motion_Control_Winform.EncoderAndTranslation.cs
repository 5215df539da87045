/*
 * Event handlers for the encoder page of the motion-control user control. Each encoder combo box
 * writes its text through BN_DataSet to a path under m_datapath, then sets the icon beside it to
 * correct or error. Other handlers set a hover tooltip from the EtherCAT master state, draw that
 * tooltip, and move focus off a text box when Enter is pressed. A flag stops the current-count
 * combo from writing while its drop-down lists variables. Tanslate_Control passes control texts
 * through the framework's MOTION.Translate_Csharp function.
 */
using System;
using X3000_MotionControlUI.Properties;
using System.Timers;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Runtime.CompilerServices;
using ECATCfg;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        #region 轴类型——编码器页面   Encoder_Path

        /// <summary>
        /// The value is saved before the check, so an entry that gets the error icon is still
        /// written.
        /// </summary>
        private void EncoderEnable_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + EncoderEnable_Path, 0, EncoderEnable_comBoBoxEx.Text);
            // && binds tighter than ||, so this reads (selection not 0 and text not empty) or axis
            // type index 3. For example, index 0 with axis type index 3 still shows the correct
            // icon.
            if (EncoderEnable_comBoBoxEx.SelectedIndex != 0 && EncoderEnable_comBoBoxEx.Text != "" || AxisType_comBoBoxEx.SelectedIndex == 3)
            {
                pictureBox4.Image = Resources.correct;
            }
            else
            {
                pictureBox4.Image = Resources.ERROR;
            }
        }

        private void EncoderDirection_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + EncoderDirection_Path, 0, EncoderDirection_comBoBoxEx.Text);
            // Same rule as the encoder-enable handler: the value is written first, and axis type
            // index 3 forces the correct icon.
            if (EncoderDirection_comBoBoxEx.SelectedIndex != 0 && EncoderDirection_comBoBoxEx.Text != "" || AxisType_comBoBoxEx.SelectedIndex == 3)
            {
                pictureBox5.Image = Resources.correct;
            }
            else
            {
                pictureBox5.Image = Resources.ERROR;
            }
        }

        private void EncoderPresetValue_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + EncoderPresetValue_Path, 0, EncoderPresetValue_comBoBoxEx.Text);
            // Same write-then-check rule as the two handlers above, shown on pictureBox6.
            if (EncoderPresetValue_comBoBoxEx.SelectedIndex != 0 && EncoderPresetValue_comBoBoxEx.Text != "" || AxisType_comBoBoxEx.SelectedIndex == 3)
            {
                pictureBox6.Image = Resources.correct;
            }
            else
            {
                pictureBox6.Image = Resources.ERROR;
            }
        }

        private void EncoderCurrentCountValue_comBoBoxEx2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag is true only while EncoderCurrentCountValue_comBoBoxEx2_DropDown runs, so
            // selection changes raised during that handler skip the write.
            if (!VirtualEncoderCurrentCountValue_comBoBoxEx2_DropDown)
            {
                BN_DataSet(m_datapath + EncoderCurrentCountValue_Path, 0, EncoderCurrentCountValue_comBoBoxEx2.Text);
            }
            // Unlike the three handlers above, axis type index 3 does not force the correct icon
            // here.
            if (EncoderCurrentCountValue_comBoBoxEx2.SelectedIndex != 0 && EncoderCurrentCountValue_comBoBoxEx2.Text != "")
            {
                pictureBox7.Image = Resources.correct;
            }
            else
            {
                pictureBox7.Image = Resources.ERROR;
            }
        }

        #endregion

        #region 编码器脉冲打开（IMC使用）
        private void Label83_Click(object sender, EventArgs e)
        {

        }

        private void Label4_Click(object sender, EventArgs e)
        {
            
        }
        #endregion

        private void OutputDevice_comBoBoxEx_MouseHover(object sender, EventArgs e)
        {
            // The tooltip is set only when a master exists and is not enabled. With no master,
            // hovering does nothing.
            ECATMaster master = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            if (master != null)
            {
                if (!master.Enabled)
                {
                    toolTip2.SetToolTip(OutputDevice_comBoBoxEx, "需要先使能主站！");

                }
            }
        }

#pragma warning disable IDE1006 // 命名样式
        private void ToolTip2_Draw(object sender, DrawToolTipEventArgs e)
#pragma warning restore IDE1006 // 命名样式
        {

            Pen pen = new Pen(Color.Orange, 3); //创建新的画笔，设置颜色和大小
            // The border is drawn at a fixed spot in the tooltip's surface, not at e.Bounds.
            Rectangle rect = new Rectangle(100, 100, 200, 20);  //指定边框的大小和尺寸
            e.Graphics.DrawRectangle(pen, rect);   //使用上面创建的画笔对象和边框对象绘制边框
            // The text uses an italic font six points smaller than the tooltip font and is drawn
            // at (2, 2).
            Font font = new Font("宋体", e.Font.Size - 6, FontStyle.Italic);
            Brush fontColor = new SolidBrush(Color.Black);
            e.Graphics.DrawString(e.ToolTipText, font, fontColor, new PointF(2, 2));

        }

#pragma warning disable IDE1006 // 命名样式
        private void ToolTip2_Popup(object sender, PopupEventArgs e)
#pragma warning restore IDE1006 // 命名样式
        {

        }
        #region 窗体组件切换语言
        private string TranslateCH(string str)
        {
            // Every call goes through the shared framework interface, so translation depends on
            // the MOTION module being reachable from it.
            str = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", str);
            return str;
        }
        private string TranslateCH_BNFrame(string str, object Fram)
        {
            // The frame is reached through dynamic dispatch, so a missing CallFunction member only
            // fails at run time.
            str = ((dynamic)Fram).CallFunction("MOTION.Translate_Csharp", str);
            return str;
        }

        /// <summary>
        /// Walks child controls depth first and replaces each listed type's text with its
        /// translation. Items of a comBoBoxEx are replaced by plain translated strings.
        /// </summary>
        private void Tanslate_Control(Control control)
        {

            foreach (Control con in control.Controls)
            {
                if (con is Label)
                {
                    Label lb = (Label)con;
                    // Labels whose text is exactly "Unit" are left unchanged.
                    if(lb.Text == "Unit")
                    {
                        continue;
                    }
                    lb.Text = TranslateCH(lb.Text);
                }
                if (con is comBoBoxEx)
                {
                    comBoBoxEx coboxex = (comBoBoxEx)con;

                    for (int i = 0; i < coboxex.Items.Count; i++)
                    {
                        string str = coboxex.GetItemText(coboxex.Items[i]);
                        str = TranslateCH(str);

                        // Assigning the item rebuilds the entry as a string, so any object stored
                        // in the item is lost.
                        coboxex.Items[i] = str;

                    }
                }
                if (con is TabControl)
                {
                    TabControl tb = (TabControl)con;

                    for (int i = 0; i < tb.TabPages.Count; i++)
                    {
                        // TabPage is not one of the handled types, so page titles are only
                        // translated here. Their child controls are reached by the recursion
                        // below.
                        tb.TabPages[i].Text = TranslateCH(tb.TabPages[i].Text);

                    }
                }
                if (con is RadioButton)
                {
                    RadioButton rbtn = (RadioButton)con;
                    con.Text = TranslateCH(con.Text);
                }
                if (con is CheckBox)
                {
                    CheckBox cbx = (CheckBox)con;
                    con.Text = TranslateCH(con.Text);
                }
                if (con is GroupBox)
                {
                    GroupBox gp = (GroupBox)con;
                    con.Text = TranslateCH(con.Text);
                }
                if (con is Button)
                {
                    Button btn = (Button)con;
                    con.Text = TranslateCH(con.Text);
                }
                // Recursion covers containers of any type, so controls nested in panels or tab
                // pages are also translated.
                if (con.Controls.Count > 0)
                {
                    Tanslate_Control(con);
                }
            }


        }
        #endregion
        #region 输入框中回车后回车处退出
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The sender is cast to TextBox, so this handler must only be attached to TextBox
            // controls.
            if (Keys.Return == e.KeyCode) //是否按下了回车键
            {
                TextBox textbox = (TextBox)sender;
                // Moving focus to the parent makes the text box lose focus, which runs its leave
                // and validation handlers the same way a mouse click elsewhere would.
                textbox.Parent.Focus();
            }
        }
        #endregion
        /// <summary>
        /// //虚轴DropDown事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EncoderCurrentCountValue_comBoBoxEx2_DropDown(object sender, EventArgs e)
        {
            // Raised so that EncoderCurrentCountValue_comBoBoxEx2_SelectedIndexChanged does not
            // write while ShowVariables fills the list.
            VirtualEncoderCurrentCountValue_comBoBoxEx2_DropDown = true;
            if (AxisType_comBoBoxEx.SelectedIndex == 3)
            {
                ShowVariables();
            }
            // Cleared before returning, so later user selections are written again.
            VirtualEncoderCurrentCountValue_comBoBoxEx2_DropDown = false;
        }
        /// <summary>
        /// 获取错误代码
        /// </summary>
        /// <param name="errorCode">错误代码值</param>
        /// <returns></returns>
        public string GetErrorCodeDescription(int errorCode)
        {
            // Only exact member values match. For example, a value that combines two members
            // returns "NOT DEFINE", not a combined name.
            if (Enum.IsDefined(typeof(AxisErrorCode), errorCode))
            {
                return ((AxisErrorCode)errorCode).ToString();
            }
            else
            {
               return "NOT DEFINE";
            }
        }

        protected override void Dispose(bool disposing) //释放资源
        {
            // The designer components are released only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                base.Dispose(disposing);
            }
            catch
            {
            }
        }
    }
}

/*
 * Handlers for a user control's ECAM form: each setting change is written with
 * m_BNFrameworkIntf.DataSet to a path built from m_datapath plus an "ECAM_From/@..." attribute.
 * Several handlers then enable OK_button once a value has been written. Text-box key filtering and
 * leave-time validation go to Motion_Control_Winform helpers. Tanslate_Control walks the control
 * tree and replaces visible text with strings returned by a framework call. Dispose releases the
 * designer component container.
 */
using System;
using System.Windows.Forms;
//
using X3000_MotionControlUI;
using System.Timers;


namespace X3000_MotionControlUI
{
    public partial class EcamCaption : UserControl, IEcamCaption
    {
        #region component設定

        private void SlaveCycle_textBox5_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A new helper is created on every keypress and kept in NumberDel; whether the key is
            // let through is decided inside NumInputLimit, which receives the event args.
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);

        }

        #endregion

        // 位置數據類型選擇點選後,傳出此Compile的設定值到DataBase
        private void Position_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            //myTag 27 "ECAM_From/@Position"
            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@Position", 0, Convert.ToString(Position_checkBox.Checked));
            // OK is enabled only after the value has been written, so confirming always follows a
            // stored change.
            OK_button.Enabled = true;
        }

        // 速度數據類型選擇點選後,傳出此Compile的設定值到DataBase
        private void Velocity_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            //myTag 28 "ECAM_From/@Velocity"
            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@Velocity", 0, Convert.ToString(Velocity_checkBox.Checked));



        }

        // 加速度數據類型選擇點選後,傳出此Compile的設定值到DataBase
        private void Acc_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            //myTag 29 "ECAM_From/@Acc";                        
            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@Acc", 0, Convert.ToString(Acc_checkBox.Checked));
            OK_button.Enabled = true;
        }

        /// <summary>
        /// Jerk data type selected; writes the setting to the data store.
        /// </summary>
        private void Jerk_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            //myTag 30 "ECAM_From/@Jerk";
            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@Jerk", 0, Convert.ToString(Jerk_checkBox.Checked));
            OK_button.Enabled = true;
        }

        // 三個選一個Compile類別的執行函式
        private void CompileType_radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            //myTag 31 "ECAM_From/@CompileType"
            if (CompileType_radioButton1.Checked == true)
            {
                // The three checks are independent, so whichever button is checked when the event
                // fires decides the stored string; if none is checked, nothing is written.
                m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@CompileType", 0, "polynomial");
            }
            if (CompileType_radioButton2.Checked == true)
            {
                m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@CompileType", 0, "array1");
            }
            if (CompileType_radioButton3.Checked == true)
            {
                m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@CompileType", 0, "array2");
            }

        }

        // 取消ASECA UI,關閉上層視窗
        private void Cancel_button_MouseClick(object sender, MouseEventArgs e)
        {
            // The message goes to the parent window's handle, not to this control's, so the
            // hosting window is the one that receives it.
            IntPtr windowHandle = GetParent(this.Handle);
            SendMessage(windowHandle, 0x10, IntPtr.Zero, IntPtr.Zero);

        }

        // 滑鼠移到物件時吋,讓滑鼠指標選取此物件(不一定需要設定才會動作)
        public void MouseGetFocus(object sender, EventArgs e)
        {
            // Each "as" cast yields null for any other type, so only the matching branch runs; a
            // sender of none of these types is ignored.
            TabPage tabPage = sender as TabPage;
            if (tabPage != null)
            {
                tabPage.Focus();
            }
            Panel panel = sender as Panel;
            if (panel != null)
            {
                panel.Focus();
            }
            PictureBox pictureBox = sender as PictureBox;
            if (pictureBox != null)
            {
                pictureBox.Focus();
            }
            Label label = sender as Label;
            if (label != null)
            {
                label.Focus();
            }
            GroupBox groupBox = sender as GroupBox;
            if (groupBox != null)
            {
                groupBox.Focus();
            }
            TableLayoutPanel tableLayoutPanel = sender as TableLayoutPanel;
            if (tableLayoutPanel != null)
            {
                tableLayoutPanel.Focus();

            }
            // When the sender is this control itself, focus is given to groupBox1 rather than to
            // the control.
            EcamCaption caption = sender as EcamCaption;
            if (caption != null)
            {
                groupBox1.Focus();

            }

        }


        // 取得Combobox的Element數據,送到DataBase
        private void Element_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            //myTag 53
            m_BNFrameworkIntf.DataSet(m_datapath + "ECAM_From/@element", 0, element_comBoBoxEx.Text);

        }

        private void SlaveCycle_textBox5_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // Range checking against the bounds 9999999 and -9999999, and the write to
            // "ECAM_From/@SlaveCycle", both happen inside TextBox_Leave; this handler only enables
            // OK afterwards.
            TB_Leave.TextBox_Leave(sender, e, 0, 9999999, -9999999, 8, "ECAM_From/@SlaveCycle", m_BNFrameworkIntf, m_datapath);
            OK_button.Enabled = true;
        }

        private string TranslateCH(string str)
        {
            // The framework function "MOTION.Translate_Csharp" does the lookup, and its result
            // replaces the input string.
            str = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", str);
            return str;
        }
        /// <summary>
        /// The type checks are independent, and a control's own text is replaced before its
        /// children are visited. Example: for a TabControl, each tab page title is replaced first;
        /// the recursion then reaches the pages, which match no branch, and then the labels and
        /// buttons inside them.
        /// </summary>
        private void Tanslate_Control(Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (c is Label)
                {
                    Label label = (Label)c;
                    label.Text = TranslateCH(label.Text);

                }
                if (c is comBoBoxEx)
                {
                    comBoBoxEx comboBox = (comBoBoxEx)c;
                    for (int j = 0; j < comboBox.Items.Count; j++)
                    {
                        string itemText = comboBox.GetItemText(comboBox.Items[j]);
                        itemText = TranslateCH(itemText);
                        // Each item is stored back as the translated string, so the original item
                        // objects are replaced by plain strings.
                        comboBox.Items[j] = itemText;
                    }
                }
                if (c is TabControl)
                {
                    TabControl tabControl = (TabControl)c;
                    for (int k = 0; k < tabControl.TabPages.Count; k++)
                    {
                        tabControl.TabPages[k].Text = TranslateCH(tabControl.TabPages[k].Text);
                    }
                }
                if (c is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)c;
                    c.Text = TranslateCH(c.Text);
                }
                if (c is CheckBox)
                {
                    CheckBox checkBox1 = (CheckBox)c;
                    c.Text = TranslateCH(c.Text);
                }
                if (c is GroupBox)
                {
                    GroupBox groupBox = (GroupBox)c;
                    c.Text = TranslateCH(c.Text);
                }
                if (c is Button)
                {
                    Button button = (Button)c;
                    c.Text = TranslateCH(c.Text);
                }
                // The recursion covers any control that has children, including containers that
                // match no branch, such as a plain Panel.
                if (c.Controls.Count > 0)
                {
                    Tanslate_Control(c);
                }
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Moving focus to the parent takes it off the text box, so a Leave handler such as
            // SlaveCycle_textBox5_Leave runs when Enter is pressed and not only when the user
            // clicks away.
            if (Keys.Return == e.KeyCode)
            {
                ((TextBox)sender).Parent.Focus();
            }
        }

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該公開 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The component container is disposed only on the explicit dispose path; the base call
            // runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

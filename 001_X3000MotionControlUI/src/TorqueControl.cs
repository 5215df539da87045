/*
 * Loads three torque settings into the panel's text boxes and hands edits back to the framework.
 * On Load, each box is filled from m_BNFrameworkIntf.DataGet using m_datapath plus a fixed
 * relative path, and the captions are then translated. Every key press goes to a new
 * Motion_Control_Winform's NumInputLimit. On Leave, the box's own path, the interface and
 * m_datapath go to TextBox_Leave_NotSave. m_BNFrameworkIntf and m_datapath must be set before
 * Load, since Load and every handler use them.
 */
using System;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder; 

namespace X3000_MotionControlUI
{
    public partial class TorqueControl : UserControl
    {
        //目標トルク目標トルク
        public static string TargetTorque_Path = "DebugSet/TorqueControl/TargetTorque";
        //目標トルク目標ランプ時定数
        public static string TorqueRamp_Path = "DebugSet/TorqueControl/TorqueRamp";
        //目標トルク目標速度指令リミットを使用
        public static string LimitSpeed_Path = "DebugSet/TorqueControl/LimitSpeed";

        /// <summary>
        /// Both fields are replaced by a new instance on every key press or leave, so each holds
        /// only the latest helper.
        /// </summary>
        public Motion_Control_Winform NumberDel;
        public Motion_Control_Winform TB_Leave;

        /// <summary>
        /// Because this is dynamic, DataGet and CallFunction are bound at run time, and a missing
        /// member or an unconvertible result throws RuntimeBinderException instead of failing at
        /// compile time.
        /// </summary>
        public dynamic m_BNFrameworkIntf;
        /// <summary>
        /// Joined to the *_Path constants by plain concatenation, so "Axis1/" gives
        /// "Axis1/DebugSet/TorqueControl/TargetTorque"; any separator must already be in this
        /// prefix.
        /// </summary>
        public string m_datapath;

        public TorqueControl()
        {
            // InitializeComponent sets the same mode again, together with its 120-dpi base
            // dimensions.
            AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
        }

        private void TorqueControl_Load(object sender, EventArgs e)
        {
            //目標トルク
            TargetTorque_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + TargetTorque_Path, 0);
            // Assigning the dynamic result to Text converts it to string at run time.
            TorqueRamp_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + TorqueRamp_Path, 0);
            LimitSpeed_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + LimitSpeed_Path, 0);

            // Runs after the values are loaded and walks only tableLayoutPanel1's subtree; TextBox
            // is not among the translated types, so the loaded values stay unchanged.
            Tanslate_Control(tableLayoutPanel1);
        }

        private void TargetTorque_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            // All three boxes share this KeyPress handler, so the same limit rule and the constant
            // 0 apply to each of them.
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);
        }

        private void TargetTorque_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // The three Leave handlers differ only in the path they pass; the numbers 0, 9999999,
            // 0 and 7 go through unchanged.
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, TargetTorque_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void TorqueRamp_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, TorqueRamp_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void LimitSpeed_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, LimitSpeed_Path, m_BNFrameworkIntf, m_datapath);
        }

        #region 語言設定
        private string TranslateCH(string str)
        {
            str = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", str);
            return str;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The boxes are Multiline with AcceptsReturn, so Return is the key watched for here;
            // it asks the box's parent to take focus.
            if (Keys.Return == e.KeyCode)
            {
                ((TextBox)sender).Parent.Focus();
            }
        }

        /// <summary>
        /// Each type test is separate; a sender of any other type, such as a TextBox, is ignored.
        /// </summary>
        public void MouseGetFocus(object sender, EventArgs e)
        {
            TabPage tp = sender as TabPage;
            if (tp != null) { tp.Focus(); }
            Panel p = sender as Panel;
            if (p != null) { p.Focus(); }
            PictureBox pb = sender as PictureBox;
            if (pb != null) { pb.Focus(); }
            Label lb = sender as Label;
            if (lb != null) { lb.Focus(); }
            GroupBox gp_box = sender as GroupBox;
            if (gp_box != null) { gp_box.Focus(); }
            TableLayoutPanel tlp = sender as TableLayoutPanel;
            if (tlp != null) { tlp.Focus(); }
        }
        private void Tanslate_Control(Control control)
        {
            foreach (Control childControl in control.Controls)
            {
                // These checks are not chained with else, so one control gets every branch whose
                // type it matches.
                if (childControl is Label)
                {
                    Label childControl1 = (Label)childControl;
                    childControl1.Text = TranslateCH(childControl1.Text);
                }
                if (childControl is comBoBoxEx)
                {
                    comBoBoxEx childControl1 = (comBoBoxEx)childControl;

                    for (int i = 0; i < childControl1.Items.Count; i++)
                    {
                        string itemText = childControl1.GetItemText(childControl1.Items[i]);
                        itemText = TranslateCH(itemText);
                        // Each item is replaced by its translated string, so an item that was an
                        // object becomes plain text.
                        childControl1.Items[i] = itemText;
                    }
                }
                if (childControl is TabControl)
                {
                    TabControl childControl1 = (TabControl)childControl;
                    for (int index = 0; index < childControl1.TabPages.Count; ++index)
                    {
                        childControl1.TabPages[index].Text = TranslateCH(childControl1.TabPages[index].Text);
                    }
                }
                if (childControl is RadioButton)
                {
                    RadioButton childControl1 = (RadioButton)childControl;
                    childControl.Text = TranslateCH(childControl.Text);
                }
                if (childControl is CheckBox)
                {
                    CheckBox childControl1 = (CheckBox)childControl;
                    childControl.Text = TranslateCH(childControl.Text);
                }
                if (childControl is GroupBox)
                {
                    GroupBox childControl1 = (GroupBox)childControl;
                    childControl.Text = TranslateCH(childControl.Text);
                }
                if (childControl is Button)
                {
                    Button childControl1 = (Button)childControl;
                    childControl.Text = TranslateCH(childControl.Text);
                }
                if (childControl.Controls.Count > 0)
                {
                    // The recursion goes depth-first, so nested containers such as group boxes or
                    // tab pages have their children translated too.
                    Tanslate_Control(childControl);
                }
            }
        }
        #endregion
    }    
}

/*
 * Edits four continuous-motion settings (target velocity, acceleration, deceleration and curve
 * type) in one text box each. On load, each box is filled from m_BNFrameworkIntf.DataGet and the
 * captions under tableLayoutPanel1 are sent through a translation call. All four boxes share one
 * KeyPress handler, which passes a number chosen from the box name to
 * Motion_Control_Winform.NumInputLimit. When a box loses focus, its own handler passes per-field
 * numbers and the field's path to TextBox_Leave_NotSave. Load and every handler read
 * m_BNFrameworkIntf and m_datapath, so both must be assigned before the control loads.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class ContinuousMotion : UserControl
    {
        public ContinuousMotion()
        {
            // InitializeComponent sets the same Dpi mode again, together with 120 DPI design
            // dimensions.
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.InitializeComponent();
        }
        #region Load初始化
        private void ContinuousMotion_Load(object sender, EventArgs e)
        {
            // m_datapath is joined to the static path with no separator added, so for a root
            // "Axis1/" the key becomes "Axis1/DebugSet/ContinuousMotion/TargetVelocity".
            TargetVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + TargetVelocity_Path, 0);
            Acceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + Acceleration_Path, 0);
            Deceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + Deceleration_Path, 0);
            CurveType_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + CurveType_Path, 0);
            // Runs after the boxes are filled, and text boxes are not among the translated types,
            // so the loaded values are left untouched.
            Tanslate_Control(tableLayoutPanel1);
        }
        #endregion
        #region Textbox enter觸動事件
        /// <summary>
        /// Each test compares against the designer name, and a later match overwrites an earlier
        /// one. For "CurveType_textBox" only the last test matches, so 2 is passed; a name that
        /// matches no test passes 0.
        /// </summary>
        private void TargetVelocity_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            uint _MaxValue = 0;
            if (((TextBox)sender).Name.Contains("TargetVelocity"))
            {
                _MaxValue = 1;
            }
            if (((TextBox)sender).Name.Contains("Acceleration"))
            {
                _MaxValue = 0;
            }
            if (((TextBox)sender).Name.Contains("Deceleration"))
            {
                _MaxValue = 0;
            }
            if (((TextBox)sender).Name.Contains("CurveType"))
            {
                _MaxValue = 2;
            }
            NumberDel.NumInputLimit(sender, e, _MaxValue, m_BNFrameworkIntf);
        }
        #endregion
        #region Textbox離開觸動事件
        private void TargetVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // Target velocity is the only field with a negative value among these arguments. The
            // static relative path and m_datapath are passed separately rather than already
            // joined.
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, -9999999, 8, TargetVelocity_Path, m_BNFrameworkIntf, m_datapath);
        }
        private void Acceleration_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, Acceleration_Path, m_BNFrameworkIntf, m_datapath);
        }
        private void CurveType_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // Curve type uses much smaller numeric arguments than the other three fields.
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 5, 0, 1, CurveType_Path, m_BNFrameworkIntf, m_datapath);
        }
        private void Deceleration_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, Deceleration_Path, m_BNFrameworkIntf, m_datapath);
        }
        #endregion
        #region 語系翻譯
        private string TranslateCH(string str)
        {
            // The dynamic result is converted to string at runtime when it is assigned.
            str = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", str);
            return str;
        }
        #endregion
        #region Mouse get
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Moving focus to the parent takes it off the text box, so pressing Enter also raises
            // that box's Leave handler.
            if (Keys.Return == e.KeyCode)
            {
                ((TextBox)sender).Parent.Focus();
            }
        }
        /// <summary>
        /// Only the six listed control types are handled; a sender of any other type is ignored.
        /// </summary>
        public void MouseGetFocus(object sender, EventArgs e)
        {
            TabPage tp = sender as TabPage;
            if (tp != null) tp.Focus();
            Panel pl = sender as Panel;
            if (pl != null) pl.Focus();
            PictureBox pcb = sender as PictureBox;
            if (pcb != null) pcb.Focus();
            Label lb = sender as Label;
            if (lb != null) lb.Focus();
            GroupBox gb = sender as GroupBox;
            if (gb != null) gb.Focus();
            TableLayoutPanel tlp = sender as TableLayoutPanel;
            if (tlp != null)
            {
                tlp.Focus();
            }
        }
        #endregion
        /// <summary>
        /// Each child's own text is translated before the method recurses into that child, so a
        /// GroupBox caption and the controls inside it are both translated. Each combo box item is
        /// replaced by its translated display string.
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
                    for (int i = 0; i < comboBox.Items.Count; i++)
                    {
                        string text = comboBox.GetItemText(comboBox.Items[i]);
                        text = TranslateCH(text);
                        comboBox.Items[i] = text;
                    }
                }
                if (c is TabControl)
                {
                    TabControl tabControl = (TabControl)c;
                    for (int i = 0; i < tabControl.TabPages.Count; i++)
                    {
                        tabControl.TabPages[i].Text = TranslateCH(tabControl.TabPages[i].Text);
                    }
                }
                if (c is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)c;
                    c.Text = TranslateCH(c.Text);
                }
                if (c is CheckBox)
                {
                    CheckBox radioButton = (CheckBox)c;
                    c.Text = TranslateCH(c.Text);
                }
                if (c is GroupBox)
                {
                    GroupBox groupBox = (GroupBox)c;
                    c.Text = TranslateCH(c.Text);
                }
                if (c is Button)
                {
                    Button btn = (Button)c;
                    c.Text = TranslateCH(c.Text);
                }
                if (c.Controls.Count > 0)
                {
                    Tanslate_Control(c);
                }
            }
        }
    }
}

/*
 * Shows five motion settings in a grid, fills them on Load by reading each value through
 * m_BNFrameworkIntf.DataGet at m_datapath plus a fixed path, and translates the visible labels.
 * Key presses and focus loss in each text box go to a new Motion_Control_Winform helper, which
 * gets the field's limits, its path and the framework interface. m_BNFrameworkIntf and m_datapath
 * must be assigned before the control loads, because Load and every handler dereference them.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class AbsoluteRelativeMode : UserControl
    {
        /// <summary>
        /// These static suffixes are appended to m_datapath. With m_datapath "Axis1/", the target
        /// position key becomes "Axis1/DebugSet/AbsoluteRelativeMode/TargetPosition".
        /// </summary>
        public static string TargetPosition_Path = "DebugSet/AbsoluteRelativeMode/TargetPosition";
        public static string TargetVelocity_Path = "DebugSet/AbsoluteRelativeMode/TargetVelocity";
        public static string Acceleration_Path = "DebugSet/AbsoluteRelativeMode/Acceleration";
        public static string Deceleration_Path = "DebugSet/AbsoluteRelativeMode/Deceleration";
        public static string CurveType_Path = "DebugSet/AbsoluteRelativeMode/CurveType";

        /// <summary>
        /// NumberDel and TB_Leave are replaced with a new instance on every key press or leave
        /// event, so they keep no state between events.
        /// </summary>
        public Motion_Control_Winform NumberDel;
        public Motion_Control_Winform TB_Leave;
        public Motion_Control_Winform time1;
        /// <summary>
        /// Declared dynamic, so DataGet, CurrentLanguage and CallFunction are resolved only at run
        /// time, and a wrong name fails only when that call runs.
        /// </summary>
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;

        public AbsoluteRelativeMode()
        {
            // Set before InitializeComponent; the designer code then sets Dpi scaling with 120 DPI
            // dimensions.
            this.AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
        }

        private void AbsoluteRelativeMode_Load(object sender, EventArgs e)
        {
            // Each box's Text is overwritten with the stored value, so this must run before the
            // user can edit anything.
            TargetPosition_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + TargetPosition_Path, 0);
            TargetVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + TargetVelocity_Path, 0);
            Acceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + Acceleration_Path, 0);
            Deceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + Deceleration_Path, 0);
            CurveType_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + CurveType_Path, 0);

            time1 = new Motion_Control_Winform();
            time1.Enabled = false;

            // Translation runs after the values are loaded, and it touches only labels and the
            // other listed control types, never the text boxes.
            Tanslate_Control(tableLayoutPanel1);

            string resultstr = m_BNFrameworkIntf.CurrentLanguage();


            // For zh-CN the two label columns shrink by 40 pixels each, from the designer's 184
            // and 156 to 144 and 116, which leaves the value columns wider.
            if (resultstr == "zh-CN")
            {
                tableLayoutPanel1.ColumnStyles[0].Width = tableLayoutPanel1.ColumnStyles[0].Width - 40;
                tableLayoutPanel1.ColumnStyles[2].Width = tableLayoutPanel1.ColumnStyles[2].Width - 40;
            }
        }

        /// <summary>
        /// Shared by the position, velocity, acceleration and deceleration boxes. judge comes from
        /// the control's Name: 1 for target position, 2 for curve type, 0 otherwise. Renaming a box
        /// in the designer silently changes it to 0.
        /// </summary>
        private void TargetPosition_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            uint judge = 0;

            if (((TextBox)sender).Name == "TargetPosition_textBox")
                judge = 1;
            if (((TextBox)sender).Name == "TargetVelocity_textBox")
                judge = 0;
            if (((TextBox)sender).Name == "Acceleration_textBox")
                judge = 0;
            if (((TextBox)sender).Name == "Deceleration_textBox")
                judge = 0;
            if (((TextBox)sender).Name == "CurveType_textBox")
                judge = 2;
            NumberDel.NumInputLimit(sender, e, judge, m_BNFrameworkIntf);
        }

        private void TargetPosition_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();

            // Target position is the only field whose lower bound is negative (-9999999).
            // Velocity, acceleration and deceleration use 0 to 9999999, and curve type uses 0 to
            // 5.
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, -9999999, 8, TargetPosition_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void TargetVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();

            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, TargetVelocity_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void Acceleration_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();

            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, Acceleration_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void Deceleration_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();

            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, Deceleration_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void CurveType_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();

            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 5, 0, 1, CurveType_Path, m_BNFrameworkIntf, m_datapath);
        }

        /// <summary>
        /// Wired to the labels and the table, so clicking empty space takes focus from a text box
        /// and fires its Leave handler.
        /// </summary>
        public void MouseGetFocus(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.TabPage)
                ((System.Windows.Forms.TabPage)sender).Focus();
            if (sender is System.Windows.Forms.Panel)
                ((System.Windows.Forms.Panel)sender).Focus();
            if (sender is System.Windows.Forms.PictureBox)
                ((System.Windows.Forms.PictureBox)sender).Focus();
            if (sender is System.Windows.Forms.Label)
                ((System.Windows.Forms.Label)sender).Focus();
            if (sender is System.Windows.Forms.GroupBox)
                ((System.Windows.Forms.GroupBox)sender).Focus();
            if (sender is System.Windows.Forms.TableLayoutPanel)
            {
                ((System.Windows.Forms.TableLayoutPanel)sender).Focus();
            }
        }

        /// <summary>
        /// Translation is delegated entirely to the framework's "MOTION.Translate_Csharp" function;
        /// the full text, including the ▶ marker, is passed as is.
        /// </summary>
        private string TranslateCH(string str)
        {
            str = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", str);


            return str;
        }

        /// <summary>
        /// Enter sends focus to the parent table, so the box loses focus and its Leave handler
        /// runs, just as it would on a click elsewhere.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                ((TextBox)sender).Parent.Focus();
            }
        }

        /// <summary>
        /// Walks the control tree depth first and rewrites the display text of labels, comBoBoxEx
        /// items, tab page titles, radio buttons, check boxes, group boxes and buttons.
        /// </summary>
        private void Tanslate_Control(System.Windows.Forms.Control control)
        {
            foreach (System.Windows.Forms.Control c in control.Controls)
            {
                if (c is System.Windows.Forms.Label)
                {
                    System.Windows.Forms.Label l = (System.Windows.Forms.Label)c;
                    l.Text = TranslateCH(l.Text);
                }
                if (c is comBoBoxEx)
                {
                    comBoBoxEx comboBox = (comBoBoxEx)c;
                    for (int i = 0; i < comboBox.Items.Count; i++)
                    {
                        String str = comboBox.GetItemText(comboBox.Items[i]);
                        str = TranslateCH(str);
                        // Each item is replaced by its translated string, so any object stored
                        // there before becomes a plain string.
                        comboBox.Items[i] = str;
                    }
                }
                if (c is System.Windows.Forms.TabControl)
                {
                    System.Windows.Forms.TabControl tabControl = (System.Windows.Forms.TabControl)c;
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
                    CheckBox checkBox = (CheckBox)c;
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



                // Recursion reaches nested containers. A GroupBox gets its own caption translated
                // first, then its children.
                if (c.Controls.Count > 0)
                {
                    Tanslate_Control(c);
                }
            }
        }

        /// <summary>
        /// Always passes judge 2 directly, the same value the shared handler picks for this box by
        /// name.
        /// </summary>
        private void CurveType_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 2, m_BNFrameworkIntf);
        }
    }
}

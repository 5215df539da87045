/*
 * Shows three homing values as caption and box pairs on a two-row grid. When the control loads, it
 * reads the values from the paths below and translates the captions. Key presses are filtered, and
 * leaving a box checks its range through Motion_Control_Winform. The host must set
 * m_BNFrameworkIntf and m_datapath before Load, which reads through both.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// The homing page of servo debugging: the speeds and acceleration of a homing run. Like the
    /// other mode pages, values are loaded and range-checked but not saved.
    /// </summary>
    public class HomingDebug : UserControl
    {
        /// <summary>
        /// These paths are relative; every read and check joins them to m_datapath.
        /// </summary>
        public static string HomingVelocity_Path = "DebugSet/HomingDebug/HomingVelocity";
        public static string ApproachVelocity_Path = "DebugSet/HomingDebug/ApproachVelocity";
        public static string Acceleration_Path = "DebugSet/HomingDebug/Acceleration";
        public Motion_Control_Winform NumberDel;
        public Motion_Control_Winform TB_Leave;
        /// <summary>
        /// The host interface is late-bound, so calls resolve at run time, and a misspelled member
        /// fails only when it is reached.
        /// </summary>
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;

        private TableLayoutPanel tableLayoutPanel1;
        internal TextBox HomingVelocity_textBox;
        internal TextBox ApproachVelocity_textBox;
        internal TextBox Acceleration_textBox;

        public HomingDebug()
        {
            AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
        }

        private void HomingDebug_Load(object sender, EventArgs e)
        {
            HomingVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + HomingVelocity_Path, 0);
            ApproachVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + ApproachVelocity_Path, 0);
            Acceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + Acceleration_Path, 0);
            // Only labels are translated; the text boxes keep the values just loaded.
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                if (c is Label)
                {
                    c.Text = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", c.Text);
                }
            }
        }

        private void Value_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            // This passes 0 here, where LinearModeWinform's limit boxes pass 1.
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);
        }

        private void HomingVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // Both speed boxes pass the same bounds. The acceleration box differs only by passing
            // 0 where these pass 0.1.
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0.1, 9999999, 0.1, 7, HomingVelocity_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void ApproachVelocity_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0.1, 9999999, 0.1, 7, ApproachVelocity_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void Acceleration_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, 0, 7, Acceleration_Path, m_BNFrameworkIntf, m_datapath);
        }

        /// <summary>
        /// Puts a caption and its box in the given cell pair of the table.
        /// </summary>
        private TextBox AddBox(string caption, int column, int row, EventHandler leave)
        {
            TextBox box = new TextBox { Size = new System.Drawing.Size(115, 25), Anchor = AnchorStyles.Left };
            box.KeyPress += Value_textBox_KeyPress;
            box.Leave += leave;
            // The caption goes in the given column and the box in the next one. So the two pairs
            // on row 0 take columns 0–1 and 2–3, and acceleration sits alone on row 1.
            this.tableLayoutPanel1.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Right }, column, row);
            this.tableLayoutPanel1.Controls.Add(box, column + 1, row);
            return box;
        }

        /// <summary>
        /// The four fixed columns add up to 530 pixels inside a control 534 wide, and the two rows
        /// split the height evenly.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 122F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 133F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.HomingVelocity_textBox = AddBox("Homing speed ▶", 0, 0, HomingVelocity_textBox_Leave);
            this.ApproachVelocity_textBox = AddBox("Approach speed ▶", 2, 0, ApproachVelocity_textBox_Leave);
            this.Acceleration_textBox = AddBox("Acceleration ▶", 0, 1, Acceleration_textBox_Leave);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "HomingDebug";
            this.Size = new System.Drawing.Size(534, 93);
            this.Load += new EventHandler(this.HomingDebug_Load);
        }
    }
}

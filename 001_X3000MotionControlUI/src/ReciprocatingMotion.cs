/*
 * Five servo-debugging fields sit in a four-column, three-row table: the two stroke end positions,
 * speed, acceleration and deceleration. On load, each box is filled from the framework's data
 * store at m_datapath plus its own path, and every label caption is passed through the framework's
 * translate function. Keypresses and focus loss are both handed to a new Motion_Control_Winform
 * created for each event. The owner must set m_BNFrameworkIntf and m_datapath before the control
 * loads, because the Load handler reads both.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// The reciprocating-motion page of servo debugging: the two end positions of the stroke and
    /// its speed, acceleration and deceleration. Like the other mode pages, values are loaded and
    /// range-checked but not saved.
    /// </summary>
    public class ReciprocatingMotion : UserControl
    {
        /// <summary>
        /// These paths are relative. They are appended to m_datapath both when loading and when a
        /// box loses focus.
        /// </summary>
        public static string StartPosition_Path = "DebugSet/ReciprocatingMotion/StartPosition";
        public static string EndPosition_Path = "DebugSet/ReciprocatingMotion/EndPosition";
        public static string TargetVelocity_Path = "DebugSet/ReciprocatingMotion/TargetVelocity";
        public static string Acceleration_Path = "DebugSet/ReciprocatingMotion/Acceleration";
        public static string Deceleration_Path = "DebugSet/ReciprocatingMotion/Deceleration";
        public Motion_Control_Winform NumberDel;
        public Motion_Control_Winform TB_Leave;
        /// <summary>
        /// Because this is dynamic, DataGet and CallFunction are bound at run time, so a wrong
        /// member name fails only when a handler runs.
        /// </summary>
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;

        private TableLayoutPanel tableLayoutPanel1;
        internal TextBox StartPosition_textBox;
        internal TextBox EndPosition_textBox;
        internal TextBox TargetVelocity_textBox;
        internal TextBox Acceleration_textBox;
        internal TextBox Deceleration_textBox;

        public ReciprocatingMotion()
        {
            // Set before InitializeComponent, so the fixed pixel sizes below scale with the screen
            // DPI.
            AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
        }

        private void ReciprocatingMotion_Load(object sender, EventArgs e)
        {
            StartPosition_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + StartPosition_Path, 0);
            EndPosition_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + EndPosition_Path, 0);
            TargetVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + TargetVelocity_Path, 0);
            Acceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + Acceleration_Path, 0);
            Deceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + Deceleration_Path, 0);
            // Only the labels change here; the text boxes in the same table keep the values just
            // loaded. Each label's English caption is the key sent to the translate function.
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                if (c is Label)
                {
                    c.Text = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", c.Text);
                }
            }
        }

        /// <summary>
        /// The two position boxes pass 1 and the other three boxes pass 0 as the third argument to
        /// NumInputLimit.
        /// </summary>
        private void Position_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
        }

        private void Value_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);
        }

        private void StartPosition_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // The positions accept -9999999 to 9999999 and pass 8. The speed, acceleration and
            // deceleration boxes accept 0 to 9999999 and pass 7.
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, -9999999, 8, StartPosition_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void EndPosition_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave_NotSave(sender, e, 0, 9999999, -9999999, 8, EndPosition_Path, m_BNFrameworkIntf, m_datapath);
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

        /// <summary>
        /// Puts a caption and its box in the given cell pair of the table.
        /// </summary>
        private TextBox AddBox(string caption, int column, int row, KeyPressEventHandler keyPress, EventHandler leave)
        {
            // The caption goes into the given column and the box into column + 1. With four
            // columns, column must be 0 or 2.
            TextBox box = new TextBox { Size = new System.Drawing.Size(115, 25), Anchor = AnchorStyles.Left };
            box.KeyPress += keyPress;
            box.Leave += leave;
            this.tableLayoutPanel1.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Right }, column, row);
            this.tableLayoutPanel1.Controls.Add(box, column + 1, row);
            return box;
        }

        /// <summary>
        /// The five boxes fill five of the six caption-and-box pairs, which leaves row 2, columns
        /// 2–3 empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 122F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 133F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 125F));
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33F));
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.StartPosition_textBox = AddBox("Start position ▶", 0, 0, Position_textBox_KeyPress, StartPosition_textBox_Leave);
            this.EndPosition_textBox = AddBox("End position ▶", 2, 0, Position_textBox_KeyPress, EndPosition_textBox_Leave);
            this.TargetVelocity_textBox = AddBox("Target speed ▶", 0, 1, Value_textBox_KeyPress, TargetVelocity_textBox_Leave);
            this.Acceleration_textBox = AddBox("Acceleration ▶", 2, 1, Value_textBox_KeyPress, Acceleration_textBox_Leave);
            this.Deceleration_textBox = AddBox("Deceleration ▶", 0, 2, Value_textBox_KeyPress, Deceleration_textBox_Leave);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ReciprocatingMotion";
            this.Size = new System.Drawing.Size(534, 130);
            this.Load += new EventHandler(this.ReciprocatingMotion_Load);
        }
    }
}

/*
 * Edits the two software limits. Each check box writes its state straight to the data as "True" or
 * "False", and each limit box is range-checked when the user leaves it. Load fills all four
 * controls from the data and translates the check box captions. The host must set
 * m_BNFrameworkIntf and m_datapath before Load.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// The linear-mode page of the mode parameters: the positive and negative software limits,
    /// each switched on or off and given a position. Values are saved when a box is left.
    /// </summary>
    public class LinearModeWinform : UserControl
    {
        public static string PositiveLimit_Path = "ModeParameterSet/SoftwareLimit/PositiveLimit";
        public static string NegativeLimit_Path = "ModeParameterSet/SoftwareLimit/NegativeLimit";
        public Motion_Control_Winform NumberDel;
        public Motion_Control_Winform TB_Leave;
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;

        private TableLayoutPanel tableLayoutPanel1;
        internal CheckBox PositiveEnable_checkBox;
        internal CheckBox NegativeEnable_checkBox;
        internal TextBox PositiveLimit_textBox;
        internal TextBox NegativeLimit_textBox;

        public LinearModeWinform()
        {
            InitializeComponent();
        }

        private void LinearModeWinform_Load(object sender, EventArgs e)
        {
            // The enables are the same values that switching to rotation mode sets to "False".
            PositiveEnable_checkBox.Checked = m_BNFrameworkIntf.DataGet(m_datapath + Motion_Control_Winform.PositiveEnable, 0) == "True";
            // Only the exact text "True" checks a box; any other reply, including "true", leaves
            // it clear. Checking a box here fires CheckedChanged, because the handler is attached
            // in InitializeComponent, and that writes the same value back.
            NegativeEnable_checkBox.Checked = m_BNFrameworkIntf.DataGet(m_datapath + Motion_Control_Winform.NegativeEnable, 0) == "True";
            PositiveLimit_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + PositiveLimit_Path, 0);
            NegativeLimit_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + NegativeLimit_Path, 0);
            // Only the check boxes carry captions in this table; the limit boxes hold values and
            // are not translated.
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                if (c is CheckBox)
                {
                    c.Text = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", c.Text);
                }
            }
        }

        private void PositiveEnable_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Convert.ToString on a bool gives "True" or "False", the same spelling Load compares
            // against.
            m_BNFrameworkIntf.DataSet(m_datapath + Motion_Control_Winform.PositiveEnable, 0, Convert.ToString(PositiveEnable_checkBox.Checked));
        }

        private void NegativeEnable_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            m_BNFrameworkIntf.DataSet(m_datapath + Motion_Control_Winform.NegativeEnable, 0, Convert.ToString(NegativeEnable_checkBox.Checked));
        }

        private void Limit_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
        }

        private void PositiveLimit_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // Both limits pass the same bounds 0, 9999999, -9999999 and 8. Unlike HomingDebug,
            // this calls TextBox_Leave, not the NotSave variant.
            TB_Leave.TextBox_Leave(sender, e, 0, 9999999, -9999999, 8, PositiveLimit_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void NegativeLimit_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            TB_Leave.TextBox_Leave(sender, e, 0, 9999999, -9999999, 8, NegativeLimit_Path, m_BNFrameworkIntf, m_datapath);
        }

        /// <summary>
        /// There are two rows of 36 pixels, with each check box in column 0 and its limit box in
        /// column 1. All handlers are attached before Load runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.PositiveEnable_checkBox = new CheckBox { Text = "Positive software limit ▶", AutoSize = true, Anchor = AnchorStyles.Left };
            this.NegativeEnable_checkBox = new CheckBox { Text = "Negative software limit ▶", AutoSize = true, Anchor = AnchorStyles.Left };
            this.PositiveLimit_textBox = new TextBox { Name = "PositiveLimit_textBox", Size = new System.Drawing.Size(115, 25), Anchor = AnchorStyles.Left };
            this.NegativeLimit_textBox = new TextBox { Name = "NegativeLimit_textBox", Size = new System.Drawing.Size(115, 25), Anchor = AnchorStyles.Left };
            this.PositiveEnable_checkBox.CheckedChanged += new EventHandler(this.PositiveEnable_checkBox_CheckedChanged);
            this.NegativeEnable_checkBox.CheckedChanged += new EventHandler(this.NegativeEnable_checkBox_CheckedChanged);
            this.PositiveLimit_textBox.KeyPress += new KeyPressEventHandler(this.Limit_textBox_KeyPress);
            this.NegativeLimit_textBox.KeyPress += new KeyPressEventHandler(this.Limit_textBox_KeyPress);
            this.PositiveLimit_textBox.Leave += new EventHandler(this.PositiveLimit_textBox_Leave);
            this.NegativeLimit_textBox.Leave += new EventHandler(this.NegativeLimit_textBox_Leave);
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Controls.Add(this.PositiveEnable_checkBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.PositiveLimit_textBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.NegativeEnable_checkBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.NegativeLimit_textBox, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(28, 15);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(400, 74);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LinearModeWinform";
            this.Size = new System.Drawing.Size(891, 101);
            this.Load += new EventHandler(this.LinearModeWinform_Load);
        }
    }
}

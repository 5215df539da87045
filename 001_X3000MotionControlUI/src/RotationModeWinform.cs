/*
 * Shows one editable rotation-period value in a small form, with a caption, a text box and a unit
 * label. On Load it reads the value from m_BNFrameworkIntf at m_datapath plus
 * RotationPeriod_Patch, then translates the visible texts through a framework call. For the zh-CN
 * language it narrows the panel. Key presses and leaving the text box are handed to fresh
 * Motion_Control_Winform helpers, along with the same interface and path. m_BNFrameworkIntf and
 * m_datapath must be assigned before Load fires, because every data and translation call goes
 * through them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public class RotationModeWinform : UserControl
    {
        #region Variables
        #region public variables       
        /// <summary>
        /// Relative path that is appended to m_datapath. Load reads from this path and Leave passes
        /// it on, so both address the same item.
        /// </summary>
        public static string RotationPeriod_Patch = "ModeParameterSet/RotationPeriodSetting/RotationPeriod";
        public static string ModeSetting_Path = "ModeParameterSet/ModeSetting";
        /// <summary>
        /// Replaced by a new instance on every key press, and TB_Leave on every Leave, so neither
        /// carries state between events.
        /// </summary>
        public Motion_Control_Winform NumberDel;
        public Motion_Control_Winform TB_Leave;
        /// <summary>
        /// Calls on this dynamic field are bound at run time, so a missing member fails only when
        /// that call runs.
        /// </summary>
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;
        #endregion
        #region private variables
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        internal System.Windows.Forms.TextBox RotationPeriod_textBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #endregion

        #region Function
        #region Public function        
        public RotationModeWinform()
        {
            InitializeComponent();
        }

        private void RotationModeWinform_Load(object sender, EventArgs e)
        {
            this.RotationPeriod_textBox.Text = Convert.ToString(m_BNFrameworkIntf.DataGet(m_datapath + RotationModeWinform.RotationPeriod_Patch, 0));
            // Runs before the width adjustment, so every translated label text is already in place
            // by then.
            Tanslate_Control(this.panel1);
            string language = m_BNFrameworkIntf.CurrentLanguage();

            if (language == "zh-CN")
            {
                // Narrows the panel by 200 pixels, for example from the designer's 885 down to
                // 685.
                this.panel1.Width = this.panel1.Width - 200;
            }
        }

        private void RotationPeriod_textBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void RotationPeriod_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberDel = new Motion_Control_Winform();
            NumberDel.NumInputLimit(sender, e, 0, m_BNFrameworkIntf);
        }

        private void RotationPeriod_textBox_Leave(object sender, EventArgs e)
        {
            TB_Leave = new Motion_Control_Winform();
            // Passes the literal numeric arguments unchanged, together with the same relative path
            // that Load reads from.
            TB_Leave.TextBox_Leave(sender, e, 360.0 , 9999999 , 0.01 , 8  , RotationPeriod_Patch , m_BNFrameworkIntf , m_datapath);
        }

        private void RotationModeWinform_MouseClick(object sender, MouseEventArgs e)
        {
            this.label45.Focus();
        }

        private string TranslateCH(string str)
        {
            str = m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp" , str);
            return str;
        }
        /// <summary>
        /// Enter in this multiline box, which accepts returns, does not insert a line; it asks for
        /// focus on the box's parent instead.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                ((TextBox)sender).Parent.Focus();
            }
        }

        /// <summary>
        /// Checks the sender against each type in turn. TableLayoutPanel and TabPage both derive
        /// from Panel, so such a sender is focused twice. Only the TableLayoutPanel branch returns
        /// early.
        /// </summary>
        public  void MouseGetFocus(object sender, EventArgs e)
        {
            TabPage tabPage = sender as TabPage;
            if (tabPage != null)
                tabPage.Focus();
            Panel panel = sender as Panel;
            if (panel != null)
                panel.Focus();
            PictureBox pictureBox = sender as PictureBox;
            if (pictureBox != null)
                pictureBox.Focus();
            Label label = sender as Label;
            if (label != null)
                label.Focus();
            GroupBox groupBox = sender as GroupBox;
            if (groupBox != null)
                groupBox.Focus();
            TableLayoutPanel tableLayoutPanel = sender as TableLayoutPanel;
            if (tableLayoutPanel != null)
            {
                tableLayoutPanel.Focus();
                return;
            }
        }

        /// <summary>
        /// Walks the control tree depth-first, rewriting texts through TranslateCH. A control that
        /// has children, such as a GroupBox, has its own text translated first and then its
        /// children visited.
        /// </summary>
        private void Tanslate_Control(Control control)
        {
            foreach (Control item in control.Controls)
            {

                if (item is Label)
                {
                    Label labItem = (Label)item;
                    // Keeps the unit label (label44, whose text is "Unit") untranslated; the loop
                    // moves on without recursing into it.
                    if (labItem.Text == "Unit")
                    {
                        continue;
                    }
                    labItem.Text = TranslateCH(labItem.Text);
                }        //转换Label
                if (item is comBoBoxEx)
                {
                    comBoBoxEx comboitem = (comBoBoxEx)item;
                    for (int i = 0; i < comboitem.Items.Count; i++)
                    {
                        string itemtext = comboitem.GetItemText(comboitem.Items[i]);
                        itemtext = TranslateCH(itemtext);
                        // Replaces each item with its translated display string, so the item's
                        // original object is not kept.
                        comboitem.Items[i] = itemtext;
                    }
                }
                if (item is TabControl)
                {
                    TabControl tabcontrol = (TabControl)item;
                    for (int i = 0; i < tabcontrol.TabPages.Count; i++)
                    {
                        tabcontrol.TabPages[i].Text = TranslateCH(tabcontrol.TabPages[i].Text);
                    }
                }
                if (item is RadioButton)
                {
                    RadioButton radio = (RadioButton)item;
                    item.Text = TranslateCH(item.Text);
                }
                if (item is CheckBox)
                {
                    CheckBox checkbox = (CheckBox)item;
                    item.Text = TranslateCH(item.Text);
                }
                if (item is GroupBox)
                {
                    GroupBox groupbox = (GroupBox)item;
                    item.Text = TranslateCH(item.Text);
                }
                if (item is Button)
                {
                    Button btn = (Button)item;
                    item.Text = TranslateCH(item.Text);
                }
                if (item.Controls.Count > 0)
                {
                    Tanslate_Control(item);
                }
            }
        }

        #endregion
        #endregion

        #region Life Cycle
        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Lays out a three-column row: caption label, value text box and unit label. Clicks on the
        /// labels, the control, the panel and the table are wired to the focus handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.label44 = new System.Windows.Forms.Label();
            this.RotationPeriod_textBox = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label44
            // 
            this.label44.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(226, 11);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(39, 15);
            this.label44.TabIndex = 9;
            this.label44.Text = "Unit";
            this.label44.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RotationModeWinform_MouseClick);
            // 
            // RotationPeriod_textBox
            // 
            this.RotationPeriod_textBox.AcceptsReturn = true;
            this.RotationPeriod_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.RotationPeriod_textBox.Location = new System.Drawing.Point(120, 6);
            this.RotationPeriod_textBox.MaxLength = 20;
            this.RotationPeriod_textBox.Multiline = true;
            this.RotationPeriod_textBox.Name = "RotationPeriod_textBox";
            this.RotationPeriod_textBox.Size = new System.Drawing.Size(100, 25);
            this.RotationPeriod_textBox.TabIndex = 8;
            this.RotationPeriod_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.RotationPeriod_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RotationPeriod_textBox_KeyPress);
            this.RotationPeriod_textBox.Leave += new System.EventHandler(this.RotationPeriod_textBox_Leave);
            // 
            // label45
            // 
            this.label45.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(3, 11);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(111, 15);
            this.label45.TabIndex = 7;
            this.label45.Text = "Modulo value:";
            this.label45.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RotationModeWinform_MouseClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(885, 95);
            this.panel1.TabIndex = 10;
            this.panel1.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label45, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label44, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.RotationPeriod_textBox, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(28, 33);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(272, 37);
            this.tableLayoutPanel1.TabIndex = 10;
            this.tableLayoutPanel1.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // RotationModeWinform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RotationModeWinform";
            this.Size = new System.Drawing.Size(891, 101);
            this.Load += new System.EventHandler(this.RotationModeWinform_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RotationModeWinform_MouseClick);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}

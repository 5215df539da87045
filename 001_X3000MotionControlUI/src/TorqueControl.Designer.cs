using System.ComponentModel;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class TorqueControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel26 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label118 = new System.Windows.Forms.Label();
            this.LimitSpeed_textBox = new System.Windows.Forms.TextBox();
            this.TorqueRamp_textBox = new System.Windows.Forms.TextBox();
            this.label119 = new System.Windows.Forms.Label();
            this.TargetTorque_textBox = new System.Windows.Forms.TextBox();
            this.label120 = new System.Windows.Forms.Label();
            this.panel26.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel26
            // 
            this.panel26.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel26.Controls.Add(this.tableLayoutPanel1);
            this.panel26.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel26.Location = new System.Drawing.Point(0, 0);
            this.panel26.Name = "panel26";
            this.panel26.Size = new System.Drawing.Size(338, 140);
            this.panel26.TabIndex = 17;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.label118, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.LimitSpeed_textBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.TorqueRamp_textBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label119, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.TargetTorque_textBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label120, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(334, 136);
            this.tableLayoutPanel1.TabIndex = 6;
            this.tableLayoutPanel1.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // label118
            // 
            this.label118.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(36, 17);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(128, 15);
            this.label118.TabIndex = 0;
            this.label118.Text = "Target torque ▶";
            this.label118.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // LimitSpeed_textBox
            // 
            this.LimitSpeed_textBox.AcceptsReturn = true;
            this.LimitSpeed_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LimitSpeed_textBox.Location = new System.Drawing.Point(170, 105);
            this.LimitSpeed_textBox.MaxLength = 20;
            this.LimitSpeed_textBox.Multiline = true;
            this.LimitSpeed_textBox.Name = "LimitSpeed_textBox";
            this.LimitSpeed_textBox.Size = new System.Drawing.Size(115, 25);
            this.LimitSpeed_textBox.TabIndex = 3;
            this.LimitSpeed_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.LimitSpeed_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetTorque_textBox_KeyPress);
            this.LimitSpeed_textBox.Leave += new System.EventHandler(this.LimitSpeed_textBox_Leave);
            // 
            // TorqueRamp_textBox
            // 
            this.TorqueRamp_textBox.AcceptsReturn = true;
            this.TorqueRamp_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TorqueRamp_textBox.Location = new System.Drawing.Point(170, 62);
            this.TorqueRamp_textBox.MaxLength = 20;
            this.TorqueRamp_textBox.Multiline = true;
            this.TorqueRamp_textBox.Name = "TorqueRamp_textBox";
            this.TorqueRamp_textBox.Size = new System.Drawing.Size(115, 25);
            this.TorqueRamp_textBox.TabIndex = 5;
            this.TorqueRamp_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.TorqueRamp_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetTorque_textBox_KeyPress);
            this.TorqueRamp_textBox.Leave += new System.EventHandler(this.TorqueRamp_textBox_Leave);
            // 
            // label119
            // 
            this.label119.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(52, 110);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(112, 15);
            this.label119.TabIndex = 2;
            this.label119.Text = "Limit speed ▶";
            this.label119.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // TargetTorque_textBox
            // 
            this.TargetTorque_textBox.AcceptsReturn = true;
            this.TargetTorque_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TargetTorque_textBox.Location = new System.Drawing.Point(170, 12);
            this.TargetTorque_textBox.MaxLength = 20;
            this.TargetTorque_textBox.Multiline = true;
            this.TargetTorque_textBox.Name = "TargetTorque_textBox";
            this.TargetTorque_textBox.Size = new System.Drawing.Size(115, 25);
            this.TargetTorque_textBox.TabIndex = 1;
            this.TargetTorque_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.TargetTorque_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetTorque_textBox_KeyPress);
            this.TargetTorque_textBox.Leave += new System.EventHandler(this.TargetTorque_textBox_Leave);
            // 
            // label120
            // 
            this.label120.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(52, 67);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(112, 15);
            this.label120.TabIndex = 4;
            this.label120.Text = "Torque ramp ▶";
            this.label120.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // TorqueControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel26);
            this.Name = "TorqueControl";
            this.Size = new System.Drawing.Size(338, 140);
            this.Load += new System.EventHandler(this.TorqueControl_Load);
            this.panel26.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Panel panel26;
        private Label label120;
        private Label label119;
        private Label label118;
        internal System.Windows.Forms.TextBox TorqueRamp_textBox;
        internal System.Windows.Forms.TextBox LimitSpeed_textBox;
        internal System.Windows.Forms.TextBox TargetTorque_textBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}

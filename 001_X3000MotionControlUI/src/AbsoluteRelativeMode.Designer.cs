using System;

namespace X3000_MotionControlUI
{
    partial class AbsoluteRelativeMode
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.CurveType_textBox = new System.Windows.Forms.TextBox();
            this.label122 = new System.Windows.Forms.Label();
            this.Deceleration_textBox = new System.Windows.Forms.TextBox();
            this.label121 = new System.Windows.Forms.Label();
            this.Acceleration_textBox = new System.Windows.Forms.TextBox();
            this.label120 = new System.Windows.Forms.Label();
            this.TargetVelocity_textBox = new System.Windows.Forms.TextBox();
            this.label119 = new System.Windows.Forms.Label();
            this.TargetPosition_textBox = new System.Windows.Forms.TextBox();
            this.label118 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CurveType_textBox
            // 
            this.CurveType_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.CurveType_textBox.Location = new System.Drawing.Point(187, 96);
            this.CurveType_textBox.Name = "CurveType_textBox";
            this.CurveType_textBox.Size = new System.Drawing.Size(115, 25);
            this.CurveType_textBox.TabIndex = 9;
            this.CurveType_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.CurveType_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CurveType_textBox_KeyPress);
            this.CurveType_textBox.Leave += new System.EventHandler(this.CurveType_textBox_Leave);
            // 
            // label122
            // 
            this.label122.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(77, 101);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(104, 15);
            this.label122.TabIndex = 8;
            this.label122.Text = "Curve type ▶";
            this.label122.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // Deceleration_textBox
            // 
            this.Deceleration_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Deceleration_textBox.Location = new System.Drawing.Point(503, 52);
            this.Deceleration_textBox.Name = "Deceleration_textBox";
            this.Deceleration_textBox.Size = new System.Drawing.Size(109, 25);
            this.Deceleration_textBox.TabIndex = 7;
            this.Deceleration_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetPosition_textBox_KeyPress);
            this.Deceleration_textBox.Leave += new System.EventHandler(this.Deceleration_textBox_Leave);
            // 
            // label121
            // 
            this.label121.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(377, 57);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(120, 15);
            this.label121.TabIndex = 6;
            this.label121.Text = "Deceleration ▶";
            this.label121.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // Acceleration_textBox
            // 
            this.Acceleration_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Acceleration_textBox.Location = new System.Drawing.Point(187, 52);
            this.Acceleration_textBox.Name = "Acceleration_textBox";
            this.Acceleration_textBox.Size = new System.Drawing.Size(115, 25);
            this.Acceleration_textBox.TabIndex = 5;
            this.Acceleration_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetPosition_textBox_KeyPress);
            this.Acceleration_textBox.Leave += new System.EventHandler(this.Acceleration_textBox_Leave);
            // 
            // label120
            // 
            this.label120.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(61, 57);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(120, 15);
            this.label120.TabIndex = 4;
            this.label120.Text = "Acceleration ▶";
            this.label120.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // TargetVelocity_textBox
            // 
            this.TargetVelocity_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TargetVelocity_textBox.Location = new System.Drawing.Point(503, 9);
            this.TargetVelocity_textBox.Name = "TargetVelocity_textBox";
            this.TargetVelocity_textBox.Size = new System.Drawing.Size(109, 25);
            this.TargetVelocity_textBox.TabIndex = 3;
            this.TargetVelocity_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetPosition_textBox_KeyPress);
            this.TargetVelocity_textBox.Leave += new System.EventHandler(this.TargetVelocity_textBox_Leave);
            // 
            // label119
            // 
            this.label119.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(377, 14);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(120, 15);
            this.label119.TabIndex = 2;
            this.label119.Text = "Target speed ▶";
            this.label119.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // TargetPosition_textBox
            // 
            this.TargetPosition_textBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.TargetPosition_textBox.Location = new System.Drawing.Point(187, 9);
            this.TargetPosition_textBox.Name = "TargetPosition_textBox";
            this.TargetPosition_textBox.Size = new System.Drawing.Size(115, 25);
            this.TargetPosition_textBox.TabIndex = 1;
            this.TargetPosition_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetPosition_textBox_KeyPress);
            this.TargetPosition_textBox.Leave += new System.EventHandler(this.TargetPosition_textBox_Leave);
            // 
            // label118
            // 
            this.label118.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(37, 14);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(144, 15);
            this.label118.TabIndex = 0;
            this.label118.Text = "Target Position ▶";
            this.label118.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 184F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 156F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 270F));
            this.tableLayoutPanel1.Controls.Add(this.label118, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Deceleration_textBox, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.CurveType_textBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.TargetPosition_textBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.TargetVelocity_textBox, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label120, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.Acceleration_textBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label122, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label119, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label121, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(620, 131);
            this.tableLayoutPanel1.TabIndex = 10;
            this.tableLayoutPanel1.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(624, 135);
            this.panel1.TabIndex = 11;
            // 
            // AbsoluteRelativeMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.panel1);
            this.Name = "AbsoluteRelativeMode";
            this.Size = new System.Drawing.Size(624, 135);
            this.Load += new System.EventHandler(this.AbsoluteRelativeMode_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label122;
        private System.Windows.Forms.Label label121;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.Label label118;
        internal System.Windows.Forms.TextBox TargetPosition_textBox;
        internal System.Windows.Forms.TextBox CurveType_textBox;
        internal System.Windows.Forms.TextBox Deceleration_textBox;
        internal System.Windows.Forms.TextBox Acceleration_textBox;
        internal System.Windows.Forms.TextBox TargetVelocity_textBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
    }
}

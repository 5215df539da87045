using System;
using System.Drawing;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class ContinuousMotion
    {
       /// <summary>
       /// 設計工具所需的變數。
       /// </summary>
       private System.ComponentModel.IContainer components = null;

       /// <summary>
       /// 清除任何使用中的資源。
       /// </summary>
       /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
       protected override void Dispose(bool disposing)
       {
          if (disposing && (components != null))
          {
             components.Dispose();
          }
          base.Dispose(disposing);
       }

       #region 元件設計工具產生的程式碼

       /// <summary>
       /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
       /// 這個方法的內容。
       /// </summary>
       private void InitializeComponent()
       {
            this.panel26 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label119 = new System.Windows.Forms.Label();
            this.Deceleration_textBox = new System.Windows.Forms.TextBox();
            this.CurveType_textBox = new System.Windows.Forms.TextBox();
            this.label121 = new System.Windows.Forms.Label();
            this.TargetVelocity_textBox = new System.Windows.Forms.TextBox();
            this.label122 = new System.Windows.Forms.Label();
            this.label120 = new System.Windows.Forms.Label();
            this.Acceleration_textBox = new System.Windows.Forms.TextBox();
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
            this.panel26.Size = new System.Drawing.Size(534, 93);
            this.panel26.TabIndex = 17;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 122F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 195F));
            this.tableLayoutPanel1.Controls.Add(this.label119, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Deceleration_textBox, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.CurveType_textBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label121, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.TargetVelocity_textBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label122, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label120, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.Acceleration_textBox, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(530, 89);
            this.tableLayoutPanel1.TabIndex = 10;
            this.tableLayoutPanel1.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // label119
            // 
            this.label119.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(27, 14);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(120, 15);
            this.label119.TabIndex = 2;
            this.label119.Text = "Target speed ▶";
            this.label119.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // Deceleration_textBox
            // 
            this.Deceleration_textBox.AcceptsReturn = true;
            this.Deceleration_textBox.Location = new System.Drawing.Point(408, 47);
            this.Deceleration_textBox.MaxLength = 20;
            this.Deceleration_textBox.Multiline = true;
            this.Deceleration_textBox.Name = "Deceleration_textBox";
            this.Deceleration_textBox.Size = new System.Drawing.Size(115, 25);
            this.Deceleration_textBox.TabIndex = 7;
            this.Deceleration_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.Deceleration_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetVelocity_textBox_KeyPress);
            this.Deceleration_textBox.Leave += new System.EventHandler(this.Deceleration_textBox_Leave);
            // 
            // CurveType_textBox
            // 
            this.CurveType_textBox.AcceptsReturn = true;
            this.CurveType_textBox.Location = new System.Drawing.Point(153, 47);
            this.CurveType_textBox.MaxLength = 20;
            this.CurveType_textBox.Multiline = true;
            this.CurveType_textBox.Name = "CurveType_textBox";
            this.CurveType_textBox.Size = new System.Drawing.Size(115, 25);
            this.CurveType_textBox.TabIndex = 9;
            this.CurveType_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.CurveType_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetVelocity_textBox_KeyPress);
            this.CurveType_textBox.Leave += new System.EventHandler(this.CurveType_textBox_Leave);
            // 
            // label121
            // 
            this.label121.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(282, 59);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(120, 15);
            this.label121.TabIndex = 6;
            this.label121.Text = "Deceleration ▶";
            this.label121.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // TargetVelocity_textBox
            // 
            this.TargetVelocity_textBox.AcceptsReturn = true;
            this.TargetVelocity_textBox.Location = new System.Drawing.Point(153, 3);
            this.TargetVelocity_textBox.MaxLength = 20;
            this.TargetVelocity_textBox.Multiline = true;
            this.TargetVelocity_textBox.Name = "TargetVelocity_textBox";
            this.TargetVelocity_textBox.Size = new System.Drawing.Size(115, 25);
            this.TargetVelocity_textBox.TabIndex = 3;
            this.TargetVelocity_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.TargetVelocity_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetVelocity_textBox_KeyPress);
            this.TargetVelocity_textBox.Leave += new System.EventHandler(this.TargetVelocity_textBox_Leave);
            // 
            // label122
            // 
            this.label122.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(43, 59);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(104, 15);
            this.label122.TabIndex = 8;
            this.label122.Text = "Curve type ▶";
            this.label122.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // label120
            // 
            this.label120.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(282, 14);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(120, 15);
            this.label120.TabIndex = 4;
            this.label120.Text = "Acceleration ▶";
            this.label120.Click += new System.EventHandler(this.MouseGetFocus);
            // 
            // Acceleration_textBox
            // 
            this.Acceleration_textBox.AcceptsReturn = true;
            this.Acceleration_textBox.Location = new System.Drawing.Point(408, 3);
            this.Acceleration_textBox.MaxLength = 20;
            this.Acceleration_textBox.Multiline = true;
            this.Acceleration_textBox.Name = "Acceleration_textBox";
            this.Acceleration_textBox.Size = new System.Drawing.Size(115, 25);
            this.Acceleration_textBox.TabIndex = 5;
            this.Acceleration_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.Acceleration_textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TargetVelocity_textBox_KeyPress);
            this.Acceleration_textBox.Leave += new System.EventHandler(this.Acceleration_textBox_Leave);
            // 
            // ContinuousMotion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel26);
            this.Name = "ContinuousMotion";
            this.Size = new System.Drawing.Size(534, 93);
            this.Load += new System.EventHandler(this.ContinuousMotion_Load);
            this.panel26.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
       }
       #endregion

       public Motion_Control_Winform NumberDel;
       public Motion_Control_Winform TB_Leave;
       public static string TargetVelocity_Path = "DebugSet/ContinuousMotion/TargetVelocity";
       public static string Acceleration_Path = "DebugSet/ContinuousMotion/Acceleration";
       public static string Deceleration_Path = "DebugSet/ContinuousMotion/Deceleration";
       public static string CurveType_Path = "DebugSet/ContinuousMotion/CurveType";
       public string m_datapath;
       public dynamic m_BNFrameworkIntf;
       private Panel panel26;
       private Label label122;
       private Label label121;
       private Label label120;
       private Label label119;
       internal TextBox CurveType_textBox;
       internal TextBox Deceleration_textBox;
       internal TextBox Acceleration_textBox;
       internal TextBox TargetVelocity_textBox;
       private TableLayoutPanel tableLayoutPanel1;
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
	public partial class EcamCaption : UserControl, IEcamCaption
	{
		/// <summary>
		/// Suspend/Resume pairs batch layout so controls position once after setup.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox1 = new GroupBox();
			tableLayoutPanel1 = new TableLayoutPanel();
			SlaveEnd_textBox = new TextBox();
			label1 = new Label();
			label4 = new Label();
			MasterStart_textBox = new TextBox();
			SlaveStart_textBox = new TextBox();
			label3 = new Label();
			MasterEnd_textBox = new TextBox();
			label2 = new Label();
			groupBox2 = new GroupBox();
			tableLayoutPanel2 = new TableLayoutPanel();
			label5 = new Label();
			SlaveCycle_textBox5 = new TextBox();
			SmoothOver_checkBox = new CheckBox();
			groupBox3 = new GroupBox();
			Acc_checkBox = new CheckBox();
			Jerk_checkBox = new CheckBox();
			Velocity_checkBox = new CheckBox();
			Position_checkBox = new CheckBox();
			groupBox4 = new GroupBox();
			element_comBoBoxEx = new comBoBoxEx();
			label6 = new Label();
			CompileType_radioButton3 = new RadioButton();
			CompileType_radioButton2 = new RadioButton();
			CompileType_radioButton1 = new RadioButton();
			Cancel_button = new Button();
			Apply_button = new Button();
			OK_button = new Button();
			panel1 = new Panel();
			groupBox1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			groupBox2.SuspendLayout();
			tableLayoutPanel2.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox4.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			//
			// groupBox1
			//
			groupBox1.Controls.Add(tableLayoutPanel1);
			groupBox1.Location = new System.Drawing.Point(7, 12);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(615, 100);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Curve Constraints";
			//
			// tableLayoutPanel1
			//
			tableLayoutPanel1.ColumnCount = 4;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 190f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 111f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 175f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 184f));
			tableLayoutPanel1.Controls.Add(SlaveEnd_textBox, 3, 1);
			tableLayoutPanel1.Controls.Add(label1, 0, 0);
			tableLayoutPanel1.Controls.Add(label4, 2, 1);
			tableLayoutPanel1.Controls.Add(MasterStart_textBox, 1, 0);
			tableLayoutPanel1.Controls.Add(SlaveStart_textBox, 1, 1);
			tableLayoutPanel1.Controls.Add(label3, 0, 1);
			tableLayoutPanel1.Controls.Add(MasterEnd_textBox, 3, 0);
			tableLayoutPanel1.Controls.Add(label2, 2, 0);
			tableLayoutPanel1.Location = new System.Drawing.Point(6, 24);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			tableLayoutPanel1.Size = new System.Drawing.Size(603, 65);
			tableLayoutPanel1.TabIndex = 8;
			tableLayoutPanel1.Click += MouseGetFocus;
			//
			// SlaveEnd_textBox
			//
			SlaveEnd_textBox.Anchor = AnchorStyles.Left;
			SlaveEnd_textBox.Location = new System.Drawing.Point(479, 36);
			SlaveEnd_textBox.Name = "SlaveEnd_textBox";
			SlaveEnd_textBox.Size = new System.Drawing.Size(105, 25);
			SlaveEnd_textBox.TabIndex = 7;
			SlaveEnd_textBox.KeyDown += TextBox_KeyDown;
			SlaveEnd_textBox.KeyPress += SlaveEnd_textBox_KeyPress;
			SlaveEnd_textBox.Leave += SlaveEnd_textBox_Leave;
			//
			// label1
			//
			label1.Anchor = AnchorStyles.Right;
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(4, 8);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(183, 15);
			label1.TabIndex = 0;
			label1.Text = "Master start position:";
			label1.Click += MouseGetFocus;
			//
			// label4
			//
			label4.Anchor = AnchorStyles.Right;
			label4.AutoSize = true;
			label4.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			label4.Location = new System.Drawing.Point(314, 41);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(159, 15);
			label4.TabIndex = 6;
			label4.Text = "Slave end position:";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label4.Click += MouseGetFocus;
			//
			// MasterStart_textBox
			//
			MasterStart_textBox.Anchor = AnchorStyles.Left;
			MasterStart_textBox.Location = new System.Drawing.Point(193, 3);
			MasterStart_textBox.Name = "MasterStart_textBox";
			MasterStart_textBox.Size = new System.Drawing.Size(105, 25);
			MasterStart_textBox.TabIndex = 1;
			MasterStart_textBox.KeyDown += TextBox_KeyDown;
			MasterStart_textBox.KeyPress += MasterStart_textBox_KeyPress;
			MasterStart_textBox.Leave += MasterStart_textBox_Leave;
			//
			// SlaveStart_textBox
			//
			SlaveStart_textBox.Anchor = AnchorStyles.Left;
			SlaveStart_textBox.Location = new System.Drawing.Point(193, 36);
			SlaveStart_textBox.Name = "SlaveStart_textBox";
			SlaveStart_textBox.Size = new System.Drawing.Size(105, 25);
			SlaveStart_textBox.TabIndex = 5;
			SlaveStart_textBox.KeyDown += TextBox_KeyDown;
			SlaveStart_textBox.KeyPress += SlaveStart_textBox_KeyPress;
			SlaveStart_textBox.Leave += SlaveStart_textBox_Leave;
			//
			// label3
			//
			label3.Anchor = AnchorStyles.Right;
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(12, 41);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(175, 15);
			label3.TabIndex = 4;
			label3.Text = "Slave start position:";
			label3.Click += MouseGetFocus;
			//
			// MasterEnd_textBox
			//
			MasterEnd_textBox.Anchor = AnchorStyles.Left;
			MasterEnd_textBox.Location = new System.Drawing.Point(479, 3);
			MasterEnd_textBox.Name = "MasterEnd_textBox";
			MasterEnd_textBox.Size = new System.Drawing.Size(105, 25);
			MasterEnd_textBox.TabIndex = 3;
			MasterEnd_textBox.KeyDown += TextBox_KeyDown;
			MasterEnd_textBox.KeyPress += MasterEnd_textBox_KeyPress;
			MasterEnd_textBox.Leave += MasterEnd_textBox_Leave;
			//
			// label2
			//
			label2.Anchor = AnchorStyles.Right;
			label2.AutoSize = true;
			label2.BackColor = System.Drawing.SystemColors.Control;
			label2.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			label2.Location = new System.Drawing.Point(306, 8);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(167, 15);
			label2.TabIndex = 2;
			label2.Text = "Master end position:";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label2.Click += MouseGetFocus;
			//
			// groupBox2
			//
			groupBox2.Controls.Add(tableLayoutPanel2);
			groupBox2.Controls.Add(SmoothOver_checkBox);
			groupBox2.Location = new System.Drawing.Point(7, 118);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(615, 64);
			groupBox2.TabIndex = 1;
			groupBox2.TabStop = false;
			groupBox2.Text = "Period";
			//
			// tableLayoutPanel2
			//
			tableLayoutPanel2.ColumnCount = 2;
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 52.43446f));
			tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 47.56554f));
			tableLayoutPanel2.Controls.Add(label5, 0, 0);
			tableLayoutPanel2.Controls.Add(SlaveCycle_textBox5, 1, 0);
			tableLayoutPanel2.Location = new System.Drawing.Point(342, 24);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			tableLayoutPanel2.RowCount = 1;
			tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			tableLayoutPanel2.Size = new System.Drawing.Size(267, 34);
			tableLayoutPanel2.TabIndex = 3;
			tableLayoutPanel2.Click += MouseGetFocus;
			//
			// label5
			//
			label5.Anchor = AnchorStyles.Right;
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(26, 9);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(111, 15);
			label5.TabIndex = 1;
			label5.Text = "Slave period:";
			label5.Click += MouseGetFocus;
			//
			// SlaveCycle_textBox5
			//
			SlaveCycle_textBox5.Anchor = AnchorStyles.Left;
			SlaveCycle_textBox5.Location = new System.Drawing.Point(143, 4);
			SlaveCycle_textBox5.Name = "SlaveCycle_textBox5";
			SlaveCycle_textBox5.Size = new System.Drawing.Size(107, 25);
			SlaveCycle_textBox5.TabIndex = 2;
			SlaveCycle_textBox5.KeyDown += TextBox_KeyDown;
			SlaveCycle_textBox5.KeyPress += SlaveCycle_textBox5_KeyPress;
			SlaveCycle_textBox5.Leave += SlaveCycle_textBox5_Leave;
			//
			// SmoothOver_checkBox
			//
			SmoothOver_checkBox.AutoSize = true;
			SmoothOver_checkBox.Location = new System.Drawing.Point(19, 24);
			SmoothOver_checkBox.Name = "SmoothOver_checkBox";
			SmoothOver_checkBox.Size = new System.Drawing.Size(165, 19);
			SmoothOver_checkBox.TabIndex = 0;
			SmoothOver_checkBox.Text = "Smooth transition";
			SmoothOver_checkBox.UseVisualStyleBackColor = true;
			SmoothOver_checkBox.CheckedChanged += SmoothOver_checkBox_CheckedChanged;
			//
			// groupBox3
			//
			groupBox3.Controls.Add(Acc_checkBox);
			groupBox3.Controls.Add(Jerk_checkBox);
			groupBox3.Controls.Add(Velocity_checkBox);
			groupBox3.Controls.Add(Position_checkBox);
			groupBox3.Location = new System.Drawing.Point(7, 188);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(615, 77);
			groupBox3.TabIndex = 2;
			groupBox3.TabStop = false;
			groupBox3.Text = "Continuity Requirements";
			//
			// Acc_checkBox
			//
			Acc_checkBox.AutoSize = true;
			Acc_checkBox.Location = new System.Drawing.Point(338, 39);
			Acc_checkBox.Name = "Acc_checkBox";
			Acc_checkBox.Size = new System.Drawing.Size(125, 19);
			Acc_checkBox.TabIndex = 3;
			Acc_checkBox.Text = "Acceleration";
			Acc_checkBox.UseVisualStyleBackColor = true;
			Acc_checkBox.CheckedChanged += Acc_checkBox_CheckedChanged;
			//
			// Jerk_checkBox
			//
			Jerk_checkBox.AutoSize = true;
			Jerk_checkBox.Location = new System.Drawing.Point(523, 39);
			Jerk_checkBox.Name = "Jerk_checkBox";
			Jerk_checkBox.Size = new System.Drawing.Size(61, 19);
			Jerk_checkBox.TabIndex = 2;
			Jerk_checkBox.Text = "Jerk";
			Jerk_checkBox.UseVisualStyleBackColor = true;
			Jerk_checkBox.CheckedChanged += Jerk_checkBox_CheckedChanged;
			//
			// Velocity_checkBox
			//
			Velocity_checkBox.AutoSize = true;
			Velocity_checkBox.Location = new System.Drawing.Point(178, 39);
			Velocity_checkBox.Name = "Velocity_checkBox";
			Velocity_checkBox.Size = new System.Drawing.Size(69, 19);
			Velocity_checkBox.TabIndex = 1;
			Velocity_checkBox.Text = "Speed";
			Velocity_checkBox.UseVisualStyleBackColor = true;
			Velocity_checkBox.CheckedChanged += Velocity_checkBox_CheckedChanged;
			//
			// Position_checkBox
			//
			Position_checkBox.AutoSize = true;
			Position_checkBox.Location = new System.Drawing.Point(10, 39);
			Position_checkBox.Name = "Position_checkBox";
			Position_checkBox.Size = new System.Drawing.Size(93, 19);
			Position_checkBox.TabIndex = 0;
			Position_checkBox.Text = "Position";
			Position_checkBox.UseVisualStyleBackColor = true;
			Position_checkBox.CheckedChanged += Position_checkBox_CheckedChanged;
			//
			// groupBox4
			//
			groupBox4.BackColor = System.Drawing.SystemColors.ButtonShadow;
			groupBox4.Controls.Add(element_comBoBoxEx);
			groupBox4.Controls.Add(label6);
			groupBox4.Controls.Add(CompileType_radioButton3);
			groupBox4.Controls.Add(CompileType_radioButton2);
			groupBox4.Controls.Add(CompileType_radioButton1);
			groupBox4.Location = new System.Drawing.Point(7, 271);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new System.Drawing.Size(561, 12);
			groupBox4.TabIndex = 3;
			groupBox4.TabStop = false;
			groupBox4.Text = "编译类型";
			groupBox4.Visible = false;
			//
			// element_comBoBoxEx
			//
			element_comBoBoxEx.DrawMode = DrawMode.OwnerDrawFixed;
			element_comBoBoxEx.DropDownStyle = ComboBoxStyle.DropDownList;
			element_comBoBoxEx.FormattingEnabled = true;
			element_comBoBoxEx.Items.AddRange(new object[] { "128", "256" });
			element_comBoBoxEx.Location = new System.Drawing.Point(408, 45);
			element_comBoBoxEx.Name = "element_comBoBoxEx";
			element_comBoBoxEx.Size = new System.Drawing.Size(121, 26);
			element_comBoBoxEx.TabIndex = 4;
			element_comBoBoxEx.DrawItem += Element_comBoBoxEx_DrawItem;
			element_comBoBoxEx.SelectedIndexChanged += Element_comBoBoxEx_SelectedIndexChanged;
			//
			// label6
			//
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(349, 52);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(52, 15);
			label6.TabIndex = 3;
			label6.Text = "元素：";
			//
			// CompileType_radioButton3
			//
			CompileType_radioButton3.AutoSize = true;
			CompileType_radioButton3.Enabled = false;
			CompileType_radioButton3.Location = new System.Drawing.Point(10, 75);
			CompileType_radioButton3.Name = "CompileType_radioButton3";
			CompileType_radioButton3.Size = new System.Drawing.Size(103, 19);
			CompileType_radioButton3.TabIndex = 2;
			CompileType_radioButton3.TabStop = true;
			CompileType_radioButton3.Text = "二维点数组";
			CompileType_radioButton3.UseVisualStyleBackColor = true;
			CompileType_radioButton3.CheckedChanged += CompileType_radioButton1_CheckedChanged;
			//
			// CompileType_radioButton2
			//
			CompileType_radioButton2.AutoSize = true;
			CompileType_radioButton2.Enabled = false;
			CompileType_radioButton2.Location = new System.Drawing.Point(10, 50);
			CompileType_radioButton2.Name = "CompileType_radioButton2";
			CompileType_radioButton2.Size = new System.Drawing.Size(103, 19);
			CompileType_radioButton2.TabIndex = 1;
			CompileType_radioButton2.TabStop = true;
			CompileType_radioButton2.Text = "一维点数组";
			CompileType_radioButton2.UseVisualStyleBackColor = true;
			CompileType_radioButton2.CheckedChanged += CompileType_radioButton1_CheckedChanged;
			//
			// CompileType_radioButton1
			//
			CompileType_radioButton1.AutoSize = true;
			CompileType_radioButton1.Location = new System.Drawing.Point(10, 25);
			CompileType_radioButton1.Name = "CompileType_radioButton1";
			CompileType_radioButton1.Size = new System.Drawing.Size(135, 19);
			CompileType_radioButton1.TabIndex = 0;
			CompileType_radioButton1.TabStop = true;
			CompileType_radioButton1.Text = "多项式（XYVA）";
			CompileType_radioButton1.UseVisualStyleBackColor = true;
			CompileType_radioButton1.CheckedChanged += CompileType_radioButton1_CheckedChanged;
			//
			// Cancel_button
			//
			Cancel_button.Location = new System.Drawing.Point(437, 292);
			Cancel_button.Name = "Cancel_button";
			Cancel_button.Size = new System.Drawing.Size(87, 30);
			Cancel_button.TabIndex = 4;
			Cancel_button.Text = "Cancel(C)";
			Cancel_button.UseVisualStyleBackColor = true;
			Cancel_button.MouseClick += Cancel_button_MouseClick;
			//
			// Apply_button
			//
			Apply_button.Location = new System.Drawing.Point(530, 292);
			Apply_button.Name = "Apply_button";
			Apply_button.Size = new System.Drawing.Size(86, 30);
			Apply_button.TabIndex = 5;
			Apply_button.Text = "Apply(A)";
			Apply_button.UseVisualStyleBackColor = true;
			//
			// OK_button
			//
			OK_button.Location = new System.Drawing.Point(340, 293);
			OK_button.Name = "OK_button";
			OK_button.Size = new System.Drawing.Size(91, 30);
			OK_button.TabIndex = 6;
			OK_button.Text = "OK(O)";
			OK_button.UseVisualStyleBackColor = true;
			OK_button.MouseClick += OK_button_MouseClick;
			//
			// panel1
			//
			panel1.Controls.Add(groupBox1);
			panel1.Controls.Add(groupBox4);
			panel1.Controls.Add(OK_button);
			panel1.Controls.Add(Apply_button);
			panel1.Controls.Add(groupBox2);
			panel1.Controls.Add(Cancel_button);
			panel1.Controls.Add(groupBox3);
			panel1.Location = new System.Drawing.Point(3, 3);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(632, 330);
			panel1.TabIndex = 7;
			panel1.Click += MouseGetFocus;
			//
			// EcamCaption
			//
			AutoScaleDimensions = new System.Drawing.SizeF(8f, 15f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = true;
			Controls.Add(panel1);
			Name = "EcamCaption";
			Size = new System.Drawing.Size(638, 336);
			Click += MouseGetFocus;
			groupBox1.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			tableLayoutPanel2.ResumeLayout(false);
			tableLayoutPanel2.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			groupBox4.ResumeLayout(false);
			groupBox4.PerformLayout();
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}

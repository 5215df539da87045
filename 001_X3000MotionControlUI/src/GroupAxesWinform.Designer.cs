using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class GroupAxesWinform : System.Windows.Forms.UserControl, IGroupAxesWinform
    {
        private void InitializeComponent()
        {
            // 初始化各组件的实例
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            timer1 = new System.Windows.Forms.Timer(components)
            {
                Interval = 50
            };
            timer2 = new System.Windows.Forms.Timer(components);
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            panel1 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            group_axis_tabControl = new System.Windows.Forms.TabControl();
            #region BasicParameters
            BasicParameters = new System.Windows.Forms.TabPage();
            BasicParameters_pictureBox = new System.Windows.Forms.PictureBox();
            panel3 = new System.Windows.Forms.Panel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            label10 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            comBoBoxEx5 = new comBoBoxEx();
            comBoBoxEx4 = new comBoBoxEx();
            comBoBoxEx3 = new comBoBoxEx();
            label7 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            comBoBoxEx2 = new comBoBoxEx();
            label6 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            IDOfKinematic_textBox = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            TypeOfKinematics_comBoBoxEx1 = new comBoBoxEx();
            label5 = new System.Windows.Forms.Label();
            #endregion
            #region Interconnection
            Interconnection = new System.Windows.Forms.TabPage();
            Interconnection_pictureBox = new System.Windows.Forms.PictureBox();
            KinAxesName_groupBox = new System.Windows.Forms.GroupBox();
            KinAxesName_dataGridView = new System.Windows.Forms.DataGridView();
            LogicAxisDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            MappingAxisDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            GantrySlaveAxisDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            DeviationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            UseGantry = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            label11 = new System.Windows.Forms.Label();
            #endregion
            #region Geometry
            Geometry = new System.Windows.Forms.TabPage();
            GeometryNote_label = new System.Windows.Forms.Label();
            Geometry_pictureBox = new System.Windows.Forms.PictureBox();
            Geometry_joinUserControl_panel = new System.Windows.Forms.Panel();
            #endregion
            #region Dynamics
            Dynamics = new System.Windows.Forms.TabPage();
            DynamicsSelect_comBoBoxEx = new comBoBoxEx();
            DynamicJoin_panel = new System.Windows.Forms.Panel();
            label12 = new System.Windows.Forms.Label();
            #endregion
            #region Workpiece Coordinate System
            ObjectCoordinateSystem = new System.Windows.Forms.TabPage();
            label40 = new System.Windows.Forms.Label();
            label39 = new System.Windows.Forms.Label();
            label38 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            ObjectCoordinateSystemTurn_C_textBox = new System.Windows.Forms.TextBox();
            label28 = new System.Windows.Forms.Label();
            ObjectCoordinateSystemTurn_B_textBox = new System.Windows.Forms.TextBox();
            label27 = new System.Windows.Forms.Label();
            ObjectCoordinateSystemTurn_A_textBox = new System.Windows.Forms.TextBox();
            label26 = new System.Windows.Forms.Label();
            label25 = new System.Windows.Forms.Label();
            ObjectCoordinateSystemPos_Z_textBox = new System.Windows.Forms.TextBox();
            label24 = new System.Windows.Forms.Label();
            ObjectCoordinateSystemPos_Y_textBox = new System.Windows.Forms.TextBox();
            label23 = new System.Windows.Forms.Label();
            ObjectCoordinateSystemPos_X_textBox = new System.Windows.Forms.TextBox();
            label22 = new System.Windows.Forms.Label();
            label21 = new System.Windows.Forms.Label();
            #endregion
            #region Tool Coordinate System
            ToolCoordinateSystem = new System.Windows.Forms.TabPage();
            label37 = new System.Windows.Forms.Label();
            label36 = new System.Windows.Forms.Label();
            label35 = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            ToolTurn_C_textBox = new System.Windows.Forms.TextBox();
            label18 = new System.Windows.Forms.Label();
            ToolTurn_B_textBox = new System.Windows.Forms.TextBox();
            label17 = new System.Windows.Forms.Label();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            ToolTurn_A_textBox = new System.Windows.Forms.TextBox();
            label34 = new System.Windows.Forms.Label();
            label29 = new System.Windows.Forms.Label();
            ToolPos_Z_textBox = new System.Windows.Forms.TextBox();
            label30 = new System.Windows.Forms.Label();
            ToolPos_Y_textBox = new System.Windows.Forms.TextBox();
            label31 = new System.Windows.Forms.Label();
            ToolPos_X_textBox = new System.Windows.Forms.TextBox();
            label32 = new System.Windows.Forms.Label();
            label33 = new System.Windows.Forms.Label();
            #endregion

            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel1.SuspendLayout();
            group_axis_tabControl.SuspendLayout();
            BasicParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(BasicParameters_pictureBox)).BeginInit();
            panel3.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            panel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            Interconnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(Interconnection_pictureBox)).BeginInit();
            KinAxesName_groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(KinAxesName_dataGridView)).BeginInit();
            Geometry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(Geometry_pictureBox)).BeginInit();
            Dynamics.SuspendLayout();
            ObjectCoordinateSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ToolCoordinateSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.BackColor = System.Drawing.Color.SteelBlue;
            splitContainer1.Panel1.Controls.Add(panel1);
            splitContainer1.Panel1.Paint += SplitContainer1_Panel1_Paint;
            splitContainer1.Panel1MinSize = 50;
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(group_axis_tabControl);
            splitContainer1.Panel2MinSize = 50;
            splitContainer1.Size = new System.Drawing.Size(1175, 950);
            splitContainer1.SplitterDistance = 66;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            panel1.ForeColor = System.Drawing.Color.White;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1175, 66);
            panel1.TabIndex = 0;
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            label1.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold);
            label1.ForeColor = System.Drawing.Color.White;
            label1.Location = new System.Drawing.Point(351, 4);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(457, 56);
            label1.TabIndex = 0;
            label1.Text = "Axes Group Configuration";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // group_axis_tabControl
            // 
            group_axis_tabControl.Controls.Add(BasicParameters);
            group_axis_tabControl.Controls.Add(Interconnection);
            group_axis_tabControl.Controls.Add(Geometry);
            group_axis_tabControl.Controls.Add(Dynamics);
            group_axis_tabControl.Controls.Add(ObjectCoordinateSystem);
            group_axis_tabControl.Controls.Add(ToolCoordinateSystem);
            group_axis_tabControl.Cursor = Cursors.Hand;
            group_axis_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            group_axis_tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            group_axis_tabControl.Font = new System.Drawing.Font("宋体", 10F);
            group_axis_tabControl.HotTrack = true;
            group_axis_tabControl.ImeMode = System.Windows.Forms.ImeMode.Off;
            group_axis_tabControl.ItemSize = new System.Drawing.Size(140, 40);
            group_axis_tabControl.Location = new System.Drawing.Point(0, 0);
            group_axis_tabControl.Margin = new System.Windows.Forms.Padding(8);
            group_axis_tabControl.Multiline = true;
            group_axis_tabControl.Name = "group_axis_tabControl";
            group_axis_tabControl.Padding = new System.Drawing.Point(5, 5);
            group_axis_tabControl.SelectedIndex = 0;
            group_axis_tabControl.ShowToolTips = true;
            group_axis_tabControl.Size = new System.Drawing.Size(1175, 883);
            group_axis_tabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            group_axis_tabControl.TabIndex = 0;
            group_axis_tabControl.DrawItem += TabControl1_DrawItem;
            group_axis_tabControl.Selected += Group_axis_tabControl_Selected;
            group_axis_tabControl.MouseLeave += Group_axis_tabControl_MouseLeave;
            group_axis_tabControl.MouseMove += Group_axis_tabControl_MouseMove;
            // 
            // BasicParameters
            // 
            BasicParameters.AutoScroll = true;
            BasicParameters.BackColor = System.Drawing.Color.White;
            BasicParameters.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            BasicParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            BasicParameters.Controls.Add(BasicParameters_pictureBox);
            BasicParameters.Controls.Add(panel3);
            BasicParameters.Controls.Add(panel2);
            BasicParameters.Controls.Add(label5);
            BasicParameters.Cursor = System.Windows.Forms.Cursors.Arrow;
            BasicParameters.Location = new System.Drawing.Point(4, 44);
            BasicParameters.Name = "BasicParameters";
            BasicParameters.Size = new System.Drawing.Size(1167, 835);
            BasicParameters.TabIndex = 1;
            BasicParameters.Text = "Basic parameters";
            // 
            // BasicParameters_pictureBox
            // 
            BasicParameters_pictureBox.Location = new System.Drawing.Point(387, 6);
            BasicParameters_pictureBox.Name = "BasicParameters_pictureBox";
            BasicParameters_pictureBox.Size = new System.Drawing.Size(676, 439);
            BasicParameters_pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            BasicParameters_pictureBox.TabIndex = 8;
            BasicParameters_pictureBox.TabStop = false;
            // 
            // panel3
            // 
            panel3.Controls.Add(tableLayoutPanel2);
            panel3.Controls.Add(label6);
            panel3.Location = new System.Drawing.Point(6, 195);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(372, 320);
            panel3.TabIndex = 7;
            panel3.Visible = false;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(label10, 0, 6);
            tableLayoutPanel2.Controls.Add(label9, 0, 4);
            tableLayoutPanel2.Controls.Add(comBoBoxEx5, 0, 7);
            tableLayoutPanel2.Controls.Add(comBoBoxEx4, 0, 5);
            tableLayoutPanel2.Controls.Add(comBoBoxEx3, 0, 1);
            tableLayoutPanel2.Controls.Add(label7, 0, 0);
            tableLayoutPanel2.Controls.Add(label8, 0, 2);
            tableLayoutPanel2.Controls.Add(comBoBoxEx2, 0, 3);
            tableLayoutPanel2.Location = new System.Drawing.Point(64, 59);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 8;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            tableLayoutPanel2.Size = new System.Drawing.Size(258, 258);
            tableLayoutPanel2.TabIndex = 6;
            // 
            // label10
            // 
            label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(3, 207);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(161, 17);
            label10.TabIndex = 8;
            label10.Text = "Angular velocity:";
            // 
            // label9
            // 
            label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label9.AutoSize = true;
            label9.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            label9.Location = new System.Drawing.Point(3, 143);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(62, 17);
            label9.TabIndex = 8;
            label9.Text = "Angle:";
            // 
            // comBoBoxEx5
            // 
            comBoBoxEx5.BackColor = System.Drawing.Color.PowderBlue;
            comBoBoxEx5.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            comBoBoxEx5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comBoBoxEx5.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            comBoBoxEx5.FormattingEnabled = true;
            comBoBoxEx5.Location = new System.Drawing.Point(3, 227);
            comBoBoxEx5.Name = "comBoBoxEx5";
            comBoBoxEx5.Size = new System.Drawing.Size(250, 28);
            comBoBoxEx5.TabIndex = 8;
            comBoBoxEx5.DrawItem += ComboBox_DrawItem;
            // 
            // comBoBoxEx4
            // 
            comBoBoxEx4.BackColor = System.Drawing.Color.PowderBlue;
            comBoBoxEx4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            comBoBoxEx4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comBoBoxEx4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            comBoBoxEx4.FormattingEnabled = true;
            comBoBoxEx4.Location = new System.Drawing.Point(3, 163);
            comBoBoxEx4.Name = "comBoBoxEx4";
            comBoBoxEx4.Size = new System.Drawing.Size(250, 28);
            comBoBoxEx4.TabIndex = 8;
            comBoBoxEx4.DrawItem += ComboBox_DrawItem;
            // 
            // comBoBoxEx3
            // 
            comBoBoxEx3.BackColor = System.Drawing.Color.PowderBlue;
            comBoBoxEx3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            comBoBoxEx3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comBoBoxEx3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            comBoBoxEx3.FormattingEnabled = true;
            comBoBoxEx3.Location = new System.Drawing.Point(3, 35);
            comBoBoxEx3.Name = "comBoBoxEx3";
            comBoBoxEx3.Size = new System.Drawing.Size(250, 28);
            comBoBoxEx3.TabIndex = 8;
            comBoBoxEx3.DrawItem += ComboBox_DrawItem;
            // 
            // label7
            // 
            label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label7.AutoSize = true;
            label7.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            label7.Location = new System.Drawing.Point(3, 15);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(89, 17);
            label7.TabIndex = 1;
            label7.Text = "Position:";
            // 
            // label8
            // 
            label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label8.AutoSize = true;
            label8.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            label8.Location = new System.Drawing.Point(3, 79);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(89, 17);
            label8.TabIndex = 2;
            label8.Text = "Velocity:";
            // 
            // comBoBoxEx2
            // 
            comBoBoxEx2.BackColor = System.Drawing.Color.PowderBlue;
            comBoBoxEx2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            comBoBoxEx2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comBoBoxEx2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            comBoBoxEx2.FormattingEnabled = true;
            comBoBoxEx2.Location = new System.Drawing.Point(3, 99);
            comBoBoxEx2.Name = "comBoBoxEx2";
            comBoBoxEx2.Size = new System.Drawing.Size(250, 28);
            comBoBoxEx2.TabIndex = 3;
            comBoBoxEx2.DrawItem += ComboBox_DrawItem;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label6.ForeColor = System.Drawing.Color.Navy;
            label6.Location = new System.Drawing.Point(3, 15);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(190, 22);
            label6.TabIndex = 5;
            label6.Text = "Unit of measure";
            // 
            // panel2
            // 
            panel2.Controls.Add(label2);
            panel2.Controls.Add(tableLayoutPanel1);
            panel2.Location = new System.Drawing.Point(6, 6);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(372, 174);
            panel2.TabIndex = 6;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label2.ForeColor = System.Drawing.Color.Navy;
            label2.Location = new System.Drawing.Point(3, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(214, 22);
            label2.TabIndex = 3;
            label2.Text = "Motion parameters";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(IDOfKinematic_textBox, 0, 1);
            tableLayoutPanel1.Controls.Add(label3, 0, 0);
            tableLayoutPanel1.Controls.Add(label4, 0, 2);
            tableLayoutPanel1.Controls.Add(TypeOfKinematics_comBoBoxEx1, 0, 3);
            tableLayoutPanel1.Location = new System.Drawing.Point(64, 40);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.Size = new System.Drawing.Size(258, 128);
            tableLayoutPanel1.TabIndex = 4;
            // 
            // IDOfKinematic_textBox
            // 
            IDOfKinematic_textBox.Enabled = false;
            IDOfKinematic_textBox.Location = new System.Drawing.Point(3, 35);
            IDOfKinematic_textBox.Name = "IDOfKinematic_textBox";
            IDOfKinematic_textBox.Size = new System.Drawing.Size(250, 27);
            IDOfKinematic_textBox.TabIndex = 0;
            // 
            // label3
            // 
            label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 15);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(152, 17);
            label3.TabIndex = 1;
            label3.Text = "ID of kinematic:";
            // 
            // label4
            // 
            label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 79);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(170, 17);
            label4.TabIndex = 2;
            label4.Text = "Type of kinematic:";
            // 
            // TypeOfKinematics_comBoBoxEx1
            // 
            TypeOfKinematics_comBoBoxEx1.AutoCompleteCustomSource.AddRange(new string[] {
            "<Undistributed>"});
            TypeOfKinematics_comBoBoxEx1.BackColor = System.Drawing.Color.PowderBlue;
            TypeOfKinematics_comBoBoxEx1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            TypeOfKinematics_comBoBoxEx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            TypeOfKinematics_comBoBoxEx1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            TypeOfKinematics_comBoBoxEx1.FormattingEnabled = true;
            TypeOfKinematics_comBoBoxEx1.Items.AddRange(new object[] {
            "KIN_NONE",
            "KIN_GANTRY3",
            "KIN_GANTRY3_C"});
            TypeOfKinematics_comBoBoxEx1.Location = new System.Drawing.Point(3, 99);
            TypeOfKinematics_comBoBoxEx1.Name = "TypeOfKinematics_comBoBoxEx1";
            TypeOfKinematics_comBoBoxEx1.Size = new System.Drawing.Size(250, 28);
            TypeOfKinematics_comBoBoxEx1.TabIndex = 3;
            TypeOfKinematics_comBoBoxEx1.DrawItem += ComboBox_DrawItem;
            TypeOfKinematics_comBoBoxEx1.SelectedIndexChanged += TypeOfKinematics_comBoBoxEx1_SelectedIndexChanged;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(13, 251);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(0, 17);
            label5.TabIndex = 5;
            // 
            // Interconnection
            // 
            Interconnection.AutoScroll = true;
            Interconnection.BackColor = System.Drawing.Color.Transparent;
            Interconnection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            Interconnection.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Interconnection.Controls.Add(Interconnection_pictureBox);
            Interconnection.Controls.Add(KinAxesName_groupBox);
            Interconnection.Controls.Add(label11);
            Interconnection.Cursor = System.Windows.Forms.Cursors.Arrow;
            Interconnection.Location = new System.Drawing.Point(4, 44);
            Interconnection.Margin = new System.Windows.Forms.Padding(0);
            Interconnection.Name = "Interconnection";
            Interconnection.Size = new System.Drawing.Size(1167, 835);
            Interconnection.TabIndex = 2;
            Interconnection.Text = "Interconnection";
            Interconnection.UseVisualStyleBackColor = true;
            // 
            // Interconnection_pictureBox
            // 
            Interconnection_pictureBox.Location = new System.Drawing.Point(29, 114);
            Interconnection_pictureBox.Name = "Interconnection_pictureBox";
            Interconnection_pictureBox.Size = new System.Drawing.Size(569, 350);
            Interconnection_pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            Interconnection_pictureBox.TabIndex = 9;
            Interconnection_pictureBox.TabStop = false;
            // 
            // KinAxesName_groupBox
            // 
            KinAxesName_groupBox.AutoSize = true;
            KinAxesName_groupBox.Controls.Add(KinAxesName_dataGridView);
            KinAxesName_groupBox.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            KinAxesName_groupBox.ForeColor = System.Drawing.Color.SlateGray;
            KinAxesName_groupBox.Location = new System.Drawing.Point(29, 43);
            KinAxesName_groupBox.Name = "KinAxesName_groupBox";
            KinAxesName_groupBox.Size = new System.Drawing.Size(773, 65);
            KinAxesName_groupBox.TabIndex = 8;
            KinAxesName_groupBox.TabStop = false;
            KinAxesName_groupBox.Text = "KinAxesName";
            KinAxesName_groupBox.SizeChanged += KinAxesName_groupBox_SizeChanged;
            // 
            // KinAxesName_dataGridView
            // 
            KinAxesName_dataGridView.AllowUserToAddRows = false;
            KinAxesName_dataGridView.AllowUserToDeleteRows = false;
            KinAxesName_dataGridView.AllowUserToResizeColumns = false;
            KinAxesName_dataGridView.AllowUserToResizeRows = false;
            KinAxesName_dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            KinAxesName_dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            KinAxesName_dataGridView.BackgroundColor = System.Drawing.Color.White;
            KinAxesName_dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.SteelBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            KinAxesName_dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            KinAxesName_dataGridView.ColumnHeadersHeight = 26;
            KinAxesName_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            KinAxesName_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            LogicAxisDataGridViewTextBoxColumn,
            MappingAxisDataGridViewComboBoxColumn,
            GantrySlaveAxisDataGridViewComboBoxColumn,
            DeviationDataGridViewTextBoxColumn,
            UseGantry});
            KinAxesName_dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
            KinAxesName_dataGridView.EnableHeadersVisualStyles = false;
            KinAxesName_dataGridView.GridColor = System.Drawing.Color.DarkGray;
            KinAxesName_dataGridView.Location = new System.Drawing.Point(3, 23);
            KinAxesName_dataGridView.MultiSelect = false;
            KinAxesName_dataGridView.Name = "KinAxesName_dataGridView";
            KinAxesName_dataGridView.RowHeadersVisible = false;
            KinAxesName_dataGridView.RowHeadersWidth = 45;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            KinAxesName_dataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
            KinAxesName_dataGridView.RowTemplate.Height = 27;
            KinAxesName_dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            KinAxesName_dataGridView.Size = new System.Drawing.Size(767, 39);
            KinAxesName_dataGridView.TabIndex = 2;
            KinAxesName_dataGridView.CellClick += KinAxesName_dataGridView_CellClick1;
            KinAxesName_dataGridView.CellContentClick += KinAxesName_dataGridView_CellContentClick;
            KinAxesName_dataGridView.CellContentDoubleClick += KinAxesName_dataGridView_CellContentDoubleClick;
            KinAxesName_dataGridView.CellEnter += KinAxesName_dataGridView_CellEnter;
            KinAxesName_dataGridView.CellValueChanged += KinAxesName_dataGridView_CellValueChanged;
            KinAxesName_dataGridView.EditingControlShowing += KinAxesName_dataGridView_EditingControlShowing;
            KinAxesName_dataGridView.DoubleClick += KinAxesName_dataGridView_DoubleClick;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            // 
            // LogicAxisDataGridViewTextBoxColumn
            // 
            LogicAxisDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            LogicAxisDataGridViewTextBoxColumn.Frozen = true;
            LogicAxisDataGridViewTextBoxColumn.HeaderText = "Logic Axis";
            LogicAxisDataGridViewTextBoxColumn.Name = "LogicAxisDataGridViewTextBoxColumn";
            LogicAxisDataGridViewTextBoxColumn.ReadOnly = true;
            LogicAxisDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            LogicAxisDataGridViewTextBoxColumn.Width = 114;
            // 
            // MappingAxisDataGridViewComboBoxColumn
            // 
            MappingAxisDataGridViewComboBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            MappingAxisDataGridViewComboBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            MappingAxisDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            MappingAxisDataGridViewComboBoxColumn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            MappingAxisDataGridViewComboBoxColumn.HeaderText = "Mapping Master Axis";
            MappingAxisDataGridViewComboBoxColumn.Items.AddRange(new object[] {
            "<Undistributed>"});
            MappingAxisDataGridViewComboBoxColumn.Name = "MappingAxisDataGridViewComboBoxColumn";
            MappingAxisDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            MappingAxisDataGridViewComboBoxColumn.Width = 210;
            // 
            // GantrySlaveAxisDataGridViewComboBoxColumn
            // 
            GantrySlaveAxisDataGridViewComboBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            GantrySlaveAxisDataGridViewComboBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            GantrySlaveAxisDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            GantrySlaveAxisDataGridViewComboBoxColumn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            GantrySlaveAxisDataGridViewComboBoxColumn.HeaderText = "Gantry Slave Axis";
            GantrySlaveAxisDataGridViewComboBoxColumn.Items.AddRange(new object[] {
            "<Undistributed>"});
            GantrySlaveAxisDataGridViewComboBoxColumn.Name = "GantrySlaveAxisDataGridViewComboBoxColumn";
            GantrySlaveAxisDataGridViewComboBoxColumn.Width = 200;
            // 
            // DeviationDataGridViewTextBoxColumn
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            DeviationDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            DeviationDataGridViewTextBoxColumn.HeaderText = "Deviation";
            DeviationDataGridViewTextBoxColumn.Name = "DeviationDataGridViewTextBoxColumn";
            DeviationDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            DeviationDataGridViewTextBoxColumn.Width = 104;
            // 
            // UseGantry
            // 
            UseGantry.HeaderText = "Use Gantry";
            UseGantry.Name = "UseGantry";
            UseGantry.Width = 114;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label11.ForeColor = System.Drawing.Color.Navy;
            label11.Location = new System.Drawing.Point(3, 9);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(286, 22);
            label11.TabIndex = 0;
            label11.Text = "Movement mechanism axes";
            // 
            // Geometry
            // 
            Geometry.AutoScroll = true;
            Geometry.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            Geometry.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Geometry.Controls.Add(GeometryNote_label);
            Geometry.Controls.Add(Geometry_pictureBox);
            Geometry.Controls.Add(Geometry_joinUserControl_panel);
            Geometry.Cursor = System.Windows.Forms.Cursors.Arrow;
            Geometry.Location = new System.Drawing.Point(4, 44);
            Geometry.Name = "Geometry";
            Geometry.Padding = new System.Windows.Forms.Padding(3);
            Geometry.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Geometry.Size = new System.Drawing.Size(1167, 835);
            Geometry.TabIndex = 0;
            Geometry.Text = "Geometry";
            Geometry.UseVisualStyleBackColor = true;
            // 
            // GeometryNote_label
            // 
            GeometryNote_label.AutoSize = true;
            GeometryNote_label.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold);
            GeometryNote_label.ForeColor = System.Drawing.Color.Navy;
            GeometryNote_label.Location = new System.Drawing.Point(222, 188);
            GeometryNote_label.Name = "GeometryNote_label";
            GeometryNote_label.Size = new System.Drawing.Size(621, 30);
            GeometryNote_label.TabIndex = 1;
            GeometryNote_label.Text = "Please select the type of kinematics !";
            // 
            // Geometry_pictureBox
            // 
            Geometry_pictureBox.Location = new System.Drawing.Point(458, 6);
            Geometry_pictureBox.Name = "Geometry_pictureBox";
            Geometry_pictureBox.Size = new System.Drawing.Size(666, 418);
            Geometry_pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            Geometry_pictureBox.TabIndex = 2;
            Geometry_pictureBox.TabStop = false;
            // 
            // Geometry_joinUserControl_panel
            // 
            Geometry_joinUserControl_panel.Font = new System.Drawing.Font("宋体", 9F);
            Geometry_joinUserControl_panel.Location = new System.Drawing.Point(6, 6);
            Geometry_joinUserControl_panel.Name = "Geometry_joinUserControl_panel";
            Geometry_joinUserControl_panel.Size = new System.Drawing.Size(446, 803);
            Geometry_joinUserControl_panel.TabIndex = 0;
            // 
            // Dynamics
            // 
            Dynamics.AutoScroll = true;
            Dynamics.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            Dynamics.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Dynamics.Controls.Add(DynamicsSelect_comBoBoxEx);
            Dynamics.Controls.Add(DynamicJoin_panel);
            Dynamics.Controls.Add(label12);
            Dynamics.Cursor = System.Windows.Forms.Cursors.Arrow;
            Dynamics.Location = new System.Drawing.Point(4, 44);
            Dynamics.Name = "Dynamics";
            Dynamics.Size = new System.Drawing.Size(1167, 835);
            Dynamics.TabIndex = 4;
            Dynamics.Text = "Kinematics";
            Dynamics.UseVisualStyleBackColor = true;
            // 
            // DynamicsSelect_comBoBoxEx
            // 
            DynamicsSelect_comBoBoxEx.AutoCompleteCustomSource.AddRange(new string[] {
            "Kinematic mechanism movement"});
            DynamicsSelect_comBoBoxEx.BackColor = System.Drawing.Color.PowderBlue;
            DynamicsSelect_comBoBoxEx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            DynamicsSelect_comBoBoxEx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            DynamicsSelect_comBoBoxEx.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            DynamicsSelect_comBoBoxEx.FormattingEnabled = true;
            DynamicsSelect_comBoBoxEx.Items.AddRange(new object[] {
            "Kinematic mechanism movement",
            "Positioning motion"});
            DynamicsSelect_comBoBoxEx.Location = new System.Drawing.Point(54, 46);
            DynamicsSelect_comBoBoxEx.Name = "DynamicsSelect_comBoBoxEx";
            DynamicsSelect_comBoBoxEx.Size = new System.Drawing.Size(334, 28);
            DynamicsSelect_comBoBoxEx.TabIndex = 22;
            DynamicsSelect_comBoBoxEx.DrawItem += ComboBox_DrawItem;
            DynamicsSelect_comBoBoxEx.SelectedIndexChanged += DynamicsSelect_comBoBoxEx_SelectedIndexChanged;
            // 
            // DynamicJoin_panel
            // 
            DynamicJoin_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            DynamicJoin_panel.Location = new System.Drawing.Point(54, 80);
            DynamicJoin_panel.Name = "DynamicJoin_panel";
            DynamicJoin_panel.Size = new System.Drawing.Size(1106, 716);
            DynamicJoin_panel.TabIndex = 21;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label12.ForeColor = System.Drawing.Color.Navy;
            label12.Location = new System.Drawing.Point(12, 11);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(226, 22);
            label12.TabIndex = 0;
            label12.Text = "Presets and limits";
            // 
            // ObjectCoordinateSystem
            // 
            ObjectCoordinateSystem.AutoScroll = true;
            ObjectCoordinateSystem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ObjectCoordinateSystem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            ObjectCoordinateSystem.Controls.Add(label40);
            ObjectCoordinateSystem.Controls.Add(label39);
            ObjectCoordinateSystem.Controls.Add(label38);
            ObjectCoordinateSystem.Controls.Add(label15);
            ObjectCoordinateSystem.Controls.Add(label14);
            ObjectCoordinateSystem.Controls.Add(label13);
            ObjectCoordinateSystem.Controls.Add(pictureBox3);
            ObjectCoordinateSystem.Controls.Add(ObjectCoordinateSystemTurn_C_textBox);
            ObjectCoordinateSystem.Controls.Add(label28);
            ObjectCoordinateSystem.Controls.Add(ObjectCoordinateSystemTurn_B_textBox);
            ObjectCoordinateSystem.Controls.Add(label27);
            ObjectCoordinateSystem.Controls.Add(ObjectCoordinateSystemTurn_A_textBox);
            ObjectCoordinateSystem.Controls.Add(label26);
            ObjectCoordinateSystem.Controls.Add(label25);
            ObjectCoordinateSystem.Controls.Add(ObjectCoordinateSystemPos_Z_textBox);
            ObjectCoordinateSystem.Controls.Add(label24);
            ObjectCoordinateSystem.Controls.Add(ObjectCoordinateSystemPos_Y_textBox);
            ObjectCoordinateSystem.Controls.Add(label23);
            ObjectCoordinateSystem.Controls.Add(ObjectCoordinateSystemPos_X_textBox);
            ObjectCoordinateSystem.Controls.Add(label22);
            ObjectCoordinateSystem.Controls.Add(label21);
            ObjectCoordinateSystem.Cursor = System.Windows.Forms.Cursors.Arrow;
            ObjectCoordinateSystem.Location = new System.Drawing.Point(4, 44);
            ObjectCoordinateSystem.Margin = new System.Windows.Forms.Padding(0);
            ObjectCoordinateSystem.Name = "ObjectCoordinateSystem";
            ObjectCoordinateSystem.Size = new System.Drawing.Size(1167, 835);
            ObjectCoordinateSystem.TabIndex = 6;
            ObjectCoordinateSystem.Text = "Workpiece Coordinate System";
            ObjectCoordinateSystem.UseVisualStyleBackColor = true;
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Location = new System.Drawing.Point(220, 421);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(25, 17);
            label40.TabIndex = 32;
            label40.Text = "°";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Location = new System.Drawing.Point(220, 353);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(25, 17);
            label39.TabIndex = 31;
            label39.Text = "°";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Location = new System.Drawing.Point(220, 294);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(25, 17);
            label38.TabIndex = 30;
            label38.Text = "°";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(220, 191);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(26, 17);
            label15.TabIndex = 20;
            label15.Text = "mm";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(220, 129);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(26, 17);
            label14.TabIndex = 19;
            label14.Text = "mm";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(220, 68);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(26, 17);
            label13.TabIndex = 18;
            label13.Text = "mm";
            // 
            // pictureBox3
            // 
            pictureBox3.Image = X3000_MotionControlUI.Properties.Resources._1751880193395;
            pictureBox3.Location = new System.Drawing.Point(290, 36);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(527, 475);
            pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox3.TabIndex = 17;
            pictureBox3.TabStop = false;
            // 
            // ObjectCoordinateSystemTurn_C_textBox
            // 
            ObjectCoordinateSystemTurn_C_textBox.AcceptsReturn = true;
            ObjectCoordinateSystemTurn_C_textBox.Location = new System.Drawing.Point(47, 418);
            ObjectCoordinateSystemTurn_C_textBox.Margin = new System.Windows.Forms.Padding(0);
            ObjectCoordinateSystemTurn_C_textBox.MaxLength = 20;
            ObjectCoordinateSystemTurn_C_textBox.Multiline = true;
            ObjectCoordinateSystemTurn_C_textBox.Name = "ObjectCoordinateSystemTurn_C_textBox";
            ObjectCoordinateSystemTurn_C_textBox.Size = new System.Drawing.Size(170, 27);
            ObjectCoordinateSystemTurn_C_textBox.TabIndex = 16;
            ObjectCoordinateSystemTurn_C_textBox.TextChanged += TextBoxChanged;
            ObjectCoordinateSystemTurn_C_textBox.KeyDown += TextBox_KeyDown;
            ObjectCoordinateSystemTurn_C_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new System.Drawing.Point(44, 398);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(107, 17);
            label28.TabIndex = 15;
            label28.Text = "Rotating C:";
            // 
            // ObjectCoordinateSystemTurn_B_textBox
            // 
            ObjectCoordinateSystemTurn_B_textBox.AcceptsReturn = true;
            ObjectCoordinateSystemTurn_B_textBox.Location = new System.Drawing.Point(47, 350);
            ObjectCoordinateSystemTurn_B_textBox.Margin = new System.Windows.Forms.Padding(0);
            ObjectCoordinateSystemTurn_B_textBox.MaxLength = 20;
            ObjectCoordinateSystemTurn_B_textBox.Multiline = true;
            ObjectCoordinateSystemTurn_B_textBox.Name = "ObjectCoordinateSystemTurn_B_textBox";
            ObjectCoordinateSystemTurn_B_textBox.Size = new System.Drawing.Size(170, 27);
            ObjectCoordinateSystemTurn_B_textBox.TabIndex = 14;
            ObjectCoordinateSystemTurn_B_textBox.TextChanged += TextBoxChanged;
            ObjectCoordinateSystemTurn_B_textBox.KeyDown += TextBox_KeyDown;
            ObjectCoordinateSystemTurn_B_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new System.Drawing.Point(44, 330);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(107, 17);
            label27.TabIndex = 13;
            label27.Text = "Rotating B:";
            // 
            // ObjectCoordinateSystemTurn_A_textBox
            // 
            ObjectCoordinateSystemTurn_A_textBox.AcceptsReturn = true;
            ObjectCoordinateSystemTurn_A_textBox.Location = new System.Drawing.Point(47, 291);
            ObjectCoordinateSystemTurn_A_textBox.Margin = new System.Windows.Forms.Padding(0);
            ObjectCoordinateSystemTurn_A_textBox.MaxLength = 20;
            ObjectCoordinateSystemTurn_A_textBox.Multiline = true;
            ObjectCoordinateSystemTurn_A_textBox.Name = "ObjectCoordinateSystemTurn_A_textBox";
            ObjectCoordinateSystemTurn_A_textBox.Size = new System.Drawing.Size(170, 27);
            ObjectCoordinateSystemTurn_A_textBox.TabIndex = 12;
            ObjectCoordinateSystemTurn_A_textBox.TextChanged += TextBoxChanged;
            ObjectCoordinateSystemTurn_A_textBox.KeyDown += TextBox_KeyDown;
            ObjectCoordinateSystemTurn_A_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point(44, 271);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(107, 17);
            label26.TabIndex = 11;
            label26.Text = "Rotating A:";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label25.ForeColor = System.Drawing.Color.Navy;
            label25.Location = new System.Drawing.Point(3, 234);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(154, 22);
            label25.TabIndex = 10;
            label25.Text = "PCS Rotation";
            // 
            // ObjectCoordinateSystemPos_Z_textBox
            // 
            ObjectCoordinateSystemPos_Z_textBox.AcceptsReturn = true;
            ObjectCoordinateSystemPos_Z_textBox.Location = new System.Drawing.Point(47, 188);
            ObjectCoordinateSystemPos_Z_textBox.Margin = new System.Windows.Forms.Padding(0);
            ObjectCoordinateSystemPos_Z_textBox.MaxLength = 20;
            ObjectCoordinateSystemPos_Z_textBox.Multiline = true;
            ObjectCoordinateSystemPos_Z_textBox.Name = "ObjectCoordinateSystemPos_Z_textBox";
            ObjectCoordinateSystemPos_Z_textBox.Size = new System.Drawing.Size(170, 27);
            ObjectCoordinateSystemPos_Z_textBox.TabIndex = 9;
            ObjectCoordinateSystemPos_Z_textBox.TextChanged += TextBoxChanged;
            ObjectCoordinateSystemPos_Z_textBox.KeyDown += TextBox_KeyDown;
            ObjectCoordinateSystemPos_Z_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point(44, 168);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(107, 17);
            label24.TabIndex = 8;
            label24.Text = "Position z:";
            // 
            // ObjectCoordinateSystemPos_Y_textBox
            // 
            ObjectCoordinateSystemPos_Y_textBox.AcceptsReturn = true;
            ObjectCoordinateSystemPos_Y_textBox.Location = new System.Drawing.Point(47, 126);
            ObjectCoordinateSystemPos_Y_textBox.Margin = new System.Windows.Forms.Padding(0);
            ObjectCoordinateSystemPos_Y_textBox.MaxLength = 20;
            ObjectCoordinateSystemPos_Y_textBox.Multiline = true;
            ObjectCoordinateSystemPos_Y_textBox.Name = "ObjectCoordinateSystemPos_Y_textBox";
            ObjectCoordinateSystemPos_Y_textBox.Size = new System.Drawing.Size(170, 27);
            ObjectCoordinateSystemPos_Y_textBox.TabIndex = 7;
            ObjectCoordinateSystemPos_Y_textBox.TextChanged += TextBoxChanged;
            ObjectCoordinateSystemPos_Y_textBox.KeyDown += TextBox_KeyDown;
            ObjectCoordinateSystemPos_Y_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(44, 106);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(107, 17);
            label23.TabIndex = 6;
            label23.Text = "Position y:";
            // 
            // ObjectCoordinateSystemPos_X_textBox
            // 
            ObjectCoordinateSystemPos_X_textBox.AcceptsReturn = true;
            ObjectCoordinateSystemPos_X_textBox.Location = new System.Drawing.Point(47, 65);
            ObjectCoordinateSystemPos_X_textBox.Margin = new System.Windows.Forms.Padding(0);
            ObjectCoordinateSystemPos_X_textBox.MaxLength = 20;
            ObjectCoordinateSystemPos_X_textBox.Multiline = true;
            ObjectCoordinateSystemPos_X_textBox.Name = "ObjectCoordinateSystemPos_X_textBox";
            ObjectCoordinateSystemPos_X_textBox.Size = new System.Drawing.Size(170, 27);
            ObjectCoordinateSystemPos_X_textBox.TabIndex = 5;
            ObjectCoordinateSystemPos_X_textBox.TextChanged += TextBoxChanged;
            ObjectCoordinateSystemPos_X_textBox.KeyDown += TextBox_KeyDown;
            ObjectCoordinateSystemPos_X_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new System.Drawing.Point(44, 45);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(107, 17);
            label22.TabIndex = 4;
            label22.Text = "Position x:";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label21.ForeColor = System.Drawing.Color.Navy;
            label21.Location = new System.Drawing.Point(1, 11);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(202, 22);
            label21.TabIndex = 0;
            label21.Text = "PCS Center Point";
            // 
            // ToolCoordinateSystem
            // 
            ToolCoordinateSystem.AutoScroll = true;
            ToolCoordinateSystem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ToolCoordinateSystem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            ToolCoordinateSystem.Controls.Add(label37);
            ToolCoordinateSystem.Controls.Add(label36);
            ToolCoordinateSystem.Controls.Add(label35);
            ToolCoordinateSystem.Controls.Add(label20);
            ToolCoordinateSystem.Controls.Add(label19);
            ToolCoordinateSystem.Controls.Add(label16);
            ToolCoordinateSystem.Controls.Add(ToolTurn_C_textBox);
            ToolCoordinateSystem.Controls.Add(label18);
            ToolCoordinateSystem.Controls.Add(ToolTurn_B_textBox);
            ToolCoordinateSystem.Controls.Add(label17);
            ToolCoordinateSystem.Controls.Add(pictureBox2);
            ToolCoordinateSystem.Controls.Add(ToolTurn_A_textBox);
            ToolCoordinateSystem.Controls.Add(label34);
            ToolCoordinateSystem.Controls.Add(label29);
            ToolCoordinateSystem.Controls.Add(ToolPos_Z_textBox);
            ToolCoordinateSystem.Controls.Add(label30);
            ToolCoordinateSystem.Controls.Add(ToolPos_Y_textBox);
            ToolCoordinateSystem.Controls.Add(label31);
            ToolCoordinateSystem.Controls.Add(ToolPos_X_textBox);
            ToolCoordinateSystem.Controls.Add(label32);
            ToolCoordinateSystem.Controls.Add(label33);
            ToolCoordinateSystem.Cursor = System.Windows.Forms.Cursors.Arrow;
            ToolCoordinateSystem.Location = new System.Drawing.Point(4, 44);
            ToolCoordinateSystem.Name = "Tool";
            ToolCoordinateSystem.Size = new System.Drawing.Size(1167, 835);
            ToolCoordinateSystem.TabIndex = 7;
            ToolCoordinateSystem.Text = "Tool Coordinate System";
            ToolCoordinateSystem.UseVisualStyleBackColor = true;
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Location = new System.Drawing.Point(226, 417);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(25, 17);
            label37.TabIndex = 31;
            label37.Text = "°";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Location = new System.Drawing.Point(225, 358);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(25, 17);
            label36.TabIndex = 30;
            label36.Text = "°";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Location = new System.Drawing.Point(225, 297);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(25, 17);
            label35.TabIndex = 29;
            label35.Text = "°";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point(225, 193);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(26, 17);
            label20.TabIndex = 28;
            label20.Text = "mm";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point(225, 131);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(26, 17);
            label19.TabIndex = 27;
            label19.Text = "mm";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(225, 70);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(26, 17);
            label16.TabIndex = 26;
            label16.Text = "mm";
            // 
            // ToolTurn_C_textBox
            // 
            ToolTurn_C_textBox.AcceptsReturn = true;
            ToolTurn_C_textBox.Location = new System.Drawing.Point(49, 417);
            ToolTurn_C_textBox.MaxLength = 20;
            ToolTurn_C_textBox.Multiline = true;
            ToolTurn_C_textBox.Name = "ToolTurn_C_textBox";
            ToolTurn_C_textBox.Size = new System.Drawing.Size(170, 27);
            ToolTurn_C_textBox.TabIndex = 25;
            ToolTurn_C_textBox.TextChanged += TextBoxChanged;
            ToolTurn_C_textBox.KeyDown += TextBox_KeyDown;
            ToolTurn_C_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(46, 397);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(107, 17);
            label18.TabIndex = 24;
            label18.Text = "Rotating C:";
            // 
            // ToolTurn_B_textBox
            // 
            ToolTurn_B_textBox.AcceptsReturn = true;
            ToolTurn_B_textBox.Location = new System.Drawing.Point(49, 355);
            ToolTurn_B_textBox.MaxLength = 20;
            ToolTurn_B_textBox.Multiline = true;
            ToolTurn_B_textBox.Name = "ToolTurn_B_textBox";
            ToolTurn_B_textBox.Size = new System.Drawing.Size(170, 27);
            ToolTurn_B_textBox.TabIndex = 23;
            ToolTurn_B_textBox.TextChanged += TextBoxChanged;
            ToolTurn_B_textBox.KeyDown += TextBox_KeyDown;
            ToolTurn_B_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(46, 335);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(107, 17);
            label17.TabIndex = 22;
            label17.Text = "Rotating B:";
            // 
            // pictureBox2
            // 
            pictureBox2.Image = X3000_MotionControlUI.Properties.Resources._1751880251238;
            pictureBox2.Location = new System.Drawing.Point(324, 13);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(527, 475);
            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox2.TabIndex = 21;
            pictureBox2.TabStop = false;
            // 
            // ToolTurn_A_textBox
            // 
            ToolTurn_A_textBox.AcceptsReturn = true;
            ToolTurn_A_textBox.Location = new System.Drawing.Point(49, 292);
            ToolTurn_A_textBox.MaxLength = 20;
            ToolTurn_A_textBox.Multiline = true;
            ToolTurn_A_textBox.Name = "ToolTurn_A_textBox";
            ToolTurn_A_textBox.Size = new System.Drawing.Size(170, 27);
            ToolTurn_A_textBox.TabIndex = 20;
            ToolTurn_A_textBox.TextChanged += TextBoxChanged;
            ToolTurn_A_textBox.KeyDown += TextBox_KeyDown;
            ToolTurn_A_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Location = new System.Drawing.Point(46, 272);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(107, 17);
            label34.TabIndex = 19;
            label34.Text = "Rotating A:";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label29.ForeColor = System.Drawing.Color.Navy;
            label29.Location = new System.Drawing.Point(5, 236);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(154, 22);
            label29.TabIndex = 18;
            label29.Text = "TCS Rotation";
            // 
            // ToolPos_Z_textBox
            // 
            ToolPos_Z_textBox.AcceptsReturn = true;
            ToolPos_Z_textBox.Location = new System.Drawing.Point(49, 190);
            ToolPos_Z_textBox.MaxLength = 20;
            ToolPos_Z_textBox.Multiline = true;
            ToolPos_Z_textBox.Name = "ToolPos_Z_textBox";
            ToolPos_Z_textBox.Size = new System.Drawing.Size(170, 27);
            ToolPos_Z_textBox.TabIndex = 17;
            ToolPos_Z_textBox.TextChanged += TextBoxChanged;
            ToolPos_Z_textBox.KeyDown += TextBox_KeyDown;
            ToolPos_Z_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Location = new System.Drawing.Point(46, 170);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(107, 17);
            label30.TabIndex = 16;
            label30.Text = "Position z:";
            // 
            // ToolPos_Y_textBox
            // 
            ToolPos_Y_textBox.AcceptsReturn = true;
            ToolPos_Y_textBox.Location = new System.Drawing.Point(49, 128);
            ToolPos_Y_textBox.MaxLength = 20;
            ToolPos_Y_textBox.Multiline = true;
            ToolPos_Y_textBox.Name = "ToolPos_Y_textBox";
            ToolPos_Y_textBox.Size = new System.Drawing.Size(170, 27);
            ToolPos_Y_textBox.TabIndex = 15;
            ToolPos_Y_textBox.TextChanged += TextBoxChanged;
            ToolPos_Y_textBox.KeyDown += TextBox_KeyDown;
            ToolPos_Y_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Location = new System.Drawing.Point(46, 108);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(107, 17);
            label31.TabIndex = 14;
            label31.Text = "Position y:";
            // 
            // ToolPos_X_textBox
            // 
            ToolPos_X_textBox.AcceptsReturn = true;
            ToolPos_X_textBox.Location = new System.Drawing.Point(49, 67);
            ToolPos_X_textBox.MaxLength = 20;
            ToolPos_X_textBox.Multiline = true;
            ToolPos_X_textBox.Name = "ToolPos_X_textBox";
            ToolPos_X_textBox.Size = new System.Drawing.Size(170, 27);
            ToolPos_X_textBox.TabIndex = 13;
            ToolPos_X_textBox.TextChanged += TextBoxChanged;
            ToolPos_X_textBox.KeyDown += TextBox_KeyDown;
            ToolPos_X_textBox.KeyPress += NumberKeyPressLimit;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Location = new System.Drawing.Point(46, 47);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(107, 17);
            label32.TabIndex = 12;
            label32.Text = "Position x:";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            label33.ForeColor = System.Drawing.Color.Navy;
            label33.Location = new System.Drawing.Point(3, 13);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(202, 22);
            label33.TabIndex = 11;
            label33.Text = "TCS Center Point";
            // 
            // GroupAxesWinform
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(splitContainer1);
            Name = "GroupAxesWinform";
            Size = new System.Drawing.Size(1175, 950);
            Load += GroupAxesWinform_Load;

            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            group_axis_tabControl.ResumeLayout(false);
            BasicParameters.ResumeLayout(false);
            BasicParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(BasicParameters_pictureBox)).EndInit();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            Interconnection.ResumeLayout(false);
            Interconnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(Interconnection_pictureBox)).EndInit();
            KinAxesName_groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(KinAxesName_dataGridView)).EndInit();
            Geometry.ResumeLayout(false);
            Geometry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(Geometry_pictureBox)).EndInit();
            Dynamics.ResumeLayout(false);
            Dynamics.PerformLayout();
            ObjectCoordinateSystem.ResumeLayout(false);
            ObjectCoordinateSystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ToolCoordinateSystem.ResumeLayout(false);
            ToolCoordinateSystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ResumeLayout(false);
        }
    }
}

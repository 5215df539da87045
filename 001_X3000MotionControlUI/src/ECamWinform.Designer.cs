using Steema.TeeChart;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using Steema.TeeChart.Tools;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        /// <summary>
        /// ADD2 and DEL2 share Add_Click and Del_Click with the hidden add and del buttons; only
        /// dragPoint1 keeps the default drag style, the others use X.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            panel3 = new System.Windows.Forms.Panel();
            lable1 = new System.Windows.Forms.Label();
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            ECAM_panel = new System.Windows.Forms.Panel();
            MpSjgroupBox = new System.Windows.Forms.GroupBox();
            tChart4 = new Steema.TeeChart.TChart();
            dragPoint4 = new Steema.TeeChart.Tools.DragPoint();
            MpSagroupBox = new System.Windows.Forms.GroupBox();
            tChart3 = new Steema.TeeChart.TChart();
            dragPoint3 = new Steema.TeeChart.Tools.DragPoint();
            MpSvgroupBox = new System.Windows.Forms.GroupBox();
            tChart2 = new Steema.TeeChart.TChart();
            dragPoint2 = new Steema.TeeChart.Tools.DragPoint();
            MpSpGroupBox = new System.Windows.Forms.GroupBox();
            tChart1 = new Steema.TeeChart.TChart();
            dragPoint1 = new Steema.TeeChart.Tools.DragPoint();
            panel1 = new System.Windows.Forms.Panel();
            splitContainer3 = new System.Windows.Forms.SplitContainer();
            del = new System.Windows.Forms.Button();
            add = new System.Windows.Forms.Button();
            DEL2 = new System.Windows.Forms.Button();
            ADD2 = new System.Windows.Forms.Button();
            dataGridView1 = new System.Windows.Forms.DataGridView();
            Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Column8 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            chart1_toolTip = new System.Windows.Forms.ToolTip(components);
            cursorTool1 = new Steema.TeeChart.Tools.CursorTool();
            cursorTool2 = new Steema.TeeChart.Tools.CursorTool();
            cursorTool3 = new Steema.TeeChart.Tools.CursorTool();
            cursorTool4 = new Steema.TeeChart.Tools.CursorTool();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            ECAM_panel.SuspendLayout();
            MpSjgroupBox.SuspendLayout();
            MpSagroupBox.SuspendLayout();
            MpSvgroupBox.SuspendLayout();
            MpSpGroupBox.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer3).BeginInit();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            splitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Font = new System.Drawing.Font("宋体", 9F);
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.BackColor = System.Drawing.Color.SteelBlue;
            splitContainer1.Panel1.Controls.Add(panel3);
            splitContainer1.Panel1.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold);
            splitContainer1.Panel1.Paint += SplitContainer1_Panel1_Paint;
            splitContainer1.Panel1MinSize = 50;
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.AutoScroll = true;
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Panel2MinSize = 50;
            splitContainer1.Size = new System.Drawing.Size(1375, 1100);
            splitContainer1.SplitterDistance = 62;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 1;
            splitContainer1.Paint += SplitContainer1_Paint;
            // 
            // panel3
            // 
            panel3.Controls.Add(lable1);
            panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            panel3.Location = new System.Drawing.Point(0, 0);
            panel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(1373, 60);
            panel3.TabIndex = 0;
            // 
            // lable1
            // 
            lable1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            lable1.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold);
            lable1.ForeColor = System.Drawing.Color.White;
            lable1.Location = new System.Drawing.Point(443, 9);
            lable1.Margin = new System.Windows.Forms.Padding(0);
            lable1.Name = "lable1";
            lable1.Size = new System.Drawing.Size(519, 48);
            lable1.TabIndex = 1;
            lable1.Text = "Electronic Cam Configuration";
            lable1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lable1.Click += Lable1_Click;
            // 
            // splitContainer2
            // 
            splitContainer2.BackColor = System.Drawing.SystemColors.HighlightText;
            splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer2.Location = new System.Drawing.Point(0, 0);
            splitContainer2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(ECAM_panel);
            splitContainer2.Panel1MinSize = 50;
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.AutoScroll = true;
            splitContainer2.Panel2.Controls.Add(panel1);
            splitContainer2.Panel2MinSize = 50;
            splitContainer2.Size = new System.Drawing.Size(1373, 1035);
            splitContainer2.SplitterDistance = 1034;
            splitContainer2.SplitterWidth = 1;
            splitContainer2.TabIndex = 5;
            splitContainer2.SplitterMoved += SplitContainer2_SplitterMoved;
            // 
            // ECAM_panel
            // 
            ECAM_panel.AutoScroll = true;
            ECAM_panel.AutoSize = true;
            ECAM_panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            ECAM_panel.Controls.Add(MpSjgroupBox);
            ECAM_panel.Controls.Add(MpSagroupBox);
            ECAM_panel.Controls.Add(MpSvgroupBox);
            ECAM_panel.Controls.Add(MpSpGroupBox);
            ECAM_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            ECAM_panel.Location = new System.Drawing.Point(0, 0);
            ECAM_panel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            ECAM_panel.Name = "ECAM_panel";
            ECAM_panel.Size = new System.Drawing.Size(1034, 1035);
            ECAM_panel.TabIndex = 4;
            // 
            // MpSjgroupBox
            // 
            MpSjgroupBox.AutoSize = true;
            MpSjgroupBox.Controls.Add(tChart4);
            MpSjgroupBox.Location = new System.Drawing.Point(3, 692);
            MpSjgroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSjgroupBox.Name = "MpSjgroupBox";
            MpSjgroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSjgroupBox.Size = new System.Drawing.Size(1007, 225);
            MpSjgroupBox.TabIndex = 3;
            MpSjgroupBox.TabStop = false;
            MpSjgroupBox.Text = "Master position/(Master and Slave)Jerk ratio";
            // 
            // tChart4
            // 
            tChart4.Aspect.View3D = false;
            tChart4.Axes.Bottom.MaximumOffset = 5;
            tChart4.Axes.Bottom.MinimumOffset = 5;
            tChart4.Axes.Left.MaximumOffset = 5;
            tChart4.Axes.Left.MinimumOffset = 5;
            tChart4.Axes.Left.MinorTickCount = 2;
            tChart4.Axes.Left.MinorTicks.Length = 3;
            tChart4.Axes.Left.Title.Visible = false;
            tChart4.Axes.Right.Visible = false;
            tChart4.Axes.Top.Visible = false;
            tChart4.BackColor = System.Drawing.SystemColors.HighlightText;
            tChart4.Cursor = System.Windows.Forms.Cursors.Default;
            tChart4.Dock = System.Windows.Forms.DockStyle.Fill;
            tChart4.Header.Visible = false;
            tChart4.Legend.Title.Pen.Visible = false;
            tChart4.Location = new System.Drawing.Point(3, 20);
            tChart4.Margin = new System.Windows.Forms.Padding(4);
            tChart4.Name = "tChart4";
            tChart4.Panel.Brush.Color = System.Drawing.SystemColors.HighlightText;
            tChart4.Panel.MarginBottom = 0D;
            tChart4.Panel.MarginLeft = 1D;
            tChart4.Panel.MarginRight = 0D;
            tChart4.Panel.MarginTop = 0D;
            tChart4.Size = new System.Drawing.Size(1001, 203);
            tChart4.TabIndex = 63;
            tChart4.Tools.Add(dragPoint4);
            tChart4.Walls.Left.Brush.Visible = false;
            tChart4.Walls.Left.Pen.Width = 0;
            tChart4.MouseMove += TChart4_MouseMove;
            dragPoint4.Cursor = System.Windows.Forms.Cursors.Hand;
            dragPoint4.Style = Steema.TeeChart.Tools.DragPointStyles.X;
            dragPoint4.Drag += DragPoint4_Drag;
            // 
            // MpSagroupBox
            // 
            MpSagroupBox.AutoSize = true;
            MpSagroupBox.Controls.Add(tChart3);
            MpSagroupBox.Location = new System.Drawing.Point(3, 462);
            MpSagroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSagroupBox.Name = "MpSagroupBox";
            MpSagroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSagroupBox.Size = new System.Drawing.Size(1007, 225);
            MpSagroupBox.TabIndex = 2;
            MpSagroupBox.TabStop = false;
            MpSagroupBox.Text = "Master position/(Master and Slave)Acceleration ratio";
            // 
            // tChart3
            // 
            tChart3.Aspect.View3D = false;
            tChart3.Axes.Bottom.MaximumOffset = 5;
            tChart3.Axes.Bottom.MinimumOffset = 5;
            tChart3.Axes.Left.MaximumOffset = 5;
            tChart3.Axes.Left.MinimumOffset = 5;
            tChart3.Axes.Left.MinorTickCount = 2;
            tChart3.Axes.Left.MinorTicks.Length = 3;
            tChart3.Axes.Left.Title.Visible = false;
            tChart3.Axes.Right.Visible = false;
            tChart3.Axes.Top.Visible = false;
            tChart3.BackColor = System.Drawing.SystemColors.HighlightText;
            tChart3.Cursor = System.Windows.Forms.Cursors.Default;
            tChart3.Dock = System.Windows.Forms.DockStyle.Fill;
            tChart3.Header.Visible = false;
            tChart3.Legend.Title.Pen.Visible = false;
            tChart3.Location = new System.Drawing.Point(3, 20);
            tChart3.Margin = new System.Windows.Forms.Padding(4);
            tChart3.Name = "tChart3";
            tChart3.Panel.Brush.Color = System.Drawing.SystemColors.HighlightText;
            tChart3.Panel.MarginBottom = 0D;
            tChart3.Panel.MarginLeft = 1D;
            tChart3.Panel.MarginRight = 0D;
            tChart3.Panel.MarginTop = 0D;
            tChart3.Size = new System.Drawing.Size(1001, 203);
            tChart3.TabIndex = 62;
            tChart3.Tools.Add(dragPoint3);
            tChart3.Walls.Left.Brush.Visible = false;
            tChart3.Walls.Left.Pen.Width = 0;
            tChart3.MouseMove += TChart3_MouseMove;
            dragPoint3.Cursor = System.Windows.Forms.Cursors.Hand;
            dragPoint3.Style = Steema.TeeChart.Tools.DragPointStyles.X;
            dragPoint3.Drag += DragPoint3_Drag;
            // 
            // MpSvgroupBox
            // 
            MpSvgroupBox.AutoSize = true;
            MpSvgroupBox.Controls.Add(tChart2);
            MpSvgroupBox.Location = new System.Drawing.Point(3, 232);
            MpSvgroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSvgroupBox.Name = "MpSvgroupBox";
            MpSvgroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSvgroupBox.Size = new System.Drawing.Size(1007, 225);
            MpSvgroupBox.TabIndex = 1;
            MpSvgroupBox.TabStop = false;
            MpSvgroupBox.Text = "Master position/(Master and Slave)Speed ratio";
            // 
            // tChart2
            // 
            tChart2.Aspect.View3D = false;
            tChart2.Axes.Bottom.MaximumOffset = 5;
            tChart2.Axes.Bottom.MinimumOffset = 5;
            tChart2.Axes.Left.MaximumOffset = 5;
            tChart2.Axes.Left.MinimumOffset = 5;
            tChart2.Axes.Left.MinorTickCount = 2;
            tChart2.Axes.Left.MinorTicks.Length = 3;
            tChart2.Axes.Left.Ticks.Length = 2;
            tChart2.Axes.Left.Title.Visible = false;
            tChart2.Axes.Right.Visible = false;
            tChart2.Axes.Top.Visible = false;
            tChart2.BackColor = System.Drawing.SystemColors.HighlightText;
            tChart2.Cursor = System.Windows.Forms.Cursors.Default;
            tChart2.Dock = System.Windows.Forms.DockStyle.Fill;
            tChart2.Header.Visible = false;
            tChart2.Legend.Title.Pen.Visible = false;
            tChart2.Location = new System.Drawing.Point(3, 20);
            tChart2.Margin = new System.Windows.Forms.Padding(0);
            tChart2.Name = "tChart2";
            tChart2.Panel.Brush.Color = System.Drawing.SystemColors.HighlightText;
            tChart2.Panel.Brush.Solid = false;
            tChart2.Panel.MarginBottom = 1D;
            tChart2.Panel.MarginLeft = 1D;
            tChart2.Panel.MarginRight = 0D;
            tChart2.Panel.MarginTop = 1D;
            tChart2.Size = new System.Drawing.Size(1001, 203);
            tChart2.TabIndex = 61;
            tChart2.Tools.Add(dragPoint2);
            tChart2.Walls.Left.Brush.Visible = false;
            tChart2.Walls.Left.Pen.Width = 0;
            tChart2.MouseMove += TChart2_MouseMove;
            dragPoint2.Cursor = System.Windows.Forms.Cursors.Hand;
            dragPoint2.Style = Steema.TeeChart.Tools.DragPointStyles.X;
            dragPoint2.Drag += DragPoint2_Drag;
            // 
            // MpSpGroupBox
            // 
            MpSpGroupBox.AutoSize = true;
            MpSpGroupBox.Controls.Add(tChart1);
            MpSpGroupBox.Location = new System.Drawing.Point(3, 2);
            MpSpGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSpGroupBox.Name = "MpSpGroupBox";
            MpSpGroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MpSpGroupBox.Size = new System.Drawing.Size(1007, 225);
            MpSpGroupBox.TabIndex = 0;
            MpSpGroupBox.TabStop = false;
            MpSpGroupBox.Text = "Master position/Slave position";
            // 
            // tChart1
            // 
            tChart1.Aspect.View3D = false;
            tChart1.Axes.Bottom.MaximumOffset = 5;
            tChart1.Axes.Bottom.MinimumOffset = 5;
            tChart1.Axes.Left.Labels.ValueFormat = "0.0000;-0.0000";
            tChart1.Axes.Left.MaximumOffset = 5;
            tChart1.Axes.Left.MinimumOffset = 5;
            tChart1.Axes.Left.MinorTickCount = 2;
            tChart1.Axes.Left.MinorTicks.Length = 3;
            tChart1.Axes.Left.Ticks.Length = 2;
            tChart1.Axes.Left.Title.Visible = false;
            tChart1.Axes.Right.Visible = false;
            tChart1.Axes.Top.Visible = false;
            tChart1.BackColor = System.Drawing.SystemColors.HighlightText;
            tChart1.Cursor = System.Windows.Forms.Cursors.Default;
            tChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            tChart1.Header.Visible = false;
            tChart1.Legend.Title.Pen.Visible = false;
            tChart1.Location = new System.Drawing.Point(3, 20);
            tChart1.Margin = new System.Windows.Forms.Padding(0);
            tChart1.Name = "tChart1";
            tChart1.Panel.Brush.Color = System.Drawing.SystemColors.HighlightText;
            tChart1.Panel.MarginBottom = 1D;
            tChart1.Panel.MarginLeft = 1D;
            tChart1.Panel.MarginRight = 0D;
            tChart1.Panel.MarginTop = 1D;
            tChart1.Size = new System.Drawing.Size(1001, 203);
            tChart1.TabIndex = 62;
            tChart1.Tools.Add(dragPoint1);
            tChart1.Walls.Left.Brush.Visible = false;
            tChart1.Walls.Left.Pen.Width = 0;
            tChart1.MouseMove += TChart1_MouseMove;
            dragPoint1.Cursor = System.Windows.Forms.Cursors.Hand;
            dragPoint1.Drag += DragPoint1_Drag;
            // 
            // panel1
            // 
            panel1.AutoScroll = true;
            panel1.AutoSize = true;
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(splitContainer3);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(338, 1035);
            panel1.TabIndex = 3;
            // 
            // splitContainer3
            // 
            splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer3.Location = new System.Drawing.Point(0, 0);
            splitContainer3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            splitContainer3.Panel1.Controls.Add(del);
            splitContainer3.Panel1.Controls.Add(add);
            splitContainer3.Panel1.Controls.Add(DEL2);
            splitContainer3.Panel1.Controls.Add(ADD2);
            splitContainer3.Panel1MinSize = 42;
            // 
            // splitContainer3.Panel2
            // 
            splitContainer3.Panel2.AutoScroll = true;
            splitContainer3.Panel2.BackColor = System.Drawing.Color.Gainsboro;
            splitContainer3.Panel2.Controls.Add(dataGridView1);
            splitContainer3.Size = new System.Drawing.Size(334, 1031);
            splitContainer3.SplitterDistance = 42;
            splitContainer3.SplitterWidth = 1;
            splitContainer3.TabIndex = 3;
            // 
            // del
            // 
            del.BackColor = System.Drawing.SystemColors.ActiveCaption;
            del.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            del.Location = new System.Drawing.Point(240, 18);
            del.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            del.Name = "del";
            del.Size = new System.Drawing.Size(75, 22);
            del.TabIndex = 2;
            del.Text = "DEL";
            del.UseVisualStyleBackColor = false;
            del.Visible = false;
            del.Click += Del_Click;
            // 
            // add
            // 
            add.BackColor = System.Drawing.SystemColors.ActiveCaption;
            add.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            add.Location = new System.Drawing.Point(191, 2);
            add.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            add.Name = "add";
            add.Size = new System.Drawing.Size(43, 37);
            add.TabIndex = 1;
            add.Text = "ADD";
            add.UseVisualStyleBackColor = true;
            add.Visible = false;
            add.Click += Add_Click;
            // 
            // DEL2
            // 
            DEL2.AutoSize = true;
            DEL2.BackColor = System.Drawing.Color.White;
            DEL2.BackgroundImage = Properties.Resources.minus2;
            DEL2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            DEL2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            DEL2.Location = new System.Drawing.Point(84, 3);
            DEL2.Name = "DEL2";
            DEL2.Size = new System.Drawing.Size(39, 37);
            DEL2.TabIndex = 2;
            DEL2.UseVisualStyleBackColor = false;
            DEL2.Click += Del_Click;
            // 
            // ADD2
            // 
            ADD2.BackColor = System.Drawing.Color.White;
            ADD2.BackgroundImage = Properties.Resources.plus2;
            ADD2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ADD2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            ADD2.Location = new System.Drawing.Point(3, 3);
            ADD2.Name = "ADD2";
            ADD2.Size = new System.Drawing.Size(40, 37);
            ADD2.TabIndex = 1;
            ADD2.UseVisualStyleBackColor = false;
            ADD2.Click += Add_Click;
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Column1, Column2, Column3, Column4, Column6, Column7, Column8 });
            dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridView1.EnableHeadersVisualStyles = false;
            dataGridView1.GridColor = System.Drawing.SystemColors.WindowFrame;
            dataGridView1.Location = new System.Drawing.Point(0, 0);
            dataGridView1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            dataGridView1.MultiSelect = false;
            dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridView1.RowTemplate.Height = 27;
            dataGridView1.Size = new System.Drawing.Size(334, 988);
            dataGridView1.TabIndex = 0;
            dataGridView1.CellBeginEdit += DataGridView1_CellBeginEdit;
            dataGridView1.CellClick += DataGridView1_CellClick;
            dataGridView1.CellContentClick += DataGridView1_CellContentClick;
            dataGridView1.CellEndEdit += DataGridView1_CellEndEdit;
            dataGridView1.CellValueChanged += DataGridView1_CellValueChanged;
            dataGridView1.SelectionChanged += DataGridView1_SelectionChanged;
            // 
            // Column1
            // 
            Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            Column1.DefaultCellStyle = dataGridViewCellStyle3;
            Column1.Frozen = true;
            Column1.HeaderText = "Serial Number";
            Column1.Name = "Column1";
            Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column1.Width = 62;
            // 
            // Column2
            // 
            Column2.HeaderText = "X";
            Column2.Name = "Column2";
            Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column2.Width = 21;
            // 
            // Column3
            // 
            Column3.HeaderText = "Y";
            Column3.Name = "Column3";
            Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column3.Width = 21;
            // 
            // Column4
            // 
            Column4.HeaderText = "V";
            Column4.Name = "Column4";
            Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column4.Width = 21;
            // 
            // Column6
            // 
            Column6.HeaderText = "A";
            Column6.Name = "Column6";
            Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column6.Width = 21;
            // 
            // Column7
            // 
            Column7.HeaderText = "J";
            Column7.Name = "Column7";
            Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Column7.Width = 21;
            // 
            // Column8
            // 
            Column8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            Column8.DefaultCellStyle = dataGridViewCellStyle4;
            Column8.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            Column8.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            Column8.HeaderText = "Type";
            Column8.Items.AddRange(new object[] { "NONE", "LINE", "POLY3", "POLY5", "POLY7", "B_SPLINE" });
            Column8.Name = "Column8";
            Column8.Width = 45;
            // 
            // chart1_toolTip
            // 
            this.chart1_toolTip.Active = false;
            this.chart1_toolTip.AutomaticDelay = 100;
            // 
            // cursorTool1
            // 
            this.cursorTool1.Active = false;
            this.cursorTool1.Pen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.cursorTool1.Pen.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.cursorTool1.Pen.Width = 2;
            // 
            // cursorTool2
            // 
            this.cursorTool2.Active = false;
            this.cursorTool2.Pen.Color = System.Drawing.Color.Teal;
            this.cursorTool2.Pen.Style = System.Drawing.Drawing2D.DashStyle.DashDot;
            this.cursorTool2.Pen.Width = 2;
            // 
            // cursorTool3
            // 
            this.cursorTool3.Active = false;
            this.cursorTool3.Pen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.cursorTool3.Pen.Style = System.Drawing.Drawing2D.DashStyle.DashDot;
            // 
            // cursorTool4
            // 
            this.cursorTool4.Active = false;
            this.cursorTool4.Pen.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.cursorTool4.Pen.Style = System.Drawing.Drawing2D.DashStyle.DashDot;
            // 
            // ECamWinform
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            Name = "ECamWinform";
            Size = new System.Drawing.Size(1375, 1100);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel1.PerformLayout();
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            ECAM_panel.ResumeLayout(false);
            ECAM_panel.PerformLayout();
            MpSjgroupBox.ResumeLayout(false);
            MpSagroupBox.ResumeLayout(false);
            MpSvgroupBox.ResumeLayout(false);
            MpSpGroupBox.ResumeLayout(false);
            panel1.ResumeLayout(false);
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel1.PerformLayout();
            splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer3).EndInit();
            splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
        }
    }
}

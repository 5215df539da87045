using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using System.Windows.Input;
using Button = System.Windows.Forms.Button;
using ListBox = System.Windows.Forms.ListBox;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace X3000_MotionControlUI 
{
    public partial class RotaryCutCamForm : Form
    {
        /// <summary>
        /// Immutable, since only the constructor sets the coordinates.
        /// </summary>
        public struct PointD
        {
            public double X { get; }
            public double Y { get; }

            public PointD(double x, double y)
            {
                X = x;
                Y = y;
            }

            public override string ToString()
            {
                return $"({X}, {Y})";
            }

            /// <summary>
            /// Euclidean distance, e.g. (0,0) to (3,4) gives 5.
            /// </summary>
            public static double Distance(PointD p1, PointD p2)
            {
                return Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2));
            }
        }

        private Realtime_KINEMATICS Ecam_Planer(double MasterPosition, byte CurveType)
        {

            // The profile is rebuilt from the curve type on every call before interpolating, so
            // each master position pays for the full pre-treatment.
            Real_para Real_para8 = Pre_treatment_for_profile(CurveType);
            return Real_interpolation(MasterPosition, Real_para8, CurveType);
        }
        private Input_varibles DataToStruct()
        {
            Input_varibles Input_varibles1 = new Input_varibles();
            Input_varibles1.Axis_N = 1;
            // Convert.ToUInt16 throws OverflowException above 65535 rows, and n also sizes the
            // three arrays below.
            Input_varibles1.n = Convert.ToUInt16(dataGridView1.RowCount);

            Input_varibles1.M_P = new double[Input_varibles1.n];
            Input_varibles1.S_P = new double[Input_varibles1.n];
            Input_varibles1.Or_L_S = new double[Input_varibles1.n];
            // Loops over the grid's rows but reads keyPoints, so keyPoints must hold at least as
            // many entries as the grid has rows.
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                Input_varibles1.M_P[i] = keyPoints[i].X;
                Input_varibles1.S_P[i] = keyPoints[i].Y;
                // Every point gets the same Or_L_S value, 0.01.
                Input_varibles1.Or_L_S[i] = 0.01;
            }
            return Input_varibles1;
        }
        private void chart1_Mousewheel(object sender, MouseEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MpSagroupBox = new System.Windows.Forms.GroupBox();
            this.tChart3 = new Steema.TeeChart.TChart();
            this.MpSvgroupBox = new System.Windows.Forms.GroupBox();
            this.tChart2 = new Steema.TeeChart.TChart();
            this.MpSpGroupBox = new System.Windows.Forms.GroupBox();
            this.tChart1 = new Steema.TeeChart.TChart();
            this.dragPoint3 = new Steema.TeeChart.Tools.DragPoint();
            this.dragPoint2 = new Steema.TeeChart.Tools.DragPoint();
            this.dragPoint1 = new Steema.TeeChart.Tools.DragPoint();
            this.chart1_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cursorTool1 = new Steema.TeeChart.Tools.CursorTool();
            this.cursorTool2 = new Steema.TeeChart.Tools.CursorTool();
            this.cursorTool3 = new Steema.TeeChart.Tools.CursorTool();
            this.MpSagroupBox.SuspendLayout();
            this.MpSvgroupBox.SuspendLayout();
            this.MpSpGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MpSagroupBox
            // 
            this.MpSagroupBox.AutoSize = true;
            this.MpSagroupBox.Controls.Add(this.tChart3);
            this.MpSagroupBox.Location = new System.Drawing.Point(12, 472);
            this.MpSagroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MpSagroupBox.Name = "MpSagroupBox";
            this.MpSagroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MpSagroupBox.Size = new System.Drawing.Size(1007, 225);
            this.MpSagroupBox.TabIndex = 5;
            this.MpSagroupBox.TabStop = false;
            this.MpSagroupBox.Text = "Master position/(Master and Slave)Acceleration ratio";
            // 
            // tChart3
            // 
            this.tChart3.Aspect.View3D = false;
            this.tChart3.Axes.Bottom.MaximumOffset = 5;
            this.tChart3.Axes.Bottom.MinimumOffset = 5;
            this.tChart3.Axes.Left.MaximumOffset = 5;
            this.tChart3.Axes.Left.MinimumOffset = 5;
            this.tChart3.Axes.Left.MinorTickCount = 2;
            this.tChart3.Axes.Left.MinorTicks.Length = 3;
            this.tChart3.Axes.Left.Title.Visible = false;
            this.tChart3.Axes.Right.Visible = false;
            this.tChart3.Axes.Top.Visible = false;
            this.tChart3.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tChart3.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChart3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart3.Header.Visible = false;
            this.tChart3.Legend.Title.Pen.Visible = false;
            this.tChart3.Location = new System.Drawing.Point(3, 20);
            this.tChart3.Margin = new System.Windows.Forms.Padding(4);
            this.tChart3.Name = "tChart3";
            this.tChart3.Panel.Brush.Color = System.Drawing.SystemColors.HighlightText;
            this.tChart3.Panel.MarginBottom = 0D;
            this.tChart3.Panel.MarginLeft = 1D;
            this.tChart3.Panel.MarginRight = 0D;
            this.tChart3.Panel.MarginTop = 0D;
            this.tChart3.Size = new System.Drawing.Size(1001, 203);
            this.tChart3.TabIndex = 62;
            this.tChart3.Walls.Left.Brush.Visible = false;
            this.tChart3.Walls.Left.Pen.Width = 0;
            this.tChart3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TChart3_MouseMove);
            // 
            // MpSvgroupBox
            // 
            this.MpSvgroupBox.AutoSize = true;
            this.MpSvgroupBox.Controls.Add(this.tChart2);
            this.MpSvgroupBox.Location = new System.Drawing.Point(12, 242);
            this.MpSvgroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MpSvgroupBox.Name = "MpSvgroupBox";
            this.MpSvgroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MpSvgroupBox.Size = new System.Drawing.Size(1007, 225);
            this.MpSvgroupBox.TabIndex = 4;
            this.MpSvgroupBox.TabStop = false;
            this.MpSvgroupBox.Text = "Master position/(Master and Slave)Speed ratio";
            // 
            // tChart2
            // 
            this.tChart2.Aspect.View3D = false;
            this.tChart2.Axes.Bottom.MaximumOffset = 5;
            this.tChart2.Axes.Bottom.MinimumOffset = 5;
            this.tChart2.Axes.Left.Labels.ValueFormat = "#,#.0000";
            this.tChart2.Axes.Left.MaximumOffset = 5;
            this.tChart2.Axes.Left.MinimumOffset = 5;
            this.tChart2.Axes.Left.MinorTickCount = 2;
            this.tChart2.Axes.Left.MinorTicks.Length = 3;
            this.tChart2.Axes.Left.Ticks.Length = 2;
            this.tChart2.Axes.Left.Title.Visible = false;
            this.tChart2.Axes.Right.Visible = false;
            this.tChart2.Axes.Top.Visible = false;
            this.tChart2.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tChart2.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChart2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart2.Header.Visible = false;
            this.tChart2.Legend.Title.Pen.Visible = false;
            this.tChart2.Location = new System.Drawing.Point(3, 20);
            this.tChart2.Margin = new System.Windows.Forms.Padding(0);
            this.tChart2.Name = "tChart2";
            this.tChart2.Panel.Brush.Color = System.Drawing.SystemColors.HighlightText;
            this.tChart2.Panel.Brush.Solid = false;
            this.tChart2.Panel.MarginBottom = 1D;
            this.tChart2.Panel.MarginLeft = 1D;
            this.tChart2.Panel.MarginRight = 0D;
            this.tChart2.Panel.MarginTop = 1D;
            this.tChart2.Size = new System.Drawing.Size(1001, 203);
            this.tChart2.TabIndex = 61;
            this.tChart2.Walls.Left.Brush.Visible = false;
            this.tChart2.Walls.Left.Pen.Width = 0;
            this.tChart2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TChart2_MouseMove);
            // 
            // MpSpGroupBox
            // 
            this.MpSpGroupBox.AutoSize = true;
            this.MpSpGroupBox.Controls.Add(this.tChart1);
            this.MpSpGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MpSpGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MpSpGroupBox.Name = "MpSpGroupBox";
            this.MpSpGroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MpSpGroupBox.Size = new System.Drawing.Size(1007, 225);
            this.MpSpGroupBox.TabIndex = 3;
            this.MpSpGroupBox.TabStop = false;
            this.MpSpGroupBox.Text = "Master position/Slave position";
            // 
            // tChart1
            // 
            this.tChart1.Aspect.View3D = false;
            this.tChart1.Axes.Bottom.MaximumOffset = 5;
            this.tChart1.Axes.Bottom.MinimumOffset = 5;
            this.tChart1.Axes.Left.Labels.ValueFormat = "0.0000";
            this.tChart1.Axes.Left.MaximumOffset = 5;
            this.tChart1.Axes.Left.MinimumOffset = 5;
            this.tChart1.Axes.Left.MinorTickCount = 2;
            this.tChart1.Axes.Left.MinorTicks.Length = 3;
            this.tChart1.Axes.Left.Ticks.Length = 2;
            this.tChart1.Axes.Left.Title.Visible = false;
            this.tChart1.Axes.Right.Visible = false;
            this.tChart1.Axes.Top.Visible = false;
            this.tChart1.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tChart1.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart1.Header.Visible = false;
            this.tChart1.Legend.Title.Pen.Visible = false;
            this.tChart1.Location = new System.Drawing.Point(3, 20);
            this.tChart1.Margin = new System.Windows.Forms.Padding(0);
            this.tChart1.Name = "tChart1";
            this.tChart1.Panel.Brush.Color = System.Drawing.SystemColors.HighlightText;
            this.tChart1.Panel.MarginBottom = 1D;
            this.tChart1.Panel.MarginLeft = 1D;
            this.tChart1.Panel.MarginRight = 0D;
            this.tChart1.Panel.MarginTop = 1D;
            this.tChart1.Size = new System.Drawing.Size(1001, 203);
            this.tChart1.TabIndex = 62;
            this.tChart1.Walls.Left.Brush.Visible = false;
            this.tChart1.Walls.Left.Pen.Width = 0;
            this.tChart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TChart1_MouseMove);
            // 
            // dragPoint3
            // 
            this.dragPoint3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dragPoint3.Style = Steema.TeeChart.Tools.DragPointStyles.X;
            // 
            // dragPoint2
            // 
            this.dragPoint2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dragPoint2.Style = Steema.TeeChart.Tools.DragPointStyles.X;
            // 
            // dragPoint1
            // 
            this.dragPoint1.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // chart1_toolTip
            // 
            this.chart1_toolTip.Active = false;
            this.chart1_toolTip.AutomaticDelay = 100;
            // 
            // cursorTool1
            // 
            this.cursorTool1.Active = false;
            this.cursorTool1.Pen.Color = System.Drawing.Color.FromArgb(192, 0, 192);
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
            this.cursorTool3.Pen.Color = System.Drawing.Color.FromArgb(192, 192, 0);
            this.cursorTool3.Pen.Style = System.Drawing.Drawing2D.DashStyle.DashDot;
            // 
            // RotaryCutCamForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1033, 704);
            this.Controls.Add(this.MpSagroupBox);
            this.Controls.Add(this.MpSvgroupBox);
            this.Controls.Add(this.MpSpGroupBox);
            this.Name = "RotaryCutCamForm";
            this.MpSagroupBox.ResumeLayout(false);
            this.MpSvgroupBox.ResumeLayout(false);
            this.MpSpGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

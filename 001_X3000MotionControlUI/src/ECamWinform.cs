/*
 * A COM-visible WinForms user control that a host framework drives through a late-bound interface
 * and plots as four TeeChart series beside a data grid. The host must call Init first to store
 * that interface, then SetData, which keeps the data path, sizes the group boxes, loads the table
 * and point series, wires click and drag tools onto the point series, and reads the slave start
 * and end values. RefreshWindow repeats the load and those reads. OnClose disposes the control.
 * Every framework call goes through m_BNFrameworkIntf and m_datapath, so both must be set before
 * SetData or RefreshWindow run.
 */
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static X3000_MotionControlUI.RotaryCutCamForm;

namespace X3000_MotionControlUI
{
    [ProgId("X3000_MotionControlUI.ECamWinform")]
    [Guid("6A3B1967-DF9D-4A22-9607-ABA14201DBE6")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public partial class ECamWinform : UserControl
    {
        #region ECam变量设置
        /// <summary>
        /// Late-bound host interface set by Init; its members are resolved only at run time, so a
        /// missing member fails when called, not at compile time.
        /// </summary>
        public dynamic m_BNFrameworkIntf = null;
        public string m_datapath;
        public dynamic gentypes;
        public dynamic genfuncs;
        public object enuLogLevels;
        private int DragPoint_flag = 0;
        private int DragPoint_index = 0;
        public bool ECAM_Load_Flag = false;
        public Curve Curve_Type = new Curve();
        private bool deal_line_flag = false;
        public List<PointD> keyPoints = new List<PointD>();
        public Line[] linen = null;
        public Points[] points = null;
        /// <summary>
        /// Titles and colours are parallel arrays, with each index standing for one of the four
        /// plotted quantities.
        /// </summary>
        string[] line_title = { "位移", "速度", "加速度", "加加速度" };
        Color[] line_color = { Color.Red, Color.Blue, Color.Green, Color.BlueViolet };
        private int drag_line_falg = 0;
        private object last_cell_data = null;
        private int rows_data;
        private int colums_data;
        private double[,] _data;
        private double SlaveEnd_drag;
        private double SlaveStart_drag;
        private bool CHANGE_ELSE_B_SPLINE_FLAGE = false;
        private bool Act_B_SPLINE_type = false;
        #endregion

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lable1;
        private System.Windows.Forms.Panel ECAM_panel;
        private System.Windows.Forms.GroupBox MpSagroupBox;
        private System.Windows.Forms.GroupBox MpSvgroupBox;
        private System.Windows.Forms.GroupBox MpSpGroupBox;
        private System.Windows.Forms.Panel panel1;
        public Steema.TeeChart.Tools.Annotation tip1;
        public Steema.TeeChart.Tools.Annotation tip2;
        public Steema.TeeChart.Tools.Annotation tip3;
        public Steema.TeeChart.Tools.Annotation tip4;
        private System.Windows.Forms.Button add;
        private System.Windows.Forms.Button del;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        public System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolTip chart1_toolTip;
        public Steema.TeeChart.Tools.CursorTool cursorTool1;
        public Steema.TeeChart.TChart tChart2;
        private System.Windows.Forms.GroupBox MpSjgroupBox;
        public Steema.TeeChart.TChart tChart3;
        public Steema.TeeChart.Tools.CursorTool cursorTool2;
        private Steema.TeeChart.Tools.CursorTool cursorTool4;
        public Steema.TeeChart.Tools.CursorTool cursorTool3;
        private System.Windows.Forms.Button ADD2;
        private System.Windows.Forms.Button DEL2;
        public Steema.TeeChart.TChart tChart1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column8;
        private Steema.TeeChart.Tools.DragPoint dragPoint2;
        private Steema.TeeChart.Tools.DragPoint dragPoint1;
        public Steema.TeeChart.TChart tChart4;
        private Steema.TeeChart.Tools.DragPoint dragPoint4;
        private Steema.TeeChart.Tools.DragPoint dragPoint3;

        public bool yb1flag = false;
        public bool yb2flag = false;
        public bool yb3flag = false;
        public bool yb4flag = false;

        public ECamWinform()
        {
            this.AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
            // The grid's own BindingContext: Mono's combo cell reads it when an edit begins, and a first read that
            // makes the form's would rebind the grid and end that edit with the combo box still empty.
            dataGridView1.BindingContext = new BindingContext();
        }

        /// <summary>
        /// Only stores the interface; nothing reads it until SetData, so calling SetData first
        /// fails on a null interface.
        /// </summary>
        public void Init(object intf)
        {
            m_BNFrameworkIntf = intf;
        }

        /// <summary>
        /// The data must be a string; any other object makes the as-cast yield null, and the
        /// EndsWith call then throws.
        /// </summary>
        public void SetData(object data)
        {
            m_datapath = data as string;
            // A trailing slash is added only when missing, so "a/b" becomes "a/b/" and "a/b/"
            // stays as it is; the attribute paths below are then appended directly.
            if (!m_datapath.EndsWith("/")) { m_datapath = m_datapath + "/"; }

            // The four group boxes take the width of the left panel of splitContainer2 so that
            // they line up with it.
            this.MpSpGroupBox.Width = splitContainer2.Panel1.Width;
            this.MpSvgroupBox.Width = splitContainer2.Panel1.Width;
            this.MpSagroupBox.Width = splitContainer2.Panel1.Width;
            this.MpSjgroupBox.Width = splitContainer2.Panel1.Width;
            ECAM_DataTablesLoad();
            DataGridViewConverToPointF_List();
            Getgid();
            // points starts null, so the three calls above must have filled it with at least four
            // series before these indexes run. Click handlers go on the first three series only,
            // while drag tools go on all four.
            points[0].ClickPointer += ECamWinform_ClickPointer1;
            points[1].ClickPointer += ECamWinform_ClickPointer2;
            points[2].ClickPointer += ECamWinform_ClickPointer3;
            dragPoint1.Series = points[0];
            dragPoint2.Series = points[1];
            dragPoint3.Series = points[2];
            dragPoint4.Series = points[3];

            this.SlaveEnd_drag = Convert.ToDouble(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveEnd", 0));
            this.SlaveStart_drag = Convert.ToDouble(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveStart", 0));

            // tmp is dynamic, so reading enuLogLevels below binds at run time and throws if the
            // returned object lacks that member.
            var tmp = m_BNFrameworkIntf.CallFunction("ECAM.MessageBox_Tr");
            object functions = m_BNFrameworkIntf.CallFunction("common.GetGeneralFunctions");
            object logLevels = tmp.enuLogLevels;
            Tanslate_Control(this.splitContainer1);
        }

        /// <summary>
        /// The control is disposed before true is returned, so the caller must not use it
        /// afterwards.
        /// </summary>
        public bool OnClose(string winName)
        {
            this.Dispose();
            return (true);
        }

        public void getmasterEND(string dx)
        {

        }

        /// <summary>
        /// Both arguments are ignored. The load sequence is repeated without re-adding the
        /// ClickPointer handlers, so refreshing does not stack duplicate handlers.
        /// </summary>
        public void RefreshWindow(string winName, object data)
        {

            ECAM_DataTablesLoad();
            DataGridViewConverToPointF_List();
            Getgid();

            this.SlaveEnd_drag = Convert.ToDouble(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveEnd", 0));
            this.SlaveStart_drag = Convert.ToDouble(m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveStart", 0));
        }

        private void SplitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
            // The colour is set again on every paint of the panel. unchecked is required because
            // the hex literal exceeds int.MaxValue and only fits an int by wrapping.
            splitContainer1.Panel1.BackColor = Color.FromArgb(unchecked((int)0xFF225676));
        }

        private void SplitContainer1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}

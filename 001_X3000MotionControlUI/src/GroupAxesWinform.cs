/*
 * Edits one kinematic axis group's settings, which are stored under a data path in the host's
 * project data, through a COM-visible WinForms user control. Init must run before SetData: Init
 * passes the host interface object to both helper objects, and SetData relies on them. SetData
 * then reads the group ID, the kinematics type, the axis grid, the dynamics choice and the
 * coordinate values into the controls. TextBoxChanged writes a text box's text back to an XPath
 * built from the selected tab's name and the box's name. The tab strip is owner-drawn, and
 * MouseMove and MouseLeave keep hoveredTabIndex up to date so TabControl1_DrawItem can highlight
 * the tab under the cursor.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.CodeDom;
using ECATCfg;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Diagnostics.Eventing.Reader;
using System.Security.AccessControl;
using Microsoft.CSharp.RuntimeBinder;
using System.Drawing.Printing;
using X3000_MotionControlUI.util;
namespace X3000_MotionControlUI
{
    [ProgId("X3000_MotionControlUI.GroupAxesWinform")]
    [Guid("79C35A24-D38A-4CD9-A7F2-54E5C35DEC08")]

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public partial class GroupAxesWinform : UserControl, IGroupAxesWinform
    {
        /// <summary>
        /// Host interface whose calls are bound at run time; Init sets it, and the same object is
        /// copied into both helper objects.
        /// </summary>
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;

        MotionCommonInterface motionCommonInterface = new MotionCommonInterface();

        LogiclabInterface logiclabInterface = new LogiclabInterface();

        public List<string> AxesName;

        private AxseList Axse_used_info;

        /// <summary>
        /// Index of the tab under the mouse, or -1 when there is none; TabControl1_DrawItem
        /// compares it with e.Index.
        /// </summary>
        private int hoveredTabIndex = -1;
        /// <summary>
        /// SetData sets this to true before it loads values and back to false once loading is done.
        /// </summary>
        private bool LOADGROUPAXSE = false;  //标记初始化
        /// <summary>
        /// Filled by SetData from the node list of m_datapath.
        /// </summary>
        public dynamic GroupNodePath = null;

        private bool refresh1_flag = false;
        private bool Isload_axis_to_dataGridView = false;

        private  ComboBox cbo = new ComboBox();
        private int cbo_row = 0;   // 新增：用于记录当前编辑的行

        private System.ComponentModel.IContainer components = null;

        private TabPage Geometry;
        private TabPage BasicParameters;
        private SplitContainer splitContainer1;
        private Panel panel1;
        internal Label label1;
        private TabPage Interconnection;
        private Timer timer1;
        private Timer timer2;
        private TabPage Dynamics;
        private TabPage ObjectCoordinateSystem;
        private TabPage ToolCoordinateSystem;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox IDOfKinematic_textBox;
        private Label label3;
        private Label label4;
        private comBoBoxEx TypeOfKinematics_comBoBoxEx1;
        private Label label2;
        private Panel panel3;
        private Label label6;
        private Panel panel2;
        private Label label5;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label10;
        private Label label9;
        private comBoBoxEx comBoBoxEx5;
        private comBoBoxEx comBoBoxEx4;
        private comBoBoxEx comBoBoxEx3;
        private Label label7;
        private Label label8;
        private comBoBoxEx comBoBoxEx2;
        public TabControl group_axis_tabControl;
        private GroupBox KinAxesName_groupBox;
        private DataGridView KinAxesName_dataGridView;
        private Label label11;
        private Panel Geometry_joinUserControl_panel;
        private Label label12;
        private TextBox ObjectCoordinateSystemTurn_C_textBox;
        private Label label28;
        private TextBox ObjectCoordinateSystemTurn_B_textBox;
        private Label label27;
        private TextBox ObjectCoordinateSystemTurn_A_textBox;
        private Label label26;
        private Label label25;
        private TextBox ObjectCoordinateSystemPos_Z_textBox;
        private Label label24;
        private TextBox ObjectCoordinateSystemPos_Y_textBox;
        private Label label23;
        private TextBox ObjectCoordinateSystemPos_X_textBox;
        private Label label22;
        private Label label21;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private TextBox ToolTurn_A_textBox;
        private Label label34;
        private Label label29;
        private TextBox ToolPos_Z_textBox;
        private Label label30;
        private TextBox ToolPos_Y_textBox;
        private Label label31;
        private TextBox ToolPos_X_textBox;
        private Label label32;
        private Label label33;
        private Label GeometryNote_label;
        private TextBox ToolTurn_C_textBox;
        private Label label18;
        private TextBox ToolTurn_B_textBox;
        private Label label17;
        private Panel DynamicJoin_panel;
        private comBoBoxEx DynamicsSelect_comBoBoxEx;
        private DataGridViewTextBoxColumn LogicAxisDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn MappingAxisDataGridViewComboBoxColumn;
        private DataGridViewComboBoxColumn GantrySlaveAxisDataGridViewComboBoxColumn;
        private DataGridViewTextBoxColumn DeviationDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn UseGantry;
        private PictureBox BasicParameters_pictureBox;
        private PictureBox Interconnection_pictureBox;
        private PictureBox Geometry_pictureBox;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label37;
        private Label label36;
        private Label label35;
        private Label label20;
        private Label label19;
        private Label label16;
        private Label label40;
        private Label label39;
        private Label label38;


        /// <summary>
        /// Builds the designer controls only; they hold no data until Init and then SetData have
        /// run.
        /// </summary>
        public GroupAxesWinform()
        {
            InitializeComponent();
            

        }
        private static void MainForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hands drawing over to the shared Motion_Control_Winform helper so these combo boxes are
        /// drawn the way that form draws its own.
        /// </summary>
        public void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Motion_Control_Winform1.ComboBox_DrawItem(sender, e);
        }

        /// <summary>
        /// Field initializer, so it exists before the constructor body runs; in this file it serves
        /// only ComboBox_DrawItem and NumInputLimit.
        /// </summary>
        Motion_Control_Winform Motion_Control_Winform1 = new Motion_Control_Winform();
        /// <summary>
        /// The interface must be assigned to logiclabInterface before GetExtensionDispatch is
        /// called, because the dispatch is obtained through that helper.
        /// </summary>
        public void Init(object intf)
        {
            m_BNFrameworkIntf = intf;
            motionCommonInterface.m_BNFrameworkIntf = m_BNFrameworkIntf;
            logiclabInterface.m_BNFrameworkIntf = m_BNFrameworkIntf;
            logiclabInterface.logiclab = logiclabInterface.GetExtensionDispatch();
        }

        public void SetData(object data)
        {
            // A null or non-string argument leaves m_datapath null, and the EndsWith call below
            // then throws.
            m_datapath = data as string;
            // For example "Groups/G1" becomes "Groups/G1/", while "Groups/G1/" is left as it is.
            if (!m_datapath.EndsWith("/"))
            {
                m_datapath = m_datapath + "/";
            }
            logiclabInterface.m_datapath = m_datapath;
            
            GroupNodePath = motionCommonInterface.m_dataPathGetNodelist(m_datapath);
            
            LOADGROUPAXSE = true;

            // Reads the ID straight from the host interface, not through logiclabInterface, with 0
            // passed as the second argument.
            IDOfKinematic_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + "@GroupAxesID", 0);
            // Captions are translated before the kinematics name is read and translated for the
            // combo box.
            motionCommonInterface.Tanslate_Control(splitContainer1);
            TypeOfKinematics_comBoBoxEx1.Text = logiclabInterface.Translate(logiclabInterface.DataGet(m_datapath + "Kinematics/@name"));

            // An empty translated name falls back to the first list item; a combo box with no
            // items would throw here instead.
            if (TypeOfKinematics_comBoBoxEx1.Text=="")
            {
                TypeOfKinematics_comBoBoxEx1.SelectedIndex = 0;
            }
            // The axis grid is filled first, then the dynamics selection and the coordinate text
            // boxes.
            load_axis_to_dataGridView();
            GetDataFromPLCProjectXml();


            DataGridViewNumericInput.SetNumericValidation(KinAxesName_dataGridView, 3, 0, NumericInputType.PositiveFloat);
            DataGridViewNumericInput.SetNumericValidation(KinAxesName_dataGridView, 3, 1, NumericInputType.PositiveFloat);
            DataGridViewNumericInput.SetNumericValidation(KinAxesName_dataGridView, 3, 2, NumericInputType.PositiveFloat);


            // Reached only when every load step above has completed without throwing.
            LOADGROUPAXSE = false;

        }


        /// <summary>
        /// Disposes the control whatever winName is and always reports that closing succeeded.
        /// </summary>
        public bool OnClose(string winName)
        {
            this.Dispose();
            return true;
        }

        /// <summary>
        /// 去除字符串指定前后字符串
        /// </summary>
        /// <param name="source">源字符串</param>
        /// <param name="startPart">去除的开头字符</param>
        /// <param name="endPart">去除的结尾字符</param>
        /// <returns></returns>
        public static string TrimStringParts(string source, string startPart, string endPart)
        {
            // Null and "" are returned unchanged.
            if (string.IsNullOrEmpty(source)) return source;

            // A null part becomes "" and then fails the IsNullOrEmpty checks below, so nothing is
            // trimmed on that side.
            startPart = startPart ?? "";
            endPart = endPart ?? "";


            // The end is removed before the start, and each at most once;
            // "ObjectCoordinateSystemPos_X_textBox" with start "ObjectCoordinateSystem" and end
            // "_textBox" becomes "ObjectCoordinateSystemPos_X" and then "Pos_X". The order matters
            // when the parts overlap: "ab" with start "ab" and end "b" gives "a", because "a" no
            // longer starts with "ab".
            string result = source;

            // 处理结尾部分
            if (!string.IsNullOrEmpty(endPart) && result.EndsWith(endPart))
            {
                result = result.Substring(0, result.Length - endPart.Length);
            }

            // 处理开头部分
            if (!string.IsNullOrEmpty(startPart) && result.StartsWith(startPart))
            {
                result = result.Substring(startPart.Length);
            }

            return result;
        }

        /// <summary>
        /// Leaves key filtering to the helper, passing it the constant 1 and the host interface.
        /// </summary>
        private void NumberKeyPressLimit(object sender, KeyPressEventArgs e)
        {
            Motion_Control_Winform1.NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
        }

        /// <summary>
        /// Text boxes whose name does not contain the selected tab's Name are ignored, so only
        /// boxes that belong to the visible tab write anything back.
        /// </summary>
        private void TextBoxChanged(object sender, EventArgs e)
        {
            if (((TextBox)sender).Name.Contains(group_axis_tabControl.SelectedTab.Name) == false)
            {
                return;
            }
            // With a selected tab named "ObjectCoordinateSystem" and the box
            // "ObjectCoordinateSystemPos_X_textBox", xpath_item is "Pos_X", and the value is
            // stored at the path plus the kinematics prefix plus "ObjectCoordinateSystem/@Pos_X".
            string xpath_item = TrimStringParts(((TextBox)sender).Name, group_axis_tabControl.SelectedTab.Name, "_textBox");
            logiclabInterface.DataSet(m_datapath + KinematicsXPathString.Kinematics + group_axis_tabControl.SelectedTab.Name+"/@"+xpath_item, ((TextBox)sender).Text);
        }
        /// <summary>
        /// 从PLcproject.xml内提取对应数据
        /// </summary>
        private void GetDataFromPLCProjectXml()
        {
            // The stored value is used as a list index; non-numeric text throws on conversion, and
            // a number outside the list's range throws when SelectedIndex is set.
            DynamicsSelect_comBoBoxEx.SelectedIndex = Convert.ToInt16(logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_Dynamics_DynamicsSelect));


            // Values are copied as strings with no parsing; every assignment that changes a box's
            // text raises its TextChanged event.
            ObjectCoordinateSystemPos_X_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_ObjectCoordinateSystem_Pos_X);
            ObjectCoordinateSystemPos_Y_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_ObjectCoordinateSystem_Pos_Y);
            ObjectCoordinateSystemPos_Z_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_ObjectCoordinateSystem_Pos_Z);

            ObjectCoordinateSystemTurn_A_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_ObjectCoordinateSystem_Turn_A);
            ObjectCoordinateSystemTurn_B_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_ObjectCoordinateSystem_Turn_B);
            ObjectCoordinateSystemTurn_C_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_ObjectCoordinateSystem_Turn_C);

            ToolPos_X_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_Tool_Pos_X);
            ToolPos_Y_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_Tool_Pos_Y);
            ToolPos_Z_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_Tool_Pos_Z);

            ToolTurn_A_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_Tool_Turn_A);
            ToolTurn_B_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_Tool_Turn_B);
            ToolTurn_C_textBox.Text = logiclabInterface.DataGet(m_datapath + KinematicsXPathString.Kinematics_Tool_Turn_C);
        }
        /// <summary>
        /// Paints each tab in one of three states: selected as bold black text on white, hovered on
        /// light blue, and otherwise on dark blue. The selected test comes first, so a selected tab
        /// is drawn as selected even while the mouse is over it.
        /// </summary>
        private void TabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            TabPage tabPage = tabControl.TabPages[e.Index];
            Rectangle tabRect = tabControl.GetTabRect(e.Index);

            Font tabFont;
            Brush backBrush;
            Brush textBrush = Brushes.Black; // 默认黑色文字，实际会被自定义绘制覆盖
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;//设置文本格式


            Size textSize = TextRenderer.MeasureText(tabPage.Text, tabControl.Font);

            // Checking the selected state before the hover state gives the selected style
            // priority.
            if (tabControl.SelectedIndex == e.Index)
            {
                // 选中状态
                tabFont = new Font("微软雅黑", 10, FontStyle.Bold); // 假设这是你的自定义字体
                backBrush = new SolidBrush(Color.White); // 假设这是你的自定义颜色
                textBrush = Brushes.Black;

                // 绘制背景
                e.Graphics.FillRectangle(backBrush, tabRect);

                // 使用TextRenderer绘制文本
                TextRenderer.DrawText(e.Graphics,tabPage.Text, tabFont, new Rectangle(tabRect.X, tabRect.Y, tabRect.Width , tabRect.Height), Color.Black,flags);
            }
            else if (hoveredTabIndex == e.Index)
            {
                // 悬停状态
                tabFont = new Font("微软雅黑", 10, FontStyle.Regular);
                backBrush = new SolidBrush(Color.FromArgb(0xE0, 0xEE, 0xFE));

                e.Graphics.FillRectangle(backBrush, tabRect);
                

                // 使用TextRenderer绘制文本
                TextRenderer.DrawText(e.Graphics, tabPage.Text, tabFont, new Rectangle(tabRect.X, tabRect.Y, tabRect.Width , tabRect.Height), Color.White,flags);
            }
            else
            {
                // 默认状态
                tabFont = new Font("微软雅黑", 10, FontStyle.Regular);
                backBrush = new SolidBrush(Color.FromArgb(0x08, 0x6C, 0xA0));

                // 绘制背景，背景宽度比标签窄3
                Rectangle backgroundRect = tabRect;
                // For a tab 100 px wide the fill is 97 px, which leaves a 3 px strip between
                // neighbouring tabs, but the text is still centred over the full 100 px.
                backgroundRect.Width = tabRect.Width - 3;
                e.Graphics.FillRectangle(backBrush, backgroundRect);

                // 使用TextRenderer绘制文本
                TextRenderer.DrawText(e.Graphics,tabPage.Text, tabFont, new Rectangle(tabRect.X, tabRect.Y, tabRect.Width , tabRect.Height), Color.White,flags);
            }

            // 释放资源
            tabFont?.Dispose();
            // The font and background brush are created on every draw call, so they are disposed
            // here; backBrush is always a new SolidBrush and never a stock brush.
            backBrush?.Dispose();
        }

        private void SplitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
            // The colour is set again on every paint of Panel1, not once at load.
            splitContainer1.Panel1.BackColor = Color.FromArgb(0x22, 0x56, 0x76); // 展开的面积的颜色
        }

        /// <summary>
        /// Hit-tests the tabs in order, and the first rectangle that contains the cursor becomes
        /// the hovered index.
        /// </summary>
        private void Group_axis_tabControl_MouseMove(object sender, MouseEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            int prevIndex = hoveredTabIndex;
            hoveredTabIndex = -1;

            for (int i = 0; i < tabControl.TabCount; i++)
            {
                if (tabControl.GetTabRect(i).Contains(e.Location))
                {
                    hoveredTabIndex = i;
                    break;
                }
            }

            // Repaints only when the hovered tab changes, so moving within one tab or across empty
            // strip space triggers no redraw.
            if (prevIndex != hoveredTabIndex)
            {
                tabControl.Invalidate();
            }
        }

        private void Group_axis_tabControl_MouseLeave(object sender, EventArgs e)
        {
            //移开鼠标清空悬停索引
            hoveredTabIndex = -1;
            // Always invalidates, even when no tab was hovered.
            group_axis_tabControl.Invalidate();
        }

        private void Used_checkBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void GroupAxesWinform_Load(object sender, EventArgs e)
        { 
        }

        /// <summary>
        /// Ignores its argument and does nothing; values are loaded by SetData, not here.
        /// </summary>
        public void RefreshForm(string str)
        {            
        }
    }
}

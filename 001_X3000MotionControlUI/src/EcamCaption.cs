/*
 * A user control is exposed to COM under a fixed ProgId and GUID. It holds inputs for master and
 * slave start and end values, a slave cycle, a smooth-over option, four quantity check boxes, a
 * three-way compile-type choice, and OK, Apply and Cancel buttons. The constructor builds the
 * controls first and then sends clicks on each of the four group boxes to MouseGetFocus, so a
 * click on a box's empty area reaches that handler. Init stores the host's interface object in a
 * dynamic field, so calls on it are bound at run time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;


namespace X3000_MotionControlUI
{
    [ProgId("X3000_MotionControlUI.EcamCaption")]
    [Guid("EBA3AD12-ECB3-4F74-BBDE-CF0B3A0C1B28")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class EcamCaption : UserControl , IEcamCaption
    {
        /// <summary>
        /// The wParam and lParam arguments are IntPtr so that pointer-sized values fit in both
        /// 32-bit and 64-bit processes.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Win32 GetParent returns IntPtr.Zero when the window has no parent, so callers must check
        /// for that value before using the result as a handle.
        /// </summary>
        [DllImportAttribute("user32.dll", EntryPoint = "GetParent")]
        public static extern IntPtr GetParent(IntPtr hWnd);
        /// <summary>
        /// The initializer runs for every instance, so each control owns a separate ECamWinform.
        /// </summary>
        public ECamWinform CamWinform = new ECamWinform();
        public Motion_Control_Winform NumberDel;
        public Motion_Control_Winform TB_Leave;

        /// <summary>
        /// Because this field is dynamic, member names used on it are checked only when the call
        /// runs, so a wrong name fails at run time rather than at compile time.
        /// </summary>
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;


        private string MasterStartValue;
        private string MasterEndValue;
        private string SlaveStartValue;
        private string SlaveEndValue;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox MasterEnd_textBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox MasterStart_textBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox SlaveEnd_textBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox SlaveStart_textBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox SlaveCycle_textBox5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox SmoothOver_checkBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox Acc_checkBox;
        private System.Windows.Forms.CheckBox Jerk_checkBox;
        private System.Windows.Forms.CheckBox Velocity_checkBox;
        private System.Windows.Forms.CheckBox Position_checkBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton CompileType_radioButton3;
        private System.Windows.Forms.RadioButton CompileType_radioButton2;
        private System.Windows.Forms.RadioButton CompileType_radioButton1;
        private System.Windows.Forms.Label label6;
        private comBoBoxEx element_comBoBoxEx;
        private Button Cancel_button;
        private Button Apply_button;
        private Button OK_button;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel2;

        public EcamCaption()
		{	
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // These subscriptions must come after InitializeComponent, because the group boxes are
            // null until it creates them.
            groupBox1.Click += new System.EventHandler(GroupBox1_Click);
            groupBox2.Click += new System.EventHandler(GroupBox2_Click);
            groupBox3.Click += new System.EventHandler(GroupBox3_Click);
            groupBox4.Click += new System.EventHandler(GroupBox4_Click);
        }

        /// <summary>
        /// The four group-box handlers pass sender through unchanged, so MouseGetFocus can tell
        /// from sender which box was clicked.
        /// </summary>
        private void GroupBox4_Click(object sender, System.EventArgs e)
        {
            MouseGetFocus(sender, e);
        }

        private void GroupBox3_Click(object sender, System.EventArgs e)
        {
            MouseGetFocus(sender, e);
        }
        private void GroupBox2_Click(object sender, System.EventArgs e)
        {
            MouseGetFocus(sender, e);
        }

        private void GroupBox1_Click(object sender, System.EventArgs e)
        {
            MouseGetFocus(sender, e);
        }

        #region Mathod
        #region Init
        /// <summary>
        /// The argument is stored as given, with no check. If it is null, later calls through the
        /// dynamic field throw a RuntimeBinderException.
        /// </summary>
        public void Init(object intf)
        {
            m_BNFrameworkIntf = intf;
        }
        #endregion
        #endregion

    }
}

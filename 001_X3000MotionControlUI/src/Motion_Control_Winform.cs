/*
 * A COM-visible WinForms user control that hosts the tabbed pages for setting up and debugging one
 * motion axis: base mapping, mode parameters, origin return, unit conversion and servo debug. The
 * host must call Init before SetData. Init stores the framework interface and passes it to the
 * LogiclabInterface helper. SetData needs that interface to read the current language, and it also
 * uses the data path it receives. SetData normalises the path, gets the extension dispatch, and
 * adjusts the layout for the language. It then loads the initial data, hooks the mouse-wheel
 * handlers and hands the interface and path to the seven child forms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Threading;
using X3000_MotionControlUI.util;
using ECATCfg;
using X3000_MotionControlUI;

namespace X3000_MotionControlUI
{
    [ProgId("X3000_MotionControlUI.Motion_Control_Winform")]
    [Guid("778288D7-6304-4D54-801F-5FF7A799FF22")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class Motion_Control_Winform : UserControl, X3000_MotionControlUI.IMotion_Control_Winform
    {
        // Misc
        private string language;

        // Main Function Code Part
        public bool closeWinform = false;
        /// <summary>
        /// The seven child forms below are built with the control. SetData later gives each the
        /// same framework interface and data path, so they share both values with this control.
        /// </summary>
        public RotationModeWinform CycleSettingShow = new RotationModeWinform();
        public LinearModeWinform SoftwareLimitsShow = new LinearModeWinform();
        public AbsoluteRelativeMode AbsoluteRelativeModeShow = new AbsoluteRelativeMode();
        public TorqueControl TorqueControlShow = new TorqueControl();
        public ContinuousMotion ContinuousMotionShow = new ContinuousMotion();
        public ReciprocatingMotion ReciprocatingMotionShow = new ReciprocatingMotion();
        public HomingDebug HomingDebugShow = new HomingDebug();

        // to VerictionSource
        private LogiclabInterface logiclabInterFace = new LogiclabInterface();

        // Loadstatehistory
        private bool initDataflag = false;

        // to tabIndex
        private int hoveredTabIndex = -1;

        private ECATMaster ECATMaster_VAR = null;
        /// <summary>
        /// Set only by SetData, which ensures it ends with "/". Child paths can therefore be
        /// appended directly.
        /// </summary>
        public string m_datapath;
        // For PLC Variable Nickname
        public object[] PlcVar = null;
        // For MessageBox
        public object MSGBOX = null;

        // From ECATNetwork
        public string[] EtherCAT_Slave_Name = new string[MAX_EtherCAT_NUM];
        public object m_scanResult;

        // My Struct
        private _STRU_AXIS_REF AxisVAR = new _STRU_AXIS_REF();

        // Receive Codeid
        public uint codeID = 0;

        // Downlode Task Flag
        public bool DownlodeFlag = false;

        //调试状态
        private bool servo_debug_state_read = false;
        //使能状态
        private bool servo_enable_state_read = false;

        public int AXIS_ERROR_CODE_INT = 0;

        private ECATMaster EcatMaster;
        private bool VirtualEncoderCurrentCountValue_comBoBoxEx2_DropDown;

        /// <summary>
        /// Starts null. In the usual Windows Forms designer pattern it collects components such as
        /// timers and tooltips so they are disposed along with the control.
        /// </summary>
        private IContainer components = null;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Public, along with a few layout panels below, so code outside this control can reach the
        /// tab pages directly.
        /// </summary>
        public TabControl MotionHome_tabControl;
        public TabPage AxisBaseSetUp_tabPage;
        private CheckBox AutomaticMapping_checkBox;
        private comBoBoxEx OutputDevice_comBoBoxEx;
        private comBoBoxEx InputDevice_comBoBoxEx;
        private CheckBox VirtualAxisMode_checkBox;
        private Panel FeatureNameAndProcessDataTitle_panel;
        private Label FeatureName_label;
        private Label ProcessData_label;
        private TextBox AxisID;
        private TabPage ModeParameterSet_tabPage;
        private Label SoftwareLimit_label;
        private Panel Add_panel;
        private Panel TorqueSetting_panel;
        private Panel ModeSetting_panel;
        private RadioButton RotationMode_radioButton;
        private RadioButton LinearMode_radioButton;
        private Label ModeSetting_label;
        private Panel ModeParameterSet_panel;
        private RadioButton AbsoluteMode_radioButton;
        private RadioButton IncrementalMode_radioButton;
        private Label EncoderModeSelection_label;
        private TabPage OriginReturnSetting_tabPage;
        private Panel panel16;
        private comBoBoxEx OriginInputDetection_comBoBoxEx;
        private comBoBoxEx NegativeLimit_comBoBoxEx;
        private comBoBoxEx Zsignal_comBoBoxEx;
        private comBoBoxEx OriginReturnsList_comBoBoxEx;
        private comBoBoxEx OriginReturnDirection_comBoBoxEx;
        private comBoBoxEx PositiveLimit_comBoBoxEx;
        private comBoBoxEx OriginSignal_comBoBoxEx;
        private TextBox TimeoutOForiginReturn_textBox;
        private Label label79;
        private Label label76;
        private TextBox ReturnOForiginApproachVelocity_textBox;
        private Label label77;
        private Label label74;
        private TextBox OriginReturnAcceleration_textBox;
        private Label label75;
        private Label label73;
        private TextBox OriginReturnVelocity_textBox;
        private Label label72;
        private Label label71;
        private Label label69;
        private Label label70;
        private Label label67;
        private Label label68;
        private Label label66;
        private Label label65;
        private Label label64;
        private TabPage DebugSet_tabPage;
        private Panel panel17;
        private Button EnterServoDebugMode_button;
        private Panel EnterServoDebugMode_panel;
        private comBoBoxEx ControlMode_comBoBoxEx;
        private Panel panel27;
        private Button START_button;
        private Panel panel26;
        private Label label117;
        private Panel panel25;
        private Button Stop_button;
        private Button Reset_button;
        private Button Enable_button;
        private Panel panel24;
        private Label label113;
        private Button JogDown_button;
        private TextBox PresetPosition_textBox;
        private TextBox NegativeJog_textBox;
        private Button setP_button;
        private Label label116;
        private Button JogUp_button;
        private TextBox PositiveJog_textBox;
        private Label label115;
        private TableLayoutPanel tableLayoutPanel2;
        private Label SoftwareNegativeLimitState_label;
        private Label SoftwarePositiveLimitState_label;
        private Label OriginSwitchingState_label;
        private Label HardwareNegativeLimitState_label;
        private Label HardwarePositiveLimitState_label;
        private Label label99;
        private Label label100;
        private Label label101;
        private Label label102;
        private Label label103;
        private Label label104;
        private Label label105;
        private Label label106;
        private Label MotionState_label;
        private Panel panel22;
        private TextBox ServoError_textBox;
        private Label label98;
        private TextBox AxisError_textBox;
        private Label label97;
        private TextBox Communication_textBox;
        private Label label96;
        private TextBox State_textBox;
        private Label label95;
        private RadioButton Control2_radioButton;
        private RadioButton Control1_radioButton;
        /// <summary>
        /// Internal rather than private, so other classes in the same assembly can start or stop
        /// this timer.
        /// </summary>
        internal System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label19;
        private TableLayoutPanel tableLayoutPanel4;
        private Panel panel23;
        private Panel panel28;
        private Label label21;
        private Panel panel29;
        private Label label22;
        private Panel panel30;
        private Label label23;
        private Panel panel31;
        private Label label29;
        private Panel panel32;
        private Label label30;
        private Panel panel33;
        private Label label31;
        private Panel panel34;
        private Label label32;
        private Panel panel35;
        private Label label33;
        private Panel panel13;
        private Panel panel14;
        private Panel panel36;
        private comBoBoxEx ModesOfOperation_comBoBoxEx;
        private Panel panel37;
        private comBoBoxEx TargetPosition_comBoBoxEx;
        private Panel panel38;
        private comBoBoxEx ProfileVelocity_comBoBoxEx;
        private Panel panel39;
        private comBoBoxEx ProfileAcceleration_comBoBoxEx;
        private Panel panel40;
        private comBoBoxEx ProfileDeceleration_comBoBoxEx;
        private Panel panel41;
        private comBoBoxEx TargetVelocity_comBoBoxEx;
        private comBoBoxEx ErrorCode_comBoBoxEx;
        private comBoBoxEx StatusWord_comBoBoxEx;
        private comBoBoxEx ModesOfOperationDisplay_comBoBoxEx;
        private comBoBoxEx PositionActualValue_comBoBoxEx;
        private comBoBoxEx VelocityActualValue_comBoBoxEx;
        private comBoBoxEx TorqueActualValue_comBoBoxEx;
        private comBoBoxEx CurrentActualValue_comBoBoxEx;
        private comBoBoxEx Dig_Inputs_comBoBoxEx;
        internal PictureBox Homing_pictureBox;
        private Panel panel4;
        public TableLayoutPanel tableLayoutPanel5;
        public Panel ProcessDataMapping_panel;
        private comBoBoxEx ControlWord_comBoBoxEx;
        private Panel panel5;
        internal Label OutputDevice_label;
        internal Label InputDevice_label;
        internal Label AxisType_label;
        internal Label AxisID_label;
        internal Label Title_Motion;
        internal Label Input_ToControlor_label;
        internal Label outPut_toDevice_label;
        /// <summary>
        /// CircularPictureBox is a custom PictureBox type used here for the enable indicator and
        /// the fold/unfold buttons.
        /// </summary>
        private CircularPictureBox Enable_circularPictureBox;
        private CircularPictureBox Fold_Unfold_circularPictureBox2;
        private CircularPictureBox Fold_Unfold_circularPictureBox3;
        public ToolTip toolTip1;
        internal comBoBoxEx AxisType_comBoBoxEx;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableLayoutPanel10;
        private Panel panel8;
        private CircularPictureBox circularPictureBox1;
        internal Label label10;
        private Panel panel9;
        private comBoBoxEx EncoderCurrentCountValue_comBoBoxEx2;
        private Label label11;
        public TableLayoutPanel tableLayoutPanel11;
        private Panel panel46;
        private CircularPictureBox circularPictureBox2;
        internal Label label90;
        private Panel panel47;
        private Label label91;
        private comBoBoxEx EncoderEnable_comBoBoxEx;
        private Panel panel48;
        private comBoBoxEx EncoderDirection_comBoBoxEx;
        private Label label92;
        private Panel panel49;
        private comBoBoxEx EncoderPresetValue_comBoBoxEx;
        private Label label93;
        private Panel EncoderProcessDataMapping_panel;
        private Panel EncoderPar_panel;
        private Panel EncoderModeSelecet_panel;
        private TabPage UnitConversionSet_tabPage;
        private TextBox WorkbenchMoveCyc_textBox;
        private Label MotorPulsePerCyclabel;
        private GroupBox TravelDistance_groupBox;
        private PictureBox pictureBox1;
        private RadioButton AxisTypeRotation_radioButton;
        private RadioButton AxisTypeLinear_radioButton;
        private TextBox MotorPulsePerCyc_textBox;
        private GroupBox PulseUnitSetting_groupBox;
        private CheckBox Reverse_checkBox;
        private Label label34;
        private Label WorkbenchMoveCyc_label2;
        private TextBox GearRatioDenominator_textBox;
        private Label GearRatioDenominator_label;
        private PictureBox pictureBox2;
        private Label GearRatioNumerator_label;
        private TextBox GearRatioNumerator_textBox;
        private Panel AxisTypeRotation_panel;
        private Panel AxisTypeLine_panel;
        private TextBox WorkbenchMoveCyc1_textBox;
        private Label label7;
        private Label label3;
        private Label WorkbenchMoveCyc_label;
        private TextBox MotorPulsePerCyc1_textBox;
        private TextBox GearRatioDenominator1_textBox;
        private Label label2;
        private Label label1;
        private TextBox GearRatioNumerator1_textBox;
        private Label label5;
        private Label HomingPS_label;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private Label label6;
        private Panel panel7;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel18;
        private TableLayoutPanel tableLayoutPanel6;
        private Label ActualValueOFposition_label;
        private Label PositionSettingValue_label;
        private Label label83;
        private Panel panel19;
        private TableLayoutPanel tableLayoutPanel3;
        private Label ActualVelocityValue_label;
        private Label SpeedSettingValue_label;
        private Label label84;
        private Panel panel20;
        private TableLayoutPanel tableLayoutPanel7;
        private Label ActualAccelerationValue_label;
        private Label AccelerationSettingValue_label;
        private Label label85;
        private Panel panel21;
        private TableLayoutPanel tableLayoutPanel8;
        private Label ActualTorqueValue_label;
        private Label TorqueSettingValue_label;
        private Label label86;
        private Label label80;
        private Label label81;
        private Label label82;
        private Panel panel11;
        private Panel panel10;
        private Panel panel6;
        private Panel panel3;
        private ToolTip toolTip2;
        private TableLayoutPanel tableLayoutPanel14;
        private TableLayoutPanel tableLayoutPanel13;
        private TableLayoutPanel tableLayoutPanel16;
        private TableLayoutPanel tableLayoutPanel15;
        private TableLayoutPanel tableLayoutPanel18;
        private TableLayoutPanel tableLayoutPanel17;
        private TableLayoutPanel tableLayoutPanel20;
        private TableLayoutPanel tableLayoutPanel19;
        private Panel AxisSpeedSetting_panel;
        private Panel ThresholdSetting_panel;
        private Panel SoftwareErrorResponse_panel;
        private Panel ModeParApartSET_panel;
        private TableLayoutPanel tableLayoutPanel12;
        private Panel Options_panel;
        private CheckBox CollisionLimitsErrorStopState_checkBox;
        private TableLayoutPanel tableLayoutPanel28;
        private Label label59;
        private Panel panel51;
        private TextBox PositiveTorqueMaximum_textBox;
        private Label label58;
        private Label label57;
        private Panel panel52;
        private Label label56;
        private TextBox NegativeTorqueMaximum_textBox;
        private TableLayoutPanel tableLayoutPanel27;
        private Label label53;
        private Panel panel44;
        private TextBox MaximumVelocity_textBox;
        private Label label52;
        private Label label55;
        private Label label51;
        private Panel panel45;
        private TextBox MaximumAcceleration_textBox;
        private Label label50;
        private Panel panel50;
        private Label label54;
        private TextBox JogMaximumVelocity_textBox;
        private Label TorqueSetting_label;
        private Label AxisSpeedSetting_label;
        private Label Options_label;
        private Label SoftwareErrorResponse_label;
        private Label ThresholdSetting_label;
        private TableLayoutPanel tableLayoutPanel26;
        private Panel panel43;
        private Label label46;
        private TextBox VelocityEndThreshold_textBox;
        private Label label49;
        private Label label47;
        private Panel panel42;
        private TextBox FollowTheErrorThreshold_textBox;
        private Label label48;
        private TableLayoutPanel tableLayoutPanel25;
        private Label label45;
        private Panel panel1;
        private TextBox LimitDeceleration_textBox;
        private Label label44;
        private Label label43;
        private Panel panel12;
        private Label label42;
        private TextBox AxisErrorDeceleration_textBox;
        private TableLayoutPanel tableLayoutPanel21;
        private TableLayoutPanel tableLayoutPanel22;
        private TableLayoutPanel tableLayoutPanel23;
        private TableLayoutPanel tableLayoutPanel24;
        private Panel panel15;
        private Panel panel53;
        private Panel panel54;
        private Panel panel55;
        private TableLayoutPanel tableLayoutPanel30;
        private TableLayoutPanel tableLayoutPanel29;
        private TableLayoutPanel tableLayoutPanel31;
        private TableLayoutPanel tableLayoutPanel33;
        private TableLayoutPanel tableLayoutPanel32;
        private PictureBox pictureBox3;
        private Label label4;
        private PictureBox StatuswordERR_pictureBox;
        private PictureBox ControlwordERR_pictureBox;
        private PictureBox TargetpositionERR_pictureBox;
        private Label label8;
        private Label label9;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private ToolTip AxisErrorCode_toolTip;

        /// <summary>
        /// The COM-visible parameterless constructor. It only builds the control tree; no data or
        /// interface is available until Init and SetData run.
        /// </summary>
        public Motion_Control_Winform()
        {
            // Creates and lays out every control field above, so the layout tweaks in
            // translated_adjust work on designer sizes.
            InitializeComponent();
            // CheckForIllegalCrossThreadCalls is a static Control property, so this turns off the
            // debugger's cross-thread access check for every control in the process, not just this
            // one.
            CheckForIllegalCrossThreadCalls = false; //忽略线程调用的错误
        }

        /// <summary>
        /// The first call from the host. The interface object is stored and handed to
        /// logiclabInterFace. SetData depends on it, because translated_adjust calls
        /// CurrentLanguage on it and the child forms receive it there.
        /// </summary>
        public void Init(object intf)
        {
            m_BNFrameworkIntf = intf;
            // The helper keeps its own reference to the same interface object, so it can be used
            // on its own later, for example by GetExtensionDispatch in SetData.
            logiclabInterFace.m_BNFrameworkIntf = m_BNFrameworkIntf;
        }

        /// <summary>
        /// The second call from the host, after Init. data must be a non-null string; otherwise the
        /// "as" cast yields null and the EndsWith check below throws. The steps run in a fixed
        /// order: path, dispatch, layout, data, event hooks, then the child forms.
        /// </summary>
        public void SetData(object data)
        {
            m_datapath = data as string;

            // Only a forward slash is checked. "C:/proj" becomes "C:/proj/", and "C:/proj/" is
            // unchanged. A path ending in a backslash still gets "/" appended.
            if (!m_datapath.EndsWith("/"))
            {
                m_datapath += "/";
            }

            // The dispatch object is fetched through the helper and stored back on the same
            // helper. This happens before InitDataLoad runs.
            logiclabInterFace.logiclab = logiclabInterFace.GetExtensionDispatch();

            // The layout changes are relative to the current sizes, so they run once here, before
            // data loading. Calling SetData a second time would shift and shrink the same controls
            // again.
            translated_adjust();

            // Loads the saved axis data into the controls after the language layout is settled.
            InitDataLoad();

            /* Additional event delegate */
            #region
            AxisBaseSetUp_tabPage.MouseWheel += new MouseEventHandler(AxisBaseSetUp_tabPage_MouseWheel);
            // Each handler only focuses its tab page. In WinForms the wheel goes to the focused
            // control, so later wheel turns reach the page instead of a combo box inside it.
            // Because this is in SetData, every further call adds a duplicate handler.
            DebugSet_tabPage.MouseWheel += new MouseEventHandler(DebugSet_tabPage_MouseWheel);
            OriginReturnSetting_tabPage.MouseWheel += new MouseEventHandler(OriginReturnSetting_tabPage_MouseWheel);
            #endregion

            // 传值
            HomingDebugShow.m_BNFrameworkIntf = CycleSettingShow.m_BNFrameworkIntf = TorqueControlShow.m_BNFrameworkIntf = ReciprocatingMotionShow.m_BNFrameworkIntf = ContinuousMotionShow.m_BNFrameworkIntf = AbsoluteRelativeModeShow.m_BNFrameworkIntf = SoftwareLimitsShow.m_BNFrameworkIntf = m_BNFrameworkIntf;
            // Chained assignments evaluate right to left, so all seven child forms receive the
            // same reference or string. The path already ends with "/" at this point.
            HomingDebugShow.m_datapath = CycleSettingShow.m_datapath = TorqueControlShow.m_datapath = ReciprocatingMotionShow.m_datapath = ContinuousMotionShow.m_datapath = AbsoluteRelativeModeShow.m_datapath = SoftwareLimitsShow.m_datapath = m_datapath;
        }

        /// <summary>
        /// Takes focus away from any child control on the origin-return page, so further wheel
        /// input goes to the page itself.
        /// </summary>
        private void OriginReturnSetting_tabPage_MouseWheel(object sender, MouseEventArgs e)
        {
            OriginReturnSetting_tabPage.Focus();
        }

        /// <summary>
        /// Does the same for the servo-debug page: only focus moves, and the event is not otherwise
        /// handled.
        /// </summary>
        private void DebugSet_tabPage_MouseWheel(object sender, MouseEventArgs e)
        {
            DebugSet_tabPage.Focus();
        }

        /// <summary>
        /// Does the same for the axis base setup page.
        /// </summary>
        private void AxisBaseSetUp_tabPage_MouseWheel(object sender, MouseEventArgs e)
        {
            AxisBaseSetUp_tabPage.Focus();
        }

        /* If you switch to English, make up the size */
        #region
        private void translated_adjust()
        {
            // The comparison below is exact and case-sensitive. Only "zh-CN" takes the first
            // branch; "zh-cn", any other culture or null takes the else branch.
            language = m_BNFrameworkIntf.CurrentLanguage();
            if (language != "zh-CN")
            {
                // For every language except "zh-CN", the unassigned-mapping placeholder is
                // replaced with English text. For Chinese it keeps whatever value it already had.
                UNASSIGNED_CH_EN = "<Undistributed>";
            }

            // Runs on splitContainer1 after the placeholder text is chosen and before any widths
            // or positions below change.
            Tanslate_Control(this.splitContainer1);
            // A float, because ColumnStyle.Width is a float. The width values are pixels only when
            // a style's SizeType is Absolute; for Percent styles the same number is a percentage.
            float shorter = 100;

            // Every change in this branch is relative to the designer values. Most narrow or shift
            // controls; none widen them.
            if (language == "zh-CN")
            {
                // Moves the table 70 pixels left, keeping its Y position. The else branch moves it
                // only 30.
                tableLayoutPanel12.Location = new Point(tableLayoutPanel12.Location.X - 70, tableLayoutPanel12.Location.Y);

                // Column 0 loses the full 100. Column 2 loses 100 and gets 50 back, a net change
                // of -50. A 250/200 pair becomes 150/150. The same pattern repeats for tables 26,
                // 27 and 28.
                tableLayoutPanel25.ColumnStyles[0].Width = tableLayoutPanel25.ColumnStyles[0].Width - shorter;
                tableLayoutPanel25.ColumnStyles[2].Width = tableLayoutPanel25.ColumnStyles[2].Width - shorter + 50;

                tableLayoutPanel26.ColumnStyles[0].Width = tableLayoutPanel26.ColumnStyles[0].Width - shorter;
                tableLayoutPanel26.ColumnStyles[2].Width = tableLayoutPanel26.ColumnStyles[2].Width - shorter + 50;

                tableLayoutPanel27.ColumnStyles[0].Width = tableLayoutPanel27.ColumnStyles[0].Width - shorter;
                tableLayoutPanel27.ColumnStyles[2].Width = tableLayoutPanel27.ColumnStyles[2].Width - shorter + 50;

                tableLayoutPanel28.ColumnStyles[0].Width = tableLayoutPanel28.ColumnStyles[0].Width - shorter;
                tableLayoutPanel28.ColumnStyles[2].Width = tableLayoutPanel28.ColumnStyles[2].Width - shorter + 50;

                // 英文的Setting
                IncrementalMode_radioButton.Location = new Point(IncrementalMode_radioButton.Location.X - 180, IncrementalMode_radioButton.Location.Y);
                // Together with the line above, both right-hand radio buttons on the mode page
                // move 180 pixels left by the same amount, so they stay aligned with each other.
                RotationMode_radioButton.Location = new Point(RotationMode_radioButton.Location.X - 180, RotationMode_radioButton.Location.Y);
                // The child forms are resized here, before they are shown: the software limits
                // form loses 100 and the cycle setting form loses 80.
                SoftwareLimitsShow.Width = SoftwareLimitsShow.Width - 100;
                CycleSettingShow.Width = CycleSettingShow.Width - 80;

                Add_panel.Width = Add_panel.Width ;
                // Every mode-parameter section panel from here down is narrowed by the same 150,
                // so their right edges stay aligned. The table that holds them loses 180.
                ModeParameterSet_panel.Width = ModeParameterSet_panel.Width - 150;
                ModeSetting_panel.Width = ModeSetting_panel.Width - 150;
                SoftwareErrorResponse_panel.Width = SoftwareErrorResponse_panel.Width - 150;
                ThresholdSetting_panel.Width = ThresholdSetting_panel.Width - 150;
                AxisSpeedSetting_panel.Width = AxisSpeedSetting_panel.Width - 150;
                TorqueSetting_panel.Width = TorqueSetting_panel.Width - 150;
                Options_panel.Width = Options_panel.Width - 150;
                tableLayoutPanel12.Width = tableLayoutPanel12.Width - 180;

                // A second step size for the unit-conversion tables. Unlike above, columns 0 and 2
                // both lose the full 90, with nothing added back.
                int shorter1 = 90;
                tableLayoutPanel24.ColumnStyles[0].Width = tableLayoutPanel24.ColumnStyles[0].Width - shorter1;
                tableLayoutPanel24.ColumnStyles[2].Width = tableLayoutPanel24.ColumnStyles[2].Width - shorter1;
                tableLayoutPanel29.ColumnStyles[0].Width = tableLayoutPanel29.ColumnStyles[0].Width - shorter1;
                tableLayoutPanel29.ColumnStyles[2].Width = tableLayoutPanel29.ColumnStyles[2].Width - shorter1;
                tableLayoutPanel30.ColumnStyles[0].Width = tableLayoutPanel30.ColumnStyles[0].Width - shorter1;
                tableLayoutPanel30.ColumnStyles[2].Width = tableLayoutPanel30.ColumnStyles[2].Width - shorter1;
                // 90 + 100 = 190 pixels off each group box and off the tables inside them, keeping
                // each table as wide as its group box.
                groupBox1.Width = groupBox1.Width - shorter1 - 100;
                groupBox2.Width = groupBox2.Width - shorter1 - 100;
                tableLayoutPanel24.Width = tableLayoutPanel24.Width - shorter1 - 100;
                tableLayoutPanel29.Width = tableLayoutPanel29.Width - shorter1 - 100;

                // Narrows panel16 by 200 pixels, the largest single reduction in this method.
                panel16.Width = panel16.Width - 200;

                // 伺服调试的Setting
                tableLayoutPanel2.Width = EnterServoDebugMode_panel.Width;
                // Collapses column 1 of the debug-state table to zero width. The else branch does
                // the same, so that column is hidden in every language.
                tableLayoutPanel2.ColumnStyles[1].Width = 0;
                // panel5 and tableLayoutPanel2 take the width of EnterServoDebugMode_panel, so all
                // three line up in the Chinese layout.
                panel5.Width = EnterServoDebugMode_panel.Width;
                // Narrows the first column of two debug tables: 50 pixels for table 32 and 20 for
                // table 33.
                tableLayoutPanel32.ColumnStyles[0].Width = tableLayoutPanel32.ColumnStyles[0].Width - 50;
                tableLayoutPanel33.ColumnStyles[0].Width = tableLayoutPanel33.ColumnStyles[0].Width - 20;

                // panel24 loses 60 pixels. This is the last Chinese-only adjustment.
                panel24.Width = panel24.Width - 60;
            }
            else
            {
                // Collapses column 1 as in the Chinese branch, but tableLayoutPanel2 keeps its
                // designer width here.
                tableLayoutPanel2.ColumnStyles[1].Width = 0;

                // The table, its column 1 and ControlMode_comBoBoxEx each grow by 25 pixels, so
                // the combo box widens in step with the column that holds it.
                tableLayoutPanel33.Width += 25;
                tableLayoutPanel33.ColumnStyles[1].Width += 25;
                ControlMode_comBoBoxEx.Width += 25;

                // The same relative shift as in the Chinese branch, but 30 pixels instead of 70.
                tableLayoutPanel12.Location = new Point(tableLayoutPanel12.Location.X - 30, tableLayoutPanel12.Location.Y);
            }

        }

        #endregion
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using X3000_MotionControlUI.Properties;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Builds the five pages: axis base setup, unit conversion, mode parameters, homing and
        /// servo debugging (index 4). Each page holds the controls the code reads and writes, with a
        /// caption beside each input.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components) { Interval = 200 };
            this.toolTip1 = new ToolTip(this.components);
            this.toolTip2 = new ToolTip(this.components) { OwnerDraw = true };
            this.AxisErrorCode_toolTip = new ToolTip(this.components);
            this.splitContainer1 = new SplitContainer();
            this.MotionHome_tabControl = new TabControl();
            this.AxisBaseSetUp_tabPage = new TabPage("Axis basic settings") { AutoScroll = true };
            this.UnitConversionSet_tabPage = new TabPage("Unit conversion") { AutoScroll = true };
            this.ModeParameterSet_tabPage = new TabPage("Mode parameters") { AutoScroll = true };
            this.OriginReturnSetting_tabPage = new TabPage("Homing settings") { AutoScroll = true };
            this.DebugSet_tabPage = new TabPage("Servo debugging") { AutoScroll = true };
            this.SuspendLayout();

            #region AxisBaseSetUp_tabPage
            TabPage page = this.AxisBaseSetUp_tabPage;
            this.AxisID_label = Place(page, NewLabel("Axis ID ▶"), 20, 18);
            this.AxisID = Place(page, new TextBox { ReadOnly = true, Size = new Size(120, 25) }, 220, 15);
            this.AxisType_label = Place(page, NewLabel("Axis type ▶"), 20, 53);
            this.AxisType_comBoBoxEx = Place(page, NewCombo(220, "Servo", "Encoder", "Virtual Servo", "Virtual Encoder"), 220, 50);
            this.AxisType_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.AxisType_SelectedIndexChanged);
            this.OutputDevice_label = Place(page, NewLabel("Output device ▶"), 20, 88);
            this.OutputDevice_comBoBoxEx = Place(page, NewCombo(300, "<Undistributed>"), 220, 85);
            this.OutputDevice_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.OutputDevice_comBoBoxEx_SelectedIndexChanged);
            this.OutputDevice_comBoBoxEx.MouseHover += new EventHandler(this.OutputDevice_comBoBoxEx_MouseHover);
            this.InputDevice_label = Place(page, NewLabel("Input device ▶"), 20, 123);
            this.InputDevice_comBoBoxEx = Place(page, NewCombo(300, "<Undistributed>"), 220, 120);
            this.InputDevice_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.InputDevice_comBoBoxEx_SelectedIndexChanged);
            this.VirtualAxisMode_checkBox = Place(page, new CheckBox { Text = "Virtual axis mode", AutoSize = true }, 20, 158);
            this.VirtualAxisMode_checkBox.CheckedChanged += new EventHandler(this.VirtualAxisMode_checkBox_CheckedChanged);
            this.AutomaticMapping_checkBox = Place(page, new CheckBox { Text = "Automatic mapping", AutoSize = true }, 260, 158);
            this.AutomaticMapping_checkBox.CheckedChanged += new EventHandler(this.AutomaticMapping_checkBox_CheckedChanged);

            // The drive mapping: one table for the outputs and one for the inputs below it. Each
            // combo box sits in its own panel, the level NotChangeListPDO locks.
            this.ProcessDataMapping_panel = Place(page, new Panel { Size = new Size(820, 620) }, 20, 195);
            this.tableLayoutPanel5 = Place(this.ProcessDataMapping_panel, NewTable(8, 320F, 330F, 40F), 0, 0);
            this.outPut_toDevice_label = Cell(this.tableLayoutPanel5, NewLabel("Output (to device)"), 0, 0);
            this.Fold_Unfold_circularPictureBox2 = Cell(this.tableLayoutPanel5, NewIcon<CircularPictureBox>(Resources.fold), 2, 0);
            this.Fold_Unfold_circularPictureBox2.MouseClick += new MouseEventHandler(this.Fold_Unfold_circularPictureBox2_MouseClick);
            this.label12 = Cell(this.tableLayoutPanel5, NewLabel("Control word (6040h) ▶"), 0, 1);
            this.panel14 = Cell(this.tableLayoutPanel5, new Panel { Dock = DockStyle.Fill }, 1, 1);
            this.ControlWord_comBoBoxEx = Place(this.panel14, NewCombo(310), 0, 5);
            this.ControlwordERR_pictureBox = Cell(this.tableLayoutPanel5, NewIcon<PictureBox>(Resources.ERROR), 2, 1);
            this.label13 = Cell(this.tableLayoutPanel5, NewLabel("Modes of operation (6060h) ▶"), 0, 2);
            this.panel36 = Cell(this.tableLayoutPanel5, new Panel { Dock = DockStyle.Fill }, 1, 2);
            this.ModesOfOperation_comBoBoxEx = Place(this.panel36, NewCombo(310), 0, 5);
            this.label14 = Cell(this.tableLayoutPanel5, NewLabel("Target position (607Ah) ▶"), 0, 3);
            this.panel37 = Cell(this.tableLayoutPanel5, new Panel { Dock = DockStyle.Fill }, 1, 3);
            this.TargetPosition_comBoBoxEx = Place(this.panel37, NewCombo(310), 0, 5);
            this.TargetpositionERR_pictureBox = Cell(this.tableLayoutPanel5, NewIcon<PictureBox>(Resources.ERROR), 2, 3);
            this.label15 = Cell(this.tableLayoutPanel5, NewLabel("Profile velocity (6081h) ▶"), 0, 4);
            this.panel38 = Cell(this.tableLayoutPanel5, new Panel { Dock = DockStyle.Fill }, 1, 4);
            this.ProfileVelocity_comBoBoxEx = Place(this.panel38, NewCombo(310), 0, 5);
            this.label16 = Cell(this.tableLayoutPanel5, NewLabel("Profile acceleration (6083h) ▶"), 0, 5);
            this.panel39 = Cell(this.tableLayoutPanel5, new Panel { Dock = DockStyle.Fill }, 1, 5);
            this.ProfileAcceleration_comBoBoxEx = Place(this.panel39, NewCombo(310), 0, 5);
            this.label17 = Cell(this.tableLayoutPanel5, NewLabel("Profile deceleration (6084h) ▶"), 0, 6);
            this.panel40 = Cell(this.tableLayoutPanel5, new Panel { Dock = DockStyle.Fill }, 1, 6);
            this.ProfileDeceleration_comBoBoxEx = Place(this.panel40, NewCombo(310), 0, 5);
            this.label19 = Cell(this.tableLayoutPanel5, NewLabel("Target velocity (60FFh) ▶"), 0, 7);
            this.panel41 = Cell(this.tableLayoutPanel5, new Panel { Dock = DockStyle.Fill }, 1, 7);
            this.TargetVelocity_comBoBoxEx = Place(this.panel41, NewCombo(310), 0, 5);

            this.tableLayoutPanel4 = Place(this.ProcessDataMapping_panel, NewTable(9, 320F, 330F, 40F), 0, 8 * tableLayoutPaneListHeight);
            this.Input_ToControlor_label = Cell(this.tableLayoutPanel4, NewLabel("Input (to controller)"), 0, 0);
            this.Fold_Unfold_circularPictureBox3 = Cell(this.tableLayoutPanel4, NewIcon<CircularPictureBox>(Resources.fold), 2, 0);
            this.Fold_Unfold_circularPictureBox3.MouseClick += new MouseEventHandler(this.Fold_Unfold_circularPictureBox3_MouseClick);
            this.label21 = Cell(this.tableLayoutPanel4, NewLabel("Error code (603Fh) ▶"), 0, 1);
            this.panel28 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 1);
            this.ErrorCode_comBoBoxEx = Place(this.panel28, NewCombo(310), 0, 5);
            this.label22 = Cell(this.tableLayoutPanel4, NewLabel("Status word (6041h) ▶"), 0, 2);
            this.panel29 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 2);
            this.StatusWord_comBoBoxEx = Place(this.panel29, NewCombo(310), 0, 5);
            this.StatuswordERR_pictureBox = Cell(this.tableLayoutPanel4, NewIcon<PictureBox>(Resources.ERROR), 2, 2);
            this.label23 = Cell(this.tableLayoutPanel4, NewLabel("Modes of operation display (6061h) ▶"), 0, 3);
            this.panel30 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 3);
            this.ModesOfOperationDisplay_comBoBoxEx = Place(this.panel30, NewCombo(310), 0, 5);
            this.label29 = Cell(this.tableLayoutPanel4, NewLabel("Position actual value (6064h) ▶"), 0, 4);
            this.panel31 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 4);
            this.PositionActualValue_comBoBoxEx = Place(this.panel31, NewCombo(310), 0, 5);
            this.label30 = Cell(this.tableLayoutPanel4, NewLabel("Velocity actual value (606Ch) ▶"), 0, 5);
            this.panel32 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 5);
            this.VelocityActualValue_comBoBoxEx = Place(this.panel32, NewCombo(310), 0, 5);
            this.label31 = Cell(this.tableLayoutPanel4, NewLabel("Torque actual value (6077h) ▶"), 0, 6);
            this.panel33 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 6);
            this.TorqueActualValue_comBoBoxEx = Place(this.panel33, NewCombo(310), 0, 5);
            this.label32 = Cell(this.tableLayoutPanel4, NewLabel("Current actual value (6078h) ▶"), 0, 7);
            this.panel34 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 7);
            this.CurrentActualValue_comBoBoxEx = Place(this.panel34, NewCombo(310), 0, 5);
            this.label33 = Cell(this.tableLayoutPanel4, NewLabel("Digital inputs (60FDh) ▶"), 0, 8);
            this.panel35 = Cell(this.tableLayoutPanel4, new Panel { Dock = DockStyle.Fill }, 1, 8);
            this.Dig_Inputs_comBoBoxEx = Place(this.panel35, NewCombo(310), 0, 5);

            // The encoder mapping takes the drive mapping's place for an encoder axis.
            this.EncoderProcessDataMapping_panel = Place(page, new Panel { Size = new Size(820, 230), Visible = false }, 20, 195);
            Panel encoder = this.EncoderProcessDataMapping_panel;
            this.label90 = Place(encoder, NewLabel("Input (from encoder)"), 0, 8);
            this.label91 = Place(encoder, NewLabel("Encoder enable ▶"), 20, 43);
            this.EncoderEnable_comBoBoxEx = Place(encoder, NewCombo(310, "<Undistributed>"), 320, 40);
            this.EncoderEnable_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.EncoderEnable_comBoBoxEx_SelectedIndexChanged);
            this.pictureBox4 = Place(encoder, NewIcon<PictureBox>(Resources.ERROR), 640, 42);
            this.label92 = Place(encoder, NewLabel("Encoder direction ▶"), 20, 79);
            this.EncoderDirection_comBoBoxEx = Place(encoder, NewCombo(310, "<Undistributed>"), 320, 76);
            this.EncoderDirection_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.EncoderDirection_comBoBoxEx_SelectedIndexChanged);
            this.pictureBox5 = Place(encoder, NewIcon<PictureBox>(Resources.ERROR), 640, 78);
            this.label93 = Place(encoder, NewLabel("Encoder preset value ▶"), 20, 115);
            this.EncoderPresetValue_comBoBoxEx = Place(encoder, NewCombo(310, "<Undistributed>"), 320, 112);
            this.EncoderPresetValue_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.EncoderPresetValue_comBoBoxEx_SelectedIndexChanged);
            this.pictureBox6 = Place(encoder, NewIcon<PictureBox>(Resources.ERROR), 640, 114);
            this.label10 = Place(encoder, NewLabel("Output (to controller)"), 0, 152);
            this.label11 = Place(encoder, NewLabel("Encoder current count value ▶"), 20, 187);
            this.EncoderCurrentCountValue_comBoBoxEx2 = Place(encoder, NewCombo(310, "<Undistributed>"), 320, 184);
            this.EncoderCurrentCountValue_comBoBoxEx2.SelectedIndexChanged += new EventHandler(this.EncoderCurrentCountValue_comBoBoxEx2_SelectedIndexChanged);
            this.EncoderCurrentCountValue_comBoBoxEx2.DropDown += new EventHandler(this.EncoderCurrentCountValue_comBoBoxEx2_DropDown);
            this.pictureBox7 = Place(encoder, NewIcon<PictureBox>(Resources.ERROR), 640, 186);
            #endregion

            #region UnitConversionSet_tabPage
            page = this.UnitConversionSet_tabPage;
            page.Click += new EventHandler(this.UnitConversionSet_tabPage_Click);
            this.Reverse_checkBox = Place(page, new CheckBox { Text = "Reverse direction", AutoSize = true }, 20, 15);
            this.Reverse_checkBox.CheckedChanged += new EventHandler(this.Reverse_checkBox_CheckedChanged);
            this.groupBox1 = Place(page, new GroupBox { Text = "Pulse setting", Size = new Size(660, 75) }, 20, 50);
            this.tableLayoutPanel24 = Place(this.groupBox1, NewTable(1, 300F, 150F, 190F), 10, 25);
            this.MotorPulsePerCyclabel = Cell(this.tableLayoutPanel24, NewLabel("Pulses per motor revolution ▶"), 0, 0);
            this.MotorPulsePerCyc_textBox = Cell(this.tableLayoutPanel24, NewTextBox(this.MotorPulsePerCyc_textBox_Leave, this.MotorPulsePerCyc_textBox_KeyPress), 1, 0);

            this.groupBox2 = Place(page, new GroupBox { Text = "Travel per motor revolution", Size = new Size(660, 400) }, 20, 140);
            this.AxisTypeLinear_radioButton = Place(this.groupBox2, new RadioButton { Text = "Linear axis (with gearbox)", AutoSize = true }, 10, 25);
            this.AxisTypeLinear_radioButton.CheckedChanged += new EventHandler(this.AxisTypeLinear_radioButton_CheckedChanged);
            this.label8 = Place(this.groupBox2, NewLabel("User unit: mm"), 400, 27);
            this.AxisTypeLine_panel = Place(this.groupBox2, new Panel { Size = new Size(640, 150) }, 10, 55);
            this.tableLayoutPanel29 = Place(this.AxisTypeLine_panel, NewTable(4, 300F, 150F, 190F), 0, 0);
            this.label5 = Cell(this.tableLayoutPanel29, NewLabel("Pulses per motor revolution ▶"), 0, 0);
            this.MotorPulsePerCyc1_textBox = Cell(this.tableLayoutPanel29, new TextBox { ReadOnly = true, Size = new Size(130, 25) }, 1, 0);
            this.label1 = Cell(this.tableLayoutPanel29, NewLabel("Gear ratio numerator ▶"), 0, 1);
            this.GearRatioNumerator1_textBox = Cell(this.tableLayoutPanel29, NewTextBox(this.GearRatioNumerator1_textBox_Leave, this.GearRatioNumerator1_textBox_KeyPress), 1, 1);
            this.label2 = Cell(this.tableLayoutPanel29, NewLabel("Gear ratio denominator ▶"), 0, 2);
            this.GearRatioDenominator1_textBox = Cell(this.tableLayoutPanel29, NewTextBox(this.GearRatioDenominator1_textBox_Leave, this.GearRatioDenominator1_textBox_KeyPress), 1, 2);
            this.label3 = Cell(this.tableLayoutPanel29, NewLabel("Travel per gearbox revolution ▶"), 0, 3);
            this.WorkbenchMoveCyc1_textBox = Cell(this.tableLayoutPanel29, NewTextBox(this.WorkbenchMoveCyc1_textBox_Leave, this.WorkbenchMoveCyc1_textBox_KeyPress), 1, 3);

            this.AxisTypeRotation_radioButton = Place(this.groupBox2, new RadioButton { Text = "Rotary axis", AutoSize = true }, 10, 215);
            this.label9 = Place(this.groupBox2, NewLabel("User unit: degree"), 400, 217);
            this.AxisTypeRotation_panel = Place(this.groupBox2, new Panel { Size = new Size(640, 115) }, 10, 245);
            this.tableLayoutPanel30 = Place(this.AxisTypeRotation_panel, NewTable(3, 300F, 150F, 190F), 0, 0);
            this.WorkbenchMoveCyc_label2 = Cell(this.tableLayoutPanel30, NewLabel("Travel per motor revolution ▶"), 0, 0);
            this.WorkbenchMoveCyc_textBox = Cell(this.tableLayoutPanel30, NewTextBox(this.WorkbenchMoveCyc_textBox_Leave, this.WorkbenchMoveCyc_textBox_KeyPress), 1, 0);
            this.GearRatioNumerator_label = Cell(this.tableLayoutPanel30, NewLabel("Gear ratio numerator ▶"), 0, 1);
            this.GearRatioNumerator_textBox = Cell(this.tableLayoutPanel30, NewTextBox(this.GearRatioNumerator_textBox_Leave, this.GearRatioNumerator_textBox_KeyPress), 1, 1);
            this.GearRatioDenominator_label = Cell(this.tableLayoutPanel30, NewLabel("Gear ratio denominator ▶"), 0, 2);
            this.GearRatioDenominator_textBox = Cell(this.tableLayoutPanel30, NewTextBox(this.GearRatioDenominator_textBox_Leave, this.GearRatioDenominator_textBox_KeyPress), 1, 2);
            #endregion

            #region ModeParameterSet_tabPage
            page = this.ModeParameterSet_tabPage;
            this.EncoderModeSelecet_panel = Place(page, new Panel { Size = new Size(900, 55) }, 22, 10);
            this.ModeParameterSet_panel = Place(this.EncoderModeSelecet_panel, new Panel { Size = new Size(880, 50) }, 0, 0);
            this.EncoderModeSelection_label = Place(this.ModeParameterSet_panel, NewLabel("Encoder mode ▶"), 10, 15);
            this.AbsoluteMode_radioButton = Place(this.ModeParameterSet_panel, new RadioButton { Text = "Absolute", AutoSize = true }, 200, 13);
            this.AbsoluteMode_radioButton.CheckedChanged += new EventHandler(this.AbsoluteMode_radioButton_CheckedChanged);
            this.IncrementalMode_radioButton = Place(this.ModeParameterSet_panel, new RadioButton { Text = "Incremental", AutoSize = true }, 520, 13);

            this.EncoderPar_panel = Place(page, new Panel { Size = new Size(900, 170) }, 22, 71);
            this.ModeSetting_panel = Place(this.EncoderPar_panel, new Panel { Size = new Size(880, 50) }, 0, 0);
            this.ModeSetting_label = Place(this.ModeSetting_panel, NewLabel("Mode setting ▶"), 10, 15);
            this.LinearMode_radioButton = Place(this.ModeSetting_panel, new RadioButton { Text = "Linear mode", AutoSize = true }, 200, 13);
            this.LinearMode_radioButton.CheckedChanged += new EventHandler(this.LinearMode_radioButton_CheckedChanged);
            this.RotationMode_radioButton = Place(this.ModeSetting_panel, new RadioButton { Text = "Rotary mode", AutoSize = true }, 520, 13);
            this.RotationMode_radioButton.CheckedChanged += new EventHandler(this.RotationMode_radioButton_CheckedChanged);
            this.SoftwareLimit_label = Place(this.EncoderPar_panel, NewLabel("Software Limit ▶"), 10, 55);
            this.Add_panel = Place(this.EncoderPar_panel, new Panel { Size = new Size(895, 105) }, 0, 75);

            // The parameter groups are stacked in one column of tableLayoutPanel12; each group is a
            // title and a three-column table of caption, box and spare column.
            this.ModeParApartSET_panel = Place(page, new Panel { Size = new Size(1000, 600) }, 22, 245);
            this.tableLayoutPanel12 = Place(this.ModeParApartSET_panel, NewTable(5, 880F), 80, 0);
            this.tableLayoutPanel12.RowStyles[0].Height = this.tableLayoutPanel12.RowStyles[1].Height = this.tableLayoutPanel12.RowStyles[3].Height = 110F;
            this.tableLayoutPanel12.RowStyles[2].Height = 146F;
            this.tableLayoutPanel12.RowStyles[4].Height = 70F;
            this.tableLayoutPanel12.Size = new Size(880, 546);
            this.SoftwareErrorResponse_panel = Cell(this.tableLayoutPanel12, new Panel { Size = new Size(800, 105) }, 0, 0);
            this.SoftwareErrorResponse_label = Place(this.SoftwareErrorResponse_panel, NewLabel("Software error response"), 0, 5);
            this.tableLayoutPanel25 = Place(this.SoftwareErrorResponse_panel, NewTable(2, 300F, 150F, 200F), 0, 30);
            this.label44 = Cell(this.tableLayoutPanel25, NewLabel("Limit deceleration ▶"), 0, 0);
            this.LimitDeceleration_textBox = Cell(this.tableLayoutPanel25, NewTextBox(this.LimitDeceleration_textBox_Leave, null), 1, 0);
            this.label42 = Cell(this.tableLayoutPanel25, NewLabel("Axis error deceleration ▶"), 0, 1);
            this.AxisErrorDeceleration_textBox = Cell(this.tableLayoutPanel25, NewTextBox(this.AxisErrorDeceleration_textBox_Leave, null), 1, 1);
            this.ThresholdSetting_panel = Cell(this.tableLayoutPanel12, new Panel { Size = new Size(800, 105) }, 0, 1);
            this.ThresholdSetting_label = Place(this.ThresholdSetting_panel, NewLabel("Threshold setting"), 0, 5);
            this.tableLayoutPanel26 = Place(this.ThresholdSetting_panel, NewTable(2, 300F, 150F, 200F), 0, 30);
            this.label48 = Cell(this.tableLayoutPanel26, NewLabel("Following error threshold ▶"), 0, 0);
            this.FollowTheErrorThreshold_textBox = Cell(this.tableLayoutPanel26, NewTextBox(this.FollowTheErrorThreshold_textBox_Leave, null), 1, 0);
            this.label46 = Cell(this.tableLayoutPanel26, NewLabel("Velocity end threshold ▶"), 0, 1);
            this.VelocityEndThreshold_textBox = Cell(this.tableLayoutPanel26, NewTextBox(this.VelocityEndThreshold_textBox_Leave, null), 1, 1);
            this.AxisSpeedSetting_panel = Cell(this.tableLayoutPanel12, new Panel { Size = new Size(800, 141) }, 0, 2);
            this.AxisSpeedSetting_label = Place(this.AxisSpeedSetting_panel, NewLabel("Axis speed setting"), 0, 5);
            this.tableLayoutPanel27 = Place(this.AxisSpeedSetting_panel, NewTable(3, 300F, 150F, 200F), 0, 30);
            this.label52 = Cell(this.tableLayoutPanel27, NewLabel("Maximum velocity ▶"), 0, 0);
            this.MaximumVelocity_textBox = Cell(this.tableLayoutPanel27, NewTextBox(this.MaximumVelocity_textBox_Leave, null), 1, 0);
            this.label51 = Cell(this.tableLayoutPanel27, NewLabel("Maximum acceleration ▶"), 0, 1);
            this.MaximumAcceleration_textBox = Cell(this.tableLayoutPanel27, NewTextBox(this.MaximumAcceleration_textBox_Leave, null), 1, 1);
            this.label54 = Cell(this.tableLayoutPanel27, NewLabel("JOG maximum velocity ▶"), 0, 2);
            this.JogMaximumVelocity_textBox = Cell(this.tableLayoutPanel27, NewTextBox(this.JogMaximumVelocity_textBox_Leave, null), 1, 2);
            this.TorqueSetting_panel = Cell(this.tableLayoutPanel12, new Panel { Size = new Size(800, 105) }, 0, 3);
            this.TorqueSetting_label = Place(this.TorqueSetting_panel, NewLabel("Torque setting"), 0, 5);
            this.tableLayoutPanel28 = Place(this.TorqueSetting_panel, NewTable(2, 300F, 150F, 200F), 0, 30);
            this.label58 = Cell(this.tableLayoutPanel28, NewLabel("Positive torque maximum ▶"), 0, 0);
            this.PositiveTorqueMaximum_textBox = Cell(this.tableLayoutPanel28, NewTextBox(this.PositiveTorqueMaximum_textBox_Leave, null), 1, 0);
            this.label56 = Cell(this.tableLayoutPanel28, NewLabel("Negative torque maximum ▶"), 0, 1);
            this.NegativeTorqueMaximum_textBox = Cell(this.tableLayoutPanel28, NewTextBox(this.NegativeTorqueMaximum_textBox_Leave, null), 1, 1);
            this.Options_panel = Cell(this.tableLayoutPanel12, new Panel { Size = new Size(800, 65) }, 0, 4);
            this.Options_label = Place(this.Options_panel, NewLabel("Options"), 0, 5);
            this.CollisionLimitsErrorStopState_checkBox = Place(this.Options_panel, new CheckBox { Text = "Stop with an error after a collision", AutoSize = true }, 20, 32);
            this.CollisionLimitsErrorStopState_checkBox.CheckedChanged += new EventHandler(this.CollisionLimitsErrorStopState_checkBox_CheckedChanged);
            #endregion

            #region OriginReturnSetting_tabPage
            page = this.OriginReturnSetting_tabPage;
            this.panel16 = Place(page, new Panel { Size = new Size(720, 420) }, 20, 15);
            this.label64 = Place(this.panel16, NewLabel("Origin signal ▶"), 0, 8);
            this.OriginSignal_comBoBoxEx = Place(this.panel16, NewCombo(250, "Unspecified", "Home switch", "No home switch"), 250, 5);
            this.OriginSignal_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.OriginSignal_comBoBoxEx_SelectedIndexChanged);
            this.label65 = Place(this.panel16, NewLabel("Z signal ▶"), 0, 43);
            this.Zsignal_comBoBoxEx = Place(this.panel16, NewCombo(250, "Unspecified", "Index pulse", "No index pulse"), 250, 40);
            this.Zsignal_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.Zsignal_comBoBoxEx_SelectedIndexChanged);
            this.label66 = Place(this.panel16, NewLabel("Positive limit ▶"), 0, 78);
            this.PositiveLimit_comBoBoxEx = Place(this.panel16, NewCombo(250, "Unspecified", "Positive limit switch", "Not used"), 250, 75);
            this.PositiveLimit_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.PositiveLimit_comBoBoxEx_SelectedIndexChanged);
            this.label67 = Place(this.panel16, NewLabel("Negative limit ▶"), 0, 113);
            this.NegativeLimit_comBoBoxEx = Place(this.panel16, NewCombo(250, "Unspecified", "Negative limit switch", "Not used"), 250, 110);
            this.NegativeLimit_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.NegativeLimit_comBoBoxEx_SelectedIndexChanged);
            this.label68 = Place(this.panel16, NewLabel("Return direction ▶"), 0, 148);
            this.OriginReturnDirection_comBoBoxEx = Place(this.panel16, NewCombo(250, "Unspecified", "Positive", "Negative"), 250, 145);
            this.OriginReturnDirection_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.OriginReturnDirection_comBoBoxEx_SelectedIndexChanged);
            this.label69 = Place(this.panel16, NewLabel("Origin input detection ▶"), 0, 183);
            this.OriginInputDetection_comBoBoxEx = Place(this.panel16, NewCombo(250, "Unspecified", "Rising edge", "Falling edge"), 250, 180);
            this.OriginInputDetection_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.OriginInputDetection_comBoBoxEx_SelectedIndexChanged);
            this.label70 = Place(this.panel16, NewLabel("Homing method ▶"), 0, 218);
            this.OriginReturnsList_comBoBoxEx = Place(this.panel16, NewCombo(250), 250, 215);
            this.OriginReturnsList_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.OriginReturnsList_comBoBoxEx_SelectedIndexChanged);
            this.label72 = Place(this.panel16, NewLabel("Origin return velocity ▶"), 0, 263);
            this.OriginReturnVelocity_textBox = Place(this.panel16, NewTextBox(this.OriginReturnVelocity_textBox_Leave, null), 250, 260);
            this.label75 = Place(this.panel16, NewLabel("Origin return acceleration ▶"), 0, 298);
            this.OriginReturnAcceleration_textBox = Place(this.panel16, NewTextBox(this.OriginReturnAcceleration_textBox_Leave, null), 250, 295);
            this.label77 = Place(this.panel16, NewLabel("Origin approach velocity ▶"), 0, 333);
            this.ReturnOForiginApproachVelocity_textBox = Place(this.panel16, NewTextBox(this.ReturnOForiginApproachVelocity_textBox_Leave, null), 250, 330);
            this.label79 = Place(this.panel16, NewLabel("Origin return timeout ▶"), 0, 368);
            this.TimeoutOForiginReturn_textBox = Place(this.panel16, NewTextBox(this.TimeoutOForiginReturn_textBox_Leave, null), 250, 365);
            this.Homing_pictureBox = Place(page, new PictureBox { Size = new Size(400, 300), SizeMode = PictureBoxSizeMode.Zoom }, 760, 15);
            this.HomingPS_label = Place(page, NewLabel("Diagram of the homing method"), 760, 315);
            #endregion

            #region DebugSet_tabPage
            page = this.DebugSet_tabPage;
            this.EnterServoDebugMode_button = Place(page, new Button { Text = "Enter servo debugging>>>", Size = new Size(260, 32) }, 20, 10);
            this.EnterServoDebugMode_panel = Place(page, new Panel { Size = new Size(1000, 400), Enabled = false }, 20, 50);
            Panel debug = this.EnterServoDebugMode_panel;
            this.panel25 = Place(debug, new Panel { Size = new Size(980, 50) }, 0, 0);
            this.Enable_circularPictureBox = Place(this.panel25, NewIcon<CircularPictureBox>(Resources.Disable), 10, 13);
            this.Enable_button = Place(this.panel25, new Button { Text = "-Enable-", Size = new Size(130, 32) }, 45, 8);
            this.Enable_button.Click += new EventHandler(this.Enable_button_Click);
            this.Reset_button = Place(this.panel25, new Button { Text = "Reset", Size = new Size(130, 32) }, 190, 8);
            this.Reset_button.Click += new EventHandler(this.Reset_button_Click);
            this.Stop_button = Place(this.panel25, new Button { Text = "Stop", Size = new Size(130, 32) }, 335, 8);
            this.Stop_button.Click += new EventHandler(this.Stop_button_Click);

            this.Control1_radioButton = Place(debug, new RadioButton { Text = "Manual", AutoSize = true, Checked = true }, 10, 60);
            this.Control1_radioButton.CheckedChanged += new EventHandler(this.Control1_radioButton_CheckedChanged);
            this.panel24 = Place(debug, new Panel { Size = new Size(950, 85) }, 30, 88);
            this.label116 = Place(this.panel24, NewLabel("Preset position ▶"), 0, 8);
            this.PresetPosition_textBox = Place(this.panel24, NewTextBox(this.PresetPosition_textBox_Leave, this.PresetPosition_textBox_KeyPress), 190, 5);
            this.setP_button = Place(this.panel24, new Button { Text = "Set position", Size = new Size(130, 30) }, 330, 3);
            this.setP_button.Click += new EventHandler(this.SetP_button_Click);
            this.label115 = Place(this.panel24, NewLabel("Positive jog velocity ▶"), 0, 48);
            this.PositiveJog_textBox = Place(this.panel24, NewTextBox(null, null), 190, 45);
            this.JogUp_button = Place(this.panel24, new Button { Text = "JOG+", Size = new Size(100, 30) }, 330, 43);
            this.JogUp_button.MouseDown += new MouseEventHandler(this.JogUp_button_MouseDown);
            this.label113 = Place(this.panel24, NewLabel("Negative jog velocity ▶"), 470, 48);
            this.NegativeJog_textBox = Place(this.panel24, NewTextBox(null, null), 660, 45);
            this.JogDown_button = Place(this.panel24, new Button { Text = "JOG-", Size = new Size(100, 30) }, 800, 43);

            this.Control2_radioButton = Place(debug, new RadioButton { Text = "Mode control", AutoSize = true }, 10, 185);
            this.Control2_radioButton.CheckedChanged += new EventHandler(this.Control2_radioButton_CheckedChanged);
            this.tableLayoutPanel33 = Place(debug, NewTable(1, 150F, 280F), 30, 213);
            this.label117 = Cell(this.tableLayoutPanel33, NewLabel("Control mode ▶"), 0, 0);
            this.ControlMode_comBoBoxEx = Cell(this.tableLayoutPanel33, NewCombo(250, "Absolute positioning", "Relative positioning", "Continuous motion", "Reciprocating motion", "Torque control", "Homing"), 1, 0);
            this.ControlMode_comBoBoxEx.SelectedIndexChanged += new EventHandler(this.ControlMode_comBoBoxEx_SelectedIndexChanged);
            this.panel26 = Place(debug, new Panel { Size = new Size(540, 135) }, 30, 255);
            this.panel27 = Place(debug, new Panel { Size = new Size(130, 60) }, 575, 255);
            this.START_button = Place(this.panel27, new Button { Text = "START", Size = new Size(100, 32) }, 10, 10);

            // Live values read from the controller.
            this.panel5 = Place(page, new Panel { Size = new Size(1000, 160) }, 20, 460);
            this.tableLayoutPanel32 = Place(this.panel5, NewTable(4, 200F, 260F), 0, 0);
            this.label95 = Cell(this.tableLayoutPanel32, NewLabel("Axis state ▶"), 0, 0);
            this.State_textBox = Cell(this.tableLayoutPanel32, new TextBox { ReadOnly = true, Size = new Size(240, 25) }, 1, 0);
            this.State_textBox.KeyPress += new KeyPressEventHandler(this.State_textBox_KeyPress);
            this.State_textBox.MouseClick += new MouseEventHandler(this.State_textBox_MouseClick);
            this.label96 = Cell(this.tableLayoutPanel32, NewLabel("Communication state ▶"), 0, 1);
            this.Communication_textBox = Cell(this.tableLayoutPanel32, new TextBox { ReadOnly = true, Size = new Size(240, 25) }, 1, 1);
            this.label97 = Cell(this.tableLayoutPanel32, NewLabel("Axis error ▶"), 0, 2);
            this.AxisError_textBox = Cell(this.tableLayoutPanel32, new TextBox { ReadOnly = true, Size = new Size(240, 25) }, 1, 2);
            this.AxisError_textBox.MouseHover += new EventHandler(this.AxisError_textBox_MouseHover);
            this.label98 = Cell(this.tableLayoutPanel32, NewLabel("Servo error ▶"), 0, 3);
            this.ServoError_textBox = Cell(this.tableLayoutPanel32, new TextBox { ReadOnly = true, Size = new Size(240, 25) }, 1, 3);
            this.label80 = Place(this.panel5, NewLabel("Set value"), 625, 8);
            this.label81 = Place(this.panel5, NewLabel("Actual value"), 800, 8);
            this.label83 = Place(this.panel5, NewLabel("Position"), 490, 38);
            this.label83.Click += new EventHandler(this.Label83_Click);
            this.PositionSettingValue_label = Place(this.panel5, NewValueLabel(), 625, 35);
            this.ActualValueOFposition_label = Place(this.panel5, NewValueLabel(), 800, 35);
            this.label84 = Place(this.panel5, NewLabel("Velocity"), 490, 68);
            this.SpeedSettingValue_label = Place(this.panel5, NewValueLabel(), 625, 65);
            this.ActualVelocityValue_label = Place(this.panel5, NewValueLabel(), 800, 65);
            this.label85 = Place(this.panel5, NewLabel("Acceleration"), 490, 98);
            this.AccelerationSettingValue_label = Place(this.panel5, NewValueLabel(), 625, 95);
            this.ActualAccelerationValue_label = Place(this.panel5, NewValueLabel(), 800, 95);
            this.label86 = Place(this.panel5, NewLabel("Torque"), 490, 128);
            this.TorqueSettingValue_label = Place(this.panel5, NewValueLabel(), 625, 125);
            this.ActualTorqueValue_label = Place(this.panel5, NewValueLabel(), 800, 125);

            // Column 1 of the state table is a spacer that the layout code hides.
            this.tableLayoutPanel2 = Place(page, NewTable(6, 300F, 20F, 170F), 20, 630);
            this.label99 = Cell(this.tableLayoutPanel2, NewLabel("Motion state ▶"), 0, 0);
            this.MotionState_label = Cell(this.tableLayoutPanel2, NewValueLabel(), 2, 0);
            this.label100 = Cell(this.tableLayoutPanel2, NewLabel("Hardware positive limit ▶"), 0, 1);
            this.HardwarePositiveLimitState_label = Cell(this.tableLayoutPanel2, NewValueLabel(), 2, 1);
            this.label101 = Cell(this.tableLayoutPanel2, NewLabel("Hardware negative limit ▶"), 0, 2);
            this.HardwareNegativeLimitState_label = Cell(this.tableLayoutPanel2, NewValueLabel(), 2, 2);
            this.label102 = Cell(this.tableLayoutPanel2, NewLabel("Origin switch ▶"), 0, 3);
            this.OriginSwitchingState_label = Cell(this.tableLayoutPanel2, NewValueLabel(), 2, 3);
            this.label103 = Cell(this.tableLayoutPanel2, NewLabel("Software positive limit ▶"), 0, 4);
            this.SoftwarePositiveLimitState_label = Cell(this.tableLayoutPanel2, NewValueLabel(), 2, 4);
            this.label104 = Cell(this.tableLayoutPanel2, NewLabel("Software negative limit ▶"), 0, 5);
            this.SoftwareNegativeLimitState_label = Cell(this.tableLayoutPanel2, NewValueLabel(), 2, 5);
            #endregion

            #region Frame
            this.MotionHome_tabControl.Controls.Add(this.AxisBaseSetUp_tabPage);
            this.MotionHome_tabControl.Controls.Add(this.UnitConversionSet_tabPage);
            this.MotionHome_tabControl.Controls.Add(this.ModeParameterSet_tabPage);
            this.MotionHome_tabControl.Controls.Add(this.OriginReturnSetting_tabPage);
            this.MotionHome_tabControl.Controls.Add(this.DebugSet_tabPage);
            this.MotionHome_tabControl.Dock = DockStyle.Fill;
            this.MotionHome_tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.MotionHome_tabControl.SizeMode = TabSizeMode.Fixed;
            this.MotionHome_tabControl.ItemSize = new Size(180, 36);
            this.MotionHome_tabControl.DrawItem += new DrawItemEventHandler(this.MotionHome_tabControl_DrawItem);
            this.MotionHome_tabControl.MouseMove += new MouseEventHandler(this.MotionHome_tabControl_MouseMove);
            this.MotionHome_tabControl.MouseLeave += new EventHandler(this.MotionHome_tabControl_MouseLeave);
            this.MotionHome_tabControl.Click += new EventHandler(this.MotionHome_tabControl_Click);
            this.MotionHome_tabControl.SelectedIndexChanged += new EventHandler(this.MotionHome_tabControl_SelectedIndexChanged);
            this.MotionHome_tabControl.Selecting += new TabControlCancelEventHandler(this.MotionHome_tabControl_Selecting);
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Size = new Size(1280, 900);
            this.splitContainer1.SplitterDistance = 40;
            this.splitContainer1.Panel1.Paint += new PaintEventHandler(this.SplitContainer1_Panel1_Paint);
            this.splitContainer1.Panel2.Controls.Add(this.MotionHome_tabControl);
            this.timer1.Tick += new EventHandler(this.Timer1_Tick);
            this.timer2.Tick += new EventHandler(this.Timer2_Tick);
            this.toolTip1.Popup += new PopupEventHandler(this.ToolTip1_Popup);
            this.toolTip2.Draw += new DrawToolTipEventHandler(this.ToolTip2_Draw);
            this.toolTip2.Popup += new PopupEventHandler(this.ToolTip2_Popup);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer1);
            this.Name = "Motion_Control_Winform";
            this.Size = new Size(1280, 900);
            this.Load += new EventHandler(this.Motion_Control_Winform_Load);
            this.Leave += new EventHandler(this.Motion_Control_Winform_Leave);
            this.ResumeLayout(false);
            #endregion
        }

        private static T Place<T>(Control parent, T control, int x, int y) where T : Control
        {
            control.Location = new Point(x, y);
            parent.Controls.Add(control);
            return control;
        }

        private static T Cell<T>(TableLayoutPanel table, T control, int column, int row) where T : Control
        {
            if (control.Dock == DockStyle.None)
            {
                control.Anchor = AnchorStyles.Left;
            }
            table.Controls.Add(control, column, row);
            return control;
        }

        /// <summary>
        /// A table with the given absolute column widths and rows of tableLayoutPaneListHeight.
        /// </summary>
        private static TableLayoutPanel NewTable(int rows, params float[] columnWidths)
        {
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = columnWidths.Length, RowCount = rows };
            int width = 0;
            foreach (float columnWidth in columnWidths)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, columnWidth));
                width += (int)columnWidth;
            }
            for (int i = 0; i < rows; i++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, tableLayoutPaneListHeight));
            }
            table.Size = new Size(width, rows * tableLayoutPaneListHeight);
            return table;
        }

        private static Label NewLabel(string text)
        {
            return new Label { Text = text, AutoSize = true };
        }

        private static Label NewValueLabel()
        {
            return new Label { Text = "0", Size = new Size(165, 24), BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter };
        }

        private static T NewIcon<T>(Image image) where T : PictureBox, new()
        {
            return new T { Image = image, Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.Zoom };
        }

        private comBoBoxEx NewCombo(int width, params object[] items)
        {
            comBoBoxEx combo = new comBoBoxEx
            {
                BackColor = Color.PowderBlue,
                DrawMode = DrawMode.OwnerDrawFixed,
                DropDownStyle = ComboBoxStyle.DropDownList,
                FlatStyle = FlatStyle.Popup,
                Size = new Size(width, 25)
            };
            combo.Items.AddRange(items);
            combo.DrawItem += new DrawItemEventHandler(this.ComboBox_DrawItem);
            return combo;
        }

        /// <summary>
        /// An input box; Enter ends the edit, and the box's own Leave and KeyPress handlers, when
        /// given, check and store the value.
        /// </summary>
        private TextBox NewTextBox(EventHandler leave, KeyPressEventHandler keyPress)
        {
            TextBox box = new TextBox { Size = new Size(130, 25) };
            box.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            if (leave != null)
            {
                box.Leave += leave;
            }
            if (keyPress != null)
            {
                box.KeyPress += keyPress;
            }
            return box;
        }
    }
}

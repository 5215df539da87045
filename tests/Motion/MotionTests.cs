/*
 * Opens the motion-axis and overview controls on a Framework-held project and checks what they
 * store, what they show, and how they work with a simulated EtherCAT master and the device link.
 * In Ui, OpenAxis runs Init and SetData before Show. Show hosts the control in a form whose timer
 * closes modal boxes and records their text in the static Boxes list. Type, Raise and Call reach
 * protected event methods and private handlers by reflection, so the controls' own code runs. Run
 * puts a master online on a gateway name unique to each call. Debug-page tests stop the polling
 * timer and call Timer2_Tick themselves, so each refresh happens at a known point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ECATCfg;
using GDBDEVLib;
using Host;
using X3000_MotionControlUI;
using Xunit;
using static Tests.TestData;

namespace Tests.Motion
{
    /// <summary>
    /// Opens the real controls on the framework stand-in as the host does (Init, SetData, shown in a
    /// window) and reaches their controls and handlers by name.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Ends in a slash; OpenAxis and Data append "Axis_D[n]/", where n is the axis's 1-based
        /// position as the XPath index counts it.
        /// </summary>
        public const string MotionD = "/X3000[1]/motionD[1]/";

        public static Motion_Control_Winform OpenAxis(Framework framework, int axis)
        {
            // Unlike the axis-group tests, the control loads its axis before it is placed in a
            // window.
            Motion_Control_Winform control = new Motion_Control_Winform();
            control.Init(framework);
            control.SetData(MotionD + "Axis_D[" + axis + "]/");
            Show(control);
            return control;
        }

        /// <summary>
        /// The texts of the message boxes the controls showed; a timer of the window answers them.
        /// </summary>
        public static readonly List<string> Boxes = new List<string>();

        /// <summary>
        /// Counter behind Run's gateway names; it is static, so it keeps growing across all tests
        /// in the process.
        /// </summary>
        private static int gateway;

        public static void Show(Control control)
        {
            // A fixed size with the control docked to fill it gives every test the same layout.
            Form form = new Form { Width = 1300, Height = 950 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            // A Windows Forms timer ticks only while messages are pumped; when a handler shows a
            // modal box, the box's own message loop runs this tick, so the box closes about 50 ms
            // later and the call that opened it returns.
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (sender, e) =>
            {
                // ToArray takes a copy first, because closing a form changes Application.OpenForms
                // during the loop; every modal form is expected to have a msgbox_text field, and
                // one without it would fail here.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open.Modal).ToArray())
                {
                    Boxes.Add(Get<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            answer.Start();
            // The timer lives as long as the form, so closing or disposing the window stops the
            // answering.
            form.Disposed += (sender, e) => answer.Dispose();
            // Cleared on each Show, so Boxes holds only the messages since the latest window
            // opened.
            Boxes.Clear();
            form.Show();
            // Runs pending messages, so the form has loaded and painted before the test goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// Puts the project's master online, on a simulated gateway of its own, and runs it.
        /// </summary>
        public static void Run(ECATMaster master)
        {
            // Mode and gateway name are set before OnlineConnect, and the master is then taken to
            // Operational; the names come out as "motion-tests:1", "motion-tests:2", and so on.
            master.OnlineMode = ECATOnlineMode.ecatOnlineGateway;
            master.OnlineCommConf = "motion-tests:" + (++gateway);
            master.OnlineConnect();
            master.SetMasterState(ECATMasterState.Operational);
        }

        public static T Get<T>(object owner, string field)
        {
            // Looks up the field on the object's runtime type, public or not; GetField returns
            // null for a missing name, so a typo ends in a NullReferenceException.
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Raises an event of a control as the user's action would (OnLeave, OnClick, ...).
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            // Calls a protected On… method such as OnLeave or OnClick, so every handler attached
            // to that event runs.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        public static void Type(Control box, string text)
        {
            box.Text = text;
            // Sets the text, then raises Leave as when the user tabs away, so text-change handlers
            // run before leave handlers.
            Raise(box, "OnLeave", EventArgs.Empty);
        }

        public static void Call(object owner, string handler)
        {
            // Private handlers take (sender, EventArgs); the owner itself is passed as the sender.
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        public static string Data(Framework framework, int axis, string path)
        {
            // Returns null where the path holds nothing; the debug test relies on this to show
            // that nothing was saved.
            return framework.DataGet(MotionD + "Axis_D[" + axis + "]/" + path, 0);
        }
    }

    public class MotionControlTests
    {
        private readonly Framework framework = new Framework();

        [Fact]
        public void UnitConversionValuesAreCheckedAndWrittenBack()
        {
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            // An accepted value is stored exactly as typed.
            Ui.Type(Ui.Get<TextBox>(axis, "MotorPulsePerCyc_textBox"), "131072");
            Assert.Equal("131072", Ui.Data(framework, 1, "UnitConversionSet/MotorPulsePerCyc"));

            // A denominator of 0 is refused: the box and the project get the minimum, with the message.
            TextBox denominator = Ui.Get<TextBox>(axis, "GearRatioDenominator1_textBox");
            // "0" is replaced by "1" in both the box and the project; the message is matched by
            // its exact text.
            Ui.Type(denominator, "0");
            Assert.Equal("1", denominator.Text);
            Assert.Equal("1", Ui.Data(framework, 1, "UnitConversionSet/GearRatioDenominator"));
            Assert.Contains("The minimum value is1Please standardize the input!", framework.Messages);

            // The rotary choice stores "False" under the gearbox flag and swaps the enabled panel.
            Ui.Get<RadioButton>(axis, "AxisTypeRotation_radioButton").Checked = true;
            // Stored as "False", capitalised, unlike the lowercase booleans of the axis group.
            Assert.Equal("False", Ui.Data(framework, 1, "UnitConversionSet/NUseGearbox"));
            Assert.True(Ui.Get<Panel>(axis, "AxisTypeRotation_panel").Enabled);
            Assert.False(Ui.Get<Panel>(axis, "AxisTypeLine_panel").Enabled);
        }

        [Fact]
        public void ModeParametersSwapTheLinearAndRotarySubPanels()
        {
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            Panel add = Ui.Get<Panel>(axis, "Add_panel");
            // Add_panel holds a single sub-control: the linear one until the mode changes.
            LinearModeWinform linear = Assert.IsType<LinearModeWinform>(add.Controls[0]);
            Ui.Get<CheckBox>(linear, "PositiveEnable_checkBox").Checked = true;
            Ui.Type(Ui.Get<TextBox>(linear, "PositiveLimit_textBox"), "5000");
            Assert.Equal("True", Ui.Data(framework, 1, "ModeParameterSet/SoftwareLimit/PositiveEnable"));
            Assert.Equal("5000", Ui.Data(framework, 1, "ModeParameterSet/SoftwareLimit/PositiveLimit"));

            // Rotary mode shows the rotation period and switches both software limits off.
            Ui.Get<RadioButton>(axis, "RotationMode_radioButton").Checked = true;
            RotationModeWinform rotary = Assert.IsType<RotationModeWinform>(add.Controls[0]);
            // Rotary mode stores "1" as ModeSetting and turns the positive limit off, although it
            // was on a moment before.
            Assert.Equal("1", Ui.Data(framework, 1, "ModeParameterSet/ModeSetting"));
            Assert.Equal("False", Ui.Data(framework, 1, "ModeParameterSet/SoftwareLimit/PositiveEnable"));
            Ui.Type(Ui.Get<TextBox>(rotary, "RotationPeriod_textBox"), "720");
            Assert.Equal("720", Ui.Data(framework, 1, "ModeParameterSet/RotationPeriodSetting/RotationPeriod"));
        }

        [Fact]
        public void AValueAboveItsRangeOrTheMaximumVelocityIsRefusedWithTheMessage()
        {
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            // 40000 is clamped to 32767 in the project, with the matching message.
            Ui.Type(Ui.Get<TextBox>(axis, "PositiveTorqueMaximum_textBox"), "40000");
            Assert.Equal("32767", Ui.Data(framework, 1, "ModeParameterSet/TorqueSetting/PositiveTorqueMaximum"));
            Assert.Contains("The maximum value is32767Please standardize the input!", framework.Messages);

            Ui.Type(Ui.Get<TextBox>(axis, "JogMaximumVelocity_textBox"), "2000");
            // The jog speed check shows a modal box, which Show's timer answers; the stored value
            // is "1000", not the typed 2000.
            Assert.Equal(new[] { "JOG maximum speed cannot be greater than maximum speed" }, Ui.Boxes);
            Assert.Equal("1000", Ui.Data(framework, 1, "ModeParameterSet/AxisSpeedSetting/JogMaximumVelocity"));
        }

        [Fact]
        public void HomingListsTheMethodsAllowedByAllSixSettingsAndStoresTheChoice()
        {
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            // The two signal choices narrow the homing list to four methods.
            Ui.Get<ComboBox>(axis, "OriginSignal_comBoBoxEx").SelectedIndex = 2;
            Ui.Get<ComboBox>(axis, "Zsignal_comBoBoxEx").SelectedIndex = 1;
            ComboBox methods = Ui.Get<ComboBox>(axis, "OriginReturnsList_comBoBoxEx");
            Assert.Equal(new[] { "Homing Method-1", "Homing Method-2", "Homing Method-33", "Homing Method-34" }, methods.Items.Cast<string>());
            // Index 2 is "Homing Method-33", stored as "33" under both the list and the homing
            // mode.
            methods.SelectedIndex = 2;
            Assert.Equal("33", Ui.Data(framework, 1, "OriginReturnSetting/OriginReturnsList"));
            Assert.Equal("33", Ui.Data(framework, 1, "OriginReturnSetting/HomingMode"));
            Assert.Equal("2", Ui.Data(framework, 1, "OriginReturnSetting/OriginSignal"));
        }

        [Fact]
        public void APositiveLimitReferenceFixesTheNegativeLimitAndTheDirection()
        {
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            // A positive-limit choice sets the negative limit to index 2 and the direction to
            // index 1, then locks both.
            Ui.Get<ComboBox>(axis, "PositiveLimit_comBoBoxEx").SelectedIndex = 1;
            ComboBox negative = Ui.Get<ComboBox>(axis, "NegativeLimit_comBoBoxEx");
            ComboBox direction = Ui.Get<ComboBox>(axis, "OriginReturnDirection_comBoBoxEx");
            Assert.Equal(2, negative.SelectedIndex);
            Assert.Equal(1, direction.SelectedIndex);
            Assert.False(negative.Enabled);
            Assert.False(direction.Enabled);
            Assert.Equal(new[] { "Homing Method-2", "Homing Method-7", "Homing Method-8", "Homing Method-9", "Homing Method-10", "Homing Method-18", "Homing Method-23", "Homing Method-24", "Homing Method-25", "Homing Method-26" },
                Ui.Get<ComboBox>(axis, "OriginReturnsList_comBoBoxEx").Items.Cast<string>());
        }

        [Fact]
        public void DebugModePanelsLoadTheirValuesAndCheckButDoNotSaveThem()
        {
            // The master is running before the axis opens, so the debug page has a link to work
            // with.
            Ui.Run(framework.Master);
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            // Index 4 is the fifth page, the debug page; the polling timer is then stopped.
            axis.MotionHome_tabControl.SelectedIndex = 4;
            Ui.Get<Timer>(axis, "timer2").Enabled = false;
            // This radio button puts the absolute/relative panel into panel26.
            Ui.Get<RadioButton>(axis, "Control2_radioButton").Checked = true;
            Panel modePanel = Ui.Get<Panel>(axis, "panel26");
            AbsoluteRelativeMode absolute = Assert.IsType<AbsoluteRelativeMode>(modePanel.Controls[0]);
            // Queued messages run before the loaded value is read.
            Application.DoEvents();
            Assert.Equal("100", Ui.Get<TextBox>(absolute, "TargetPosition_textBox").Text);

            // Control mode index 3 swaps panel26 to the reciprocating panel.
            Ui.Get<ComboBox>(axis, "ControlMode_comBoBoxEx").SelectedIndex = 3;
            ReciprocatingMotion reciprocating = Assert.IsType<ReciprocatingMotion>(modePanel.Controls[0]);
            Application.DoEvents();
            TextBox velocity = Ui.Get<TextBox>(reciprocating, "TargetVelocity_textBox");
            // "-5" becomes "0", and DebugSet stays empty, because debug values are checked but
            // never saved.
            Ui.Type(velocity, "-5");
            Assert.Equal("0", velocity.Text);
            Assert.Null(Ui.Data(framework, 1, "DebugSet/ReciprocatingMotion/TargetVelocity"));
        }

        [Fact]
        public void VirtualEncoderKeepsItsCountVariableUnderTheEncoderMapping()
        {
            // The mapping node is removed and the type set to "3" before opening, so the control
            // meets an axis with no mapping at all.
            XmlNode mapping = framework.Select(Ui.MotionD + "Axis_D[2]/AxisBaseSetUp/ProcessDataMapping");
            mapping.ParentNode.RemoveChild(mapping);
            framework.DataSet(Ui.MotionD + "Axis_D[2]/AxisBaseSetUp/AxisType", 0, "3");
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 2);
            // The control fills in the count variable as unassigned and creates no EncoderPDO
            // node.
            Assert.Equal(Motion_Control_Winform.UNASSIGNED_CH_EN, Ui.Data(framework, 2, Motion_Control_Winform.EncoderCurrentCountValue_Path));
            Assert.Null(framework.Select(Ui.MotionD + "Axis_D[2]/EncoderPDO"));

            ComboBox count = Ui.Get<ComboBox>(axis, "EncoderCurrentCountValue_comBoBoxEx2");
            // The list is built on drop-down: the unassigned entry plus the three variables.
            Ui.Raise(count, "OnDropDown", EventArgs.Empty);
            Assert.Equal(new[] { Motion_Control_Winform.UNASSIGNED_CH_EN, "EncoderCount", "CutLength", "CutCount" }, count.Items.Cast<string>());
            count.SelectedIndex = 1;
            // A second drop-down rebuilds the list but keeps the chosen entry.
            Ui.Raise(count, "OnDropDown", EventArgs.Empty);
            Assert.Equal("EncoderCount", count.Text);
            Assert.Equal("EncoderCount", Ui.Data(framework, 2, Motion_Control_Winform.EncoderCurrentCountValue_Path));
        }

        [Fact]
        public void BindingADriveFillsAndPreselectsItsProcessData()
        {
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            ComboBox output = Ui.Get<ComboBox>(axis, "OutputDevice_comBoBoxEx");
            // Axis 1 opens bound to SD402_1 with each box showing its mapped entry; the error
            // picture stays hidden.
            Assert.Equal("SD402_1", output.Text);
            Assert.Equal("#6040_0:Controlword", Ui.Get<ComboBox>(axis, "ControlWord_comBoBoxEx").Text);
            Assert.Equal("#607a_0:Target position", Ui.Get<ComboBox>(axis, "TargetPosition_comBoBoxEx").Text);
            Assert.Equal("#6041_0:Statusword", Ui.Get<ComboBox>(axis, "StatusWord_comBoBoxEx").Text);
            Assert.Equal("#60fd_0:Digital inputs", Ui.Get<ComboBox>(axis, "Dig_Inputs_comBoBoxEx").Text);
            Assert.False(Ui.Get<PictureBox>(axis, "ControlwordERR_pictureBox").Visible);
            // Automatic mapping locks the mapping.
            Assert.False(Ui.Get<ComboBox>(axis, "ControlWord_comBoBoxEx").Enabled);

            // Index 0 unbinds the drive, and the slave address is stored as "-1".
            output.SelectedIndex = 0;
            Assert.Equal("-1", Ui.Data(framework, 1, "AxisBaseSetUp/AutoIncrAddr"));
            Ui.Get<CheckBox>(axis, "AutomaticMapping_checkBox").Checked = false;
            // Rebinding after unticking automatic mapping stores the drive's address "0" and turns
            // AutomaticMapping back to "True".
            output.SelectedIndex = output.FindStringExact("SD402_1");
            Assert.Equal("SD402_1", Ui.Data(framework, 1, "AxisBaseSetUp/OutputDevice"));
            Assert.Equal("0", Ui.Data(framework, 1, "AxisBaseSetUp/AutoIncrAddr"));
            Assert.Equal("True", Ui.Data(framework, 1, "AxisBaseSetUp/AutomaticMapping"));
        }

        [Fact]
        public void BindingADriveWithSeveralPdosPreselectsEachEntryInItsBox()
        {
            // TwoPdoDrive.xml: outputs 0x1600 (6040, 6060) and 0x1601 (607A ... 60FF), inputs 0x1A00
            // (603F, 6041, 6061) and 0x1A01 (6064 ... 60FD).
            ECATFactory factory = new ECATFactory { CatalogPath = Path.Combine(Path.GetTempPath(), "MotionCatalog_" + Guid.NewGuid().ToString("N")) };
            // The catalog folder is fresh for each run, so the import never meets an earlier
            // catalog.
            factory.ImportESI(DataFile("TwoPdoDrive.xml"), null);
            // The drive is added to the master's slave list before the axis opens, so the output
            // list offers it by name.
            ECATSlave drive = framework.Master.SlavesList.AddSlaveFromTemplate(factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(0x1234, 0x403, 1, null)));
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            ComboBox output = Ui.Get<ComboBox>(axis, "OutputDevice_comBoBoxEx");
            output.SelectedIndex = output.FindStringExact(drive.Name);
            var expected = new Dictionary<string, string>
            {
                { "ControlWord", "#6040_0:Controlword" }, { "ModesOfOperation", "#6060_0:Modes of operation" },
                { "TargetPosition", "#607a_0:Target position" }, { "ProfileVelocity", "#6081_0:Profile velocity" },
                { "ProfileAcceleration", "#6083_0:Profile acceleration" }, { "ProfileDeceleration", "#6084_0:Profile deceleration" },
                { "TargetVelocity", "#60ff_0:Target velocity" }, { "ErrorCode", "#603f_0:Error code" },
                { "StatusWord", "#6041_0:Statusword" }, { "ModesOfOperationDisplay", "#6061_0:Modes of operation display" },
                { "PositionActualValue", "#6064_0:Position actual value" }, { "VelocityActualValue", "#606c_0:Velocity actual value" },
                { "TorqueActualValue", "#6077_0:Torque actual value" }, { "CurrentActualValue", "#6078_0:Current actual value" },
                { "Dig_Inputs", "#60fd_0:Digital inputs" },
            };
            // All fifteen boxes are compared at once, so a failure shows every mismatch together.
            Assert.Equal(expected, expected.ToDictionary(box => box.Key, box => Ui.Get<ComboBox>(axis, box.Key + "_comBoBoxEx").Text));
        }

        [Fact]
        public void AnEncoderAxisMapsTheEncoderAndHasNoHomingOrDebugPage()
        {
            // Axis 2 is an encoder axis bound to EN5001_1, with three pages instead of five.
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 2);
            Assert.Equal("EN5001_1", Ui.Get<ComboBox>(axis, "InputDevice_comBoBoxEx").Text);
            Assert.Equal("#7000_1:Enable", Ui.Get<ComboBox>(axis, "EncoderEnable_comBoBoxEx").Text);
            Assert.Equal(new[] { Motion_Control_Winform.UNASSIGNED_CH_EN, "#6000_1:Status", "#6000_17:Counter value" },
                Ui.Get<ComboBox>(axis, "EncoderCurrentCountValue_comBoBoxEx2").Items.Cast<string>());
            Assert.Equal(3, axis.MotionHome_tabControl.TabCount);

            // As a servo the axis gets the homing and debug pages back and leaves the encoder.
            Ui.Get<ComboBox>(axis, "AxisType_comBoBoxEx").SelectedIndex = 0;
            Assert.Equal(5, axis.MotionHome_tabControl.TabCount);
            Assert.Equal("0", Ui.Data(framework, 2, "AxisBaseSetUp/AxisType"));
            Assert.Equal(Motion_Control_Winform.UNASSIGNED_CH_EN, Ui.Data(framework, 2, "AxisBaseSetUp/InputDevice"));
            Assert.Equal(Motion_Control_Winform.UNASSIGNED_CH_EN, Ui.Data(framework, 2, Motion_Control_Winform.EncoderEnable_Path));
        }

        [Fact]
        public void ServoDebugShowsTheControllersValuesAndSendsTheCommands()
        {
            Ui.Run(framework.Master);
            Gdb.Axis drive = framework.DeviceLink.GetAxis(1);
            // The simulated drive's position is set before opening, so the first tick shows it.
            drive.SetPosition(12.5);
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            axis.MotionHome_tabControl.SelectedIndex = 4;
            Timer poll = Ui.Get<Timer>(axis, "timer2");
            // The debug page starts timer2; it is stopped so that ticks happen only where the test
            // calls Timer2_Tick.
            Assert.True(poll.Enabled);
            poll.Enabled = false;
            Ui.Call(axis, "Timer2_Tick");
            Assert.Equal("Operational", Ui.Get<TextBox>(axis, "Communication_textBox").Text);
            Assert.Equal("12.5", Ui.Get<Label>(axis, "ActualValueOFposition_label").Text);
            Assert.Equal("disabled", Ui.Get<TextBox>(axis, "State_textBox").Text);
            Assert.True(Ui.Get<Panel>(axis, "EnterServoDebugMode_panel").Enabled);

            Button enable = Ui.Get<Button>(axis, "Enable_button");
            // Each click toggles the drive and swaps the button text between "-Disable-" and
            // "-Enable-".
            Ui.Raise(enable, "OnClick", EventArgs.Empty);
            Assert.True(drive.Enabled);
            Assert.Equal("-Disable-", enable.Text);

            Ui.Get<TextBox>(axis, "PresetPosition_textBox").Text = "100";
            Ui.Raise(Ui.Get<Button>(axis, "setP_button"), "OnClick", EventArgs.Empty);
            // The preset reaches the drive as position 100.
            Assert.Equal(100, drive.Position);
            // An emptied preset sends nothing and leaves the link unlocked.
            Ui.Get<TextBox>(axis, "PresetPosition_textBox").Text = "";
            Ui.Raise(Ui.Get<Button>(axis, "setP_button"), "OnClick", EventArgs.Empty);
            Assert.Equal(100, drive.Position);
            Assert.False(framework.DeviceLink.Locked);
            Ui.Get<TextBox>(axis, "PositiveJog_textBox").Text = "10";
            // Jogging starts on mouse down, at the speed typed into the jog box.
            Ui.Raise(Ui.Get<Button>(axis, "JogUp_button"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(10, drive.Velocity);
            // A tick is needed before the state box shows continuous motion.
            Ui.Call(axis, "Timer2_Tick");
            Assert.Equal("continuousmotion", Ui.Get<TextBox>(axis, "State_textBox").Text);

            Ui.Raise(Ui.Get<Button>(axis, "Stop_button"), "OnClick", EventArgs.Empty);
            Assert.Equal(0, drive.Velocity);
            drive.AxisError = 1;
            // Reset clears the drive's error back to 0.
            Ui.Raise(Ui.Get<Button>(axis, "Reset_button"), "OnClick", EventArgs.Empty);
            Assert.Equal(0, drive.AxisError);
            Ui.Raise(enable, "OnClick", EventArgs.Empty);
            Assert.False(drive.Enabled);
            Assert.Equal("-Enable-", enable.Text);
            // Nothing in the whole sequence raised a message box.
            Assert.Empty(Ui.Boxes);
        }

        [Fact]
        public void TheDriveStateIsReadFromTheBoundSlaveBehindADisabledOne()
        {
            // Chain: the first drive (disabled), the encoder, a second drive; the axis binds the second.
            ECATMaster master = framework.Master;
            ECATSlave[] slaves = master.GetAllSlaves();
            // A second drive is built from the first one's template, so it joins the chain after
            // the encoder.
            ECATSlave second = master.SlavesList.AddSlaveFromTemplate(slaves[0].Template);
            slaves[0].Enabled = false;
            Ui.Run(master);
            // The encoder is dropped to PreOp; "Operational" can then come only from the bound
            // second drive, not from the encoder.
            slaves[1].SetSlaveState(ECATSlaveState.PreOp);
            Motion_Control_Winform axis = Ui.OpenAxis(framework, 1);
            ComboBox output = Ui.Get<ComboBox>(axis, "OutputDevice_comBoBoxEx");
            output.SelectedIndex = output.FindStringExact(second.Name);
            axis.MotionHome_tabControl.SelectedIndex = 4;
            Ui.Get<Timer>(axis, "timer2").Enabled = false;
            Ui.Call(axis, "Timer2_Tick");
            Assert.Equal("Operational", Ui.Get<TextBox>(axis, "Communication_textBox").Text);
        }

        [Fact]
        public void TheOverviewListsEachAxisWithItsDriveAndState()
        {
            Ui.Run(framework.Master);
            // The overview gets the motionD path itself, not one axis.
            MainMotionWinForm overview = new MainMotionWinForm();
            overview.Init(framework);
            overview.SetData(Ui.MotionD);
            Ui.Show(overview);
            // The debug state is asked for once the first tick has shown the axis state.
            Ui.Call(overview, "Timer1_Tick");
            Ui.Call(overview, "Timer1_Tick");
            DataGridView grid = Ui.Get<DataGridView>(overview, "Axis_dataGridView");
            // Each row: name, number, type, drive, slave state, and the debug state, which is
            // "---" for the encoder axis.
            Assert.Equal(new object[] { "Axis_1", "1", "Servo", "SD402_1", ECATSlaveState.Operational, true },
                grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value));
            Assert.Equal(new object[] { "Axis_2", "2", "Encoder", "EN5001_1", ECATSlaveState.Operational, "---" },
                grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value));
            // OnClose on the overview reports true.
            Assert.True(overview.OnClose("Axes"));
        }
    }
}

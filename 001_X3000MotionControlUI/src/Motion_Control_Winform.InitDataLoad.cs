/*
 * Fills the axis setup page of this motion-control user control from values held in the framework
 * data store. InitDataLoad fetches the EtherCAT master through the framework interface and enables
 * it. It then reads each setting by appending a key path to m_datapath and calling DataGet,
 * turning the returned strings into combo box indexes, check states, radio selections and text.
 * The stored axis type decides whether the output-device list or the input-device and encoder
 * fields are loaded. initDataflag is raised before the first control assignment and lowered after
 * the last.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;

using Microsoft.Win32;

using System.Windows.Forms;


using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : System.Windows.Forms.UserControl, IMotion_Control_Winform
    {
        #region 主頁面載入資料

        public void InitDataLoad()
        {
            // Setting SelectedIndex, Checked or Text raises the controls' change events, so the
            // flag is raised before the first such assignment and stays up until the end of the
            // method.
            initDataflag = true;

            // The cast throws InvalidCastException if CallFunction returns another type, and a
            // null result fails on the next line.
            ECATMaster_VAR = (ECATCfg.ECATMaster)m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            ECATMaster_VAR.Enabled = true; //設定


            // Keys are built by plain concatenation, so this one reads m_datapath followed by
            // "AxisBaseSetUp/AX_ID".
            AxisID.Text = m_BNFrameworkIntf.DataGet(m_datapath + "AxisBaseSetUp/" + "AX_ID", 0);
            // int.Parse throws on non-numeric text, and an index outside the item range throws
            // ArgumentOutOfRangeException. Only 0 and 1 are handled below; other indexes skip both
            // branches.
            AxisType_comBoBoxEx.SelectedIndex = (int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + AxisType_Path, 0)));

            switch (AxisType_comBoBoxEx.SelectedIndex)
            {
                // LoadAxisOutName must run before FindString, which searches the items it adds.
                // FindString returns the first item that starts with the stored text, ignoring
                // case. If no item matches, the first item is chosen, which needs at least one
                // item in the list.
                case 0:
                    {
                        LoadAxisOutName();

                        string OutputDevice_Value = m_BNFrameworkIntf.DataGet(m_datapath + OutputDevice_Path, 0);
                        int int_i = OutputDevice_comBoBoxEx.FindString(OutputDevice_Value);
                        if (int_i == -1)
                        {
                            int_i = 0;//Default First
                        }
                        OutputDevice_comBoBoxEx.SelectedIndex = int_i;
                    }
                    break;
                // This follows the same list-then-select pattern as case 0. It also shows the
                // encoder settings, which the output branch leaves untouched.
                case 1:
                    {
                        #region Load Input ddl
                        LoadAxisInName();

                        string InputDevice_Value = m_BNFrameworkIntf.DataGet(m_datapath + InputDevice_Path, 0);
                        int int_i = InputDevice_comBoBoxEx.FindString(InputDevice_Value);
                        if (int_i == -1)
                        {
                            int_i = 0;//Default First
                        }
                        InputDevice_comBoBoxEx.SelectedIndex = int_i;
                        #endregion

                        string EncoderEnable_Select = m_BNFrameworkIntf.DataGet(m_datapath + EncoderEnable_Path, 0);
                        // Each stored value is passed through TranslateCH before it is shown. The
                        // combo box Text is assigned directly rather than an index being chosen.
                        EncoderEnable_comBoBoxEx.Text = TranslateCH(m_BNFrameworkIntf.DataGet(m_datapath + EncoderEnable_Path, 0));
                        EncoderDirection_comBoBoxEx.Text = TranslateCH(m_BNFrameworkIntf.DataGet(m_datapath + EncoderDirection_Path, 0));
                        EncoderPresetValue_comBoBoxEx.Text = TranslateCH(m_BNFrameworkIntf.DataGet(m_datapath + EncoderPresetValue_Path, 0));
                        EncoderCurrentCountValue_comBoBoxEx2.Text = TranslateCH(m_BNFrameworkIntf.DataGet(m_datapath + EncoderCurrentCountValue_Path, 0));

                    }
                    break;

            }
            ERRpictureShowORhide();

            // Convert.ToBoolean accepts "True" or "False" in any case and returns false for null.
            // Any other text throws FormatException.
            VirtualAxisMode_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + VirtualAxisMode_Path, 0));


            AutomaticMapping_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + AutomaticMapping_Path, 0));

            Reverse_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + Reverse_Path, 0));

            MotorPulsePerCyc_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + MotorPulsePerCyc_Path, 0);
            // The second textbox mirrors the value just shown rather than reading its own key.
            MotorPulsePerCyc1_textBox.Text = MotorPulsePerCyc_textBox.Text;




            string NUseGearbox_Value;

            NUseGearbox_Value = m_BNFrameworkIntf.DataGet(m_datapath + NUseGearbox_Path, 0);
            // This is an exact, case-sensitive compare, so "true", an empty string or null all
            // take the rotation branch. Neither branch re-enables the panel the other one
            // disables, so a panel disabled here stays disabled until other code enables it.
            if (NUseGearbox_Value == "True")//gearbox
            {
                AxisTypeLinear_radioButton.Checked = true;
                AxisTypeRotation_radioButton.Checked = false;
                AxisTypeRotation_panel.Enabled = false;

                label8.Visible = true;
                label9.Visible = false;

            }
            else
            {
                AxisTypeRotation_radioButton.Checked = true;
                AxisTypeLinear_radioButton.Checked = false;
                AxisTypeLine_panel.Enabled = false;

                label8.Visible = false;
                label9.Visible = true;
            }

            WorkbenchMoveCyc_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + WorkbenchMoveCyc_Path, 0);
            // Unlike the gear-ratio copies below, this textbox reads its own key,
            // WorkbenchMoveCyc2_Path.
            WorkbenchMoveCyc1_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + WorkbenchMoveCyc2_Path, 0);
            GearRatioNumerator_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + GearRatioNumerator_Path, 0);
            GearRatioDenominator_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + GearRatioDenominator_Path, 0);
            GearRatioNumerator1_textBox.Text = GearRatioNumerator_textBox.Text;
            GearRatioDenominator1_textBox.Text = GearRatioDenominator_textBox.Text;

            string EncoderModeSelection_Value = m_BNFrameworkIntf.DataGet(m_datapath + EncoderModeSelection_Path, 0);
            // This uses the same exact "True" test as the gearbox flag. Anything else selects
            // incremental mode.
            if (EncoderModeSelection_Value == "True")
            {
                AbsoluteMode_radioButton.Checked = true;
            }
            else
            {
                IncrementalMode_radioButton.Checked = true;
            }

            string ModeSetting_Value = m_BNFrameworkIntf.DataGet(m_datapath + ModeSetting_Path, 0);
            // Only the exact string "0" selects linear mode. For example, "1", "00" or an empty
            // string all select rotation mode.
            if (ModeSetting_Value == "0")
            {
                LinearMode_radioButton.Checked = true;
            }
            else
            {
                RotationMode_radioButton.Checked = true;
            }



            LimitDeceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + LimitDeceleration_Path, 0);
            AxisErrorDeceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + AxisErrorDeceleration_Path, 0);
            FollowTheErrorThreshold_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + FollowTheErrorThreshold_Path, 0);
            VelocityEndThreshold_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + VelocityEndThreshold_Path, 0);
            MaximumVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + MaximumVelocity_Path, 0);
            MaximumAcceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + MaximumAcceleration_Path, 0);
            JogMaximumVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + JogMaximumVelocity_Path, 0);
            PositiveTorqueMaximum_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + PositiveTorqueMaximum_Path, 0);
            NegativeTorqueMaximum_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + NegativeTorqueMaximum_Path, 0);
            CollisionLimitsErrorStopState_checkBox.Checked = Convert.ToBoolean(m_BNFrameworkIntf.DataGet(m_datapath + CollisionLimitsErrorStopState_Path, 0));

            // Each stored number is used directly as an item index. It must parse and lie within
            // that combo box's item count, or the load stops with an exception.
            OriginSignal_comBoBoxEx.SelectedIndex = int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + OriginSignal_Path, 0));
            Zsignal_comBoBoxEx.SelectedIndex = int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + Zsignal_Path, 0));
            PositiveLimit_comBoBoxEx.SelectedIndex = int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + PositiveLimit_Path, 0));
            NegativeLimit_comBoBoxEx.SelectedIndex = int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + NegativeLimit_Path, 0));
            OriginReturnDirection_comBoBoxEx.SelectedIndex = int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + OriginReturnDirection_Path, 0));
            OriginInputDetection_comBoBoxEx.SelectedIndex = int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + OriginInputDetection_Path, 0));
            // The text is the translated prefix followed by the stored value as is. A stored "35"
            // shows the translated "Homing Method-" text with "35" appended.
            OriginReturnsList_comBoBoxEx.Text = TranslateCH("Homing Method-") + m_BNFrameworkIntf.DataGet(m_datapath + OriginReturnsList_Path, 0);
            OriginReturnVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + OriginReturnVelocity_Path, 0);
            OriginReturnAcceleration_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + OriginReturnAcceleration_Path, 0);
            ReturnOForiginApproachVelocity_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + ReturnOForiginApproachVelocity_Path, 0);
            TimeoutOForiginReturn_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + TimeoutOForiginReturn_Path, 0);
            PresetPosition_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + PresetPosition_Path, 0);
            PositiveJog_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + PositiveJog_Path, 0);
            NegativeJog_textBox.Text = m_BNFrameworkIntf.DataGet(m_datapath + NegativeJog_Path, 0);

            ControlMode_comBoBoxEx.SelectedIndex = int.Parse(m_BNFrameworkIntf.DataGet(m_datapath + ControlMode_Path, 0));

            // Control1_radioButton is not assigned in this method, so these panels follow whatever
            // state it has at this point. Panel 24 is enabled opposite panels 26 and 27.
            if (Control1_radioButton.Checked)
            {
                panel24.Enabled = true;
                panel26.Enabled = false;
                panel27.Enabled = false;
            }
            else
            {
                panel24.Enabled = false;
                panel26.Enabled = true;
                panel27.Enabled = true;
            }

            // This line is reached only when every parse and index assignment above has succeeded.
            initDataflag = false;
        }




        #endregion

    }
}

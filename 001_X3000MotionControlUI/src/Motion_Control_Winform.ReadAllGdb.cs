/*
 * Polls the motion controller's global database for one axis and shows the results on this
 * control. It also narrows the list of homing methods to match five combo box choices, and handles
 * a few focus and key events. ReadAllGDB asks for record indexes 0 through 18 one at a time. It
 * checks that each reply echoes the axis and the 'r' marker, then picks the control to update from
 * the index carried in the reply. State shared with other methods includes AXIS_ERROR_CODE_INT,
 * servo_debug_state_read, servo_enable_state_read and initDataflag, which Home_Selected_Del reads
 * before picking a default item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using X3000_MotionControlUI.Properties;

namespace X3000_MotionControlUI
{
	public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
	{
        #region Surveillance and strategy 监视和方针
        /// <summary>
        /// Loop read Controller Global Database information
        /// </summary>
        private void ReadAllGDB()
		{
			// num walks 0 to 18 and is passed to GDB_ReadValue as the record index, so one full
			// pass makes 19 requests.
			uint num = 0U;
			while (num < 19U)
			{
				int axis_num;
				// AxisID.Text is parsed again on every pass. A non-integer ID ends the poll at
				// once, and labels updated earlier in the same pass keep their new values.
				if (!int.TryParse(AxisID.Text, out axis_num))
				{
					return;
				}
				byte[] array = null;
				try
				{
					// A null reply or any exception ends the whole pass. The indexes not yet read
					// stay stale until ReadAllGDB runs again.
					array = GDB_ReadValue("ADebug", axis_num, 'r', 0, num, 0U, 0U, 0U, 0, 0U, 0U, 0U, 0U, 0);
					if (array == null)
					{
						return;
					}
				}
				catch
				{
					return;
				}
				// Byte 0 must equal the axis number and byte 1 must be 'r'. If not, this reply is
				// ignored and the loop moves on to the next index.
				if (array[0] == axis_num && array[1] == 'r')
				{
					// Bytes 2 and 3 form a little-endian 16-bit record index; for example, 0x0F
					// then 0x00 gives 15. The switch uses this value, not num, so the reply
					// decides which control changes. A value above 18 matches no case and updates
					// nothing.
					switch (array[2] | (array[3] << 8))
					{
						case 0:
							{
								// Cases 0 to 7 read a 4-byte float from bytes 4 to 7 using
								// BitConverter in host byte order. Each value is rounded to 10
								// significant digits through EffectiveNumber before it is shown.
								byte[] value = array.Skip(4).Take(4).ToArray();
								float cmdPos = BitConverter.ToSingle(value, 0);
								PositionSettingValue_label.Text = Convert.ToString(EffectiveNumber(cmdPos, 10));
								break;
							}
						case 1:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float actPos = BitConverter.ToSingle(value, 0);
								ActualValueOFposition_label.Text =Convert.ToString(EffectiveNumber(actPos,10));
								break;
							}
						case 2:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float cmdVel = BitConverter.ToSingle(value, 0);
								SpeedSettingValue_label.Text= Convert.ToString(EffectiveNumber(cmdVel, 10));
								break;
							}
						case 3:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float actVel = BitConverter.ToSingle(value, 0);
								ActualVelocityValue_label.Text= Convert.ToString(EffectiveNumber(actVel, 10));
								break;
							}
						case 4:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float cmdAcc = BitConverter.ToSingle(value, 0);
								AccelerationSettingValue_label.Text = Convert.ToString(EffectiveNumber(cmdAcc, 10));
								break;
							}
						case 5:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float actAcc = BitConverter.ToSingle(value, 0);
								ActualAccelerationValue_label.Text = Convert.ToString(EffectiveNumber(actAcc, 10));
								break;
							}
						case 6:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float cmdTor = BitConverter.ToSingle(value, 0);
								TorqueSettingValue_label.Text = Convert.ToString(EffectiveNumber(cmdTor, 10));
								break;
							}
						case 7:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float actTor = BitConverter.ToSingle(value, 0);
								ActualTorqueValue_label.Text =  Convert.ToString(EffectiveNumber(actTor, 10));
                            
                            break;
							}
						case 8:
							{
								// Cases 8 to 13 treat byte 4 as a flag, where any nonzero value is
								// true. The label shows "True" on green with white text, or
								// "False" on a transparent background with black text.
								MotionState_label.Text = Convert.ToBoolean(array[4]).ToString();
								bool motionState = Convert.ToBoolean(array[4]);
								if (motionState)
								{
									MotionState_label.BackColor = Color.Green;
									MotionState_label.ForeColor = Color.White;
								}
								else
								{
									MotionState_label.BackColor = Color.Transparent;
									MotionState_label.ForeColor = Color.Black;
								}
								break;
							}
						case 9:
							{
								HardwarePositiveLimitState_label.Text = Convert.ToBoolean(array[4]).ToString();
								bool positiveHardLimit = Convert.ToBoolean(array[4]);
								if (positiveHardLimit)
								{
									HardwarePositiveLimitState_label.ForeColor = Color.White;
									HardwarePositiveLimitState_label.BackColor = Color.Green;
								}
								else
								{
									HardwarePositiveLimitState_label.ForeColor = Color.Black;
									HardwarePositiveLimitState_label.BackColor = Color.Transparent;
								}
								break;
							}
						case 10:
							{
								HardwareNegativeLimitState_label.Text = Convert.ToBoolean(array[4]).ToString();
								bool negativeHardLimit = Convert.ToBoolean(array[4]);
								if (negativeHardLimit)
								{
									HardwareNegativeLimitState_label.ForeColor = Color.White;
									HardwareNegativeLimitState_label.BackColor = Color.Green;
								}
								else
								{
									HardwareNegativeLimitState_label.ForeColor = Color.Black;
									HardwareNegativeLimitState_label.BackColor = Color.Transparent;
								}
								break;
							}
						case 11:
							{
								OriginSwitchingState_label.Text = Convert.ToBoolean(array[4]).ToString();
								bool originSwitch = Convert.ToBoolean(array[4]);
								if (originSwitch)
								{
									OriginSwitchingState_label.ForeColor = Color.White;
									OriginSwitchingState_label.BackColor = Color.Green;
								}
								else
								{
									OriginSwitchingState_label.ForeColor = Color.Black;
									OriginSwitchingState_label.BackColor = Color.Transparent;
								}
								break;
							}
						case 12:
							{
								SoftwarePositiveLimitState_label.Text = Convert.ToBoolean(array[4]).ToString();
								bool positiveSoftLimit = Convert.ToBoolean(array[4]);
								if (positiveSoftLimit)
								{
									SoftwarePositiveLimitState_label.ForeColor = Color.White;
									SoftwarePositiveLimitState_label.BackColor = Color.Green;
								}
								else
								{
									SoftwarePositiveLimitState_label.ForeColor = Color.Black;
									SoftwarePositiveLimitState_label.BackColor = Color.Transparent;
								}
								break;
							}
						case 13:
							{
								SoftwareNegativeLimitState_label.Text = Convert.ToBoolean(array[4]).ToString();
								bool negativeSoftLimit = Convert.ToBoolean(array[4]);
								if (negativeSoftLimit)
								{
									SoftwareNegativeLimitState_label.ForeColor = Color.White;
									SoftwareNegativeLimitState_label.BackColor = Color.Green;
								}
								else
								{
									SoftwareNegativeLimitState_label.ForeColor = Color.Black;
									SoftwareNegativeLimitState_label.BackColor = Color.Transparent;
								}
								break;
							}
						case 14:
							{
								// Byte 4 is cast to MC_AxisStatus only if the enum defines that
								// value. An unknown value leaves State_textBox showing the last
								// known state.
								int axisState = Convert.ToInt32(array[4]);
								bool isKnownState = Enum.IsDefined(typeof(MC_AxisStatus), axisState);
								if (isKnownState)
								{
									MC_AxisStatus mc_AxisStatus = (MC_AxisStatus)axisState;
									string text = mc_AxisStatus.ToString();
									State_textBox.Text = text;
								}
								break;
							}
						case 15:
							{
								// The axis error code is the unsigned 16-bit value in bytes 4 and
								// 5. Zero is drawn black with an info icon; any other code is
								// drawn red with a warning icon.
								byte[] value = array.Skip(4).Take(2).ToArray();
								ushort axisErrorCode = BitConverter.ToUInt16(value, 0);
								
								bool noAxisError = axisErrorCode == 0;
								if (noAxisError)
								{
									AxisError_textBox.ForeColor = Color.Black;
									AxisErrorCode_toolTip.ToolTipIcon = ToolTipIcon.Info;
								}
								else
								{
									AxisError_textBox.ForeColor = Color.Red;
									AxisErrorCode_toolTip.ToolTipIcon = ToolTipIcon.Warning;
								}
								
								// The tooltip description is looked up and translated only when
								// the code differs from the one kept in AXIS_ERROR_CODE_INT. A
								// code that repeats on every poll therefore does not reset the
								// tooltip each time.
								if (AXIS_ERROR_CODE_INT!=axisErrorCode)
								{
									AxisErrorCode_toolTip.SetToolTip(AxisError_textBox, logiclabInterFace.Translate(GetErrorCodeDescription(axisErrorCode)));
								}
								AXIS_ERROR_CODE_INT = axisErrorCode;
								// The code is shown in decimal and hex; for example, 300 is shown
								// as "300/16#12C".
								AxisError_textBox.Text = axisErrorCode.ToString() + "/16#" + axisErrorCode.ToString("X");
								break;
							}
						case 16:
							{
								byte[] value = array.Skip(4).Take(2).ToArray();
								// The servo error code is read the same way as the axis error
								// code, with red text for any nonzero value. It gets no tooltip
								// and no tracking of the previous code.
								ushort servoErrorCode = BitConverter.ToUInt16(value, 0);
								bool noServoError = servoErrorCode == 0;
								if (noServoError)
								{
									ServoError_textBox.ForeColor = Color.Black;
								}
								else
								{
									ServoError_textBox.ForeColor = Color.Red;
								}
								ServoError_textBox.Text = servoErrorCode.ToString() + "/16#" + servoErrorCode.ToString("X");
								break;
							}
						case 17:
							{
								// When debug mode is on, the button offers to exit, turns red on
								// green, and enables EnterServoDebugMode_panel. When it is off,
								// the button offers to enter and the panel is disabled.
								bool debugMode = Convert.ToBoolean(array[4]);
                                //调试模式状态
                                if (debugMode)
								{
                                    EnterServoDebugMode_button.Text= TranslateCH("Exit servo debugging>>>");
                                    EnterServoDebugMode_button.ForeColor = Color.Red;
									EnterServoDebugMode_button.BackColor = Color.Green;
									EnterServoDebugMode_panel.Enabled = true;
								}
								else
								{
                                    EnterServoDebugMode_button.Text = TranslateCH("Enter servo debugging>>>");
                                    EnterServoDebugMode_panel.Enabled = false;
                                    EnterServoDebugMode_button.ForeColor = Color.Black;
									EnterServoDebugMode_button.BackColor = Color.Transparent;
									EnterServoDebugMode_panel.Enabled = false;
								}
								// Set each time a debug-mode record is decoded, so other code can
								// tell that the state has been read at least once.
								servo_debug_state_read = true;

								break;
							}
						case 18:
							{
								// The button offers the opposite action: it reads "-Disable-"
								// while the servo is enabled and "-Enable-" while it is not. The
								// round picture box shows the matching Resources image.
								bool servoEnabled = Convert.ToBoolean(array[4]);
                                //伺服启动状态
                                if (servoEnabled)
								{
                                    Enable_button.Text= TranslateCH("-Disable-");
                                    Enable_button.BackColor = Color.Green;
                                    Enable_button.ForeColor = Color.Red;
									Enable_circularPictureBox.Image = Resources.Enable;
								}
								else
								{
                                    Enable_button.Text = TranslateCH("-Enable-");
                                    Enable_button.BackColor = Color.Transparent;
                                    Enable_button.ForeColor = Color.Black;
									Enable_circularPictureBox.Image = Resources.Disable;
								}

								// Set each time an enable-state record is decoded, in the same way
								// as servo_debug_state_read.
								servo_enable_state_read = true;
								break;

							}
					}
				}
				// The index advances only after the reply has been handled. Any early return above
				// skips every remaining index.
				num += 1U;
			}
		}
        /// <summary>
        /// Effective digit - Rounded from the leftmost nonzero digit
        /// </summary>
        /// <param name="d">Unrounded number</param>
        /// <param name="n">Valid Digits</param>
        /// <returns></returns>
        public double EffectiveNumber(double d, int n)
		{
			// Zero returns at once, which also keeps Math.Log10 away from an argument of 0.
			if (d == 0)
				return 0;
			// After this step, n is the number of decimal places that leaves n significant digits.
			// For d = 12345.678 and n = 10, the integer part of Log10 is 4, so n = 10 - 4 - 1 = 5.
			// For d = 0.00123, 1/d is about 813, whose Log10 truncates to 2, so n = 12. An input
			// of exactly 1 or -1 keeps n at 10.
			if (d > 1 || d < -1)
				n = n - (int)Math.Log10(Math.Abs(d)) - 1;
			else
				n = n + (int)Math.Log10(1 / Math.Abs(d));

            // A negative n means d has more integer digits than significant digits wanted. In that
            // case d is cut toward zero at that place. For d = 123456789012 and n = 10, n becomes
            // -2, and d becomes 1234567890 * 100 = 123456789000.
            if (n < 0)
			{
				d = (int)(d / Math.Pow(10, 0 - n)) * Math.Pow(10, 0 - n);
				n = 0;
			}
			// Math.Round accepts at most 15 decimals, so larger counts are capped. For d =
			// 0.000000012, 1/d is about 83333333, whose Log10 truncates to 7, so n would be 17 and
			// becomes 15.
			if (n > 15)
			{
				n = 15;
			}
			return Math.Round(d, n);
		}
        #endregion

        #region Focusing/Loss of Focus 对焦
        /// <summary>
        /// Refocus when the mouse leaves
        /// </summary>
        private void CircleButton3_MouseLeave(object sender, EventArgs e)
		{
			// Moves focus off the button and onto AxisBaseSetUp_tabPage when the mouse leaves it.
			AxisBaseSetUp_tabPage.Focus();
		}
		private void Motion_Control_Winform_Leave(object sender, EventArgs e)
		{

		}
        #endregion

        #region Homing initialization and RefreshsoHomeSele
        /// <summary>
        /// Check the connection to the motion controller when the tab changes
        /// </summary>
        private void MotionHome_tabControl_Selecting(object sender, TabControlCancelEventArgs e)
		{
			// MOTION.OLE is reached late-bound through dynamic, so Connected and ConnectedInError
			// are resolved at run time. Both the early return and the fall-through leave e.Cancel
			// untouched.
			dynamic motionControlOLE = m_BNFrameworkIntf.CallFunction("MOTION.OLE");
            if (!motionControlOLE.Connected || motionControlOLE.ConnectedInError)
            {
                return;
            }
		}
        /// <summary>
        ///  Function of refreshing selection function of initial regression method
        /// </summary>
        private void Home_Selected_Del()
		{
			// Each of the five combo boxes maps to a set of allowed homing method numbers. The
			// result is the intersection of all five sets, and index 0 in any box means no limit
			// (allMethods).
			List<int> originSignalMethods = null;
			List<int> zSignalMethods = null;
			List<int> positiveLimitMethods = null;
			List<int> negativeLimitMethods = null;
			List<int> returnDirectionMethods = null;
			List<int> inputDetectionMethods = null;
			// Holds 31 method numbers: 1 to 14, 17 to 30, and 33 to 35. The numbers 15, 16, 31 and
			// 32 can never be offered.
			List<int> allMethods = new List<int>
			{
				1,
				2,
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				11,
				12,
				13,
				14,
				17,
				18,
				19,
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				33,
				34,
				35
			};
			List<int> originSignal1Methods = new List<int>
			{
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				11,
				12,
				13,
				14,
				19,
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30
			};
			List<int> originSignal2Methods = new List<int>
			{
				1,
				2,
				17,
				18,
				33,
				34,
				35
			};
			List<int> zSignal1Methods = new List<int>
			{
				1,
				2,
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				11,
				12,
				13,
				14,
				33,
				34
			};
			List<int> zSignal2Methods = new List<int>
			{
				17,
				18,
				19,
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				35
			};
			List<int> positiveLimit1Methods = new List<int>
			{
				2,
				7,
				8,
				9,
				10,
				18,
				23,
				24,
				25,
				26
			};
			List<int> positiveLimit2Methods = new List<int>
			{
				1,
				3,
				4,
				5,
				6,
				11,
				12,
				13,
				14,
				17,
				19,
				20,
				21,
				22,
				27,
				28,
				29,
				30,
				33,
				34,
				35
			};
			List<int> negativeLimit1Methods = new List<int>
			{
				1,
				11,
				12,
				13,
				14,
				17,
				27,
				28,
				29,
				30
			};
			List<int> negativeLimit2Methods = new List<int>
			{
				2,
				3,
				4,
				5,
				6,
				7,
				8,
				9,
				10,
				18,
				19,
				20,
				21,
				22,
				23,
				24,
				25,
				26,
				33,
				34,
				35
			};
			List<int> returnDirection1Methods = new List<int>
			{
				2,
				3,
				4,
				7,
				8,
				9,
				10,
				18,
				19,
				20,
				23,
				24,
				25,
				26,
				34
			};
			List<int> returnDirection2Methods = new List<int>
			{
				1,
				5,
				6,
				11,
				12,
				13,
				14,
				17,
				21,
				22,
				27,
				28,
				29,
				30,
				33
			};
			List<int> inputDetection1Methods = new List<int>
			{
				4,
				5,
				8,
				10,
				11,
				13,
				20,
				21,
				24,
				26,
				27,
				29
			};
			List<int> inputDetection2Methods = new List<int>
			{
				3,
				6,
				7,
				9,
				12,
				14,
				19,
				22,
				23,
				25,
				28,
				30
			};
            // Any index other than 0, 1 or 2, such as -1 when nothing is selected, returns before
            // the target list is cleared. OriginReturnsList_comBoBoxEx then keeps its earlier
            // items.
            switch (OriginSignal_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    originSignalMethods = allMethods;
                    break;
                case 1:
                    originSignalMethods = originSignal1Methods;
                    break;
                case 2:
                    originSignalMethods = originSignal2Methods;
                    break;
                default:
                    return;
            }
            switch (Zsignal_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    zSignalMethods = allMethods;
                    break;
                case 1:
                    zSignalMethods = zSignal1Methods;
                    break;
                case 2:
                    zSignalMethods = zSignal2Methods;
                    break;
                default:
                    return;
            }
            switch (PositiveLimit_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    positiveLimitMethods = allMethods;
                    break;
                case 1:
                    positiveLimitMethods = positiveLimit1Methods;
                    break;
                case 2:
                    // Positive limit index 2 with negative limit index 1 drops the positive-limit
                    // filter. The negative-limit switch below does the mirror of this.
                    if (NegativeLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        positiveLimitMethods = allMethods;
                    }
                    else
                    {
                        positiveLimitMethods = positiveLimit2Methods;
                    }

                    break;
                default:
                    return;
            }
            switch (NegativeLimit_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    negativeLimitMethods = allMethods;
                    break;
                case 1:
                    negativeLimitMethods = negativeLimit1Methods;
                    break;
                case 2:
                    if (PositiveLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        negativeLimitMethods = allMethods;
                    }
                    else
                    {
                        negativeLimitMethods = negativeLimit2Methods;
                    }

                    break;
                default:
                    return;
            }
            switch (OriginReturnDirection_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    returnDirectionMethods = allMethods;
                    break;
                case 1:
                    // Return direction 1 is not applied while the positive limit index is 1.
                    // Return direction 2 is likewise not applied while the negative limit index is
                    // 1.
                    if (PositiveLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        returnDirectionMethods = allMethods;
                    }
                    else
                    {
                        returnDirectionMethods = returnDirection1Methods;
                    }

                    break;
                case 2:
                    if (NegativeLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        returnDirectionMethods = allMethods;
                    }
                    else
                    {
                        returnDirectionMethods = returnDirection2Methods;
                    }

                    break;
                default:
                    return;
            }
            switch (OriginInputDetection_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    inputDetectionMethods = allMethods;
                    break;
                case 1:
                    inputDetectionMethods = inputDetection1Methods;
                    break;
                case 2:
                    inputDetectionMethods = inputDetection2Methods;
                    break;
                default:
                    return;
            }
			// Intersect is deferred, removes duplicates, and keeps the order of
			// originSignalMethods, so numbers come out ascending. For example, origin 2 and Z 1
			// give {1,2,33,34}. Adding direction 1, with positive limit 0, leaves {2,34}, while
			// the other boxes at 0 change nothing.
			IEnumerable<int> enumerable = originSignalMethods.Intersect(zSignalMethods);
			enumerable = enumerable.Intersect(positiveLimitMethods);
			enumerable = enumerable.Intersect(negativeLimitMethods);
			enumerable = enumerable.Intersect(returnDirectionMethods);
			enumerable = enumerable.Intersect(inputDetectionMethods);
			// The list is cleared before refilling, and the deferred query runs only inside the
			// foreach. Each item is the translated prefix followed by the method number, such as
			// "Homing Method-34".
			OriginReturnsList_comBoBoxEx.Items.Clear();
			foreach (int num in enumerable)
			{
				OriginReturnsList_comBoBoxEx.Items.Add(TranslateCH("Homing Method-") + num);
			}
			// The first item is selected only while initDataflag is false and at least one method
			// survived the filters. Otherwise no item is chosen here after the clear.
			bool flag = !initDataflag;
			if (flag && OriginReturnsList_comBoBoxEx.Items.Count > 0)
			{
                OriginReturnsList_comBoBoxEx.SelectedIndex = 0;
			}
		}
        #endregion

        #region Axis status characters Unable to focus
		private void State_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
		}
        /// <summary>
        ///State_textBox Status characters Unable to focus 
        /// </summary>
		private void State_textBox_MouseClick(object sender, MouseEventArgs e)
		{
            // Clicking State_textBox sends focus to DebugSet_tabPage, so the status text box never
            // holds a caret.
            DebugSet_tabPage.Focus();
		}
        #endregion

        #region encoding
        private void PresetPosition_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Passes the key event on to NumInputLimit with mode 1 and m_BNFrameworkIntf, which
			// decide whether the typed character is accepted.
			NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
		}
		#endregion

		
        #region useless code
        private void Motion_Control_Winform_Load(object sender, EventArgs e)
		{
		}
		private void AxisError_textBox_MouseHover(object sender, EventArgs e)
		{

		}
		#endregion
	}

}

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
			uint num = 0U;
			// One read is made for each of indexes 0 to 18, and each index fills one display
			// field.
			while (num < 19U)
			{
				int axis_num;
				// The axis number is parsed again on each pass, so a non-numeric AxisID ends the
				// whole scan, not only the current index.
				if (!int.TryParse(AxisID.Text, out axis_num))
				{
					return;
				}
				byte[] array = null;
				try
				{
					array = GDB_ReadValue("ADebug", axis_num, 'r', 0, num, 0U, 0U, 0U, 0, 0U, 0U, 0U, 0U, 0);
					if (array == null)
					{
						// A null reply or an exception ends the scan, so fields after the failed
						// index keep their previous values until the next call.
						return;
					}
				}
				catch
				{
					return;
				}
				// A reply is used only when byte 0 echoes the requested axis and byte 1 echoes the
				// 'r' read command; any other reply is ignored and the loop moves on to the next
				// index.
				if (array[0] == axis_num && array[1] == 'r')
				{
					// Bytes 2 and 3 carry the echoed index as a little-endian 16-bit value, so the
					// reply, not the loop counter, decides which label is updated.
					switch (array[2] | (array[3] << 8))
					{
						case 0:
							{
								// Indexes 0 to 7 carry a 4-byte float starting at byte 4, shown
								// with 10 significant digits.
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num3 = BitConverter.ToSingle(value, 0);
								PositionSettingValue_label.Text = Convert.ToString(EffectiveNumber(num3, 10));
								break;
							}
						case 1:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num4 = BitConverter.ToSingle(value, 0);
								ActualValueOFposition_label.Text =Convert.ToString(EffectiveNumber(num4,10));
								break;
							}
						case 2:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num5 = BitConverter.ToSingle(value, 0);
								SpeedSettingValue_label.Text= Convert.ToString(EffectiveNumber(num5, 10));
								break;
							}
						case 3:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num6 = BitConverter.ToSingle(value, 0);
								ActualVelocityValue_label.Text= Convert.ToString(EffectiveNumber(num6, 10));
								break;
							}
						case 4:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num7 = BitConverter.ToSingle(value, 0);
								AccelerationSettingValue_label.Text = Convert.ToString(EffectiveNumber(num7, 10));
								break;
							}
						case 5:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num8 = BitConverter.ToSingle(value, 0);
								ActualAccelerationValue_label.Text = Convert.ToString(EffectiveNumber(num8, 10));
								break;
							}
						case 6:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num9 = BitConverter.ToSingle(value, 0);
								TorqueSettingValue_label.Text = Convert.ToString(EffectiveNumber(num9, 10));
								break;
							}
						case 7:
							{
								byte[] value = array.Skip(4).Take(4).ToArray();
								float num10 = BitConverter.ToSingle(value, 0);
								ActualTorqueValue_label.Text =  Convert.ToString(EffectiveNumber(num10, 10));
                            
                            break;
							}
						case 8:
							{
								// For indexes 8 to 13, any nonzero byte 4 counts as true and is
								// shown in white on green.
								MotionState_label.Text = Convert.ToBoolean(array[4]).ToString();
								bool flag2 = Convert.ToBoolean(array[4]);
								if (flag2)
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
								bool flag3 = Convert.ToBoolean(array[4]);
								if (flag3)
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
								bool flag4 = Convert.ToBoolean(array[4]);
								if (flag4)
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
								bool flag5 = Convert.ToBoolean(array[4]);
								if (flag5)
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
								bool flag6 = Convert.ToBoolean(array[4]);
								if (flag6)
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
								bool flag7 = Convert.ToBoolean(array[4]);
								if (flag7)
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
								int num11 = Convert.ToInt32(array[4]);
								// Status bytes that are not defined in MC_AxisStatus leave the
								// last shown state unchanged.
								bool flag8 = Enum.IsDefined(typeof(MC_AxisStatus), num11);
								if (flag8)
								{
									MC_AxisStatus mc_AxisStatus = (MC_AxisStatus)num11;
									string text = mc_AxisStatus.ToString();
									State_textBox.Text = text;
								}
								break;
							}
						case 15:
							{
								// Error codes are 16-bit values in bytes 4 and 5, and BitConverter
								// reads them in the machine's byte order.
								byte[] value = array.Skip(4).Take(2).ToArray();
								ushort num12 = BitConverter.ToUInt16(value, 0);
								
								bool flag9 = num12 == 0;
								if (flag9)
								{
									AxisError_textBox.ForeColor = Color.Black;
									AxisErrorCode_toolTip.ToolTipIcon = ToolTipIcon.Info;
								}
								else
								{
									AxisError_textBox.ForeColor = Color.Red;
									AxisErrorCode_toolTip.ToolTipIcon = ToolTipIcon.Warning;
								}
								
								// The tooltip text is rebuilt only when the error code changes, so
								// repeated polls of the same code skip the translation call.
								if (AXIS_ERROR_CODE_INT!=num12)
								{
									AxisErrorCode_toolTip.SetToolTip(AxisError_textBox, logiclabInterFace.Translate(GetErrorCodeDescription(num12)));
								}
								AXIS_ERROR_CODE_INT = num12;
								// The code is shown in decimal and in hexadecimal, for example
								// 4660 appears as "4660/16#1234".
								AxisError_textBox.Text = num12.ToString() + "/16#" + num12.ToString("X");
								break;
							}
						case 16:
							{
								byte[] value = array.Skip(4).Take(2).ToArray();
								ushort num13 = BitConverter.ToUInt16(value, 0);
								bool flag10 = num13 == 0;
								if (flag10)
								{
									ServoError_textBox.ForeColor = Color.Black;
								}
								else
								{
									ServoError_textBox.ForeColor = Color.Red;
								}
								ServoError_textBox.Text = num13.ToString() + "/16#" + num13.ToString("X");
								break;
							}
						case 17:
							{
								bool flag11 = Convert.ToBoolean(array[4]);
                                //调试模式状态
                                if (flag11)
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
								// This marks that the servo debug state has been read at least
								// once.
								servo_debug_state_read = true;

								break;
							}
						case 18:
							{
								bool flag12 = Convert.ToBoolean(array[4]);
                                //伺服启动状态
                                if (flag12)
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

								// This marks that the servo enable state has been read at least
								// once.
								servo_enable_state_read = true;
								break;

							}
					}
				}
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
			// Zero is returned at once because Math.Log10 of zero would give an infinite digit
			// count.
			if (d == 0)
				return 0;
			if (d > 1 || d < -1)
				n = n - (int)Math.Log10(Math.Abs(d)) - 1;
			else
				n = n + (int)Math.Log10(1 / Math.Abs(d));

            if (n < 0)
			{
				// With too many integer digits, d is cut toward zero at the n-th significant digit
				// instead of rounded, because Math.Round cannot take a negative digit count.
				// Example: d = 123456789012, n = 10 gives n = -2, so d becomes 123456789000.
				d = (int)(d / Math.Pow(10, 0 - n)) * Math.Pow(10, 0 - n);
				n = 0;
			}
			// Math.Round accepts at most 15 decimals and throws above that, so very small values
			// are clamped.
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
			// Moving focus to the tab page keeps the button from holding focus after the pointer
			// leaves it.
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
			dynamic controlViamDB = m_BNFrameworkIntf.CallFunction("MOTION.OLE");
            // The controller object is late bound through dynamic, so a missing Connected or
            // ConnectedInError member shows up only at run time as a binder exception.
            if (!controlViamDB.Connected || controlViamDB.ConnectedInError)
            {
                return;
            }
		}
        /// <summary>
        ///  Function of refreshing selection function of initial regression method
        /// </summary>
        private void Home_Selected_Del()
		{
			List<int> list = null;
			List<int> list2 = null;
			List<int> list3 = null;
			List<int> list4 = null;
			List<int> list5 = null;
			List<int> list6 = null;
			List<int> list7 = new List<int>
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
			List<int> list8 = new List<int>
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
			List<int> list9 = new List<int>
			{
				1,
				2,
				17,
				18,
				33,
				34,
				35
			};
			List<int> list10 = new List<int>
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
			List<int> list11 = new List<int>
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
			List<int> list12 = new List<int>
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
			List<int> list13 = new List<int>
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
			List<int> list14 = new List<int>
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
			List<int> list15 = new List<int>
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
			List<int> list16 = new List<int>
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
			List<int> list17 = new List<int>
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
			List<int> list18 = new List<int>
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
			List<int> list19 = new List<int>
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
            switch (OriginSignal_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    list = list7;
                    break;
                case 1:
                    list = list8;
                    break;
                case 2:
                    list = list9;
                    break;
                default:
                    // Any selection outside 0 to 2, including -1 for no selection, leaves the
                    // homing list as it was.
                    return;
            }
            switch (Zsignal_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    list2 = list7;
                    break;
                case 1:
                    list2 = list10;
                    break;
                case 2:
                    list2 = list11;
                    break;
                default:
                    return;
            }
            switch (PositiveLimit_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    list3 = list7;
                    break;
                case 1:
                    list3 = list12;
                    break;
                case 2:
                    // When one limit is set to option 1 and the other to option 2, the option 2
                    // side stops filtering. The same cross check appears for the negative limit
                    // and for both return directions.
                    if (NegativeLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        list3 = list7;
                    }
                    else
                    {
                        list3 = list13;
                    }

                    break;
                default:
                    return;
            }
            switch (NegativeLimit_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    list4 = list7;
                    break;
                case 1:
                    list4 = list14;
                    break;
                case 2:
                    if (PositiveLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        list4 = list7;
                    }
                    else
                    {
                        list4 = list15;
                    }

                    break;
                default:
                    return;
            }
            switch (OriginReturnDirection_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    list5 = list7;
                    break;
                case 1:
                    if (PositiveLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        list5 = list7;
                    }
                    else
                    {
                        list5 = list16;
                    }

                    break;
                case 2:
                    if (NegativeLimit_comBoBoxEx.SelectedIndex == 1)
                    {
                        list5 = list7;
                    }
                    else
                    {
                        list5 = list17;
                    }

                    break;
                default:
                    return;
            }
            switch (OriginInputDetection_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    list6 = list7;
                    break;
                case 1:
                    list6 = list18;
                    break;
                case 2:
                    list6 = list19;
                    break;
                default:
                    return;
            }
			// Each list holds the homing method numbers allowed by one setting; the offered
			// methods are those allowed by all six. An empty intersection leaves the list empty
			// and selects nothing.
			IEnumerable<int> enumerable = list.Intersect(list2);
			enumerable = enumerable.Intersect(list3);
			enumerable = enumerable.Intersect(list4);
			enumerable = enumerable.Intersect(list5);
			enumerable = enumerable.Intersect(list6);
			OriginReturnsList_comBoBoxEx.Items.Clear();
			foreach (int num in enumerable)
			{
				OriginReturnsList_comBoBoxEx.Items.Add(TranslateCH("Homing Method-") + num);
			}
			// While initDataflag is set, the first method is not selected, so selecting it cannot
			// overwrite a stored selection during loading.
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
            // Moving focus away on click keeps the caret out of the read-only status text.
            DebugSet_tabPage.Focus();
		}
        #endregion

        #region encoding
        private void PresetPosition_textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Key presses are checked by NumInputLimit with mode 1 before they reach the text box.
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

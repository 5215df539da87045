/*
 * Event handlers of a partial user control that talk to an EtherCAT master obtained by name
 * through m_BNFrameworkIntf. Three text-changed handlers each fetch the master, go online and look
 * up one PDO entry on the first enabled slave; only the first handler actually reads a value. The
 * tab handler guards tab index 4 behind controller and master checks, refreshes the shared
 * EcatMaster field, reconnects online and starts timer2. Leaving that tab clears two read flags
 * and stops timer2.
 */
using ECATCfg;
using System;
using System.Windows.Forms;
using X3000_MotionControlUI.util;

namespace X3000_MotionControlUI
{
	public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
	{
		private void TextBox1_TextChanged(object sender, EventArgs e)
		{
			// Each handler repeats this lookup and cast instead of using the EcatMaster field.
			var eCATMaster = (ECATMaster)m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
			ECATSlave[] enabledSlaves = eCATMaster.GetAllEnabledSlaves();
			var onlineResult = eCATMaster.OnlineConnect();
			bool forced = false;
			// PDOs are searched only when going online returns OK; otherwise the handler does
			// nothing.
			if (ECATOnlineResult.OK == onlineResult)
			{
				// Only the first enabled slave is probed, so at least one enabled slave must exist
				// for this index to succeed.
				var ECATPDOPDOStatusWord = enabledSlaves[0].FindPDO(0x1B03);
				var ECATPDOEntryStatusWord = ECATPDOPDOStatusWord.FindPDOEntry(0x6041, 0x00);
				// Reads object 0x6041 sub-index 0 from PDO 0x1B03; forced is an out argument that
				// receives a flag from the read.
				var statusWord = enabledSlaves[0].ReadPDOEntry(ECATPDOEntryStatusWord, out forced);
			}
		}
		private void TextBox2_TextChanged(object sender, EventArgs e)
		{
			var eCATMaster = (ECATMaster)m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
			ECATSlave[] enabledSlaves = eCATMaster.GetAllEnabledSlaves();
			var onlineResult = eCATMaster.OnlineConnect();
			if (ECATOnlineResult.OK == onlineResult)
			{
				var ECATPDOPDOStatusWord = enabledSlaves[0].FindPDO(0x1703);
				// The entry is located but never read.
				var ECATPDOEntryStatusWord = ECATPDOPDOStatusWord.FindPDOEntry(0x6040, 0x00);
			}
		}
		private void TextBox3_TextChanged(object sender, EventArgs e)
		{
			var eCATMaster = (ECATMaster)m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
			var statusMaster = eCATMaster.GetMasterState();
			// Unlike the other two handlers, this one checks master state first and returns
			// without connecting when it is Stopped.
			if (statusMaster == ECATMasterState.Stopped)
			{
				return;
			}
			ECATSlave[] enabledSlaves = eCATMaster.GetAllEnabledSlaves();
			var onlineResult = eCATMaster.OnlineConnect();
			if (ECATOnlineResult.OK == onlineResult)
			{
				var ECATPDOPDOStatusWord = enabledSlaves[0].FindPDO(0x1B03);
				var ECATPDOEntryStatusWord = ECATPDOPDOStatusWord.FindPDOEntry(0x6041, 0x00);
			}
		}

		private void MotionHome_tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only index 4 runs the connection checks; any other tab goes to the else branch.
			if (MotionHome_tabControl.SelectedIndex == 4)
			{
				dynamic motionControlOLE = m_BNFrameworkIntf.CallFunction("MOTION.OLE");
				if (!motionControlOLE.Connected)
				{
					// Resetting to tab 0 keeps the user off tab 4 while the controller is
					// disconnected.
					MotionHome_tabControl.SelectedIndex = 0;
					MessageBox.Show(TranslateCH("A connection to the controller is required, please reconnect!"));
				}
				else
				{
					if (motionControlOLE.ConnectedInError)
					{
						MessageBox.Show(TranslateCH("Connection to controller is wrong, please check the network!"));
						MotionHome_tabControl.SelectedIndex = 0;
					}
					else
					{
						AxisErrorCode_toolTip.SetToolTip(AxisError_textBox, logiclabInterFace.Translate(GetErrorCodeDescription(0)));
						var EcatMasterNew = (ECATMaster)m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
						// The shared field is replaced only by a non-null master; on null it keeps
						// its old value.
						if (EcatMasterNew != null) EcatMaster = EcatMasterNew;
						else
						{
							MotionHome_tabControl.SelectedIndex = 0;
							MessageBox.Show(TranslateCH("Get Master State failed !"));
							return;
						}
						// Disconnecting first forces a fresh online session on each visit; the
						// connect result is only logged, not checked.
						EcatMasterNew.OnlineDisconnect();
						var IsOnlineConnected = EcatMasterNew.IsOnlineConnected;
						if (IsOnlineConnected != true)
						{
							var eCATOnlineResult = EcatMasterNew.OnlineConnect();
							PrintMsg("eCATOnlineResult = " + eCATOnlineResult);
						}
						try
						{
							var statusMasterNew = EcatMasterNew.GetMasterState();
							
							// When AxisType index is 2 the warning is skipped, and in either case
							// the tab still opens.
							if ((statusMasterNew == ECATMasterState.Stopped || statusMasterNew== ECATMasterState.Init) && AxisType_comBoBoxEx.SelectedIndex != 2)
							{
								MessageBox.Show(TranslateCH("The status of the master is unknown/stopped, please try to restart the controller and restart the master!"));
							}
						}
						catch
						{
							// An exception from GetMasterState returns before timer2 is enabled.
							MotionHome_tabControl.SelectedIndex = 0;
							MessageBox.Show(TranslateCH("Get Master State failed !"));
							return;
						}
						timer2.Enabled = true;
					}
				}
			}
			else
			{
				// Clearing both flags makes the next visit to tab 4 start from an unread state.
				servo_debug_state_read = false;
				servo_enable_state_read = false;
				timer2.Enabled = false;

			}
		}
    }
}

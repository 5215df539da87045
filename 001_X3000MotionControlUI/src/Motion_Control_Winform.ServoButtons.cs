/*
 * Handles the servo axis buttons and the waveform-control radio buttons. Enable, Reset and Stop
 * each follow the same sequence: check the framework connection, get the device link, build a
 * packet with SendDataGDB for the axis typed in AxisID, send it with PacketVARIANT on subcommand
 * 3, then call UnlockComm. The enable button's caption holds the current state: it decides whether
 * 1 or 0 is sent, and it flips only after a send succeeds. The two radio handlers switch which
 * panels are editable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace X3000_MotionControlUI
{
    /// <summary>
    /// Motion_Control_Winform기능 정의
    /// </summary>
    public partial class Motion_Control_Winform : UserControl
    {
        #region Enable

        /// <summary>
        /// The caption, compared with the translated labels, is the only record of the current
        /// enable state. It must be read before sending and changed only after the send succeeds.
        /// </summary>
        private void Enable_button_Click(object sender, EventArgs e)
        {
            #region FrameworkCheck

            // When the framework reports no connection, the method returns before any link is
            // taken, so this path needs no UnlockComm.
            if (!m_BNFrameworkIntf.CallFunction("logiclab.get_Connected")) { return; };
            GDBDEVLib.Gdb gdb = m_BNFrameworkIntf.CallFunction("logiclab.GetDeviceLink");

            #endregion

            short wSubCmd;
            byte[] pbData = null;

            wSubCmd = 3;

            short wAxis;
            try
            {
                // A non-numeric axis ID, or one outside -32768..32767, throws here. The handler
                // then releases the link taken above and returns without any message.
                wAxis = Convert.ToInt16(AxisID.Text);
            }
            catch
            {
                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                return;
            }

            // The two packets differ only in the fifth argument: 1 when the caption reads the
            // enable label, 0 when it reads the disable label. Every other numeric field is zero.
            if (Enable_button.Text == TranslateCH("-Enable-"))
            {
                pbData = SendDataGDB("ADebug", wAxis, 'E', 0, 1, 0, 0, 0, Convert.ToInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), 0);
            }
            if (Enable_button.Text == TranslateCH("-Disable-"))
            {
                pbData = SendDataGDB("ADebug", wAxis, 'E', 0, 0, 0, 0, 0, Convert.ToInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), 0);
            }

            int dwRacksToCheck = 8209;

            int dwTimeout = 10;

            try
            {
                // If sending throws, the method releases the link and returns before the caption
                // changes, so the button keeps showing the last state that was sent successfully.
                byte[] returned_bytes = gdb.PacketVARIANT(wSubCmd, pbData, dwTimeout, dwRacksToCheck);
            }
            catch
            {
                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                return;
            }

            // Each exit after GetDeviceLink calls UnlockComm exactly once, whether on the parse
            // failure, the send failure or here on success.
            m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
            gdb = null;
            GC.Collect();

            // Example: with the caption "-Enable-", the click sends 1. The button then shows the
            // disable label with a green background, red text and the Enable image. The next click
            // sends 0 and restores the transparent background, black text and the Disable image.
            if (Enable_button.Text == TranslateCH("-Enable-"))
            {
                Enable_button.Text = TranslateCH("-Disable-");
                Enable_button.BackColor = System.Drawing.Color.Green;
                Enable_button.ForeColor = System.Drawing.Color.Red;
                Enable_circularPictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.Enable;
                
            }
            else if (Enable_button.Text == TranslateCH("-Disable-"))
            {
                Enable_button.Text = TranslateCH("-Enable-");
                Enable_button.BackColor = System.Drawing.Color.Transparent;
                Enable_button.ForeColor = System.Drawing.Color.Black;
                Enable_circularPictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.Disable;
            }

        }
        #endregion
        /// <summary>
        /// Sends command 'R' for the axis, with the same packet layout, timeout and subcommand as
        /// Enable. Unlike Enable, a bad axis ID or a failed send is reported through PrintMsg
        /// rather than ignored.
        /// </summary>
        private void Reset_button_Click(object sender, EventArgs e)
        {
            #region FrameworkCheck

            if (!m_BNFrameworkIntf.CallFunction("logiclab.get_Connected")) { return; };
            GDBDEVLib.Gdb gdb = null;
            try
            {
                gdb = m_BNFrameworkIntf.CallFunction("logiclab.GetDeviceLink");
                short wSubCmd = 3;
                byte[] pbData = SendDataGDB("ADebug", Convert.ToInt16(AxisID.Text), 'R', 0, 1, 0, 0, 0, Convert.ToInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), 0);
                int dwRacksToCheck = 8209;

                int dwTimeout = 10;

                byte[] returned_bytes = gdb.PacketVARIANT(wSubCmd, pbData, dwTimeout, dwRacksToCheck);

                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                gdb = null;
                GC.Collect();
            }
            catch
            {
                // UnlockComm is skipped only when gdb is still null, which happens when
                // GetDeviceLink threw or returned null. After any later failure it is called.
                if (gdb != null) m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                PrintMsg("Reset_button error");
            }
            #endregion
        }

        /// <summary>
        /// Follows the same flow as Reset, but sends 'S' as the command character and reports its
        /// own error text.
        /// </summary>
        private void Stop_button_Click(object sender, EventArgs e)
        {
            #region FrameworkCheck

            if (!m_BNFrameworkIntf.CallFunction("logiclab.get_Connected")) { return; };
            GDBDEVLib.Gdb gdb = null;
            try
            {
                gdb = m_BNFrameworkIntf.CallFunction("logiclab.GetDeviceLink");
                short wSubCmd = 3;
                byte[] pbData = SendDataGDB("ADebug", Convert.ToInt16(AxisID.Text), 'S', 0, 1, 0, 0, 0, Convert.ToInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), Convert.ToUInt32(0), 0);
                int dwRacksToCheck = 8209;
                int dwTimeout = 10;

                byte[] returned_bytes = gdb.PacketVARIANT(wSubCmd, pbData, dwTimeout, dwRacksToCheck);

                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                gdb = null;
                GC.Collect();
            }
            catch
            {
                if (gdb != null) m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                PrintMsg("Stop_button error");
            }

            #endregion
        }

        #region **************************waveform control**************************

        /// <summary>
        /// Checking Control1 enables panel24 and disables panel26, panel27 and the control-mode
        /// combo box. Unchecking it reverses all four.
        /// </summary>
        private void Control1_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (Control1_radioButton.Checked == true)
            {
                panel24.Enabled = true;
                panel26.Enabled = false;
                panel27.Enabled = false;
                ControlMode_comBoBoxEx.Enabled = false;
            }
            else
            {
                panel24.Enabled = false;
                panel26.Enabled = true;
                panel27.Enabled = true;
                ControlMode_comBoBoxEx.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the Control1 handler for panel26 and panel27 but never touches
        /// ControlMode_comBoBoxEx, whose state is set only by the Control1 handler.
        /// </summary>
        private void Control2_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (Control2_radioButton.Checked == true)
            {
                panel26.Enabled = true;
                panel24.Enabled = false;
                panel27.Enabled = true;
            }
            else
            {
                panel26.Enabled = false;
                panel24.Enabled = true;
                panel27.Enabled = false;
            }
        }

        #endregion



    }
}

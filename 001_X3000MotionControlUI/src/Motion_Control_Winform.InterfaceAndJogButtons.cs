/*
 * Two front-panel handlers send motion commands to the device. Each first checks that the host
 * reports a connection. It then gets the device link, builds a packet from the axis number in
 * AxisID and one numeric text box, and sends it with lock handle 3, message type 10 and
 * destination 0x2011. It unlocks communication on both success and error. The interface lists the
 * calls the host makes on this control.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Timers;
using System.Security.AccessControl;


namespace X3000_MotionControlUI
{
    #region Interface
    /// <summary>
    /// Contract the host uses to initialise the control, pass it data, refresh a named window with
    /// a dynamic payload and ask whether a named window may close.
    /// </summary>
    public interface IMotion_Control_Winform
    {
        void Init(object intf);
        void SetData(object data);
        void RefreshWindow(string winName, dynamic data);
        bool OnClose(string winName);
    }
    #endregion

    public partial class Motion_Control_Winform : System.Windows.Forms.UserControl, IMotion_Control_Winform
    {
        #region Push Button 
        /// <summary>
        /// On click, sends command 'T' carrying the PresetPosition_textBox value for the chosen
        /// axis.
        /// </summary>
        private void SetP_button_Click(object sender, EventArgs e)
        {
            if (!m_BNFrameworkIntf.CallFunction("logiclab.get_Connected"))
            {
                return;
            }
            try
            {

                GDBDEVLib.Gdb device;
                device = m_BNFrameworkIntf.CallFunction("logiclab.GetDeviceLink");


                short nLockHandle = 3;
                // Non-numeric text in AxisID or the text box throws here, so the catch logs "error
                // setP" and still unlocks communication.
                byte[] data = SendDataGDB2("ADebug",Convert.ToInt16(AxisID.Text),'T',0, Convert.ToSingle( PresetPosition_textBox.Text),0f,0f,0f, 0, 0f, 0f, 0f, 0f,0);
                int destination = 0x2011;
                int messageType = 10;

                // Send Message
                byte[] answer = device.PacketVARIANT(nLockHandle, data, messageType, destination);

                //Unlock the communication with the device
                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                device = null;
                //Collect all RCW's managed by the common language runtime. Always
                GC.Collect();
            }
            catch
            {
                m_BNFrameworkIntf.PrintMessage("error setP");
                //Unlock the communication with the device
                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                return;
            }
        }
        #endregion

        #region Maddox Button
        /// <summary>
        /// Runs on mouse press rather than click and sends command 'Z' with the PositiveJog_textBox
        /// value.
        /// </summary>
        private void JogUp_button_MouseDown(object sender, MouseEventArgs e)
        {
            if (!m_BNFrameworkIntf.CallFunction("logiclab.get_Connected"))
            {
                return;
            }
            // Fetched before the try so that the catch block can also clear the reference.
            GDBDEVLib.Gdb device = m_BNFrameworkIntf.CallFunction("logiclab.GetDeviceLink");
           
            try
            {

                short nLockHandle = 3;
                byte[] data = SendDataGDB2("ADebug", Convert.ToInt16(AxisID.Text), 'Z', 0, Convert.ToSingle(PositiveJog_textBox.Text), 0f, 0f, 0f, 0, 0f, 0f, 0f, 0f,0);
                int destination = 0x2011;
                int messageType = 10;

                // Send Message
                byte[] answer = device.PacketVARIANT(nLockHandle, data, messageType, destination);

                //Unlock the communication with the device
                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                device = null;
                //Collect all RCW's managed by the common language runtime. Always
                GC.Collect();
            }
            catch
            {

                m_BNFrameworkIntf.PrintMessage(" JogUp_button_MouseDown error");



                //Unlock the communication with the device
                m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
                // Unlike the preset handler, this error path also drops the device reference and
                // forces a collection.
                device = null;
                //Collect all RCW's managed by the common language runtime. Always
                GC.Collect();
            }
        }
        #endregion
    }
}

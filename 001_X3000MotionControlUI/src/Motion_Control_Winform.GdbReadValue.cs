/*
 * Sends a read request to the device over the GDB link and returns the reply bytes, or null when
 * the motion object is disconnected, compiling or downloading, the link fails, or the exchange
 * throws.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
	public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
	{
		private byte[] GDB_ReadValue(string cmd, int ID, char action, short controlMode, uint data1, uint data2, uint data3, uint data4, byte data5, uint data6, uint data7, uint data8, uint data9, byte data10)
		{
			if (this.m_BNFrameworkIntf == null)
			{
				return null;
			}
			dynamic motion = this.m_BNFrameworkIntf.CallFunction("MOTION.OLE");
			if (!motion.Connected)
			{
				return null;
			}
			if (motion.Compiling)
			{
				return null;
			}
			// DownlodeFlag tracks an active download: it is set while one runs and cleared on the
			// first call after it ends.
			if (this.DownlodeFlag && !motion.Downloading)
			{
				this.DownlodeFlag = false;
			}
			if (motion.Downloading)
			{
				this.DownlodeFlag = true;
				return null;
			}
			GDBDEVLib.Gdb gdb = this.m_BNFrameworkIntf.CallFunction("logiclab.GetDeviceLink");
			if (gdb.Success == 0)
			{
				// Every path past GetDeviceLink calls UnlockComm, including this failure path and
				// the catch.
				this.m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
				GC.Collect();
				return null;
			}
			byte[] result;
			try
			{
				// Only cmd, ID, action and data1 are forwarded; all other fields are sent as zero.
				byte[] array = this.SendDataGDB(cmd, ID, action, 0, data1, 0U, 0U, 0U, 0, 0U, 0U, 0U, 0U, 0);
				short cmdType = 3;
				int executionMode = 8209;
				int operationSerialNum = 10;
				byte[] response = gdb.PacketVARIANT(cmdType, array, operationSerialNum, executionMode);
				this.m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
				gdb = null;
				GC.Collect();
				result = response;
			}
			catch
			{
				gdb = null;
				this.m_BNFrameworkIntf.CallFunction("logiclab.UnlockComm");
				GC.Collect();
				result = null;
			}
			return result;
		}
	}
}

/*
 * Reads an axis's power status and commanded position from PLC symbols prefixed by the caption at
 * the control's data path into AxisVAR, repositions monitor labels by text length, parses exponent
 * strings, and compares codeID with the current source code ID.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Text;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {

        public void mRedPlcVar()
        {
            // The caption is the symbol prefix; if it is null, AxisVAR is left unchanged.
            string variableResult = m_BNFrameworkIntf.DataGet(m_datapath + "/@caption", 0);

            if (variableResult != null)
            {
                // Each symbol is looked up on its own, so a missing one leaves only its own field
                // unchanged.
                var findSymbolInstance = m_BNFrameworkIntf.CallFunction("logiclab.FindSymbol", (variableResult + ".mPowerStatus"), "");
                if (findSymbolInstance != null)
                {
                    dynamic BoolValue = findSymbolInstance.ReadValue();
                    AxisVAR.mPowerStatus = Convert.ToBoolean(BoolValue);
                }


                findSymbolInstance = m_BNFrameworkIntf.CallFunction("logiclab.FindSymbol", (variableResult + ".mCmdPos"), "");
                if (findSymbolInstance != null)
                {
                    dynamic rankValue = findSymbolInstance.ReadValue();
                    AxisVAR.mCmdPos = Convert.ToDouble(rankValue);
                }
            }
        }


        private void Monitor_label_TextChanged(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            int len = lb.Text.Length;

            // Labels right of X 260 shift left of 336, others left of 193, by 3 pixels per
            // character; 10 characters on the right gives X 306.
            if (lb.Location.X > 260)
                lb.Location = new Point(336 - (len * 3), 15);

            else
                lb.Location = new Point(193 - (len * 3), 15);
        }

        private void ToolTip1_Popup(object sender, PopupEventArgs e)
        {

        }


        private double ChangeDataToD(string strData)
        {
            double iValue = 0;

            // Only text containing a lowercase e is parsed, so 1.5e3 gives 1500 and 12.5 returns
            // 0.
            if (strData.Contains("e") == true)
                iValue = Convert.ToDouble(double.Parse(strData.ToString(), System.Globalization.NumberStyles.Float));

            return iValue;
        }

        public bool codeOK()
        {

            var sourceCodeId = m_BNFrameworkIntf.CallFunction("logiclab.GetSourceCodeID");
            if (codeID == (uint)Convert.ToUInt32(sourceCodeId))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        private void ToolTip_label_MouseHover(object sender, EventArgs e)
        {

        }
    }
}

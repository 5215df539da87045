/*
 * Validates the preset-position and origin-offset text boxes when focus leaves them. For preset
 * position, the bounds depend on the encoder-mode flag: when it reads "False", the 32-bit range is
 * scaled by gear ratio and workbench travel over motor pulses; otherwise the unscaled range is
 * used. Those bounds go to TextBox_Leave_NotSave, while origin offset goes to TextBox_Leave with a
 * fixed range.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using Button = System.Windows.Forms.Button;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        //Leave事件
        private void PresetPosition_textBox_Leave(object sender, EventArgs e)
        {
            double PresetPositionMax, PresetPositionMin;
            // Only the exact string "False" selects the scaled bounds; any other value uses the
            // unscaled ones.
            if (m_BNFrameworkIntf.DataGet(m_datapath + EncoderModeSelection_Path, 0) == "False")
            {
                UInt32 MotorPulsePerCyc, GearRatioNumerator, GearRatioDenominator, WorkbenchMoveCyc;
                MotorPulsePerCyc = Convert.ToUInt32(m_BNFrameworkIntf.DataGet(m_datapath + MotorPulsePerCyc_Path, 0));
                GearRatioNumerator = Convert.ToUInt32(m_BNFrameworkIntf.DataGet(m_datapath + GearRatioNumerator_Path, 0));
                GearRatioDenominator = Convert.ToUInt32(m_BNFrameworkIntf.DataGet(m_datapath + GearRatioDenominator_Path, 0));
                WorkbenchMoveCyc = Convert.ToUInt32(m_BNFrameworkIntf.DataGet(m_datapath + WorkbenchMoveCyc_Path, 0));
                // Integer division happens before the -1: with denominator 1, travel 10, pulses
                // 10000 and numerator 1, 21474836480/10000 gives 2147483, so the max is 2147482.
                PresetPositionMax = (((2147483648L * GearRatioDenominator * WorkbenchMoveCyc) / (MotorPulsePerCyc * GearRatioNumerator)) - 1);
                // The same values give -2147483 after truncation toward zero, so the min is
                // -2147482; the +1 and -1 keep both bounds inside the scaled range.
                PresetPositionMin = ((((Int64)Int32.MinValue * GearRatioDenominator * WorkbenchMoveCyc) / (Int64)(MotorPulsePerCyc * GearRatioNumerator)) + 1);
            }
            else
            {
                PresetPositionMax = 2147483648;
                PresetPositionMin = Int32.MinValue;
            }
            TextBox_Leave_NotSave(sender, e, 0, PresetPositionMax, PresetPositionMin, 10, PresetPosition_Path, m_BNFrameworkIntf, m_datapath);
        }

        private void OriginMigration_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 0, 9999999, 0, 7, OriginMigration_Path, m_BNFrameworkIntf, m_datapath);
        }
    }
}

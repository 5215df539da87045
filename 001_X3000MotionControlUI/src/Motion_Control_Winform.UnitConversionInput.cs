/*
 * Event handlers for the motor-parameter, workbench-movement and reducer-setting text boxes, each
 * forwarding to the shared TextBox_Leave or NumInputLimit helpers. Every Leave handler passes the
 * same argument order: three numbers, a count, the field's own path constant, m_BNFrameworkIntf
 * and m_datapath. Only the numbers and the path differ between fields. Each KeyPress handler
 * passes 1 to NumInputLimit.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        #region 电机参数页面
        //电机参数页面-每转脉冲数-离开
        private void MotorPulsePerCyc_textBox_Leave(object sender, EventArgs e)
        {
            // Passes Int32.MaxValue with 10 where most fields pass 9999999 with 7; 10 is the digit
            // count of 2147483647, and 7 is that of 9999999.
            TextBox_Leave(sender, e, 1, Int32.MaxValue, 1, 10, MotorPulsePerCyc_Path, m_BNFrameworkIntf, m_datapath);
        }
        #endregion

        #region 工作台移动
        //工作台移动-工作台移动/转动量-圈-离开
        private void WorkbenchMoveCyc_textBox_Leave(object sender, EventArgs e)
        {
            // Same numbers as WorkbenchMoveCyc1_textBox_Leave, but writes under
            // WorkbenchMoveCyc_Path.
            TextBox_Leave(sender, e, 1.0, 9999999, 1.0,  7, WorkbenchMoveCyc_Path, m_BNFrameworkIntf, m_datapath);
         
        }
        #endregion

        #region 减速器设置
        //减速器设置-分子-离开
        private void GearRatioNumerator1_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
        }
        private void GearRatioNumerator1_textBox_Leave(object sender, EventArgs e)
        {
            // GearRatioNumerator_textBox_Leave at the end also writes GearRatioNumerator_Path,
            // using Int32.MaxValue and 10 instead of 9999999 and 7.
            TextBox_Leave(sender, e, 1, 9999999, 1,  7, GearRatioNumerator_Path, m_BNFrameworkIntf, m_datapath);
            
        }
        
        //减速器设置-分母-离开
        private void GearRatioDenominator1_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
        }
        private void GearRatioDenominator1_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e,1, 9999999, 1,  7, GearRatioDenominator_Path, m_BNFrameworkIntf, m_datapath);
        }
        #endregion

        //电机旋转后工作台移动测速页面

        //电机旋转后工作台移动测速-工作台移动/转动量-圈-离开
        private void WorkbenchMoveCyc1_textBox_Leave(object sender, EventArgs e)
        {
            // Writes under WorkbenchMoveCyc2_Path, not WorkbenchMoveCyc1.
            TextBox_Leave(sender, e, 1.0, 9999999, 1.0,  7, WorkbenchMoveCyc2_Path, m_BNFrameworkIntf, m_datapath);
        }

        //电机旋转后工作台移动测速-工作台移动/转动量-圈-输入限制
        private void WorkbenchMoveCyc1_textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumInputLimit(sender, e, 1, m_BNFrameworkIntf);
        }

        //减速器设置-分子-离开
        private void GearRatioNumerator_textBox_Leave(object sender, EventArgs e)
        {
            TextBox_Leave(sender, e, 1.0, Int32.MaxValue, 1.0, 10, GearRatioNumerator_Path, m_BNFrameworkIntf, m_datapath);
        }
    }
}

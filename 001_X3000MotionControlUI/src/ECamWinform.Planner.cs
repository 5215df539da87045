/*
 * Builds cam-planning input from the grid's key points and computes a kinematic result for a
 * master position by preparing curve parameters and then interpolating. The chart handlers turn
 * the panel's scrolling off on mouse enter or a Ctrl key press, and back on when the mouse leaves.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public partial class ECamWinform : UserControl
    {
        /// <summary>
        /// The parameters built for CurveType go straight into the interpolation, so both steps see
        /// the same curve type.
        /// </summary>
        Realtime_KINEMATICS Ecam_Planer(double MasterPosition, byte CurveType)
        {
            // 第一步：计算输入参数 a0 a1 b0 b1 c0 c1
            Real_para _Para = Pre_treatment_for_profile(CurveType);
            // 第二步：进行运动学规划并返回值
            return Real_interpolation(MasterPosition, _Para, CurveType);
        }
        Input_varibles DataToStruct()
        {
            Input_varibles _Input_ = new Input_varibles();
            _Input_.Axis_N = 1;
            // Convert.ToUInt16 throws OverflowException if there are more than 65535 rows;
            // keyPoints must hold at least RowCount entries or the loop throws.
            _Input_.n = Convert.ToUInt16(dataGridView1.RowCount);
            _Input_.M_P = new double[_Input_.n];
            _Input_.S_P = new double[_Input_.n];
            _Input_.Or_L_S = new double[_Input_.n];
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                _Input_.M_P[i] = this.keyPoints[i].X;
                _Input_.S_P[i] = this.keyPoints[i].Y;
                // Every Or_L_S entry gets the same fixed 0.01.
                _Input_.Or_L_S[i] = 0.01;
            }

            return _Input_;
        }
        private void Chart1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void Chart1_MouseHover(object sender, EventArgs e)
        {
        }

        private void Chart1_MouseLeave(object sender, EventArgs e)
        {
            // 恢复出图界面的滚动条
            ECAM_panel.AutoScroll = true;
        }

        private void chart1_Mousewheel(object sender, MouseEventArgs e)
        {
        }

        private void Chart1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                // 将chart1画图界面的滚动条屏蔽
                ECAM_panel.AutoScroll = false;
            }
        }

        private void Chart1_MouseEnter(object sender, EventArgs e)
        {
            // Scrolling stays off while the pointer is over the chart, until Chart1_MouseLeave
            // turns it back on.
            ECAM_panel.AutoScroll = false;
        }
    }
}

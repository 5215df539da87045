/*
 * Handles the settings-page events of a motion-control user control, mostly by writing each
 * control's new state through BN_DataSet under m_datapath plus a per-setting path suffix.
 * ShowVariables fills the encoder-count combo box with 4-byte project variables and restores or
 * resets the stored choice. The origin, limit and direction combo handlers constrain each other by
 * assigning each other's SelectedIndex. A changed assignment re-enters the other combo's handler,
 * so one user change can cause several writes before control returns. Most of these handlers end
 * with Home_Selected_Del, unless one hardware limit is at index 1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using X3000_MotionControlUI.util;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        // 回叫部分 ***********************************************************

        private void ShowVariables()
        {
            dynamic GeneralFunctions = logiclabInterFace.CallFunction("common.GetGeneralFunctions");

            // The list is rebuilt on every call, with the unassigned entry first so it can always
            // be chosen.
            EncoderCurrentCountValue_comBoBoxEx2.Items.Clear();
            EncoderCurrentCountValue_comBoBoxEx2.Items.Add(UNASSIGNED_CH_EN);

            // The stored variable name is read back so the matching entry can be reselected after
            // the list is refilled.
            string CachePath = logiclabInterFace.DataGet(m_datapath + EncoderCurrentCountValue_Path);
            bool checkCache = false; ;
            if (CachePath == UNASSIGNED_CH_EN)
            {
                EncoderCurrentCountValue_comBoBoxEx2.Text = UNASSIGNED_CH_EN;
            }

            dynamic Vars = logiclabInterFace.GetProjectVariables();

            // Vars is a dynamic collection read through length and item(i), so a member-name
            // mismatch surfaces only at run time.
            for(int i = 0; i < Vars.length; i++)
            {
                dynamic Var = Vars.item(i);
                dynamic varName = Var.Name;
                dynamic mm_Type = Var.Type;
                // Only variables whose IEC type size is 4 are listed, and a null size skips the
                // variable.
                dynamic size = m_BNFrameworkIntf.CallFunction("common.GetIECTypeSize", Var.type);
                if (size != null)
                {
                    if (size == 4)
                    {
                        EncoderCurrentCountValue_comBoBoxEx2.Items.Add(varName);
                        // Matching is by name: with "Enc1" stored and a 4-byte variable "Enc1"
                        // present, that variable is shown and checkCache becomes true.
                        if(CachePath == varName)
                        {
                            EncoderCurrentCountValue_comBoBoxEx2.Text = varName;
                            checkCache = true;
                        }
                    }
                }
            }

            // If the stored name is no longer a listed 4-byte variable, the stored value is
            // overwritten with the unassigned entry so display and data agree.
            if (!checkCache)
            {
                EncoderCurrentCountValue_comBoBoxEx2.Text = UNASSIGNED_CH_EN;
                logiclabInterFace.DataSet(m_datapath + EncoderCurrentCountValue_Path, UNASSIGNED_CH_EN);
            }
        }

        #region 基本設定頁 事件
        private void VirtualAxisMode_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Convert.ToString stores the flag as the text "True" or "False" at index 0.
            BN_DataSet(m_datapath + VirtualAxisMode_Path, 0, Convert.ToString(VirtualAxisMode_checkBox.Checked));
        }

        private void AutomaticMapping_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + AutomaticMapping_Path, 0, Convert.ToString(AutomaticMapping_checkBox.Checked));
            // Runs after the write so the mapping combo boxes follow the new automatic-mapping
            // state.
            NotChangeListPDO();
        }

        /// <summary>
        /// Walks exactly three levels (ProcessDataMapping_panel, TableLayoutPanel, Panel) and
        /// disables every comBoBoxEx found there while automatic mapping is checked. Combo boxes
        /// nested at any other depth keep their state.
        /// </summary>
        private void NotChangeListPDO()
        {
            if(AutomaticMapping_checkBox.Checked == true)
            {
                foreach(Control one in ProcessDataMapping_panel.Controls)
                {
                    if(one is TableLayoutPanel)
                    {
                        TableLayoutPanel tbpanel = (TableLayoutPanel)one;
                        foreach(Control two in tbpanel.Controls)
                        {
                            if(two is Panel)
                            {
                                Panel panel = (Panel)two;
                                foreach (Control thr in panel.Controls)
                                {
                                    if(thr is comBoBoxEx)
                                    {
                                        comBoBoxEx comboBox = (comBoBoxEx)thr;
                                        comboBox.Enabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Control one in ProcessDataMapping_panel.Controls)
                {
                    if (one is TableLayoutPanel)
                    {
                        TableLayoutPanel tbpanel = (TableLayoutPanel)one;
                        foreach (Control two in tbpanel.Controls)
                        {
                            if (two is Panel)
                            {
                                Panel panel = (Panel)two;
                                foreach (Control thr in panel.Controls)
                                {
                                    if (thr is comBoBoxEx)
                                    {
                                        comBoBoxEx comboBox = (comBoBoxEx)thr;
                                        comboBox.Enabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /** 
         * 反轉
         */
        private void Reverse_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + Reverse_Path, 0, Convert.ToString(Reverse_checkBox.Checked));
        }

        //軸型態設定
        private void AxisTypeLinear_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The stored value is the linear radio's state, so False under NUseGearbox_Path means
            // the rotation type.
            BN_DataSet(m_datapath + NUseGearbox_Path, 0, Convert.ToString(AxisTypeLinear_radioButton.Checked));

            // Only one of the two axis-type panels is editable at a time, and label8 or label9 is
            // shown to match.
            if (AxisTypeLinear_radioButton.Checked == true)
            {
                AxisTypeLine_panel.Enabled = true;
                AxisTypeRotation_panel.Enabled = false;
                label8.Visible = true;
                label9.Visible = false;
            }
            else if(AxisTypeLinear_radioButton.Checked == false)
            {
                AxisTypeLine_panel.Enabled = false;
                AxisTypeRotation_panel.Enabled = true;
                label8.Visible = false;
                label9.Visible = true;
            }
        }

        #region 模式設定
        /**
         * 模式設定
         * 相對 廻轉模式
         */
        private void RotationMode_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the radio being unchecked as well, so only the newly
            // checked one writes.
            if (RotationMode_radioButton.Checked == true)
            {
                SoftwareLimit_label.Text = TranslateCH("Cycle Setting ▶");

                // Clearing first leaves Add_panel holding only one of the two sub-panels.
                Add_panel.Controls.Clear();
                Add_panel.Controls.Add(CycleSettingShow);//建立前panel

                // Rotation mode also writes both software-limit enables as "False" and then mode
                // "1". Linear mode writes only "0" and leaves the enables as stored.
                BN_DataSet(m_datapath + NegativeEnable, 0, "False");
                BN_DataSet(m_datapath + PositiveEnable, 0, "False");
                BN_DataSet(m_datapath + ModeSetting_Path, 0, "1");
            }
        }

        /** 
         * 模式設定
         * 絕對 直線模式
         */
        private void LinearMode_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if(LinearMode_radioButton.Checked == true)
            {
                SoftwareLimit_label.Text = TranslateCH("Software Limit ▶");

                Add_panel.Controls.Clear();
                Add_panel.Controls.Add(SoftwareLimitsShow);//建立前panel

                BN_DataSet(m_datapath + ModeSetting_Path, 0, "0");
            }
        }

        //加入該事件為在切換tabPage釋放增設panel 使當前panel不會有任何object
        //重新帶入增設panel的object
        private void MotionHome_tabControl_Click(object sender, EventArgs e)
        {
            // Re-adds the sub-panel matching the current mode radio, using the same label and
            // panel pairs as the two mode handlers.
            if (RotationMode_radioButton.Checked ==true)
            {
                SoftwareLimit_label.Text = TranslateCH("Cycle Setting ▶");

                Add_panel.Controls.Clear();
                Add_panel.Controls.Add(CycleSettingShow);
            }
            else
            {
                SoftwareLimit_label.Text = TranslateCH("Software Limit ▶");

                Add_panel.Controls.Clear();
                Add_panel.Controls.Add(SoftwareLimitsShow);
            }
        }
        #endregion

        #region Encoder設定
        /** 
         * Encoder 增量模式 與 絕對模式切換
         */
        private void AbsoluteMode_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the absolute radio's state, so "False" stands for incremental mode.
            BN_DataSet(m_datapath + EncoderModeSelection_Path, 0, Convert.ToString(AbsoluteMode_radioButton.Checked));
        }

        //碰撞後錯誤停止狀態啟用
        private void CollisionLimitsErrorStopState_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + CollisionLimitsErrorStopState_Path, 0, Convert.ToString(CollisionLimitsErrorStopState_checkBox.Checked));
        }

        #endregion

        #region 軸向參數設定

        private void HardwarePositiveLimit_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
      
        private void HardwareNegativeLimit_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        //原點訊號
        private void OriginSignal_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes SelectedIndex itself rather than text, unlike the checkbox handlers.
            BN_DataSet(m_datapath + OriginSignal_Path, 0, OriginSignal_comBoBoxEx.SelectedIndex);

            //如果選擇None 回home的連帶條件
            if(OriginSignal_comBoBoxEx.SelectedIndex == 0)
            {
                // Setting detection to 0 re-enters its handler, which writes 0 and calls
                // Home_Selected_Del. The return avoids a second call. If detection is already 0,
                // no event fires and execution falls through.
                if (OriginInputDetection_comBoBoxEx.SelectedIndex != 0)
                {
                    OriginInputDetection_comBoBoxEx.SelectedIndex = 0;
                    return;
                }
            }

            //回home帶入USER
            Home_Selected_Del();
        }
        //Z光柵
        private void Zsignal_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + Zsignal_Path, 0, Zsignal_comBoBoxEx.SelectedIndex);

            Home_Selected_Del();
        }
        //硬體正下限
        private void PositiveLimit_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + PositiveLimit_Path, 0, PositiveLimit_comBoBoxEx.SelectedIndex);

            // Index 1 on the positive limit forces the negative limit to 2 and the return
            // direction to 1, then locks both in gray. The disabling follows the assignments
            // because a re-entered negative-limit handler runs its else branch, which re-enables
            // the return direction.
            if (PositiveLimit_comBoBoxEx.SelectedIndex == 1)
            {
                NegativeLimit_comBoBoxEx.SelectedIndex = 2;
                OriginReturnDirection_comBoBoxEx.SelectedIndex = 1;

                NegativeLimit_comBoBoxEx.Enabled = false;
                NegativeLimit_comBoBoxEx.BackColor = Color.LightGray;

                OriginReturnDirection_comBoBoxEx.Enabled = false;
                OriginReturnDirection_comBoBoxEx.BackColor = Color.LightGray;
            }
            else
            {
                // Any other index unlocks both combo boxes and restores their PowderBlue color.
                NegativeLimit_comBoBoxEx.Enabled = true;
                NegativeLimit_comBoBoxEx.BackColor = Color.PowderBlue;

                OriginReturnDirection_comBoBoxEx.Enabled = true;
                OriginReturnDirection_comBoBoxEx.BackColor = Color.PowderBlue;
            }

            //回home帶入 USER  禁止雙USER 切換
            if (NegativeLimit_comBoBoxEx.SelectedIndex == 1)
            {
                return;
            }

            Home_Selected_Del();
        }

        //硬體反下限
        private void NegativeLimit_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + NegativeLimit_Path, 0, NegativeLimit_comBoBoxEx.SelectedIndex);

            // Mirror of the positive-limit rule: index 1 here forces the positive limit to 2 and
            // the return direction to 2, then locks both.
            if (NegativeLimit_comBoBoxEx.SelectedIndex == 1)
            {
                PositiveLimit_comBoBoxEx.SelectedIndex = 2;
                OriginReturnDirection_comBoBoxEx.SelectedIndex = 2;

                PositiveLimit_comBoBoxEx.BackColor = Color.LightGray;
                PositiveLimit_comBoBoxEx.Enabled = false;

                OriginReturnDirection_comBoBoxEx.BackColor = Color.LightGray;
                OriginReturnDirection_comBoBoxEx.Enabled = false;
            }
            else
            {
                PositiveLimit_comBoBoxEx.BackColor = Color.PowderBlue;
                PositiveLimit_comBoBoxEx.Enabled = true;

                OriginReturnDirection_comBoBoxEx.BackColor = Color.PowderBlue;
                OriginReturnDirection_comBoBoxEx.Enabled = true;
            }
            //回home帶入USER
            if (PositiveLimit_comBoBoxEx.SelectedIndex == 1)
            {
                return;
            }
            Home_Selected_Del();
        }
        //返回方向
        private void OriginReturnDirection_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + OriginReturnDirection_Path, 0, OriginReturnDirection_comBoBoxEx.SelectedIndex);

            //回home帶入USER 禁止雙USER 切換
            if (PositiveLimit_comBoBoxEx.SelectedIndex == 1 || NegativeLimit_comBoBoxEx.SelectedIndex == 1)
            {
                return;
            }

            Home_Selected_Del();
        }
        //原點輸入偵測
        private void OriginInputDetection_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {

            BN_DataSet(m_datapath + OriginInputDetection_Path, 0, OriginInputDetection_comBoBoxEx.SelectedIndex);

            // Any non-zero detection requires origin signal index 1. Setting it re-enters the
            // signal handler, whose index is not 0, so that handler calls Home_Selected_Del and
            // this one returns. The reverse rule in the signal handler only sets detection to 0,
            // so the two cannot loop.
            if (OriginInputDetection_comBoBoxEx.SelectedIndex != 0)
            {
                if(OriginSignal_comBoBoxEx.SelectedIndex != 1)
                {
                    OriginSignal_comBoBoxEx.SelectedIndex = 1;
                    return;
                }
            }
            Home_Selected_Del();
        }

        #endregion
        #endregion
    }
}

/*
 * Fills the input-side mapping dropdowns of the motion-control panel with the transmit PDO entries
 * of one enabled EtherCAT slave, picked by name. It gets the master through the framework
 * interface and asks it for the enabled slaves. The selected axis type decides which dropdowns are
 * refilled: index 0 refreshes eight servo input lists, index 1 refreshes the single encoder count
 * list. Each list starts with the unassigned item, and for axis type 0 each list then preselects
 * its standard entry or falls back to the unassigned item. Elapsed time is printed through
 * PrintMsg.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl,IMotion_Control_Winform
    {
        #region ECAT配置类UI
        /// <summary>
        /// Finds slaveName among the enabled slaves and appends one item per entry of each transmit
        /// PDO to the dropdowns of the current axis type. For axis type 0, every list whose
        /// standard entry is never found ends on index 0, the unassigned item. An AxisType
        /// selection other than 0 or 1 clears nothing and leaves slave null, so the method adds
        /// nothing.
        /// </summary>
        private void ShowPDOListIN(string slaveName)
        {
            // The master comes back from a framework call by name, so it is not held as a field
            // and is fetched fresh on each refresh.
            ECATCfg.ECATMaster master = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");

            // Only enabled slaves are searched, so a slave that is configured but disabled counts
            // as not found.
            ECATCfg.ECATSlave[] allSlavesList = master.GetAllEnabledSlaves();//获取主站全部通信通道

            // Stays null unless the name search below succeeds, and the whole fill step is guarded
            // on it.
            ECATCfg.ECATSlave slave = null;

            // The same axis type index is read again inside the entry loop, so both switches must
            // keep the same case numbers.
            switch (AxisType_comBoBoxEx.SelectedIndex)
            {
                // Servo axis: each of the eight input lists is cleared and gets the unassigned
                // item first, so index 0 always means unassigned.
                case 0:
                    ErrorCode_comBoBoxEx.Items.Clear();
                    StatusWord_comBoBoxEx.Items.Clear();
                    ModesOfOperationDisplay_comBoBoxEx.Items.Clear();
                    PositionActualValue_comBoBoxEx.Items.Clear();
                    VelocityActualValue_comBoBoxEx.Items.Clear();
                    TorqueActualValue_comBoBoxEx.Items.Clear();
                    CurrentActualValue_comBoBoxEx.Items.Clear();
                    Dig_Inputs_comBoBoxEx.Items.Clear();

                    ErrorCode_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    StatusWord_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    ModesOfOperationDisplay_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    PositionActualValue_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    VelocityActualValue_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    TorqueActualValue_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    CurrentActualValue_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    Dig_Inputs_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    // Linear search by exact name, and the first match wins if two slaves share a
                    // name.
                    for (int i = 0; i < allSlavesList.Length; i++)
                    {
                        if (allSlavesList[i].Name == slaveName)//找到相应的名字获取PDO
                        {
                            slave = allSlavesList[i];
                            break;
                        }
                        // This test comes after the name check, so a match on the last slave
                        // breaks out before it. Only a full miss resets all eight lists to
                        // unassigned and leaves the method. With no enabled slaves the loop body
                        // never runs, slave stays null, and nothing is selected here.
                        if (i == allSlavesList.Length - 1)//没找到相应的从站
                        {
                            ErrorCode_comBoBoxEx.SelectedIndex = 0;
                            StatusWord_comBoBoxEx.SelectedIndex = 0;
                            ModesOfOperationDisplay_comBoBoxEx.SelectedIndex = 0;
                            PositionActualValue_comBoBoxEx.SelectedIndex = 0;
                            VelocityActualValue_comBoBoxEx.SelectedIndex = 0;
                            TorqueActualValue_comBoBoxEx.SelectedIndex = 0;
                            CurrentActualValue_comBoBoxEx.SelectedIndex = 0;
                            Dig_Inputs_comBoBoxEx.SelectedIndex = 0;
                            return;
                        }
                    }
                    break;
                // Encoder axis: only the encoder count list is rebuilt, again with the unassigned
                // item at index 0.
                case 1:
                    EncoderCurrentCountValue_comBoBoxEx2.Items.Clear();
                    EncoderCurrentCountValue_comBoBoxEx2.Items.Add(UNASSIGNED_CH_EN);
                    // The same search as for the servo case. A miss selects the unassigned item
                    // and returns.
                    for (int i = 0; i < allSlavesList.Length; i++)
                    {
                        if (allSlavesList[i].Name == slaveName)//找到相应的名字获取PDO
                        {
                            slave = allSlavesList[i];
                            break;
                        }
                        // When the last slave is reached without a match, the encoder list keeps
                        // only the unassigned item, which becomes the selection.
                        if (i == allSlavesList.Length - 1)//没找到相应的从站
                        {
                            EncoderCurrentCountValue_comBoBoxEx2.SelectedIndex = 0;
                            return;
                        }
                    }
                    break;


            }
            //-----------------计时开始-------------------
            DateTime beforDT = System.DateTime.Now;//开始计时
            // Both timestamps are taken one after the other, so the span starts near zero. The
            // real reading is taken after each transmit PDO below and measured from beforDT.
            DateTime afterDT = System.DateTime.Now;
            System.TimeSpan ts = afterDT.Subtract(beforDT);
            //-----------------------------------------------

            if (slave != null)
            {
                
                // Walks the slave's PDOs in list order, so list items follow PDO order and then
                // entry order within each PDO.
                for (int i = 0; i < slave.PDOCount; i++)
                {

                    // PDOs whose Sm is null are skipped entirely and add no items.
                    if (slave.PDOList[i].Sm != null)
                    {
                        // Only PDOs whose Direction reads "Tx" are listed. These carry data from
                        // the slave to the master, which is what the input lists map.
                        if (Convert.ToString(slave.PDOList[i].Direction) == "Tx")
                        {
                            // Every entry of a transmit PDO is offered in every list of the
                            // current axis type, so all eight servo lists hold the same items.
                            for (int j = 0; j < slave.PDOList[i].PDOEntriesCount; j++)
                            {
                                //如果已有UI后增加文本中转UI
                                switch (AxisType_comBoBoxEx.SelectedIndex)
                                {
                                    case 0:
                                        {
                                            
                                            // Item text is "#", the index in hex, "_", the
                                            // subindex, ":", and the name. Index 24684 with
                                            // subindex 0 gives "#606c_0:" plus the name, because
                                            // Convert.ToString with base 16 writes lowercase
                                            // digits.
                                            ErrorCode_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                            StatusWord_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                            ModesOfOperationDisplay_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                            PositionActualValue_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                            VelocityActualValue_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                            TorqueActualValue_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                            CurrentActualValue_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                            Dig_Inputs_comBoBoxEx.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);

                                            // 24639 is 0x603F, the entry the comment calls the
                                            // motor fault code. Only subindex 0 matches. The item
                                            // for entry j is the one just added, the last item
                                            // in the list.
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24639 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//马达故障码
                                            {
                                                // Before this test the list holds the unassigned
                                                // item plus at least j+1 entries, so Count is at
                                                // least j+2. The else branch then selects Count-1,
                                                // which is the entry just added.
                                                if (j + 1 > ErrorCode_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    ErrorCode_comBoBoxEx.SelectedIndex = ErrorCode_comBoBoxEx.Items.Count - 1;
                                            }
                                            else
                                            {
                                                // The fallback runs only after the last entry of the
                                                // current PDO and only if nothing is selected yet,
                                                // and then it picks the unassigned item. The match
                                                // branch does not check the current selection. So if
                                                // the first transmit PDO lacks the fault code entry
                                                // and a later one has it, the list first falls back
                                                // to 0 and then moves to the matching item.
                                                if (ErrorCode_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    ErrorCode_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }

                                            // 24641 is 0x6041, the status word. It follows the
                                            // same selection and fallback rules as the fault code.
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24641 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//马达状态位
                                            {
                                                if (j + 1 > StatusWord_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    StatusWord_comBoBoxEx.SelectedIndex = StatusWord_comBoBoxEx.Items.Count - 1;

                                            }
                                            else
                                            {
                                                if (StatusWord_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    StatusWord_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }
                                            // 24673 is 0x6061, listed as "#6061_0". It uses the
                                            // same select-on-match and fallback-to-0 rules as the
                                            // two entries above.
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24673 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//驱动器模式
                                            {
                                                if (j + 1 > ModesOfOperationDisplay_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    ModesOfOperationDisplay_comBoBoxEx.SelectedIndex = ModesOfOperationDisplay_comBoBoxEx.Items.Count - 1;

                                            }
                                            else
                                            {
                                                if (ModesOfOperationDisplay_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    ModesOfOperationDisplay_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }
                                            // 24676 is 0x6064, listed as "#6064_0". Only subindex
                                            // 0 selects it.
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24676 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//实际位置
                                            {
                                                if (j + 1 > PositionActualValue_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    PositionActualValue_comBoBoxEx.SelectedIndex = PositionActualValue_comBoBoxEx.Items.Count - 1;

                                            }
                                            else
                                            {
                                                if (PositionActualValue_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    PositionActualValue_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }
                                            // 24684 is 0x606C, listed as "#606c_0".
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24684 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//实际速度
                                            {
                                                if (j + 1 > VelocityActualValue_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    VelocityActualValue_comBoBoxEx.SelectedIndex = VelocityActualValue_comBoBoxEx.Items.Count - 1;

                                            }
                                            else
                                            {
                                                if (VelocityActualValue_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    VelocityActualValue_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }
                                            // 24695 is 0x6077, listed as "#6077_0".
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24695 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//扭矩实际值
                                            {
                                                if (j + 1 > TorqueActualValue_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    TorqueActualValue_comBoBoxEx.SelectedIndex = TorqueActualValue_comBoBoxEx.Items.Count - 1;

                                            }
                                            else
                                            {
                                                if (TorqueActualValue_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    TorqueActualValue_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }
                                            // 24696 is 0x6078, listed as "#6078_0".
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24696 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//电流实际值
                                            {
                                                if (j + 1 > CurrentActualValue_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    CurrentActualValue_comBoBoxEx.SelectedIndex = CurrentActualValue_comBoBoxEx.Items.Count - 1;

                                            }
                                            else
                                            {
                                                if (CurrentActualValue_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    CurrentActualValue_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }
                                            // 24829 is 0x60FD, listed as "#60fd_0". After this
                                            // block each of the eight lists holds either its
                                            // matching item or, once a PDO has ended without a
                                            // selection, the unassigned item.
                                            if (slave.PDOList[i].PDOEntriesList[j].Index == 24829 && slave.PDOList[i].PDOEntriesList[j].SubIndex == 0)//数字输入
                                            {
                                                if (j + 1 > Dig_Inputs_comBoBoxEx.Items.Count)
                                                {
                                                }
                                                else
                                                    Dig_Inputs_comBoBoxEx.SelectedIndex = Dig_Inputs_comBoBoxEx.Items.Count - 1;

                                            }
                                            else
                                            {
                                                if (Dig_Inputs_comBoBoxEx.SelectedIndex == -1 && j == (slave.PDOList[i].PDOEntriesCount - 1))
                                                {
                                                    Dig_Inputs_comBoBoxEx.SelectedIndex = 0;

                                                }
                                            }
                                        }
                                        break;
                                    // The encoder list does not search for a fixed index. Its
                                    // selection depends on the value stored under the encoder data
                                    // path.
                                    case 1:
                                        {
                                            // The item text uses the same format as the servo
                                            // lists, so the texts match across axis types.
                                            EncoderCurrentCountValue_comBoBoxEx2.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);

                                            // The stored value is checked once per transmit PDO,
                                            // after the entry loop reaches its last entry.
                                            if (j == (slave.PDOList[i].PDOEntriesCount - 1))
                                            {
                                                // If the stored mapping reads as the unassigned
                                                // text, the list selects index 0. For any other
                                                // stored value no selection is made here.
                                                if (m_BNFrameworkIntf.DataGet(m_datapath + EncoderCurrentCountValue_Path, 0) == UNASSIGNED_CH_EN)
                                                {
                                                    EncoderCurrentCountValue_comBoBoxEx2.SelectedIndex = 0;
                                                }
                                            }
                                        }
                                        break;

                                }

                            }
                            //协议转换延时
                            afterDT = System.DateTime.Now;
                            // Time is measured from beforDT, so each reading covers all work done
                            // since the PDO loop began. A slave with three transmit PDOs prints
                            // three growing totals.
                            ts = afterDT.Subtract(beforDT);
                            // Prints the total in milliseconds through PrintMsg once for each
                            // transmit PDO that has a sync manager.
                            PrintMsg(string.Format("LoadAxis in list 花费{0}ms.\n", ts.TotalMilliseconds));
                        }
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Fills the input-mapping drop-downs with the Tx PDO entries of one enabled EtherCAT slave and
 * picks a default selection for each. The master comes from m_BNFrameworkIntf and the slave is
 * looked up by name. AxisType_comBoBoxEx.SelectedIndex decides which boxes are filled: 0 fills
 * eight boxes, 1 fills EncoderCurrentCountValue_comBoBoxEx2, and any other value changes nothing.
 * Each box keeps UNASSIGNED_CH_EN at position 0, and each Tx PDO's entries are appended after it
 * as "#index_subindex:name" strings. Defaults come from the entry text, or for the encoder box
 * from the value stored under m_datapath.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using ECATCfg;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// 从EtherCAT主站配置中获取从站PDO并显示到UI
        /// </summary>
        private void ShowPDOListIN2(string slaveName)
        {
            // The cast expects the framework call to return an ECATMaster. Only enabled slaves are
            // searched, so a disabled slave with the requested name is handled the same as a
            // missing one.
            ECATMaster master = (ECATMaster)m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            ECATSlave[] slaves;
            ECATSlave slave = null;
            slaves = master.GetAllEnabledSlaves();

            // Each case first resets its boxes to the single unassigned item, so repeated calls do
            // not pile up entries. A SelectedIndex other than 0 or 1 matches no case, leaves slave
            // null and skips the PDO pass.
            switch(AxisType_comBoBoxEx.SelectedIndex)
            {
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

                    // This is a linear search for an exact Name match. If no enabled slaves exist,
                    // the loop body never runs and slave stays null. The PDO pass below is then
                    // skipped, so the boxes list only the unassigned item and no selection is set
                    // here.
                    for (int i = 0; i < slaves.Length; i++)
                    {
                        if (slaves[i].Name == slaveName)
                        {
                            slave = slaves[i];
                            break;
                        }

                        // This test runs after the name test, so a match on the last slave breaks
                        // out before reaching it. Only a miss on every slave selects the
                        // unassigned item in all eight boxes and returns.
                        if (i == slaves.Length - 1)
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

                // Uses the same reset and name search as case 0, for the single encoder count box.
                case 1:
                    EncoderCurrentCountValue_comBoBoxEx2.Items.Clear();
                    EncoderCurrentCountValue_comBoBoxEx2.Items.Add(UNASSIGNED_CH_EN);
                    for (int i = 0; i < slaves.Length; i++)
                    {
                        if (slaves[i].Name == slaveName)
                        {
                            slave = slaves[i];
                            break;
                        }

                        if (i == slaves.Length - 1)
                        {
                            EncoderCurrentCountValue_comBoBoxEx2.SelectedIndex = 0;
                            return;
                        }
                    }
                    break;
            }
            

            // slave is non-null only when the search above found the requested name.
            if (slave != null)
            {
                for (int i = 0; i < slave.PDOCount; i++)
                {
                    // PDOs whose Sm is null are skipped and never reach any box.
                    if (slave.PDOList[i].Sm != null)
                    {
                        // Direction is compared by its string form. In EtherCAT, Tx PDOs carry
                        // data from slave to master, and those are the values these boxes list.
                        if (Convert.ToString(slave.PDOList[i].Direction) == "Tx")
                        {
                            // A new list is made per PDO, so in case 0 the array holds only this
                            // PDO's entries. A PDO with zero entries adds nothing to any box.
                            List<string> list = new List<string>();
                            for (int j = 0; j < slave.PDOList[i].PDOEntriesCount; j++)
                            {
                                switch (AxisType_comBoBoxEx.SelectedIndex)
                                {
                                    case 0:
                                        // The text is "#", the index in lowercase hexadecimal
                                        // without leading zeros, "_", the decimal subindex, ":"
                                        // and the name. For example, Index 0x603F, SubIndex 0 and
                                        // Name Entry give "#603f_0:Entry". This lowercase form is
                                        // why the patterns below are written in lowercase.
                                        list.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                        // The boxes are updated once per PDO, after its last entry
                                        // has been formatted.
                                        if (j == slave.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            string[] array = list.ToArray();
                                            // The same array goes to all eight boxes, so their
                                            // item lists stay identical and the offset computed
                                            // from ErrorCode_comBoBoxEx holds for each of them.
                                            ErrorCode_comBoBoxEx.Items.AddRange(array);
                                            StatusWord_comBoBoxEx.Items.AddRange(array);
                                            ModesOfOperationDisplay_comBoBoxEx.Items.AddRange(array);
                                            PositionActualValue_comBoBoxEx.Items.AddRange(array);
                                            VelocityActualValue_comBoBoxEx.Items.AddRange(array);
                                            TorqueActualValue_comBoBoxEx.Items.AddRange(array);
                                            CurrentActualValue_comBoBoxEx.Items.AddRange(array);
                                            Dig_Inputs_comBoBoxEx.Items.AddRange(array);

                                            // Item k of this block sits at first + k in the
                                            // drop-down, after the leading unassigned entry and
                                            // the earlier Tx PDOs' blocks.
                                            int first = ErrorCode_comBoBoxEx.Items.Count - array.Length;
                                            // For example, take a first Tx PDO with 3 entries and
                                            // a second with 2. While the second is handled the
                                            // boxes hold 1 + 3 + 2 = 6 items, so first = 6 - 2 = 4
                                            // and its entry k = 1 sits at index 5.
                                            for (int k = 0; k < array.Length; k++)
                                            {
                                                // Every box follows the same rule. A matching entry
                                                // becomes the selection, and if several entries
                                                // match, the last one processed wins. A match in a
                                                // later Tx PDO replaces an earlier selection,
                                                // including an earlier fallback to 0. A PDO with no
                                                // match leaves the selection as it was.
                                                if (array[k].Contains("#603f_0"))
                                                {
                                                    ErrorCode_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    // k reaches array.Length - 1 only on this PDO's
                                                    // final entry, so the fallback is checked once per
                                                    // PDO for each box. It applies only while the box is
                                                    // still at -1 after the Clear above.
                                                    if ((array.Length - 1) == k && ErrorCode_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        ErrorCode_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                                if (array[k].Contains("#6041_0"))
                                                {
                                                    StatusWord_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    if ((array.Length - 1) == k && StatusWord_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        StatusWord_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                                if (array[k].Contains("#6061_0"))
                                                {
                                                    ModesOfOperationDisplay_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    if ((array.Length - 1) == k && ModesOfOperationDisplay_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        ModesOfOperationDisplay_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                                if (array[k].Contains("#6064_0"))
                                                {
                                                    PositionActualValue_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    if ((array.Length - 1) == k && PositionActualValue_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        PositionActualValue_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                                if (array[k].Contains("#606c_0"))
                                                {
                                                    VelocityActualValue_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    if ((array.Length - 1) == k && VelocityActualValue_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        VelocityActualValue_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                                if (array[k].Contains("#6077_0"))
                                                {
                                                    TorqueActualValue_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    if ((array.Length - 1) == k && TorqueActualValue_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        TorqueActualValue_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                                if (array[k].Contains("#6078_0"))
                                                {
                                                    CurrentActualValue_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    if ((array.Length - 1) == k && CurrentActualValue_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        CurrentActualValue_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                                if (array[k].Contains("#60fd_0"))
                                                {
                                                    Dig_Inputs_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else
                                                {
                                                    if ((array.Length - 1) == k && Dig_Inputs_comBoBoxEx.SelectedIndex == -1)
                                                    {
                                                        Dig_Inputs_comBoBoxEx.SelectedIndex = 0;
                                                    }
                                                }

                                            }
                                        }
                                        break;
                                    case 1:
                                        // The encoder box takes each entry as soon as it is
                                        // formatted, using the same text form as case 0 but with
                                        // no pattern matching.
                                        EncoderCurrentCountValue_comBoBoxEx2.Items.Add("#" + Convert.ToString(slave.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slave.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slave.PDOList[i].PDOEntriesList[j].Name);
                                        if (j == slave.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            // After each Tx PDO, the value stored at m_datapath +
                                            // EncoderCurrentCountValue_Path is read. Only when it
                                            // equals UNASSIGNED_CH_EN is the unassigned item
                                            // selected; otherwise this method sets no selection on
                                            // the encoder box.
                                            if (m_BNFrameworkIntf.DataGet(m_datapath + EncoderCurrentCountValue_Path, 0)
                                                == UNASSIGNED_CH_EN)
                                            {
                                                EncoderCurrentCountValue_comBoBoxEx2.SelectedIndex = 0;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

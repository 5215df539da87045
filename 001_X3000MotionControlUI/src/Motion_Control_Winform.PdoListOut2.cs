/*
 * Builds the output-side process data entry lists for one EtherCAT slave and picks a starting
 * choice in each dropdown. ShowPDOListOUT2 gets the master from the framework, finds the enabled
 * slave by name, then walks that slave's PDOs that have a non-null Sm and Rx direction, turning
 * each entry into a "#index_subindex:name" label. The axis page preselects entries by matching
 * object codes inside those labels. The encoder page selects the placeholder only when the stored
 * mapping, read back through TranslateCH, is the placeholder. The page index drives two separate
 * switches, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Fills the output-entry dropdowns for the slave named slaveName, using the page chosen in
        /// AxisType_comBoBoxEx: index 0 fills the axis command boxes, index 1 the encoder boxes,
        /// and any other index fills nothing. Every box first gets UNASSIGNED_CH_EN at index 0, so
        /// the entries of the PDOs follow it in order.
        /// </summary>
        private void ShowPDOListOUT2(string slaveName)
        {
            // The master is fetched from the framework by function name, and only its enabled
            // slaves are searched below, so a disabled slave with the requested name counts as not
            // found.
            ECATCfg.ECATMaster ecatMaster = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            ECATCfg.ECATSlave[] eCATSlaves = ecatMaster.GetAllEnabledSlaves();
            ECATCfg.ECATSlave currentSlave = null;

            // Clearing and reseeding happen before the slave lookup, so even when the slave is
            // missing the boxes hold just the placeholder rather than entries left over from a
            // slave shown earlier.
            switch (this.AxisType_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    this.ControlWord_comBoBoxEx.Items.Clear();
                    this.ModesOfOperation_comBoBoxEx.Items.Clear();
                    this.TargetPosition_comBoBoxEx.Items.Clear();
                    this.ProfileVelocity_comBoBoxEx.Items.Clear();
                    this.ProfileAcceleration_comBoBoxEx.Items.Clear();
                    this.ProfileDeceleration_comBoBoxEx.Items.Clear();
                    this.TargetVelocity_comBoBoxEx.Items.Clear();

                    // The placeholder goes in first so it is always at index 0; both the fallback
                    // selections below and the first + k arithmetic depend on that.
                    this.ControlWord_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ModesOfOperation_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.TargetPosition_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ProfileVelocity_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ProfileAcceleration_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ProfileDeceleration_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.TargetVelocity_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);

                    // Names are compared with string ==, which is exact and case-sensitive, and
                    // the first matching slave wins. When the last slave has been checked without
                    // a match, every axis box is pointed at the placeholder and the method returns
                    // before any PDO is read. With no enabled slaves at all the loop body never
                    // runs, currentSlave stays null and no selection is made here.
                    for (int i = 0; i < eCATSlaves.Length; i++)
                    {
                        if (eCATSlaves[i].Name == slaveName)
                        {
                            currentSlave = eCATSlaves[i];
                            break;
                        } else
                        {
                            if (i == (eCATSlaves.Length - 1))
                            {
                                ControlWord_comBoBoxEx.SelectedIndex = 0;
                                ModesOfOperation_comBoBoxEx.SelectedIndex = 0;
                                TargetPosition_comBoBoxEx.SelectedIndex = 0;
                                ProfileVelocity_comBoBoxEx.SelectedIndex = 0;
                                ProfileAcceleration_comBoBoxEx.SelectedIndex = 0;
                                ProfileDeceleration_comBoBoxEx.SelectedIndex = 0;
                                TargetVelocity_comBoBoxEx.SelectedIndex = 0;
                                return;
                            }
                        }
                    }
                    break;
                case 1:
                    this.EncoderEnable_comBoBoxEx.Items.Clear();
                    this.EncoderDirection_comBoBoxEx.Items.Clear();
                    this.EncoderPresetValue_comBoBoxEx.Items.Clear();

                    // As on the axis page, the placeholder must stay at index 0 because
                    // SelectedIndex = 0 is what marks a box as unassigned.
                    this.EncoderEnable_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.EncoderDirection_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.EncoderPresetValue_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);

                    // Same lookup as the axis page: a miss after the last slave selects the
                    // placeholder in all three encoder boxes and returns early.
                    for (int i = 0; i < eCATSlaves.Length; i++)
                    {
                        if (eCATSlaves[i].Name == slaveName)
                        {
                            currentSlave = eCATSlaves[i];
                            break;
                        }
                        else
                        {
                            if (i == (eCATSlaves.Length - 1))
                            {
                                EncoderEnable_comBoBoxEx.SelectedIndex = 0;
                                EncoderDirection_comBoBoxEx.SelectedIndex = 0;
                                EncoderPresetValue_comBoBoxEx.SelectedIndex = 0;
                                return;
                            }
                        }
                    }
                    break;
            }

            if (currentSlave != null)
            {
                // PDOCount bounds the index into PDOList, so PDOList must hold at least that many
                // items; PDOs whose Sm is null are skipped entirely.
                for (int i = 0; i < currentSlave.PDOCount; i++)
                {
                    if (currentSlave.PDOList[i].Sm != null)
                    {
                        // The page is switched on a second time here, so a page added to the first
                        // switch also needs a case in this one, or its boxes keep only the
                        // placeholder.
                        switch (this.AxisType_comBoBoxEx.SelectedIndex)
                        {
                            case 0:
                                // Direction is turned into text and compared with "Rx". In
                                // EtherCAT an RxPDO carries data the master sends to the slave,
                                // which is why only those entries are offered as outputs.
                                if (Convert.ToString(currentSlave.PDOList[i].Direction) == "Rx")
                                {
                                    List<string> entryList = new List<string>();

                                    for (int j = 0; j < currentSlave.PDOList[i].PDOEntriesCount; j++)
                                    {
                                        // Labels take the form #index_subindex:name, with the
                                        // index in lower-case hex without leading zeros and the
                                        // subindex in decimal. For example, index 0x6040, subindex
                                        // 0 and name Controlword give "#6040_0:Controlword".
                                        entryList.Add("#" + Convert.ToString(currentSlave.PDOList[i].PDOEntriesList[j].Index, 16)
                                            + "_" + currentSlave.PDOList[i].PDOEntriesList[j].SubIndex
                                            + ":" + currentSlave.PDOList[i].PDOEntriesList[j].Name);

                                        // The boxes are filled once, after the last entry of the
                                        // PDO, so all seven get the same array and first comes
                                        // from a single count. A PDO with no entries adds nothing.
                                        // Worked example: the placeholder plus a first PDO of
                                        // three entries fill indexes 0 to 3. A second PDO of two
                                        // entries brings Count to 6, so first is 4 and its entry k
                                        // = 1 sits at 5.
                                        if (j == (currentSlave.PDOList[i].PDOEntriesCount - 1))
                                        {
                                            string[] entryStringList = entryList.ToArray();
                                            ControlWord_comBoBoxEx.Items.AddRange(entryStringList);
                                            ModesOfOperation_comBoBoxEx.Items.AddRange(entryStringList);
                                            TargetPosition_comBoBoxEx.Items.AddRange(entryStringList);
                                            ProfileVelocity_comBoBoxEx.Items.AddRange(entryStringList);
                                            ProfileAcceleration_comBoBoxEx.Items.AddRange(entryStringList);
                                            ProfileDeceleration_comBoBoxEx.Items.AddRange(entryStringList);
                                            TargetVelocity_comBoBoxEx.Items.AddRange(entryStringList);
                                            int first = ControlWord_comBoBoxEx.Items.Count - entryStringList.Length;

                                            // Each box is matched by substring, so the codes must
                                            // be written in lower case to agree with the hex above
                                            // (#607a_0, not #607A_0). A match in a later PDO
                                            // overrides one from an earlier PDO, so if the same
                                            // entry appears twice the last one wins.
                                            for (int k = 0; k < entryStringList.Length; k++)
                                            {
                                                if (entryStringList[k].Contains("#6040_0"))
                                                {
                                                    // Entry k of this PDO sits at first + k, after
                                                    // UNASSIGNED_CH_EN and the earlier PDOs' entries.
                                                    ControlWord_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else if (entryStringList.Length - 1 == k && ControlWord_comBoBoxEx.SelectedIndex == -1)
                                                {
                                                    // Reached only on the last entry of a PDO, when that
                                                    // entry does not match and the box still has no
                                                    // selection (-1). A match kept from an earlier PDO
                                                    // therefore survives, while a later PDO that does
                                                    // match still replaces this placeholder choice.
                                                    ControlWord_comBoBoxEx.SelectedIndex = 0;
                                                }

                                                if (entryStringList[k].Contains("#6060_0"))
                                                {
                                                    ModesOfOperation_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else if (entryStringList.Length - 1 == k && ModesOfOperation_comBoBoxEx.SelectedIndex == -1)
                                                {
                                                    ModesOfOperation_comBoBoxEx.SelectedIndex = 0;
                                                }

                                                // The same match-or-fallback rule repeats for each
                                                // remaining box, each with its own object code.
                                                if (entryStringList[k].Contains("#607a_0"))
                                                {
                                                    TargetPosition_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else if (entryStringList.Length - 1 == k && TargetPosition_comBoBoxEx.SelectedIndex == -1)
                                                {
                                                    TargetPosition_comBoBoxEx.SelectedIndex = 0;
                                                }

                                                if (entryStringList[k].Contains("#6081_0"))
                                                {
                                                    ProfileVelocity_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else if (entryStringList.Length - 1 == k && ProfileVelocity_comBoBoxEx.SelectedIndex == -1)
                                                {
                                                    ProfileVelocity_comBoBoxEx.SelectedIndex = 0;
                                                }

                                                if (entryStringList[k].Contains("#6083_0"))
                                                {
                                                    ProfileAcceleration_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else if (entryStringList.Length - 1 == k && ProfileAcceleration_comBoBoxEx.SelectedIndex == -1)
                                                {
                                                    ProfileAcceleration_comBoBoxEx.SelectedIndex = 0;
                                                }

                                                if (entryStringList[k].Contains("#6084_0"))
                                                {
                                                    ProfileDeceleration_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else if (entryStringList.Length - 1 == k && ProfileDeceleration_comBoBoxEx.SelectedIndex == -1)
                                                {
                                                    ProfileDeceleration_comBoBoxEx.SelectedIndex = 0;
                                                }

                                                if (entryStringList[k].Contains("#60ff_0"))
                                                {
                                                    TargetVelocity_comBoBoxEx.SelectedIndex = first + k;
                                                }
                                                else if (entryStringList.Length - 1 == k && TargetVelocity_comBoBoxEx.SelectedIndex == -1)
                                                {
                                                    TargetVelocity_comBoBoxEx.SelectedIndex = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case 1:
                                // The encoder page uses the same Rx filter and label format. It
                                // adds each label to the three boxes as it is built, so there is
                                // no batch and no code matching.
                                if (Convert.ToString(currentSlave.PDOList[i].Direction) == "Rx")
                                {
                                    for (int j = 0; j < currentSlave.PDOList[i].PDOEntriesCount; j++)
                                    {
                                        EncoderEnable_comBoBoxEx.Items.Add("#" + Convert.ToString(currentSlave.PDOList[i].PDOEntriesList[j].Index, 16)
                                            + "_" + currentSlave.PDOList[i].PDOEntriesList[j].SubIndex
                                            + ":" + currentSlave.PDOList[i].PDOEntriesList[j].Name);
                                        EncoderDirection_comBoBoxEx.Items.Add("#" + Convert.ToString(currentSlave.PDOList[i].PDOEntriesList[j].Index, 16)
                                            + "_" + currentSlave.PDOList[i].PDOEntriesList[j].SubIndex
                                            + ":" + currentSlave.PDOList[i].PDOEntriesList[j].Name);
                                        EncoderPresetValue_comBoBoxEx.Items.Add("#" + Convert.ToString(currentSlave.PDOList[i].PDOEntriesList[j].Index, 16)
                                            + "_" + currentSlave.PDOList[i].PDOEntriesList[j].SubIndex
                                            + ":" + currentSlave.PDOList[i].PDOEntriesList[j].Name);

                                        // After the last entry of each Rx PDO, the stored mapping
                                        // for each box is read from the framework at m_datapath
                                        // plus that box's path and passed through TranslateCH.
                                        // Index 0 is selected only when the result is the
                                        // placeholder; otherwise this method leaves that box's
                                        // selection as it is.
                                        if (j == (currentSlave.PDOList[i].PDOEntriesCount - 1))
                                        {
                                            if (TranslateCH(m_BNFrameworkIntf.DataGet(m_datapath + EncoderEnable_Path, 0)) == UNASSIGNED_CH_EN)
                                            {
                                                EncoderEnable_comBoBoxEx.SelectedIndex = 0;
                                            }

                                            if (TranslateCH(m_BNFrameworkIntf.DataGet(m_datapath + EncoderDirection_Path, 0)) == UNASSIGNED_CH_EN)
                                            {
                                                EncoderDirection_comBoBoxEx.SelectedIndex = 0;
                                            }

                                            if (TranslateCH(m_BNFrameworkIntf.DataGet(m_datapath + EncoderPresetValue_Path, 0)) == UNASSIGNED_CH_EN)
                                            {
                                                EncoderPresetValue_comBoBoxEx.SelectedIndex = 0;
                                            }
                                        }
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

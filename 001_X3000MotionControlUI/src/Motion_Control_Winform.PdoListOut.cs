/*
 * Fills the output-assignment combo boxes of the motion control panel with the Rx PDO entries of
 * one named, enabled slave taken from the ECAT master. The axis type box decides which group is
 * rebuilt: seven drive boxes (control word through target velocity) for index 0, or three encoder
 * boxes for index 1. Each box is cleared, gets the UNASSIGNED_CH_EN placeholder at index 0, and
 * then gets one label per Rx entry. Drive boxes then select the entry whose object index matches
 * their role. Encoder boxes select the placeholder only when the stored data already holds it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using ECATCfg;

namespace X3000_MotionControlUI
{
	public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
	{
        /// <summary>
        /// Rebuilds the box group picked by AxisType_comBoBoxEx for the slave named slaveName. If
        /// no enabled slave has that name, the boxes are left holding only the placeholder, which
        /// is selected, and no PDO pass runs. The method returns nothing and changes only combo box
        /// items and selections.
        /// </summary>
        private void ShowPDOListOUT(string slaveName)
        {
            // The master is fetched through the framework by a string function name and used
            // without a null check, so the call must return an ECATMaster.
            ECATMaster masterInstance = this.m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            // Only enabled slaves are searched, so a disabled slave with a matching name counts as
            // not found.
            ECATSlave[] EnabledSlaveList = masterInstance.GetAllEnabledSlaves();

            // This stays null unless the name search below succeeds, and the listing at the end
            // runs only when it is non-null. An axis type index other than 0 or 1 clears nothing,
            // leaves this null and makes the whole call a no-op.
            ECATSlave slaveInstance = null;
            switch (this.AxisType_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    // The boxes are cleared first so repeated calls do not pile up items. Clearing
                    // also drops the current selection, which the SelectedIndex == -1 checks in
                    // the listing rely on.
                    this.ControlWord_comBoBoxEx.Items.Clear();
                    this.ModesOfOperation_comBoBoxEx.Items.Clear();
                    this.TargetPosition_comBoBoxEx.Items.Clear();
                    this.ProfileVelocity_comBoBoxEx.Items.Clear();
                    this.ProfileAcceleration_comBoBoxEx.Items.Clear();
                    this.ProfileDeceleration_comBoBoxEx.Items.Clear();
                    this.TargetVelocity_comBoBoxEx.Items.Clear();

                    // The placeholder always sits at index 0, so every SelectedIndex = 0 below
                    // means "unassigned" and PDO entries start at index 1.
                    this.ControlWord_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ModesOfOperation_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.TargetPosition_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ProfileVelocity_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ProfileAcceleration_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.ProfileDeceleration_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.TargetVelocity_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);

                    // The first slave whose Name is equal under ordinal string comparison is used,
                    // so a duplicate name later in the list is ignored. With an empty list the
                    // loop body never runs: slaveInstance stays null and the boxes keep only the
                    // placeholder, with no selection made here.
                    for (int i = 0; i < EnabledSlaveList.Length; i++)
                    {
                        if (EnabledSlaveList[i].Name == slaveName)
                        {
                            slaveInstance = EnabledSlaveList[i]; // Found slave
                            break;
                        }
                        else if (i == EnabledSlaveList.Length - 1)
                        {
                            // This is reached only at the last slave when no name has matched. For
                            // example, with three slaves and none matching, it runs at i == 2. The
                            // placeholder is shown and the method returns before any PDO is
                            // listed.
                            this.ControlWord_comBoBoxEx.SelectedIndex = 0;
                            this.ModesOfOperation_comBoBoxEx.SelectedIndex = 0;
                            this.TargetPosition_comBoBoxEx.SelectedIndex = 0;
                            this.ProfileVelocity_comBoBoxEx.SelectedIndex = 0;
                            this.ProfileAcceleration_comBoBoxEx.SelectedIndex = 0;
                            this.ProfileDeceleration_comBoBoxEx.SelectedIndex = 0;
                            this.TargetVelocity_comBoBoxEx.SelectedIndex = 0;
                            return;
                        }
                    }
                    // This ends the switch. The break inside the loop only left the search.
                    break;

                case 1:
                    // The encoder branch follows the same clear, placeholder and search pattern
                    // for its three boxes.
                    this.EncoderEnable_comBoBoxEx.Items.Clear();
                    this.EncoderDirection_comBoBoxEx.Items.Clear();
                    this.EncoderPresetValue_comBoBoxEx.Items.Clear();

                    this.EncoderEnable_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.EncoderDirection_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);
                    this.EncoderPresetValue_comBoBoxEx.Items.Add(UNASSIGNED_CH_EN);

                    for (int i = 0; i < EnabledSlaveList.Length; i++)
                    {
                        if (EnabledSlaveList[i].Name == slaveName)
                        {
                            slaveInstance = EnabledSlaveList[i]; // Found slave
                            break;
                        }
                        else if (i == EnabledSlaveList.Length - 1)
                        {
                            // No encoder slave matched, so all three encoder boxes show the
                            // placeholder and the listing is skipped.
                            this.EncoderEnable_comBoBoxEx.SelectedIndex = 0;
                            this.EncoderDirection_comBoBoxEx.SelectedIndex = 0;
                            this.EncoderPresetValue_comBoBoxEx.SelectedIndex = 0;
                            return;
                        }
                    }
                    break;
            }

            if (slaveInstance != null) // If slave exist
            {
                // PDOCount and PDOEntriesCount serve as loop bounds for PDOList and
                // PDOEntriesList, so they must not exceed the lengths of those lists.
                for (int i = 0; i < slaveInstance.PDOCount; i++)
                {
                    // PDOs whose Sm is null are skipped entirely, and none of their entries are
                    // offered.
                    if (slaveInstance.PDOList[i].Sm != null)
                    {
                        // Direction is compared through its string form, so only PDOs that print
                        // as exactly "Rx" are listed.
                        if (Convert.ToString(slaveInstance.PDOList[i].Direction) == "Rx")
                        {
                            for (int j = 0; j < slaveInstance.PDOList[i].PDOEntriesCount; j++)
                            {
                                // The axis type is read again for each entry. It is the same index
                                // the group was chosen by above, so items go to the boxes that
                                // were just cleared.
                                switch (this.AxisType_comBoBoxEx.SelectedIndex)
                                {
                                    case 0:
                                        // Labels have the form "#", the index in lowercase hex
                                        // without padding, "_", the decimal sub-index, ":" and the
                                        // name. For example, index 0x607A, sub-index 0 and name
                                        // "Target position" give "#607a_0:Target position". Every
                                        // Rx entry goes into all seven boxes, so they share one
                                        // list in PDO order.
                                        this.ControlWord_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.ModesOfOperation_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.TargetPosition_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.ProfileVelocity_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.ProfileAcceleration_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.ProfileDeceleration_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.TargetVelocity_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);

                                        //Control Word
                                        if (slaveInstance.PDOList[i].PDOEntriesList[j].Index == 0x6040 && slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex == 0)
                                        {
                                            // The entry just added is the last item, so Count - 1
                                            // is its position. Count includes the placeholder and
                                            // every entry added from earlier PDOs. For example, if
                                            // 0x6040 is entry 0 of the first Rx PDO, Count is 2
                                            // and index 1 is selected. This branch ignores the
                                            // current selection, so a later matching entry
                                            // replaces an earlier choice.
                                            if (j + 1 <= this.ControlWord_comBoBoxEx.Items.Count)
                                            {
                                                this.ControlWord_comBoBoxEx.SelectedIndex = this.ControlWord_comBoBoxEx.Items.Count - 1;
                                            }
                                        }
                                        else if (this.ControlWord_comBoBoxEx.SelectedIndex == -1 && j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            // This fallback runs at the last entry of each Rx PDO
                                            // while nothing is selected yet. If the first Rx PDO
                                            // has no control word entry, the placeholder is shown,
                                            // and a match in a later PDO still overrides it
                                            // through the branch above.
                                            this.ControlWord_comBoBoxEx.SelectedIndex = 0;
                                        }

                                        //Mode of Operation
                                        if (slaveInstance.PDOList[i].PDOEntriesList[j].Index == 0x6060 && slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex == 0)
                                        {
                                            if (j + 1 <= this.ModesOfOperation_comBoBoxEx.Items.Count)
                                            {
                                                // The same matching rule applies to 0x6060 sub-index
                                                // 0: select the new item on a match, otherwise fall
                                                // back to the placeholder at the end of a PDO.
                                                this.ModesOfOperation_comBoBoxEx.SelectedIndex = this.ModesOfOperation_comBoBoxEx.Items.Count - 1;
                                            }
                                        }
                                        else if (this.ModesOfOperation_comBoBoxEx.SelectedIndex == -1 && j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            this.ModesOfOperation_comBoBoxEx.SelectedIndex = 0;
                                        }

                                        //Target Position
                                        if (slaveInstance.PDOList[i].PDOEntriesList[j].Index == 0x607A && slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex == 0)
                                        {
                                            if (j + 1 <= this.TargetPosition_comBoBoxEx.Items.Count)
                                            {
                                                // The same rule applies to 0x607A sub-index 0.
                                                this.TargetPosition_comBoBoxEx.SelectedIndex = this.TargetPosition_comBoBoxEx.Items.Count - 1;
                                            }
                                        }
                                        else if (this.TargetPosition_comBoBoxEx.SelectedIndex == -1 && j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            this.TargetPosition_comBoBoxEx.SelectedIndex = 0;
                                        }

                                        //Profile Velocity
                                        if (slaveInstance.PDOList[i].PDOEntriesList[j].Index == 0x6081 && slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex == 0)
                                        {
                                            if (j + 1 <= this.ProfileVelocity_comBoBoxEx.Items.Count)
                                            {
                                                // The same rule applies to 0x6081 sub-index 0.
                                                this.ProfileVelocity_comBoBoxEx.SelectedIndex = this.ProfileVelocity_comBoBoxEx.Items.Count - 1;
                                            }
                                        }
                                        else if (this.ProfileVelocity_comBoBoxEx.SelectedIndex == -1 && j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            this.ProfileVelocity_comBoBoxEx.SelectedIndex = 0;
                                        }

                                        //Profile Acceleration
                                        if (slaveInstance.PDOList[i].PDOEntriesList[j].Index == 0x6083 && slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex == 0)
                                        {
                                            if (j + 1 <= this.ProfileAcceleration_comBoBoxEx.Items.Count)
                                            {
                                                // The same rule applies to 0x6083 sub-index 0.
                                                this.ProfileAcceleration_comBoBoxEx.SelectedIndex = this.ProfileAcceleration_comBoBoxEx.Items.Count - 1;
                                            }
                                        }
                                        else if (this.ProfileAcceleration_comBoBoxEx.SelectedIndex == -1 && j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            this.ProfileAcceleration_comBoBoxEx.SelectedIndex = 0;
                                        }

                                        //Profile Deceleration
                                        if (slaveInstance.PDOList[i].PDOEntriesList[j].Index == 0x6084 && slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex == 0)
                                        {
                                            if (j + 1 <= this.ProfileDeceleration_comBoBoxEx.Items.Count)
                                            {
                                                // The same rule applies to 0x6084 sub-index 0.
                                                this.ProfileDeceleration_comBoBoxEx.SelectedIndex = this.ProfileDeceleration_comBoBoxEx.Items.Count - 1;
                                            }
                                        }
                                        else if (this.ProfileDeceleration_comBoBoxEx.SelectedIndex == -1 && j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            this.ProfileDeceleration_comBoBoxEx.SelectedIndex = 0;
                                        }

                                        //Target Velocity
                                        if (slaveInstance.PDOList[i].PDOEntriesList[j].Index == 0x60FF && slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex == 0)
                                        {
                                            if (j+1 <= this.TargetVelocity_comBoBoxEx.Items.Count)
                                            {
                                                // The same rule applies to 0x60FF sub-index 0.
                                                this.TargetVelocity_comBoBoxEx.SelectedIndex = this.TargetVelocity_comBoBoxEx.Items.Count - 1;
                                            }
                                        }
                                        else if (this.TargetVelocity_comBoBoxEx.SelectedIndex == -1 && j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            this.TargetVelocity_comBoBoxEx.SelectedIndex = 0;
                                        }
                                        // This leaves the switch only, and the loop goes on to the
                                        // next entry.
                                        break;

                                    case 1:
                                        // The encoder boxes get the same labels, but no object
                                        // index is matched here, so they never pick an entry on
                                        // their own.
                                        this.EncoderEnable_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.EncoderDirection_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        this.EncoderPresetValue_comBoBoxEx.Items.Add("#" + Convert.ToString(slaveInstance.PDOList[i].PDOEntriesList[j].Index, 16) + "_" + slaveInstance.PDOList[i].PDOEntriesList[j].SubIndex + ":" + slaveInstance.PDOList[i].PDOEntriesList[j].Name);
                                        
                                        // The encoder selection is decided only once per Rx PDO,
                                        // after its last entry has been added.
                                        if (j == slaveInstance.PDOList[i].PDOEntriesCount - 1)
                                        {
                                            // The stored assignment is read at m_datapath plus the
                                            // role path. If it equals the placeholder text, the
                                            // placeholder is shown. Otherwise the selection is
                                            // left as it is, which after the Clear above is none.
                                            // Because this repeats at the end of every Rx PDO, the
                                            // outcome is the same each time.
                                            if (this.m_BNFrameworkIntf.DataGet(m_datapath + EncoderEnable_Path, 0) == UNASSIGNED_CH_EN)
                                                this.EncoderEnable_comBoBoxEx.SelectedIndex = 0;

                                            if (this.m_BNFrameworkIntf.DataGet(m_datapath + EncoderDirection_Path, 0) == UNASSIGNED_CH_EN)
                                                this.EncoderDirection_comBoBoxEx.SelectedIndex = 0;

                                            if (this.m_BNFrameworkIntf.DataGet(m_datapath + EncoderPresetValue_Path, 0) == UNASSIGNED_CH_EN)
                                                this.EncoderPresetValue_comBoBoxEx.SelectedIndex = 0;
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

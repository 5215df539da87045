/*
 * Fills the input and output device drop-downs of the motion control UI with EtherCAT slaves that
 * no axis uses yet. Each method first reads the device name stored under each axis's data path
 * into the shared EtherCAT_Slave_Name array. When the master exists and is enabled, it then walks
 * the enabled slaves. A slave whose name matches no axis entry and is not already in the combo box
 * has its template XML scanned for a ProfileNo text value. It is added only when that value is one
 * the method accepts. Both methods overwrite EtherCAT_Slave_Name, so its contents reflect
 * whichever method ran last.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Windows;
using ECATCfg;
using System.Xml;
namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Load the axis name inside the UI
        /// </summary>
        public void LoadAxisInName()
        {
            // The master may be null, but that is checked only after the axis names are read, so
            // the per-axis reads below run even without a master.
            ECATMaster EM = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            int AxisNumber = m_BNFrameworkIntf.CallFunction("MOTION.Get_Axis_Number");
            dynamic TargetID = m_BNFrameworkIntf.CallFunction("logiclab.get_TargetID");
            // Each axis path is this prefix, the one-based axis index and "]/"; with target ID T
            // and i = 2 it becomes "/T[1]/motionD[1]/Axis_D[2]/".
            string DataPath = "/" + TargetID + "[1]/motionD[1]/Axis_D[";
            string DataPath1, slot;
            int i, j, k;
            slot = "]/";
            for (i = 1; i <= AxisNumber; i++)
            {
                DataPath1 = DataPath + i + slot;
                // The axis whose path equals m_datapath is skipped, so its slot in
                // EtherCAT_Slave_Name keeps whatever value it held before this call.
                if (DataPath1 != m_datapath)
                {
                    // Index i - 1 maps the one-based axis number to the zero-based array slot, so
                    // the array must hold at least AxisNumber entries.
                    EtherCAT_Slave_Name[i - 1] = m_BNFrameworkIntf.DataGet(DataPath1 + InputDevice_Path, 0);
                }
            }
            if(EM!=null)
            {
                if (EM.Enabled) // If ECAT Master is connected
                {
                    ECATCfg.ECATSlave[] ecatinput;    // Get slaves

                    // Only enabled slaves are candidates; disabled ones never reach the combo box.
                    ecatinput = EM.GetAllEnabledSlaves();
                    for (i = 0; i < ecatinput.Length; i++)
                    {
                        // This inner loop works as a "not found" test. A name match breaks out
                        // early, and the add logic below is reached only on the last iteration,
                        // meaning no axis entry carried this slave's name. With AxisNumber zero
                        // the loop does not run and no slave is added.
                        for (j = 0; j < AxisNumber; j++)
                        {
                            if (EtherCAT_Slave_Name[j] == ecatinput[i].Name)
                            {
                                break;
                            }
                            else
                            {
                                if (j == AxisNumber - 1)
                                {
                                    // The same pattern applies to the combo box: the template is
                                    // opened only when k reaches the last item without a text
                                    // match, so an existing entry is not added a second time.
                                    for (k = 0; k < InputDevice_comBoBoxEx.Items.Count; k++)
                                    {
                                        string ecatname = Convert.ToString(InputDevice_comBoBoxEx.GetItemText(InputDevice_comBoBoxEx.Items[k]));
                                        if (ecatname == ecatinput[i].Name)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            if (k == InputDevice_comBoBoxEx.Items.Count - 1)
                                            {
                                                // The slave's template file is read as XML to find
                                                // its profile number.
                                                string bindingFile = ecatinput[i].Template.FullFileName;
                                                XmlReader reader1 = XmlReader.Create(bindingFile);
                                                // Scanning stops at the first accepted ProfileNo.
                                                // Other ProfileNo values fall through to continue,
                                                // so later ProfileNo elements in the same file are
                                                // still checked.
                                                while (reader1.Read())
                                                {
                                                    if (reader1.NodeType == XmlNodeType.Element)
                                                    {
                                                        if (reader1.Name == "ProfileNo")
                                                        {
                                                            // Read advances to the node right after the
                                                            // ProfileNo start tag. Its value is compared only
                                                            // when that node is text, so a ProfileNo whose first
                                                            // child is any other node type is passed over.
                                                            if (reader1.Read())
                                                            {
                                                                if (reader1.NodeType == XmlNodeType.Text)
                                                                {
                                                                    string ecatValue = reader1.Value;
                                                                    // Input devices accept either of the two values
                                                                    // tested here; both branches add the slave name and
                                                                    // end the scan of this file.
                                                                    if (ecatValue == "401")
                                                                    {
                                                                        InputDevice_comBoBoxEx.Items.Add(ecatinput[i].Name);
                                                                        break;
                                                                    }
                                                                    else if(ecatValue == "5001")
                                                                    {
                                                                        InputDevice_comBoBoxEx.Items.Add(ecatinput[i].Name);
                                                                        break;
                                                                    }
                                                                    else
                                                                    {

                                                                        continue;

                                                                    }
                                                                        
                                                                }
                                                                else
                                                                {
                                                                    continue;

                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Read returning false means the document ended
                                                                // right after the ProfileNo tag, so scanning stops
                                                                // without adding the slave.
                                                                break;

                                                            }

                                                        }
                                                        else
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Mirrors LoadAxisInName, but reads each axis's OutputDevice_Path entry, fills
        /// OutputDevice_comBoBoxEx and accepts a single ProfileNo value.
        /// </summary>
        public void LoadAxisOutName()
        {
            ECATMaster EM = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            int AxisNumber = m_BNFrameworkIntf.CallFunction("MOTION.Get_Axis_Number");
            dynamic TargetID = m_BNFrameworkIntf.CallFunction("logiclab.get_TargetID");
            string DataPath = "/" + TargetID + "[1]/motionD[1]/Axis_D[";
            string DataPath1,slot;
            int i, j, k;
            slot = "]/";
            for (i = 1; i <= AxisNumber; i++)
            {
                DataPath1 = DataPath+i+slot;
                if (DataPath1 != m_datapath)
                {
                    // This overwrites the names LoadAxisInName stored in the same array. The slave
                    // filter below therefore compares against output device names, except for the
                    // m_datapath axis, which keeps its earlier value.
                    EtherCAT_Slave_Name[i - 1] = m_BNFrameworkIntf.DataGet(DataPath1 + OutputDevice_Path, 0);
                }
            }
            if(EM!=null)
            {
                if (EM.Enabled) // If ECAT Master is connected
                {
                    ECATCfg.ECATSlave[] ecatoutput;    // Get slaves

                    ecatoutput = EM.GetAllEnabledSlaves();
                    for (i = 0; i < ecatoutput.Length; i++)
                    {
                        for (j = 0; j < AxisNumber; j++)
                        {
                            if (EtherCAT_Slave_Name[j] == ecatoutput[i].Name)
                            {
                                break;
                            }
                            else
                            {
                                // Reached only after every axis entry has been compared without a
                                // match.
                                if (j == AxisNumber - 1)
                                {
                                    // Items.Contains tests the slave name against the items
                                    // directly. When the list is empty, the check passes and the
                                    // template is read.
                                    if (!OutputDevice_comBoBoxEx.Items.Contains(ecatoutput[i].Name))
                                    {
                                        string bindingFile = ecatoutput[i].Template.FullFileName;
                                        XmlReader reader1 = XmlReader.Create(bindingFile);
                                        while (reader1.Read())
                                        {
                                            if (reader1.NodeType == XmlNodeType.Element)
                                            {
                                                if (reader1.Name == "ProfileNo")
                                                {
                                                    if (reader1.Read())
                                                    {
                                                        if (reader1.NodeType == XmlNodeType.Text)
                                                        {
                                                            string ecatValue1 = reader1.Value;
                                                            // Any other value lets the scan go on. A file
                                                            // without a matching ProfileNo ends the loop when
                                                            // Read returns false, and the slave is not added.
                                                            if (ecatValue1 == "402")
                                                            {
                                                                OutputDevice_comBoBoxEx.Items.Add(ecatoutput[i].Name);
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
                        }
                    }
                }
            }
        }
    }
}

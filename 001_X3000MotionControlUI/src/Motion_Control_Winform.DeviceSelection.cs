/*
 * Connects the axis-type and device selectors of the motion settings page to the framework's data
 * store. Each selection change writes its value through BN_DataSet, which skips writes while
 * initDataflag is set, so filling the controls from saved data does not write that data back. The
 * axis-type handler rearranges panels, tab pages and enabled states, and forces dependent device
 * selectors to index 0, which raises their SelectedIndexChanged handlers whenever the index
 * actually changes. The device handlers look up the selected name among the master's enabled
 * slaves, store its processing order (or -1), and refresh the PDO mapping lists.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using ECATCfg;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl, IMotion_Control_Winform
    {
        /// <summary>
        /// Forwards a message to the framework; when no framework interface is attached the message
        /// is dropped without error.
        /// </summary>
        public void PrintMsg(dynamic str)
        {
            if (m_BNFrameworkIntf != null)
            {
                m_BNFrameworkIntf.PrintMessage(str);
            }
        }

        /// <summary>
        /// Both arguments are ignored; any refresh request reloads the whole page through
        /// InitDataLoad.
        /// </summary>
        public void RefreshWindow(string winName, dynamic data)
        {
            InitDataLoad();
        }

        /// <summary>
        /// Shows an error icon next to each of the three mapping selectors whose text lacks its
        /// expected object index. For example, a control word entry containing "6040" hides its
        /// icon, and any other text shows it. String.Contains is case-sensitive here, so the target
        /// position text must contain the lowercase "607a".
        /// </summary>
        private void ERRpictureShowORhide()
        {
            if (ControlWord_comBoBoxEx.Text.Contains("6040"))
            {
                ControlwordERR_pictureBox.Visible = false;
            }
            else
            {
                ControlwordERR_pictureBox.Visible = true;
            }
            if (TargetPosition_comBoBoxEx.Text.Contains("607a"))
            {
                TargetpositionERR_pictureBox.Visible = false;
            }
            else
            {
                TargetpositionERR_pictureBox.Visible = true;
            }

            if (StatusWord_comBoBoxEx.Text.Contains("6041"))
            {
                StatuswordERR_pictureBox.Visible = false;
            }
            else
            {
                StatuswordERR_pictureBox.Visible = true;
            }
        }

        /// <summary>
        /// Writes a value to the framework only outside initialization, so every handler in this
        /// class can call it unconditionally while controls are being loaded.
        /// </summary>
        public void BN_DataSet(string path, int num, dynamic str)
        {
            if (!initDataflag)
            {
                m_BNFrameworkIntf.DataSet(path, num, str);
            }
        }

        private void InputDevice_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The device name is stored before any branching, so index 0 is written too.
            BN_DataSet(m_datapath + InputDevice_Path, 0, InputDevice_comBoBoxEx.Text);

            // Index 0 means no input device, so all four encoder channel paths are reset to
            // UNASSIGNED_CH_EN.
            if (InputDevice_comBoBoxEx.SelectedIndex == 0)
            {
                BN_DataSet(m_datapath + EncoderEnable_Path, 0, UNASSIGNED_CH_EN);
                BN_DataSet(m_datapath + EncoderDirection_Path, 0, UNASSIGNED_CH_EN);
                BN_DataSet(m_datapath + EncoderPresetValue_Path, 0, UNASSIGNED_CH_EN);
                BN_DataSet(m_datapath + EncoderCurrentCountValue_Path, 0, UNASSIGNED_CH_EN);
            }
            // For a real input device, the encoder mapping panel takes the place of the general
            // mapping panel. Automatic mapping is turned off and cannot be re-enabled here, and
            // both PDO lists are rebuilt for the chosen device name.
            if (InputDevice_comBoBoxEx.SelectedIndex != 0)
            {
                ProcessDataMapping_panel.Visible = false;

                EncoderProcessDataMapping_panel.Enabled = true;
                EncoderProcessDataMapping_panel.Visible = true;
                EncoderEnable_comBoBoxEx.Enabled = true;
                EncoderDirection_comBoBoxEx.Enabled = true;
                EncoderPresetValue_comBoBoxEx.Enabled = true;
                EncoderProcessDataMapping_panel.Location = ProcessDataMapping_panel.Location;
                ModeParApartSET_panel.Visible = false;
                EncoderModeSelecet_panel.Visible = false;
                EncoderPar_panel.Location = EncoderModeSelecet_panel.Location;
                AutomaticMapping_checkBox.Enabled = false;
                AutomaticMapping_checkBox.Checked = false;
                ShowPDOListOUT2(InputDevice_comBoBoxEx.Text);
                ShowPDOListIN2(InputDevice_comBoBoxEx.Text);

               
            }
            else
            {
                EncoderProcessDataMapping_panel.Visible = false;
                // The same fixed location is used by the axis-type handler for types 0 and 2, when
                // the encoder mode panel is visible.
                Point point = new Point(22, 71);
                EncoderPar_panel.Location = point;
            }

            // Stores the processing order of the first enabled slave whose name equals the
            // selection. If the loop reaches the last slave without a match, it stores -1. With
            // slaves A and B and "B" selected, i = 1 writes B's order; with "C" selected, i = 1 is
            // the last index and writes -1. Nothing is written when the master is null, disabled,
            // or has no enabled slaves.
            ECATMaster ECATMaster = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
            if (ECATMaster != null)
            {
                if (ECATMaster.Enabled)
                {
                    var ECATSlaves = ECATMaster.GetAllEnabledSlaves();
                    for (int i = 0; i < ECATSlaves.Length; i++)
                    {
                        var dictObjects = ECATSlaves[i].GetDictObjects(ECATCfg.ECATDictObjectFilter.TxPDOObjectsWithoutPDOMapping);
                        var item = new ECATCfg.ECATFactory();

                        if (ECATSlaves[i].Name == InputDevice_comBoBoxEx.Text)
                        {
                            BN_DataSet(m_datapath + AutoIncrAddr_Path, 0, ECATSlaves[i].ProcessingOrder);
                            break;
                        }
                        else if (i == ECATSlaves.Length - 1)
                        {
                            BN_DataSet(m_datapath + AutoIncrAddr_Path, 0, -1);
                        }
                    }
                }
            }
        }

        private void OutputDevice_comBoBoxEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + OutputDevice_Path, 0, OutputDevice_comBoBoxEx.Text);

            // Unlike the input handler, the whole slave lookup is skipped during initialization,
            // not just the writes.
            if (!initDataflag)
            {
                ECATMaster ECATMaster = m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster");
                if (ECATMaster != null)
                {
                    if (ECATMaster.Enabled)
                    {
                        var ECATSlaves = ECATMaster.GetAllEnabledSlaves();
                        for (int i = 0; i < ECATSlaves.Length; i++)
                        {
                            var dictObjects = ECATSlaves[i].GetDictObjects(ECATCfg.ECATDictObjectFilter.TxPDOObjectsWithoutPDOMapping);
                            var item = new ECATCfg.ECATFactory();

                            if (ECATSlaves[i].Name == OutputDevice_comBoBoxEx.Text)
                            {
                                BN_DataSet(m_datapath + AutoIncrAddr_Path, 0, ECATSlaves[i].ProcessingOrder);
                                break;
                            }
                            else if (i == ECATSlaves.Length - 1)
                            {
                                BN_DataSet(m_datapath + AutoIncrAddr_Path, 0, -1);
                            }
                        }
                    }
                }
            }

            // Index 0 only hides the mapping panel and leaves the automatic mapping checkbox and
            // error icons as they were.
            if (OutputDevice_comBoBoxEx.SelectedIndex == 0)
            {
                ProcessDataMapping_panel.Visible = false;
            }
            else
            {
                AutomaticMapping_checkBox.Enabled = true;

                // The checkbox is checked only on a user change, so a state loaded during
                // initialization is not overwritten.
                if (!initDataflag)
                {
                    AutomaticMapping_checkBox.Checked = true;
                }
                ProcessDataMapping_panel.Visible = true;
                EncoderProcessDataMapping_panel.Visible = false;
                EncoderProcessDataMapping_panel.Location = ProcessDataMapping_panel.Location;
                ShowPDOListIN2(OutputDevice_comBoBoxEx.Text);
                ShowPDOListOUT2(OutputDevice_comBoBoxEx.Text);
                // Must run after the PDO lists are rebuilt, since it inspects the selectors'
                // current text.
                ERRpictureShowORhide();
            }
        }

        /// <summary>
        /// Stores the axis type index, then sets the page up for it. Type 0 uses only an output
        /// device, type 1 only an input device, and types 2 and 3 use neither. Types 1 and 3 also
        /// detach the home and debug tab pages.
        /// </summary>
        private void AxisType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BN_DataSet(m_datapath + AxisType_Path, 0, AxisType_comBoBoxEx.SelectedIndex);
            if (AxisType_comBoBoxEx.SelectedIndex == 0)
            {
                // Assigning SelectedIndex can raise the input device handler, which then writes
                // index 0 and clears the encoder channel paths.
                InputDevice_comBoBoxEx.SelectedIndex = 0;
                InputDevice_comBoBoxEx.Enabled = false;
               
                OutputDevice_comBoBoxEx.Enabled = true;

                // Setting Parent back to the tab control re-adds pages that types 1 or 3 removed
                // by setting Parent to null.
                OriginReturnSetting_tabPage.Parent = MotionHome_tabControl;
                DebugSet_tabPage.Parent = MotionHome_tabControl;
                EncoderModeSelecet_panel.Visible = true;
                ModeParApartSET_panel.Visible = true;
                Point p = new Point(22, 71);
                EncoderPar_panel.Location = p;
                Reverse_checkBox.Enabled = true;
                VirtualAxisMode_checkBox.Enabled = true;

                EncoderProcessDataMapping_panel.Enabled = false;
                EncoderProcessDataMapping_panel.Visible = false;
            }

            if (AxisType_comBoBoxEx.SelectedIndex == 1)
            {
                
                ModeParApartSET_panel.Visible = false;
                EncoderModeSelecet_panel.Visible = false;
                OutputDevice_comBoBoxEx.SelectedIndex = 0;
                OutputDevice_comBoBoxEx.Enabled = false;
                InputDevice_comBoBoxEx.Enabled = true;
                // A null Parent removes the tab page from the tab control while keeping the page
                // object, so a later type can re-attach it.
                OriginReturnSetting_tabPage.Parent = null;
                DebugSet_tabPage.Parent = null;
                EncoderPar_panel.Location = EncoderModeSelecet_panel.Location;
                Reverse_checkBox.Checked = false;
                Reverse_checkBox.Enabled = false;
                VirtualAxisMode_checkBox.Enabled = false;
                VirtualAxisMode_checkBox.Checked = false;

                EncoderProcessDataMapping_panel.Enabled = false;
                EncoderProcessDataMapping_panel.Visible = false;
            }

            // This if/else-if/else chain is separate from the two ifs above it, so its final else
            // also runs for types 0 and 1 and unchecks the virtual axis box.
            if (AxisType_comBoBoxEx.SelectedIndex == 2) //虛擬軸
            {
                VirtualAxisMode_checkBox.Enabled = true;
                VirtualAxisMode_checkBox.Checked = true;
                InputDevice_comBoBoxEx.SelectedIndex = 0;
                InputDevice_comBoBoxEx.Enabled = false;
                OutputDevice_comBoBoxEx.SelectedIndex = 0;
                OutputDevice_comBoBoxEx.Enabled = false;

                OriginReturnSetting_tabPage.Parent = MotionHome_tabControl;
                DebugSet_tabPage.Parent = MotionHome_tabControl;
                EncoderModeSelecet_panel.Visible = true;
                ModeParApartSET_panel.Visible = true;
                Point p = new Point(22, 71);
                EncoderPar_panel.Location = p;
                Reverse_checkBox.Enabled = true;

                EncoderProcessDataMapping_panel.Enabled = false;
                EncoderProcessDataMapping_panel.Visible = false;
            }

            else if (AxisType_comBoBoxEx.SelectedIndex == 3) //虛擬碼盤
            {
                ModeParApartSET_panel.Visible = false;
                EncoderModeSelecet_panel.Visible = false;
                OutputDevice_comBoBoxEx.SelectedIndex = 0;
                OutputDevice_comBoBoxEx.Enabled = false;
                InputDevice_comBoBoxEx.Enabled = false;
                InputDevice_comBoBoxEx.SelectedIndex = 0;
                OriginReturnSetting_tabPage.Parent = null;
                DebugSet_tabPage.Parent = null;
                EncoderPar_panel.Location = EncoderModeSelecet_panel.Location;
                Reverse_checkBox.Checked = false;
                Reverse_checkBox.Enabled = false;
                VirtualAxisMode_checkBox.Enabled = true;
                VirtualAxisMode_checkBox.Checked = true;
            }

            else
            {
                VirtualAxisMode_checkBox.Checked = false;
            }

            // Device name lists are loaded only when the relevant list holds at most one item and
            // the page is not initializing, so a list that is already filled is not reloaded.
            switch (AxisType_comBoBoxEx.SelectedIndex)
            {
                case 0:
                    if (OutputDevice_comBoBoxEx.Items.Count <= 1)
                    {
                        if (!initDataflag)
                        {
                            LoadAxisOutName();
                        }
                    }
                    break;
                case 1:
                    if (InputDevice_comBoBoxEx.Items.Count <= 1)
                    {
                        if (!initDataflag)
                        {
                            LoadAxisInName();
                        }
                    }
                    break;
                case 2://虛擬軸
                    break;
                case 3://虛擬碼盤
                    // The virtual encoder setup runs on every type 3 selection, including during
                    // initialization.
                    LoadVirtualEncoderAxes();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the encoder mapping panel in a fixed, read-only form. Its selectors are disabled
        /// and reset to index 0, the three status icons are set to the correct image, and then
        /// ShowVariables refreshes the variable display.
        /// </summary>
        private void LoadVirtualEncoderAxes()
        {
            EncoderProcessDataMapping_panel.Enabled = true;
            EncoderProcessDataMapping_panel.Visible = true;
            // Places the encoder panel at the general mapping panel's location, as the device
            // handlers do, so both panels share one spot.
            EncoderProcessDataMapping_panel.Location = ProcessDataMapping_panel.Location;
            
            EncoderEnable_comBoBoxEx.Enabled = false;
            EncoderDirection_comBoBoxEx.Enabled = false;
            EncoderPresetValue_comBoBoxEx.Enabled = false;
            pictureBox4.Image = Properties.Resources.correct;
            pictureBox5.Image = Properties.Resources.correct;
            pictureBox6.Image = Properties.Resources.correct;

            EncoderEnable_comBoBoxEx.SelectedIndex = 0;
            EncoderDirection_comBoBoxEx.SelectedIndex = 0;
            EncoderPresetValue_comBoBoxEx.SelectedIndex = 0;
            EncoderCurrentCountValue_comBoBoxEx2.SelectedIndex = 0;

            ShowVariables();
        }
    }
}

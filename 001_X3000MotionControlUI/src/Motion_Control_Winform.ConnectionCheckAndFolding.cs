/*
 * Polls the controller link while tab 4 is selected and lets two stacked panels fold down to a
 * single row. Each timer tick reads connection flags from the framework's motion object. On any
 * fault it falls back to tab 0 and ends the EtherCAT online session; otherwise it shows the
 * assigned slave's state and either refreshes operand values through ReadAllGDB or resets the
 * servo debug controls. Every path that abandons the page turns timer2 off, and nothing here turns
 * it back on. The fold handlers share tableLayoutPaneListHeight as the row height, and folding
 * tableLayoutPanel5 also moves tableLayoutPanel4 beneath it.
 */
using ECATCfg;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using Path = System.IO.Path;
using File = System.IO.File;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Diagnostics;

namespace X3000_MotionControlUI
{
    public partial class Motion_Control_Winform : UserControl , IMotion_Control_Winform
    {
        /// <summary>
        /// The checks run in order: error, then download, then disconnect, and only after those is
        /// any slave or master state read. Only COMException is caught here, so other exceptions
        /// from the dynamic calls propagate out of the tick.
        /// </summary>
        private void Timer2_Tick(object sender, EventArgs e)
        {
            //判断是否在运控984界面

            if (MotionHome_tabControl.SelectedIndex != 4)
            {
                // Leaving tab 4 stops polling.
                timer2.Enabled = false;
                return;
            }

            // Polling also stops once closeWinform is set.
            if (closeWinform == true)
            {
                timer2.Enabled = false;
                return;
            }

            try
            {
                // The returned object is used late-bound through dynamic, so a missing member
                // throws RuntimeBinderException rather than COMException.
                object obj = m_BNFrameworkIntf.CallFunction("MOTION.OLE");
                if (((dynamic)obj).ConnectedInError)
                {
                    timer2.Enabled = false;
                    MotionHome_tabControl.SelectedIndex = 0;
                    MessageBox.Show(TranslateCH("The connection to the controller is incorrect, please check the network first!"));

                    // MessageBox.Show blocks, so the online session is ended only after the user
                    // dismisses the message.
                    m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster").OnlineDisconnect();

                    
                    return;
                }
                else
                {
                    // A download in progress leaves the page without showing a message box.
                    if (((dynamic)obj).Downloading)
                    {
                        timer2.Enabled = false;
                        MotionHome_tabControl.SelectedIndex = 0;
                        m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster").OnlineDisconnect();
                        return;
                    }
                    else 
                    {
                        if (((dynamic)obj).Connected==false)
                        {
                            timer2.Enabled = false;
                            MotionHome_tabControl.SelectedIndex = 0;
                            MessageBox.Show(TranslateCH("The connection to the controller is disconnet, please check the network first!"));

                            m_BNFrameworkIntf.CallFunction("ECATCfg.GetMaster").OnlineDisconnect();
                            return;
                        }


                        // Axis type 2 queries no slave: the box reads Init, and further down
                        // debugging is enabled whatever the master state is.
                        if (AxisType_comBoBoxEx.SelectedIndex == 2)
                        {
                            Communication_textBox.Text = ECATSlaveState.Init.ToString();
                        }

                        if (AxisType_comBoBoxEx.SelectedIndex == 0)
                        {
                            // Output device index 0 means no drive has been assigned to the axis.
                            if (OutputDevice_comBoBoxEx.SelectedIndex == 0)
                            {
                                MotionHome_tabControl.SelectedIndex = 0;
                                MessageBox.Show(TranslateCH("Assign a servo drive to the axis !"));
                                timer2.Enabled = false;
                                return;
                            }
                            object AutoIncrAddr = m_BNFrameworkIntf.DataGet(m_datapath + "AxisBaseSetUp/AutoIncrAddr", 0);
                            // The stored value -1 marks an unassigned address, and the comparison
                            // is made as a string at runtime.
                            if (((dynamic)AutoIncrAddr) == "-1")
                            {
                                MotionHome_tabControl.SelectedIndex = 0;
                                MessageBox.Show(TranslateCH("Data error !\nReassign the drive to the output device!"));
                                timer2.Enabled = false;
                                return;
                            }
                            // The stored address is the slave's processing order, its place among the
                            // enabled slaves. An out-of-range or non-numeric value lands in the catch below.
                            ECATSlave[] AllSlave = EcatMaster.GetAllEnabledSlaves();
                            try
                            {
                                // For example, a stored "2" selects the third enabled slave.
                                Communication_textBox.Text = AllSlave[Convert.ToInt16((dynamic)AutoIncrAddr)].GetSlaveState().ToString();
                            }
                            catch
                            {
                                MotionHome_tabControl.SelectedIndex = 0;
                                MessageBox.Show(TranslateCH("Communication Error !\nPlease try again later !"));
                                timer2.Enabled = false;
                                return;
                            }  
                        }
                        // Operand values are read only when the master is Operational, or for axis
                        // type 2.
                        if (ECATMaster_VAR.GetMasterState() == ECATMasterState.Operational || AxisType_comBoBoxEx.SelectedIndex == 2)
                        {
                            EnterServoDebugMode_button.Enabled = true;
                            
                            //操作数显示
                            ReadAllGDB();
                            
                        }
                        else
                        {
                            // Otherwise the debug and enable controls revert to their idle look
                            // and both state-read flags are cleared. The timer keeps running, so a
                            // later tick re-enables the button once the master reaches
                            // Operational.
                            EnterServoDebugMode_button.Text = TranslateCH("Enter servo debugging>>>");
                            EnterServoDebugMode_panel.Enabled = false;
                            EnterServoDebugMode_button.ForeColor = System.Drawing.Color.Black;
                            EnterServoDebugMode_button.BackColor = System.Drawing.Color.Transparent;
                            EnterServoDebugMode_panel.Enabled = false;
                            Enable_button.Text = TranslateCH("-Enable-");
                            Enable_button.BackColor = System.Drawing.Color.Transparent;
                            Enable_button.ForeColor = System.Drawing.Color.Black;
                            Enable_circularPictureBox.Image = global::X3000_MotionControlUI.Properties.Resources.Disable;
                            EnterServoDebugMode_button.Enabled = false;
                            servo_debug_state_read = false;
                            servo_enable_state_read = false;
                            return;
                        }
                    }
                }

               
            }
            catch (COMException ex) 
            {
                // The exception is only logged, so the timer stays enabled and the next tick tries
                // again.
                System.Diagnostics.Debug.Write("COMException occurred: " + ex.Message); 
            }
        }

        /// <summary>
        /// Packs four bytes into an int, most significant byte first. For example,
        /// 0x12,0x34,0x56,0x78 gives 0x12345678, while a top byte of 0x80 or more gives a negative
        /// value: 0xFF,0,0,0 gives -16777216.
        /// </summary>
        private int ConvertTo32(byte hh, byte hl, byte lh, byte ll)
        {
            return hh << 24 | hl << 16 | lh << 8 | ll;
        }

        //镜像板
        private void Fold_Unfold_circularPictureBox2_MouseClick(object sender, MouseEventArgs e)
        {
            // A height above 60 counts as expanded, so this toggle works only while
            // tableLayoutPaneListHeight, the collapsed height, is at most 60.
            if (tableLayoutPanel5.Height > 60)
            {
                // Zeroes rows from the last one down to row 1, leaving row 0 visible. With
                // RowCount 4, rows 3, 2 and 1 are zeroed, and the break ends the loop after row 1.
                for (int j = 1; tableLayoutPanel5.RowCount > j; j++)
                {
                    tableLayoutPanel5.RowStyles[(tableLayoutPanel5.RowCount - j)].Height = 0;

                    if (tableLayoutPanel5.RowCount - j == 1)
                    {
                        break;
                    }
                }
                tableLayoutPanel5.Height = tableLayoutPaneListHeight;
                Fold_Unfold_circularPictureBox2.Image = global::X3000_MotionControlUI.Properties.Resources.unfold;
                // tableLayoutPanel4 is placed by absolute location, so it is moved up to sit
                // directly under the one remaining row.
                tableLayoutPanel4.Location = new Point(tableLayoutPanel5.Location.X, tableLayoutPanel5.Location.Y + tableLayoutPaneListHeight);
            }
            else
            {
                // Every row gets tableLayoutPaneListHeight. With RowCount 4 and a row height of
                // 30, the panel becomes 120 tall and tableLayoutPanel4 starts 120 below its top.
                tableLayoutPanel5.Height = tableLayoutPanel5.RowCount * tableLayoutPaneListHeight;
                for (int i = 0; tableLayoutPanel5.RowCount > i; i++)
                {
                    tableLayoutPanel5.RowStyles[0 + i].Height = tableLayoutPaneListHeight;
                }
                tableLayoutPanel4.Location = new Point(tableLayoutPanel5.Location.X, tableLayoutPanel5.Location.Y + tableLayoutPaneListHeight * tableLayoutPanel5.RowCount);
                Fold_Unfold_circularPictureBox2.Image = global::X3000_MotionControlUI.Properties.Resources.fold;
            }
        }

        //电容传感器
        private void Fold_Unfold_circularPictureBox3_MouseClick(object sender, MouseEventArgs e)
        {
            // Uses the same fold rule as the handler above, but nothing below tableLayoutPanel4 is
            // repositioned.
            if (tableLayoutPanel4.Height > 60)
            {
                for (int j = 1; tableLayoutPanel4.RowCount > j; j++)
                {
                    tableLayoutPanel4.RowStyles[(tableLayoutPanel4.RowCount - j)].Height = 0;

                    if (tableLayoutPanel4.RowCount - j == 1)
                    {
                        break;
                    }
                }
                tableLayoutPanel4.Height = tableLayoutPaneListHeight;
                Fold_Unfold_circularPictureBox3.Image = global::X3000_MotionControlUI.Properties.Resources.unfold;
            }
            else
            {
                tableLayoutPanel4.Height = tableLayoutPanel4.RowCount * tableLayoutPaneListHeight;
                for (int i = 0; tableLayoutPanel4.RowCount > i; i++)
                {
                    tableLayoutPanel4.RowStyles[0 + i].Height = tableLayoutPaneListHeight;
                }
                Fold_Unfold_circularPictureBox3.Image = global::X3000_MotionControlUI.Properties.Resources.fold;
            }
        }
    }
}

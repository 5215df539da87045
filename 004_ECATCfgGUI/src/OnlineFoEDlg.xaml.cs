/*
 * Writes a chosen file to one slave over FoE through the slave's master, showing progress and
 * offering an abort. A nonzero m_foeHandle marks a transfer in progress and drives the enabled
 * state of the controls and the Download/Abort button caption. Starting validates the file and
 * numeric password, opens the transfer and sets the bar maximum to the file size. It then starts a
 * task that queries progress every 500 ms and reports state and value to the UI thread. On a
 * Finished or Error report the UI thread shows a message, stops the task, stops the transfer and
 * resets the UI. Abort and window close run the same stop order.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ECATCfg;
using Microsoft.Win32;

namespace ECATCfgGUI
{
    /// <summary>
    /// Interaction logic for OnlineFoEDlg.xaml
    /// </summary>
    internal partial class OnlineFoEDlg : Window
    {
        private ECATCfg.ECATSlave m_slave;
        /// <summary>
        /// Handle from StartFoEDownload; 0 means no transfer is active.
        /// </summary>
        ulong m_foeHandle;
        Task m_updateTask;
        CancellationTokenSource m_cancToken;

        public OnlineFoEDlg(ECATCfg.ECATSlave slave)
        {
            InitializeComponent();
            m_slave = slave;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Stops polling before the transfer, so the poller no longer queries the handle being
            // stopped.
            StopUpdateTask();
            StopFoE();

            base.OnClosing(e);
        }

        void StopFoE()
        {
            // Only clears the handle when StopFoEDownload succeeds; after an exception InProgress
            // stays true.
            if (InProgress())
            {
                var master = m_slave.Master;
                var log = master.Project.Factory.Logger;
                try
                {
                    master.StopFoEDownload(m_foeHandle);
                    m_foeHandle = 0;
                }
                catch (ECATCfg.ECATException x)
                {
                    var msg = string.Format("{0} ({1})", x.Message, x.Code);
                    log.PrintMessage("ERROR in StopFoEDownload: " + msg, ECATCfg.enuLogLevels.Error);
                }
            }
        }

        private void butChoose_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Multiselect = false;
            dlg.CheckFileExists = true;
            dlg.Filter = @"All files (*.*)|*.*";
            var result = dlg.ShowDialog();
            if (result.HasValue && result.Value == true)
            {
                txtFilename.Text = dlg.FileName;
            }
        }

        private void butDownload_Click(object sender, RoutedEventArgs e)
        {
            var master = m_slave.Master;
            var log = master.Project.Factory.Logger;

            // The same button starts a transfer when idle and aborts one in progress.
            if (!InProgress())
            {
                // verify that file exists
                if (txtFilename.Text.Length == 0 || !System.IO.File.Exists(txtFilename.Text))
                {
                    MessageBox.Show("Please choose a valid file", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // verify that password is valid
                uint pwd;
                // Accepts only a non-negative integer up to uint.MaxValue; an empty box fails.
                if (!uint.TryParse(txtPassword.Text, out pwd))
                {
                    MessageBox.Show("Please enter a valid numeric password", "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // start download
                try
                {
                    // If this throws, the handle stays 0 and the method returns before UpdateUI,
                    // so the UI remains idle.
                    m_foeHandle = master.StartFoEDownload(m_slave.AutoIncrAddr, txtFilename.Text, ECATCfg.ECATFoEDirection.Write, pwd);
                }
                catch (ECATCfg.ECATException x)
                {
                    var msg = string.Format("{0} ({1})", x.Message, x.Code);
                    log.PrintMessage("ERROR in StartFoEDownload: " + msg, ECATCfg.enuLogLevels.Error);
                    return;
                }
                // init progress bar
                var fi = new System.IO.FileInfo(txtFilename.Text);
                // The bar maximum is the file length in bytes; the polled value is shown against
                // it.
                progressBar.Maximum = fi.Length;

                StartUpdateTask();
            }
            else
            {
                StopUpdateTask();
                StopFoE();
            }

            UpdateUI();
        }

        private void UpdateUI()
        {
            txtFilename.IsEnabled = !InProgress();
            txtPassword.IsEnabled = !InProgress();
            butChoose.IsEnabled = !InProgress();
            butDownload.Content = InProgress() ? "Abort" : "Download to target";
            if (!InProgress())
            {
                progressBar.Value = 0;
                // Resets the bar to empty once no transfer is active.
                progressBar.Maximum = 0;
            }
        }

        bool InProgress()
        {
            return m_foeHandle != 0;
        }

        private void StartUpdateTask()
        {
            m_cancToken = new CancellationTokenSource();
            var token = m_cancToken.Token;
            var master = m_slave.Master;
            var log = master.Project.Factory.Logger;

            // Created on the UI thread, so this callback runs there. Its StopUpdateTask call can
            // wait on the task because the poller breaks out right after reporting Finished or
            // Error.
            IProgress<Tuple<ECATCfg.ECATFoEState, uint>> progress = new Progress<Tuple<ECATCfg.ECATFoEState, uint>>(value =>
            {
                var state = value.Item1;
                if (state == ECATCfg.ECATFoEState.Error)
                {
                    MessageBox.Show("ERROR during FoE operation", "", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (state == ECATCfg.ECATFoEState.Finished)
                {
                    MessageBox.Show("FoE operation completed", "", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    progressBar.Value = value.Item2;
                }
                if (state == ECATCfg.ECATFoEState.Finished || state == ECATCfg.ECATFoEState.Error)
                {
                    StopUpdateTask();
                    StopFoE();
                    UpdateUI();
                }
            });

            // Run asynchronous task where we read FoE state
            m_updateTask = Task.Run(() =>
                {
                    while (!token.IsCancellationRequested)
                    {
                        string filename;
                        ECATCfg.ECATFoEState state;
                        ECATCfg.ECATFoEDirection direction;
                        uint current, last, dataSize;
                        ECATCfg.ECATMBXError mbxError;

                        try
                        {
                            // Reads m_foeHandle from the background thread on each pass.
                            master.FoEDownloadProgress(m_foeHandle, out filename, out state, out direction, out current,
                                        out last, out dataSize, out mbxError);
                            if (state == ECATFoEState.Error)
                                log.PrintMessage($"ERROR during FoE operation: {dataSize}, mbxError: {mbxError}", ECATCfg.enuLogLevels.Error);
                            progress.Report(Tuple.Create<ECATCfg.ECATFoEState, uint>(state, current - last));     // since progress.Report is not immediate do all calculations in this thread and pas just the values
                            if (state == ECATCfg.ECATFoEState.Finished || state == ECATCfg.ECATFoEState.Error)
                            {
                                // The loop ends here; the UI thread releases the task and token
                                // when it handles this report.
                                break;
                            }
                        }
                        catch (ECATCfg.ECATException x)
                        {
                            var msg = string.Format("{0} ({1})", x.Message, x.Code);
                            // A failed query is logged and polling continues after the wait below.
                            log.PrintMessage("ERROR in FoEDownloadProgress: " + msg, ECATCfg.enuLogLevels.Error);
                        }
                        token.WaitHandle.WaitOne(500);                      // wait 500 rather than sleep 500
                    }
                }
                );
        }

        private void StopUpdateTask()
        {
            // Does nothing when no task is running. Otherwise it cancels the task, blocks until
            // the loop exits, and releases the token.
            if (m_updateTask != null)
            {
                Trace.Assert(m_cancToken != null);
                m_cancToken.Cancel();
                m_updateTask.Wait();
                m_cancToken.Dispose();
                m_cancToken = null;
                m_updateTask = null;
            }
        }
    }
}

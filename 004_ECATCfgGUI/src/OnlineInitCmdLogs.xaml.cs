/*
 * A window that lists init command logs read from the ECATMaster and filters them by slave,
 * result, transition and type. The constructor fills the four filter combos, binds m_logs to the
 * list with InitCmdLogFilter as its filter, and does a first ReadAll. ReadAll reads the missing
 * range in chunks inside a progress dialog. When auto-update is checked, a background task polls
 * for new entries instead. Both paths append to m_logs and advance the shared m_idxToRead on the
 * UI thread. The Update button is disabled while polling runs, and closing the window stops the
 * polling task.
 */
using ECATCfg;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ECATCfgGUI
{
    /// <summary>
    /// Interaction logic for OnlineInitCmdLogs.xaml
    /// </summary>
    internal partial class OnlineInitCmdLogs : Window
    {
        private ECATMaster m_master;
        /// <summary>
        /// This is the most records asked for per ReadInitCmdLogs call. The master may return
        /// fewer, so both reading loops advance by the count actually returned.
        /// </summary>
        private const byte MAX_RECORDS = 10;

        private Task m_updateTask;
        private CancellationTokenSource m_cancToken;
        private ObservableCollection<ECATInitCmdLog> m_logs;
        /// <summary>
        /// Index of the next entry not yet in m_logs. ReadAll and the polling callback advance it,
        /// and ReadAll resets it when it falls outside the master's range.
        /// </summary>
        private uint m_idxToRead;

        #region Init

        public OnlineInitCmdLogs(ECATMaster master)
        {
            m_master = master;

            InitializeComponent();
            // Sets the Update button's state from the auto-update box before any reading starts.
            UpdateControls();

            m_logs = new ObservableCollection<ECATInitCmdLog>();
            lstInitCmdLogs.ItemsSource = m_logs;
            // The filter only hides rows in the view. Filtered-out logs stay in m_logs, so Save
            // still writes them.
            CollectionViewSource.GetDefaultView(lstInitCmdLogs.ItemsSource).Filter = InitCmdLogFilter;

            m_idxToRead = 0;

            // Every combo gets a "*" entry at index 0 that means no filtering. InitCmdLogFilter
            // tests SelectedIndex > 0, not the -1 key. Logs whose SlavePhyAddress is 0 are listed
            // under "Master".
            cmbFilterSlave.Items.Add(new KeyValuePair<int, string>(-1, "*"));
            cmbFilterSlave.Items.Add(new KeyValuePair<int, string>(0, "Master"));
            cmbFilterSlave.SelectedIndex = 0;
            foreach (var slave in master.GetAllEnabledSlaves())
            {
                cmbFilterSlave.Items.Add(new KeyValuePair<int, string>((int)slave.PhysAddr, slave.Name));
            }

            cmbFilterResult.Items.Add(new KeyValuePair<int, string>(-1, "*"));
            cmbFilterResult.SelectedIndex = 0;
            // GetValues and GetNames return the members in the same order, so results[i] pairs
            // with result_names[i]. The key is cast through byte to match the byte comparison in
            // the filter.
            var results = (ECATInitCmdResult[])Enum.GetValues(typeof(ECATInitCmdResult));
            string[] result_names = Enum.GetNames(typeof(ECATInitCmdResult));
            for (int i = 0; i < results.Length; i++)
            {
                cmbFilterResult.Items.Add(new KeyValuePair<int, string>((byte)results[i], result_names[i]));
            }

            cmbFilterTrans.Items.Add(new KeyValuePair<int, string>(-1, "*"));
            cmbFilterTrans.SelectedIndex = 0;
            var transitions = (ENIFile.TransitionType[])Enum.GetValues(typeof(ENIFile.TransitionType));
            string[] trans_names = Enum.GetNames(typeof(ENIFile.TransitionType));
            for (int i = 0; i < transitions.Length; i++)
            {
                cmbFilterTrans.Items.Add(new KeyValuePair<int, string>((int)transitions[i], trans_names[i]));
            }

            cmbFilterType.Items.Add(new KeyValuePair<int, string>(-1, "*"));
            cmbFilterType.SelectedIndex = 0;
            var types = (ECATInitCmdType[])Enum.GetValues(typeof(ECATInitCmdType));
            string[] type_names = Enum.GetNames(typeof(ECATInitCmdType));
            for (int i = 0; i < types.Length; i++)
            {
                cmbFilterType.Items.Add(new KeyValuePair<int, string>((byte)types[i], type_names[i]));
            }

            // The first read fills the list with everything the master currently holds.
            ReadAll();
        }

        #endregion

        #region Common

        /// <summary>
        /// A log passes when every combo is at "*" or equals the log's field. For example, a Result
        /// entry with key 3 hides logs whose Result is not 3.
        /// </summary>
        private bool InitCmdLogFilter(object item)
        {
            var log = (ECATInitCmdLog)item;

            if (cmbFilterSlave.SelectedIndex > 0
                && log.SlavePhyAddress != (int)cmbFilterSlave.SelectedValue)
            {
                return false;
            }

            if (cmbFilterResult.SelectedIndex > 0
                && ((byte)(log.Result)) != (int)cmbFilterResult.SelectedValue)
            {
                return false;
            }

            if (cmbFilterTrans.SelectedIndex > 0
                && ((int)(log.Transition)) != (int)cmbFilterTrans.SelectedValue)
            {
                return false;
            }

            if (cmbFilterType.SelectedIndex > 0
                && ((byte)(log.Type)) != (int)cmbFilterType.SelectedValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Re-runs InitCmdLogFilter over all items. Any of the four combos changing triggers it.
        /// </summary>
        private void Refresh()
        {
            CollectionViewSource.GetDefaultView(lstInitCmdLogs.ItemsSource).Refresh();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancels and waits for the polling task before the window closes.
            StopUpdateTask();
            base.OnClosing(e);
        }

        #endregion

        #region Read

        /// <summary>
        /// Reads every entry from m_idxToRead up to the master's lastIdx and appends it to m_logs.
        /// If the status query fails, the error is logged and the list stays as it was.
        /// </summary>
        private void ReadAll()
        {
            uint firstIdx;
            uint lastIdx;
            var logger = m_master.Project.Factory.Logger;

            try
            {
                m_master.GetInitCmdLogStatus(out firstIdx, out lastIdx); 
            }
            catch (ECATException ex)
            {
                string msg = string.Format("{0} ({1})", ex.Message, ex.Code);

                logger.PrintMessage("ERROR reading GetInitCmdLogStatus : " + msg, enuLogLevels.Error);
                return;
            }

            // A stored index outside the master's range restarts reading at firstIdx. For example,
            // first=20, last=50 and stored 5 gives 20, so toRead is 30.
            if (m_idxToRead < firstIdx || m_idxToRead > lastIdx)
            {
                m_idxToRead = firstIdx;
            }

            // lastIdx is exclusive, since the loop runs while idx < lastIdx. Zero means nothing
            // new has arrived, and no dialog is shown.
            uint toRead = lastIdx - m_idxToRead;
            if (toRead == 0)
            {
                return;
            }

            var dlg = new ProgressDlg("Reading InitCmd logs...");
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);

            var token = dlg.CancToken;
            var progress = dlg.Progress;

            var allLogs = new List<ECATInitCmdLog>((int)toRead);
            // The lambda advances a local copy. m_idxToRead moves only afterwards, by the count
            // actually collected, so logs read before a cancel or error are kept.
            var idxToRead = m_idxToRead;
            dlg.SetSingleAction(idxToRead, lastIdx, () =>
            {
                while (idxToRead < lastIdx)
                {
                    ECATInitCmdLog[] logs;
                    try
                    {
                        // Reading from 20 to 50 with full replies takes three calls, at 20, 30 and
                        // 40.
                        logs = m_master.ReadInitCmdLogs(idxToRead, MAX_RECORDS);
                    }
                    catch (ECATException ex)
                    {
                        logger.PrintMessage("ERROR reading at " + idxToRead + " : " + ex.Message, enuLogLevels.Error);
                        throw new Exception("can not read");
                    }

                    // An empty reply would never advance idxToRead, so the loop is aborted instead
                    // of spinning.
                    if (logs.Length == 0)
                    {
                        logger.PrintMessage("No logs returned reading at " + idxToRead, enuLogLevels.Error);
                        throw new Exception("can not read");
                    }

                    foreach (var log in logs)
                    {
                        allLogs.Add(log);                    
                    }

                    idxToRead += (uint)logs.Length;
                    // Reports the absolute index, matching the idxToRead..lastIdx range given to
                    // SetSingleAction.
                    progress.Report(idxToRead);

                    // Cancellation is checked only between chunks, so a chunk already requested is
                    // still added.
                    token.ThrowIfCancellationRequested();
                }
            });

            dlg.ShowDialog();

            // allLogs is read only after the modal dialog returns, so the appends happen on the UI
            // thread.
            m_idxToRead += (uint)allLogs.Count;

            foreach (var log in allLogs)
            {
                m_logs.Add(log);
            }
            // Selects the newest entry and scrolls it into view.
            lstInitCmdLogs.Items.MoveCurrentToLast();
            lstInitCmdLogs.ScrollIntoView(lstInitCmdLogs.Items.CurrentItem);
        }

        #endregion

        #region GUI

        private void chkAutoUpdate_Checked(object sender, RoutedEventArgs e)
        {
            StartUpdateTask();
            UpdateControls();
        }

        private void chkAutoUpdate_Unchecked(object sender, RoutedEventArgs e)
        {
            StopUpdateTask();
            UpdateControls();
        }

        private bool IsAutoUpdate()
        {
            // IsChecked is nullable. An indeterminate state counts as not auto-updating.
            if (chkAutoUpdate.IsChecked != null)
            {
                return chkAutoUpdate.IsChecked.Value;
            }
            else
            {
                return false;
            }
        }

        private void UpdateControls()
        {
            bool auto_update = IsAutoUpdate();
            // Manual Update is disabled while polling runs, so ReadAll does not run alongside the
            // task that also advances m_idxToRead.
            butUpdate.IsEnabled = (!auto_update);
        }

        private void butUpdate_Click(object sender, RoutedEventArgs e)
        {
            ReadAll();
        }

        /// <summary>
        /// Starts a background loop that polls for entries from m_idxToRead onward until cancelled.
        /// </summary>
        private void StartUpdateTask()
        {
            m_cancToken = new CancellationTokenSource();
            var token = m_cancToken.Token;

            var logger = m_master.Project.Factory.Logger;

            // Progress is built here on the UI thread, so its callback runs there and may touch
            // m_logs and the list.
            var progress = new Progress<ECATInitCmdLog[]>((logs) =>
            {
                foreach (var log in logs)
                {
                    m_logs.Add(log);
                }

                // Advances by the same counts the worker adds to its local index, so both agree
                // once the callbacks have run.
                m_idxToRead += (uint)logs.Length;
                lstInitCmdLogs.Items.MoveCurrentToLast();
                lstInitCmdLogs.ScrollIntoView(lstInitCmdLogs.Items.CurrentItem);
            });

            var idxToRead = m_idxToRead;
            m_updateTask = Task.Run(() =>
            {
                while (!token.IsCancellationRequested)
                {
                    // With no new logs it polls every 500 ms. After a non-empty reply it waits 10
                    // ms to drain a backlog quickly.
                    int sleepMs = 500;
                    try
                    {
                        // Reads from a local index advanced here, so the next poll does not
                        // depend on the callback having run yet.
                        var logs = m_master.ReadInitCmdLogs(idxToRead, MAX_RECORDS);

                        if (logs.Length > 0)
                        {
                            ((IProgress<ECATInitCmdLog[]>)progress).Report(logs);
                            idxToRead += (uint)logs.Length;

                            sleepMs = 10;
                        }
                    }
                    catch (ECATException ex)
                    {
                        // Read errors are logged and polling continues with the 500 ms wait.
                        string msg = string.Format("{0} ({1})", ex.Message, ex.Code);
                        logger.PrintMessage("ERROR reading : " + msg, enuLogLevels.Error);
                    }

                    // Waiting on the token's handle lets Cancel wake the loop at once instead of
                    // after the full sleep.
                    token.WaitHandle.WaitOne(sleepMs);
                }
            });
        }

        /// <summary>
        /// Does nothing when no task is running. Otherwise it cancels, blocks until the loop exits,
        /// and only then disposes the token source.
        /// </summary>
        private void StopUpdateTask()
        {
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

        /// <summary>
        /// One handler for all four filter combos.
        /// </summary>
        private void CmbFilterAny_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Writes every log in m_logs as one ToTSVString line each, ignoring the filters. A chosen
        /// file that already exists is overwritten.
        /// </summary>
        private void butSave_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new SaveFileDialog();

            dlg.DefaultExt = ".TSV";
            dlg.Filter = "Tab-separated value files (*.TSV)|*.TSV|All files (*.*)|*.*";
            if (dlg.ShowDialog() == true)
            {
                using (var sw = new StreamWriter(dlg.FileName))
                {
                    foreach (ECATInitCmdLog log in m_logs)
                    {
                        sw.WriteLine(log.ToTSVString());
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Shows a master's debug log records in a list, fetched from the master in batches of up to ten.
 * The constructor first reads every record between the master's reported first and last indices
 * through a modal progress dialog. It then checks the auto-update box, whose Checked handler
 * starts a background task that polls for new batches and passes them to the UI thread through a
 * Progress callback. m_idxToRead is the shared cursor: both paths advance it by the number of
 * records appended to m_logs. The Update button, enabled only while auto-update is off, resumes
 * reading from that cursor. Closing the window cancels the poller and waits for it to end.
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
    /// Interaction logic for OnlineDebugLogs.xaml
    /// </summary>
    internal partial class OnlineDebugLogs : Window
    {
        private ECATCfg.ECATMaster m_master;
        /// <summary>
        /// Upper bound on the records requested by each ReadDebugLogs call.
        /// </summary>
        const byte MAX_RECORDS = 10;
        Task m_updateTask;
        CancellationTokenSource m_cancToken;
        /// <summary>
        /// Bound as the list's ItemsSource, so it is changed only on the UI thread: after the
        /// progress dialog closes, or in the Progress callback.
        /// </summary>
        ObservableCollection<ECATDebugLog> m_logs;
        /// <summary>
        /// Index of the next record to fetch; ReadAll resets it to the master's first index when it
        /// falls outside the reported range.
        /// </summary>
        uint m_idxToRead;

        public OnlineDebugLogs(ECATCfg.ECATMaster master)
        {
            m_master = master;

            InitializeComponent();
            UpdateControls();

            m_logs = new ObservableCollection<ECATDebugLog>();
            lstDebugLogs.ItemsSource = m_logs;
            // The filter accepts every item, so list positions match m_logs indices, which the
            // find buttons rely on.
            CollectionViewSource.GetDefaultView(lstDebugLogs.ItemsSource).Filter = DebugLogFilter;
            m_idxToRead = 0;
            // The initial read runs before polling starts, so the poller begins at the cursor this
            // read leaves behind.
            ReadAll();

            // Setting IsChecked to true raises Checked, which starts polling and disables the
            // Update button.
            chkAutoUpdate.IsChecked = true;
        }

        bool DebugLogFilter(object item)
        {
            return true;
        }

        private void Refesh()
        {
            // Re-runs DebugLogFilter over every item of the default view.
            CollectionViewSource.GetDefaultView(lstDebugLogs.ItemsSource).Refresh();
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            // Stops polling before the window closes, so no further batches are appended to a
            // closed window.
            StopUpdateTask();
            base.OnClosing(e);
        }

        void ReadAll()
        {
            uint first, last;
            var log = m_master.Project.Factory.Logger;

            try
            {
                // Supplies the available index range; if it fails, the error is logged and the
                // list is left unchanged.
                m_master.GetDebugLogStatus(out first, out last);
            }
            catch (ECATException x)
            {
                var msg = string.Format("{0} ({1})", x.Message, x.Code);
                log.PrintMessage("ERROR reading GetDebugLogStatus : " + msg, enuLogLevels.Error);
                return;
            }

            // Example: cursor 5 with range 8..20 moves the cursor to 8, giving count 12.
            if (m_idxToRead<first || m_idxToRead >last)
                m_idxToRead = first;
            // The loop below stops before last, so last is treated as exclusive. When the cursor
            // already equals last, count is 0 and no dialog is shown.
            var count = last - m_idxToRead;
            if (count == 0)
                return;
            var dlg = new ProgressDlg("Reading Debug logs...");
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            CancellationToken cancToken = dlg.CancToken;
            IProgress<double> progress = dlg.Progress;
            List<ECATDebugLog> allLogs = new List<ECATDebugLog>((int)count);

            // The lambda advances this local copy. The field is moved only after the dialog
            // closes, and only by the number of records actually collected, so a cancel or an
            // error keeps whatever was read.
            uint idxToRead = m_idxToRead;
            // The start and end indices given here match the absolute index values reported as
            // progress below.
            dlg.SetSingleAction(idxToRead, last, () =>
            {
                while (idxToRead < last)
                {
                    ECATDebugLog[] logs;
                    try
                    {
                        logs = m_master.ReadDebugLogs(idxToRead, MAX_RECORDS);
                    }
                    catch (ECATException x)
                    {
                        log.PrintMessage("ERROR reading at " + idxToRead.ToString() + " : " + x.Message, enuLogLevels.Error);
                        throw new Exception("can not read");
                    }
                    // An empty batch would never advance idxToRead, so it is treated as an error
                    // instead of being retried forever.
                    if (logs.Length == 0)
                    {
                        log.PrintMessage("No logs returned reading at " + idxToRead.ToString(), enuLogLevels.Error);
                        throw new Exception("can not read");
                    }
                    foreach (var l in logs)
                    {
                        allLogs.Add(l);
                    }
                    // Advances by the real batch length. Example: 23 remaining records are read as
                    // 10, 10 and 3.
                    idxToRead += (uint)logs.Length;
                    progress.Report((double)idxToRead);
                    // Cancellation is checked after each batch, so batches already in allLogs are
                    // still appended.
                    cancToken.ThrowIfCancellationRequested();
                }

            });
            // Blocks until the action ends, so allLogs is no longer written to when it is copied
            // below.
            dlg.ShowDialog();
            m_idxToRead += (uint)allLogs.Count;
            foreach (var log1 in allLogs)
                m_logs.Add(log1);
            
            // Selects and scrolls to the newest record.
            lstDebugLogs.Items.MoveCurrentToLast();
            lstDebugLogs.ScrollIntoView(lstDebugLogs.Items.CurrentItem);
        }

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

        bool IsAutoUpdate()
        {
            // IsChecked is nullable; null counts as off.
            if (chkAutoUpdate.IsChecked != null) return (bool)chkAutoUpdate.IsChecked;
            return false;
        }

        void UpdateControls()
        {
            bool auto = IsAutoUpdate();
            // Manual reads are disabled while polling, so the two paths don't both append the same
            // range.
            butUpdate.IsEnabled = !auto;
        }

        private void butUpdate_Click(object sender, RoutedEventArgs e)
        {
            ReadAll();
        }

        void StartUpdateTask()
        {
            m_cancToken = new CancellationTokenSource();
            var token = m_cancToken.Token;
            var log = m_master.Project.Factory.Logger;

            // Created on the UI thread, so this callback runs there and can update m_logs, the
            // cursor and the list directly.
            IProgress<ECATDebugLog[]> progress = new Progress<ECATDebugLog[]>((ECATDebugLog[] logs) =>
            {
                foreach (var log1 in logs)
                    m_logs.Add(log1);
                m_idxToRead += (uint)logs.Length;

                lstDebugLogs.Items.MoveCurrentToLast();
                lstDebugLogs.ScrollIntoView(lstDebugLogs.Items.CurrentItem);
            });

            // Run asynchronous task where we read debug logs
            uint idxToRead = m_idxToRead;
            // The poller starts from a snapshot of the cursor taken on the UI thread.
            m_updateTask = Task.Run(() =>
            {
                while (!token.IsCancellationRequested)
                {
                    // Waits 500 ms when idle, but only 10 ms after a non-empty batch, so a backlog
                    // is drained quickly.
                    int sleepTime = 500;
                    try
                    {
                        // The polling thread keeps its own index, advanced as soon as a batch is
                        // read, so the next poll does not wait for the report to run.
                        ECATDebugLog[] logs = m_master.ReadDebugLogs(idxToRead, MAX_RECORDS);
                        if (logs.Length > 0) { // did we get any ?
                            idxToRead += (uint)logs.Length;
                            progress.Report(logs);
                            sleepTime = 10;
                        }
                    }
                    catch (ECATException x)
                    {
                        // A failed read is logged and retried at the same index after the idle
                        // wait.
                        var msg = string.Format("{0} ({1})", x.Message, x.Code);
                        log.PrintMessage("ERROR reading : " + msg, enuLogLevels.Error);

                    }
                    // Waiting on the token's handle ends early on cancellation, so StopUpdateTask
                    // does not wait out the full interval.
                    token.WaitHandle.WaitOne(sleepTime);
                }
            }
            );
        }

        void StopUpdateTask()
        {
            // Does nothing when no task is running. Otherwise it cancels the task and blocks the
            // calling thread until the loop exits, then releases the token.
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

        private void butSave_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new SaveFileDialog();
            dlg.DefaultExt = ".TSV";
            dlg.Filter = @"Tab-separated value files (*.TSV)|*.TSV|All files (*.*)|*.*";
            var result = dlg.ShowDialog();
            if (result.HasValue && result.Value == true)
            {
                using (var writer = new StreamWriter(dlg.FileName))
                {
                    foreach (var l in m_logs)
                    {
                        // Writes one line per record, with timestamp, mask and text separated by
                        // tabs; an existing file is overwritten.
                        writer.WriteLine(l.TimestampString + "\t" + l.Mask + "\t" + l.Text);
                    }
                }
            }
        }

        private void butFindNext_Click(object sender, RoutedEventArgs e)
        {
            if (txtFind.Text == "")
                return;
            // Searches forward from the item after the selection, or from 0 when nothing is
            // selected. The match is case-sensitive, the search does not wrap, and with no match
            // the selection stays.
            for (int iStart = lstDebugLogs.SelectedIndex + 1; iStart < m_logs.Count; iStart++)
            {
                var l = m_logs[iStart];
                if (l.Text.Contains(txtFind.Text))
                {
                    lstDebugLogs.SelectedItem = l;
                    lstDebugLogs.ScrollIntoView(l);
                    return;
                }
            }
        }

        private void butFindPrev_Click(object sender, RoutedEventArgs e)
        {
            if (txtFind.Text == "")
                return;
            // Searches backward without wrapping; with no selection the start index is -2 and
            // nothing is searched.
            for (int iStart = lstDebugLogs.SelectedIndex - 1; iStart >= 0; iStart--)
            {
                var l = m_logs[iStart];
                if (l.Text.Contains(txtFind.Text))
                {
                    lstDebugLogs.SelectedItem = l;
                    lstDebugLogs.ScrollIntoView(l);
                    return;
                }
            }
        }
    }
}

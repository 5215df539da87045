using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// Modal dialog that runs one action on a worker thread and shows its progress. It closes
    /// when the action ends, also by an exception or by cancellation.
    /// </summary>
    internal partial class ProgressDlg : Window
    {
        private readonly CancellationTokenSource m_cancToken = new CancellationTokenSource();
        private readonly IProgress<double> m_progress;
        private Action m_action;
        private Task m_task;

        public ProgressDlg(string title)
        {
            InitializeComponent();
            Title = title;
            // Created on the UI thread, so the reports reach the bar through the dispatcher.
            m_progress = new Progress<double>(value => progressBar.Value = value);
        }

        public CancellationToken CancToken
        {
            get { return m_cancToken.Token; }
        }

        public IProgress<double> Progress
        {
            get { return m_progress; }
        }

        /// <summary>
        /// The action to run once the dialog shows; min and max scale the progress reports.
        /// Equal values show a bar without scale.
        /// </summary>
        public void SetSingleAction(double min, double max, Action action)
        {
            m_action = action;
            progressBar.Minimum = min;
            progressBar.Maximum = max;
            progressBar.Value = min;
            progressBar.IsIndeterminate = min == max;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (m_action == null || m_task != null)
            {
                Close();
                return;
            }

            m_task = Task.Run(m_action, m_cancToken.Token);
            // The exception of a failed or cancelled action only ends the dialog.
            m_task.ContinueWith(t => Close(), TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void butCancel_Click(object sender, RoutedEventArgs e)
        {
            m_cancToken.Cancel();
        }

        /// <summary>
        /// While the action runs, closing only asks it to stop; the dialog closes when it ends,
        /// so the caller never reads what the action is still writing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (m_task != null && !m_task.IsCompleted)
            {
                m_cancToken.Cancel();
                e.Cancel = true;
            }
            base.OnClosing(e);
        }
    }
}

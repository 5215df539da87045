using ECATCfg;
using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// Shows the project's slaves beside the detected ones. "Update project" replaces the
    /// project's slaves with the detected ones and ends the dialog with true.
    /// </summary>
    internal partial class ScanResultDlg : Window
    {
        private readonly ECATMaster m_master;
        private readonly ECATMaster m_detectedMaster;

        public ScanResultDlg(ECATMaster master, ECATMaster detectedMaster)
        {
            InitializeComponent();

            m_master = master;
            m_detectedMaster = detectedMaster;
            lstCurrent.ItemsSource = master.GetAllEnabledSlaves();
            lstDetected.ItemsSource = detectedMaster.GetAllEnabledSlaves();
        }

        private void butUpdate_Click(object sender, RoutedEventArgs e)
        {
            m_master.MoveAllSlavesFromMaster(m_detectedMaster, false, false);
            DialogResult = true;
        }
    }
}

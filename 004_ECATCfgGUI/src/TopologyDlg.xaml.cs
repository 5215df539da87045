using ECATCfg;
using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// Shows the master's network drawn by ECATTopologyCtrl.
    /// </summary>
    internal partial class TopologyDlg : Window
    {
        public TopologyDlg(ECATMaster master)
        {
            InitializeComponent();
            // Draw is called only here, with the master as it is when the dialog opens.
            topologyCtrl.Draw(master);
        }

        private void butZoomIn_Click(object sender, RoutedEventArgs e)
        {
            topologyCtrl.ZoomIn();
        }

        private void butZoomOut_Click(object sender, RoutedEventArgs e)
        {
            topologyCtrl.ZoomOut();
        }
    }
}

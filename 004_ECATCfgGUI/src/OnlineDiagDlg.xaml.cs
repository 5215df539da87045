using ECATCfg;
using System;
using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// Shows the slave's state and its last emergency.
    /// </summary>
    internal partial class OnlineDiagDlg : Window
    {
        private readonly ECATSlave m_slave;

        public OnlineDiagDlg(ECATSlave slave)
        {
            InitializeComponent();
            m_slave = slave;
            Title = "Diagnosis " + slave.Name;
            // The slave is read as soon as the dialog is built, so a read error shows its message
            // box before the window appears.
            Refresh();
        }

        private void butRefresh_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            try
            {
                // Only ECATException is caught. If a read fails part way, the labels already set
                // show new values and the rest keep their old ones.
                lblState.Content = m_slave.GetSlaveState();

                ECATSlave.ECATSlaveEmergency emergency = m_slave.GetSlaveLastEmergency();
                lblErrorCnt.Content = emergency.errorCnt;
                lblCode.Content = string.Format("0x{0:X4}", emergency.code);
                lblReg.Content = string.Format("0x{0:X2}", emergency.reg);
                // BitConverter joins the bytes with dashes: { 0x01, 0xA2 } gives "01-A2", shown as
                // "01 A2".
                lblData.Content = BitConverter.ToString(emergency.data).Replace('-', ' ');
            }
            catch (ECATException ex)
            {
                MessageBox.Show("ERROR reading diagnosis: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}

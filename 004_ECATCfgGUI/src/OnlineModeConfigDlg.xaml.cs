/*
 * A dialog that chooses how the ECATMaster goes online: through a local network adapter, a gateway
 * IP and port, or an External remote connection described by a GDB comm string. The constructor
 * lists adapters, pre-fills fields from ExternalCommString and OnlineCommConf, checks the radio
 * for the current OnlineMode, and hides and shrinks away groups whose enable flag is cleared. OK
 * validates the checked mode and writes OnlineMode and OnlineCommConf back to the master before
 * closing. When the pcap library could not be loaded, the Local radio cannot be clicked and a
 * message explains why.
 */
using ECATCfg;
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;

namespace ECATCfgGUI
{
    /// <summary>
    /// Interaction logic for OnlineModeConfigDlg.xaml
    /// </summary>
    internal partial class OnlineModeConfigDlg : Window
    {
        private readonly ECATMaster m_master;
        /// <summary>
        /// Holds OK when adapters were listed, or the ECATException code otherwise. Only
        /// UNABLE_LOAD_PCAP is acted on, by CheckNetworkAdaptersLoaded.
        /// </summary>
        private readonly ECATOnlineResult m_GetNetworkAdapters_result;

        /// <summary>
        /// All = -1 sets every bit, so every group stays visible. Local | Remote (5) hides only the
        /// gateway group.
        /// </summary>
        [Flags]
        public enum OnlineModeEnableFlags
        {
            None = 0x00,
            Local = 0x01,
            Gateway = 0x02,
            Remote = 0x04,
            All = -1
        }

        public OnlineModeConfigDlg(ECATMaster master, OnlineModeEnableFlags onlineModeEnableFlags)
        {
            m_master = master;
            InitializeComponent();

            uint timeout;
            string ip;
            ushort port;
            // Gateway and remote fields are pre-filled from ExternalCommString first. The switch
            // below may overwrite them with values from OnlineCommConf.
            if (!string.IsNullOrEmpty(master.ExternalCommString)
                && Utils.ParseGDBCommString(master.ExternalCommString, out timeout, out ip, out port))
            {
                txtGatewayIP.Text = ip;
                txtRemoteIP.Text = ip;

                txtRemotePort.Text = port.ToString();
                txtRemoteTimeout.Text = timeout.ToString();
            }

            var all_network_interfaces = NetworkInterface.GetAllNetworkInterfaces();  // this returns a completely different order than list of device name returned by EC_T_LINK_PARMS_TYPE
            string[] network_adapters_strings = null;
            try     // throws if WinPcap is not installed 
            {
                network_adapters_strings = master.GetNetworkAdapters(); // format = deviceenumname \t description \t mac \t ip

                if (network_adapters_strings != null)
                {
                    for (int i = 0; i < network_adapters_strings.Length; i++)
                    {
                        // Fields are tab-separated, with the description at index 1 and the MAC at
                        // index 2. The MAC is what is matched against the system's interfaces.
                        var key_value_pair = network_adapters_strings[i].Split('\t');
                        string mac = key_value_pair[2];
                        string description = key_value_pair[1];

                        var nic = master.GetRealNetworkInterface(mac, all_network_interfaces);
                        string name = null;
                        if (nic != null)
                        {
                            name = nic.Name + " (" + nic.Description + ")";
                        }
                        else
                        {
                            name = description;    // use this as a fallback is result not found (should not be possible)
                        }

                        // Each entry is prefixed with its position, for example "2=" for the third
                        // adapter. That position is the SelectedIndex stored in OnlineCommConf.
                        network_adapters_strings[i] = i + "=" + name;
                    }
                    cmbNetworkAdapters.ItemsSource = network_adapters_strings;
                }
                m_GetNetworkAdapters_result = ECATOnlineResult.OK;
            }
            catch (ECATException ex)
            {
                // Any ECATException code is kept here rather than shown.
                m_GetNetworkAdapters_result = (ECATOnlineResult)ex.Code;
            }

            switch (master.OnlineMode)
            {
                case ECATOnlineMode.ecatOnlineLocal:
                    radLocal.IsChecked = true;

                    int index;
                    // CheckNetworkAdaptersLoaded shows its error box here, so opening in Local
                    // mode without pcap warns at once. OnlineCommConf "1" selects the second
                    // adapter when at least two are listed.
                    if (CheckNetworkAdaptersLoaded() 
                        && !string.IsNullOrEmpty(master.OnlineCommConf)
                        && int.TryParse(master.OnlineCommConf, out index)
                        && network_adapters_strings != null 
                        && index >= 0 && index < network_adapters_strings.Length)
                    {
                        cmbNetworkAdapters.SelectedIndex = index;
                    }
                    break;

                case ECATOnlineMode.ecatOnlineGateway:
                    radGateway.IsChecked = true;
                    if (!string.IsNullOrEmpty(master.OnlineCommConf))
                    {
                        // A value with more or fewer than one colon leaves the pre-filled gateway
                        // fields unchanged.
                        var key_value_pair = master.OnlineCommConf.Split(':');
                        if (key_value_pair != null && key_value_pair.Length == 2)
                        {
                            txtGatewayIP.Text = key_value_pair[0];
                            txtGatewayPort.Text = key_value_pair[1];
                        }
                    }
                    break;

                case ECATOnlineMode.External:
                    radRemote.IsChecked = true;
                    uint timeoutMsec;       // milliseconds
                    string ipAddress;
                    ushort portNo;
                    if (!string.IsNullOrEmpty(master.OnlineCommConf)
                        && Utils.ParseGDBCommString(master.OnlineCommConf, out timeoutMsec, out ipAddress, out portNo))
                    {
                        txtRemoteIP.Text = ipAddress;
                        txtRemotePort.Text = portNo.ToString();
                        txtRemoteTimeout.Text = timeoutMsec.ToString();
                    }
                    break;
            }

            // Each cleared flag disables its radio, collapses its group and shrinks the window.
            // Remote-only (0x04) removes 115 + 125 = 240 pixels.
            if ((onlineModeEnableFlags & OnlineModeEnableFlags.Local) == OnlineModeEnableFlags.None)
            {
                radLocal.IsEnabled = false;
                grpLocal.Visibility = Visibility.Collapsed;
                Height -= 105 + 10;     // grpLocal height + 10 margin
            }

            if ((onlineModeEnableFlags & OnlineModeEnableFlags.Gateway) == OnlineModeEnableFlags.None)
            {
                radGateway.IsEnabled = false;
                grpGateway.Visibility = Visibility.Collapsed;
                Height -= 115 + 10;     // grpGateway height + 10 margin
            }

            if ((onlineModeEnableFlags & OnlineModeEnableFlags.Remote) == OnlineModeEnableFlags.None)
            {
                radRemote.IsEnabled = false;
                grpRemote.Visibility = Visibility.Collapsed;
                Height -= 125 + 10;     // grpRemote height + 10 margin
            }
        }

        /// <summary>
        /// Checks only the checked mode: its radio must be enabled and its fields non-empty. No
        /// numbers are parsed. A mode whose flag was cleared but which the master still uses fails
        /// here.
        /// </summary>
        private bool Validate()
        {
            if (radLocal.IsChecked.Value)
            {
                if (!radLocal.IsEnabled || cmbNetworkAdapters.SelectedIndex < 0)
                {
                    return false;
                }
            }
            else if (radGateway.IsChecked.Value)
            {
                if (!radGateway.IsEnabled || txtGatewayIP.Text == "" || txtGatewayPort.Text == "")
                {
                    return false;
                }
            }
            else if (radRemote.IsChecked.Value)
            {
                if (!radRemote.IsEnabled
                    || txtRemoteTimeout.Text == ""
                    || txtRemoteIP.Text == "" || txtRemotePort.Text == "")
                {
                    return false;
                }
            }
            return true;
        }

        private void butOK_Click(object sender, RoutedEventArgs e)
        {
            if (!Validate())
            {
                MessageBox.Show("Invalid connection settings", null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The non-empty checks repeat Validate before the master is changed.
            if (radLocal.IsChecked.Value)
            {
                if (cmbNetworkAdapters.SelectedIndex < 0)
                {
                    return;
                }
                m_master.OnlineMode = ECATOnlineMode.ecatOnlineLocal;
                // Stores the adapter's list position, not its name. The constructor resolves it
                // later against the GetNetworkAdapters order.
                m_master.OnlineCommConf = cmbNetworkAdapters.SelectedIndex.ToString();
            }
            else if (radGateway.IsChecked.Value)
            {
                if (txtGatewayIP.Text == "" || txtGatewayPort.Text == "")
                {
                    return;
                }
                m_master.OnlineMode = ECATOnlineMode.ecatOnlineGateway;
                // Written as "ip:port", the form the constructor splits on ':'.
                m_master.OnlineCommConf = txtGatewayIP.Text + ":" + txtGatewayPort.Text;
            }
            else if (radRemote.IsChecked.Value)
            {
                if (txtRemoteTimeout.Text == ""
                    || txtRemoteIP.Text == ""
                    || txtRemotePort.Text == "")
                {
                    return;
                }
                // Validate only checks that the fields are not empty, so the numbers are parsed
                // here before anything is written to the master.
                uint remoteTimeout;
                ushort remotePort;
                if (!uint.TryParse(txtRemoteTimeout.Text, out remoteTimeout)
                    || !ushort.TryParse(txtRemotePort.Text, out remotePort))
                {
                    MessageBox.Show("Invalid connection settings", null, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                m_master.OnlineMode = ECATOnlineMode.External;
                // Builds the same format that ParseGDBCommString reads back in the constructor.
                m_master.OnlineCommConf = Utils.BuildGDBCommString(remoteTimeout, txtRemoteIP.Text, remotePort);
            }
            // Setting DialogResult closes the modal window with a true result.
            DialogResult = true;
        }

        private void radLocal_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!CheckNetworkAdaptersLoaded())
            {
                // Marking the press handled keeps a mouse click from checking Local when pcap
                // failed to load.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns false, after showing an error box, only for UNABLE_LOAD_PCAP. Any other stored
        /// code passes.
        /// </summary>
        private bool CheckNetworkAdaptersLoaded()
        {
            if (m_GetNetworkAdapters_result == ECATOnlineResult.UNABLE_LOAD_PCAP)
            {
                MessageBox.Show("Error loading WinPcap library (wpcap.dll)\n\n" +
                                 "Please install WinPcap package to use 'Local' master", 
                                null, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }
    }
}

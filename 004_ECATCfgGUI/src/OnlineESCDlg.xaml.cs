using ECATCfg;
using System.Globalization;
using System.Text;
using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// Shows the slave's ESC registers from an address on, 16 bytes a line.
    /// </summary>
    internal partial class OnlineESCDlg : Window
    {
        private readonly ECATSlave m_slave;

        public OnlineESCDlg(ECATSlave slave)
        {
            InitializeComponent();
            m_slave = slave;
            ReadRegisters();
        }

        private void butRead_Click(object sender, RoutedEventArgs e)
        {
            ReadRegisters();
        }

        private void ReadRegisters()
        {
            ushort address, length;
            // ushort parsing refuses anything above FFFF. Values are plain hex without a "0x"
            // prefix.
            if (!ushort.TryParse(txtAddress.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address)
                || !ushort.TryParse(txtLength.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out length))
            {
                MessageBox.Show("Invalid address or length", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            byte[] values;
            try
            {
                values = m_slave.ReadReg_Array(address, length);
            }
            catch (ECATException ex)
            {
                MessageBox.Show("ERROR in ReadReg: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var text = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                if (i % 16 == 0)
                    text.AppendFormat("{0}0x{1:X4}:", i == 0 ? "" : "\n", address + i);
                text.AppendFormat(" {0:X2}", values[i]);
            }
            txtValues.Text = text.ToString();
        }
    }
}

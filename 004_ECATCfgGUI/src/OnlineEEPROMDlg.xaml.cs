using ECATCfg;
using System.Globalization;
using System.Text;
using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// Shows the words of the slave's EEPROM from a word address on, 8 words a line.
    /// </summary>
    internal partial class OnlineEEPROMDlg : Window
    {
        private readonly ECATSlave m_slave;

        public OnlineEEPROMDlg(ECATSlave slave)
        {
            InitializeComponent();
            m_slave = slave;
            ReadWords();
        }

        private void butRead_Click(object sender, RoutedEventArgs e)
        {
            ReadWords();
        }

        private void ReadWords()
        {
            uint address, count;
            // Both fields are plain hex without a "0x" prefix, which makes TryParse fail. Address
            // and count are in words.
            if (!uint.TryParse(txtAddress.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address)
                || !uint.TryParse(txtLength.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out count))
            {
                MessageBox.Show("Invalid address or number of words", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            var text = new StringBuilder();
            try
            {
                // Each read gives two words, the first in the low half.
                for (uint i = 0; i < count; i += 2)
                {
                    // The address steps by 2 words a read. For an odd count, the high word of the
                    // last read is dropped.
                    uint twoWords = m_slave.ReadEEPROM(address + i);
                    for (uint j = i; j < i + 2 && j < count; j++)
                    {
                        // Lines break every 8 words counted from the start, not from an aligned
                        // address. Address 0x10 with count 3 gives "0x0010: wwww wwww wwww".
                        if (j % 8 == 0)
                            text.AppendFormat("{0}0x{1:X4}:", j == 0 ? "" : "\n", address + j);
                        text.AppendFormat(" {0:X4}", j == i ? twoWords & 0xFFFF : twoWords >> 16);
                    }
                }
            }
            catch (ECATException ex)
            {
                MessageBox.Show("ERROR in ReadEEPROM: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // After a failed read, the words read before it are still shown. A count of 0 gives
            // empty text.
            txtValues.Text = text.ToString();
        }
    }
}

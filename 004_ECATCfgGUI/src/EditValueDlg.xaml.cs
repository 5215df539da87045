/*
 * Lets the user view or enter a value held as bytes: 1, 2, 4 or 8 bytes show as an unsigned
 * number, other lengths as spaced hex bytes. OK parses the text with TextToValue and either stores
 * the bytes in ResultValue and closes with DialogResult true, or shows an error and stays open.
 * Choosing an enum entry only fills the text box, which OK then parses like typed text.
 */
using ECATCfg;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ECATCfgGUI
{
    /// <summary>
    /// Edits a value given as bytes (little endian), as a number or as hex bytes. A value of
    /// maxLen bits is written with exactly as many bytes as those bits need.
    /// </summary>
    internal partial class EditValueDlg : Window
    {
        private readonly byte[] m_value;
        private readonly int? m_maxLen;

        public EditValueDlg(byte[] value, int? maxLen, bool readOnly, string title = null, ECATEnum enumValues = null)
        {
            InitializeComponent();

            m_value = value;
            m_maxLen = maxLen;
            if (title != null)
                Title = title;

            txtValue.Text = ValueToText(value);
            txtValue.IsReadOnly = readOnly;
            // With OK disabled, a read-only dialog can only be cancelled, so ResultValue stays
            // null.
            butOK.IsEnabled = !readOnly;

            if (enumValues != null)
                cmbEnum.ItemsSource = enumValues.Values;
            else
                cmbEnum.Visibility = Visibility.Collapsed;
        }

        public byte[] ResultValue { get; private set; }

        /// <summary>
        /// Values of 1, 2, 4 or 8 bytes show as an unsigned number, others as hex bytes.
        /// </summary>
        private static string ValueToText(byte[] value)
        {
            if (value == null || value.Length == 0)
                return "";

            if (value.Length == 1 || value.Length == 2 || value.Length == 4 || value.Length == 8)
            {
                // Padding to eight bytes lets one ToUInt64 call cover all four lengths, so {0x34,
                // 0x12} gives 0x1234 and shows as "4660".
                var buf = new byte[8];
                Array.Copy(value, buf, value.Length);
                return BitConverter.ToUInt64(buf, 0).ToString();
            }
            // Three bytes show as "01 02 03", the spaced form that TextToValue reads back as hex
            // tokens.
            return BitConverter.ToString(value).Replace('-', ' ');
        }

        /// <summary>
        /// Bytes of the text, or null when it is no valid value of the allowed length.
        /// </summary>
        private byte[] TextToValue(string text)
        {
            text = text.Trim();
            int? maxBytes = m_maxLen.HasValue ? ECATCfg.Utils.BitToByte(m_maxLen.Value) : (int?)null;

            // Several tokens are hex bytes.
            string[] tokens = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Hex bytes keep their typed order. A single token such as "1A" does not land here; it
            // goes to the decimal parse and fails unless it is written "0x1A".
            if (tokens.Length > 1)
            {
                var bytes = new byte[tokens.Length];
                for (int i = 0; i < tokens.Length; i++)
                {
                    if (!byte.TryParse(tokens[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                        return null;
                }
                return (maxBytes.HasValue && bytes.Length > maxBytes.Value) ? null : bytes;
            }

            // Empty text has no tokens, fails the decimal parse and gives null.
            ulong number;
            // A minus sign is parsed as a long and cast, so -1 becomes 0xFFFFFFFFFFFFFFFF, whose
            // low bytes are its two's complement.
            bool negative = text.StartsWith("-");
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                if (!ulong.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number))
                    return null;
            }
            else if (negative)
            {
                long signedNumber;
                if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out signedNumber))
                    return null;
                number = (ulong)signedNumber;
            }
            else if (!ulong.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out number))
                return null;

            // Without a length the number keeps the old value's length, else takes the smallest
            // of 1, 2, 4 and 8 bytes that holds it.
            int len;
            // With no length and no old value, 300 takes 2 bytes, and -1 takes 1 byte because -1
            // >= -128.
            if (maxBytes.HasValue)
                len = maxBytes.Value;
            else if (m_value != null && m_value.Length > 0)
                len = m_value.Length;
            else
                len = new[] { 1, 2, 4, 8 }.First(n => n == 8 || (negative ? (long)number >= -(1L << (8 * n - 1)) : number < (1UL << (8 * n))));

            // Eight bytes hold any parsed number, so only shorter lengths are checked. In 1 byte,
            // 255 and -128 fit, but 256 and -129 give null.
            if (len < 8)
            {
                bool fits = negative ? (long)number >= -(1L << (8 * len - 1)) : number < (1UL << (8 * len));
                if (!fits)
                    return null;
            }

            var result = new byte[len];
            byte[] numberBytes = BitConverter.GetBytes(number);
            // Bytes past the eighth, when maxLen asks for more, repeat the sign: 0xFF for
            // negatives and 0 otherwise.
            for (int i = 0; i < len; i++)
                result[i] = i < 8 ? numberBytes[i] : (negative ? (byte)0xFF : (byte)0);
            return result;
        }

        private void cmbEnum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbEnum.SelectedValue != null)
                txtValue.Text = cmbEnum.SelectedValue.ToString();
        }

        private void butOK_Click(object sender, RoutedEventArgs e)
        {
            byte[] value = TextToValue(txtValue.Text);
            if (value == null)
            {
                MessageBox.Show("Invalid value", null, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            ResultValue = value;
            DialogResult = true;
        }
    }
}

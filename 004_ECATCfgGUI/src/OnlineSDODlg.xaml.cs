using ECATCfg;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace ECATCfgGUI
{
    /// <summary>
    /// Reads and writes the slave's dictionary objects over SDO.
    /// </summary>
    internal partial class OnlineSDODlg : Window
    {
        private static readonly ByteArrayConverter2 s_valueConverter = new ByteArrayConverter2();
        private readonly ECATSlave m_slave;
        /// <summary>
        /// Last value read of the selected object.
        /// </summary>
        private byte[] m_value;

        public OnlineSDODlg(ECATSlave slave)
        {
            InitializeComponent();
            m_slave = slave;
            // The object list is filled only once, when the dialog opens.
            lstDictObjects.ItemsSource = slave.GetDictObjects(ECATDictObjectFilter.Any);
        }

        private void ReadSelected()
        {
            // Both are cleared first, so a failed read leaves no stale value for the write dialog
            // to start from.
            m_value = null;
            txtValue.Text = "";
            var dictObj = lstDictObjects.SelectedItem as ECATDictObject;
            if (dictObj == null)
                return;

            try
            {
                m_value = m_slave.ReadSDO_Array(dictObj);
            }
            catch (ECATException ex)
            {
                MessageBox.Show("ERROR in ReadSDO: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // A null data type is passed as empty. The enum values let the converter show a value
            // by its name.
            txtValue.Text = (string)s_valueConverter.Convert(new object[] { m_value, dictObj.DataType ?? "", dictObj.EnumValues },
                typeof(string), null, CultureInfo.CurrentCulture);
        }

        private void lstDictObjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReadSelected();
        }

        private void butRead_Click(object sender, RoutedEventArgs e)
        {
            ReadSelected();
        }

        private void butWrite_Click(object sender, RoutedEventArgs e)
        {
            var dictObj = lstDictObjects.SelectedItem as ECATDictObject;
            if (dictObj == null)
                return;

            // m_value is null when the last read failed. A BitLen of 0 passes no bit length to the
            // dialog.
            var dlg = new EditValueDlg(m_value, dictObj.BitLen > 0 ? dictObj.BitLen : (int?)null, false, "Write SDO", dictObj.EnumValues);
            ECATCtrlFactory.ApplyGlobalResourceDictionary(dlg);
            bool? dlgResult = dlg.ShowDialog();
            // A closed or cancelled dialog gives null or false. Either way nothing is written.
            if (!dlgResult.HasValue || !dlgResult.Value)
                return;

            try
            {
                m_slave.WriteSDO_Array(dictObj, dlg.ResultValue);
            }
            catch (ECATException ex)
            {
                MessageBox.Show("ERROR in WriteSDO: " + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The object is read back even after a failed write, so the text shows what the slave
            // now holds.
            ReadSelected();
        }
    }
}

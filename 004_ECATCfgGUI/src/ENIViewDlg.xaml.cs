using System.IO;
using System.Windows;
using System.Xml.Serialization;

namespace ECATCfgGUI
{
    /// <summary>
    /// Shows the ENI generated for the master as XML.
    /// </summary>
    internal partial class ENIViewDlg : Window
    {
        public ENIViewDlg(ENIFile.EtherCATConfig config)
        {
            InitializeComponent();

            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(ENIFile.EtherCATConfig)).Serialize(writer, config);
                txtENI.Text = writer.ToString();
            }
        }
    }
}

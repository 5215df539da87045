// Stand-in for CatalogManager, the maker's COM catalog server that ECATFactory loads on the
// catalog folder and queries with XPath for device templates. It indexes the device templates
// (.PCT files written by ECATFactory.ImportESI) found under the catalog folder.
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace CatalogManager
{
    public interface ICatalogInterface
    {
        bool Load(string catalogPath);
        bool ResetCache(string catalogPath);
        object Query(string xpath);
    }

    /// <summary>
    /// The catalog: a document with one deviceinfo element per device template, holding the
    /// attributes of the template's own deviceinfo (caption, deviceid, ECATVendorID, ...) and
    /// "template", the template's file name relative to the catalog folder.
    /// </summary>
    public class CatalogInterface : ICatalogInterface
    {
        private XmlDocument m_catalog;

        /// <summary>
        /// Reads the templates under catalogPath; false if the folder does not exist.
        /// </summary>
        public bool Load(string catalogPath)
        {
            if (!Directory.Exists(catalogPath))
                return false;

            string root = Path.GetFullPath(catalogPath);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;

            XmlDocument doc = new XmlDocument();
            XmlElement catalog = doc.CreateElement("catalog");
            doc.AppendChild(catalog);
            var templates = Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                .Where(file => string.Equals(Path.GetExtension(file), ".PCT", StringComparison.OrdinalIgnoreCase));
            foreach (string file in templates)
            {
                using (XmlReader reader = XmlReader.Create(file))
                {
                    if (!reader.ReadToFollowing("deviceinfo"))
                        continue;

                    XmlElement info = doc.CreateElement("deviceinfo");
                    while (reader.MoveToNextAttribute())
                    {
                        if (!reader.Name.StartsWith("xmlns"))
                            info.SetAttribute(reader.Name, reader.Value);
                    }
                    info.SetAttribute("template", file.Substring(root.Length));
                    catalog.AppendChild(info);
                }
            }

            m_catalog = doc;
            return true;
        }

        /// <summary>
        /// Drops the catalog; queries answer null until the next Load.
        /// </summary>
        public bool ResetCache(string catalogPath)
        {
            m_catalog = null;
            return true;
        }

        /// <summary>
        /// The nodes the XPath expression selects in the catalog, as an array.
        /// </summary>
        public object Query(string xpath)
        {
            if (m_catalog == null)
                return null;
            return m_catalog.SelectNodes(xpath).Cast<XmlNode>().ToArray();
        }
    }
}

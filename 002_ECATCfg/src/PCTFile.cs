using System.Xml.Serialization;

// XmlSerializer classes of a device template (.PCT file) of the catalog, root element
// devicetemplate, written by ECATFactory.ImportESI for each device of an ESI file. deviceinfo
// holds what the catalog is queried on (attributes); EtherCATconfig holds the ESI device itself.
namespace PCTFile
{
    [XmlRoot("devicetemplate")]
    public class devicetemplate
    {
        public deviceinfo deviceinfo { get; set; }
        public EtherCATconfig EtherCATconfig { get; set; }
        public plcconfig plcconfig { get; set; }
    }

    /// <summary>
    /// Catalog entry of the device. icon, images and sourceFiles are relative to the catalog
    /// sub-folder of the file; location is the group path, vendor group first.
    /// </summary>
    public class deviceinfo
    {
        [XmlAttribute] public string caption { get; set; }
        [XmlAttribute] public string name { get; set; }
        [XmlAttribute] public string version { get; set; }
        [XmlAttribute] public string deviceid { get; set; }
        [XmlAttribute] public uint ECATVendorID { get; set; }
        [XmlIgnore] public bool ECATVendorIDSpecified { get; set; }
        [XmlAttribute] public uint ECATProductCode { get; set; }
        [XmlIgnore] public bool ECATProductCodeSpecified { get; set; }
        [XmlAttribute] public uint ECATRevisionNo { get; set; }
        [XmlIgnore] public bool ECATRevisionNoSpecified { get; set; }
        [XmlAttribute] public bool importedFromESI { get; set; }
        [XmlIgnore] public bool importedFromESISpecified { get; set; }
        [XmlAttribute] public string icon { get; set; }
        [XmlAttribute] public string location { get; set; }
        [XmlElement("description")] public description[] description { get; set; }
        [XmlArrayItem("protocol")] public string[] protocols { get; set; }
        [XmlArrayItem("group")] public group[] groups { get; set; }
        [XmlArrayItem("image")] public string[] images { get; set; }
        [XmlArrayItem("file")] public string[] sourceFiles { get; set; }
    }

    /// <summary>
    /// Description of the device in one language.
    /// </summary>
    public class description
    {
        [XmlAttribute] public string LcId { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Catalog group of the device, with its names (transl).
    /// </summary>
    public class group
    {
        [XmlAttribute] public string name { get; set; }
        [XmlAttribute] public string icon { get; set; }
        [XmlAttribute] public string SortOrder { get; set; }
        [XmlElement("transl")] public transl[] transl { get; set; }
    }

    public class transl
    {
        [XmlAttribute] public string LcId { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// The ESI device with its vendor id (HexDec), EDS dictionary and modules.
    /// </summary>
    public class EtherCATconfig
    {
        [XmlAttribute] public string VendorId { get; set; }
        public ESIFile.EtherCATInfoDescriptionsDevice Device { get; set; }
        public EDS.EDSFile EDSFile { get; set; }
        [XmlArrayItem("Module")] public ESIFile.EtherCATInfoDescriptionsModule[] Modules { get; set; }
    }

    /// <summary>
    /// PLC settings of the device; empty when imported from an ESI file.
    /// </summary>
    public class plcconfig
    {
    }
}

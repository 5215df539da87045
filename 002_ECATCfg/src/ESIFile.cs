using System.Linq;
using System.Xml.Serialization;

// XmlSerializer classes of the EtherCAT Slave Information (ESI) file, root element EtherCATInfo,
// and of its dictionary (EtherCATDict) and modules (EtherCATModule) files. Only the elements and
// attributes the library reads are mapped; the others are skipped when a file is read. The device
// is also embedded in the device templates (PCTFile) and read back from there.
namespace ESIFile
{
    /// <summary>
    /// Text in one language (LcId 1033 = English).
    /// </summary>
    public class NameType
    {
        [XmlAttribute] public string LcId { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Root of an ESI file.
    /// </summary>
    [XmlRoot("EtherCATInfo")]
    public class EtherCATInfo
    {
        [XmlAttribute] public string Version { get; set; }
        /// <summary>External files; the first one holds the modules (root EtherCATModule).</summary>
        [XmlElement("InfoReference")] public string[] InfoReference { get; set; }
        public EtherCATInfoVendor Vendor { get; set; }
        public EtherCATInfoDescriptions Descriptions { get; set; }
    }

    public class EtherCATInfoVendor
    {
        /// <summary>HexDec vendor id.</summary>
        public string Id { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ImageFile16x14", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    /// <summary>
    /// Image of the vendor: Image16x14 = embedded BMP data, ImageFile16x14 = BMP file path.
    /// </summary>
    public enum ItemChoiceType
    {
        [XmlEnum("ImageData16x14")] Image16x14,
        ImageFile16x14
    }

    /// <summary>
    /// Image of a group: embedded data, file path, or Type = name of a predefined image (the
    /// Image16x14 element).
    /// </summary>
    public enum ItemChoiceType1
    {
        [XmlEnum("ImageData16x14")] Image16x14,
        ImageFile16x14,
        [XmlEnum("Image16x14")] Type
    }

    /// <summary>
    /// Image of a module class.
    /// </summary>
    public enum ItemChoiceType2
    {
        [XmlEnum("ImageData16x14")] Image16x14,
        ImageFile16x14
    }

    /// <summary>
    /// Image of a slot.
    /// </summary>
    public enum ItemChoiceType3
    {
        [XmlEnum("ImageData16x14")] Image16x14,
        ImageFile16x14
    }

    /// <summary>
    /// Image of a device: embedded data, file path, or Type = name of a predefined image.
    /// </summary>
    public enum ItemChoiceType5
    {
        [XmlEnum("ImageData16x14")] Image16x14,
        ImageFile16x14,
        [XmlEnum("Image16x14")] Type
    }

    /// <summary>
    /// Image of a module.
    /// </summary>
    public enum ItemChoiceType6
    {
        [XmlEnum("ImageData16x14")] Image16x14,
        ImageFile16x14
    }

    public class EtherCATInfoDescriptions
    {
        [XmlArrayItem("Group")] public EtherCATInfoDescriptionsGroup[] Groups { get; set; }
        [XmlArrayItem("Device")] public EtherCATInfoDescriptionsDevice[] Devices { get; set; }
        [XmlArrayItem("Module")] public EtherCATInfoDescriptionsModule[] Modules { get; set; }

        /// <summary>
        /// The group of the given type, or null.
        /// </summary>
        public EtherCATInfoDescriptionsGroup FindGroup(string type)
        {
            return Groups?.FirstOrDefault(item => item.Type == type);
        }
    }

    /// <summary>
    /// Group of the catalog tree.
    /// </summary>
    public class EtherCATInfoDescriptionsGroup
    {
        [XmlAttribute] public int SortOrder { get; set; }
        [XmlIgnore] public bool SortOrderSpecified { get; set; }
        public string Type { get; set; }
        public string ParentGroup { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ImageFile16x14", typeof(string))]
        [XmlElement("Image16x14", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }

    /// <summary>
    /// A device (slave) of the ESI file.
    /// </summary>
    public class EtherCATInfoDescriptionsDevice
    {
        /// <summary>One letter per port A..D: Y = Ethernet, H = hot connect, K = E-Bus, blank = none.</summary>
        [XmlAttribute] public string Physics { get; set; }
        [XmlAttribute] public bool Invisible { get; set; }
        [XmlIgnore] public bool InvisibleSpecified { get; set; }
        public DeviceTypeType Type { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("URL")] public NameType[] URL { get; set; }
        public InfoType Info { get; set; }
        public string GroupType { get; set; }
        [XmlElement("Profile")] public DeviceTypeProfile[] Profile { get; set; }
        [XmlElement("Fmmu")] public DeviceTypeFmmu[] Fmmu { get; set; }
        [XmlElement("Sm")] public DeviceTypeSM[] Sm { get; set; }
        [XmlElement("Su")] public DeviceTypeSu[] Su { get; set; }
        [XmlElement("RxPdo")] public PdoType[] RxPdo { get; set; }
        [XmlElement("TxPdo")] public PdoType[] TxPdo { get; set; }
        public DeviceTypeMailbox Mailbox { get; set; }
        public DeviceTypeDC Dc { get; set; }
        public DeviceTypeSlots Slots { get; set; }
        public DeviceTypeESC ESC { get; set; }
        public DeviceTypeEeprom Eeprom { get; set; }
        [XmlElement("SubDevice")] public DeviceTypeSubDevice[] SubDevice { get; set; }
        [XmlElement("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ImageFile16x14", typeof(string))]
        [XmlElement("Image16x14", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType5 ItemElementName { get; set; }
    }

    /// <summary>
    /// Device type name (text) and identity (HexDec attributes).
    /// </summary>
    public class DeviceTypeType
    {
        [XmlAttribute] public string ProductCode { get; set; }
        [XmlAttribute] public string RevisionNo { get; set; }
        [XmlAttribute] public string SerialNo { get; set; }
        [XmlAttribute] public DeviceTypeTypeCheckProductCode CheckProductCode { get; set; }
        [XmlIgnore] public bool CheckProductCodeSpecified { get; set; }
        [XmlAttribute] public DeviceTypeTypeCheckRevisionNo CheckRevisionNo { get; set; }
        [XmlIgnore] public bool CheckRevisionNoSpecified { get; set; }
        [XmlAttribute] public DeviceTypeTypeCheckSerialNo CheckSerialNo { get; set; }
        [XmlIgnore] public bool CheckSerialNoSpecified { get; set; }
        [XmlAttribute] public bool UseLrdLwr { get; set; }
        [XmlIgnore] public bool UseLrdLwrSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public enum DeviceTypeTypeCheckProductCode { NONE, EQ }

    public enum DeviceTypeTypeCheckRevisionNo { NONE, EQ, LW, LW_EQ, HW, HW_EQ }

    public enum DeviceTypeTypeCheckSerialNo { NONE, EQ }

    public class InfoType
    {
        public InfoTypeStateMachine StateMachine { get; set; }
        [XmlElement("Port")] public InfoTypePort[] Port { get; set; }
        /// <summary>HexDec register address of the identification value.</summary>
        public string IdentificationAdo { get; set; }
        public bool IdentificationReg134 { get; set; }
        [XmlIgnore] public bool IdentificationReg134Specified { get; set; }
    }

    public class InfoTypePort
    {
        public string Label { get; set; }
    }

    public class InfoTypeStateMachine
    {
        public InfoTypeStateMachineTimeout Timeout { get; set; }
    }

    /// <summary>
    /// State change timeouts in ms.
    /// </summary>
    public class InfoTypeStateMachineTimeout
    {
        public int PreopTimeout { get; set; }
        public int SafeopOpTimeout { get; set; }
        public int BackToInitTimeout { get; set; }
        public int BackToSafeopTimeout { get; set; }
    }

    /// <summary>
    /// Device profile: number, channels (ChannelCount int or ChannelInfo items) and the object
    /// dictionary, either a DictionaryFile path or the Dictionary itself.
    /// </summary>
    public class DeviceTypeProfile
    {
        public int ProfileNo { get; set; }
        [XmlIgnore] public bool ProfileNoSpecified { get; set; }
        public int AddInfo { get; set; }
        [XmlIgnore] public bool AddInfoSpecified { get; set; }
        [XmlElement("ChannelCount", typeof(int))]
        [XmlElement("ChannelInfo", typeof(ProfileTypeChannelInfo))]
        public object[] Items { get; set; }
        [XmlElement("DictionaryFile", typeof(string))]
        [XmlElement("Dictionary", typeof(DictionaryType))]
        public object Item { get; set; }
    }

    public class ProfileTypeChannelInfo
    {
        public int ProfileNo { get; set; }
        public int AddInfo { get; set; }
        [XmlIgnore] public bool AddInfoSpecified { get; set; }
        [XmlElement("DisplayName")] public NameType[] DisplayName { get; set; }
    }

    /// <summary>
    /// Root of an external dictionary file.
    /// </summary>
    [XmlRoot("EtherCATDict")]
    public class EtherCATDict
    {
        public DictionaryType Dictionary { get; set; }
    }

    /// <summary>
    /// CoE object dictionary: the data types and the objects.
    /// </summary>
    public class DictionaryType
    {
        [XmlArrayItem("DataType")] public DataTypeType[] DataTypes { get; set; }
        [XmlArrayItem("Object")] public ObjectType[] Objects { get; set; }
    }

    /// <summary>
    /// Data type: a base type, an array (ArrayInfo), a record (SubItem) or an enum (EnumInfo).
    /// </summary>
    public class DataTypeType
    {
        public string Name { get; set; }
        public string BaseType { get; set; }
        public int BitSize { get; set; }
        [XmlElement("ArrayInfo", typeof(ArrayInfoType))]
        [XmlElement("SubItem", typeof(SubItemType))]
        [XmlElement("EnumInfo", typeof(EnumInfoType))]
        public object[] Items { get; set; }

        /// <summary>
        /// True when the items are the values of an enum.
        /// </summary>
        [XmlIgnore]
        public bool IsEnum
        {
            get { return Items != null && Items.Length != 0 && Items.All(item => item is EnumInfoType); }
        }
    }

    public class ArrayInfoType
    {
        public int LBound { get; set; }
        public int Elements { get; set; }
    }

    /// <summary>
    /// Member of a record data type.
    /// </summary>
    public class SubItemType
    {
        /// <summary>HexDec sub-index.</summary>
        public string SubIdx { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int BitSize { get; set; }
        public int BitOffs { get; set; }
        public ObjectFlagsType Flags { get; set; }
    }

    /// <summary>
    /// One value of an enum data type: Enum is its HexDec value, Text its names.
    /// </summary>
    public class EnumInfoType
    {
        [XmlElement("Text")] public NameType[] Text { get; set; }
        public string Enum { get; set; }
    }

    /// <summary>
    /// Object of the dictionary; Type names one of the DataTypes.
    /// </summary>
    public class ObjectType
    {
        public EntryTypeIndex Index { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        public string Type { get; set; }
        public int BitSize { get; set; }
        public ObjectInfoType Info { get; set; }
        public ObjectFlagsType Flags { get; set; }
    }

    /// <summary>
    /// Default and limit values of an object, and of its sub-items.
    /// </summary>
    public class ObjectInfoType
    {
        [XmlElement(DataType = "hexBinary")] public byte[] DefaultData { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] MinData { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] MaxData { get; set; }
        [XmlElement("SubItem")] public ObjectInfoSubItemType[] SubItem { get; set; }
    }

    public class ObjectInfoSubItemType
    {
        public string Name { get; set; }
        public ObjectInfoType Info { get; set; }
    }

    /// <summary>
    /// Access ("ro", "rw", "wo") and PDO mapping ("R", "T", "RT") of an object.
    /// </summary>
    public class ObjectFlagsType
    {
        public string Access { get; set; }
        public string PdoMapping { get; set; }
    }

    public class DeviceTypeMailbox
    {
        [XmlAttribute] public bool DataLinkLayer { get; set; }
        public DeviceTypeMailboxEoE EoE { get; set; }
        public DeviceTypeMailboxCoE CoE { get; set; }
        public DeviceTypeMailboxFoE FoE { get; set; }
    }

    public class DeviceTypeMailboxCoE
    {
        [XmlElement("InitCmd")] public DeviceTypeMailboxCoEInitCmd[] InitCmd { get; set; }
        [XmlAttribute] public bool PdoAssign { get; set; }
        [XmlIgnore] public bool PdoAssignSpecified { get; set; }
        [XmlAttribute] public bool PdoConfig { get; set; }
        [XmlIgnore] public bool PdoConfigSpecified { get; set; }
        [XmlAttribute] public bool CompleteAccess { get; set; }
        [XmlIgnore] public bool CompleteAccessSpecified { get; set; }
        /// <summary>EDS file, relative to the ESI file.</summary>
        [XmlAttribute] public string EdsFile { get; set; }
    }

    /// <summary>
    /// CoE start-up command of a device. Transition holds "IP", "PS", "SO", ...
    /// </summary>
    public class DeviceTypeMailboxCoEInitCmd
    {
        [XmlElement("Transition")] public string[] Transition { get; set; }
        public string Index { get; set; }
        public string SubIndex { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] Data { get; set; }
        public string Comment { get; set; }
        [XmlAttribute] public bool Fixed { get; set; }
        [XmlIgnore] public bool FixedSpecified { get; set; }
        [XmlAttribute] public bool CompleteAccess { get; set; }
        [XmlIgnore] public bool CompleteAccessSpecified { get; set; }
    }

    public class DeviceTypeMailboxEoE
    {
        [XmlAttribute] public bool IP { get; set; }
    }

    public class DeviceTypeMailboxFoE
    {
    }

    /// <summary>
    /// Sync manager: type text (MBoxOut, MBoxIn, Outputs, Inputs) and HexDec settings.
    /// </summary>
    public class DeviceTypeSM
    {
        [XmlAttribute] public string MinSize { get; set; }
        [XmlAttribute] public string MaxSize { get; set; }
        [XmlAttribute] public string DefaultSize { get; set; }
        [XmlAttribute] public string StartAddress { get; set; }
        [XmlAttribute] public string ControlByte { get; set; }
        [XmlAttribute] public string Enable { get; set; }
        [XmlAttribute] public bool Virtual { get; set; }
        [XmlIgnore] public bool VirtualSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Sync unit name.
    /// </summary>
    public class DeviceTypeSu
    {
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// FMMU: type text (Outputs, Inputs, MBoxState), sync manager and sync unit.
    /// </summary>
    public class DeviceTypeFmmu
    {
        [XmlAttribute] public int Sm { get; set; }
        [XmlIgnore] public bool SmSpecified { get; set; }
        [XmlAttribute] public int Su { get; set; }
        [XmlIgnore] public bool SuSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// PDO of a device or module, with its oversampling (OS*) settings.
    /// </summary>
    public class PdoType
    {
        public EntryTypeIndex Index { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("Exclude")] public EntryTypeIndex[] Exclude { get; set; }
        [XmlElement("Entry")] public PdoTypeEntry[] Entry { get; set; }
        [XmlAttribute] public bool Fixed { get; set; }
        [XmlIgnore] public bool FixedSpecified { get; set; }
        [XmlAttribute] public bool Mandatory { get; set; }
        [XmlIgnore] public bool MandatorySpecified { get; set; }
        [XmlAttribute] public int Sm { get; set; }
        [XmlIgnore] public bool SmSpecified { get; set; }
        [XmlAttribute] public int Su { get; set; }
        [XmlIgnore] public bool SuSpecified { get; set; }
        [XmlAttribute] public int PdoOrder { get; set; }
        [XmlIgnore] public bool PdoOrderSpecified { get; set; }
        [XmlAttribute] public int OSMin { get; set; }
        [XmlIgnore] public bool OSMinSpecified { get; set; }
        [XmlAttribute] public int OSMax { get; set; }
        [XmlIgnore] public bool OSMaxSpecified { get; set; }
        [XmlAttribute] public int OSIndexInc { get; set; }
        [XmlIgnore] public bool OSIndexIncSpecified { get; set; }
        [XmlAttribute] public bool OverwrittenByModule { get; set; }
        [XmlIgnore] public bool OverwrittenByModuleSpecified { get; set; }
    }

    public class PdoTypeEntry
    {
        public EntryTypeIndex Index { get; set; }
        public string SubIndex { get; set; }
        public int BitLen { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        public string Comment { get; set; }
        public EntryTypeDataType DataType { get; set; }
        [XmlAttribute] public bool Fixed { get; set; }
        [XmlIgnore] public bool FixedSpecified { get; set; }
    }

    /// <summary>
    /// HexDec index; with DependOnSlot (DependOnSlotGroup) the slot's index increment is added.
    /// </summary>
    public class EntryTypeIndex
    {
        [XmlAttribute] public bool DependOnSlot { get; set; }
        [XmlIgnore] public bool DependOnSlotSpecified { get; set; }
        [XmlAttribute] public bool DependOnSlotGroup { get; set; }
        [XmlIgnore] public bool DependOnSlotGroupSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public class EntryTypeDataType
    {
        [XmlText] public string Value { get; set; }
    }

    public class DeviceTypeDC
    {
        [XmlElement("OpMode")] public DeviceTypeDCOpMode[] OpMode { get; set; }
    }

    /// <summary>
    /// Distributed clocks operation mode; times in ns.
    /// </summary>
    public class DeviceTypeDCOpMode
    {
        public string Name { get; set; }
        public string Desc { get; set; }
        /// <summary>HexDec value of the activation register.</summary>
        public string AssignActivate { get; set; }
        public DeviceTypeDCOpModeTime CycleTimeSync0 { get; set; }
        public DeviceTypeDCOpModeTime ShiftTimeSync0 { get; set; }
        public DeviceTypeDCOpModeTime CycleTimeSync1 { get; set; }
        public DeviceTypeDCOpModeTime ShiftTimeSync1 { get; set; }
        [XmlElement("Sm")] public DeviceTypeDCOpModeSM[] Sm { get; set; }
    }

    /// <summary>
    /// A SYNC cycle or shift time in ns, with its factor of the task cycle and, for shifts, the
    /// Input flag.
    /// </summary>
    public class DeviceTypeDCOpModeTime
    {
        [XmlAttribute] public int Factor { get; set; }
        [XmlIgnore] public bool FactorSpecified { get; set; }
        [XmlAttribute] public bool Input { get; set; }
        [XmlIgnore] public bool InputSpecified { get; set; }
        [XmlText] public int Value { get; set; }
    }

    /// <summary>
    /// PDOs that an operation mode assigns to sync manager No.
    /// </summary>
    public class DeviceTypeDCOpModeSM
    {
        [XmlAttribute] public int No { get; set; }
        [XmlElement("Pdo")] public DeviceTypeDCOpModeSMPdo[] Pdo { get; set; }
    }

    public class DeviceTypeDCOpModeSMPdo
    {
        [XmlAttribute] public int OSFac { get; set; }
        [XmlIgnore] public bool OSFacSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Slots of a modular device; increments are HexDec.
    /// </summary>
    public class DeviceTypeSlots
    {
        [XmlElement("Slot")] public SlotType[] Slot { get; set; }
        [XmlElement("SlotGroupData")] public DeviceTypeSlotsSlotGroupData[] SlotGroupData { get; set; }
        [XmlElement("ModulePdoGroup")] public DeviceTypeSlotsModulePdoGroup[] ModulePdoGroup { get; set; }
        [XmlAttribute] public string SlotPdoIncrement { get; set; }
        [XmlAttribute] public string SlotIndexIncrement { get; set; }
        [XmlAttribute] public string SlotGroupPdoIncrement { get; set; }
        [XmlAttribute] public string SlotGroupIndexIncrement { get; set; }
        [XmlAttribute] public bool DownloadModuleIdentList { get; set; }
        [XmlIgnore] public bool DownloadModuleIdentListSpecified { get; set; }
        [XmlAttribute] public bool DownloadModuleAddressList { get; set; }
        [XmlIgnore] public bool DownloadModuleAddressListSpecified { get; set; }
        /// <summary>"IP", "PS" or "SO".</summary>
        [XmlAttribute] public string DownloadModuleListTransition { get; set; }
    }

    /// <summary>
    /// Slot: the modules it takes (ModuleIdent items or ModuleClass items) and how many.
    /// </summary>
    public class SlotType
    {
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("ModuleIdent", typeof(SlotTypeModuleIdent))]
        [XmlElement("ModuleClass", typeof(SlotTypeModuleClass))]
        public object[] Items { get; set; }
        [XmlElement("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ImageFile16x14", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
        [XmlAttribute] public int MinInstances { get; set; }
        [XmlAttribute] public int MaxInstances { get; set; }
        [XmlAttribute] public string SlotPdoIncrement { get; set; }
        [XmlAttribute] public string SlotIndexIncrement { get; set; }
        [XmlAttribute] public int SlotGroup { get; set; }
        [XmlIgnore] public bool SlotGroupSpecified { get; set; }
    }

    /// <summary>
    /// HexDec ident of a module the slot takes; Default marks the default module.
    /// </summary>
    public class SlotTypeModuleIdent
    {
        [XmlAttribute] public bool Default { get; set; }
        [XmlIgnore] public bool DefaultSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Class of the modules the slot takes (ModuleTypeType.ModuleClass).
    /// </summary>
    public class SlotTypeModuleClass
    {
        [XmlAttribute] public string Class { get; set; }
        [XmlElement("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ImageFile16x14", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
    }

    public class DeviceTypeSlotsSlotGroupData
    {
        /// <summary>HexDec slot group number.</summary>
        [XmlAttribute] public string SlotGroup { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        /// <summary>Embedded BMP data (byte[]) or BMP file path (string).</summary>
        [XmlElement("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ImageFile16x14", typeof(string))]
        public object Item { get; set; }
    }

    /// <summary>
    /// Alignment (bytes) of the module PDOs of a group, padded with the TxPdo/RxPdo indexes.
    /// </summary>
    public class DeviceTypeSlotsModulePdoGroup
    {
        [XmlAttribute] public int Alignment { get; set; }
        [XmlAttribute] public string TxPdo { get; set; }
        [XmlAttribute] public string RxPdo { get; set; }
    }

    /// <summary>
    /// Initial values (HexDec) of ESC registers, e.g. the watchdogs.
    /// </summary>
    public class DeviceTypeESC
    {
        public string Reg0400 { get; set; }
        public string Reg0410 { get; set; }
        public string Reg0420 { get; set; }
    }

    public class DeviceTypeEeprom
    {
        [XmlElement("BootStrap", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ConfigData", typeof(byte[]), DataType = "hexBinary")]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }
        [XmlIgnore] public ItemsChoiceType2[] ItemsElementName { get; set; }
    }

    public enum ItemsChoiceType2
    {
        BootStrap,
        ConfigData
    }

    /// <summary>
    /// Another device in the same housing, found in the catalog by ProductCode/RevisionNo and
    /// attached to the device PreviousDevice (0 = this one) at port PreviousPortNo.
    /// </summary>
    public class DeviceTypeSubDevice
    {
        [XmlAttribute] public string ProductCode { get; set; }
        [XmlAttribute] public string RevisionNo { get; set; }
        [XmlAttribute] public int PreviousDevice { get; set; }
        [XmlIgnore] public bool PreviousDeviceSpecified { get; set; }
        [XmlAttribute] public int PreviousPortNo { get; set; }
        [XmlIgnore] public bool PreviousPortNoSpecified { get; set; }
    }

    /// <summary>
    /// Module of a modular device.
    /// </summary>
    public class ModuleType
    {
        public ModuleTypeType Type { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("TxPdo")] public PdoType[] TxPdo { get; set; }
        [XmlElement("RxPdo")] public PdoType[] RxPdo { get; set; }
        public ModuleTypeMailbox Mailbox { get; set; }
        public string DcOpModeName { get; set; }
        [XmlElement("Profile")] public DeviceTypeProfile[] Profile { get; set; }
    }

    public class ModuleTypeType
    {
        /// <summary>HexDec module ident.</summary>
        [XmlAttribute] public string ModuleIdent { get; set; }
        [XmlAttribute] public string ModuleClass { get; set; }
        [XmlAttribute] public int ModulePdoGroup { get; set; }
        [XmlIgnore] public bool ModulePdoGroupSpecified { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public class ModuleTypeMailbox
    {
        public ModuleTypeMailboxCoE CoE { get; set; }
    }

    public class ModuleTypeMailboxCoE
    {
        [XmlElement("InitCmd")] public ModuleTypeMailboxCoEInitCmd[] InitCmd { get; set; }
        [XmlAttribute] public bool PdoAssign { get; set; }
        [XmlIgnore] public bool PdoAssignSpecified { get; set; }
        [XmlAttribute] public bool PdoConfig { get; set; }
        [XmlIgnore] public bool PdoConfigSpecified { get; set; }
    }

    /// <summary>
    /// CoE start-up command of a module; its index may depend on the slot.
    /// </summary>
    public class ModuleTypeMailboxCoEInitCmd
    {
        [XmlElement("Transition")] public string[] Transition { get; set; }
        public EntryTypeIndex Index { get; set; }
        public string SubIndex { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] Data { get; set; }
        public string Comment { get; set; }
        [XmlAttribute] public bool CompleteAccess { get; set; }
        [XmlIgnore] public bool CompleteAccessSpecified { get; set; }
    }

    /// <summary>
    /// Module as listed in the ESI Descriptions, with its image.
    /// </summary>
    public class EtherCATInfoDescriptionsModule : ModuleType
    {
        [XmlElement("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
        [XmlElement("ImageFile16x14", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item { get; set; }
        [XmlIgnore] public ItemChoiceType6 ItemElementName { get; set; }

        public EtherCATInfoDescriptionsModule()
        { }

        /// <summary>
        /// Module of an external modules file.
        /// </summary>
        public EtherCATInfoDescriptionsModule(ModuleType src)
        {
            Type = src.Type;
            Name = src.Name;
            TxPdo = src.TxPdo;
            RxPdo = src.RxPdo;
            Mailbox = src.Mailbox;
            DcOpModeName = src.DcOpModeName;
            Profile = src.Profile;
        }
    }

    /// <summary>
    /// Root of an external modules file.
    /// </summary>
    [XmlRoot("EtherCATModule")]
    public class EtherCATModule
    {
        [XmlArrayItem("Module")] public ModuleType[] Modules { get; set; }
    }
}

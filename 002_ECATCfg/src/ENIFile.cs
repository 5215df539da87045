using System.Xml.Serialization;

// XmlSerializer classes of the EtherCAT Network Information (ENI) file, root element
// EtherCATConfig, that ECATMaster.GenerateENI builds for the master: the master settings, one
// Slave element per slave (init commands, process data, mailbox, DC), the cyclic frames and the
// process image. Elements are declared in the order the file format gives them.
namespace ENIFile
{
    /// <summary>
    /// Root of an ENI file.
    /// </summary>
    [XmlRoot("EtherCATConfig")]
    public class EtherCATConfig
    {
        [XmlAttribute] public string Version { get; set; }
        public EtherCATConfigConfig Config { get; set; }
    }

    public class EtherCATConfigConfig
    {
        public EtherCATConfigConfigMaster Master { get; set; }
        [XmlElement("Slave")] public EtherCATConfigConfigSlave[] Slave { get; set; }
        [XmlElement("Cyclic")] public EtherCATConfigConfigCyclic[] Cyclic { get; set; }
        public EtherCATConfigConfigProcessImage ProcessImage { get; set; }
    }

    public class EtherCATConfigConfigMaster
    {
        public EtherCATConfigConfigMasterInfo Info { get; set; }
        public EtherCATConfigConfigMasterMailboxStates MailboxStates { get; set; }
        public EtherCATConfigConfigMasterEoE EoE { get; set; }
        [XmlArrayItem("InitCmd")] public ECatCmdType[] InitCmds { get; set; }
    }

    public class EtherCATConfigConfigMasterInfo
    {
        public string Name { get; set; }
        /// <summary>Destination MAC address.</summary>
        [XmlElement(DataType = "hexBinary")] public byte[] Destination { get; set; }
        /// <summary>Source MAC address.</summary>
        [XmlElement(DataType = "hexBinary")] public byte[] Source { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] EtherType { get; set; }
    }

    /// <summary>
    /// Logical area where the mailbox state FMMUs of the slaves are mapped.
    /// </summary>
    public class EtherCATConfigConfigMasterMailboxStates
    {
        public int StartAddr { get; set; }
        public int Count { get; set; }
    }

    public class EtherCATConfigConfigMasterEoE
    {
        public int MaxPorts { get; set; }
        public int MaxFrames { get; set; }
        public int MaxMACs { get; set; }
    }

    /// <summary>
    /// Text with an optional language id.
    /// </summary>
    public class NameType
    {
        [XmlAttribute] public string LcId { get; set; }
        [XmlText] public string Value { get; set; }

        public NameType()
        { }

        public NameType(string name)
        {
            Value = name;
        }

        public static NameType[] NewNameTypeList(string name)
        {
            return new NameType[] { new NameType(name) };
        }

        /// <summary>
        /// Copy of ESI names (null gives null).
        /// </summary>
        public static NameType[] CopyFromESINameType(ESIFile.NameType[] src)
        {
            if (src == null)
                return null;
            NameType[] ret = new NameType[src.Length];
            for (int i = 0; i < src.Length; i++)
                ret[i] = new NameType { LcId = src[i].LcId, Value = src[i].Value };
            return ret;
        }
    }

    /// <summary>
    /// State transition of an init command.
    /// </summary>
    public enum TransitionType
    {
        IP, PS, PI, SP, SO, SI, OS, OP, OI, IB, BI, II, PP, SS
    }

    public class EtherCATConfigConfigSlave
    {
        public EtherCATConfigConfigSlaveInfo Info { get; set; }
        public EtherCATConfigConfigSlaveProcessData ProcessData { get; set; }
        public EtherCATConfigConfigSlaveMailbox Mailbox { get; set; }
        [XmlArrayItem("InitCmd")] public ECatCmdType[] InitCmds { get; set; }
        [XmlElement("PreviousPort")] public EtherCATConfigConfigSlavePreviousPort[] PreviousPort { get; set; }
        public EtherCATConfigConfigSlaveHotConnect HotConnect { get; set; }
        public EtherCATConfigConfigSlaveDC DC { get; set; }
    }

    public class EtherCATConfigConfigSlaveInfo
    {
        public string Name { get; set; }
        public int PhysAddr { get; set; }
        public int AutoIncAddr { get; set; }
        public EtherCATConfigConfigSlaveInfoIdentification Identification { get; set; }
        public string Physics { get; set; }
        public int VendorId { get; set; }
        public int ProductCode { get; set; }
        public int RevisionNo { get; set; }
        public int SerialNo { get; set; }
        public string ProductRevision { get; set; }
    }

    /// <summary>
    /// Register (HexDec Ado) and value that identify a hot connect slave.
    /// </summary>
    public class EtherCATConfigConfigSlaveInfoIdentification
    {
        public string Ado { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Port (A..D) of the previous slave this slave is connected to.
    /// </summary>
    public class EtherCATConfigConfigSlavePreviousPort
    {
        public string Port { get; set; }
        public int PhysAddr { get; set; }

        public EtherCATConfigConfigSlavePreviousPort()
        { }

        /// <param name="port">Port number, 0 = A .. 3 = D.</param>
        /// <param name="physAddr">Physical address of the previous slave.</param>
        public EtherCATConfigConfigSlavePreviousPort(int port, int physAddr)
        {
            Port = ((char)('A' + port)).ToString();
            PhysAddr = physAddr;
        }
    }

    public class EtherCATConfigConfigSlaveHotConnect
    {
        public NameType GroupName { get; set; }
        public int GroupMemberCnt { get; set; }
        [XmlElement("IdentifyCmd")] public ECatCmdType[] IdentifyCmd { get; set; }
    }

    /// <summary>
    /// Distributed clocks settings of a slave; times in ns.
    /// </summary>
    public class EtherCATConfigConfigSlaveDC
    {
        public bool ReferenceClock { get; set; }
        [XmlIgnore] public bool ReferenceClockSpecified { get; set; }
        public int CycleTime0 { get; set; }
        [XmlIgnore] public bool CycleTime0Specified { get; set; }
        public int CycleTime1 { get; set; }
        [XmlIgnore] public bool CycleTime1Specified { get; set; }
        public int ShiftTime { get; set; }
        [XmlIgnore] public bool ShiftTimeSpecified { get; set; }
        /// <summary>SYNC1 cycle time before it is made relative to SYNC0; not written.</summary>
        [XmlIgnore] public int CycleTime1_Original { get; set; }
    }

    /// <summary>
    /// Process data of a slave: its bits in the output (Send) and input (Recv) images, the
    /// sync managers and the PDOs (Items, TxPdo or RxPdo as ItemsElementName says).
    /// </summary>
    public class EtherCATConfigConfigSlaveProcessData
    {
        [XmlElement("Send")] public EtherCATConfigConfigSlaveProcessDataSend[] Send { get; set; }
        [XmlElement("Recv")] public EtherCATConfigConfigSlaveProcessDataRecv[] Recv { get; set; }
        public SyncManagerSettings Sm0 { get; set; }
        public SyncManagerSettings Sm1 { get; set; }
        public SyncManagerSettings Sm2 { get; set; }
        public SyncManagerSettings Sm3 { get; set; }
        public SyncManagerSettings Sm4 { get; set; }
        public SyncManagerSettings Sm5 { get; set; }
        public SyncManagerSettings Sm6 { get; set; }
        public SyncManagerSettings Sm7 { get; set; }
        public SyncManagerSettings Sm8 { get; set; }
        public SyncManagerSettings Sm9 { get; set; }
        public SyncManagerSettings Sm10 { get; set; }
        public SyncManagerSettings Sm11 { get; set; }
        public SyncManagerSettings Sm12 { get; set; }
        public SyncManagerSettings Sm13 { get; set; }
        public SyncManagerSettings Sm14 { get; set; }
        public SyncManagerSettings Sm15 { get; set; }
        [XmlElement("TxPdo", typeof(PdoType))]
        [XmlElement("RxPdo", typeof(PdoType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public PdoType[] Items { get; set; }
        [XmlIgnore] public ItemsChoiceType1[] ItemsElementName { get; set; }
    }

    public class EtherCATConfigConfigSlaveProcessDataSend
    {
        public int BitStart { get; set; }
        public int BitLength { get; set; }
    }

    public class EtherCATConfigConfigSlaveProcessDataRecv
    {
        public int BitStart { get; set; }
        public int BitLength { get; set; }
    }

    public enum ItemsChoiceType1
    {
        [XmlEnum("TxPdo")] Tx,
        [XmlEnum("RxPdo")] Rx
    }

    public class SyncManagerSettings
    {
        public SyncManagerSettingsType Type { get; set; }
        public int MinSize { get; set; }
        [XmlIgnore] public bool MinSizeSpecified { get; set; }
        public int MaxSize { get; set; }
        [XmlIgnore] public bool MaxSizeSpecified { get; set; }
        public int DefaultSize { get; set; }
        [XmlIgnore] public bool DefaultSizeSpecified { get; set; }
        public int StartAddress { get; set; }
        public int ControlByte { get; set; }
        public int Enable { get; set; }
        public bool Virtual { get; set; }
        [XmlIgnore] public bool VirtualSpecified { get; set; }
        /// <summary>Indexes of the PDOs assigned to the sync manager.</summary>
        [XmlElement("Pdo")] public int[] Pdo { get; set; }
    }

    public enum SyncManagerSettingsType
    {
        Outputs,
        Inputs
    }

    public class EtherCATConfigConfigSlaveMailbox
    {
        [XmlAttribute] public bool DataLinkLayer { get; set; }
        [XmlIgnore] public bool DataLinkLayerSpecified { get; set; }
        public MailboxSendInfoType Send { get; set; }
        public MailboxRecvInfoType Recv { get; set; }
        public EtherCATConfigConfigSlaveMailboxBootStrap BootStrap { get; set; }
        [XmlElement("Protocol")] public EtherCATConfigConfigSlaveMailboxProtocol[] Protocol { get; set; }
        public EtherCATConfigConfigSlaveMailboxEoE EoE { get; set; }
        public EtherCATConfigConfigSlaveMailboxCoE CoE { get; set; }
    }

    public class MailboxSendInfoType
    {
        public int Start { get; set; }
        public int Length { get; set; }
    }

    public class MailboxRecvInfoType
    {
        public int Start { get; set; }
        public int Length { get; set; }
        /// <summary>Poll cycle in ms.</summary>
        public int PollTime { get; set; }
        [XmlIgnore] public bool PollTimeSpecified { get; set; }
        /// <summary>Bit of the mailbox state in the mailbox states area.</summary>
        public int StatusBitAddr { get; set; }
        [XmlIgnore] public bool StatusBitAddrSpecified { get; set; }
    }

    public class EtherCATConfigConfigSlaveMailboxBootStrap
    {
        public MailboxSendInfoType Send { get; set; }
        public MailboxRecvInfoType Recv { get; set; }
    }

    public class EtherCATConfigConfigSlaveMailboxEoE
    {
        [XmlArrayItem("InitCmd")] public MailboxCmdType[] InitCmds { get; set; }
    }

    public class EtherCATConfigConfigSlaveMailboxCoE
    {
        [XmlArrayItem("InitCmd")] public EtherCATConfigConfigSlaveMailboxCoEInitCmd[] InitCmds { get; set; }
        public ProfileType Profile { get; set; }
    }

    public enum EtherCATConfigConfigSlaveMailboxProtocol
    {
        AoE,
        EoE,
        CoE,
        FoE,
        SoE,
        VoE
    }

    /// <summary>
    /// Mailbox init command (EoE).
    /// </summary>
    public class MailboxCmdType
    {
        [XmlAttribute] public bool Fixed { get; set; }
        [XmlElement("Transition")] public TransitionType[] Transition { get; set; }
        public string Comment { get; set; }
        public int Timeout { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] Data { get; set; }
    }

    /// <summary>
    /// CoE init command (SDO download); Ccs 1 = download.
    /// </summary>
    public class EtherCATConfigConfigSlaveMailboxCoEInitCmd
    {
        [XmlAttribute] public bool Fixed { get; set; }
        [XmlIgnore] public bool FixedSpecified { get; set; }
        [XmlAttribute] public bool CompleteAccess { get; set; }
        [XmlIgnore] public bool CompleteAccessSpecified { get; set; }
        [XmlElement("Transition")] public TransitionType[] Transition { get; set; }
        public string Comment { get; set; }
        public int Timeout { get; set; }
        public int Ccs { get; set; }
        public int Index { get; set; }
        public int SubIndex { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] Data { get; set; }
    }

    public class ProfileType
    {
        [XmlElement("ChannelInfo")] public ProfileTypeChannelInfo[] ChannelInfo { get; set; }
    }

    public class ProfileTypeChannelInfo
    {
        public int ProfileNo { get; set; }
        public int AddInfo { get; set; }
        [XmlElement("DisplayName")] public NameType[] DisplayName { get; set; }
    }

    public class PdoType
    {
        [XmlAttribute] public bool Fixed { get; set; }
        [XmlIgnore] public bool FixedSpecified { get; set; }
        [XmlAttribute] public bool Mandatory { get; set; }
        [XmlIgnore] public bool MandatorySpecified { get; set; }
        [XmlAttribute] public int Sm { get; set; }
        [XmlIgnore] public bool SmSpecified { get; set; }
        [XmlAttribute] public int Su { get; set; }
        [XmlIgnore] public bool SuSpecified { get; set; }
        /// <summary>HexDec index.</summary>
        public string Index { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        [XmlElement("Exclude")] public string[] Exclude { get; set; }
        [XmlElement("Entry")] public PdoTypeEntry[] Entry { get; set; }
    }

    public class PdoTypeEntry
    {
        [XmlAttribute] public bool Fixed { get; set; }
        [XmlIgnore] public bool FixedSpecified { get; set; }
        public EntryTypeIndex Index { get; set; }
        public string SubIndex { get; set; }
        public int BitLen { get; set; }
        [XmlElement("Name")] public NameType[] Name { get; set; }
        public string Comment { get; set; }
        public EntryTypeDataType DataType { get; set; }
    }

    public class EntryTypeIndex
    {
        [XmlText] public string Value { get; set; }
    }

    public class EntryTypeDataType
    {
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Cyclic frames of one task.
    /// </summary>
    public class EtherCATConfigConfigCyclic
    {
        public string Comment { get; set; }
        /// <summary>Cycle time in us.</summary>
        public int CycleTime { get; set; }
        [XmlIgnore] public bool CycleTimeSpecified { get; set; }
        public int Priority { get; set; }
        [XmlIgnore] public bool PrioritySpecified { get; set; }
        public string TaskId { get; set; }
        [XmlElement("Frame")] public EtherCATConfigConfigCyclicFrame[] Frame { get; set; }
    }

    public class EtherCATConfigConfigCyclicFrame
    {
        public string Comment { get; set; }
        [XmlElement("Cmd")] public EtherCATConfigConfigCyclicFrameCmd[] Cmd { get; set; }
    }

    /// <summary>
    /// Command of a cyclic frame: logical (Addr) or slave (Adp/Ado) addressed, with the byte
    /// offsets of its data in the input and output images.
    /// </summary>
    public class EtherCATConfigConfigCyclicFrameCmd
    {
        /// <summary>Master states the command is sent in: "INIT", "PREOP", "SAFEOP", "OP".</summary>
        [XmlElement("State")] public string[] State { get; set; }
        public string Comment { get; set; }
        public int Cmd { get; set; }
        public int Adp { get; set; }
        [XmlIgnore] public bool AdpSpecified { get; set; }
        public int Ado { get; set; }
        [XmlIgnore] public bool AdoSpecified { get; set; }
        public int Addr { get; set; }
        [XmlIgnore] public bool AddrSpecified { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] Data { get; set; }
        public int DataLength { get; set; }
        [XmlIgnore] public bool DataLengthSpecified { get; set; }
        public int Cnt { get; set; }
        [XmlIgnore] public bool CntSpecified { get; set; }
        public int InputOffs { get; set; }
        [XmlIgnore] public bool InputOffsSpecified { get; set; }
        public int OutputOffs { get; set; }
        [XmlIgnore] public bool OutputOffsSpecified { get; set; }
    }

    public class EtherCATConfigConfigProcessImage
    {
        public ProcessImageType Inputs { get; set; }
        public ProcessImageType Outputs { get; set; }
    }

    public class ProcessImageType
    {
        public int ByteSize { get; set; }
        [XmlElement("Variable")] public VariableType[] Variable { get; set; }
    }

    /// <summary>
    /// A PDO entry in the process image; BitOffs counts from the start of the image.
    /// </summary>
    public class VariableType
    {
        public string Name { get; set; }
        public string Comment { get; set; }
        public string DataType { get; set; }
        public int BitSize { get; set; }
        public int BitOffs { get; set; }
    }

    /// <summary>
    /// EtherCAT command codes of an init command.
    /// </summary>
    public enum EcCmdType
    {
        NOP = 0, APRD = 1, APWR = 2, APRW = 3, FPRD = 4, FPWR = 5, FPRW = 6, BRD = 7, BWR = 8,
        BRW = 9, LRD = 10, LWR = 11, LRW = 12, ARMW = 13, FRMW = 14
    }

    /// <summary>
    /// Requires: Required (written "cycle") = the command is sent in a cycle of its own.
    /// </summary>
    public enum ECatCmdTypeRequires
    {
        [XmlEnum("cycle")] Required
    }

    /// <summary>
    /// Kind of validation of a command; Unset writes none.
    /// </summary>
    public enum ECatCmdTypeValidateType
    {
        Unset
    }

    /// <summary>
    /// Expected data of a read command, its mask, and how long (ms) to retry until it matches.
    /// </summary>
    public class ECatCmdTypeValidate
    {
        [XmlElement(DataType = "hexBinary")] public byte[] Data { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] DataMask { get; set; }
        public int Timeout { get; set; }
    }

    /// <summary>
    /// EtherCAT init command of the master or of a slave.
    /// </summary>
    public class ECatCmdType
    {
        [XmlElement("Transition")] public TransitionType[] Transition { get; set; }
        public string Comment { get; set; }
        public ECatCmdTypeRequires Requires { get; set; }
        [XmlIgnore] public bool RequiresSpecified { get; set; }
        public int Cmd { get; set; }
        public int Adp { get; set; }
        public int Ado { get; set; }
        [XmlElement(DataType = "hexBinary")] public byte[] Data { get; set; }
        public int DataLength { get; set; }
        [XmlIgnore] public bool DataLengthSpecified { get; set; }
        public int Cnt { get; set; }
        public int Retries { get; set; }
        public ECatCmdTypeValidate Validate { get; set; }

        public ECatCmdType()
        { }

        /// <summary>
        /// Write command with its data.
        /// </summary>
        public ECatCmdType(TransitionType[] transition, string comment, int cmd, int adp, int ado, int cnt, int retries, byte[] data,
            byte[] validateData, byte[] validateDataMask, int validateTimeout, ECatCmdTypeRequires? requires, ECatCmdTypeValidateType validateType)
            : this(transition, comment, cmd, adp, ado, cnt, retries, validateData, validateDataMask, validateTimeout, requires)
        {
            Data = data;
        }

        /// <summary>
        /// Read command of dataLength bytes.
        /// </summary>
        public ECatCmdType(TransitionType[] transition, string comment, int cmd, int adp, int ado, int cnt, int retries, int dataLength,
            byte[] validateData, byte[] validateDataMask, int validateTimeout, ECatCmdTypeRequires? requires, ECatCmdTypeValidateType validateType)
            : this(transition, comment, cmd, adp, ado, cnt, retries, validateData, validateDataMask, validateTimeout, requires)
        {
            DataLength = dataLength;
            DataLengthSpecified = true;
        }

        ECatCmdType(TransitionType[] transition, string comment, int cmd, int adp, int ado, int cnt, int retries,
            byte[] validateData, byte[] validateDataMask, int validateTimeout, ECatCmdTypeRequires? requires)
        {
            Transition = transition;
            Comment = comment;
            Cmd = cmd;
            Adp = adp;
            Ado = ado;
            Cnt = cnt;
            Retries = retries;
            if (requires != null)
            {
                Requires = requires.Value;
                RequiresSpecified = true;
            }
            if (validateData != null)
                Validate = new ECatCmdTypeValidate { Data = validateData, DataMask = validateDataMask, Timeout = validateTimeout };
        }
    }
}

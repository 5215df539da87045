/*
 * Models one EtherCAT slave in a configuration. It is built from a device template's ESI data,
 * holds every user-editable setting, is stored with DataContractSerializer, reaches a live slave
 * through the root ECATMaster, and produces the slave's ENI section. The constructor copies
 * defaults out of the ESI device description: sync managers, PDOs, FMMUs, sync units, mailbox, DC
 * op mode and slots. It may also build sub-device slaves, which AddSubDevices later inserts beside
 * this one. Property setters go through SetProperty, which raises PropertyChanged and marks the
 * owning project modified, and several setters cascade into others: DC fields set
 * DCOpModeCustomized, and Enabled reaches all descendants. Online calls and ENI generation find
 * the master by walking the Parent chain, so they need an attached slave; deserialization needs
 * the static factory that ImportFromFile sets before ReadObject runs.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Threading;
using ESIFile;
using ENIFile;
using System.Collections.ObjectModel;
using EDS;


namespace ECATCfg
{
    /// <summary>
    /// Provides access to an EtherCAT slave.
    /// Do not use the constructor to instantiate this class. Use <see cref="ECATFactory.CreateSlave"/>
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATSlave")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D104262D-557B-4276-8D8A-A462EA0A9BB8")]
    public partial class ECATSlave : INotifyPropertyChanged, IParentHierarchy
    {
        #region InnerClass
        /// <summary>
        /// Holds the last emergency reported for this slave, as returned by the master through
        /// GetSlaveLastEmergency. The counter, code and register fields start at zero, and data
        /// starts as an allocated buffer.
        /// </summary>
        public class ECATSlaveEmergency
        {
            public uint errorCnt = 0;
            public ushort code = 0;
            public byte reg = 0;
            /// <summary>
            /// Five bytes are allocated up front, so a reader gets a non-null array even before any
            /// emergency has been filled in.
            /// </summary>
            public byte[] data = new byte[5];
        }
        #endregion //InnerClass

        #region PLCVarAssignment
        /// <summary>
        /// One saved PLC variable binding of a PDO entry. SwapSlots keeps arrays of these, one
        /// element per entry position, so bindings can follow a module when it moves to another
        /// slot.
        /// </summary>
        private class PLCVarAssignment
        {
            public string PLCVariable;
            public string PLCVariableInfo;
        }
        #endregion

        #region EnumsFlags
        /// <summary>
        /// Bit values OR-ed into the single flags byte of the EoE init command built by
        /// GenerateENISlaveEoEInitCmds. A flag is set only for a value that is actually present: IP
        /// enabled with a static address and subnet mask gives 0x01 | 0x02 | 0x04 = 0x07.
        /// </summary>
        [Flags]
        private enum EoEFlags { IPEnable = 0x01, IPAddress = 0x02, SubnetMask = 0x04, DefaultGateway = 0x08, DNSServer = 0x10, DNSName = 0x20 }

        /// <summary>
        /// Bits of the ESI AssignActivate word. LoadDCOpModeFromESI decodes the booleans from these
        /// bits, and GetCyclicUnitInitCmdData clears AllFlags before setting the bits again from
        /// the current fields.
        /// </summary>
        [Flags]
        private enum DCActivateAssignFlags
        {
            DCEnabled = 0x100,
            Sync0Enable = 0x200,
            Sync1Enable = 0x400,
            AssignLocalCyclicUnit = 0x01,
            AssignLocalLatch0 = 0x10,
            AssignLocalLatch1 = 0x20,
            /// <summary>
            /// Union of the six flags above, 0x400 | 0x200 | 0x100 | 0x20 | 0x10 | 0x01 = 0x731. It
            /// is the mask of the bits this class manages in AssignActivate; any other bit from the
            /// ESI value passes through unchanged.
            /// </summary>
            AllFlags = 0x731,
        };
        #endregion

        #region member variables
        /// <summary>
        /// Upper bound accepted by the EoE_DNSName setter, and the fixed width of the name field in
        /// the EoE init data, where shorter names are zero-padded to this length.
        /// </summary>
        private const int DNSNAME_MAXLENGTH = 15;
        /// <summary>
        /// Written to m_schemaVersion on construction and again after each deserialization.
        /// OnDeserialized runs upgrade steps for files whose stored value is lower than this.
        /// </summary>
        private const int SCHEMA_VERSION = 1;

        // Generic stuff

        private ECATDeviceTemplate m_template;

        /// <summary>
        /// Each DataMember Name is the key stored in saved files. It must stay unchanged even where
        /// it differs from the field name, such as EoE_IPPort or CheckPreviousSlaveAddr; renaming
        /// it makes the value be lost on load.
        /// </summary>
        [DataMember(Name = "SchemaVersion")]
        private int m_schemaVersion = SCHEMA_VERSION;

        [DataMember(Name = "Name")]
        private string m_name = "";

        /// <summary>
        /// Physical station address. PhysAddr can change it only while m_manualPhysAddr is true;
        /// otherwise it is changed through ForcePhysAddr.
        /// </summary>
        [DataMember(Name = "PhysAddr")]
        private UInt16 m_physAddr;

        [DataMember(Name = "ManualPhysAddr")]
        private bool m_manualPhysAddr;

        /// <summary>
        /// Auto-increment position address. Every online call uses it to address this slave, and
        /// ProcessingOrder is derived from it; it is set through ForceAutoIncrAddr.
        /// </summary>
        [DataMember(Name = "AutoIncrAddr")]
        private UInt16 m_autoIncrAddr;

        /// <summary>
        /// Only the template file name is stored; OnDeserialized reloads m_template from it through
        /// the current factory.
        /// </summary>
        [DataMember(Name = "TemplateFileName")]
        private string m_templateFileName;

        /// <summary>
        /// One slave list per used port other than the template's OutPortNum port, built in the
        /// constructor. Slaves connected downstream of this one live in these lists.
        /// </summary>
        [DataMember(Name = "SubNetworksList")]
        private List<ECATSlavesList> m_subNetworksList;

        /// <summary>
        /// Owning list, or null while the slave is detached. The owner can be an ECATSlavesList or
        /// an ECATHotConnectGroup, and Master walks upward from here.
        /// </summary>
        [DataMember(Name = "Parent")]
        private IParentHierarchy m_parent = null;

        /// <summary>
        /// Port and physical address of the slave this one hangs from, used for the ENI
        /// PreviousPort element and set during DoActionOnAllEnabledSlaves. The values Invalid and
        /// -1 mean the slave hangs directly from the master.
        /// </summary>
        [DataMember(Name = "PreviousPortNum")]
        private ECATPortNum m_previousPortNum;

        /// <summary>
        /// Kept as int so that -1 can mark "no previous slave", which a UInt16 address could not
        /// hold.
        /// </summary>
        [DataMember(Name = "PreviousPhyAddr")]
        private int m_previousPhyAddr;

        /// <summary>
        /// SyncManagers in ESI order. The position in this list is the SM number used by DC op mode
        /// PDO mapping and by the 0x1C10 + i assign objects.
        /// </summary>
        [DataMember(Name = "SyncManagersList")]
        private List<ECATSyncManager> m_syncManagersList;

        /// <summary>
        /// All PDOs, device-level and module-level, in display order. ENI output uses the order
        /// from GetSortedPDOList instead.
        /// </summary>
        [DataMember(Name = "PDOList", Order = 0)]
        private ObservableCollection<ECATPDO> m_PDOList;

        [DataMember(Name = "FmmuList", Order = 0)]
        private List<ECATFmmu> m_FmmuList;

        /// <summary>
        /// State transition timeouts. m_timeout1_IP also bounds the PreOp wait in DetectModules.
        /// </summary>
        [DataMember(Name = "Timeout_IP")]
        private int m_timeout1_IP;

        [DataMember(Name = "Timeout_PS_SO")]
        private int m_timeout2_PS_SO;

        [DataMember(Name = "Timeout_P_I")]
        private int m_timeout3_P_I;

        [DataMember(Name = "Timeout_OS")]
        private int m_timeout4_OS;

        /// <summary>
        /// When this is false, the Enabled setter has also disabled all descendants.
        /// </summary>
        [DataMember(Name = "Enabled")]
        private bool m_enabled;

        /// <summary>
        /// Read by GetAllocationUnits; when true, every process data FMMU uses LRD or LWR instead
        /// of LRW.
        /// </summary>
        [DataMember(Name = "UseLrdLwr")]
        private bool m_useLrdLwr;

        /// <summary>
        /// One entry per sync unit, from 0 up to the highest FMMU Su in the ESI. GetAllocationUnits
        /// indexes it by FMMU Su, and GetSUCycleTimeForDC reads entry 0.
        /// </summary>
        [DataMember(Name = "SyncUnitAssignList")]
        private List<ECATSyncUnitAssign> m_syncUnitAssignList;

        /// <summary>
        /// CoE init commands that came from the ESI, from modules or from the user. They are
        /// emitted after the generated PDO and slot commands.
        /// </summary>
        [DataMember(Name = "CoeInitCmdList")]
        private ObservableCollection<ECATCoeInitCmd> m_CoeInitCmdList;

        /// <summary>
        /// Mailbox poll period, written to the ENI only when non-zero. The constructor sets it to 0
        /// when an MBoxState FMMU exists.
        /// </summary>
        [DataMember(Name = "MailboxPollTime")]
        private uint m_mailboxPollTime;

        /// <summary>
        /// The download switches start from the ESI CoE attributes; modules can turn them on but
        /// never off.
        /// </summary>
        [DataMember(Name = "DownloadPDOAssign")]
        private bool m_downloadPDOAssign;

        [DataMember(Name = "DownloadPDOConfig")]
        private bool m_downloadPDOConfig;

        [DataMember(Name = "DownloadSlotsConfig")]
        private bool m_downloadSlotsConfig;

        [DataMember(Name = "CompleteSDOAccess")]
        private bool m_completeSDOAccess;

        /// <summary>
        /// Bootstrap mailbox settings, taken from the ESI EEPROM BootStrap bytes. They appear in
        /// the ENI only while this flag is true.
        /// </summary>
        [DataMember(Name = "BootMailboxCfg")]
        private bool m_bootMailboxCfg;

        [DataMember(Name = "BootMailboxOutAddr")]
        private UInt16 m_bootMailboxOutAddr;

        [DataMember(Name = "BootMailboxInAddr")]
        private UInt16 m_bootMailboxInAddr;

        [DataMember(Name = "BootMailboxOutSize")]
        private UInt16 m_bootMailboxOutSize;

        [DataMember(Name = "BootMailboxInSize")]
        private UInt16 m_bootMailboxInSize;

        /// <summary>
        /// Identity check flags. Vendor id checking starts true, and the other checks follow the
        /// ESI Type attributes.
        /// </summary>
        [DataMember(Name = "CheckVendorID")]
        private bool m_checkVendorID;

        [DataMember(Name = "CheckProductCode")]
        private bool m_checkProductCode;

        /// <summary>
        /// Revision check mode mapped from the ESI CheckRevisionNo attribute; it is NONE when the
        /// attribute is absent or has an unmapped value.
        /// </summary>
        [DataMember(Name = "CheckRevisionNo")]
        private RevisionNoCheckType m_checkRevisionNo;

        [DataMember(Name = "CheckSerialNo")]
        private bool m_checkSerialNo;

        [DataMember(Name = "CheckIdentification")]
        private bool m_checkIdentification;

        /// <summary>
        /// Serialized as CheckPreviousSlaveAddr. When true, a previous-address read is added to the
        /// hot connect identify commands.
        /// </summary>
        [DataMember(Name = "CheckPreviousSlaveAddr")]
        private bool m_checkHCPreviousSlaveAddr;

        /// <summary>
        /// Index into the ESI Dc/OpMode array, or -1 when the device has none. The DC fields below
        /// were last loaded from that entry unless m_DCOpModeCustomized is set.
        /// </summary>
        [DataMember(Name = "DCOpModeIdx")]
        private int m_DCOpModeIdx;

        /// <summary>
        /// Set by every DC property setter. It is cleared only when LoadDCOpModeFromESI resets the
        /// DC fields.
        /// </summary>
        [DataMember(Name = "DCOpModeCustomized")]
        private bool m_DCOpModeCustomized;

        [DataMember(Name = "DCEnabled")]
        private bool m_DCEnabled;

        /// <summary>
        /// The SYNC0 cycle is given either as this time or as m_sync0cycleTimeFactor. The setters
        /// keep at most one of the two non-zero.
        /// </summary>
        [DataMember(Name = "Sync0CycleTime")]
        private double m_sync0cycleTime;

        /// <summary>
        /// A factor of 0 means unused; a positive factor multiplies the SU cycle and a negative one
        /// divides it in CalcDCTimings. ResetDCOpMode sets this to 1.
        /// </summary>
        [DataMember(Name = "Sync0CycleTimeFactor")]
        private int m_sync0cycleTimeFactor;

        [DataMember(Name = "Sync0ShiftTime")]
        private double m_sync0shiftTime;

        [DataMember(Name = "Sync0ShiftTimeFactor")]
        private int m_sync0shiftTimeFactor;

        /// <summary>
        /// When set, CalcDCTimings subtracts the input shift time from the SYNC0 shift.
        /// </summary>
        [DataMember(Name = "Sync0ShiftTimeInput")]
        private bool m_sync0shiftTimeInput;

        [DataMember(Name = "Sync0Enable")]
        private bool m_sync0enable;

        [DataMember(Name = "Sync1CycleTime")]
        private double m_sync1cycleTime;

        [DataMember(Name = "Sync1CycleTimeFactor")]
        private int m_sync1cycleTimeFactor;

        [DataMember(Name = "Sync1ShiftTime")]
        private double m_sync1shiftTime;

        [DataMember(Name = "Sync1ShiftTimeInput")]
        private bool m_sync1shiftTimeInput;

        [DataMember(Name = "Sync1Enable")]
        private bool m_sync1enable;

        /// <summary>
        /// The local cyclic unit flag and DCEnabled are kept mutually exclusive by their setters.
        /// GenerateENISlaveDC emits DC data only when one of them is true.
        /// </summary>
        [DataMember(Name = "AssignLocalCyclicUnit")]
        private bool m_assignLocalCyclicUnit;

        [DataMember(Name = "AssignLocalLatch0")]
        private bool m_assignLocalLatch0;

        [DataMember(Name = "AssignLocalLatch1")]
        private bool m_assignLocalLatch1;

        /// <summary>
        /// EoE settings. The constructor enables EoE and DHCP only for devices whose ESI declares
        /// EoE.
        /// </summary>
        [DataMember(Name = "EoE_enable")]
        private bool m_EoE_enable;

        [DataMember(Name = "EoE_IPPort")]
        private bool m_EoE_IPEnable;

        [DataMember(Name = "EoE_DHCP")]
        private bool m_EoE_DHCP;

        /// <summary>
        /// IPv4 values are held as four bytes in normal written order, or null when unset.
        /// GenerateENISlaveEoEInitCmds writes them reversed.
        /// </summary>
        [DataMember(Name = "EoE_IPAddress")]
        private byte[] m_EoE_IPAddress;

        [DataMember(Name = "EoE_SubnetMask")]
        private byte[] m_EoE_SubnetMask;

        [DataMember(Name = "EoE_DefaultGateway")]
        private byte[] m_EoE_DefaultGateway;

        [DataMember(Name = "EoE_DNSServer")]
        private byte[] m_EoE_DNSServer;

        [DataMember(Name = "EoE_DNSName")]
        private string m_EoE_DNSName;

        /// <summary>
        /// Sets the time stamp byte in the EoE init data. With IP disabled, this flag alone is
        /// enough to produce the command.
        /// </summary>
        [DataMember(Name = "EoE_TimeStampReq")]
        private bool m_EoE_TimeStampReq;

        /// <summary>
        /// Each Set flag decides whether the matching register value is an override. The
        /// constructor sets a flag only when the ESI supplies that register.
        /// </summary>
        [DataMember(Name = "WatchdogSetMultiplier")]
        private bool m_WatchdogMultiplierSet;

        [DataMember(Name = "WatchdogSetPDI")]
        private bool m_WatchdogPDISet;

        [DataMember(Name = "WatchdogSetSM")]
        private bool m_WatchdogSMSet;

        [DataMember(Name = "WatchdogMultiplierValue")]
        private UInt16 m_WatchdogMultiplierValue;

        [DataMember(Name = "WatchdogPDIValue")]
        private UInt16 m_WatchdogPDIValue;

        [DataMember(Name = "WatchdogSMValue")]
        private UInt16 m_WatchdogSMValue;

        /// <summary>
        /// ESC register address used for identification, where 0 means none. An address of 0 blocks
        /// enabling CheckIdentification.
        /// </summary>
        [DataMember(Name = "IdentificationAdo")]
        private UInt16 m_IdentificationAdo;

        [DataMember(Name = "IdentificationValue")]
        private UInt16 m_IdentificationValue;

        [DataMember(Name = "HCPreviousSlaveAddr")]
        private UInt16 m_HCPreviousSlaveAddr;

        /// <summary>
        /// Slots in order. Each ESI slot is expanded into MaxInstances entries that share its
        /// ESISlotIdx.
        /// </summary>
        [DataMember(Name = "SlotsList")]
        private List<ECATSlot> m_slotsList;

        [DataMember(Name = "URL")]
        private string m_URL;

        /// <summary>
        /// Stored relative to the project or import work path. m_EDSFile is not serialized and is
        /// reloaded from this name.
        /// </summary>
        [DataMember(Name = "EDSFileName")]
        private string m_EDSFileName;

        /// <summary>
        /// Read-only wrappers created lazily by PDOList and CoeInitCmdList. They stay null after
        /// deserialization until first use, because DataContractSerializer runs no constructors or
        /// field initializers.
        /// </summary>
        private ReadOnlyObservableCollection<ECATPDO> m_ROpdoList;

        private ReadOnlyObservableCollection<ECATCoeInitCmd> m_ROcoeInitCmdList;

        // Temp data ==================
        private List<ECATSlave> m_tmpSiblingSubDevices;

        /// <summary>
        /// Both temporary lists are filled by CreateSubDevices. m_tmpSiblingSubDevices holds
        /// siblings waiting for AddSubDevices; this one holds every sub-device slot in ESI order,
        /// with null where no template was found.
        /// </summary>
        private List<ECATSlave> m_tmpSubDevices;

        // Non-serializable data ==================
        private EDSFile m_EDSFile = null;
        /// <summary>
        /// Display-only topology link. Every traversal sets it to the actual predecessor, even an
        /// invisible one, unlike m_previousPortNum.
        /// </summary>
        private ECATPortNum m_topologyPreviousPortNum;
        private string m_topologyPreviousName;

        /// <summary>
        /// Factory that OnDeserialized uses to reload templates. It is set through CurrentFactory
        /// only for the duration of ImportFromFile.
        /// </summary>
        private static ECATFactory s_currentFactory;
        #endregion

        // ==================================================================== //
        // Online access
        // ==================================================================== //

        #region Online
        public ulong ReadReg(ushort address, ushort size)
        {
            // Every online call addresses the slave by m_autoIncrAddr through Master. A detached
            // slave has a null Master, so these calls throw NullReferenceException.
            return Master.ReadReg(m_autoIncrAddr, address, size);
        }

        public byte[] ReadReg_Array(ushort address, ushort size)
        {
            // Returns the raw bytes read at address for size bytes, for registers wider than a
            // ulong.
            return Master.ReadReg_Array(m_autoIncrAddr, address, size);
        }

        public void WriteReg(ushort address, ushort size, ulong value)
        {
            // The master writes size bytes of value at the register address of this slave.
            Master.WriteReg(m_autoIncrAddr, address, size, value);
        }

        public void WriteReg_Array(ushort address, ushort size, byte[] value)
        {
            Master.WriteReg_Array(m_autoIncrAddr, address, size, value);
        }

        public uint ReadEEPROM(uint address)
        {
            // EEPROM access also uses the auto-increment address, so it follows the slave's
            // current bus position rather than its physical address.
            return Master.ReadEEPROM(m_autoIncrAddr, address);
        }

        public void WriteEEPROM(uint address, ushort value)
        {
            // Writes one 16-bit word at the given EEPROM address.
            Master.WriteEEPROM(m_autoIncrAddr, address, value);
        }

        /// <summary>
        /// Get the mailbox send and receive SyncManagers, throws if one of them is missing
        /// </summary>
        private void GetMailboxSyncManagers(out ECATSyncManager sendSM, out ECATSyncManager recvSM)
        {
            // Find returns the first SyncManager of each mailbox type. If either one is absent,
            // the method throws ArgumentNullException naming the missing one, so SDO calls fail
            // before any request reaches the master.
            sendSM = m_syncManagersList.Find(item => item.Type == ECATSyncManType.MBoxOut);
            if (sendSM == null)
                throw new ArgumentNullException("sendSM");

            recvSM = m_syncManagersList.Find(item => item.Type == ECATSyncManType.MBoxIn);
            if (recvSM == null)
                throw new ArgumentNullException("recvSM");
        }

        /// <summary>
        /// Reads one object dictionary value over the mailbox. The two mailbox SyncManagers give
        /// the send and receive windows, the byte size comes from BitLen through Utils.BitToByte,
        /// and Index and SubIndexAsInt are narrowed to ushort and byte.
        /// </summary>
        public ulong ReadSDO(ECATDictObject dictObj)
        {
            if (dictObj == null)
                throw new ArgumentNullException("dictObj");

            ECATSyncManager sendSM;
            ECATSyncManager recvSM;
            GetMailboxSyncManagers(out sendSM, out recvSM);

            // The cast to byte passes only the low eight bits of SubIndexAsInt to the master.
            byte subIdx = (byte)dictObj.SubIndexAsInt;
            ushort size = (ushort)Utils.BitToByte(dictObj.BitLen);
            return Master.ReadSDO(m_autoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, (ushort)dictObj.Index, subIdx, size);
        }

        /// <summary>
        /// Uses the same addressing and size as ReadSDO but returns the raw bytes, for values wider
        /// than a ulong.
        /// </summary>
        public byte[] ReadSDO_Array(ECATDictObject dictObj)
        {
            if (dictObj == null)
                throw new ArgumentNullException("dictObj");

            ECATSyncManager sendSM;
            ECATSyncManager recvSM;
            GetMailboxSyncManagers(out sendSM, out recvSM);

            byte subIdx = (byte)dictObj.SubIndexAsInt;
            ushort size = (ushort)Utils.BitToByte(dictObj.BitLen);
            return Master.ReadSDO_Array(m_autoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, (ushort)dictObj.Index, subIdx, size);
        }

        /// <summary>
        /// Writes value into the object, using the same SyncManager windows and size derivation as
        /// ReadSDO.
        /// </summary>
        public void WriteSDO(ECATDictObject dictObj, ulong value)
        {
            if (dictObj == null)
                throw new ArgumentNullException("dictObj");

            ECATSyncManager sendSM;
            ECATSyncManager recvSM;
            GetMailboxSyncManagers(out sendSM, out recvSM);

            byte subIdx = (byte)dictObj.SubIndexAsInt;
            ushort size = (ushort)Utils.BitToByte(dictObj.BitLen);
            Master.WriteSDO(m_autoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, (ushort)dictObj.Index, subIdx, size, value);
        }

        /// <summary>
        /// Array form of WriteSDO. The size still comes from BitLen, independent of value.Length.
        /// </summary>
        public void WriteSDO_Array(ECATDictObject dictObj, byte[] value)
        {
            if (dictObj == null)
                throw new ArgumentNullException("dictObj");

            ECATSyncManager sendSM;
            ECATSyncManager recvSM;
            GetMailboxSyncManagers(out sendSM, out recvSM);

            byte subIdx = (byte)dictObj.SubIndexAsInt;
            ushort size = (ushort)Utils.BitToByte(dictObj.BitLen);
            Master.WriteSDO_Array(m_autoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, (ushort)dictObj.Index, subIdx, size, value);
        }

        /// <summary>
        /// Reads a PDO entry through the master's process image, addressed by entry index and
        /// subindex with a byte size taken from BitLen. forced returns the master's forced flag for
        /// that entry.
        /// </summary>
        public ulong ReadPDOEntry(ECATPDOEntry pdoEntry, out bool forced)
        {
            return Master.ReadPDOEntry(m_autoIncrAddr, (ushort)pdoEntry.Index, (byte)pdoEntry.SubIndex, (ushort)Utils.BitToByte(pdoEntry.BitLen), out forced);
        }

        public byte[] ReadPDOEntry_Array(ECATPDOEntry pdoEntry, out bool forced)
        {
            return Master.ReadPDOEntry_Array(m_autoIncrAddr, (ushort)pdoEntry.Index, (byte)pdoEntry.SubIndex, (ushort)Utils.BitToByte(pdoEntry.BitLen), out forced);
        }

        /// <summary>
        /// mode is passed unchanged to the master and selects how the value is applied to the
        /// process image.
        /// </summary>
        public void WritePDOEntry(ECATPdoWriteMode mode, ECATPDOEntry pdoEntry, ulong value)
        {
            Master.WritePDOEntry(mode, m_autoIncrAddr, (ushort)pdoEntry.Index, (byte)pdoEntry.SubIndex, (ushort)Utils.BitToByte(pdoEntry.BitLen), value);
        }

        public void WritePDOEntry_Array(ECATPdoWriteMode mode, ECATPDOEntry pdoEntry, byte[] value)
        {
            Master.WritePDOEntry_Array(mode, m_autoIncrAddr, (ushort)pdoEntry.Index, (byte)pdoEntry.SubIndex, (ushort)Utils.BitToByte(pdoEntry.BitLen), value);
        }

        public ECATSlaveState GetSlaveState()
        {
            return Master.GetSlaveState(m_autoIncrAddr);
        }

        /// <summary>
        /// Only requests the state change; SetSlaveStateAndWait is the variant that also waits for
        /// it.
        /// </summary>
        public void SetSlaveState(ECATSlaveState state)
        {
            Master.SetSlaveState(m_autoIncrAddr, state);
        }

        /// <summary>
        /// Requests the state, then polls every 500 ms until the slave reports it. The timeout is
        /// checked before each sleep, so timeOutMs 3000 gives six reads at 500 to 3000 ms, and the
        /// seventh pass throws ECATException 21. With timeOutMs 0 it throws right after the request
        /// without reading the state.
        /// </summary>
        internal void SetSlaveStateAndWait(ECATSlaveState state, int timeOutMs)
        {
            // Master is read once into a local, so the walk up the Parent chain is not repeated on
            // each poll.
            ECATMaster master = Master;
            master.SetSlaveState(m_autoIncrAddr, state);

            int waitedMs = 0;
            ECATSlaveState currentState;
            do
            {
                if (waitedMs >= timeOutMs)
                    throw new ECATException(21, "Timeout while setting slave state");

                Thread.Sleep(500);
                waitedMs += 500;
                currentState = master.GetSlaveState(m_autoIncrAddr);
            }
            while (currentState != state);
        }

        /// <summary>
        /// Read the module identifiers of the modules plugged in the slave (object 0xF050)
        /// </summary>
        /// <returns>One module ident per slot, null if detection failed</returns>
        public uint[] DetectModules()
        {
            // A slave without slots has no module list to read, so null is returned without any
            // bus access.
            if (m_slotsList.Count == 0)
                return null;

            ECATMaster master = Master;
            ILogger logger = master.Project.Factory.Logger;

            ECATSyncManager sendSM;
            ECATSyncManager recvSM;
            // Throws before any bus access when the slave lacks either mailbox SyncManager.
            GetMailboxSyncManagers(out sendSM, out recvSM);

            byte modulesCount = 0;
            bool readOk = false;
            try
            {
                // Object 0xF050 subindex 0 holds the module count, read as one byte. A failure
                // here is swallowed so the recovery path below can first try to bring the slave to
                // PreOp.
                modulesCount = (byte)master.ReadSDO(m_autoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, 0xF050, 0, 1);
                readOk = true;
            }
            catch
            {
            }

            if (!readOk)
            {
                try
                {
                    // With the master running, only a slave below PreOp is moved up. A slave
                    // already at PreOp or higher whose read still failed gives null.
                    if (master.GetMasterState() != ECATMasterState.Stopped)
                    {
                        // Compares the state enums by their byte values, so lower states must have
                        // lower numeric values.
                        if ((byte)GetSlaveState() < (byte)ECATSlaveState.PreOp)
                        {
                            logger.PrintMessage("Master is running but slave is not in PreOp, trying to bring it to PreOp...", enuLogLevels.LEV_INFO);
                            SetSlaveStateAndWait(ECATSlaveState.PreOp, m_timeout1_IP);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // Local and gateway online modes get a freshly written ENI before the
                        // master is started. A non-zero result code stops detection with null.
                        if (master.OnlineMode == ECATOnlineMode.ecatOnlineLocal || master.OnlineMode == ECATOnlineMode.ecatOnlineGateway)
                        {
                            logger.PrintMessage("Generating ENI for local master...", enuLogLevels.LEV_INFO);
                            if ((int)master.WriteENIForLocalMaster().Code != 0)
                                return null;
                        }

                        // The master is started to Init only long enough to move the slave to
                        // PreOp, then stopped again. Each master step waits at most 2000 ms, and
                        // any exception in this sequence lands in the catch and returns null.
                        logger.PrintMessage("Master is not running, trying to bring it to Init...", enuLogLevels.LEV_INFO);
                        master.SetMasterStateAndWait(ECATMasterState.Init, 2000);

                        logger.PrintMessage("Trying to bring slave to PreOp...", enuLogLevels.LEV_INFO);
                        SetSlaveStateAndWait(ECATSlaveState.PreOp, m_timeout1_IP);

                        logger.PrintMessage("Stopping Master back...", enuLogLevels.LEV_INFO);
                        master.SetMasterStateAndWait(ECATMasterState.Stopped, 2000);
                    }

                    // Second and last attempt at reading the count, after the state change.
                    modulesCount = (byte)master.ReadSDO(m_autoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, 0xF050, 0, 1);
                }
                catch
                {
                    return null;
                }
            }

            logger.PrintMessage(string.Format("Found {0} Modules", modulesCount), enuLogLevels.LEV_INFO);

            // More modules than slots cannot be mapped, so null is returned; for example, 5
            // modules found on a 4-slot slave.
            if (modulesCount > m_slotsList.Count)
                return null;

            // One entry per slot. Entries past modulesCount stay 0, which DetectAndAssignModules
            // treats as an empty slot: 4 slots with 2 modules give {ident1, ident2, 0, 0}.
            uint[] moduleIdents = new uint[m_slotsList.Count];
            try
            {
                for (int i = 0; i < modulesCount; i++)
                {
                    // Subindex i + 1 holds the i-th module ident as four bytes. Any failure
                    // discards the partial result and returns null.
                    moduleIdents[i] = (uint)master.ReadSDO(m_autoIncrAddr, sendSM.StartAddress, sendSM.Length, recvSM.StartAddress, recvSM.Length, 0xF050, (byte)(i + 1), 4);
                }
            }
            catch
            {
                return null;
            }

            return moduleIdents;
        }

        /// <summary>
        /// Detect modules plugged in the slave and assign them to the slots
        /// </summary>
        /// <returns>Number of slots with an assigned module</returns>
        public int DetectAndAssignModules()
        {
            // Any detection failure becomes InvalidOperationException, because DetectModules
            // reports failure only as null.
            uint[] moduleIdents = DetectModules();
            if (moduleIdents == null)
                throw new InvalidOperationException();

            int assignedCount = 0;
            // Every slot is written, including 0 for slots past the detected count, so stale
            // assignments are cleared. The array length equals SlotsCount, so the index stays in
            // range.
            for (int i = 0; i < SlotsCount; i++)
            {
                m_slotsList[i].AssignedModuleIdent = moduleIdents[i];
                // Only non-zero idents are counted; 4 slots with idents {a, b, 0, 0} return 2.
                if (moduleIdents[i] != 0)
                    assignedCount++;
            }

            return assignedCount;
        }

        public ECATSlaveEmergency GetSlaveLastEmergency()
        {
            return Master.GetSlaveLastEmergency(m_autoIncrAddr);
        }
        #endregion

        // ==================================================================== //
        // Constructors
        // ==================================================================== //

        #region Constructors
        internal ECATSlave(ECATDeviceTemplate template)
        {
            // The template supplies all ESI data below, so a null template is rejected before any
            // field is set.
            if (template == null)
                throw new ArgumentNullException("template");

            m_schemaVersion = SCHEMA_VERSION;
            m_name = "";
            m_template = template;
            m_templateFileName = template.FileName;
            m_parent = null;
            m_enabled = true;
            // The values -1 and Invalid mark "no previous slave" until DoActionOnAllEnabledSlaves
            // sets the real link.
            m_previousPhyAddr = -1;
            m_previousPortNum = ECATPortNum.Invalid;

            // Sub-networks: one per used port, except the input port
            m_subNetworksList = new List<ECATSlavesList>();
            // Index 0 of the clockwise port list is skipped, as is every unused port and the
            // template's OutPortNum port, which DoActionOnAllEnabledSlaves treats as the link back
            // to the parent list. Each remaining port gets one child list; for example, ports A,
            // B, C, D with D unused give lists for B and C, provided neither of them is
            // OutPortNum.
            ECATPort[] ports = template.GetPortsClockwise();
            for (int i = 1; i < ports.Length; i++)
            {
                ECATPort port = ports[i];
                if (port.PortType != ECATPortType.Unused && port.PortNum != template.OutPortNum)
                {
                    m_subNetworksList.Add(new ECATSlavesList(port.PortNum, this));
                }
            }

            ESIFile.EtherCATInfoDescriptionsDevice esiDevice = m_template.ESIDevice;

            // SyncManagers
            m_syncManagersList = new List<ECATSyncManager>();
            // The position in the ESI list becomes the SM number, so the list order must match the
            // device description.
            if (esiDevice.Sm != null)
            {
                int smIdx = 0;
                foreach (DeviceTypeSM esiSm in esiDevice.Sm)
                {
                    m_syncManagersList.Add(new ECATSyncManager(this, esiSm, smIdx));
                    smIdx++;
                }
            }

            // PDOs
            m_PDOList = new ObservableCollection<ECATPDO>();
            // Tx PDOs are added before Rx PDOs. LoadDCOpModeFromESI, called further down, needs
            // this list already filled because it can reassign PDO SyncManagers.
            AddESIPdos(esiDevice.TxPdo, ECATPDODirection.Tx);
            AddESIPdos(esiDevice.RxPdo, ECATPDODirection.Rx);

            // FMMUs
            int maxSu = -1;
            // maxSu stays -1 without an FMMU list, which creates no sync unit below. With FMMUs
            // but no Su attribute it becomes 0 and one sync unit is made; FMMUs with Su 0 and 2
            // yield units 0, 1 and 2.
            m_FmmuList = new List<ECATFmmu>();
            if (esiDevice.Fmmu != null)
            {
                maxSu = 0;
                foreach (DeviceTypeFmmu esiFmmu in esiDevice.Fmmu)
                {
                    m_FmmuList.Add(new ECATFmmu(this, esiFmmu));
                    if (esiFmmu.SuSpecified && esiFmmu.Su > maxSu)
                        maxSu = esiFmmu.Su;
                }
            }

            // Timeouts
            m_timeout1_IP = 3000;
            // These defaults apply only when the ESI lacks a StateMachine Timeout element, which
            // overrides all four values at once.
            m_timeout2_PS_SO = 10000;
            m_timeout3_P_I = 5000;
            m_timeout4_OS = 200;
            if (esiDevice.Info != null)
            {
                if (esiDevice.Info.StateMachine != null && esiDevice.Info.StateMachine.Timeout != null)
                {
                    InfoTypeStateMachineTimeout timeout = esiDevice.Info.StateMachine.Timeout;
                    m_timeout1_IP = timeout.PreopTimeout;
                    m_timeout2_PS_SO = timeout.SafeopOpTimeout;
                    m_timeout3_P_I = timeout.BackToInitTimeout;
                    m_timeout4_OS = timeout.BackToSafeopTimeout;
                }

                // An explicit IdentificationAdo string takes precedence; otherwise the Reg134 flag
                // selects register 0x134. With neither, the address stays 0 and
                // CheckIdentification cannot be enabled.
                if (!String.IsNullOrEmpty(esiDevice.Info.IdentificationAdo))
                {
                    m_IdentificationAdo = (UInt16)Utils.FromHexDec(esiDevice.Info.IdentificationAdo);
                }
                else if (esiDevice.Info.IdentificationReg134Specified && esiDevice.Info.IdentificationReg134)
                {
                    m_IdentificationAdo = 0x134;
                }
            }

            // A null Type element counts as "not specified", which leaves LRW as the default.
            m_useLrdLwr = esiDevice.Type != null && esiDevice.Type.UseLrdLwrSpecified && esiDevice.Type.UseLrdLwr;

            // Sync units
            m_syncUnitAssignList = new List<ECATSyncUnitAssign>();
            for (int su = 0; su <= maxSu; su++)
            {
                string suName = null;
                // Names are taken from the ESI Su list by position; a sync unit beyond the end of
                // that list gets a null name.
                if (esiDevice.Su != null && su < esiDevice.Su.Length)
                    suName = esiDevice.Su[su].Value;

                m_syncUnitAssignList.Add(new ECATSyncUnitAssign(this, su, null, null, suName));
            }

            // Mailbox
            m_mailboxPollTime = 50;
            m_downloadPDOAssign = false;
            m_downloadPDOConfig = false;
            m_completeSDOAccess = false;
            // Runs after the FMMU list is built, so HasMailboxStateFmmu sees this device's FMMUs.
            // A status-bit FMMU turns polling off by setting 0.
            if (HasMailboxStateFmmu)
                m_mailboxPollTime = 0;

            m_CoeInitCmdList = new ObservableCollection<ECATCoeInitCmd>();
            // CoE init commands and the PdoAssign, PdoConfig and CompleteAccess flags are taken
            // only when the ESI has a CoE element; otherwise all three flags stay false.
            if (esiDevice.Mailbox != null && esiDevice.Mailbox.CoE != null)
            {
                if (esiDevice.Mailbox.CoE.InitCmd != null)
                {
                    foreach (DeviceTypeMailboxCoEInitCmd esiCmd in esiDevice.Mailbox.CoE.InitCmd)
                    {
                        m_CoeInitCmdList.Add(new ECATCoeInitCmd(this, esiCmd));
                    }
                }

                // Each flag needs both its Specified marker and a true value; a specified false
                // leaves the download off.
                m_downloadPDOAssign = esiDevice.Mailbox.CoE.PdoAssignSpecified && esiDevice.Mailbox.CoE.PdoAssign;
                m_downloadPDOConfig = esiDevice.Mailbox.CoE.PdoConfigSpecified && esiDevice.Mailbox.CoE.PdoConfig;
                m_completeSDOAccess = esiDevice.Mailbox.CoE.CompleteAccessSpecified && esiDevice.Mailbox.CoE.CompleteAccess;
            }

            // Boot mailbox
            m_bootMailboxCfg = false;
            // Scans the EEPROM choice list; an entry whose element-name value is 0 carries the
            // bootstrap bytes.
            if (esiDevice.Eeprom != null && esiDevice.Eeprom.ItemsElementName != null)
            {
                for (int i = 0; i < esiDevice.Eeprom.ItemsElementName.Length; i++)
                {
                    if ((int)esiDevice.Eeprom.ItemsElementName[i] == 0) // BootStrap
                    {
                        byte[] bootStrap = (byte[])esiDevice.Eeprom.Items[i];
                        if (bootStrap != null && bootStrap.Length != 0)
                        {
                            m_bootMailboxCfg = true;
                            // Bytes 0 to 7 are read as four little-endian 16-bit values: out
                            // address, out size, in address, in size. For example, bytes 00 10 80
                            // 00 give address 0x1000 and size 0x80.
                            m_bootMailboxOutAddr = (UInt16)(bootStrap[0] + (bootStrap[1] << 8));
                            m_bootMailboxOutSize = (UInt16)(bootStrap[2] + (bootStrap[3] << 8));
                            m_bootMailboxInAddr = (UInt16)(bootStrap[4] + (bootStrap[5] << 8));
                            m_bootMailboxInSize = (UInt16)(bootStrap[6] + (bootStrap[7] << 8));
                        }
                    }
                }
            }

            // The URL is taken from its 1033 language entry; without a URL element, m_URL stays
            // null.
            if (esiDevice.URL != null)
                m_URL = ESINameType_ExtensionMethods.GetLang(esiDevice.URL, "1033");

            // Identity checks
            m_checkVendorID = true;

            // A missing CheckProductCode attribute means the product code is checked, and a
            // present one checks only when it is EQ. Serial number checking works the other way:
            // it is off unless the ESI asks for EQ.
            if (esiDevice.Type.CheckProductCodeSpecified)
                m_checkProductCode = esiDevice.Type.CheckProductCode == DeviceTypeTypeCheckProductCode.EQ;
            else
                m_checkProductCode = true;

            m_checkRevisionNo = RevisionNoCheckType.NONE;
            // Only EQ, LW_EQ and HW_EQ are mapped; any other specified value also ends as NONE.
            if (esiDevice.Type.CheckRevisionNoSpecified)
            {
                switch (esiDevice.Type.CheckRevisionNo)
                {
                    case DeviceTypeTypeCheckRevisionNo.EQ:
                        m_checkRevisionNo = RevisionNoCheckType.EQ;
                        break;
                    case DeviceTypeTypeCheckRevisionNo.LW_EQ:
                        m_checkRevisionNo = RevisionNoCheckType.LW_EQ;
                        break;
                    case DeviceTypeTypeCheckRevisionNo.HW_EQ:
                        m_checkRevisionNo = RevisionNoCheckType.HW_EQ;
                        break;
                    default:
                        m_checkRevisionNo = RevisionNoCheckType.NONE;
                        break;
                }
            }

            if (esiDevice.Type.CheckSerialNoSpecified)
                m_checkSerialNo = esiDevice.Type.CheckSerialNo == DeviceTypeTypeCheckSerialNo.EQ;
            else
                m_checkSerialNo = false;

            // DC
            if (esiDevice.Dc != null && esiDevice.Dc.OpMode != null && esiDevice.Dc.OpMode.Length != 0)
                LoadDCOpModeFromESI(0);
            else
                ResetDCOpMode();

            // EoE
            if (esiDevice.Mailbox != null && esiDevice.Mailbox.EoE != null)
            {
                // EoE defaults apply only to EoE-capable devices: EoE on, DHCP on, no static
                // addresses and an empty DNS name. IP is enabled only when the ESI EoE element
                // sets IP.
                m_EoE_enable = true;
                if (esiDevice.Mailbox.EoE.IP)
                    m_EoE_IPEnable = true;
                m_EoE_DHCP = true;
                m_EoE_IPAddress = null;
                m_EoE_SubnetMask = null;
                m_EoE_DefaultGateway = null;
                m_EoE_DNSServer = null;
                m_EoE_DNSName = "";
                m_EoE_TimeStampReq = false;
            }

            // Sub-devices
            if (esiDevice.SubDevice != null && esiDevice.SubDevice.Length != 0)
                CreateSubDevices(esiDevice);

            // Watchdog
            m_WatchdogMultiplierValue = 2498;
            // Watchdog values start from fixed defaults. A value becomes an override, with its Set
            // flag true, only for an ESC register the ESI provides, parsed with Utils.FromHexDec.
            m_WatchdogPDIValue = 1000;
            m_WatchdogSMValue = 1000;
            if (esiDevice.ESC != null)
            {
                if (!String.IsNullOrEmpty(esiDevice.ESC.Reg0400))
                {
                    m_WatchdogMultiplierSet = true;
                    m_WatchdogMultiplierValue = (UInt16)Utils.FromHexDec(esiDevice.ESC.Reg0400);
                }
                if (!String.IsNullOrEmpty(esiDevice.ESC.Reg0410))
                {
                    m_WatchdogPDISet = true;
                    m_WatchdogPDIValue = (UInt16)Utils.FromHexDec(esiDevice.ESC.Reg0410);
                }
                if (!String.IsNullOrEmpty(esiDevice.ESC.Reg0420))
                {
                    m_WatchdogSMSet = true;
                    m_WatchdogSMValue = (UInt16)Utils.FromHexDec(esiDevice.ESC.Reg0420);
                }
            }

            // Slots
            if (esiDevice.Slots != null && esiDevice.Slots.DownloadModuleIdentListSpecified)
                m_downloadSlotsConfig = esiDevice.Slots.DownloadModuleIdentList;
            else
                m_downloadSlotsConfig = false;

            // Slot creation needs the module list from the PCT content. A device with slots but no
            // modules only triggers an assertion and gets no slots.
            m_slotsList = new List<ECATSlot>();
            if (esiDevice.Slots != null && esiDevice.Slots.Slot != null)
            {
                if (m_template.PCTContent.EtherCATconfig.Modules != null)
                {
                    int esiSlotIdx = 0;
                    foreach (SlotType esiSlot in esiDevice.Slots.Slot)
                    {
                        // The first instance of each ESI slot gets the default module. If there is
                        // none and the slot is mandatory and single, it gets its only compatible
                        // module.
                        ECATSlot slot = new ECATSlot(this, m_slotsList.Count, esiSlotIdx);
                        m_slotsList.Add(slot);

                        uint defaultModuleIdent = slot.GetDefaultModuleIdent();
                        if (defaultModuleIdent != 0)
                            slot.AssignedModuleIdent = defaultModuleIdent;

                        // A MaxInstances below 1 fails the assertion; the loop below then adds
                        // nothing, leaving one entry for the ESI slot.
                        int maxInstances = slot.MaxInstances;
                        Trace.Assert(maxInstances >= 1, string.Format("slot.MaxInstances is {0} ??", maxInstances));

                        // A mandatory single slot with only one compatible module gets it assigned
                        if (maxInstances == 1 && slot.MinInstances == 1 && defaultModuleIdent == 0)
                        {
                            uint[] compatibleIdents = slot.CompatibleModulesIdent;
                            if (compatibleIdents != null && compatibleIdents.Length == 1)
                                slot.AssignedModuleIdent = compatibleIdents[0];
                        }

                        // Extra instances share esiSlotIdx and receive only the default module,
                        // never the single-compatible fallback. For example, MaxInstances 3 with
                        // default module M gives three entries all holding M.
                        for (int instance = 1; instance < maxInstances; instance++)
                        {
                            slot = new ECATSlot(this, m_slotsList.Count, esiSlotIdx);
                            m_slotsList.Add(slot);
                            if (defaultModuleIdent != 0)
                                slot.AssignedModuleIdent = defaultModuleIdent;
                        }

                        // esiSlotIdx counts ESI slots, while m_slotsList.Count counts the expanded
                        // entries, so the two diverge once a slot has several instances.
                        esiSlotIdx++;
                    }
                }
                else
                {
                    Trace.Assert(false, "Device has slots, but not modules (maybe old PCT?)\nPlease try to import the ESI file again");
                }
            }
        }

        /// <summary>
        /// Add the PDOs declared in the ESI file (with oversampling), skipping those overwritten by modules
        /// </summary>
        private void AddESIPdos(ESIFile.PdoType[] esiPdos, ECATPDODirection direction)
        {
            if (esiPdos == null)
                return;

            foreach (ESIFile.PdoType esiPdo in esiPdos)
            {
                // PDOs marked OverwrittenByModule are left out, so the module's own PDOs take
                // their place when a module is assigned.
                if (esiPdo.OverwrittenByModuleSpecified && esiPdo.OverwrittenByModule)
                    continue;

                // Oversampled PDOs are expanded only when OSMin, OSMax and OSIndexInc are all
                // given. os runs from OSMin - 1 to OSMax - 1 with index offset os * OSIndexInc:
                // OSMin 1, OSMax 4 and OSIndexInc 1 give four PDOs with offsets 0, 1, 2 and 3.
                if (esiPdo.OSMinSpecified && esiPdo.OSMaxSpecified && esiPdo.OSIndexIncSpecified)
                {
                    for (int os = esiPdo.OSMin - 1; os < esiPdo.OSMax; os++)
                    {
                        m_PDOList.Add(new ECATPDO(this, esiPdo, direction, os, os * esiPdo.OSIndexInc, null));
                    }
                }
                else
                {
                    // Without complete oversampling data, exactly one PDO is created with no
                    // oversampling arguments.
                    m_PDOList.Add(new ECATPDO(this, esiPdo, direction, null, null, null));
                }
            }
        }

        private void CreateSubDevices(ESIFile.EtherCATInfoDescriptionsDevice esiDevice)
        {
            // Builds the sub-devices of this device and decides, for each, whether it goes into a
            // child list or becomes a sibling waiting for AddSubDevices.
            if (esiDevice.SubDevice == null || esiDevice.SubDevice.Length == 0)
                return;

            ECATFactory factory = m_template.Factory;

            // Index 0 is this device, sub-devices follow
            ECATSlave[] subDevices = new ECATSlave[esiDevice.SubDevice.Length + 1];
            // Slot 0 is this device, so the ESI PreviousDevice numbers, which count this device as
            // 0, index the array directly. Slot k + 1 holds the k-th sub-device, or null when none
            // was created.
            subDevices[0] = this;
            int subDevIdx = 1;

            // Sub-devices are looked up under this device's vendor id, with their own product code
            // and revision. A catalog miss leaves their slot null, and the index still advances.
            uint vendorId = (uint)Utils.FromHexDec(m_template.PCTContent.EtherCATconfig.VendorId);

            foreach (DeviceTypeSubDevice esiSubDevice in esiDevice.SubDevice)
            {
                string templateFileName = factory.QueryCatalogForDeviceTemplate(vendorId, (uint)Utils.FromHexDec(esiSubDevice.ProductCode), (uint)Utils.FromHexDec(esiSubDevice.RevisionNo), null);
                if (!String.IsNullOrEmpty(templateFileName))
                {
                    ECATDeviceTemplate subTemplate = factory.LoadDeviceTemplate(templateFileName);
                    // Only the first SubDevice entry of the sub-device's own template describes
                    // its link: the previous device and, optionally, the previous port.
                    DeviceTypeSubDevice subDeviceInfo = subTemplate.ESIDevice.SubDevice != null ? subTemplate.ESIDevice.SubDevice[0] : null;

                    ECATSlave previousDevice;
                    // Without PreviousDevice, the sub-device hangs from the one created just
                    // before it.
                    if (subDeviceInfo != null && subDeviceInfo.PreviousDeviceSpecified)
                        previousDevice = subDevices[subDeviceInfo.PreviousDevice];
                    else
                        previousDevice = subDevices[subDevIdx - 1];

                    ECATSlavesList targetList;
                    // A null previous device, meaning its catalog lookup failed, makes this
                    // sub-device a sibling.
                    if (previousDevice == null)
                        targetList = null;
                    else if (subDeviceInfo != null && subDeviceInfo.PreviousPortNoSpecified)
                    {
                        // Connecting on the previous device's OutPortNum port means sharing that
                        // device's parent list. For this device, which is still detached, that
                        // list does not exist yet, so the sub-device becomes a sibling that
                        // AddSubDevices adds later.
                        if (subDeviceInfo.PreviousPortNo == (int)previousDevice.Template.OutPortNum)
                        {
                            if (previousDevice.Parent == null && previousDevice == this)
                                targetList = null;
                            else
                                targetList = (ECATSlavesList)previousDevice.Parent;
                        }
                        else
                        {
                            // Otherwise the previous device's child list with the matching port
                            // number is used; no match yields null, and the sub-device becomes a
                            // sibling.
                            targetList = previousDevice.SubNetworks.FirstOrDefault(item => (int)item.PortNum == subDeviceInfo.PreviousPortNo);
                        }
                    }
                    else
                    {
                        // Without a port number, the sub-device's port A type is compared with the
                        // previous device's out port type. Equal types mean the same level;
                        // otherwise the first child list whose parent port has that type is used.
                        ECATPortType subPortType = subTemplate.GetPort(ECATPortNum.A).PortType;
                        ECATPort outPort = previousDevice.Template.OutPort;
                        if (outPort != null && subPortType == outPort.PortType)
                        {
                            if (previousDevice.Parent == null && previousDevice == this)
                                targetList = null;
                            else
                                targetList = (ECATSlavesList)previousDevice.Parent;
                        }
                        else
                        {
                            targetList = previousDevice.SubNetworks.FirstOrDefault(item => item.GetParentPort().PortType == subPortType);
                        }
                    }

                    if (targetList != null)
                    {
                        // A sub-device placed in a child list is created and inserted by that
                        // list, so it is attached right away.
                        subDevices[subDevIdx] = targetList.AddSlaveFromTemplate(subTemplate);
                    }
                    else
                    {
                        // Sibling of this device, added later by AddSubDevices
                        subDevices[subDevIdx] = new ECATSlave(subTemplate);
                        if (m_tmpSiblingSubDevices == null)
                            m_tmpSiblingSubDevices = new List<ECATSlave>();
                        m_tmpSiblingSubDevices.Add(subDevices[subDevIdx]);
                    }
                }

                subDevIdx++;
            }

            // The stored list drops index 0, so it holds only sub-devices in ESI order, including
            // any nulls.
            m_tmpSubDevices = subDevices.ToList();
            m_tmpSubDevices.RemoveAt(0);
        }

        /// <summary>
        /// Copy constructor behind Clone. Child lists are cloned with this as their new owner, the
        /// copy starts detached with no previous-port link, and a partial copy clears the name and
        /// leaves ManualPhysAddr false.
        /// </summary>
        private ECATSlave(ECATSlave src, bool fullCopy)
        {
            if (src == null)
                throw new ArgumentNullException("src");

            m_schemaVersion = src.m_schemaVersion;
            m_name = fullCopy ? src.m_name : "";
            m_template = src.m_template;
            m_physAddr = src.m_physAddr;
            if (fullCopy)
                m_manualPhysAddr = src.m_manualPhysAddr;
            m_autoIncrAddr = src.m_autoIncrAddr;
            m_templateFileName = src.m_templateFileName;
            m_parent = null;
            m_previousPhyAddr = -1;
            m_previousPortNum = ECATPortNum.Invalid;

            m_subNetworksList = new List<ECATSlavesList>();
            foreach (ECATSlavesList subNetwork in src.m_subNetworksList)
            {
                // fullCopy is passed down, so sub-network slaves, PDOs and sync unit assignments
                // follow the same full or partial rule.
                m_subNetworksList.Add(subNetwork.Clone(this, fullCopy));
            }

            m_syncManagersList = new List<ECATSyncManager>();
            foreach (ECATSyncManager sm in src.m_syncManagersList)
            {
                m_syncManagersList.Add(sm.Clone(this));
            }

            m_PDOList = new ObservableCollection<ECATPDO>();
            foreach (ECATPDO pdo in src.m_PDOList)
            {
                m_PDOList.Add(pdo.Clone(this, fullCopy));
            }

            m_FmmuList = new List<ECATFmmu>();
            foreach (ECATFmmu fmmu in src.m_FmmuList)
            {
                m_FmmuList.Add(fmmu.Clone(this));
            }

            m_timeout1_IP = src.m_timeout1_IP;
            m_timeout2_PS_SO = src.m_timeout2_PS_SO;
            m_timeout3_P_I = src.m_timeout3_P_I;
            m_timeout4_OS = src.m_timeout4_OS;
            m_enabled = src.m_enabled;
            m_useLrdLwr = src.m_useLrdLwr;
            m_mailboxPollTime = src.m_mailboxPollTime;
            m_downloadPDOAssign = src.m_downloadPDOAssign;
            m_downloadPDOConfig = src.m_downloadPDOConfig;
            m_completeSDOAccess = src.m_completeSDOAccess;
            m_downloadSlotsConfig = src.m_downloadSlotsConfig;
            m_bootMailboxCfg = src.m_bootMailboxCfg;
            m_bootMailboxInAddr = src.m_bootMailboxInAddr;
            m_bootMailboxInSize = src.m_bootMailboxInSize;
            m_bootMailboxOutAddr = src.m_bootMailboxOutAddr;
            m_bootMailboxOutSize = src.m_bootMailboxOutSize;

            m_syncUnitAssignList = new List<ECATSyncUnitAssign>();
            foreach (ECATSyncUnitAssign suAssign in src.m_syncUnitAssignList)
            {
                m_syncUnitAssignList.Add(suAssign.Clone(this, fullCopy));
            }

            m_CoeInitCmdList = new ObservableCollection<ECATCoeInitCmd>();
            foreach (ECATCoeInitCmd cmd in src.m_CoeInitCmdList)
            {
                m_CoeInitCmdList.Add(cmd.Clone(this));
            }

            m_checkVendorID = src.m_checkVendorID;
            m_checkProductCode = src.m_checkProductCode;
            m_checkRevisionNo = src.m_checkRevisionNo;
            m_checkSerialNo = src.m_checkSerialNo;
            m_checkIdentification = src.m_checkIdentification;
            m_checkHCPreviousSlaveAddr = src.m_checkHCPreviousSlaveAddr;

            m_DCOpModeIdx = src.m_DCOpModeIdx;
            m_DCOpModeCustomized = src.m_DCOpModeCustomized;
            m_DCEnabled = src.m_DCEnabled;
            m_sync0cycleTime = src.m_sync0cycleTime;
            m_sync0cycleTimeFactor = src.m_sync0cycleTimeFactor;
            m_sync0shiftTime = src.m_sync0shiftTime;
            m_sync0shiftTimeFactor = src.m_sync0shiftTimeFactor;
            m_sync0shiftTimeInput = src.m_sync0shiftTimeInput;
            m_sync0enable = src.m_sync0enable;
            m_sync1cycleTime = src.m_sync1cycleTime;
            m_sync1cycleTimeFactor = src.m_sync1cycleTimeFactor;
            m_sync1shiftTime = src.m_sync1shiftTime;
            m_sync1shiftTimeInput = src.m_sync1shiftTimeInput;
            m_sync1enable = src.m_sync1enable;
            m_assignLocalCyclicUnit = src.m_assignLocalCyclicUnit;
            m_assignLocalLatch0 = src.m_assignLocalLatch0;
            m_assignLocalLatch1 = src.m_assignLocalLatch1;

            m_EoE_enable = src.m_EoE_enable;
            m_EoE_IPEnable = src.m_EoE_IPEnable;
            m_EoE_DHCP = src.m_EoE_DHCP;
            // The address arrays are copied, so edits on one slave do not change the other; a null
            // source leaves the field null.
            if (src.m_EoE_IPAddress != null)
                m_EoE_IPAddress = (byte[])src.m_EoE_IPAddress.Clone();
            if (src.m_EoE_SubnetMask != null)
                m_EoE_SubnetMask = (byte[])src.m_EoE_SubnetMask.Clone();
            if (src.m_EoE_DefaultGateway != null)
                m_EoE_DefaultGateway = (byte[])src.m_EoE_DefaultGateway.Clone();
            if (src.m_EoE_DNSServer != null)
                m_EoE_DNSServer = (byte[])src.m_EoE_DNSServer.Clone();
            m_EoE_DNSName = src.m_EoE_DNSName;
            m_EoE_TimeStampReq = src.m_EoE_TimeStampReq;

            m_WatchdogMultiplierSet = src.m_WatchdogMultiplierSet;
            m_WatchdogMultiplierValue = src.m_WatchdogMultiplierValue;
            m_WatchdogPDISet = src.m_WatchdogPDISet;
            m_WatchdogPDIValue = src.m_WatchdogPDIValue;
            m_WatchdogSMSet = src.m_WatchdogSMSet;
            m_WatchdogSMValue = src.m_WatchdogSMValue;

            m_URL = src.m_URL;
            m_IdentificationAdo = src.m_IdentificationAdo;
            m_IdentificationValue = src.m_IdentificationValue;
            m_HCPreviousSlaveAddr = src.m_HCPreviousSlaveAddr;

            m_slotsList = new List<ECATSlot>();
            foreach (ECATSlot slot in src.m_slotsList)
            {
                m_slotsList.Add(slot.Clone(this));
            }

            m_EDSFileName = src.m_EDSFileName;
            // The parsed EDS object is shared with the source by reference.
            m_EDSFile = src.m_EDSFile;
        }

        /// <summary>
        /// Create a copy of this slave
        /// </summary>
        /// <param name="fullCopy">Also copy name, manual physical address flag and assignments</param>
        public virtual ECATSlave Clone(bool fullCopy = false)
        {
            // The default false makes a copy suited to insertion as a new slave: no name and
            // automatic addressing.
            return new ECATSlave(this, fullCopy);
        }
        #endregion

        // ==================================================================== //
        // Serialization
        // ==================================================================== //

        #region Serialization
        /// <summary>
        /// Get slave Name
        /// </summary>
        public string Name
        {
            get { return m_name; }

            set
            {
                // Null or empty names are rejected with ArgumentNullException before the equality
                // check.
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value", "Empty name");

                if(value == m_name)
                    return;

                // Validation against the other slave names runs only while attached; a detached
                // slave accepts any non-empty name.
                ECATMaster master = Master;
                if(master != null && !master.IsValidSlaveName(value, master.GetExistingSlaveNames()))
                    throw new ArgumentException("Invalid slave name", "value");

                SetProperty<string>(ref m_name, value);
            }
        }

        public void ResetName()
        {
            // Allowed only while detached: an attached slave throws InvalidOperationException, and
            // a detached one gets an empty name without a change notification.
            if (m_parent == null)
            {
                m_name = "";
            }
            else
            {
                throw new System.InvalidOperationException();
            }
        }

        public ECATDeviceTemplate Template
        {
            get { return m_template; }
        }

        public bool Invisible
        {
            // Invisible slaves pass their own previous-port link on to their successor in
            // DoActionOnAllEnabledSlaves, and produce only Info and link data in the ENI.
            get { ESIFile.EtherCATInfoDescriptionsDevice esiDevice = m_template.ESIDevice; return (esiDevice.InvisibleSpecified && esiDevice.Invisible); }
        }

        /// <summary>
        /// Gets PhysAddr, or sets it if ManualPhysAddr is true
        /// </summary>
        public UInt16 PhysAddr
        {
            get { return m_physAddr; }

            set
            {
                // Manual mode must be on first. While attached, the address is also checked by the
                // master's IsValidPhysAddr.
                if (!m_manualPhysAddr)
                    throw new ArgumentException("ManualPhysAddr is false");

                if(value == m_physAddr)
                    return;

                ECATMaster master = Master;
                if(master != null && !master.IsValidPhysAddr(value))
                {
                    throw new ArgumentException("Invalid physical address", "value");
                }

                SetProperty<UInt16>(ref m_physAddr, value);
            }
        }

        /// <summary>
        /// Force physAddr, with no checking
        /// </summary>
        /// <param name="physAddr"></param>
        internal void ForcePhysAddr(UInt16 physAddr)
        {
            // Used by address assignment. The explicit property name makes the notification read
            // as PhysAddr instead of the caller's name.
            SetProperty<UInt16>(ref m_physAddr, physAddr, "PhysAddr");
        }

        /// <summary>
        /// Force autoIncrAddr, with no checking
        /// </summary>
        /// <param name="addr"></param>
        internal void ForceAutoIncrAddr(UInt16 addr)
        {
            // Also notifies under the AutoIncrAddr name, so bound views and ProcessingOrder
            // readers see the new position.
            SetProperty<UInt16>(ref m_autoIncrAddr, addr, "AutoIncrAddr");
        }

        /// <summary>
        /// Does nothing while detached or without a project, so construction and cloning do not
        /// mark anything as modified.
        /// </summary>
        internal void SetModifiedFlag()
        {
            ECATMaster master = Master;
            if (master != null && master.Project != null)
            {
                master.Project.ModifiedFlag = true;
            }
        }

        /// <summary>
        /// Get/Set ManualPhysAddr flag (true = Use PhysAddr)
        /// </summary>
        public bool ManualPhysAddr
        {
            get { return m_manualPhysAddr; }

            set
            {
                // Only a real change to false triggers UpdateSlaveAddresses, which recomputes
                // automatic addresses; switching to true keeps the current address for editing.
                if (SetProperty<bool>(ref m_manualPhysAddr, value) && !value)
                {
                    ECATMaster master = Master;
                    if (master != null)
                    {
                        master.UpdateSlaveAddresses();
                    }
                }
            }
        }

        /// <summary>
        /// Collects every slave below this one, across all child lists, through
        /// Utils.GetAllSlavesHelper.
        /// </summary>
        internal List<ECATSlave> GetAllChildrenSlaves(bool enabledOnly)
        {
            List<ECATSlave> slaves = new List<ECATSlave>();
            foreach (ECATSlavesList subNetwork in m_subNetworksList)
            {
                Utils.GetAllSlavesHelper(subNetwork, slaves, enabledOnly);
            }

            return slaves;
        }

        /// <summary>
        /// Get the distinct template IDs of this slave and of all its child slaves (direct child + grand child)
        /// </summary>
        /// <returns></returns>
        public string[] GetAllTemplatesIDs()
        {
            // This slave's DeviceID comes first, followed by those of all descendants, enabled or
            // not. Distinct removes repeats and keeps the order of first occurrence.
            List<ECATSlave> children = new List<ECATSlave>();
            foreach (ECATSlavesList subNetwork in m_subNetworksList)
            {
                Utils.GetAllSlavesHelper(subNetwork, children, false);
            }

            List<string> ret = new List<string>();
            ret.Add(m_template.DeviceID);
            foreach (ECATSlave child in children)
            {
                ret.Add(child.Template.DeviceID);
            }

            return ret.Distinct().ToArray();
        }

        /// <summary>
        /// Gets AutoIncrAddr
        /// </summary>
        public UInt16 AutoIncrAddr
        {
            get { return m_autoIncrAddr; }
        }

        public int ProcessingOrder
        {
            // Maps auto-increment addresses, which count down from 0 in wrapped 16-bit arithmetic,
            // to 0, 1, 2 and so on. Address 0 gives 0xFFFF - 0xFFFF = 0, 0xFFFF gives 0xFFFF -
            // 0xFFFE = 1, and 0xFFFE gives 2; the UInt16 cast performs the wrap of 0 - 1.
            get { return 0xFFFF - (UInt16)(m_autoIncrAddr - 1); }
        }

        /// <summary>
        /// Get the file name of the device template (PCT file)
        /// </summary>
        public string TemplateFileName
        {
            get { return m_templateFileName; }
        }

        /// <summary>
        /// Get the number of sub-networks (same as Ports count of the template device)
        /// </summary>
        public int SubNetworksCount
        {
            // Counts only used ports other than OutPortNum, so it can be smaller than the
            // template's port count.
            get { return m_subNetworksList.Count; }
        }

        /// <summary>
        /// Get a sub-network slaves list
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public ECATSlavesList GetSubNetwork(int i)
        {
            // The index follows the order of the child lists built in the constructor, not the
            // port number; the ECATPortNum overload looks a list up by port.
            return m_subNetworksList[i];
        }

        internal ECATSlavesList GetSubNetwork(ECATPortNum portnum)
        {
            foreach (ECATSlavesList subnetwork in m_subNetworksList)
            {
                if (subnetwork.PortNum == portnum)
                    return subnetwork;
            }

            // Null when the port has no child list, as for an unused port or the OutPortNum port.
            return null;
        }

        /// <summary>
        /// Get read-only list of sub-networks (same as Ports of the template device)
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public ReadOnlyCollection<ECATSlavesList> SubNetworks
        {
            // AsReadOnly wraps the live list, so later changes show through the returned
            // collection.
            get { return m_subNetworksList.AsReadOnly(); }
        }

        /// <summary>
        /// Get the number of SyncManager currently assigned to slave
        /// </summary>
        public int SyncManagersCount
        {
            get { return m_syncManagersList.Count; }
        }

        /// <summary>
        /// Depth-first walk in clockwise port order, where curPosInParent is this slave's index in
        /// its parent list. Ports after the first are scanned: the OutPortNum port continues with
        /// the next enabled sibling, and other ports descend into the first enabled slave of their
        /// child list. Each slave reached gets its previous-port links, then the action, then its
        /// own walk.
        /// </summary>
        internal void DoActionOnAllEnabledSlaves(int curPosInParent, Action<ECATSlave> action)
        {
            // The cast expects the parent to be a slave list, which holds for slaves reached
            // through lists.
            ECATSlavesList parent = (ECATSlavesList)m_parent;
            ECATPortNum inPortNum = m_template.OutPortNum;

            // Loop thru remaining ports and visit all children
            foreach (ECATPort port in m_template.GetPortsClockwise().Skip(1))
            {
                if (port.PortType != ECATPortType.Unused)
                {
                    int nextPosInParent = -1;
                    ECATSlave nextParent = null;

                    // The recursion happens here at the OutPortNum position, so children on ports
                    // later in clockwise order are visited only after the rest of the sibling
                    // chain.
                    if (port.PortNum == inPortNum)
                    {
                        // Return back to parent, get next index
                        nextParent = parent.FindNextEnabledSlave(curPosInParent + 1, out nextPosInParent);
                    }
                    else
                    {
                        // Get 'last' index for child and visit
                        ECATSlavesList childSubNetwork = m_subNetworksList.Find(item => item.PortNum == port.PortNum);

                        if (childSubNetwork != null && childSubNetwork.Count != 0)
                        {
                            nextParent = childSubNetwork.FindNextEnabledSlave(0, out nextPosInParent);
                        }
                    }

                    if (nextParent != null)
                    {
                        // An invisible slave hands on its own previous link, so the next slave
                        // points at the last visible one. Otherwise the link is this slave's port
                        // and physical address.
                        if (this.Invisible)
                        {
                            nextParent.SetPreviousPort(m_previousPortNum, m_previousPhyAddr);
                        }
                        else
                        {
                            nextParent.SetPreviousPort(port.PortNum, m_physAddr);
                        }

                        // The topology link always names this slave, visible or not.
                        nextParent.SetTopologyPreviousPort(port.PortNum, m_name);

                        action.Invoke(nextParent);

                        nextParent.DoActionOnAllEnabledSlaves(nextPosInParent, action);
                    }
                }
            }
        }

        /// <summary>
        /// Get a SyncManager assigned to slave, by index
        /// </summary>
        /// <param name="i">SyncManager index, range in [0, SyncManagersCount[</param>
        /// <returns></returns>
        public ECATSyncManager GetSyncManager(int i)
        {
            return m_syncManagersList[i];
        }

        /// <summary>
        /// Get a read-only list of all SyncManagers assigned to slave
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public ReadOnlyCollection<ECATSyncManager> SyncManagersList
        {
            get { return m_syncManagersList.AsReadOnly(); }
        }

        /// <summary>
        /// Get the number of PDO currently assigned to slave
        /// </summary>
        public int PDOCount
        {
            get { return m_PDOList.Count; }
        }

        /// <summary>
        /// Get a PDO assigned to slave, by index
        /// </summary>
        /// <param name="i">PDO index, range in [0, PDOCount[</param>
        /// <returns></returns>
        public ECATPDO GetPDO(int i)
        {
            return m_PDOList[i];
        }

        /// <summary>
        /// Returns a PDO (in TxPDO or RxPDO) using its index, null if not found
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public ECATPDO FindPDO(int idx)
        {
            // Returns the first match by index. Tx and Rx share one list, so if both directions
            // use the same index, whichever comes first is returned.
            return m_PDOList.FirstOrDefault(item => item.Index == idx);
        }

        /// <summary>
        /// Get a read-only list of all PDO assigned to slave
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public ReadOnlyObservableCollection<ECATPDO> PDOList
        {
            get
            {
                // Created once over the live list, so later changes to m_PDOList show through the
                // wrapper.
                if (m_ROpdoList == null)
                    m_ROpdoList = new ReadOnlyObservableCollection<ECATPDO>(m_PDOList);

                return m_ROpdoList;
            }
        }

        /// <summary>
        /// Add a PDO to the slave
        /// </summary>
        /// <param name="pdo">PDO to add</param>
        /// <returns>True if succeeded, false otherwise</returns>
        public bool AddPDO(ECATPDO pdo)
        {
            if (pdo == null)
                return false;

            // No duplicate check is made, so adding the same PDO twice lists it twice. This method
            // also does not remove the PDO from a previous owner's list.
            m_PDOList.Add(pdo);

            pdo.Parent = this;

            SetModifiedFlag();
            return true;
        }

        /// <summary>
        /// Remove a PDO from the slave
        /// </summary>
        /// <param name="pdo">PDO to remove</param>
        /// <returns>True if succeeded, false otherwise</returns>
        public bool RemovePDO(ECATPDO pdo)
        {
            if (pdo == null)
                return false;

            // A PDO not in the list returns false without its Parent being touched.
            if (!m_PDOList.Remove(pdo))
                return false;

            pdo.Parent = null;

            SetModifiedFlag();
            return true;
        }

        /// <summary>
        /// Get the number of FMMU currently assigned to slave
        /// </summary>
        public int FmmuCount
        {
            get { return m_FmmuList.Count; }
        }

        /// <summary>
        /// Get a FMMU assigned to slave, by index
        /// </summary>
        /// <param name="i">FMMU index, range in [0, FmmuCount[</param>
        /// <returns></returns>
        public ECATFmmu GetFmmu(int i)
        {
            return m_FmmuList[i];
        }

        /// <summary>
        /// Get a read-only list of all FMMU assigned to slave
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public ReadOnlyCollection<ECATFmmu> FmmuList
        {
            get { return m_FmmuList.AsReadOnly(); }
        }

        /// <summary>
        /// Get/Set the Timeout I -&gt; P (Timeout for Init to PreOp transition)
        /// </summary>
        public int Timeout_IP
        {
            get { return m_timeout1_IP; }

            // Stored as given with no range check. DetectModules passes Timeout_IP as the PreOp
            // wait in milliseconds.
            set { SetProperty<int>(ref m_timeout1_IP, value); }
        }

        /// <summary>
        /// Get/Set the Timeout PS -&gt; SO (Timeout for PreOp to SafeOp and SafeOp to Op transitions)
        /// </summary>
        public int Timeout_PS_SO
        {
            get { return m_timeout2_PS_SO; }

            set { SetProperty<int>(ref m_timeout2_PS_SO, value); }
        }

        /// <summary>
        /// Get/Set the Timeout P -&gt; I (Timeout for PreOp to Init transition)
        /// </summary>
        public int Timeout_P_I
        {
            get { return m_timeout3_P_I; }

            set { SetProperty<int>(ref m_timeout3_P_I, value); }
        }

        /// <summary>
        /// Get/Set the Timeout O -&gt; S (Timeout for Op to SafeOp transition)
        /// </summary>
        public int Timeout_OS
        {
            get { return m_timeout4_OS; }

            set { SetProperty<int>(ref m_timeout4_OS, value); }
        }

        /// <summary>
        /// Get/Set if this slave is enabled
        /// </summary>
        public bool Enabled
        {
            get { return m_enabled; }

            set
            {
                // Cascades through each descendant's setter; a descendant already at the value
                // returns at once. Each descendant that does change also calls
                // UpdateSlaveAddresses, as this slave does below.
                if (SetProperty<bool>(ref m_enabled, value))
                {
                    foreach (ECATSlave childSlave in GetAllChildrenSlaves(false))
                    {
                        childSlave.Enabled = value;
                    }

                    ECATMaster master = Master;
                    if(master != null)
                    {
                        master.UpdateSlaveAddresses();
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set whether use LRD/LWR (default: LRW)
        /// </summary>
        public bool UseLrdLwr
        {
            get { return m_useLrdLwr; }

            // Read by GetAllocationUnits: true forces separate LRD and LWR commands for every
            // process data FMMU.
            set { SetProperty<bool>(ref m_useLrdLwr, value); }
        }

        /// <summary>
        /// Get/Set period in us (micro-sec) at which the mailbox status changed flag is polled, set to 0 to disable polling.
        /// </summary>
        public uint MailboxPollTime
        {
            get { return m_mailboxPollTime; }

            // A value of zero leaves PollTime out of the ENI mailbox element.
            set { SetProperty<uint>(ref m_mailboxPollTime, value); }
        }

        /// <summary>
        /// Get/Set whether the PDO assignment should be downloaded to slave using mailbox during its initialization.
        /// </summary>
        public bool DownloadPDOAssign
        {
            get { return m_downloadPDOAssign; }

            // Controls the 0x1C10 + i assign commands in GenerateENISlaveCoeInitCmds; AddModule
            // can also turn it on.
            set { SetProperty<bool>(ref m_downloadPDOAssign, value); }
        }

        /// <summary>
        /// Get/Set whether the PDO configuration should be downloaded to slave using mailbox during its initialization.
        /// </summary>
        public bool DownloadPDOConfig
        {
            get { return m_downloadPDOConfig; }

            // Controls the mapping commands emitted for non-fixed PDOs.
            set { SetProperty<bool>(ref m_downloadPDOConfig, value); }
        }

        /// <summary>
        /// Get/Set whether the Slots configuration should be downloaded to slave using mailbox during its initialization.
        /// </summary>
        public bool DownloadSlotsConfig
        {
            get { return m_downloadSlotsConfig; }

            // When the ESI has a Slots element, this adds the 0xF050 module list commands.
            set { SetProperty<bool>(ref m_downloadSlotsConfig, value); }
        }

        /// <summary>
        /// Get/Set whether the access to channel 0 of an indexed object (index/subindex) cause the complete object to be accessed (index)
        /// </summary>
        public bool CompleteSDOAccess
        {
            get { return m_completeSDOAccess; }

            // Switches the generated PDO and slot commands to single complete-access writes.
            set { SetProperty<bool>(ref m_completeSDOAccess, value); }
        }

        /// <summary>
        /// Get whether slave supports mailbox (which leads to support CoE or EoE)
        /// </summary>
        public bool HasMailbox
        {
            get
            {
                // Both mailbox directions are required; one alone counts as no mailbox, the same
                // rule GetMailboxSyncManagers enforces.
                return ((m_syncManagersList.Find(item => item.Type == ECATSyncManType.MBoxIn) != null)
                    && (m_syncManagersList.Find(item => item.Type == ECATSyncManType.MBoxOut) != null));
            }
        }

        public bool HasMailboxStateFmmu
        {
            // The constructor reads this to disable mailbox polling, and GenerateENISlaveMailbox
            // uses the same FMMU for the status bit address.
            get { return m_FmmuList.Find(item => item.Type == ECATFmmuType.MBoxState) != null; }
        }

        /// <summary>
        /// Get/Set whether the mailbox should be configured in bootstrap mode (not recommended).
        /// </summary>
        public bool BootMailboxCfg
        {
            get { return m_bootMailboxCfg; }

            // While true, the four bootstrap values are written to the ENI BootStrap element.
            set { SetProperty<bool>(ref m_bootMailboxCfg, value); }
        }

        /// <summary>
        /// Get/Set the boot mailbox send (from master) start address if BootMailboxCfg is true.
        /// </summary>
        public UInt16 BootMailboxOutAddr
        {
            get { return m_bootMailboxOutAddr; }

            set { SetProperty<UInt16>(ref m_bootMailboxOutAddr, value); }
        }

        /// <summary>
        /// Get/Set the boot mailbox receive (from slave) start address if BootMailboxCfg is true.
        /// </summary>
        public UInt16 BootMailboxInAddr
        {
            get { return m_bootMailboxInAddr; }

            set { SetProperty<UInt16>(ref m_bootMailboxInAddr, value); }
        }

        /// <summary>
        /// Get/Set the boot mailbox send (from master) block size if BootMailboxCfg is true.
        /// </summary>
        public UInt16 BootMailboxOutSize
        {
            get { return m_bootMailboxOutSize; }

            set { SetProperty<UInt16>(ref m_bootMailboxOutSize, value); }
        }

        /// <summary>
        /// Get/Set the boot mailbox receive (from slave) block size if BootMailboxCfg is true.
        /// </summary>
        public UInt16 BootMailboxInSize
        {
            get { return m_bootMailboxInSize; }

            set { SetProperty<UInt16>(ref m_bootMailboxInSize, value); }
        }

        /// <summary>
        /// Get/Set if master shoud check slave's Vendor id when searching for slave
        /// </summary>
        public bool CheckVendorID
        {
            get { return m_checkVendorID; }

            set { SetProperty<bool>(ref m_checkVendorID, value); }
        }

        /// <summary>
        /// Get/Set if master shoud check slave's Product Code when searching for slave
        /// </summary>
        public bool CheckProductCode
        {
            get { return m_checkProductCode; }

            set { SetProperty<bool>(ref m_checkProductCode, value); }
        }

        /// <summary>
        /// Get/Set if master shoud check slave's Revision Number when searching for slave
        /// </summary>
        public RevisionNoCheckType CheckRevisionNo
        {
            get { return m_checkRevisionNo; }

            set { SetProperty<RevisionNoCheckType>(ref m_checkRevisionNo, value); }
        }

        /// <summary>
        /// Get/Set if master shoud check slave's Serial Number when searching for slave
        /// </summary>
        public bool CheckSerialNo
        {
            get { return m_checkSerialNo; }

            set { SetProperty<bool>(ref m_checkSerialNo, value); }
        }


        /// <summary>
        /// Get/Set if master shoud check slave's Identification (ADO 8 or ADO 0x134) when searching for slave
        /// </summary>
        public bool CheckIdentification
        {
            get { return m_checkIdentification; }

            set
            {
                // Enabling requires a non-zero IdentificationAdo. The first slave of a hot connect
                // group must keep checking on, and GenerateENISlaveHotConnect asserts that it is
                // on.
                if (value && m_IdentificationAdo == 0)
                    throw new ArgumentException("CheckIdentification can be enabled only if IdentificationAdo is set", "value");

                if (!value && IsFirstSlaveInHotConnectGroup())
                    throw new ArgumentException("CheckIdentification can not be disabled for the first slave of an HotConnect group", "value");

                SetProperty<bool>(ref m_checkIdentification, value);
            }
        }

        /// <summary>
        /// Get/Set if master shoud check slave's Previous slave address (ADO 0x10) when searching for slave (if it is part of an HotConnect group)
        /// </summary>
        public bool CheckHCPreviousSlaveAddr
        {
            get { return m_checkHCPreviousSlaveAddr; }

            // When true, a previous-address read is added to the hot connect identify commands.
            set { SetProperty<bool>(ref m_checkHCPreviousSlaveAddr, value); }
        }

        public ushort HCPreviousSlaveAddr
        {
            get { return m_HCPreviousSlaveAddr; }

            set { SetProperty<ushort>(ref m_HCPreviousSlaveAddr, value); }
        }

        public bool IsFirstSlaveInHotConnectGroup()
        {
            // True only when the direct parent is a hot connect group and this slave is its
            // element 0.
            return (m_parent is ECATHotConnectGroup) && (((ECATHotConnectGroup)m_parent)[0] == this);
        }

        internal ECATHotConnectGroup GetParentHotConnectGroup()
        {
            // Walks up from the direct parent until a hot connect group or the root is reached;
            // returns null when detached or when no group exists.
            if (m_parent == null)
                return null;

            IParentHierarchy parent = m_parent;
            while (!(parent is ECATHotConnectGroup) && parent.Parent != null)
                parent = parent.Parent;

            return parent as ECATHotConnectGroup;
        }

        /// <summary>
        /// Get the number of SyncUnitAssign currently assigned to slave
        /// </summary>
        public int SyncUnitAssignCount
        {
            get { return m_syncUnitAssignList.Count; }
        }

        /// <summary>
        /// Get a SyncUnitAssign assigned to slave, by index
        /// </summary>
        /// <param name="i">SyncManager index, range in [0, SyncUnitAssignCount[</param>
        /// <returns></returns>
        public ECATSyncUnitAssign GetSyncUnitAssign(int i)
        {
            return m_syncUnitAssignList[i];
        }

        /// <summary>
        /// Get a read-only list of all SyncManagers assigned to slave
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public ReadOnlyCollection<ECATSyncUnitAssign> SyncUnitAssignList
        {
            get { return m_syncUnitAssignList.AsReadOnly(); }
        }

        /// <summary>
        /// Get if this slave supports CoE
        /// </summary>
        public bool IsCoESupported
        {
            // Reads the template, not a user setting. GenerateENISlaveMailbox emits CoE data
            // whenever this is true.
            get { return (m_template.ESIDevice.Mailbox != null && m_template.ESIDevice.Mailbox.CoE != null); }
        }

        /// <summary>
        /// Get the number of CoE Init Commands currently assigned to slave
        /// </summary>
        public int CoeInitCmdCount
        {
            get { return m_CoeInitCmdList.Count; }
        }

        /// <summary>
        /// Get a CoE Initi Command assigned to slave, by index
        /// </summary>
        /// <param name="i">CoE Initi Command index, range in [0, CoeInitCmdCount[</param>
        /// <returns></returns>
        public ECATCoeInitCmd GetCoeInitCmd(int i)
        {
            return m_CoeInitCmdList[i];
        }

        /// <summary>
        /// Get a read-only list of all CoE Initi Commands assigned to slave
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public ReadOnlyObservableCollection<ECATCoeInitCmd> CoeInitCmdList
        {
            get
            {
                if (m_ROcoeInitCmdList == null)
                    m_ROcoeInitCmdList = new ReadOnlyObservableCollection<ECATCoeInitCmd>(m_CoeInitCmdList); ;

                return m_ROcoeInitCmdList;
            }
        }

        /// <summary>
        /// Add a CoE Init command to the slave
        /// </summary>
        /// <param name="cmd">CoE Init command to add, can't be null</param>
        /// <returns>True if succeeded, false otherwise</returns>
        public bool AddCoeInitCmd(ECATCoeInitCmd cmd)
        {
            // -1 means append at the end of the list.
            return InsertCoeInitCmdBeforeIdx(cmd, -1);
        }

        /// <summary>
        /// Remove a CoE Init command to the slave
        /// </summary>
        /// <param name="cmd">CoE Init command to remove, can't be null</param>
        /// <returns>True if succeeded, false if command was not assigned to slave</returns>
        public bool RemoveCoeInitCmd(ECATCoeInitCmd cmd)
        {
            if (cmd == null)
                throw new ArgumentNullException("cmd");

            // Removing an unknown command returns false; Parent is cleared only on success.
            if (!m_CoeInitCmdList.Remove(cmd))
                return false;

            cmd.Parent = null;

            SetModifiedFlag();
            return true;
        }

        /// <summary>
        /// Inserts a new CoE Init Command before a CoE Init Command already assigned to slave
        /// </summary>
        /// <param name="cmd">CoE Init Command to insert</param>
        /// <param name="before">CoE Init Command already assigned to slave, before which the new CoE Init Command should be inserted (or the end of the list if set to null)</param>
        /// <returns></returns>
        public bool InsertCoeInitCmdBefore(ECATCoeInitCmd cmd, ECATCoeInitCmd before)
        {
            if (before != null)
            {
                // A before-command that is not in the list makes the insert fail with false.
                int idx = m_CoeInitCmdList.IndexOf(before);
                if (idx == -1)
                    return false;

                return InsertCoeInitCmdBeforeIdx(cmd, idx);
            }

            return InsertCoeInitCmdBeforeIdx(cmd, -1); // at the end
        }

        /// <summary>
        /// Inserts a new CoE Init Command before a CoE Init Command already assigned to slave at position idx
        /// </summary>
        /// <param name="cmd">CoE Init Command to insert, can't be null</param>
        /// <param name="idx">Position in list before which the new CoE Init Command should be inserted (or the end of the list if set to -1)</param>
        /// <returns>True if succeeded, false otherwise</returns>
        public bool InsertCoeInitCmdBeforeIdx(ECATCoeInitCmd cmd, int idx)
        {
            if (cmd == null)
                throw new ArgumentNullException("cmd");

            // Any idx other than -1 must be a valid insertion position from 0 to Count;
            // ObservableCollection.Insert throws otherwise.
            if (idx != -1)
                m_CoeInitCmdList.Insert(idx, cmd);
            else
                m_CoeInitCmdList.Add(cmd);

            cmd.Parent = this;

            SetModifiedFlag();
            return true;
        }

        internal ECATCoeInitCmd FindCoeInitCmd(int idx, int subidx, ECATCoeTransition trans)
        {
            // Matches index, subindex and transition together; RemoveModule uses it to find a
            // module's commands.
            return m_CoeInitCmdList.FirstOrDefault(item => item.Index == idx && item.SubIndex == subidx && item.Transition == trans);
        }

        /// <summary>
        /// Get/Set DCOpModeIdx (index of OpMode to used => index of DeviceType/Dc/OpMode array from slave ESI file)
        /// </summary>
        public int DCOpModeIdx
        {
            get { return m_DCOpModeIdx; }

            set
            {
                // Negative values raise ArgumentNullException.
                if (value < 0)
                    throw new ArgumentNullException("value");

                // The same index is reloaded when customized, which restores its ESI values. An
                // index past the ESI op mode list throws ArgumentException.
                if (m_DCOpModeIdx != value || m_DCOpModeCustomized)
                {
                    if (LoadDCOpModeFromESI(value))
                    {
                        NotifyPropertyChanged("DCOpModeIdx");
                    }
                    else
                    {
                        throw new ArgumentException("Invalid opMode specified", "value");
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set DCOpModeCustomized
        /// </summary>
        public bool DCOpModeCustomized
        {
            get { return m_DCOpModeCustomized; }

            set
            {
                // Setting false on a customized slave reloads the op mode, which clears the flag
                // through ResetDCOpMode. If there is no ESI op mode for the index, nothing changes
                // and the flag stays true; setting true, or false when already false, just stores
                // the value.
                if (!value && m_DCOpModeCustomized) // restore flags from ESI
                {
                    LoadDCOpModeFromESI(m_DCOpModeIdx);
                }
                else
                {
                    SetProperty<bool>(ref m_DCOpModeCustomized, value);
                }
            }
        }

        /// <summary>
        /// Get/Set DC enabled
        /// </summary>
        public bool DCEnabled
        {
            get { return m_DCEnabled; }

            set
            {
                // Enabling DC turns off the local cyclic unit assignment, and
                // AssignLocalCyclicUnit does the reverse. The recursion stops because the second
                // setter receives false.
                if (SetProperty<bool>(ref m_DCEnabled, value))
                {
                    DCOpModeCustomized = true;

                    if (value)         // Remove flag for SU Cyclic
                        AssignLocalCyclicUnit = false;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC0 Cycle Time in micro-sec
        /// </summary>
        public double Sync0CycleTime
        {
            get { return m_sync0cycleTime; }

            set
            {
                // A non-zero time zeroes the factor, and a non-zero factor zeroes the time. For
                // example, with factor 2, setting time 500 sets the factor to 0; setting factor 2
                // again sets the time to 0.0.
                if (SetProperty<double>(ref m_sync0cycleTime, value))
                {
                    DCOpModeCustomized = true;

                    if (value != 0.0)
                        Sync0CycleTimeFactor = 0;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC0 Cycle Time Factor (SU Cycle Time * factor)
        /// </summary>
        public int Sync0CycleTimeFactor
        {
            get { return m_sync0cycleTimeFactor; }

            set
            {
                if (SetProperty<int>(ref m_sync0cycleTimeFactor, value))
                {
                    DCOpModeCustomized = true;

                    if (value != 0)
                        Sync0CycleTime = 0.0;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC0 Shift Time Value in micro-sec
        /// </summary>
        public double Sync0ShiftTime
        {
            get { return m_sync0shiftTime; }

            set
            {
                if (SetProperty<double>(ref m_sync0shiftTime, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC0 Shift Time Factor (can be used with Sync0ShiftTime)
        /// </summary>
        public int Sync0ShiftTimeFactor
        {
            get { return m_sync0shiftTimeFactor; }

            set
            {
                if (SetProperty<int>(ref m_sync0shiftTimeFactor, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set Sync0ShiftTimeInput
        /// </summary>
        public bool Sync0ShiftTimeInput
        {
            get { return m_sync0shiftTimeInput; }

            set
            {
                if (SetProperty<bool>(ref m_sync0shiftTimeInput, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC0 enabled
        /// </summary>
        public bool Sync0Enable
        {
            get { return m_sync0enable; }

            set
            {
                if (SetProperty<bool>(ref m_sync0enable, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC1 Cycle Time in micro-sec
        /// </summary>
        public double Sync1CycleTime
        {
            get { return m_sync1cycleTime; }

            set
            {
                if (SetProperty<double>(ref m_sync1cycleTime, value))
                {
                    DCOpModeCustomized = true;

                    // Same exclusive rule as for SYNC0: a non-zero SYNC1 time clears the SYNC1
                    // factor.
                    if (value != 0.0)
                        Sync1CycleTimeFactor = 0;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC1 Cycle Time Factor (SU Cycle Time * factor)
        /// </summary>
        public int Sync1CycleTimeFactor
        {
            get { return m_sync1cycleTimeFactor; }

            set
            {
                if (SetProperty<int>(ref m_sync1cycleTimeFactor, value))
                {
                    DCOpModeCustomized = true;

                    if (value != 0)
                        Sync1CycleTime = 0.0;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC1 Shift Time in micro-sec
        /// </summary>
        public double Sync1ShiftTime
        {
            get { return m_sync1shiftTime; }

            set
            {
                if (SetProperty<double>(ref m_sync1shiftTime, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set Sync1ShiftTimeInput
        /// </summary>
        public bool Sync1ShiftTimeInput
        {
            get { return m_sync1shiftTimeInput; }

            set
            {
                if (SetProperty<bool>(ref m_sync1shiftTimeInput, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set SYNC1 enabled
        /// </summary>
        public bool Sync1Enable
        {
            get { return m_sync1enable; }

            set
            {
                if (SetProperty<bool>(ref m_sync1enable, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set if SU cyclic unit should be assigned to this slave (if DC is not enabled)
        /// </summary>
        public bool AssignLocalCyclicUnit
        {
            get { return m_assignLocalCyclicUnit; }

            set
            {
                if (SetProperty<bool>(ref m_assignLocalCyclicUnit, value))
                {
                    DCOpModeCustomized = true;

                    // Turning the local cyclic unit on clears DCEnabled, which in turn sets this
                    // flag to false only if value were false, so the cycle ends here.
                    if (value)         // Remove flag for DCEnabled
                        DCEnabled = false;
                }
            }
        }

        /// <summary>
        /// Get/Set AssignLocalLatch0
        /// </summary>
        public bool AssignLocalLatch0
        {
            get { return m_assignLocalLatch0; }

            set
            {
                if (SetProperty<bool>(ref m_assignLocalLatch0, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Get/Set AssignLocalLatch1
        /// </summary>
        public bool AssignLocalLatch1
        {
            get { return m_assignLocalLatch1; }

            set
            {
                if (SetProperty<bool>(ref m_assignLocalLatch1, value))
                {
                    DCOpModeCustomized = true;
                }
            }
        }

        /// <summary>
        /// Puts every DC field back to its default, including op mode index -1 and cycle time
        /// factors of 1, without notifications; callers send them afterwards.
        /// </summary>
        private void ResetDCOpMode()
        {
            m_DCOpModeIdx = -1;
            m_DCOpModeCustomized = false;
            m_DCEnabled = false;
            m_sync0cycleTime = 0.0;
            m_sync0cycleTimeFactor = 1;
            m_sync0shiftTime = 0.0;
            m_sync0shiftTimeFactor = 0;
            m_sync0shiftTimeInput = false;
            m_sync0enable = false;
            m_sync1cycleTime = 0.0;
            m_sync1cycleTimeFactor = 1;
            m_sync1shiftTime = 0.0;
            m_sync1shiftTimeInput = false;
            m_sync1enable = false;
            m_assignLocalCyclicUnit = false;
            m_assignLocalLatch0 = false;
            m_assignLocalLatch1 = false;
        }

        /// <summary>
        /// Raises one notification per DC property after a bulk load, because LoadDCOpModeFromESI
        /// writes the fields directly.
        /// </summary>
        private void NotifyDCOpModeChanged()
        {
            NotifyPropertyChanged("DCOpModeIdx");
            NotifyPropertyChanged("DCOpModeCustomized");
            NotifyPropertyChanged("DCEnabled");
            NotifyPropertyChanged("Sync0CycleTime");
            NotifyPropertyChanged("Sync0CycleTimeFactor");
            NotifyPropertyChanged("Sync0ShiftTime");
            NotifyPropertyChanged("Sync0ShiftTimeFactor");
            NotifyPropertyChanged("Sync0ShiftTimeInput");
            NotifyPropertyChanged("Sync0Enable");
            NotifyPropertyChanged("Sync1CycleTime");
            NotifyPropertyChanged("Sync1CycleTimeFactor");
            NotifyPropertyChanged("Sync1ShiftTime");
            NotifyPropertyChanged("Sync1ShiftTimeInput");
            NotifyPropertyChanged("Sync1Enable");
            NotifyPropertyChanged("AssignLocalCyclicUnit");
            NotifyPropertyChanged("AssignLocalLatch0");
            NotifyPropertyChanged("AssignLocalLatch1");
        }

        /// <summary>
        /// Returns false without changes when the op mode does not exist. Otherwise it resets all
        /// DC fields, decodes AssignActivate into the booleans, copies times and factors, and may
        /// remap PDO SyncManagers. Fields are written directly, so DCOpModeCustomized stays false.
        /// </summary>
        private bool LoadDCOpModeFromESI(int opModeIdx)
        {
            DeviceTypeDCOpMode esiOpMode = GetDCOpModeFromESI(opModeIdx);

            if (esiOpMode == null)
                return false;

            ResetDCOpMode();

            m_DCOpModeIdx = opModeIdx;

            // For example, AssignActivate 0x300 sets DC enabled and SYNC0 enabled, and leaves
            // SYNC1 and the local cyclic and latch flags false.
            DCActivateAssignFlags assignActivateFlags = (DCActivateAssignFlags)Utils.FromHexDec(esiOpMode.AssignActivate);
            m_DCEnabled = (assignActivateFlags & DCActivateAssignFlags.DCEnabled) != 0;
            m_sync0enable = (assignActivateFlags & DCActivateAssignFlags.Sync0Enable) != 0;
            m_sync1enable = (assignActivateFlags & DCActivateAssignFlags.Sync1Enable) != 0;
            m_assignLocalCyclicUnit = (assignActivateFlags & DCActivateAssignFlags.AssignLocalCyclicUnit) != 0;
            m_assignLocalLatch0 = (assignActivateFlags & DCActivateAssignFlags.AssignLocalLatch0) != 0;
            m_assignLocalLatch1 = (assignActivateFlags & DCActivateAssignFlags.AssignLocalLatch1) != 0;

            if (esiOpMode.CycleTimeSync0 != null)
            {
                // Times are converted through Utils.ns2us. A missing factor becomes 0, which
                // CalcDCTimings treats as "no factor".
                m_sync0cycleTime = Utils.ns2us(esiOpMode.CycleTimeSync0.Value);
                m_sync0cycleTimeFactor = esiOpMode.CycleTimeSync0.FactorSpecified ? esiOpMode.CycleTimeSync0.Factor : 0;
            }
            if (esiOpMode.ShiftTimeSync0 != null)
            {
                m_sync0shiftTime = Utils.ns2us(esiOpMode.ShiftTimeSync0.Value);
                m_sync0shiftTimeFactor = esiOpMode.ShiftTimeSync0.FactorSpecified ? esiOpMode.ShiftTimeSync0.Factor : 0;
                m_sync0shiftTimeInput = esiOpMode.ShiftTimeSync0.InputSpecified ? esiOpMode.ShiftTimeSync0.Input : false;
            }
            if (esiOpMode.CycleTimeSync1 != null)
            {
                m_sync1cycleTime = Utils.ns2us(esiOpMode.CycleTimeSync1.Value);
                m_sync1cycleTimeFactor = esiOpMode.CycleTimeSync1.FactorSpecified ? esiOpMode.CycleTimeSync1.Factor : 0;
            }
            if (esiOpMode.ShiftTimeSync1 != null)
            {
                m_sync1shiftTime = Utils.ns2us(esiOpMode.ShiftTimeSync1.Value);
                m_sync1shiftTimeInput = esiOpMode.ShiftTimeSync1.InputSpecified ? esiOpMode.ShiftTimeSync1.Input : false;
            }

            // In this section, the direction indication is no longer specified in the <Pdo> element, 
            // which was allowed in earlier versions of ET9000.
            if (esiOpMode.Sm != null)
            {
                // PDO remapping happens only when at least one SM entry lists PDOs; otherwise the
                // PDOs keep their current SyncManager.
                bool opModeSpecifiesPdos = false;
                foreach (DeviceTypeDCOpModeSM opModeSm in esiOpMode.Sm)
                {
                    if (opModeSm.Pdo != null && opModeSm.Pdo.Length != 0)
                    {
                        opModeSpecifiesPdos = true;
                        break;
                    }
                }

                if (opModeSpecifiesPdos)
                {
                    // Clear all SM defined in the PDO, maybe the OPmode will redefined/override them
                    foreach (ECATPDO pdo in m_PDOList)
                    {
                        // Every PDO loses its SM first, so any PDO this op mode does not name ends
                        // up unmapped.
                        pdo.Sm = null;
                    }

                    foreach (DeviceTypeDCOpModeSM opModeSm in esiOpMode.Sm)
                    {
                        if (opModeSm.Pdo != null)
                        {
                            foreach (DeviceTypeDCOpModeSMPdo opModeSmPdo in opModeSm.Pdo)
                            {
                                // OSFac maps consecutive indexes: PDO 0x1A00 with OSFac 3 maps
                                // 0x1A00, 0x1A01 and 0x1A02 to SM No. Missing PDOs and SM numbers
                                // beyond the list are skipped.
                                int pdoIdx = Utils.FromHexDec(opModeSmPdo.Value);
                                int count = 1;
                                if (opModeSmPdo.OSFacSpecified)
                                    count = opModeSmPdo.OSFac;
                                for (int i = 0; i < count; i++)
                                {
                                    ECATPDO pdo = FindPDO(pdoIdx + i);
                                    if (pdo != null && opModeSm.No < m_syncManagersList.Count)
                                    {
                                        pdo.Sm = m_syncManagersList[opModeSm.No];
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Notifications and the modified flag come last, once all fields are consistent.
            NotifyDCOpModeChanged();
            SetModifiedFlag();


            return true;
        }

        private DeviceTypeDCOpMode GetDCOpModeFromESI(int opModeIdx)
        {
            ESIFile.EtherCATInfoDescriptionsDevice esiDevice = m_template.ESIDevice;

            // Missing or out-of-range op modes give null, including index -1 after ResetDCOpMode.
            if (esiDevice.Dc == null || esiDevice.Dc.OpMode == null || opModeIdx < 0 || opModeIdx >= esiDevice.Dc.OpMode.Length)
                return null;

            return esiDevice.Dc.OpMode[opModeIdx];
        }

        /// <summary>
        /// Get cycle time of SU assigned to this slave (SU 0). 
        /// Return default TaskCycleTime if SU has no task.
        /// </summary>
        /// <param name="defaultTaskCycleTimeUs">Value to use as default cycle time</param>
        /// <returns>The cycle time</returns>
        public int GetSUCycleTimeForDC(int defaultTaskCycleTimeUs)
        {
            // Only sync unit 0 is used, so the list must have an entry, which holds when the ESI
            // has an FMMU list. A task on that unit gives its cycle time, otherwise the default
            // applies; a default of 0 asks the master, and a detached slave returns -1. For
            // example, no task, default 0 and a master default of 1000 give 1000.
            if (m_syncUnitAssignList[0].Task != null)
            {
                return m_syncUnitAssignList[0].Task.CycleTime;
            }
            else
            {
                if (defaultTaskCycleTimeUs == 0)
                {
                    ECATMaster master = Master;
                    if (master == null)
                        return -1;

                    defaultTaskCycleTimeUs = master.GetDefaultTaskCycleTime();
                }

                return defaultTaskCycleTimeUs;
            }
        }
        #endregion

        // ==================================================================== //
        // EoE
        // ==================================================================== //

        #region EoE
        public bool IsEoESupported
        {
            get { return (m_template.ESIDevice.Mailbox != null && m_template.ESIDevice.Mailbox.EoE != null); }
        }

        /// <summary>
        /// Get/Set if enabled
        /// </summary>
        public bool EoE_enable
        {
            get { return m_EoE_enable; }

            set
            {
                // Disabling is always allowed; enabling requires EoE in the ESI mailbox.
                if (value && !IsEoESupported)
                    throw new InvalidOperationException("EoE not supported");

                SetProperty<bool>(ref m_EoE_enable, value);
            }
        }

        public byte[] EoE_MACid
        {
            // Four fixed bytes followed by the physical address, high byte then low byte; physical
            // address 0x03E9 ends in 0x03, 0xE9. The value changes whenever PhysAddr changes.
            get { return new byte[] { 0x02, 0x01, 0x05, 0x20, (byte)(m_physAddr >> 8), (byte)m_physAddr }; }
        }

        public bool EoE_IPEnable
        {
            get { return m_EoE_IPEnable; }

            set { SetProperty<bool>(ref m_EoE_IPEnable, value); }
        }

        public bool EoE_DHCP
        {
            get { return m_EoE_DHCP; }

            set { SetProperty<bool>(ref m_EoE_DHCP, value); }
        }

        public byte[] EoE_IPAddress
        {
            get { return m_EoE_IPAddress; }

            set
            {
                // Null clears the value; any length other than four bytes throws.
                if (value == null || value.Length == 4)
                    SetProperty<byte[]>(ref m_EoE_IPAddress, value);
                else
                    throw new ArgumentException("Invalid parameter", "value");
            }
        }

        public byte[] EoE_SubnetMask
        {
            get { return m_EoE_SubnetMask; }

            set
            {
                if (value == null || value.Length == 4)
                    SetProperty<byte[]>(ref m_EoE_SubnetMask, value);
                else
                    throw new ArgumentException("Invalid parameter", "value");
            }
        }

        public byte[] EoE_DefaultGateway
        {
            get { return m_EoE_DefaultGateway; }

            set
            {
                if (value == null || value.Length == 4)
                    SetProperty<byte[]>(ref m_EoE_DefaultGateway, value);
                else
                    throw new ArgumentException("Invalid parameter", "value");
            }
        }

        public byte[] EoE_DNSServer
        {
            get { return m_EoE_DNSServer; }

            set
            {
                if (value == null || value.Length == 4)
                    SetProperty<byte[]>(ref m_EoE_DNSServer, value);
                else
                    throw new ArgumentException("Invalid parameter", "value");
            }
        }

        public string EoE_DNSName
        {
            get { return m_EoE_DNSName; }

            set
            {
                // Null or up to DNSNAME_MAXLENGTH characters is accepted; longer names throw.
                if (value == null || value.Length <= DNSNAME_MAXLENGTH)
                    SetProperty<string>(ref m_EoE_DNSName, value);
                else
                    throw new ArgumentException("Invalid parameter", "value");
            }
        }

        public bool EoE_TimeStampReq
        {
            get { return m_EoE_TimeStampReq; }

            set { SetProperty<bool>(ref m_EoE_TimeStampReq, value); }
        }
        #endregion

        // ==================================================================== //
        // FoE
        // ==================================================================== //

        #region FoE
        public bool IsFoESupported
        {
            // FoE adds only a protocol entry to the ENI mailbox, with no commands.
            get { return (m_template.ESIDevice.Mailbox != null && m_template.ESIDevice.Mailbox.FoE != null); }
        }
        #endregion

        #region Watchdog
        /// <summary>
        /// Get/Set if should override Watchdog Multiplier (Reg 0x400). Only other Watchdog property supported.
        /// </summary>
        public bool WatchdogMultiplierSet
        {
            get { return m_WatchdogMultiplierSet; }

            set { SetProperty<bool>(ref m_WatchdogMultiplierSet, value); }
        }

        /// <summary>
        /// Get/Set if should override Watchdog PDI (Reg 0x410). Only other Watchdog property supported.
        /// </summary>
        public bool WatchdogPDISet
        {
            get { return m_WatchdogPDISet; }

            set { SetProperty<bool>(ref m_WatchdogPDISet, value); }
        }

        /// <summary>
        /// Get/Set if should override Watchdog SM (Reg 0x420). Only other Watchdog property supported.
        /// </summary>
        public bool WatchdogSMSet
        {
            get { return m_WatchdogSMSet; }

            set { SetProperty<bool>(ref m_WatchdogSMSet, value); }
        }

        /// <summary>
        /// Get/Set ESC register value of Watchdog Multiplier (Reg 0x400)
        /// </summary>
        public UInt16 WatchdogMultiplierValue
        {
            get { return m_WatchdogMultiplierValue; }

            // Stored as a raw register value with no range check; the value matters in the
            // configuration only while WatchdogMultiplierSet is true.
            set { SetProperty<UInt16>(ref m_WatchdogMultiplierValue, value); }
        }

        /// <summary>
        /// Get/Set ESC register value of Watchdog PDI (Reg 0x410)
        /// </summary>
        public UInt16 WatchdogPDIValue
        {
            get { return m_WatchdogPDIValue; }

            set { SetProperty<UInt16>(ref m_WatchdogPDIValue, value); }
        }

        /// <summary>
        /// Get/Set ESC register value of Watchdog SM (Reg 0x420)
        /// </summary>
        public UInt16 WatchdogSMValue
        {
            get { return m_WatchdogSMValue; }

            set { SetProperty<UInt16>(ref m_WatchdogSMValue, value); }
        }
        #endregion //Watchdog

        public UInt16 IdentificationAdo
        {
            get { return m_IdentificationAdo; }

            set
            {
                // Zero is rejected for the first slave of a hot connect group. Any other change to
                // zero also turns CheckIdentification off by a direct field write plus a
                // notification, keeping the rule that checking needs an address.
                if (value == 0 && IsFirstSlaveInHotConnectGroup())
                    throw new ArgumentException("IdentificationAdo can not be disabled for the first slave of an HotConnect group", "value");

                if (SetProperty<UInt16>(ref m_IdentificationAdo, value) && value == 0)
                {
                    m_checkIdentification = false;
                    NotifyPropertyChanged("CheckIdentification");
                }
            }
        }

        /// <summary>
        /// Get/Set Identification Register value
        /// </summary>
        public UInt16 IdentificationValue
        {
            get { return m_IdentificationValue; }

            set { SetProperty<UInt16>(ref m_IdentificationValue, value); }
        }

        /// <summary>
        /// Gets a string describing how to reach this from the master:  "<PhyAddr>-<PortNumber>"
        /// </summary>
        public string PreviousPortString
        {
            get
            {
                // Invalid means the slave hangs from the master. Otherwise the text is the address
                // and port, plus the previous slave's port label when the master finds that slave;
                // address 1001, port B and label X2 give 1001 - B 'X2'.
                if (m_previousPortNum != ECATPortNum.Invalid)
                {
                    string ret = String.Format("{0} - {1}", m_previousPhyAddr, m_previousPortNum);
                    ECATMaster master = Master;
                    if (master != null)
                    {
                        ECATSlave prevSlave = master.FindSlaveByPhysAddr((UInt16)m_previousPhyAddr);
                        if (prevSlave != null)
                        {
                            ECATPort port = prevSlave.Template.GetPort(m_previousPortNum);
                            if (port != null && !String.IsNullOrEmpty(port.PortLabel))
                                ret += string.Format(" '{0}'", port.PortLabel);
                        }
                    }

                    return ret;
                }
                else
                {
                    return "Master";
                }
            }
        }

        /// <summary>
        /// Written during DoActionOnAllEnabledSlaves and read by GenerateENISlaveCfg for the
        /// PreviousPort element.
        /// </summary>
        internal void SetPreviousPort(ECATPortNum previousPortNum, int previousPhysAddr)
        {
            m_previousPortNum = previousPortNum;
            m_previousPhyAddr = previousPhysAddr;
        }

        public void GetPreviousPort(out ECATPortNum previousPortNum, out int previousPhyAddr)
        {
            previousPortNum = m_previousPortNum;
            previousPhyAddr = m_previousPhyAddr;
        }

        /// <summary>
        /// Set the port and name of the previous slave in the displayed topology
        /// </summary>
        /// <param name="previousPortNum"></param>
        /// <param name="previousName"></param>
        internal void SetTopologyPreviousPort(ECATPortNum previousPortNum, string previousName)
        {
            m_topologyPreviousPortNum = previousPortNum;
            m_topologyPreviousName = previousName;
        }

        /// <summary>
        /// Get the port and name of the previous slave in the displayed topology
        /// </summary>
        /// <param name="previousPortNum"></param>
        /// <param name="previousName"></param>
        public void GetTopologyPreviousPort(out ECATPortNum previousPortNum, out string previousName)
        {
            previousPortNum = m_topologyPreviousPortNum;
            previousName = m_topologyPreviousName;
        }

        /// <summary>
        /// Get/Set URL
        /// </summary>
        public string URL
        {
            get { return m_URL; }

            set { SetProperty<string>(ref m_URL, value); }
        }

        /// <summary>
        /// Get the number of Slots currently assigned to slave
        /// </summary>
        public int SlotsCount
        {
            // Counts expanded instances, not ESI slots, so one ESI slot with MaxInstances 4 counts
            // as 4.
            get { return m_slotsList.Count; }
        }

        /// <summary>
        /// Get a Slot assigned to slave, by index
        /// </summary>
        /// <param name="i">Slot index, range in [0, SlotsCount[</param>
        /// <returns></returns>
        public ECATSlot GetSlot(int i)
        {
            return m_slotsList[i];
        }

        /// <summary>
        /// Get a read-only list of all Slots assigned to slave
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public ReadOnlyCollection<ECATSlot> Slots
        {
            get { return m_slotsList.AsReadOnly(); }
        }

        /// <summary>
        /// Get slots grouped by Slot.SlotGroup (SlotGroup=-1 means ungrouped, other use SlotGroupData element of the device template.
        /// </summary>
        [ComVisible(false)]
        public IEnumerable<ECATSlotGroup> SlotGroups
        {
            get
            {
                // Null when the device has no Slots element.
                if (m_template.ESIDevice.Slots == null)
                    return null;

                DeviceTypeSlotsSlotGroupData[] groupData = m_template.ESIDevice.Slots.SlotGroupData;

                // Directory of the template file with a trailing separator, passed to each group
                // to resolve relative paths.
                string pctPath = Path.GetDirectoryName(m_template.FullFileName) + Path.DirectorySeparatorChar;

                // Deferred LINQ: the groups are rebuilt on each enumeration from the current Slots
                // and ordered by group key, so -1 (ungrouped) comes before the real groups.
                return from slot in Slots
                       group slot by slot.SlotGroup into grp
                       orderby grp.Key
                       select new ECATSlotGroup(grp.Key, groupData, grp.ToArray(), pctPath);
            }
        }

        /// <summary>
        /// Runs after DataContractSerializer has filled the fields, without constructors or
        /// initializers. It reloads the template through s_currentFactory, fills lists missing from
        /// older files, completes CoE command data types, reloads the EDS file, and upgrades older
        /// schema versions.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Fails fast when deserialization was started without ImportFromFile setting the
            // factory.
            if (s_currentFactory == null)
                throw new InvalidDataContractException("m_currentFactory is null");

            m_template = s_currentFactory.LoadDeviceTemplate(m_templateFileName);

            // m_slotsList was added in ver 1.0.0.1
            if (m_slotsList == null)
            {
                m_slotsList = new List<ECATSlot>();
            }

            // Commands saved without a data type get one derived from their data bytes.
            foreach (ECATCoeInitCmd cmd in m_CoeInitCmdList)
            {
                if (cmd.DataType == null)
                    cmd.DetermineDataTypeFromData();
            }

            // Load embedded EDS
            if (m_EDSFileName != null)
            {
                // The EDS path is relative to the work path set by ImportFromFile. A load failure
                // is only traced and drops the EDS name, so GetDictObjects falls back to the
                // template.
                string edsPath = Path.Combine(s_currentFactory.CurrentWorkPath, m_EDSFileName);
                try
                {
                    m_EDSFile = new EDSFile(edsPath);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("ERROR loading EDS: " + edsPath + " " + e.Message);
                    m_EDSFileName = null;
                }
            }


            // **** Version updates - Begin
            if (m_schemaVersion < 1)
            {
                // m_downloadSlotsConfig took its default value (was not here before) => restore from PCT file
                ESIFile.EtherCATInfoDescriptionsDevice esiDevice = m_template.ESIDevice;
                // Files older than schema 1 lacked DownloadSlotsConfig; it is taken from the ESI
                // when specified and otherwise stays false.
                if (esiDevice.Slots != null && esiDevice.Slots.DownloadModuleIdentListSpecified)
                {
                    m_downloadSlotsConfig = esiDevice.Slots.DownloadModuleIdentList;
                }
            }
            // **** Version updates - End

            // Once everything upgraded, update Schema version
            m_schemaVersion = SCHEMA_VERSION;
        }

        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify the PropertyChanged event handler
        /// </summary>
        /// <param name="propertyName">The property name that changed</param>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Helper method to set a property and notify if it has changed.
        /// </summary>
        /// <typeparam name="T">Property type</typeparam>
        /// <param name="storage">Backing filed for the property</param>
        /// <param name="value">New value of the property</param>
        /// <param name="propertyName">[Optional] Name of the property</param>
        /// <returns>True if changed, false otherwise</returns>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
        {
            // Object.Equals compares byte arrays by reference, so assigning a new array with equal
            // content still counts as a change and notifies.
            if (Object.Equals(storage, value))
                return false;

            // Stores, notifies, then marks the project modified. Returning true lets setters run
            // their cascades only on real changes.
            storage = value;
            NotifyPropertyChanged(propertyName);
            SetModifiedFlag();
            return true;
        }

        /// <summary>
        /// Return the owner of this object
        /// </summary>
        /// <remarks>return object can be an ECATMasterSubDevicesList instance or an ECATSlavesList instance</remarks>
        public IParentHierarchy Parent
        {
            get { return m_parent; }

            // Set by the owning list; the slave does not update any list itself.
            internal set { m_parent = value; }
        }

        /// <summary>
        /// Get the ECATMaster object at the root of the hierarchy.
        /// </summary>
        public ECATMaster Master
        {
            get
            {
                if (m_parent == null)
                    return null;

                IParentHierarchy parent = m_parent;
                // Walks to the top of the Parent chain. The root is returned only if it is an
                // ECATMaster; otherwise null is returned.
                while (parent.Parent != null)
                    parent = parent.Parent;

                return parent as ECATMaster;
            }
        }

        // ======== Sub-Devices =======
        internal bool AddSubDevices(int idx)
        {
            // Called once this slave sits in a list at position idx. It clears the temporary
            // sub-device list and inserts each pending sibling after this slave. With idx -1 each
            // one is appended; otherwise idx is incremented first, so idx 2 with two siblings
            // places them at 3 and 4. A failed insert returns false and keeps the pending list.
            m_tmpSubDevices = null;

            if (m_tmpSiblingSubDevices == null)
                return true;

            ECATSlavesList subDevicesList = (ECATSlavesList)m_parent;

            foreach (ECATSlave subDev in m_tmpSiblingSubDevices)
            {
                if (idx != -1)
                    idx++;
                if (subDevicesList.InsertSlaveBeforeIdx(subDev, idx) == false)
                    return false;
            }
            m_tmpSiblingSubDevices = null;
            return true;
        }

        internal void ClearSubDevices()
        {
            // Drops the pending siblings and empties every child list, including slaves that were
            // not created as sub-devices.
            m_tmpSiblingSubDevices = null;

            foreach (ECATSlavesList subNetwork in m_subNetworksList)
            {
                subNetwork.RemoveAllSlaves();
            }

            m_tmpSubDevices = null;
        }

        public int TmpSubDevicesCount
        {
            get
            {
                if (m_tmpSubDevices == null)
                    return 0;
                return m_tmpSubDevices.Count;
            }
        }

        public ECATSlave GetTmpSubDevice(int i)
        {
            // Entries can be null for sub-devices whose template was not found. The list is gone
            // after AddSubDevices or ClearSubDevices.
            return m_tmpSubDevices[i];
        }

        /// <summary>
        /// Keeps a module PDO group aligned. It removes the group's old padding PDO, sums the bit
        /// lengths of the group's PDOs in one direction, and appends a padding PDO for the
        /// remainder.
        /// </summary>
        private void AddPaddingPDOForModule(int modulePdoGroupIdx, DeviceTypeSlotsModulePdoGroup modulePdoGroup, ECATPDODirection direction, ECATSlot slot)
        {
            if (modulePdoGroup.Alignment == 0)
                return; // nothing to do

            // Remove any padding from previous configuration
            int paddingPdoIdx = Utils.FromHexDec(direction == ECATPDODirection.Tx ? modulePdoGroup.TxPdo : modulePdoGroup.RxPdo);
            ECATPDO prevPaddingPDO = m_PDOList.FirstOrDefault(item => item.Index == paddingPdoIdx);
            if (prevPaddingPDO != null)
            {
                m_PDOList.Remove(prevPaddingPDO);
            }

            // Calc total length of PDOs
            IEnumerable<ECATPDO> pdos = m_PDOList.Where(item => item.GetModulePDOGroup() == modulePdoGroupIdx && item.Direction == direction);
            int bitLen = 0;
            ECATPDO aModulePDO = null;
            foreach (ECATPDO pdo in pdos)
            {
                aModulePDO = pdo;
                bitLen += pdo.BitLen;
            }

            // An empty group, for example after its last module was removed, gets no padding.
            if (bitLen == 0)
                return;

            // Example: if Alignment converts to 16 bits, PDOs totalling 21 bits leave 5, and a
            // padding of 11 bits is added; 32 bits leave 0, and no padding is added.
            int remainBits = bitLen % Utils.ByteToBit(modulePdoGroup.Alignment);

            // Add Padding if needed
            if (remainBits != 0)
            {
                prevPaddingPDO = new ECATPDO(this, paddingPdoIdx, direction, slot, Utils.ByteToBit(modulePdoGroup.Alignment) - remainBits);
                prevPaddingPDO.Name = "ModulePdoAlign" + modulePdoGroup.Alignment + (direction == ECATPDODirection.Tx ? "In" : "Out");
                // The padding PDO takes its SU and SM from the last PDO enumerated in the group.
                prevPaddingPDO.Su = aModulePDO.Su;     // associate padding pdo with same SU has the pdo of the module
                prevPaddingPDO.Sm = aModulePDO.Sm;     // associate padding pdo with same SM has the pdo of the module
                m_PDOList.Add(prevPaddingPDO);
            }
        }

        private DeviceTypeSlotsModulePdoGroup GetModulePdoGroup(ModuleType module)
        {
            DeviceTypeSlotsModulePdoGroup modulePdoGroup = null;
            DeviceTypeSlotsModulePdoGroup[] pdoGroups = m_template.ESIDevice.Slots.ModulePdoGroup;

            // Null when the module names no group or its index lies outside the ESI group array.
            if (module.Type.ModulePdoGroupSpecified && pdoGroups != null && module.Type.ModulePdoGroup < pdoGroups.Length)
            {
                modulePdoGroup = pdoGroups[module.Type.ModulePdoGroup];
            }

            return modulePdoGroup;
        }

        /// <summary>
        /// Inserts a module's PDOs before the first PDO of the next slot, Tx then Rx, and
        /// recomputes padding per direction. It may also switch the DC op mode, and it appends the
        /// module's CoE init commands.
        /// </summary>
        internal void AddModule(ModuleType module, ECATSlot slot)
        {
            int idx;

            // Search where to insert PDOs
            idx = m_PDOList.Count;
            // slotNum is the index of the next slot; its first PDO marks the insertion point, or
            // the end of the list if there is none. With slots 0 to 2 filled, adding to slot 1
            // inserts before the first PDO with SlaveSlotIdx 2.
            int slotNum = slot.SlaveSlotIdx + 1;
            for (int i = 0; i < m_PDOList.Count; i++)
            {
                if (m_PDOList[i].SlaveSlotIdx == slotNum)
                {
                    idx = i;
                    break;
                }
            }

            DeviceTypeSlotsModulePdoGroup modulePdoGroup = GetModulePdoGroup(module);

            if (module.TxPdo != null)
            {
                foreach (ESIFile.PdoType pdoXml in module.TxPdo)
                {
                    // Oversampling attributes in a module PDO only trip the assertion; each PDO is
                    // still added once.
                    System.Diagnostics.Trace.Assert(!pdoXml.OSMinSpecified && !pdoXml.OSMaxSpecified && !pdoXml.OSIndexIncSpecified, "OverSampling not supported in Modules");
                    m_PDOList.Insert(idx, new ECATPDO(this, pdoXml, ECATPDODirection.Tx, null, null, slot));
                    idx++;
                }

                if (modulePdoGroup != null)
                {
                    AddPaddingPDOForModule(module.Type.ModulePdoGroup, modulePdoGroup, ECATPDODirection.Tx, slot);
                }
            }

            if (module.RxPdo != null)
            {
                // The padding work above can remove a PDO, so idx is clamped to stay a valid
                // insertion point.
                if (idx > m_PDOList.Count)
                    idx = m_PDOList.Count;

                foreach (ESIFile.PdoType pdoXml in module.RxPdo)
                {
                    System.Diagnostics.Trace.Assert(!pdoXml.OSMinSpecified && !pdoXml.OSMaxSpecified && !pdoXml.OSIndexIncSpecified, "OverSampling not supported in Modules");
                    m_PDOList.Insert(idx, new ECATPDO(this, pdoXml, ECATPDODirection.Rx, null, null, slot));
                    idx++;
                }

                if (modulePdoGroup != null)
                {
                    AddPaddingPDOForModule(module.Type.ModulePdoGroup, modulePdoGroup, ECATPDODirection.Rx, slot);
                }
            }

            // DcOpModeName goes through the DCOpModeIdx setter, which reloads the op mode and may
            // remap PDO SyncManagers, including the ones just inserted.
            if (!string.IsNullOrEmpty(module.DcOpModeName))
            {
                int opModeI = m_template.FindDCOpMode(module.DcOpModeName);
                if (opModeI != -1)
                {
                    DCOpModeIdx = opModeI;
                }
            }

            // Mailbox (CoE)
            if (module.Mailbox != null && module.Mailbox.CoE != null)
            {
                if (module.Mailbox.CoE.InitCmd != null)
                {
                    // this works only because list is an ObservableCollection
                    foreach (ModuleTypeMailboxCoEInitCmd xmlCmd in module.Mailbox.CoE.InitCmd)
                    {
                        m_CoeInitCmdList.Add(new ECATCoeInitCmd(this, xmlCmd, slot));
                    }
                }

                // Override transfers flags
                if (module.Mailbox.CoE.PdoAssignSpecified && module.Mailbox.CoE.PdoAssign)
                {
                    m_downloadPDOAssign = true;
                }
                if (module.Mailbox.CoE.PdoConfigSpecified && module.Mailbox.CoE.PdoConfig)
                {
                    m_downloadPDOConfig = true;
                }
            }
        }

        /// <summary>
        /// Reverse of AddModule. PDO indexes are recomputed with CalcPDOIndex for this slot,
        /// matching PDOs are removed, padding is recomputed, and CoE init commands matched by
        /// index, subindex and transition are removed. The DC op mode and the download flags are
        /// left unchanged.
        /// </summary>
        internal void RemoveModule(ModuleType module, ECATSlot slot)
        {
            DeviceTypeSlotsModulePdoGroup modulePdoGroup = GetModulePdoGroup(module);

            if (module.TxPdo != null)
            {
                foreach (ESIFile.PdoType pdoXml in module.TxPdo)
                {
                    int pdoIdx = ECATPDO.CalcPDOIndex(pdoXml, slot);
                    ECATPDO pdo = FindPDO(pdoIdx);
                    if (pdo != null)
                        RemovePDO(pdo);
                }

                if (modulePdoGroup != null)
                {
                    AddPaddingPDOForModule(module.Type.ModulePdoGroup, modulePdoGroup, ECATPDODirection.Tx, slot);
                }
            }

            if (module.RxPdo != null)
            {
                foreach (ESIFile.PdoType pdoXml in module.RxPdo)
                {
                    int pdoIdx = ECATPDO.CalcPDOIndex(pdoXml, slot);
                    ECATPDO pdo = FindPDO(pdoIdx);
                    if (pdo != null)
                        RemovePDO(pdo);
                }

                if (modulePdoGroup != null)
                {
                    AddPaddingPDOForModule(module.Type.ModulePdoGroup, modulePdoGroup, ECATPDODirection.Rx, slot);
                }
            }

            // Mailbox (CoE)
            if (module.Mailbox != null && module.Mailbox.CoE != null && module.Mailbox.CoE.InitCmd != null)
            {
                foreach (ModuleTypeMailboxCoEInitCmd xmlCmd in module.Mailbox.CoE.InitCmd)
                {
                    int idx = ECATCoeInitCmd.CalcCmdIndex(xmlCmd, slot);
                    int subidx = Utils.FromHexDec(xmlCmd.SubIndex);
                    ECATCoeTransition trans = ECATCoeInitCmd.GetTransition(xmlCmd.Transition);
                    ECATCoeInitCmd initCmd = FindCoeInitCmd(idx, subidx, trans);
                    if (initCmd != null)
                        RemoveCoeInitCmd(initCmd);
                }
            }
        }

        /// <summary>
        /// Returns the first slot whose ESI slot has fewer assigned instances than MinInstances, or
        /// null when all are satisfied. For example, an ESI slot with MinInstances 2 expanded into
        /// three entries, with only one assigned, returns its first entry.
        /// </summary>
        internal ECATSlot ValidateSlots()
        {
            // Count the number of instances by ESISlotIdx 
            Dictionary<int, int> instancesCount = new Dictionary<int, int>();
            foreach(ECATSlot slot in m_slotsList)
            {
                if (slot.AssignedModuleIdent != 0)
                {
                    int cnt = 0;
                    instancesCount.TryGetValue(slot.ESISlotIdx, out cnt);
                    instancesCount[slot.ESISlotIdx] = cnt + 1;
                }
            }

            // Check
            foreach(ECATSlot slot in m_slotsList)
            {
                int minIinstances = slot.MinInstances;
                if(minIinstances > 0)
                {
                    int cnt = 0;
                    instancesCount.TryGetValue(slot.ESISlotIdx, out cnt);
                    if(cnt < minIinstances)
                        return slot;
                }
            }

            return null;
        }

        /// <summary>
        /// Swaps modules between two slots after checking that each module fits the other slot, and
        /// moves the PLC variable bindings with them. Empty slots are allowed, so swapping with an
        /// empty slot moves the module.
        /// </summary>
        public void SwapSlots(int idx1, int idx2)
        {
            ECATSlot slot1 = m_slotsList[idx1];
            ECATSlot slot2 = m_slotsList[idx2];

            UInt32 moduleIdent1 = slot1.AssignedModuleIdent;
            UInt32 moduleIdent2 = slot2.AssignedModuleIdent;

            if (moduleIdent1 != 0 && !slot2.IsCompatibleWithModule(moduleIdent1))
                throw new ArgumentException("Invalid ModuleIdent: module 1 not compatible with slot 2");

            if (moduleIdent2 != 0 && !slot1.IsCompatibleWithModule(moduleIdent2))
                throw new ArgumentException("Invalid ModuleIdent: module 2 not compatible with slot 1");

            // Backup PLC Assignments
            List<PLCVarAssignment[]> plcVarAssigns1 = null;
            if (moduleIdent1 != 0)
            {
                plcVarAssigns1 = GetBackupOfPLCVarsAssignments(idx1);
            }

            List<PLCVarAssignment[]> plcVarAssigns2 = null;
            if (moduleIdent2 != 0)
            {
                plcVarAssigns2 = GetBackupOfPLCVarsAssignments(idx2);
            }

            // Both slots are emptied before either one receives its new module.
            slot1.AssignedModuleIdent = 0;
            slot2.AssignedModuleIdent = 0;
            if (moduleIdent2 != 0)
            {
                slot1.AssignedModuleIdent = moduleIdent2;
                SetBackupOfPLCVarsAssignments(idx1, plcVarAssigns2);
            }
            if (moduleIdent1 != 0)
            {
                slot2.AssignedModuleIdent = moduleIdent1;
                SetBackupOfPLCVarsAssignments(idx2, plcVarAssigns1);
            }

        }

        /// <summary>
        /// Saves, for every PDO whose SlaveSlotIdx equals slotIdx, in list order, an array with one
        /// element per entry position, holding null where no PLC variable is set.
        /// </summary>
        private List<PLCVarAssignment[]> GetBackupOfPLCVarsAssignments(int slotIdx)
        {
            List<PLCVarAssignment[]> PLCVarAssignList = new List<PLCVarAssignment[]>();

            foreach (ECATPDO pdo in m_PDOList)
            {
                if (pdo.SlaveSlotIdx == slotIdx)
                {
                    PLCVarAssignment[] plcVarAssigns = new PLCVarAssignment[pdo.PDOEntriesCount];
                    for (int i = 0; i < pdo.PDOEntriesCount; ++i)
                    {
                        ECATPDOEntry entry = pdo.PDOEntriesList[i];
                        if (!String.IsNullOrEmpty(entry.PLCVariable))
                        {
                            plcVarAssigns[i] = new PLCVarAssignment { PLCVariable = entry.PLCVariable, PLCVariableInfo = entry.PLCVariableInfo };
                        }
                    }
                    PLCVarAssignList.Add(plcVarAssigns);
                }
            }

            return PLCVarAssignList;
        }

        /// <summary>
        /// Restores by position: the n-th matching PDO gets the n-th saved array, and entry i gets
        /// element i. Extra PDOs or entries and null elements are skipped.
        /// </summary>
        private void SetBackupOfPLCVarsAssignments(int slotIdx, List<PLCVarAssignment[]> PLCVarAssignList)
        {
            int pdoListIdx = 0;
            foreach (ECATPDO pdo in m_PDOList)
            {
                if (pdo.SlaveSlotIdx == slotIdx && pdoListIdx < PLCVarAssignList.Count)
                {
                    PLCVarAssignment[] plcVarAssigns = PLCVarAssignList[pdoListIdx];

                    for (int i = 0; i < pdo.PDOEntriesCount; ++i)
                    {
                        ECATPDOEntry entry = pdo.PDOEntriesList[i];
                        if (i < plcVarAssigns.Length && plcVarAssigns[i] != null)
                        {
                            entry.PLCVariable = plcVarAssigns[i].PLCVariable;
                            entry.PLCVariableInfo = plcVarAssigns[i].PLCVariableInfo;
                        }
                    }
                    pdoListIdx++;
                }
            }
        }

        /// <summary>
        /// Gets the list of dictionary objects for this slave
        /// </summary>
        /// <returns>Array of ECATDictObject objects to be used as a list of available objects</returns>
        public ECATDictObject[] GetDictObjects(ECATDictObjectFilter filterType)
        {
            // A loaded EDS file replaces the template as the source, and slot modules are then not
            // added. Without EDS, the template's list is extended by each assigned module's
            // objects, and a null template list gives null.
            if (m_EDSFile != null)
            {
                // EDS file is supposed to contain only R* and RW objects
                List<ECATDictObject> dictObjs = new List<ECATDictObject>();

                ECATDictObject.AppendDictObjectsListFromEDS(dictObjs, filterType, m_EDSFile.MandatoryObjects);
                ECATDictObject.AppendDictObjectsListFromEDS(dictObjs, filterType, m_EDSFile.OptionalObjects);
                ECATDictObject.AppendDictObjectsListFromEDS(dictObjs, filterType, m_EDSFile.ManufacturerObjects);

                return dictObjs.ToArray();
            }
            else
            {
                List<ECATDictObject> dictObjs = m_template.GetDictObjectsList(filterType);
                if (dictObjs == null)
                    return null;

                foreach (ECATSlot slot in m_slotsList)
                {
                    if (slot.HasAssignedModule())
                    {
                        List<ECATDictObject> moduleDictObjs = slot.GetDictObjectsList(filterType);
                        if (moduleDictObjs != null)
                            dictObjs.AddRange(moduleDictObjs);
                    }
                }

                return dictObjs.ToArray();
            }
        }

        public ECATDictObject FindDictObject(int index, object subindex)
        {
            // subindex must be null or a boxed int; any other boxed type throws
            // InvalidCastException.
            int? subidx = null;
            if (subindex != null)
                subidx = (int)subindex;

            // Template objects are searched first, then assigned modules in slot order.
            ECATDictObject dictObj = m_template.FindDictObject(index, subidx);
            if (dictObj != null)
                return dictObj;

            foreach (ECATSlot slot in m_slotsList)
            {
                if (slot.HasAssignedModule())
                {
                    // Check if it is a slot related dict obj
                    dictObj = slot.FindDictObject(index, subidx);
                    if (dictObj != null)
                        return dictObj;
                }
            }

            return null;
        }

        /// <summary>
        /// Export this (sub)device to an XML file. This file can then be imported to any slave (new type) that allow subDevices.
        /// </summary>
        /// <param name="fileName">Full path to XML file to generate</param>
        /// <returns></returns>
        public bool ExportToFile(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
                return false;

            // Strip down unnecessary/unwanted info
            ECATSlave clonedSlave = Clone(false);
            clonedSlave.Name = this.Name;

            // The slave is serialized as a single ECATSlave object, the same form ImportFromFile
            // reads.
            DataContractSerializer writer = new DataContractSerializer(typeof(ECATSlave));

            XmlWriterSettings writerSettings = new XmlWriterSettings() { Indent = true, IndentChars = "\t" };

            using (XmlWriter w = XmlWriter.Create(fileName, writerSettings))
            {
                writer.WriteObject(w, clonedSlave);
            }

            return true;
        }

        // Used by ECATFactory only
        internal static ECATSlave ImportFromFile(ECATFactory factory, string filename)
        {
            // A missing or empty file name, or a file that does not exist, gives null.
            if (String.IsNullOrEmpty(filename) || !File.Exists(filename))
                return null;

            factory.CurrentWorkPath = Path.GetDirectoryName(filename); // for ECATDeviceTemplate.OnDeserialized

            DataContractSerializer reader = new DataContractSerializer(typeof(ECATSlave));

            // The static factory must be set before ReadObject, because OnDeserialized runs inside
            // that call; both static values are cleared after the file is read.
            CurrentFactory = factory; // used to get ref on object from deserialized ECATSlave object

            ECATSlave deviceTemplate;
            using (Stream fileData = File.OpenRead(filename))
            {
                deviceTemplate = (ECATSlave)reader.ReadObject(fileData); // calls OnDeserialized
            }

            factory.CurrentWorkPath = null;
            CurrentFactory = null;

            return deviceTemplate;
        }

        public string EDSFileName
        {
            get { return m_EDSFileName; }
            set
            {
                // The file is parsed before the name is stored, so a parse failure leaves both
                // unchanged. The path is relative to the project work path, so the slave must be
                // attached.
                if (value != null)
                {
                    string edsPath = Path.Combine(Master.Project.WorkPath, value);
                    m_EDSFile = new EDSFile(edsPath);
                }
                else
                {
                    m_EDSFile = null;
                }

                SetProperty<string>(ref m_EDSFileName, value);
            }
        }

        // ==================================================================== //
        // ENI API
        // ==================================================================== //

        #region ENI

        // Used by ECATFactory only
        internal static ECATFactory CurrentFactory
        {
            set { s_currentFactory = value; }
        }


        /// <summary>
        /// Six bytes: two fixed bytes, then reg as a little-endian 32-bit value; reg 0x12 gives 00
        /// 01 12 00 00 00.
        /// </summary>
        private static byte[] EEPROMReadRegData(EEPROMRegs reg)
        {
            int intVal = (int)reg;
            return new byte[] { 0x00, 0x01, (byte)intVal, (byte)(intVal >> 8), (byte)(intVal >> 16), (byte)(intVal >> 24) };
        }

        /// <summary>
        /// Builds the ENI slave element: identity info, then previous port or hot connect data,
        /// then, for visible slaves, addresses, identification, DC, init commands, process data and
        /// mailbox. DC is generated before the init commands because they take it as input.
        /// </summary>
        internal EtherCATConfigConfigSlave GenerateENISlaveCfg(bool isRefClock, int defaultTaskCycleTimeUs, int inputShiftTimeNs, bool alwaysReadIdentInfo)
        {
            EtherCATInfoDescriptionsDevice esiDevice = m_template.ESIDevice;

            EtherCATConfigConfigSlave slaveCfg = new EtherCATConfigConfigSlave();

            // Info
            slaveCfg.Info = new EtherCATConfigConfigSlaveInfo();

            slaveCfg.Info.Name = m_name;
            slaveCfg.Info.Physics = esiDevice.Physics;
            slaveCfg.Info.VendorId = (int)m_template.VendorID;
            slaveCfg.Info.ProductCode = (int)m_template.ProductCode;
            slaveCfg.Info.RevisionNo = (int)m_template.RevisionNo;
            slaveCfg.Info.SerialNo = (int)m_template.SerialNo;

            // ProductRevision is written only for vendor id 2.
            if (slaveCfg.Info.VendorId == 2) // Beckhoff
                slaveCfg.Info.ProductRevision = m_template.ProductRevision;
            
            // Previous Port
            if (m_previousPortNum != ECATPortNum.Invalid)
            {
                // A previous link takes precedence; hot connect data is written only for a group
                // member without one.
                slaveCfg.PreviousPort = new EtherCATConfigConfigSlavePreviousPort[] { new EtherCATConfigConfigSlavePreviousPort((int)m_previousPortNum, m_previousPhyAddr) };
            }
            // HotConnect Group member
            else if (m_parent is ECATHotConnectGroup)
            {
                slaveCfg.HotConnect = GenerateENISlaveHotConnect();
            }

            // Invisible slaves stop here, with no addresses or configuration.
            if (Invisible)
                return slaveCfg;

            slaveCfg.Info.PhysAddr = m_physAddr;
            slaveCfg.Info.AutoIncAddr = m_autoIncrAddr;

            // Identification is emitted only when checking is on and an address is set.
            if (m_checkIdentification && m_IdentificationAdo != 0)
            {
                slaveCfg.Info.Identification = new EtherCATConfigConfigSlaveInfoIdentification();
                slaveCfg.Info.Identification.Ado = Utils.ToHexDec(m_IdentificationAdo);
                slaveCfg.Info.Identification.Value = m_IdentificationValue.ToString();
            }

            // DC
            slaveCfg.DC = GenerateENISlaveDC(isRefClock, defaultTaskCycleTimeUs, inputShiftTimeNs);

            // Init Cmds
            slaveCfg.InitCmds = GenerateENISlaveInitCmds(slaveCfg.DC, alwaysReadIdentInfo);

            // Process Data
            slaveCfg.ProcessData = GenerateENISlaveProcessData();

            // Mailbox
            slaveCfg.Mailbox = GenerateENISlaveMailbox(defaultTaskCycleTimeUs);

            return slaveCfg;
        }

        /// <summary>
        /// Builds the two-byte AssignActivate value. It starts from the ESI op mode value with
        /// AllFlags cleared, then sets flags from the current fields when the master supports DC;
        /// the SYNC0 and SYNC1 bits also need DC enabled. Null when no op mode is selected. For
        /// example, ESI 0x300 with DC on and SYNC0 off gives 0x100.
        /// </summary>
        private byte[] GetCyclicUnitInitCmdData()
        {
            DeviceTypeDCOpMode esiOpMode = GetDCOpModeFromESI(m_DCOpModeIdx);

            if (esiOpMode == null)
                return null;

            DCActivateAssignFlags assignActivateFlags = (DCActivateAssignFlags)Utils.FromHexDec(esiOpMode.AssignActivate);

            // clear any flag related to Sync0/Sync1/Latch/CyclicUnit
            assignActivateFlags &= ~DCActivateAssignFlags.AllFlags;

            // Master is dereferenced here, so this needs an attached slave.
            ECATMaster master = Master;
            if (master.DCSupported)
            {
                if (m_DCEnabled)
                    assignActivateFlags |= DCActivateAssignFlags.DCEnabled;
                if (m_DCEnabled && m_sync0enable)
                    assignActivateFlags |= DCActivateAssignFlags.Sync0Enable;
                if (m_DCEnabled && m_sync1enable)
                    assignActivateFlags |= DCActivateAssignFlags.Sync1Enable;
                if (m_assignLocalCyclicUnit)
                    assignActivateFlags |= DCActivateAssignFlags.AssignLocalCyclicUnit;
                if (m_assignLocalLatch0)
                    assignActivateFlags |= DCActivateAssignFlags.AssignLocalLatch0;
                if (m_assignLocalLatch1)
                    assignActivateFlags |= DCActivateAssignFlags.AssignLocalLatch1;
            }

            return Utils.ToByteArray((UInt16)assignActivateFlags);
        }

        /// <summary>
        /// OrderBy is stable and deferred, so each enumeration sorts the current list again, and
        /// PDOs with equal processing order keep their list order.
        /// </summary>
        internal IEnumerable<ECATPDO> GetSortedPDOList()
        {
            // Sort by PDO processing order
            return m_PDOList.OrderBy(item => item.GetPDOProcessingOrder());
        }

        /// <summary>
        /// Describes each process data SyncManager. For Inputs and Outputs it takes the bit offset
        /// of the first entry of the first sorted PDO on that SM and adds a Recv or Send range of
        /// the SM bit length there. It also fills sizes, address, control byte and enable, and
        /// lists the PDO indexes. Returns null when nothing was produced.
        /// </summary>
        private EtherCATConfigConfigSlaveProcessData GenerateENISlaveProcessData()
        {
            EtherCATConfigConfigSlaveProcessData procData = new EtherCATConfigConfigSlaveProcessData();

            List<EtherCATConfigConfigSlaveProcessDataSend> sendList = new List<EtherCATConfigConfigSlaveProcessDataSend>();
            List<EtherCATConfigConfigSlaveProcessDataRecv> recvList = new List<EtherCATConfigConfigSlaveProcessDataRecv>();

            IEnumerable<ECATPDO> sortedPDOList = GetSortedPDOList();

            foreach (ECATSyncManager sm in m_syncManagersList)
            {
                if (sm.Type != ECATSyncManType.MBoxOut && sm.Type != ECATSyncManType.MBoxIn)
                {
                    // First adress of PDO. If not found, this is -1
                    int bitOffset = -1;

                    // A PDO with no entries also leaves bitOffset at -1, so its SM gets no Send or
                    // Recv range and no PDO list.
                    ECATPDO pdo = sortedPDOList.FirstOrDefault(pdo1 => pdo1.Sm == sm);
                    if (pdo != null && pdo.PDOEntriesCount != 0)
                        bitOffset = (int)pdo.GetPDOEntry(0).ProcBitOffs;

                    SyncManagerSettings smSettings = new SyncManagerSettings();

                    if (sm.Type == ECATSyncManType.Inputs)
                    {
                        smSettings.Type = SyncManagerSettingsType.Inputs;
                        if (bitOffset != -1)
                        {
                            EtherCATConfigConfigSlaveProcessDataRecv recv = new EtherCATConfigConfigSlaveProcessDataRecv();
                            recv.BitStart = bitOffset;
                            recv.BitLength = (int)sm.BitLength;
                            recvList.Add(recv);
                        }
                    }
                    else if (sm.Type == ECATSyncManType.Outputs)
                    {
                        smSettings.Type = SyncManagerSettingsType.Outputs;
                        if (bitOffset != -1)
                        {
                            EtherCATConfigConfigSlaveProcessDataSend send = new EtherCATConfigConfigSlaveProcessDataSend();
                            send.BitStart = bitOffset;
                            send.BitLength = (int)sm.BitLength;
                            sendList.Add(send);
                        }
                    }
                    else
                    {
                        Trace.Fail("Unknown SM type!");
                    }

                    // Sizes of 0 are left unspecified in the ENI instead of being written as zero.
                    if (sm.DefaultSize != 0)
                    {
                        smSettings.DefaultSize = (int)sm.DefaultSize;
                        smSettings.DefaultSizeSpecified = true;
                    }
                    if (sm.MinSize != 0)
                    {
                        smSettings.MinSize = (int)sm.MinSize;
                        smSettings.MinSizeSpecified = true;
                    }
                    // MaxSize values of 0 and UInt16.MaxValue both leave MaxSize unspecified.
                    if (sm.MaxSize != 0 && sm.MaxSize != UInt16.MaxValue)
                    {
                        smSettings.MaxSize = (int)sm.MaxSize;
                        smSettings.MaxSizeSpecified = true;
                    }
                    if (sm.Virtual)
                    {
                        smSettings.Virtual = true;
                        smSettings.VirtualSpecified = true;
                    }

                    smSettings.StartAddress = (int)sm.StartAddress;
                    smSettings.ControlByte = (int)sm.GetCtrlByteValue();
                    smSettings.Enable = (sm.Enable) ? 1 : 0;

                    if (bitOffset != -1)
                    {
                        List<int> sortedPDOListByIdx = new List<int>();

                        foreach (ECATPDO pdoOrdered in sortedPDOList)
                        {
                            if (pdoOrdered.Sm == sm)
                            {
                                sortedPDOListByIdx.Add(pdoOrdered.Index);
                            }
                        }

                        smSettings.Pdo = sortedPDOListByIdx.ToArray();
                    }

                    // sm.ID picks the Sm0 to Sm15 slot; IDs above 15 only hit Trace.Fail.
                    switch (sm.ID)
                    {
                        case 0: procData.Sm0 = smSettings; break;
                        case 1: procData.Sm1 = smSettings; break;
                        case 2: procData.Sm2 = smSettings; break;
                        case 3: procData.Sm3 = smSettings; break;
                        case 4: procData.Sm4 = smSettings; break;
                        case 5: procData.Sm5 = smSettings; break;
                        case 6: procData.Sm6 = smSettings; break;
                        case 7: procData.Sm7 = smSettings; break;
                        case 8: procData.Sm8 = smSettings; break;
                        case 9: procData.Sm9 = smSettings; break;
                        case 10: procData.Sm10 = smSettings; break;
                        case 11: procData.Sm11 = smSettings; break;
                        case 12: procData.Sm12 = smSettings; break;
                        case 13: procData.Sm13 = smSettings; break;
                        case 14: procData.Sm14 = smSettings; break;
                        case 15: procData.Sm15 = smSettings; break;
                        default: Trace.Fail("Unknown sm.ID"); break;
                    }
                }
            }

            if (sendList.Count != 0)
                procData.Send = sendList.ToArray();
            if (recvList.Count != 0)
                procData.Recv = recvList.ToArray();


            // PDO
            List<ENIFile.PdoType> pdoXmlList = new List<ENIFile.PdoType>();
            List<ENIFile.ItemsChoiceType1> pdoXmlListTypes = new List<ENIFile.ItemsChoiceType1>();
            // Every PDO is listed, mapped or not, together with a parallel element-name array that
            // tells Tx from Rx; the two arrays must stay the same length.
            foreach (ECATPDO pdo in sortedPDOList)
            {
                pdoXmlList.Add(pdo.GetENIPdo());

                if (pdo.Direction == ECATPDODirection.Tx)
                {
                    pdoXmlListTypes.Add(ENIFile.ItemsChoiceType1.Tx);
                }
                else
                {
                    pdoXmlListTypes.Add(ENIFile.ItemsChoiceType1.Rx);
                }
            }

            procData.Items = pdoXmlList.ToArray();
            procData.ItemsElementName = pdoXmlListTypes.ToArray();

            if (procData.Send == null && procData.Recv == null && procData.Items.Length == 0)
                return null;

            return procData;
        }

        /// <summary>
        /// Adds one allocation item per Inputs or Outputs FMMU whose sync unit has a mapped PDO,
        /// and collects MBoxState FMMUs separately. The count arrays are sized by the sync unit
        /// list and indexed by fmmu.Su, so each FMMU Su must be below that count.
        /// </summary>
        internal void GetAllocationUnits(ECATTask defaultTask, List<ENIFrameAllocItem> allocList, List<ECATFmmu> mailboxAllocList)
        {
            int[] suFmmuWithInputsCnt = new int[m_syncUnitAssignList.Count];
            int[] suFmmuWithOutputsCnt = new int[m_syncUnitAssignList.Count];

            foreach (ECATFmmu fmmu in m_FmmuList)
            {
                switch (fmmu.Type)
                {
                    case ECATFmmuType.Outputs:
                        suFmmuWithOutputsCnt[fmmu.Su]++;
                        break;
                    case ECATFmmuType.Inputs:
                        suFmmuWithInputsCnt[fmmu.Su]++;
                        break;  
                }
            }

            foreach (ECATFmmu fmmu in m_FmmuList)
            {
                bool isInput;
                ECATCmd suCmd;
                switch (fmmu.Type)
                {
                    case ECATFmmuType.Inputs:
                        isInput = true;
                        // Uses LRD when LRD/LWR is requested or the sync unit has no output FMMU,
                        // and LRW otherwise. For example, SU 0 with one input and one output FMMU
                        // and UseLrdLwr false uses LRW for both.
                        if (this.UseLrdLwr || suFmmuWithOutputsCnt[fmmu.Su] == 0)
                            suCmd = ECATCmd.LRD;
                        else
                            suCmd = ECATCmd.LRW;  // even if UseLrdLwr == false, that way we are sure there is no conflict between read and write flags
                        break;

                    case ECATFmmuType.Outputs:
                        isInput = false;
                        if (this.UseLrdLwr || suFmmuWithInputsCnt[fmmu.Su] == 0)
                            suCmd = ECATCmd.LWR;
                        else
                            suCmd = ECATCmd.LRW; // even if UseLrdLwr == false, that way we are sure there is no conflict between read and write flags
                        break;

                    case ECATFmmuType.MBoxState:
                        mailboxAllocList.Add(fmmu);
                        continue;

                    default:
                        continue;
                }

                // Find corresponding SU Assignment
                ECATSyncUnitAssign suAssign = m_syncUnitAssignList[fmmu.Su];

                // Only SUs that have PDOs mapped to a SM are allocated
                if (m_PDOList.FirstOrDefault(pdo => pdo.Sm != null && pdo.Su == suAssign.SlaveSuId) != null)
                {
                    // Reached only for sync units with a PDO mapped to an SM; the unit's own task
                    // takes precedence over defaultTask.
                    ECATTask cycleTask = suAssign.Task != null ? suAssign.Task : defaultTask;

                    ECATSyncUnit syncUnit;
                    if (suAssign.SyncUnit != null)
                    {
                        syncUnit = suAssign.SyncUnit;
                        // A shared sync unit keeps the smallest processing order among its slaves,
                        // so it is placed by its earliest member.
                        syncUnit.ProcessingOrder = Math.Min(syncUnit.ProcessingOrder, ProcessingOrder);
                    }
                    else
                    {
                        syncUnit = ECATSyncUnit.s_defaultSyncUnit;
                    }

                    allocList.Add(new ENIFrameAllocItem(this, fmmu, suCmd, isInput, cycleTask, syncUnit));
                }
            }
        }

        /// <summary>
        /// Returns null without both mailbox SMs. Otherwise it fills the send and receive windows,
        /// the optional poll time and status bit, and the bootstrap windows, and adds one protocol
        /// entry each for EoE, CoE and FoE, in that order.
        /// </summary>
        private EtherCATConfigConfigSlaveMailbox GenerateENISlaveMailbox(int defaultTaskCycleTimeUs)
        {
            ECATSyncManager syncManagerRecv = m_syncManagersList.Find(item => item.Type == ECATSyncManType.MBoxIn);
            ECATSyncManager syncManagerSend = m_syncManagersList.Find(item => item.Type == ECATSyncManType.MBoxOut);

            if (syncManagerRecv == null || syncManagerSend == null)
                return null;

            EtherCATInfoDescriptionsDevice esiDevice = m_template.ESIDevice;

            EtherCATConfigConfigSlaveMailbox mailboxCfg = new EtherCATConfigConfigSlaveMailbox();

            if (esiDevice.Mailbox != null && esiDevice.Mailbox.DataLinkLayer)
            {
                mailboxCfg.DataLinkLayerSpecified = true;
                mailboxCfg.DataLinkLayer = true;
            }

            mailboxCfg.Send = new MailboxSendInfoType();
            mailboxCfg.Send.Start = (int)syncManagerSend.StartAddress;
            mailboxCfg.Send.Length = (int)syncManagerSend.Length;

            mailboxCfg.Recv = new MailboxRecvInfoType();
            mailboxCfg.Recv.Start = (int)syncManagerRecv.StartAddress;
            mailboxCfg.Recv.Length = (int)syncManagerRecv.Length;
            if (m_mailboxPollTime != 0)
            {
                mailboxCfg.Recv.PollTimeSpecified = true;
                mailboxCfg.Recv.PollTime = (int)m_mailboxPollTime;
            }

            ECATFmmu mailboxStateFmmu = m_FmmuList.Find(item => item.Type == ECATFmmuType.MBoxState);
            if (mailboxStateFmmu != null)
            {
                mailboxCfg.Recv.StatusBitAddrSpecified = true;
                // The status bit address is the FMMU logical start minus 0x09000000, in bits, plus
                // LogStartBit; a start of 0x09000002 with start bit 3 gives ByteToBit(2) + 3.
                mailboxCfg.Recv.StatusBitAddr = Utils.ByteToBit((int)mailboxStateFmmu.LogStartAddress - 0x09000000) + mailboxStateFmmu.LogStartBit;
            }


            if (m_bootMailboxCfg)
            {
                mailboxCfg.BootStrap = new EtherCATConfigConfigSlaveMailboxBootStrap();

                mailboxCfg.BootStrap.Send = new MailboxSendInfoType();
                mailboxCfg.BootStrap.Send.Start = (int)m_bootMailboxOutAddr;
                mailboxCfg.BootStrap.Send.Length = (int)m_bootMailboxOutSize;

                mailboxCfg.BootStrap.Recv = new MailboxRecvInfoType();
                mailboxCfg.BootStrap.Recv.Start = (int)m_bootMailboxInAddr;
                mailboxCfg.BootStrap.Recv.Length = (int)m_bootMailboxInSize;
            }

            List<EtherCATConfigConfigSlaveMailboxProtocol> protocolList = new List<EtherCATConfigConfigSlaveMailboxProtocol>();

            // EoE
            if (this.IsEoESupported)
            {
                protocolList.Add(EtherCATConfigConfigSlaveMailboxProtocol.EoE);

                mailboxCfg.EoE = new EtherCATConfigConfigSlaveMailboxEoE();
                mailboxCfg.EoE.InitCmds = GenerateENISlaveEoEInitCmds();
            }

            // CoE
            if (this.IsCoESupported)
            {
                protocolList.Add(EtherCATConfigConfigSlaveMailboxProtocol.CoE);
                mailboxCfg.CoE = new EtherCATConfigConfigSlaveMailboxCoE();

                bool isDS402;
                mailboxCfg.CoE.Profile = GenerateENISlaveCoeProfile(esiDevice, out isDS402);
                mailboxCfg.CoE.InitCmds = GenerateENISlaveCoeInitCmds(isDS402, defaultTaskCycleTimeUs);
            }

            // FoE
            if (this.IsFoESupported)
            {
                protocolList.Add(EtherCATConfigConfigSlaveMailboxProtocol.FoE);

            }

            mailboxCfg.Protocol = protocolList.ToArray();

            return mailboxCfg;
        }

        /// <summary>
        /// Only the first profile is read. With ProfileNo, one channel entry is made per channel,
        /// the count coming from the last int item or defaulting to 1; otherwise one entry is made
        /// per ChannelInfo item. isDS402 is set when any channel has profile 402; null is returned
        /// when there are no channels.
        /// </summary>
        private ENIFile.ProfileType GenerateENISlaveCoeProfile(EtherCATInfoDescriptionsDevice esiDevice, out bool isDS402)
        {
            isDS402 = false;

            if (esiDevice.Profile == null || esiDevice.Profile.Length == 0)
                return null;

            List<ENIFile.ProfileTypeChannelInfo> chAnnoys = new List<ENIFile.ProfileTypeChannelInfo>();

            DeviceTypeProfile esiProfile = esiDevice.Profile[0]; // only 1 profile per device is defined, but created 3 typed objects with same base type

            if (esiProfile.ProfileNoSpecified)
            {
                int channelCnt = 1;

                if (esiProfile.Items != null)
                {
                    foreach (object item in esiProfile.Items)
                    {
                        if (item is int)
                            channelCnt = (int)item;
                    }
                }

                for (int i = 0; i < channelCnt; i++)
                {
                    ENIFile.ProfileTypeChannelInfo chnlInfo = new ENIFile.ProfileTypeChannelInfo();
                    chnlInfo.ProfileNo = esiProfile.ProfileNo;
                    if (esiProfile.AddInfoSpecified)
                        chnlInfo.AddInfo = esiProfile.AddInfo;
                    chAnnoys.Add(chnlInfo);

                    if (esiProfile.ProfileNo == 402)
                        isDS402 = true;
                }
            }
            else if (esiProfile.Items != null)
            {
                foreach (object chInfoItem in esiProfile.Items)
                {
                    if (chInfoItem is ESIFile.ProfileTypeChannelInfo)
                    {
                        ESIFile.ProfileTypeChannelInfo esiChInfo = (ESIFile.ProfileTypeChannelInfo)chInfoItem;
                        ENIFile.ProfileTypeChannelInfo chnlInfo = new ENIFile.ProfileTypeChannelInfo();
                        chnlInfo.ProfileNo = esiChInfo.ProfileNo;       // This attribute is missing from the ETG.2000 specification, ET9000 generates this attribute as well.
                        if (esiChInfo.AddInfoSpecified)
                            chnlInfo.AddInfo = esiChInfo.AddInfo;
                        chnlInfo.DisplayName = ENIFile.NameType.CopyFromESINameType(esiChInfo.DisplayName); // Optional element on module level, use the names from the device level for the modules for which the name is not specified.
                        chAnnoys.Add(chnlInfo);

                        if (esiChInfo.ProfileNo == 402)
                            isDS402 = true;
                    }
                }
            }

            if (chAnnoys.Count == 0)
                return null;

            ENIFile.ProfileType profile = new ENIFile.ProfileType();

            profile.ChannelInfo = chAnnoys.ToArray();

            return profile;
        }

        /// <summary>
        /// Emits the generated PDO config and assign commands, then the slot list commands, then
        /// the slave's own CoE init commands with DS402 cycle time values patched in. Returns null
        /// when the list is empty.
        /// </summary>
        private EtherCATConfigConfigSlaveMailboxCoEInitCmd[] GenerateENISlaveCoeInitCmds(bool isDS402, int defaultTaskCycleTimeUs)
        {
            double exponent = 0;
            double mantissa = 0;

            // Calculate DS402 values
            if (isDS402)
            {
                // The fastest sync unit cycle is used, with a unit that has no task counting as
                // defaultTaskCycleTimeUs; with no sync units, the default is used. For example,
                // tasks at 2000 and 1000 us give 1000 us, which is 0.001 s before frexp10.
                int cycleTimeUs = Int32.MaxValue;

                foreach (ECATSyncUnitAssign su in m_syncUnitAssignList)
                {
                    int cycleT = su.Task != null ? su.Task.CycleTime : defaultTaskCycleTimeUs;
                    cycleTimeUs = Math.Min(cycleTimeUs, cycleT);
                }

                if (cycleTimeUs == Int32.MaxValue)
                    cycleTimeUs = defaultTaskCycleTimeUs;

                double cycleTimeSec = cycleTimeUs / 1000000.0;

                mantissa = Utils.frexp10((double)(cycleTimeSec), out exponent);
            }

            // Add init commands
            List<EtherCATConfigConfigSlaveMailboxCoEInitCmd> cmdList = new List<EtherCATConfigConfigSlaveMailboxCoEInitCmd>();

            // Create PDO index & SubIndex per SM lists (for SM not marked as Mailbox)
            IEnumerable<ECATPDO> sortedPDOList = GetSortedPDOList();

            // Lists exist only for process data SMs, and only when assignment download is on. Null
            // entries mark skipped SMs, and position i maps to object 0x1C10 + i.
            List<ECATPDO>[] pdoPerSMLists = new List<ECATPDO>[m_syncManagersList.Count];
            if (this.m_downloadPDOAssign)
            {
                for (int i = 0; i < m_syncManagersList.Count; i++)
                {
                    ECATSyncManager sm = m_syncManagersList[i];
                    if (sm.Type != ECATSyncManType.MBoxOut && sm.Type != ECATSyncManType.MBoxIn)
                    {
                        pdoPerSMLists[i] = sortedPDOList.Where(pdo => pdo.Sm == sm).ToList();
                    }
                }
            }

            // With complete access, each object is written in one command, count first and then
            // the values. Otherwise the count is cleared, the values are written per subindex, and
            // the count is written last.
            if (m_completeSDOAccess)
            {
                //////// Download PDO Config
                if (m_downloadPDOConfig)
                {
                    // Download PDO Entries
                    foreach (ECATPDO pdo in sortedPDOList)
                    {
                        if (pdo.Fixed == false)
                        {
                            List<byte> tmpInitCmdDataList = new List<byte>();
                            tmpInitCmdDataList.AddRange(Utils.ToByteArray((UInt16)pdo.PDOEntriesCount));

                            for (int pdocIdx = 0; pdocIdx < pdo.PDOEntriesCount; pdocIdx++)
                            {
                                tmpInitCmdDataList.AddRange(pdo.GetPDOEntry(pdocIdx).GetCoeInitCmdData());
                            }

                            // Data is a 16-bit entry count followed by each entry's bytes; fixed
                            // PDOs are skipped.
                            cmdList.Add(CreateFixedCoeInitCmd(pdo.Index, 0 /*complete*/, tmpInitCmdDataList.ToArray(), String.Format("download pdo 0x{0:X} entries", pdo.Index), true/*CompleteAccess*/));
                        }
                    }
                }

                //////// Download PDO Assign
                if (m_downloadPDOAssign)
                {
                    // Download Send PDOs (download full nums & full indexes)
                    for (int i = 0; i < pdoPerSMLists.Length; i++)
                    {
                        List<ECATPDO> pdoList = pdoPerSMLists[i];
                        if (pdoList != null)
                        {
                            List<byte> tmpInitCmdDataList = new List<byte>();
                            tmpInitCmdDataList.AddRange(Utils.ToByteArray((UInt16)pdoList.Count));

                            foreach (ECATPDO pdo in pdoList)
                            {
                                tmpInitCmdDataList.AddRange(Utils.ToByteArray((UInt16)pdo.Index));
                            }

                            // For example, SM 2 gives object 0x1C12, with data holding the count
                            // and then the PDO indexes as 16-bit values.
                            int assignIdx = 0x1C10 + i;
                            cmdList.Add(CreateFixedCoeInitCmd(assignIdx, 0 /*complete*/, tmpInitCmdDataList.ToArray(), String.Format("download pdo 0x{0:X} index", assignIdx), true/*CompleteAccess*/));
                        }
                    }
                }
            }
            else
            {
                //////// Download PDO Assign
                if (m_downloadPDOAssign)
                {
                    // Cleanup SM PDO assignments (0x1C1n)
                    for (int i = 0; i < pdoPerSMLists.Length; i++)
                    {
                        // In this path, the assignments are cleared first, the mappings rewritten
                        // next, and the assignments refilled last.
                        if (pdoPerSMLists[i] != null)
                        {
                            int assignIdx = 0x1C10 + i;
                            cmdList.Add(CreateFixedCoeInitCmd(assignIdx, 0, new byte[1] { 0x00 }, String.Format("clear sm pdos (0x{0:X})", assignIdx), false));
                        }
                    }
                }

                //////// Download PDO Config
                if (m_downloadPDOConfig)
                {
                    // Cleanup mapping 0x1600 & 0x1A00
                    foreach (ECATPDO pdo in sortedPDOList)
                    {
                        if (pdo.Fixed == false)
                        {
                            // Clearing subindex 0 first lets the entries be written while the
                            // count is 0. The count is written last, for example 3 for a
                            // three-entry PDO.
                            cmdList.Add(CreateFixedCoeInitCmd(pdo.Index, 0, new byte[1] { 0x00 }, String.Format("clear pdo 0x{0:X} entries", pdo.Index), false));

                            if (pdo.PDOEntriesCount != 0)
                            {
                                for (int pi = 0; pi < pdo.PDOEntriesCount; pi++)
                                {
                                    cmdList.Add(CreateFixedCoeInitCmd(pdo.Index, pi + 1, pdo.GetPDOEntry(pi).GetCoeInitCmdData(), String.Format("download pdo 0x{0:X} entry", pdo.Index), false));
                                }
                                cmdList.Add(CreateFixedCoeInitCmd(pdo.Index, 0, new byte[1] { (Byte)pdo.PDOEntriesCount }, String.Format("download pdo 0x{0:X} entry count", pdo.Index), false));
                            }
                        }
                    }
                }

                //////// Download PDO Assign
                if (m_downloadPDOAssign)
                {
                    // Download Send PDOs
                    for (int i = 0; i < pdoPerSMLists.Length; i++)
                    {
                        List<ECATPDO> pdoList = pdoPerSMLists[i];
                        if (pdoList != null && pdoList.Count != 0)
                        {
                            int assignIdx = 0x1C10 + i;
                            for (int j = 0; j < pdoList.Count; j++)
                            {
                                cmdList.Add(CreateFixedCoeInitCmd(assignIdx, j + 1, Utils.ToByteArray((UInt16)pdoList[j].Index), string.Format("download pdo 0x{0:X}:{1:00} index", assignIdx, j + 1), false));
                            }
                            cmdList.Add(CreateFixedCoeInitCmd(assignIdx, 0, new byte[1] { (Byte)pdoList.Count }, string.Format("download pdo 0x{0:X} count", assignIdx), false));
                        }
                    }
                }
            }

            //////// Download Slot Config
            DeviceTypeSlots esiSlots = m_template.ESIDevice.Slots;
            if(esiSlots != null && m_downloadSlotsConfig)
            {
                TransitionType transition;
                // Unknown or missing transition text falls back to PS.
                switch(esiSlots.DownloadModuleListTransition)
                {
                    case "IP":
                        transition = TransitionType.IP;
                        break;
                    case "SO":
                        transition = TransitionType.SO;
                        break;
                    default: // case "PS":
                        transition = TransitionType.PS;
                        break;
                }

                // Ends as the highest slot index holding a module, or -1 if there is none. The
                // list covers slots 0 through that index, with empty slots in between sent as 0:
                // slots [A, 0, B, 0] give count 3 and values A, 0, B.
                int minValidSlotNum = -1;
                for (int i = 0; i < m_slotsList.Count; i++)
                {
                    if(m_slotsList[i].AssignedModuleIdent != 0)
                    {
                        minValidSlotNum = i;
                    }
                }

                if (m_completeSDOAccess)
                {
                    List<byte> tmpInitCmdDataList = new List<byte>();
                    tmpInitCmdDataList.AddRange(Utils.ToByteArray((UInt16)(minValidSlotNum + 1)));
                    for (int i = 0; i <= minValidSlotNum; i++)
                    {
                        tmpInitCmdDataList.AddRange(Utils.ToByteArray(m_slotsList[i].AssignedModuleIdent));
                    }

                    cmdList.Add(CreateFixedCoeInitCmd(0xF050 /*RealMoudleList*/, 0 /*complete*/, tmpInitCmdDataList.ToArray(), "download slot cfg", true/*CompleteAccess*/, transition));
                }
                else
                {
                    cmdList.Add(CreateFixedCoeInitCmd(0xF050 /*RealMoudleList*/, 0 /*complete*/, new byte[1] { 0x00 }, String.Format("clear slot cfg 0x{0:X} entries", 0xF050), false, transition));

                    for (int i = 0; i <= minValidSlotNum; i++)
                    {
                        cmdList.Add(CreateFixedCoeInitCmd(0xF050 /*RealMoudleList*/, i + 1, Utils.ToByteArray(m_slotsList[i].AssignedModuleIdent), String.Format("download slot cfg 0x{0:X} entry", 0xF050), false, transition));
                    }
                    cmdList.Add(CreateFixedCoeInitCmd(0xF050 /*RealMoudleList*/, 0, new byte[1] { (Byte)(minValidSlotNum + 1) }, String.Format("download slot cfg 0x{0:X} entry count", 0xF050), false, transition));
                }
            }
            if(esiSlots != null && esiSlots.DownloadModuleAddressListSpecified && esiSlots.DownloadModuleAddressList)
            {
                // The module address list download is only flagged by an assertion; no command is
                // produced for it.
                Trace.Assert(false, "DownloadModuleAddressList not implemented");
            }

            // Add others CoE commands
            foreach (ECATCoeInitCmd cmd in m_CoeInitCmdList)
            {
                // For DS402 devices, user commands on 0x60C2 subindex 1 and 2 have their data
                // replaced by one byte each, holding the mantissa and exponent computed above.
                EtherCATConfigConfigSlaveMailboxCoEInitCmd xmlCmd = cmd.GetENICoeInitCmd();

                // Overwrite DS402 cycle time mantissa & exponent
                if (isDS402 && xmlCmd.Index == 0x60C2 && xmlCmd.SubIndex == 1)
                {
                    xmlCmd.Data = new byte[] { (byte)mantissa };
                }
                else if (isDS402 && xmlCmd.Index == 0x60C2 && xmlCmd.SubIndex == 2)
                {
                    xmlCmd.Data = new byte[] { (byte)exponent };
                }

                cmdList.Add(xmlCmd);
            }

            if (cmdList.Count != 0)
                return cmdList.ToArray();

            return null;
        }

        /// <summary>
        /// Every generated command is marked fixed, with Ccs 1 and timeout 0. The transition is PS
        /// unless given, and CompleteAccess is written only when true.
        /// </summary>
        private EtherCATConfigConfigSlaveMailboxCoEInitCmd CreateFixedCoeInitCmd(int idx, int subidx, byte[] data, string comment, bool completeAccess = false, TransitionType trans = TransitionType.PS)
        {
            EtherCATConfigConfigSlaveMailboxCoEInitCmd xmlCmd = new EtherCATConfigConfigSlaveMailboxCoEInitCmd();
            xmlCmd.Transition = new TransitionType[] { trans };
            xmlCmd.Index = idx;
            xmlCmd.SubIndex = subidx;
            xmlCmd.Comment = comment;
            xmlCmd.Data = data;
            xmlCmd.Timeout = 0;
            xmlCmd.Ccs = 0x01;
            xmlCmd.FixedSpecified = true;
            xmlCmd.Fixed = true;

            if (completeAccess)
            {
                xmlCmd.CompleteAccessSpecified = true;
                xmlCmd.CompleteAccess = true;
            }

            return xmlCmd;
        }

        /// <summary>
        /// Returns no DC element when the master lacks DC support or the slave has neither DC nor a
        /// local cyclic unit. Needs an attached slave.
        /// </summary>
        private EtherCATConfigConfigSlaveDC GenerateENISlaveDC(bool isRefClock, int defaultTaskCycleTimeUs, int inputShiftTimeNs)
        {
            if (Master.DCSupported == false)
                return null;

            if (m_DCEnabled == false && m_assignLocalCyclicUnit == false)
                return null;

            EtherCATConfigConfigSlaveDC dcSettings = new EtherCATConfigConfigSlaveDC();

            dcSettings.ReferenceClockSpecified = true;
            dcSettings.CycleTime0Specified = true;
            dcSettings.ShiftTimeSpecified = true;
            dcSettings.CycleTime1Specified = true;

            dcSettings.ReferenceClock = isRefClock;

            // The SU cycle time comes from GetSUCycleTimeForDC in microseconds and is converted
            // before CalcDCTimings.
            int defaultTaskCycleTimeNs = Utils.us2ns(GetSUCycleTimeForDC(defaultTaskCycleTimeUs)); // ns

            int cycleTime0; 
            int shiftTime0;
            int cycleTime1; 
            int shiftTime1;
            CalcDCTimings(defaultTaskCycleTimeNs, inputShiftTimeNs, out cycleTime0, out shiftTime0, out cycleTime1, out shiftTime1);

            dcSettings.CycleTime0 = cycleTime0;

            dcSettings.ShiftTime = shiftTime0;

            dcSettings.CycleTime1_Original = cycleTime1;

            // CycleTime1 is written as SYNC1 cycle minus SYNC0 cycle plus SYNC1 shift, while
            // CycleTime1_Original keeps the raw value. For example, 2,000,000 and 1,000,000 with
            // shift 0 give 1,000,000; a SYNC1 cycle of 0 leaves CycleTime1 unset.
            if (cycleTime1 != 0)
            {
                dcSettings.CycleTime1 = cycleTime1 - cycleTime0 + shiftTime1;
            }

            return dcSettings;
        }

        /// <summary>
        /// All results are in the unit of suCycleTime and inputShiftTime; the stored microsecond
        /// values are converted with Utils.us2ns.
        /// </summary>
        public void CalcDCTimings(int suCycleTime, int inputShiftTime, out int cycleTime0, out int shiftTime0, out int cycleTime1, out int shiftTime1)
        {
            cycleTime0 = 0;
            shiftTime0 = 0;
            cycleTime1 = 0;
            shiftTime1 = 0;

            // For SYNC0, an explicit time takes precedence; otherwise a positive factor multiplies
            // the SU cycle and a negative one divides it. An SU cycle of 1,000,000 with factor 2
            // gives 2,000,000, factor -4 gives 250,000, and factor 0 gives 0. Integer division
            // truncates.
            if (m_sync0cycleTime != 0.0)
            {
                cycleTime0 = Utils.us2ns(m_sync0cycleTime);
            }
            else if (m_sync0cycleTimeFactor > 0)
            {
                cycleTime0 = suCycleTime * m_sync0cycleTimeFactor;
            }
            else if (m_sync0cycleTimeFactor < 0)
            {
                cycleTime0 = suCycleTime / (-m_sync0cycleTimeFactor);
            }

            // The shift is the explicit shift plus an optional share of cycleTime0: factor 2 adds
            // two cycles, and factor -2 adds half a cycle. The input shift is subtracted when
            // flagged.
            shiftTime0 = Utils.us2ns(m_sync0shiftTime);
            if (m_sync0shiftTimeFactor > 0)
            {
                shiftTime0 = shiftTime0 + cycleTime0 * m_sync0shiftTimeFactor;
            }
            else if (m_sync0shiftTimeFactor < 0)
            {
                shiftTime0 = shiftTime0 + cycleTime0 / (-m_sync0shiftTimeFactor);
            }

            if (m_sync0shiftTimeInput)
            {
                shiftTime0 = shiftTime0 - inputShiftTime;
            }

            // For SYNC1, an explicit time takes precedence. A positive factor multiplies the SYNC0
            // cycle, while a negative factor multiplies the SU cycle by its magnitude: cycleTime0
            // 1,000,000 with factor 3 gives 3,000,000, and an SU cycle of 500,000 with factor -2
            // gives 1,000,000.
            if (m_sync1cycleTime != 0.0)
            {
                cycleTime1 = Utils.us2ns(m_sync1cycleTime);
            }
            else if (m_sync1cycleTimeFactor > 0)
            {
                cycleTime1 = cycleTime0 * m_sync1cycleTimeFactor;
            }
            else if (m_sync1cycleTimeFactor < 0)
            {
                cycleTime1 = suCycleTime * (-m_sync1cycleTimeFactor);
            }

            shiftTime1 = Utils.us2ns(m_sync1shiftTime);
            if (m_sync1shiftTimeInput)
            {
                shiftTime1 = shiftTime1 - inputShiftTime;
            }
        }

        /// <summary>
        /// Returns no command when EoE is off or neither IP nor time stamp is requested. The data
        /// has a fixed layout: header, flags byte, time stamp byte, MAC, a 31-byte IP block and 17
        /// reserved bytes, 62 bytes in total, sent on the IP and PS transitions.
        /// </summary>
        private MailboxCmdType[] GenerateENISlaveEoEInitCmds()
        {
            if (m_EoE_enable == false)
                return null;

            if (m_EoE_IPEnable == false && m_EoE_TimeStampReq == false)
                return null;

            List<byte> lstData = new List<byte>();
            lstData.AddRange(new byte[] { 0x02, 0x00, 0x00, 0x00 });

            EoEFlags flag = 0;

            if (m_EoE_IPEnable)
            {
                flag |= EoEFlags.IPEnable;

                // With DHCP, only IPEnable is flagged; static values are flagged individually when
                // present.
                if (!m_EoE_DHCP)
                {
                    if (m_EoE_IPAddress != null)
                        flag |= EoEFlags.IPAddress;

                    if (m_EoE_SubnetMask != null)
                        flag |= EoEFlags.SubnetMask;

                    if (m_EoE_DefaultGateway != null)
                        flag |= EoEFlags.DefaultGateway;

                    if (m_EoE_DNSServer != null)
                        flag |= EoEFlags.DNSServer;

                    if (!String.IsNullOrEmpty(m_EoE_DNSName))
                        flag |= EoEFlags.DNSName;
                }
            }

            lstData.Add((byte)flag);  // flags
            lstData.Add(0x00);  // buscfg201

            if (m_EoE_TimeStampReq)
                lstData.Add(0x01);
            else
                lstData.Add(0x00);

            lstData.Add(0x00);  // buscfg204

            lstData.AddRange(EoE_MACid);   // Slave MACaddr

            if (m_EoE_IPEnable)
            {
                // DHCP sends 16 zero bytes in place of the four addresses, so the block stays 16 +
                // 15 bytes long.
                if (m_EoE_DHCP)
                {
                    lstData.AddRange(new byte[16]); // reserved
                }
                else
                {
                    // Note: EtherCAT is little endian, and "nibble swapping" must be considered
                    //       e.g. 192.168.1.1 (0xC0A80101) means "IPAddress group member /nibble (i.e. byte) 3/ = 0x01", "group member 2 = 0x01" "group member 1 = 0xA8" and "group member 0 = 0xC0"

                    if (m_EoE_IPAddress != null)
                        lstData.AddRange(m_EoE_IPAddress.Reverse()); // EOE_IPAddress
                    else
                        lstData.AddRange(new byte[4]); // EOE_IPAddress

                    if (m_EoE_SubnetMask != null)
                        lstData.AddRange(m_EoE_SubnetMask.Reverse()); // EOE_SubnetMask
                    else
                        lstData.AddRange(new byte[4]); // EOE_SubnetMask

                    if (m_EoE_DefaultGateway != null)
                        lstData.AddRange(m_EoE_DefaultGateway.Reverse()); // EOE_DefaultGateway 
                    else
                        lstData.AddRange(new byte[4]); // EOE_DefaultGateway 

                    if (m_EoE_DNSServer != null)
                        lstData.AddRange(m_EoE_DNSServer.Reverse()); // EOE_DNSServer for resolving a DNS name to an IP address
                    else
                        lstData.AddRange(new byte[4]); // EOE_DNSServer for resolving a DNS name to an IP address
                }

                if (!String.IsNullOrEmpty(m_EoE_DNSName))
                {
                    // The DNS name is ASCII, zero-padded to DNSNAME_MAXLENGTH bytes; drive1 gives
                    // 6 bytes plus 9 zeros.
                    lstData.AddRange(System.Text.Encoding.ASCII.GetBytes(m_EoE_DNSName));
                    if (m_EoE_DNSName.Length < DNSNAME_MAXLENGTH)
                        lstData.AddRange(new byte[DNSNAME_MAXLENGTH - m_EoE_DNSName.Length]); // Padding
                }
                else
                {
                    lstData.AddRange(new byte[DNSNAME_MAXLENGTH]); // empty DNSName
                }
            }
            else
            {
                // Without IP, the whole 31-byte block is zero.
                lstData.AddRange(new byte[31]); // reserved
            }

            lstData.AddRange(new byte[17]); // reserved

            MailboxCmdType mailboxCmd = new MailboxCmdType();
            mailboxCmd.Fixed = true;
            mailboxCmd.Transition = new TransitionType[] { TransitionType.IP, TransitionType.PS };
            mailboxCmd.Comment = "eoe init";
            mailboxCmd.Timeout = 0;
            mailboxCmd.Data = lstData.ToArray();

            return new MailboxCmdType[] { mailboxCmd };
        }

        /// <summary>
        /// Builds hot connect data from the parent group: its name, its enabled member count, and
        /// identify commands for the identification register and, optionally, the previous slave
        /// address. The parent must be an ECATHotConnectGroup, and identification checking must be
        /// on.
        /// </summary>
        private EtherCATConfigConfigSlaveHotConnect GenerateENISlaveHotConnect()
        {
            ECATHotConnectGroup group = (ECATHotConnectGroup)Parent;

            EtherCATConfigConfigSlaveHotConnect hcConfig = new EtherCATConfigConfigSlaveHotConnect();

            hcConfig.GroupName = new ENIFile.NameType(group.Name);

            List<ECATSlave> hcSlaves = new List<ECATSlave>();
            group.GetAllEnabledSlaves(hcSlaves);

            hcConfig.GroupMemberCnt = hcSlaves.Count;

            List<ECatCmdType> identifyCmds = new List<ECatCmdType>();

            Trace.Assert(m_checkIdentification);

            // Register 0x134 uses an APWR at 0x0120 followed by an APRD at 0x0130 whose data ends
            // with IdentificationValue, low byte then high byte. Any other address uses one
            // two-byte APRD at that address carrying IdentificationValue.
            if (m_IdentificationAdo == 0x134)
            {
                identifyCmds.Add(new ECatCmdType(
                    null,
                    "request device identification",
                    (int)EcCmdType.APWR,
                     0,
                     0x0120,
                     1,
                     3,
                     new byte[] { 0x21, 0x00 },
                     null, null,
                     0,
                     ECatCmdTypeRequires.Required,
                     ECatCmdTypeValidateType.Unset));

                identifyCmds.Add(new ECatCmdType(
                    null,
                    "read hot connect identity",
                     (int)EcCmdType.APRD,
                     0,
                     0x0130,
                     1,
                     3,
                     6,
                     new byte[] { 0x21, 0x00, 0x00, 0x00, (byte)(m_IdentificationValue), (byte)(m_IdentificationValue >> 8) },
                     new byte[] { 0x2F, 0x00, 0x00, 0x00, 0xFF, 0xFF },
                     5000, // 5 seconds
                     null,
                     ECatCmdTypeValidateType.Unset));
            }
            else
            {
                identifyCmds.Add(new ECatCmdType(
                    null,
                    "read hot connect identity",
                     (int)EcCmdType.APRD,
                     0,
                     m_IdentificationAdo,
                     1,
                     3,
                     2,
                     Utils.ToByteArray(m_IdentificationValue),
                     null,
                     5000, // 5 seconds
                     ECatCmdTypeRequires.Required,
                     ECatCmdTypeValidateType.Unset));
            }

            // Adds an APRD of register 0x0010 carrying HCPreviousSlaveAddr.
            if (m_checkHCPreviousSlaveAddr)
            {
                identifyCmds.Add(new ECatCmdType(
                    null,
                    "read hot connect prev address",
                     (int)EcCmdType.APRD,
                     1,
                     0x0010,
                     1,
                     3,
                     2,
                     Utils.ToByteArray(m_HCPreviousSlaveAddr),
                     null,
                     5000, // 5 seconds
                     ECatCmdTypeRequires.Required,
                     ECatCmdTypeValidateType.Unset));
            }

            hcConfig.IdentifyCmd = identifyCmds.ToArray();

            return hcConfig;
        }
        #endregion
    }
}

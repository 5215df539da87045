using System;
using System.ComponentModel;

namespace ECATCfg
{
    /// <summary>
    /// Port of a slave. A..D are array indexes (0..3); Invalid means no port.
    /// </summary>
    public enum ECATPortNum
    {
        Invalid = -1,
        A = 0,
        B = 1,
        C = 2,
        D = 3
    }

    /// <summary>
    /// Physical layer of a port, from the ESI Physics letters (Y, H, K, blank).
    /// </summary>
    public enum ECATPortType
    {
        Unused,
        Y_Ethernet,
        H_HotConnect,
        K_EBus
    }

    /// <summary>
    /// Result of a slaves list operation; OK is success.
    /// </summary>
    public enum ECATSlavesListResult
    {
        OK,
        IncompatiblePortType,
        CanNotAppend,
        AlreadyPresent,
        InvalidName,
        InvalidPhysAddr,
        NotPresent
    }

    /// <summary>
    /// Sync manager use, as the ESI Sm text names it.
    /// </summary>
    public enum ECATSyncManType
    {
        MBoxOut,
        MBoxIn,
        Outputs,
        Inputs
    }

    /// <summary>
    /// FMMU use, as the ESI Fmmu text names it.
    /// </summary>
    public enum ECATFmmuType
    {
        Outputs,
        Inputs,
        MBoxState
    }

    /// <summary>
    /// PDO direction: Tx = slave to master (inputs), Rx = master to slave (outputs).
    /// </summary>
    public enum ECATPDODirection
    {
        Tx,
        Rx
    }

    /// <summary>
    /// Slave state. The values are the AL state codes, so the states compare in the order
    /// Init &lt; PreOp &lt; Bootstrap &lt; SafeOperational &lt; Operational.
    /// </summary>
    public enum ECATSlaveState : byte
    {
        Unknown = 0x00,
        Init = 0x01,
        PreOp = 0x02,
        Bootstrap = 0x03,
        SafeOperational = 0x04,
        Operational = 0x08,
        Error = 0x10,
        Invalid = 0xFF
    }

    /// <summary>
    /// Master state; the running states carry the AL state codes.
    /// </summary>
    public enum ECATMasterState
    {
        Stopped = 0x00,
        Init = 0x01,
        PreOperational = 0x02,
        BootStrap = 0x03,
        SafeOperational = 0x04,
        Operational = 0x08,
        Error = 0x10,
        Invalid = 0xFF
    }

    /// <summary>
    /// Where the master runs: on a network adapter of this PC, behind a gateway (ip:port), or an
    /// external master reached with a comm string (timeout, ip, port).
    /// </summary>
    public enum ECATOnlineMode
    {
        [Description("Local master")]
        ecatOnlineLocal,
        [Description("Gateway")]
        ecatOnlineGateway,
        [Description("External master")]
        External
    }

    /// <summary>
    /// Result of an online operation. The numbers are shared with <see cref="ECATException.Code"/>.
    /// </summary>
    public enum ECATOnlineResult
    {
        [Description("No error")]
        OK = 0,
        [Description("Redundant connection")]
        RedundantConnection = 1,
        [Description("Unable to load the WinPcap library (wpcap.dll)")]
        UNABLE_LOAD_PCAP = 2,
        [Description("Not connected")]
        NotConnected = 3,
        [Description("Invalid connection settings")]
        InvalidCommConf = 4,
        [Description("Slave not found")]
        SlaveNotFound = 5,
        [Description("Invalid state")]
        InvalidState = 6,
        [Description("SDO abort")]
        SDOAbort = 7,
        [Description("Invalid parameter")]
        InvalidParameter = 8,
        [Description("Timeout")]
        Timeout = 21
    }

    /// <summary>
    /// Validation error code; Success is 0.
    /// </summary>
    public enum ECATErrorCode
    {
        Success = 0,
        ERROR_UNKNOWN_PLCVARIABLE,
        ERROR_SLOT_MIN_INSTANCES,
        ERROR_DUPLICATE_PHYSADDR,
        ERROR_WRITE_ENI
    }

    /// <summary>
    /// Kind of a logged init command.
    /// </summary>
    public enum ECATInitCmdType : byte
    {
        EtherCAT,
        CoE
    }

    /// <summary>
    /// Outcome of a logged init command.
    /// </summary>
    public enum ECATInitCmdResult : byte
    {
        Success,
        Error,
        Timeout
    }

    /// <summary>
    /// EtherCAT command codes.
    /// </summary>
    public enum ECATCmd : byte
    {
        NOP = 0,
        APRD = 1,
        APWR = 2,
        APRW = 3,
        FPRD = 4,
        FPWR = 5,
        FPRW = 6,
        BRD = 7,
        BWR = 8,
        BRW = 9,
        LRD = 10,
        LWR = 11,
        LRW = 12,
        ARMW = 13,
        FRMW = 14
    }

    /// <summary>
    /// How a PDO entry value is written online.
    /// </summary>
    public enum ECATPdoWriteMode
    {
        WriteOnce,
        ForceValue,
        ReleaseValue
    }

    /// <summary>
    /// Selection of dictionary objects.
    /// </summary>
    public enum ECATDictObjectFilter
    {
        Any,
        /// <summary>Objects mappable into a TxPDO, without the PDO mapping objects.</summary>
        TxPDOObjectsWithoutPDOMapping,
        /// <summary>Objects mappable into an RxPDO, without the PDO mapping objects.</summary>
        RxPDOObjectsWithoutPDOMapping
    }

    /// <summary>
    /// Access and mapping flags of a dictionary object.
    /// </summary>
    [Flags]
    public enum ECATDictObjectFlags
    {
        None = 0,
        [Description("Read")]
        Read = 0x01,
        [Description("Write")]
        Write = 0x02,
        [Description("RxPDO mappable")]
        RxPdoMapping = 0x04,
        [Description("TxPDO mappable")]
        TxPdoMapping = 0x08
    }

    /// <summary>
    /// State transitions of a CoE init command, one bit each.
    /// </summary>
    [Flags]
    public enum ECATCoeTransition
    {
        NONE = 0,
        IP = 0x01,
        PS = 0x02,
        SO = 0x04,
        SP = 0x08,
        OP = 0x10,
        OS = 0x20
    }

    /// <summary>
    /// Revision number check, as in the ESI CheckRevisionNo attribute.
    /// </summary>
    public enum RevisionNoCheckType
    {
        NONE,
        EQ,
        LW_EQ,
        HW_EQ
    }

    /// <summary>
    /// ESC register addresses.
    /// </summary>
    enum ESCReg
    {
        StationAddress = 0x0010,
        ALControl = 0x0120,
        ALStatus = 0x0130,
        ECATEventMask = 0x0200,
        WatchdogDivider = 0x0400,
        WatchdogPDI = 0x0410,
        WatchdogSM = 0x0420,
        EEPROMConfig = 0x0500,
        EEPROMControl = 0x0502,
        EEPROMData = 0x0508,
        FMMU0 = 0x0600, FMMU1 = 0x0610, FMMU2 = 0x0620, FMMU3 = 0x0630,
        FMMU4 = 0x0640, FMMU5 = 0x0650, FMMU6 = 0x0660, FMMU7 = 0x0670,
        FMMU8 = 0x0680, FMMU9 = 0x0690, FMMU10 = 0x06A0, FMMU11 = 0x06B0,
        FMMU12 = 0x06C0, FMMU13 = 0x06D0, FMMU14 = 0x06E0, FMMU15 = 0x06F0,
        SM0 = 0x0800, SM1 = 0x0808, SM2 = 0x0810, SM3 = 0x0818,
        SM4 = 0x0820, SM5 = 0x0828, SM6 = 0x0830, SM7 = 0x0838,
        SM8 = 0x0840, SM9 = 0x0848, SM10 = 0x0850, SM11 = 0x0858,
        SM12 = 0x0860, SM13 = 0x0868, SM14 = 0x0870, SM15 = 0x0878,
        DCSystemTime = 0x0910,
        DCSpeedCntStart = 0x0930,
        DCSysTimeDiffFilter = 0x0934,
        DCCyclicUnitControl = 0x0980,
        DCActivation = 0x0981,
        DCSync0CycleTime = 0x09A0
    }

    /// <summary>
    /// EEPROM (SII) word addresses of the identity values.
    /// </summary>
    enum EEPROMRegs
    {
        VendorId = 0x0008,
        ProductCode = 0x000A,
        RevisionNo = 0x000C,
        SerialNo = 0x000E
    }

    /// <summary>
    /// State of the network as the master sees it.
    /// </summary>
    public enum ECATNetworkState
    {
        None,
        StableMatch,
        Scanning,
        StableMismatch,
        Error,
        NoBusInit
    }

    /// <summary>
    /// Distributed clocks state of the master.
    /// </summary>
    public enum ECATDCState
    {
        None,
        InSync,
        OutOfSync
    }

    /// <summary>
    /// Result of comparing the scanned network with the configuration.
    /// </summary>
    public enum ECATScanNetworkResult
    {
        Match,
        Mismatch,
        Error
    }

    /// <summary>
    /// Direction of a file transfer over EtherCAT.
    /// </summary>
    public enum ECATFoEDirection
    {
        Read,
        Write
    }

    /// <summary>
    /// State of a file transfer over EtherCAT.
    /// </summary>
    public enum ECATFoEState
    {
        Busy,
        Finished,
        Error
    }

    /// <summary>
    /// Mailbox error codes.
    /// </summary>
    public enum ECATMBXError
    {
        None = 0,
        Syntax = 1,
        UnsupportedProtocol = 2,
        InvalidChannel = 3,
        ServiceNotSupported = 4,
        InvalidHeader = 5,
        SizeTooShort = 6,
        NoMoreMemory = 7,
        InvalidSize = 8
    }

    /// <summary>
    /// Level of a logged message.
    /// </summary>
    public enum enuLogLevels
    {
        Error,
        LEV_INFO
    }
}

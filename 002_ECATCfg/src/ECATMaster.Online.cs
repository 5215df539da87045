using System;
using System.Net.NetworkInformation;

namespace ECATCfg
{
    // Online part of ECATMaster: access to the running master and its slaves, written by
    // [ecatcfg-online].
    public partial class ECATMaster
    {
        public ECATOnlineMode OnlineMode
        {
            get { throw new NotImplementedException("ecatcfg-online"); }
            set { throw new NotImplementedException("ecatcfg-online"); }
        }

        public string OnlineCommConf
        {
            get { throw new NotImplementedException("ecatcfg-online"); }
            set { throw new NotImplementedException("ecatcfg-online"); }
        }

        public string ExternalCommString
        {
            get { throw new NotImplementedException("ecatcfg-online"); }
            set { throw new NotImplementedException("ecatcfg-online"); }
        }

        public bool IsOnlineConnected
        {
            get { throw new NotImplementedException("ecatcfg-online"); }
        }

        public ECATOnlineResult OnlineConnect() { throw new NotImplementedException("ecatcfg-online"); }
        public ECATOnlineResult OnlineDisconnect() { throw new NotImplementedException("ecatcfg-online"); }
        public Version GetServerVersion() { throw new NotImplementedException("ecatcfg-online"); }
        public string[] GetNetworkAdapters() { throw new NotImplementedException("ecatcfg-online"); }
        public NetworkInterface GetRealNetworkInterface(string mac, NetworkInterface[] nics) { throw new NotImplementedException("ecatcfg-online"); }

        public ECATMasterState GetMasterState() { throw new NotImplementedException("ecatcfg-online"); }
        public ECATFullMasterState GetFullMasterState() { throw new NotImplementedException("ecatcfg-online"); }
        public void SetMasterState(ECATMasterState state) { throw new NotImplementedException("ecatcfg-online"); }
        internal void SetMasterStateAndWait(ECATMasterState state, int timeOutMs) { throw new NotImplementedException("ecatcfg-online"); }

        public ECATSlaveState GetSlaveState(ushort autoIncrAddr) { throw new NotImplementedException("ecatcfg-online"); }
        internal void SetSlaveState(ushort autoIncrAddr, ECATSlaveState state) { throw new NotImplementedException("ecatcfg-online"); }
        internal ECATSlave.ECATSlaveEmergency GetSlaveLastEmergency(ushort autoIncrAddr) { throw new NotImplementedException("ecatcfg-online"); }

        public TScanNetworkSlave[] ScanNetwork() { throw new NotImplementedException("ecatcfg-online"); }
        public ECATScanNetworkResult ScanNetworkAndCompare(out ECATMaster newMaster) { throw new NotImplementedException("ecatcfg-online"); }

        internal ulong ReadReg(ushort autoIncrAddr, ushort address, ushort size) { throw new NotImplementedException("ecatcfg-online"); }
        internal byte[] ReadReg_Array(ushort autoIncrAddr, ushort address, ushort size) { throw new NotImplementedException("ecatcfg-online"); }
        internal void WriteReg(ushort autoIncrAddr, ushort address, ushort size, ulong value) { throw new NotImplementedException("ecatcfg-online"); }
        internal void WriteReg_Array(ushort autoIncrAddr, ushort address, ushort size, byte[] value) { throw new NotImplementedException("ecatcfg-online"); }
        internal uint ReadEEPROM(ushort autoIncrAddr, uint address) { throw new NotImplementedException("ecatcfg-online"); }
        internal void WriteEEPROM(ushort autoIncrAddr, uint address, ushort value) { throw new NotImplementedException("ecatcfg-online"); }

        internal ulong ReadSDO(ushort autoIncrAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIndex, ushort size) { throw new NotImplementedException("ecatcfg-online"); }
        internal byte[] ReadSDO_Array(ushort autoIncrAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIndex, ushort size) { throw new NotImplementedException("ecatcfg-online"); }
        internal void WriteSDO(ushort autoIncrAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIndex, ushort size, ulong value) { throw new NotImplementedException("ecatcfg-online"); }
        internal void WriteSDO_Array(ushort autoIncrAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIndex, ushort size, byte[] value) { throw new NotImplementedException("ecatcfg-online"); }

        internal ulong ReadPDOEntry(ushort autoIncrAddr, ushort index, byte subIndex, ushort size, out bool forced) { throw new NotImplementedException("ecatcfg-online"); }
        internal byte[] ReadPDOEntry_Array(ushort autoIncrAddr, ushort index, byte subIndex, ushort size, out bool forced) { throw new NotImplementedException("ecatcfg-online"); }
        internal void WritePDOEntry(ECATPdoWriteMode mode, ushort autoIncrAddr, ushort index, byte subIndex, ushort size, ulong value) { throw new NotImplementedException("ecatcfg-online"); }
        internal void WritePDOEntry_Array(ECATPdoWriteMode mode, ushort autoIncrAddr, ushort index, byte subIndex, ushort size, byte[] value) { throw new NotImplementedException("ecatcfg-online"); }

        public void GetDebugLogStatus(out uint first, out uint last) { throw new NotImplementedException("ecatcfg-online"); }
        public ECATDebugLog[] ReadDebugLogs(uint idx, byte maxRecords) { throw new NotImplementedException("ecatcfg-online"); }
        public void GetInitCmdLogStatus(out uint first, out uint last) { throw new NotImplementedException("ecatcfg-online"); }
        public ECATInitCmdLog[] ReadInitCmdLogs(uint idx, byte maxRecords) { throw new NotImplementedException("ecatcfg-online"); }

        public ulong StartFoEDownload(ushort autoIncrAddr, string fileName, ECATFoEDirection direction, uint password) { throw new NotImplementedException("ecatcfg-online"); }
        public void StopFoEDownload(ulong handle) { throw new NotImplementedException("ecatcfg-online"); }
        public void FoEDownloadProgress(ulong handle, out string fileName, out ECATFoEState state, out ECATFoEDirection direction, out uint current, out uint last, out uint dataSize, out ECATMBXError mbxError) { throw new NotImplementedException("ecatcfg-online"); }
    }
}

using System;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Threading;

namespace ECATCfg
{
    /// <summary>
    /// Online access: everything goes through the master SDK (EtherCAT_Master_SDK and
    /// EtherCAT_Master_Motion_SDK) to the master that OnlineMode and OnlineCommConf name.
    /// </summary>
    public partial class ECATMaster
    {
        [DataMember(Name = "OnlineMode")]
        private ECATOnlineMode m_onlineMode;
        [DataMember(Name = "OnlineCommConf")]
        private string m_onlineCommConf;
        private string m_externalCommString;
        /// <summary>
        /// Connection to the master, 0 while not connected. Not serialized.
        /// </summary>
        private uint m_onlineHandle;

        /// <summary>
        /// Where the master is: a network adapter of this PC, a gateway or an external master.
        /// </summary>
        public ECATOnlineMode OnlineMode
        {
            get { return m_onlineMode; }
            set { SetProperty(ref m_onlineMode, value); }
        }

        /// <summary>
        /// Local: index of the network adapter in GetNetworkAdapters; Gateway: "ip:port"; External:
        /// the external master's comm string.
        /// </summary>
        public string OnlineCommConf
        {
            get { return m_onlineCommConf; }
            set { SetProperty(ref m_onlineCommConf, value); }
        }

        /// <summary>
        /// Comm string of the external master, as the host knows it; it prefills the settings.
        /// </summary>
        public string ExternalCommString
        {
            get { return m_externalCommString; }
            set { m_externalCommString = value; }
        }

        public bool IsOnlineConnected
        {
            get { return m_onlineHandle != 0; }
        }

        /// <summary>
        /// Connects to the master and hands it the enabled slaves. Connecting again while connected
        /// changes nothing and returns OK; RedundantConnection connects too, beside another client.
        /// </summary>
        public ECATOnlineResult OnlineConnect()
        {
            if (IsOnlineConnected)
                return ECATOnlineResult.OK;

            uint handle;
            int rc = EtherCAT_Master_SDK.Connect((int)m_onlineMode, m_onlineCommConf,
                GetAllEnabledSlaves().Select(ECATMasterUtils.GetSlaveConfig).ToArray(), GetDCRefClockSlave() != null, out handle);
            if (handle != 0)
            {
                m_onlineHandle = handle;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsOnlineConnected"));
            }
            return (ECATOnlineResult)rc;
        }

        public ECATOnlineResult OnlineDisconnect()
        {
            int rc = EtherCAT_Master_SDK.Disconnect(m_onlineHandle);
            if (rc == EtherCAT_Master_SDK.EC_OK)
            {
                m_onlineHandle = 0;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsOnlineConnected"));
            }
            return (ECATOnlineResult)rc;
        }

        public Version GetServerVersion()
        {
            string version;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetServerVersion(m_onlineHandle, out version));
            return new Version(version);
        }

        /// <summary>
        /// The network adapters the local master can use, "device \t description \t mac \t ip" each.
        /// </summary>
        public string[] GetNetworkAdapters()
        {
            string[] adapters;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetNetworkAdapters(out adapters));
            return adapters;
        }

        /// <summary>
        /// The interface of an adapter of GetNetworkAdapters: the one whose MAC address it is. Null if
        /// none.
        /// </summary>
        public NetworkInterface GetRealNetworkInterface(string mac, NetworkInterface[] nics)
        {
            string address = mac.Replace(":", "").Replace("-", "");
            return nics.FirstOrDefault(nic => string.Equals(nic.GetPhysicalAddress().ToString(), address, StringComparison.OrdinalIgnoreCase));
        }

        public ECATMasterState GetMasterState()
        {
            byte state;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetMasterState(m_onlineHandle, out state));
            return (ECATMasterState)state;
        }

        public void SetMasterState(ECATMasterState state)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.SetMasterState(m_onlineHandle, (byte)state));
        }

        /// <summary>
        /// Polls every 100 ms until the master reports the state; past timeOutMs it throws with code
        /// Timeout.
        /// </summary>
        internal void SetMasterStateAndWait(ECATMasterState state, int timeOutMs)
        {
            SetMasterState(state);

            int waitedMs = 0;
            while (GetMasterState() != state)
            {
                if (waitedMs >= timeOutMs)
                    throw new ECATException((int)ECATOnlineResult.Timeout, "Timeout while setting master state");

                Thread.Sleep(100);
                waitedMs += 100;
            }
        }

        public ECATFullMasterState GetFullMasterState()
        {
            byte state, targetState;
            int netState, dcState;
            bool drivesClock;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetFullMasterState(m_onlineHandle, out state, out targetState, out netState, out drivesClock, out dcState));
            return new ECATFullMasterState
            {
                state = (ECATMasterState)state,
                targetState = (ECATMasterState)targetState,
                netState = (ECATNetworkState)netState,
                drivesClock = drivesClock,
                dcState = (ECATDCState)dcState
            };
        }

        public ECATSlaveState GetSlaveState(ushort autoIncAddr)
        {
            byte state;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetSlaveState(m_onlineHandle, autoIncAddr, out state));
            return (ECATSlaveState)state;
        }

        internal void SetSlaveState(ushort autoIncAddr, ECATSlaveState state)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.SetSlaveState(m_onlineHandle, autoIncAddr, (byte)state));
        }

        internal ECATSlave.ECATSlaveEmergency GetSlaveLastEmergency(ushort autoIncAddr)
        {
            EtherCAT_Master_SDK.EcEmergency emcy;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetSlaveLastEmergency(m_onlineHandle, autoIncAddr, out emcy));
            return new ECATSlave.ECATSlaveEmergency { errorCnt = emcy.errorCnt, code = emcy.code, reg = emcy.reg, data = emcy.data };
        }

        /// <summary>
        /// The slaves found on the network, in wire order; null if the scan fails.
        /// </summary>
        public TScanNetworkSlave[] ScanNetwork()
        {
            EtherCAT_Master_SDK.EcIdentity[] found;
            if (EtherCAT_Master_SDK.ScanNetwork(m_onlineHandle, out found) != EtherCAT_Master_SDK.EC_OK)
                return null;
            return found.Select(s => new TScanNetworkSlave { vendorID = s.vendorID, productCode = s.productCode, revisionNo = s.revisionNo }).ToArray();
        }

        /// <summary>
        /// Scans the network and compares it with the enabled slaves (vendor, product code and
        /// revision, in order). On a mismatch newMaster holds the slaves found, made from the
        /// catalog; a slave the catalog has not, or a failed scan, gives Error.
        /// </summary>
        public ECATScanNetworkResult ScanNetworkAndCompare(out ECATMaster newMaster)
        {
            newMaster = null;
            TScanNetworkSlave[] found = ScanNetwork();
            if (found == null)
                return ECATScanNetworkResult.Error;

            ECATSlave[] configured = GetAllEnabledSlaves();
            if (found.Length == configured.Length && found.Select((s, i) => s.vendorID == configured[i].Template.VendorID
                    && s.productCode == configured[i].Template.ProductCode && s.revisionNo == configured[i].Template.RevisionNo).All(same => same))
                return ECATScanNetworkResult.Match;

            ECATFactory factory = Project.Factory;
            ECATMaster detected = factory.CreateMaster();
            foreach (TScanNetworkSlave s in found)
            {
                ECATDeviceTemplate template = factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(s.vendorID, s.productCode, s.revisionNo, null));
                if (template == null)
                {
                    factory.Logger.PrintMessage(string.Format("Scanned slave {0:X}-{1:X}-{2:X} is not in the catalog", s.vendorID, s.productCode, s.revisionNo), enuLogLevels.Error);
                    return ECATScanNetworkResult.Error;
                }
                detected.SlavesList.AddSlave(factory.CreateSlave(template));
            }
            newMaster = detected;
            return ECATScanNetworkResult.Mismatch;
        }

        internal ulong ReadReg(ushort autoIncAddr, ushort address, ushort size)
        {
            return ECATMasterUtils.ToULong(ReadReg_Array(autoIncAddr, address, size));
        }

        internal byte[] ReadReg_Array(ushort autoIncAddr, ushort address, ushort size)
        {
            byte[] data;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.ReadReg(m_onlineHandle, autoIncAddr, address, size, out data));
            return data;
        }

        internal void WriteReg(ushort autoIncAddr, ushort address, ushort size, ulong value)
        {
            WriteReg_Array(autoIncAddr, address, size, BitConverter.GetBytes(value));
        }

        internal void WriteReg_Array(ushort autoIncAddr, ushort address, ushort size, byte[] value)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.WriteReg(m_onlineHandle, autoIncAddr, address, ECATMasterUtils.Resize(value, size)));
        }

        internal uint ReadEEPROM(ushort autoIncAddr, uint address)
        {
            uint value;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.ReadEEPROM(m_onlineHandle, autoIncAddr, address, out value));
            return value;
        }

        internal void WriteEEPROM(ushort autoIncAddr, uint address, ushort value)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.WriteEEPROM(m_onlineHandle, autoIncAddr, address, value));
        }

        /// <summary>
        /// The mailbox sync managers (send/recv start and length) are those of the slave's
        /// configuration; the master knows them from it.
        /// </summary>
        internal ulong ReadSDO(ushort autoIncAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIdx, ushort size)
        {
            return ECATMasterUtils.ToULong(ReadSDO_Array(autoIncAddr, sendStart, sendLen, recvStart, recvLen, index, subIdx, size));
        }

        internal byte[] ReadSDO_Array(ushort autoIncAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIdx, ushort size)
        {
            byte[] data;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.ReadSDO(m_onlineHandle, autoIncAddr, index, subIdx, size, out data));
            return data;
        }

        internal void WriteSDO(ushort autoIncAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIdx, ushort size, ulong value)
        {
            WriteSDO_Array(autoIncAddr, sendStart, sendLen, recvStart, recvLen, index, subIdx, size, BitConverter.GetBytes(value));
        }

        internal void WriteSDO_Array(ushort autoIncAddr, ushort sendStart, ushort sendLen, ushort recvStart, ushort recvLen, ushort index, byte subIdx, ushort size, byte[] value)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.WriteSDO(m_onlineHandle, autoIncAddr, index, subIdx, ECATMasterUtils.Resize(value, size)));
        }

        internal ulong ReadPDOEntry(ushort autoIncAddr, ushort index, byte subIndex, ushort size, out bool forced)
        {
            return ECATMasterUtils.ToULong(ReadPDOEntry_Array(autoIncAddr, index, subIndex, size, out forced));
        }

        internal byte[] ReadPDOEntry_Array(ushort autoIncAddr, ushort index, byte subIndex, ushort size, out bool forced)
        {
            byte[] data;
            ECATMasterUtils.Check(EtherCAT_Master_Motion_SDK.ReadPDOEntry(m_onlineHandle, autoIncAddr, index, subIndex, size, out data, out forced));
            return data;
        }

        internal void WritePDOEntry(ECATPdoWriteMode mode, ushort autoIncAddr, ushort index, byte subIndex, ushort size, ulong value)
        {
            WritePDOEntry_Array(mode, autoIncAddr, index, subIndex, size, BitConverter.GetBytes(value));
        }

        /// <summary>
        /// WriteOnce writes the value, ForceValue forces the entry to it, ReleaseValue ends the forcing
        /// (the value is not used).
        /// </summary>
        internal void WritePDOEntry_Array(ECATPdoWriteMode mode, ushort autoIncAddr, ushort index, byte subIndex, ushort size, byte[] value)
        {
            int rc;
            switch (mode)
            {
                case ECATPdoWriteMode.ForceValue:
                    rc = EtherCAT_Master_Motion_SDK.ForcePDOEntry(m_onlineHandle, autoIncAddr, index, subIndex, ECATMasterUtils.Resize(value, size));
                    break;
                case ECATPdoWriteMode.ReleaseValue:
                    rc = EtherCAT_Master_Motion_SDK.ReleasePDOEntry(m_onlineHandle, autoIncAddr, index, subIndex, size);
                    break;
                default:
                    rc = EtherCAT_Master_Motion_SDK.WritePDOEntry(m_onlineHandle, autoIncAddr, index, subIndex, ECATMasterUtils.Resize(value, size));
                    break;
            }
            ECATMasterUtils.Check(rc);
        }

        /// <summary>
        /// Index of the oldest debug log entry the master keeps and the index of the next one.
        /// </summary>
        public void GetDebugLogStatus(out uint first, out uint last)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetDebugLogStatus(m_onlineHandle, out first, out last));
        }

        public ECATDebugLog[] ReadDebugLogs(uint idx, byte maxRecords)
        {
            EtherCAT_Master_SDK.EcDebugLog[] logs;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.ReadDebugLogs(m_onlineHandle, idx, maxRecords, out logs));
            return logs.Select(log => new ECATDebugLog(ECATMasterUtils.ToTDebugLog(log))).ToArray();
        }

        public void GetInitCmdLogStatus(out uint first, out uint last)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.GetInitCmdLogStatus(m_onlineHandle, out first, out last));
        }

        /// <summary>
        /// Each entry carries the name of the configured slave with its physical address.
        /// </summary>
        public ECATInitCmdLog[] ReadInitCmdLogs(uint idx, byte maxRecords)
        {
            EtherCAT_Master_SDK.EcInitCmdLog[] logs;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.ReadInitCmdLogs(m_onlineHandle, idx, maxRecords, out logs));
            return logs.Select(log => new ECATInitCmdLog(ECATMasterUtils.ToTInitCmdLog(log), FindSlaveByPhysAddr(log.slavePhyAddress)?.Name)).ToArray();
        }

        /// <summary>
        /// Starts a file transfer with the slave; the handle returned is never 0.
        /// </summary>
        public ulong StartFoEDownload(ushort autoIncAddr, string fileName, ECATFoEDirection dir, uint password)
        {
            ulong handle;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.StartFoE(m_onlineHandle, autoIncAddr, fileName, dir == ECATFoEDirection.Write, password, out handle));
            return handle;
        }

        public void StopFoEDownload(ulong handle)
        {
            ECATMasterUtils.Check(EtherCAT_Master_SDK.StopFoE(m_onlineHandle, handle));
        }

        /// <summary>
        /// current: bytes sent; last: bytes of the last segment; dataSize: bytes in all.
        /// </summary>
        public void FoEDownloadProgress(ulong handle, out string fileName, out ECATFoEState state, out ECATFoEDirection dir, out uint current, out uint last, out uint dataSize, out ECATMBXError mbxError)
        {
            int foeState, error;
            bool write;
            ECATMasterUtils.Check(EtherCAT_Master_SDK.FoEProgress(m_onlineHandle, handle, out fileName, out foeState, out write, out current, out last, out dataSize, out error));
            state = (ECATFoEState)foeState;
            dir = write ? ECATFoEDirection.Write : ECATFoEDirection.Read;
            mbxError = (ECATMBXError)error;
        }
    }
}

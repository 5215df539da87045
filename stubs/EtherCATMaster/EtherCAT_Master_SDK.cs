// Stand-in for the EtherCAT master SDK (ECATCfg.EtherCAT_Master_SDK), the client library through which
// ECATMaster's online members reach an EtherCAT master. The master it connects to is simulated in memory
// (SimMaster.cs): each place a master can be (a network adapter of this PC, a gateway "host:port" or an
// external master's comm string) holds one, made at the first connection from the configured slaves it is
// handed, and kept while the program runs. Slaves are addressed by auto-increment address (0, 0xFFFF,
// 0xFFFE, ... in wire order). Every call returns a result code; the codes are those of ECATOnlineResult.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ECATCfg
{
    public static class EtherCAT_Master_SDK
    {
        public const int EC_OK = 0;
        /// <summary>Connected, while another client is connected to the same master too.</summary>
        public const int EC_REDUNDANT_CONNECTION = 1;
        public const int EC_NOT_CONNECTED = 3;
        /// <summary>The connection settings name no place a master can be.</summary>
        public const int EC_INVALID_COMM_CONF = 4;
        public const int EC_SLAVE_NOT_FOUND = 5;
        /// <summary>The master or the slave is not in a state that allows the request.</summary>
        public const int EC_INVALID_STATE = 6;
        public const int EC_SDO_ABORT = 7;
        public const int EC_INVALID_PARAMETER = 8;

        /// <summary>Modes, as ECATOnlineMode numbers them.</summary>
        public const int EC_MODE_LOCAL = 0, EC_MODE_GATEWAY = 1, EC_MODE_EXTERNAL = 2;

        public const string ServerVersion = "1.2.0.0";

        /// <summary>
        /// What the master is told about one configured slave when a client connects.
        /// </summary>
        public class EcSlaveConfig
        {
            public string Name;
            public ushort PhysAddr;
            public uint VendorId, ProductCode, RevisionNo;
            public bool FoE;
            /// <summary>Dictionary objects and process data entries; the first of an index and sub-index counts.</summary>
            public List<EcObject> Objects = new List<EcObject>();
            /// <summary>Module idents of the occupied slots, in slot order (object 0xF050).</summary>
            public List<uint> Modules = new List<uint>();
            public List<EcInitCmd> InitCmds = new List<EcInitCmd>();
        }

        public class EcObject
        {
            public ushort Index;
            public byte SubIndex;
            public int BitLen;
            /// <summary>Start value, zeros when null.</summary>
            public byte[] Data;
            public bool ReadOnly;
            /// <summary>Mapped into a PDO.</summary>
            public bool Pdo;
        }

        /// <summary>
        /// A CoE init command, sent at each of its transitions ("IP", "PS", ...).
        /// </summary>
        public class EcInitCmd
        {
            public string[] Transitions;
            public ushort Index;
            public byte SubIndex;
            public byte[] Data;
            public string Comment;
        }

        public struct EcIdentity
        {
            public uint vendorID, productCode, revisionNo;
        }

        public struct EcEmergency
        {
            public uint errorCnt;
            public ushort code;
            public byte reg;
            public byte[] data;
        }

        public struct EcDebugLog
        {
            public uint timestamp;
            public uint mask;
            public string text;
        }

        /// <summary>
        /// A logged init command: cmd/adp/ado for an EtherCAT command, index/subindex for a CoE one;
        /// result 0 is success, 1 an error.
        /// </summary>
        public struct EcInitCmdLog
        {
            public uint timestamp;
            public byte result;
            public string transition;
            public bool coe;
            public ushort slavePhyAddress;
            public byte[] data;
            public string comment;
            public byte cmd;
            public ushort adp, ado;
            public ushort index;
            public byte subindex;
            public byte css;
        }

        internal static readonly object s_lock = new object();
        private static readonly Dictionary<string, SimMaster> s_masters = new Dictionary<string, SimMaster>();
        private static readonly Dictionary<uint, SimMaster> s_clients = new Dictionary<uint, SimMaster>();
        private static readonly Dictionary<ulong, SimFoETransfer> s_transfers = new Dictionary<ulong, SimFoETransfer>();
        private static uint s_lastHandle;
        private static ulong s_lastFoEHandle;

        /// <summary>
        /// The network adapters of this PC: "device \t description \t MAC \t IP" each.
        /// </summary>
        public static int GetNetworkAdapters(out string[] adapters)
        {
            adapters = NetworkInterface.GetAllNetworkInterfaces().Select(nic => string.Join("\t", nic.Id, nic.Description,
                nic.GetPhysicalAddress().ToString(),
                nic.GetIPProperties().UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Select(a => a.Address.ToString()).FirstOrDefault())).ToArray();
            return EC_OK;
        }

        /// <summary>
        /// Connects to the master where mode and commConf say (Local: index of a network adapter;
        /// Gateway: "host:port"; External: the master's comm string) and hands it the configuration.
        /// </summary>
        public static int Connect(int mode, string commConf, EcSlaveConfig[] slaves, bool dcUsed, out uint handle)
        {
            handle = 0;
            string place = Place(mode, commConf);
            if (place == null)
                return EC_INVALID_COMM_CONF;

            lock (s_lock)
            {
                SimMaster master;
                if (!s_masters.TryGetValue(place, out master))
                    s_masters[place] = master = new SimMaster(slaves);
                master.Config = slaves;
                master.DCUsed = dcUsed;
                master.Clients++;
                handle = ++s_lastHandle;
                s_clients[handle] = master;
                master.Log(SimMaster.LogMaskConnection, "Client connected");
                return master.Clients > 1 ? EC_REDUNDANT_CONNECTION : EC_OK;
            }
        }

        private static string Place(int mode, string commConf)
        {
            if (string.IsNullOrEmpty(commConf))
                return null;
            switch (mode)
            {
                case EC_MODE_LOCAL:
                    int index;
                    string[] adapters;
                    GetNetworkAdapters(out adapters);
                    return int.TryParse(commConf, out index) && index >= 0 && index < adapters.Length ? "local:" + adapters[index].Split('\t')[0] : null;
                case EC_MODE_GATEWAY:
                    string[] parts = commConf.Split(':');
                    ushort port;
                    return parts.Length == 2 && parts[0].Length > 0 && ushort.TryParse(parts[1], out port) ? "gateway:" + parts[0].ToLowerInvariant() + ":" + port : null;
                case EC_MODE_EXTERNAL:
                    return "external:" + commConf;
                default:
                    return null;
            }
        }

        public static int Disconnect(uint handle)
        {
            lock (s_lock)
            {
                SimMaster master;
                if (!s_clients.TryGetValue(handle, out master))
                    return EC_NOT_CONNECTED;
                s_clients.Remove(handle);
                master.Clients--;
                master.Log(SimMaster.LogMaskConnection, "Client disconnected");
                return EC_OK;
            }
        }

        /// <summary>
        /// Runs the request on the master of the connection, under the lock.
        /// </summary>
        internal static int Call(uint handle, Func<SimMaster, int> request)
        {
            lock (s_lock)
            {
                SimMaster master;
                return s_clients.TryGetValue(handle, out master) ? request(master) : EC_NOT_CONNECTED;
            }
        }

        /// <summary>
        /// Runs the request on the slave at the auto-increment address.
        /// </summary>
        internal static int Call(uint handle, ushort autoIncAddr, Func<SimMaster, SimSlave, int> request)
        {
            return Call(handle, master =>
            {
                int position = (ushort)-autoIncAddr;
                return position < master.Slaves.Count ? request(master, master.Slaves[position]) : EC_SLAVE_NOT_FOUND;
            });
        }

        public static int GetServerVersion(uint handle, out string version)
        {
            string v = null;
            int rc = Call(handle, master => { v = ServerVersion; return EC_OK; });
            version = v;
            return rc;
        }

        /// <summary>
        /// States are AL state codes (1 Init, 2 PreOp, 3 Bootstrap, 4 SafeOp, 8 Op); 0 is a stopped master.
        /// </summary>
        public static int GetMasterState(uint handle, out byte state)
        {
            byte s = 0;
            int rc = Call(handle, master => { s = master.State; return EC_OK; });
            state = s;
            return rc;
        }

        public static int SetMasterState(uint handle, byte state)
        {
            return Call(handle, master => master.SetState(state));
        }

        /// <summary>
        /// netState as ECATNetworkState numbers it (0 None while stopped, 1 StableMatch, 3 StableMismatch),
        /// dcState as ECATDCState (0 None, 1 InSync from SafeOp on when a slave is the DC reference clock).
        /// </summary>
        public static int GetFullMasterState(uint handle, out byte state, out byte targetState, out int netState, out bool drivesClock, out int dcState)
        {
            byte s = 0, t = 0;
            int n = 0, dc = 0;
            bool clock = false;
            int rc = Call(handle, master =>
            {
                s = master.State;
                t = master.TargetState;
                n = s == 0 ? 0 : master.NetworkMatches() ? 1 : 3;
                clock = master.DCUsed && s != 0;
                dc = master.DCUsed && s >= 4 ? 1 : 0;
                return EC_OK;
            });
            state = s;
            targetState = t;
            netState = n;
            drivesClock = clock;
            dcState = dc;
            return rc;
        }

        /// <summary>
        /// The slave's AL state, or 0x10 while it shows an error.
        /// </summary>
        public static int GetSlaveState(uint handle, ushort autoIncAddr, out byte state)
        {
            byte s = 0;
            int rc = Call(handle, autoIncAddr, (master, slave) => { s = slave.HasError ? (byte)0x10 : slave.State; return EC_OK; });
            state = s;
            return rc;
        }

        /// <summary>
        /// Needs a running master.
        /// </summary>
        public static int SetSlaveState(uint handle, ushort autoIncAddr, byte state)
        {
            return Call(handle, autoIncAddr, (master, slave) => master.State == 0 ? EC_INVALID_STATE : master.SetSlaveState(slave, state));
        }

        public static int GetSlaveLastEmergency(uint handle, ushort autoIncAddr, out EcEmergency emergency)
        {
            EcEmergency e = new EcEmergency();
            int rc = Call(handle, autoIncAddr, (master, slave) => { e = slave.LastEmergency; e.data = (byte[])e.data.Clone(); return EC_OK; });
            emergency = e;
            return rc;
        }

        /// <summary>
        /// The identities that the slaves found on the network hold in their EEPROM, in wire order.
        /// </summary>
        public static int ScanNetwork(uint handle, out EcIdentity[] slaves)
        {
            EcIdentity[] found = null;
            int rc = Call(handle, master => { found = master.Slaves.Select(s => s.ReadIdentity()).ToArray(); return EC_OK; });
            slaves = found;
            return rc;
        }

        public static int ReadReg(uint handle, ushort autoIncAddr, ushort address, ushort size, out byte[] data)
        {
            byte[] d = null;
            int rc = Call(handle, autoIncAddr, (master, slave) =>
            {
                if (address + size > slave.Registers.Length)
                    return EC_INVALID_PARAMETER;
                d = new byte[size];
                Array.Copy(slave.Registers, address, d, 0, size);
                return EC_OK;
            });
            data = d;
            return rc;
        }

        public static int WriteReg(uint handle, ushort autoIncAddr, ushort address, byte[] data)
        {
            return Call(handle, autoIncAddr, (master, slave) =>
            {
                if (data == null || address + data.Length > slave.Registers.Length)
                    return EC_INVALID_PARAMETER;
                slave.Write(address, data);
                return EC_OK;
            });
        }

        /// <summary>
        /// Reads two EEPROM words from the word address on, the first in the low half.
        /// </summary>
        public static int ReadEEPROM(uint handle, ushort autoIncAddr, uint address, out uint value)
        {
            uint v = 0;
            int rc = Call(handle, autoIncAddr, (master, slave) =>
            {
                if (address + 1 >= slave.Eeprom.Length)
                    return EC_INVALID_PARAMETER;
                v = slave.ReadEeprom(address);
                return EC_OK;
            });
            value = v;
            return rc;
        }

        public static int WriteEEPROM(uint handle, ushort autoIncAddr, uint address, ushort value)
        {
            return Call(handle, autoIncAddr, (master, slave) =>
            {
                if (address >= slave.Eeprom.Length)
                    return EC_INVALID_PARAMETER;
                slave.Eeprom[address] = value;
                return EC_OK;
            });
        }

        /// <summary>
        /// Uploads an object of at most size bytes; the mailbox works from PreOp on.
        /// </summary>
        public static int ReadSDO(uint handle, ushort autoIncAddr, ushort index, byte subIndex, ushort size, out byte[] data)
        {
            byte[] d = null;
            int rc = Call(handle, autoIncAddr, (master, slave) =>
                !slave.MailboxActive(false) ? EC_INVALID_STATE : Logged(master, slave, index, subIndex, slave.ReadObject(index, subIndex, size, out d)));
            data = d;
            return rc;
        }

        /// <summary>
        /// Downloads an object; data must have the object's size.
        /// </summary>
        public static int WriteSDO(uint handle, ushort autoIncAddr, ushort index, byte subIndex, byte[] data)
        {
            return Call(handle, autoIncAddr, (master, slave) =>
                !slave.MailboxActive(false) ? EC_INVALID_STATE : Logged(master, slave, index, subIndex, slave.WriteObject(index, subIndex, data)));
        }

        private static int Logged(SimMaster master, SimSlave slave, ushort index, byte subIndex, int rc)
        {
            if (rc != EC_OK)
                master.Log(SimMaster.LogMaskMailbox, string.Format("SDO abort slave '{0}' object 0x{1:X4}:{2}", slave.Config.Name, index, subIndex));
            return rc;
        }

        public static int GetDebugLogStatus(uint handle, out uint first, out uint last)
        {
            uint f = 0, l = 0;
            int rc = Call(handle, master => { f = master.DebugLogs.First; l = master.DebugLogs.Last; return EC_OK; });
            first = f;
            last = l;
            return rc;
        }

        public static int ReadDebugLogs(uint handle, uint idx, byte maxRecords, out EcDebugLog[] logs)
        {
            EcDebugLog[] read = null;
            int rc = Call(handle, master => (read = master.DebugLogs.Read(idx, maxRecords)) == null ? EC_INVALID_PARAMETER : EC_OK);
            logs = read;
            return rc;
        }

        public static int GetInitCmdLogStatus(uint handle, out uint first, out uint last)
        {
            uint f = 0, l = 0;
            int rc = Call(handle, master => { f = master.InitCmdLogs.First; l = master.InitCmdLogs.Last; return EC_OK; });
            first = f;
            last = l;
            return rc;
        }

        public static int ReadInitCmdLogs(uint handle, uint idx, byte maxRecords, out EcInitCmdLog[] logs)
        {
            EcInitCmdLog[] read = null;
            int rc = Call(handle, master => (read = master.InitCmdLogs.Read(idx, maxRecords)) == null ? EC_INVALID_PARAMETER : EC_OK);
            logs = read;
            return rc;
        }

        /// <summary>
        /// Starts a file transfer with the slave: write sends the file to it, read fetches the slave's
        /// file of that name into it. The mailbox works from PreOp on and in Bootstrap. The simulated
        /// slaves ask for no password.
        /// </summary>
        public static int StartFoE(uint handle, ushort autoIncAddr, string fileName, bool write, uint password, out ulong foeHandle)
        {
            ulong h = 0;
            int rc = Call(handle, autoIncAddr, (master, slave) =>
            {
                if (!slave.MailboxActive(true))
                    return EC_INVALID_STATE;
                byte[] data = null;
                if (write && !File.Exists(fileName))
                    return EC_INVALID_PARAMETER;
                if (write)
                    data = File.ReadAllBytes(fileName);
                else
                    slave.Files.TryGetValue(Path.GetFileName(fileName), out data);

                var transfer = new SimFoETransfer { Slave = slave, FileName = fileName, Write = write, Data = data ?? new byte[0] };
                // Without FoE the slave answers with mailbox error 2 (unsupported protocol); a file it
                // has not is an FoE error.
                if (!slave.Config.FoE || data == null)
                {
                    transfer.State = 2;
                    transfer.MbxError = slave.Config.FoE ? 0 : 2;
                }
                s_transfers[h = ++s_lastFoEHandle] = transfer;
                master.Log(SimMaster.LogMaskMailbox, string.Format("FoE {0} '{1}' slave '{2}' started", write ? "download" : "upload", Path.GetFileName(fileName), slave.Config.Name));
                return EC_OK;
            });
            foeHandle = h;
            return rc;
        }

        public static int StopFoE(uint handle, ulong foeHandle)
        {
            return Call(handle, master => s_transfers.Remove(foeHandle) ? EC_OK : EC_INVALID_PARAMETER);
        }

        /// <summary>
        /// The transfer's progress: state as ECATFoEState numbers it (0 busy, 1 finished, 2 error),
        /// current = bytes sent, last = bytes of the last segment, dataSize = bytes in all.
        /// </summary>
        public static int FoEProgress(uint handle, ulong foeHandle, out string fileName, out int state, out bool write, out uint current, out uint last, out uint dataSize, out int mbxError)
        {
            string name = null;
            int st = 0, mbx = 0;
            bool w = false;
            uint cur = 0, seg = 0, size = 0;
            int rc = Call(handle, master =>
            {
                SimFoETransfer t;
                if (!s_transfers.TryGetValue(foeHandle, out t))
                    return EC_INVALID_PARAMETER;
                t.Step(master);
                name = t.FileName;
                st = t.State;
                w = t.Write;
                cur = t.Current;
                seg = t.Last;
                size = (uint)t.Data.Length;
                mbx = t.MbxError;
                return EC_OK;
            });
            fileName = name;
            state = st;
            write = w;
            current = cur;
            last = seg;
            dataSize = size;
            mbxError = mbx;
            return rc;
        }
    }
}

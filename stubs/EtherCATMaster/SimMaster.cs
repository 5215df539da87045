// Stand-in for the EtherCAT master device and its slaves, which the master SDK reaches over the network.
// There is no device here: a master and its slaves are simulated in memory, with the master's state
// machine and log buffers, and per slave its ESC registers (AL state machine), EEPROM words (identity from
// word 8 on), object dictionary (SDO and process data values), FoE files and last emergency.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ECATCfg
{
    /// <summary>
    /// A simulated master: the slaves on its network, in wire order, and the configuration it runs with.
    /// </summary>
    internal class SimMaster
    {
        internal const uint LogMaskConnection = 0x01, LogMaskMasterState = 0x02, LogMaskSlaveState = 0x04, LogMaskMailbox = 0x08;
        private const ushort RegALControl = 0x0120;

        internal readonly List<SimSlave> Slaves = new List<SimSlave>();
        internal EtherCAT_Master_SDK.EcSlaveConfig[] Config;
        internal bool DCUsed;
        /// <summary>AL state code of the master, 0 while stopped.</summary>
        internal byte State;
        internal byte TargetState;
        internal int Clients;
        internal readonly SimLog<EtherCAT_Master_SDK.EcDebugLog> DebugLogs = new SimLog<EtherCAT_Master_SDK.EcDebugLog>();
        internal readonly SimLog<EtherCAT_Master_SDK.EcInitCmdLog> InitCmdLogs = new SimLog<EtherCAT_Master_SDK.EcInitCmdLog>();

        /// <summary>
        /// The network is made of the slaves of the first configuration the master is given.
        /// </summary>
        internal SimMaster(EtherCAT_Master_SDK.EcSlaveConfig[] network)
        {
            foreach (var cfg in network)
                Slaves.Add(new SimSlave(cfg));
        }

        internal static uint Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        internal void Log(uint mask, string text)
        {
            DebugLogs.Add(new EtherCAT_Master_SDK.EcDebugLog { timestamp = Now(), mask = mask, text = text });
        }

        /// <summary>
        /// True if the slaves found have the identities, in the same order, of the configured ones.
        /// </summary>
        internal bool NetworkMatches()
        {
            if (Config == null || Config.Length != Slaves.Count)
                return false;
            for (int i = 0; i < Slaves.Count; i++)
            {
                EtherCAT_Master_SDK.EcIdentity id = Slaves[i].ReadIdentity();
                if (id.vendorID != Config[i].VendorId || id.productCode != Config[i].ProductCode || id.revisionNo != Config[i].RevisionNo)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Brings the master and every slave to the state, upwards one state at a time.
        /// </summary>
        internal int SetState(byte target)
        {
            if (target != 0 && !SimSlave.IsState(target))
                return EtherCAT_Master_SDK.EC_INVALID_PARAMETER;

            TargetState = target;
            while (State != target)
            {
                byte next = target == 0 ? (byte)0 : State == 0 ? (byte)1 : SimSlave.NextStep(State, target);
                Log(LogMaskMasterState, string.Format("Master state {0} -> {1}", StateName(State), StateName(next)));
                State = next;
                if (next == 0)
                    break;
                foreach (SimSlave slave in Slaves)
                    SetSlaveState(slave, next);
            }
            return EtherCAT_Master_SDK.EC_OK;
        }

        /// <summary>
        /// Brings one slave to the state as the master does it: each step writes AL Control and runs the
        /// slave's CoE init commands of that transition. A state the slave has not is refused by it.
        /// </summary>
        internal int SetSlaveState(SimSlave slave, byte target)
        {
            while (slave.State != target)
            {
                byte from = slave.State;
                byte next = SimSlave.IsState(target) ? SimSlave.NextStep(from, target) : target;
                string transition = StateLetter(from) + StateLetter(next);
                byte[] request = { next, 0 };
                slave.Write(RegALControl, request);
                bool ok = slave.State == next && !slave.HasError;
                InitCmdLogs.Add(new EtherCAT_Master_SDK.EcInitCmdLog
                {
                    timestamp = Now(), result = (byte)(ok ? 0 : 1), transition = transition, slavePhyAddress = slave.Config.PhysAddr,
                    data = request, comment = "AL Control " + StateName(next), cmd = 5, adp = slave.Config.PhysAddr, ado = RegALControl
                });
                if (!ok)
                {
                    Log(LogMaskSlaveState, string.Format("Slave '{0}' refused state {1}", slave.Config.Name, StateName(next)));
                    return EtherCAT_Master_SDK.EC_INVALID_STATE;
                }
                Log(LogMaskSlaveState, string.Format("Slave '{0}' state {1} -> {2}", slave.Config.Name, StateName(from), StateName(next)));
                foreach (var cmd in slave.Config.InitCmds.Where(c => c.Transitions.Contains(transition)))
                {
                    bool written = slave.WriteObject(cmd.Index, cmd.SubIndex, cmd.Data) == EtherCAT_Master_SDK.EC_OK;
                    InitCmdLogs.Add(new EtherCAT_Master_SDK.EcInitCmdLog
                    {
                        timestamp = Now(), result = (byte)(written ? 0 : 1), transition = transition, coe = true, slavePhyAddress = slave.Config.PhysAddr,
                        data = cmd.Data, comment = cmd.Comment, index = cmd.Index, subindex = cmd.SubIndex, css = 1
                    });
                }
            }
            return EtherCAT_Master_SDK.EC_OK;
        }

        internal static string StateName(byte state)
        {
            switch (state)
            {
                case 0: return "Stopped";
                case 1: return "Init";
                case 2: return "PreOp";
                case 3: return "Bootstrap";
                case 4: return "SafeOp";
                case 8: return "Op";
                default: return "0x" + state.ToString("X2");
            }
        }

        private static string StateLetter(byte state)
        {
            return state == 3 ? "B" : StateName(state).Substring(0, 1);
        }
    }

    /// <summary>
    /// A simulated slave. Its AL state lives in the register image, as on an ESC: a write of AL Control
    /// (0x0120) asks for a state, AL Status (0x0130) and AL Status Code (0x0134) answer.
    /// </summary>
    internal class SimSlave
    {
        private const int RegALControl = 0x0120, RegALStatus = 0x0130, RegALStatusCode = 0x0134;
        private const ushort InvalidStateChange = 0x0011;

        internal readonly EtherCAT_Master_SDK.EcSlaveConfig Config;
        internal readonly byte[] Registers = new byte[0x10000];
        internal readonly ushort[] Eeprom = new ushort[0x400];
        internal readonly Dictionary<uint, SimObject> Objects = new Dictionary<uint, SimObject>();
        internal readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        internal EtherCAT_Master_SDK.EcEmergency LastEmergency = new EtherCAT_Master_SDK.EcEmergency { data = new byte[5] };

        internal SimSlave(EtherCAT_Master_SDK.EcSlaveConfig cfg)
        {
            Config = cfg;
            BitConverter.GetBytes(cfg.PhysAddr).CopyTo(Registers, 0x0010);
            Registers[RegALControl] = Registers[RegALStatus] = 1;
            uint[] identity = { cfg.VendorId, cfg.ProductCode, cfg.RevisionNo };
            for (int i = 0; i < identity.Length; i++)
            {
                Eeprom[8 + 2 * i] = (ushort)identity[i];
                Eeprom[9 + 2 * i] = (ushort)(identity[i] >> 16);
            }
            foreach (var obj in cfg.Objects)
            {
                uint key = Key(obj.Index, obj.SubIndex);
                if (!Objects.ContainsKey(key))
                    Objects[key] = new SimObject { Data = obj.Data ?? new byte[(obj.BitLen + 7) / 8], ReadOnly = obj.ReadOnly, Pdo = obj.Pdo };
                else if (obj.Pdo)
                    Objects[key].Pdo = true;
            }
            // Object 0xF050 lists the modules plugged in the slots.
            if (cfg.Modules.Count > 0)
            {
                Objects[Key(0xF050, 0)] = new SimObject { Data = new[] { (byte)cfg.Modules.Count }, ReadOnly = true };
                for (int i = 0; i < cfg.Modules.Count; i++)
                    Objects[Key(0xF050, (byte)(i + 1))] = new SimObject { Data = BitConverter.GetBytes(cfg.Modules[i]), ReadOnly = true };
            }
        }

        internal static uint Key(ushort index, byte subIndex)
        {
            return (uint)index << 8 | subIndex;
        }

        internal byte State
        {
            get { return (byte)(Registers[RegALStatus] & 0x0F); }
        }

        internal bool HasError
        {
            get { return (Registers[RegALStatus] & 0x10) != 0; }
        }

        /// <summary>
        /// The mailbox works from PreOp on; in Bootstrap only for FoE.
        /// </summary>
        internal bool MailboxActive(bool bootstrapToo)
        {
            return State == 2 || State == 4 || State == 8 || (bootstrapToo && State == 3);
        }

        internal static bool IsState(byte state)
        {
            return state == 1 || state == 2 || state == 3 || state == 4 || state == 8;
        }

        /// <summary>
        /// The next state on the way: upwards one state at a time, downwards at once, Bootstrap only
        /// from and to Init.
        /// </summary>
        internal static byte NextStep(byte from, byte to)
        {
            if (from == 3 || to == 3)
                return from == 1 ? to : (byte)1;
            if (to < from)
                return to;
            return from == 1 ? (byte)2 : from == 2 ? (byte)4 : (byte)8;
        }

        internal EtherCAT_Master_SDK.EcIdentity ReadIdentity()
        {
            return new EtherCAT_Master_SDK.EcIdentity
            {
                vendorID = ReadEeprom(8), productCode = ReadEeprom(10), revisionNo = ReadEeprom(12)
            };
        }

        internal uint ReadEeprom(uint address)
        {
            return Eeprom[address] | (uint)Eeprom[address + 1] << 16;
        }

        /// <summary>
        /// Writes registers; a write that reaches AL Control is a state request, which the ESC takes
        /// if it is one step of the state machine and refuses otherwise with an error and an emergency.
        /// </summary>
        internal void Write(int address, byte[] data)
        {
            data.CopyTo(Registers, address);
            if (address > RegALControl || address + data.Length <= RegALControl)
                return;

            byte from = State, requested = (byte)(Registers[RegALControl] & 0x0F);
            if (requested == from || (IsState(requested) && NextStep(from, requested) == requested))
            {
                Registers[RegALStatus] = requested;
                Registers[RegALStatusCode] = 0;
                return;
            }
            Registers[RegALStatus] = (byte)(from | 0x10);
            BitConverter.GetBytes(InvalidStateChange).CopyTo(Registers, RegALStatusCode);
            LastEmergency = new EtherCAT_Master_SDK.EcEmergency
            {
                errorCnt = LastEmergency.errorCnt + 1, code = 0xA000, reg = 0x01, data = new byte[] { (byte)InvalidStateChange, 0, from, requested, 0 }
            };
        }

        internal int ReadObject(ushort index, byte subIndex, ushort size, out byte[] data)
        {
            data = null;
            SimObject obj;
            if (!Objects.TryGetValue(Key(index, subIndex), out obj) || obj.Data.Length > size)
                return EtherCAT_Master_SDK.EC_SDO_ABORT;
            data = (byte[])obj.Data.Clone();
            return EtherCAT_Master_SDK.EC_OK;
        }

        internal int WriteObject(ushort index, byte subIndex, byte[] data)
        {
            SimObject obj;
            if (data == null || !Objects.TryGetValue(Key(index, subIndex), out obj) || obj.ReadOnly || obj.Data.Length != data.Length)
                return EtherCAT_Master_SDK.EC_SDO_ABORT;
            obj.Data = (byte[])data.Clone();
            return EtherCAT_Master_SDK.EC_OK;
        }

        /// <summary>
        /// The process data entry, null if the object is not mapped or has another size.
        /// </summary>
        internal SimObject FindPdoEntry(ushort index, byte subIndex, ushort size)
        {
            SimObject obj;
            if (!Objects.TryGetValue(Key(index, subIndex), out obj) || !obj.Pdo || obj.Data.Length != size)
                return null;
            return obj;
        }
    }

    /// <summary>
    /// One object of a slave. A process data entry may be forced: its forced value is then read in
    /// place of the value until it is released.
    /// </summary>
    internal class SimObject
    {
        internal byte[] Data;
        internal bool ReadOnly;
        internal bool Pdo;
        internal byte[] ForcedData;
    }

    /// <summary>
    /// A log buffer that keeps the newest entries; an entry keeps its index while it is kept.
    /// </summary>
    internal class SimLog<T>
    {
        internal const int Capacity = 1000;
        private readonly List<T> m_entries = new List<T>();

        /// <summary>Index of the oldest entry kept.</summary>
        internal uint First { get; private set; }

        /// <summary>Index the next entry gets.</summary>
        internal uint Last
        {
            get { return First + (uint)m_entries.Count; }
        }

        internal void Add(T entry)
        {
            m_entries.Add(entry);
            if (m_entries.Count > Capacity)
            {
                m_entries.RemoveAt(0);
                First++;
            }
        }

        /// <summary>
        /// Up to maxRecords entries from index idx on; null if idx is outside First..Last.
        /// </summary>
        internal T[] Read(uint idx, byte maxRecords)
        {
            if (idx < First || idx > Last)
                return null;
            return m_entries.Skip((int)(idx - First)).Take(maxRecords).ToArray();
        }
    }

    /// <summary>
    /// A file transfer over the mailbox; each poll of its progress moves it on by one segment.
    /// </summary>
    internal class SimFoETransfer
    {
        internal const int SegmentSize = 512;

        internal SimSlave Slave;
        internal string FileName;
        internal bool Write;
        internal byte[] Data;
        internal byte State;
        internal uint Current, Last;
        internal int MbxError;

        /// <summary>
        /// Sends the next segment; after the last one a download is stored in the slave under the
        /// file's name and an upload is written to the file.
        /// </summary>
        internal void Step(SimMaster master)
        {
            if (State != 0)
                return;
            Last = (uint)Math.Min(SegmentSize, Data.Length - Current);
            Current += Last;
            if (Current < Data.Length)
                return;

            if (Write)
                Slave.Files[Path.GetFileName(FileName)] = Data;
            else
                File.WriteAllBytes(FileName, Data);
            State = 1;
            master.Log(SimMaster.LogMaskMailbox, string.Format("FoE {0} '{1}' slave '{2}' finished, {3} bytes",
                Write ? "download" : "upload", Path.GetFileName(FileName), Slave.Config.Name, Data.Length));
        }
    }
}

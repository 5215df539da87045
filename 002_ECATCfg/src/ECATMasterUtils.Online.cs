/*
 * Translates between the configuration model and the master SDK's types, and turns SDK result
 * codes into exceptions. Check throws an ECATException for any result code other than EC_OK.
 * GetSlaveConfig flattens a slave into one EcSlaveConfig. ToULong and Resize bring raw byte arrays
 * to a fixed width. ToTDebugLog and ToTInitCmdLog copy SDK log records into the TDebugLog and
 * TInitCmdLog structs.
 */
using System;
using System.Linq;

namespace ECATCfg
{
    /// <summary>
    /// What ECATMaster's online members hand to the master SDK and take from it.
    /// </summary>
    static partial class ECATMasterUtils
    {
        /// <summary>
        /// Throws the ECATException of an SDK result code other than OK.
        /// </summary>
        internal static void Check(int rc)
        {
            // The message is the description of the ECATOnlineResult member with the same numeric
            // value as rc.
            if (rc != EtherCAT_Master_SDK.EC_OK)
                throw new ECATException(rc, ((ECATOnlineResult)rc).GetDescription());
        }

        /// <summary>
        /// Little-endian value of up to 8 bytes.
        /// </summary>
        internal static ulong ToULong(byte[] data)
        {
            // Padding to 8 bytes keeps ToUInt64 from throwing on shorter arrays, and bytes past
            // the eighth are dropped; on a little-endian machine {0x34, 0x12} gives 0x1234.
            byte[] buf = Resize(data, 8);
            return BitConverter.ToUInt64(buf, 0);
        }

        /// <summary>
        /// A copy of data cut or zero-padded to size bytes.
        /// </summary>
        internal static byte[] Resize(byte[] data, int size)
        {
            byte[] buf = new byte[size];
            // Null data yields size zero bytes; a shorter array leaves the tail zero.
            if (data != null)
                Array.Copy(data, buf, Math.Min(size, data.Length));
            return buf;
        }

        /// <summary>
        /// What the master is told about a configured slave: identity, dictionary objects and PDO
        /// entries, the modules of its slots and its CoE init commands.
        /// </summary>
        internal static EtherCAT_Master_SDK.EcSlaveConfig GetSlaveConfig(ECATSlave slave)
        {
            var cfg = new EtherCAT_Master_SDK.EcSlaveConfig
            {
                Name = slave.Name,
                PhysAddr = slave.PhysAddr,
                VendorId = slave.Template.VendorID,
                ProductCode = slave.Template.ProductCode,
                RevisionNo = slave.Template.RevisionNo,
                FoE = slave.IsFoESupported
            };
            // A null result from GetDictObjects counts as empty; objects of zero bit length are
            // skipped, and an object is read-only when its Write flag is clear.
            foreach (ECATDictObject obj in slave.GetDictObjects(ECATDictObjectFilter.Any) ?? new ECATDictObject[0])
            {
                if (obj.BitLen > 0)
                    cfg.Objects.Add(new EtherCAT_Master_SDK.EcObject { Index = (ushort)obj.Index, SubIndex = (byte)obj.SubIndexAsInt, BitLen = obj.BitLen, ReadOnly = (obj.Flags & ECATDictObjectFlags.Write) == 0 });
            }
            foreach (ECATPDO pdo in slave.PDOList)
            {
                // Entries with index 0 are padding gaps and map no object; the rest follow the
                // dictionary objects with Pdo set.
                foreach (ECATPDOEntry entry in pdo.PDOEntriesList.Where(e => e.Index != 0))
                    cfg.Objects.Add(new EtherCAT_Master_SDK.EcObject { Index = (ushort)entry.Index, SubIndex = (byte)entry.SubIndex, BitLen = entry.BitLen, Pdo = true });
            }
            // A slot whose module ident is 0 has no module assigned, so it adds nothing.
            foreach (ECATSlot slot in slave.Slots.Where(s => s.AssignedModuleIdent != 0))
                cfg.Modules.Add(slot.AssignedModuleIdent);
            foreach (ECATCoeInitCmd cmd in slave.CoeInitCmdList)
            {
                // Transitions holds the name of each ECATCoeTransition flag set in cmd.Transition,
                // NONE excluded, in the enum's declared order.
                cfg.InitCmds.Add(new EtherCAT_Master_SDK.EcInitCmd
                {
                    Transitions = Enum.GetValues(typeof(ECATCoeTransition)).Cast<ECATCoeTransition>().Where(t => t != ECATCoeTransition.NONE && (cmd.Transition & t) != 0).Select(t => t.ToString()).ToArray(),
                    Index = (ushort)cmd.Index,
                    SubIndex = (byte)cmd.SubIndex,
                    Data = cmd.Data,
                    Comment = cmd.Comment
                });
            }
            return cfg;
        }

        internal static TDebugLog ToTDebugLog(EtherCAT_Master_SDK.EcDebugLog log)
        {
            return new TDebugLog { timestamp = log.timestamp, mask = log.mask, text = log.text };
        }

        internal static TInitCmdLog ToTInitCmdLog(EtherCAT_Master_SDK.EcInitCmdLog log)
        {
            // log.transition must name an ENIFile.TransitionType member, or Enum.Parse throws;
            // log.data must be non-null, since its length fills datalen.
            return new TInitCmdLog
            {
                timestamp = log.timestamp,
                result = (ECATInitCmdResult)log.result,
                transition = (int)Enum.Parse(typeof(ENIFile.TransitionType), log.transition),
                type = log.coe ? ECATInitCmdType.CoE : ECATInitCmdType.EtherCAT,
                slavePhyAddress = log.slavePhyAddress,
                datalen = (ushort)log.data.Length,
                data = log.data,
                comment = log.comment,
                info = new TInitCmdInfo
                {
                    plain = new TInitCmdPlain { cmd = log.cmd, adp = log.adp, ado = log.ado },
                    coe = new TInitCmdCoE { index = log.index, subindex = log.subindex, css = log.css }
                }
            };
        }
    }
}

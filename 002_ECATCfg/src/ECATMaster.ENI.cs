using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ENIFile;

namespace ECATCfg
{
    // ENI part of ECATMaster: validation and generation of the EtherCAT Network Information for
    // the master and its enabled slaves.
    public partial class ECATMaster
    {
        const string ENI_VERSION = "1.3";

        /// <summary>
        /// Logical address of the first process data command.
        /// </summary>
        const uint PROCESS_DATA_LOG_ADDR = 0x01000000;

        /// <summary>
        /// Logical address of the mailbox state area, one bit per slave with a mailbox state FMMU
        /// (the slave's StatusBitAddr counts from it).
        /// </summary>
        const uint MAILBOX_STATE_LOG_ADDR = 0x09000000;

        /// <summary>
        /// Bytes of EtherCAT datagrams in one Ethernet frame, and the header and working counter
        /// bytes of each datagram.
        /// </summary>
        const int MAX_FRAME_DATA = 1486;
        const int DATAGRAM_OVERHEAD = 12;

        /// <summary>
        /// Frames and MAC addresses the master's EoE switch holds.
        /// </summary>
        const int EOE_MAX_FRAMES = 32;
        const int EOE_MAX_MACS = 32;

        static readonly byte[] s_broadcastMAC = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
        static readonly byte[] s_sourceMAC = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        static readonly byte[] s_etherType = { 0x88, 0xA4 };

        static readonly string[] s_statesProcessData = { "SAFEOP", "OP" };
        static readonly string[] s_statesMailbox = { "PREOP", "SAFEOP", "OP" };

        string m_localENIFileName;

        /// <summary>
        /// Get/Set the ENI file that WriteENIForLocalMaster writes for a local (or gateway) master;
        /// by default ECATCfg\&lt;master name&gt;.xml in the temporary folder.
        /// </summary>
        public string LocalENIFileName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_localENIFileName))
                    return m_localENIFileName;
                return Path.Combine(Path.GetTempPath(), "ECATCfg", m_name + ".xml");
            }
            set { m_localENIFileName = value; }
        }

        /// <summary>
        /// Checks the enabled slaves: the modules their slots need, and that no two of them have
        /// the same physical address. Returns the first fault (with the slave, and the control of
        /// the slave's page that edits it), or an error with Code Success.
        /// </summary>
        public ECATError Validate()
        {
            Dictionary<ushort, ECATSlave> physAddrs = new Dictionary<ushort, ECATSlave>();
            foreach (ECATSlave slave in GetAllEnabledSlaves())
            {
                if (slave.Invisible)
                    continue;

                ECATSlave other;
                if (physAddrs.TryGetValue(slave.PhysAddr, out other))
                {
                    return new ECATError(ECATErrorCode.ERROR_DUPLICATE_PHYSADDR, slave, "PhysAddr", slave.PhysAddr,
                        string.Format("Slave '{0}': physical address {1} is used by slave '{2}' too", slave.Name, slave.PhysAddr, other.Name), "tabGeneral", null);
                }
                physAddrs.Add(slave.PhysAddr, slave);

                ECATSlot slot = slave.ValidateSlots();
                if (slot != null)
                {
                    return new ECATError(ECATErrorCode.ERROR_SLOT_MIN_INSTANCES, slave, "AssignedModuleIdent", slot.AssignedModuleIdent,
                        string.Format("Slave '{0}': slot '{1}' needs at least {2} module(s)", slave.Name, slot.Name, slot.MinInstances), "treeSlots", slot);
                }
            }

            return new ECATError(ECATErrorCode.Success, this, null, null, null, null, null);
        }

        /// <summary>
        /// Builds the ENI of the master (call Validate first). It lays out the cyclic frames: the
        /// FMMUs of the enabled slaves get logical addresses and their PDO entries bit offsets in
        /// the process images (ProcBitOffs, and FullNameUnique as the variable name).
        /// </summary>
        public ENIFile.EtherCATConfig GenerateENI()
        {
            return GenerateENI(false);
        }

        /// <summary>
        /// Validates the configuration and writes its ENI to LocalENIFileName, for the local master
        /// to start with. The slaves' init commands read their identity even where it is not
        /// checked, so that the init command logs show it.
        /// </summary>
        public ECATError WriteENIForLocalMaster()
        {
            ECATError err = Validate();
            if (err.Code != ECATErrorCode.Success)
                return err;

            string fileName = LocalENIFileName;
            try
            {
                EtherCATConfig eni = GenerateENI(true);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(fileName, settings))
                {
                    new XmlSerializer(typeof(EtherCATConfig)).Serialize(writer, eni);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return new ECATError(ECATErrorCode.ERROR_WRITE_ENI, this, "LocalENIFileName", fileName,
                    string.Format("Cannot write the ENI file '{0}': {1}", fileName, ex.Message), null, null);
            }

            return err;
        }

        private EtherCATConfig GenerateENI(bool alwaysReadIdentInfo)
        {
            ECATSlave[] allSlaves = GetAllEnabledSlaves();
            ECATSlave[] slaves = allSlaves.Where(item => !item.Invisible).ToArray();
            ECATSlave refClock = GetDCRefClockSlave();

            // The layout of an earlier generation is cleared.
            ECATSyncUnit.s_defaultSyncUnit.ProcessingOrder = int.MaxValue;
            foreach (ECATSyncUnit su in m_syncUnitsList)
                su.ProcessingOrder = int.MaxValue;
            foreach (ECATSlave slave in slaves)
            {
                foreach (ECATFmmu fmmu in slave.FmmuList)
                {
                    fmmu.LogStartAddress = 0;
                    fmmu.LogStartBit = 0;
                }
                foreach (ECATPDOEntry entry in slave.PDOList.SelectMany(pdo => pdo.PDOEntriesList))
                {
                    entry.ProcBitOffs = 0;
                    entry.FullNameUnique = null;
                }
            }

            // Cyclic data units of the slaves, in frame order
            ECATTask defaultTask = new ECATTask("Default", GetDefaultTaskCycleTime(), 0);
            List<ENIFrameAllocItem> allocList = new List<ENIFrameAllocItem>();
            List<ECATFmmu> mailboxFmmus = new List<ECATFmmu>();
            foreach (ECATSlave slave in slaves)
                slave.GetAllocationUnits(defaultTask, allocList, mailboxFmmus);

            for (int i = 0; i < mailboxFmmus.Count; i++)
            {
                mailboxFmmus[i].LogStartAddress = MAILBOX_STATE_LOG_ADDR + (uint)(i / 8);
                mailboxFmmus[i].LogStartBit = i % 8;
            }
            int mailboxStatesBytes = Utils.BitToByte(mailboxFmmus.Count);

            // One Cyclic per task with data (the default task always), one command per sync unit
            // and command type, laid out one after the other in the logical space and in the
            // process images.
            uint logAddr = PROCESS_DATA_LOG_ADDR;
            int inputsSize = 0;
            int outputsSize = 0;
            HashSet<ECATSyncManager> mappedSms = new HashSet<ECATSyncManager>();
            List<EtherCATConfigConfigCyclic> cyclicList = new List<EtherCATConfigConfigCyclic>();
            List<ECATTask> tasks = new List<ECATTask> { defaultTask };
            tasks.AddRange(m_tasksList);
            foreach (ECATTask task in tasks)
            {
                List<ENIFrameAllocItem> taskItems = allocList.Where(item => item.Task == task).ToList();
                if (task != defaultTask && taskItems.Count == 0)
                    continue;

                List<EtherCATConfigConfigCyclicFrameCmd> cmds = new List<EtherCATConfigConfigCyclicFrameCmd>();
                if (task == defaultTask && refClock != null)
                {
                    // The reference clock's system time goes to all other slaves.
                    cmds.Add(new EtherCATConfigConfigCyclicFrameCmd
                    {
                        State = s_statesMailbox, Comment = "DC reference clock", Cmd = (int)ECATCmd.FRMW,
                        Adp = refClock.PhysAddr, AdpSpecified = true, Ado = (int)ESCReg.DCSystemTime, AdoSpecified = true,
                        DataLength = 8, DataLengthSpecified = true, Cnt = slaves.Length, CntSpecified = true
                    });
                }

                foreach (IGrouping<ECATSyncUnit, ENIFrameAllocItem> suItems in taskItems.GroupBy(item => item.SyncUnit).OrderBy(group => group.Key.ProcessingOrder))
                {
                    foreach (ECATCmd cmd in new[] { ECATCmd.LRD, ECATCmd.LRW, ECATCmd.LWR })
                    {
                        List<ENIFrameAllocItem> cmdItems = suItems.Where(item => item.Cmd == cmd).ToList();
                        EtherCATConfigConfigCyclicFrameCmd frameCmd = AllocCyclicCmd(cmd, suItems.Key, cmdItems, mappedSms, ref logAddr, ref inputsSize, ref outputsSize);
                        if (frameCmd != null)
                            cmds.Add(frameCmd);
                    }
                }

                if (task == defaultTask)
                {
                    if (mailboxStatesBytes != 0)
                    {
                        cmds.Add(new EtherCATConfigConfigCyclicFrameCmd
                        {
                            State = s_statesMailbox, Comment = "mailbox state", Cmd = (int)ECATCmd.LRD,
                            Addr = (int)MAILBOX_STATE_LOG_ADDR, AddrSpecified = true,
                            DataLength = mailboxStatesBytes, DataLengthSpecified = true, Cnt = mailboxFmmus.Count, CntSpecified = true
                        });
                    }
                    cmds.Add(new EtherCATConfigConfigCyclicFrameCmd
                    {
                        State = s_statesMailbox, Comment = "AL status", Cmd = (int)ECATCmd.BRD,
                        Adp = 0, AdpSpecified = true, Ado = (int)ESCReg.ALStatus, AdoSpecified = true,
                        DataLength = 2, DataLengthSpecified = true, Cnt = slaves.Length, CntSpecified = true
                    });
                }

                cyclicList.Add(new EtherCATConfigConfigCyclic
                {
                    Comment = "Task " + task.TaskId,
                    CycleTime = task.CycleTime, CycleTimeSpecified = true,
                    Priority = task.Priority, PrioritySpecified = true,
                    TaskId = task.TaskId,
                    Frame = SplitIntoFrames(cmds)
                });
            }

            // Process image: the PDO entries of the mapped SMs, with unique names
            List<VariableType> inputs = new List<VariableType>();
            List<VariableType> outputs = new List<VariableType>();
            HashSet<string> names = new HashSet<string>();
            foreach (ECATSlave slave in slaves)
            {
                foreach (ECATPDO pdo in slave.GetSortedPDOList().Where(item => item.Sm != null && mappedSms.Contains(item.Sm)))
                {
                    foreach (ECATPDOEntry entry in pdo.PDOEntriesList.Where(item => !item.IsPadding))
                    {
                        string name = entry.FullName;
                        for (int suffix = 2; names.Contains(name); suffix++)
                            name = entry.FullName + "_" + suffix;
                        names.Add(name);
                        entry.FullNameUnique = name;

                        VariableType variable = entry.GetENIVariable();
                        variable.Name = name;
                        (entry.IsInput ? inputs : outputs).Add(variable);
                    }
                }
            }

            // Master and slaves
            int defaultTaskCycleTimeUs = GetDefaultTaskCycleTime();
            int inputShiftTimeNs = GetInputsShiftTime(null);

            EtherCATConfigConfigMaster masterCfg = new EtherCATConfigConfigMaster();
            masterCfg.Info = new EtherCATConfigConfigMasterInfo { Name = m_name, Destination = s_broadcastMAC, Source = s_sourceMAC, EtherType = s_etherType };
            if (mailboxStatesBytes != 0)
                masterCfg.MailboxStates = new EtherCATConfigConfigMasterMailboxStates { StartAddr = (int)MAILBOX_STATE_LOG_ADDR, Count = mailboxStatesBytes };
            if (m_EoE_enable)
                masterCfg.EoE = new EtherCATConfigConfigMasterEoE { MaxPorts = slaves.Count(item => item.EoE_enable), MaxFrames = EOE_MAX_FRAMES, MaxMACs = EOE_MAX_MACS };
            masterCfg.InitCmds = GenerateENIMasterInitCmds(slaves.Length, refClock != null);

            EtherCATConfig eni = new EtherCATConfig();
            eni.Version = ENI_VERSION;
            eni.Config = new EtherCATConfigConfig();
            eni.Config.Master = masterCfg;
            eni.Config.Slave = allSlaves.Select(slave => slave.GenerateENISlaveCfg(slave == refClock, defaultTaskCycleTimeUs, inputShiftTimeNs, alwaysReadIdentInfo)).ToArray();
            eni.Config.Cyclic = cyclicList.ToArray();
            eni.Config.ProcessImage = new EtherCATConfigConfigProcessImage
            {
                Inputs = new ProcessImageType { ByteSize = inputsSize, Variable = inputs.ToArray() },
                Outputs = new ProcessImageType { ByteSize = outputsSize, Variable = outputs.ToArray() }
            };
            return eni;
        }

        /// <summary>
        /// Lays out one cyclic command: its FMMUs (those with data) one after the other from
        /// logAddr, and its data in the outputs image (LWR, LRW) and the inputs image (LRD, LRW),
        /// which gives the bit offsets of the PDO entries. The working counter counts each slave
        /// once per read and twice per write. Returns null when no FMMU has data.
        /// </summary>
        private static EtherCATConfigConfigCyclicFrameCmd AllocCyclicCmd(ECATCmd cmd, ECATSyncUnit su, List<ENIFrameAllocItem> items, HashSet<ECATSyncManager> mappedSms,
            ref uint logAddr, ref int inputsSize, ref int outputsSize)
        {
            uint startAddr = logAddr;
            HashSet<ECATSlave> reading = new HashSet<ECATSlave>();
            HashSet<ECATSlave> writing = new HashSet<ECATSlave>();
            foreach (ENIFrameAllocItem item in items)
            {
                List<ECATSyncManager> sms = item.Slave.GetFmmuSyncManagers(item.Fmmu);
                if (sms.Count == 0)
                    continue;

                int physStart = sms.Min(sm => (int)sm.StartAddress);
                int length = sms.Max(sm => sm.StartAddress + sm.Length) - physStart;
                int imageByte = (item.IsInput ? inputsSize : outputsSize) + (int)(logAddr - startAddr);

                item.Fmmu.LogStartAddress = logAddr;
                item.Fmmu.LogStartBit = 0;
                foreach (ECATSyncManager sm in sms)
                {
                    mappedSms.Add(sm);
                    uint bitOffs = (uint)Utils.ByteToBit(imageByte + sm.StartAddress - physStart);
                    foreach (ECATPDO pdo in item.Slave.GetSortedPDOList().Where(pdo => pdo.Sm == sm))
                    {
                        foreach (ECATPDOEntry entry in pdo.PDOEntriesList)
                        {
                            entry.ProcBitOffs = bitOffs;
                            bitOffs += (uint)entry.BitLen;
                        }
                    }
                }
                (item.IsInput ? reading : writing).Add(item.Slave);
                logAddr += (uint)length;
            }

            int dataLength = (int)(logAddr - startAddr);
            if (dataLength == 0)
                return null;

            EtherCATConfigConfigCyclicFrameCmd frameCmd = new EtherCATConfigConfigCyclicFrameCmd
            {
                State = s_statesProcessData,
                Comment = "sync unit " + su.Name,
                Cmd = (int)cmd,
                Addr = (int)startAddr, AddrSpecified = true,
                DataLength = dataLength, DataLengthSpecified = true,
                Cnt = reading.Count + 2 * writing.Count, CntSpecified = true
            };
            if (cmd != ECATCmd.LWR)
            {
                frameCmd.InputOffs = inputsSize;
                frameCmd.InputOffsSpecified = true;
                inputsSize += dataLength;
            }
            if (cmd != ECATCmd.LRD)
            {
                frameCmd.OutputOffs = outputsSize;
                frameCmd.OutputOffsSpecified = true;
                outputsSize += dataLength;
            }
            return frameCmd;
        }

        /// <summary>
        /// Starts a new frame where the next command would not fit in the current one.
        /// </summary>
        private static EtherCATConfigConfigCyclicFrame[] SplitIntoFrames(List<EtherCATConfigConfigCyclicFrameCmd> cmds)
        {
            List<EtherCATConfigConfigCyclicFrame> frames = new List<EtherCATConfigConfigCyclicFrame>();
            List<EtherCATConfigConfigCyclicFrameCmd> frameCmds = new List<EtherCATConfigConfigCyclicFrameCmd>();
            int frameSize = 0;
            foreach (EtherCATConfigConfigCyclicFrameCmd cmd in cmds)
            {
                int size = cmd.DataLength + DATAGRAM_OVERHEAD;
                if (frameCmds.Count != 0 && frameSize + size > MAX_FRAME_DATA)
                {
                    frames.Add(new EtherCATConfigConfigCyclicFrame { Cmd = frameCmds.ToArray() });
                    frameCmds.Clear();
                    frameSize = 0;
                }
                frameCmds.Add(cmd);
                frameSize += size;
            }
            if (frameCmds.Count != 0)
                frames.Add(new EtherCATConfigConfigCyclicFrame { Cmd = frameCmds.ToArray() });
            return frames.ToArray();
        }

        /// <summary>
        /// Broadcast commands of IP, before those of the slaves: clear all FMMUs and SMs, set the
        /// ECAT event mask and, when a slave is the DC reference clock, reset the DC speed counter
        /// and filters.
        /// </summary>
        private static ECatCmdType[] GenerateENIMasterInitCmds(int slavesCount, bool dcInUse)
        {
            TransitionType[] transIP = { TransitionType.IP };
            List<ECatCmdType> cmds = new List<ECatCmdType>();
            cmds.Add(new ECatCmdType(transIP, "clear FMMUs", (int)EcCmdType.BWR, 0, (int)ESCReg.FMMU0, slavesCount, 3,
                new byte[ENIConstants.FMMU_size * ENIConstants.FMMURegs.Length], null, null, 0, null, ECatCmdTypeValidateType.Unset));
            cmds.Add(new ECatCmdType(transIP, "clear SMs", (int)EcCmdType.BWR, 0, (int)ESCReg.SM0, slavesCount, 3,
                new byte[ENIConstants.SM_size * ENIConstants.SMRegs.Length], null, null, 0, null, ECatCmdTypeValidateType.Unset));
            cmds.Add(new ECatCmdType(transIP, "set ECAT event mask", (int)EcCmdType.BWR, 0, (int)ESCReg.ECATEventMask, slavesCount, 3,
                ENIConstants.ECATEventMask_Reset, null, null, 0, null, ECatCmdTypeValidateType.Unset));
            if (dcInUse)
            {
                cmds.Add(new ECatCmdType(transIP, "reset DC speed counter", (int)EcCmdType.BWR, 0, (int)ESCReg.DCSpeedCntStart, slavesCount, 3,
                    ENIConstants.DCSpeedCnt_Reset, null, null, 0, null, ECatCmdTypeValidateType.Unset));
                cmds.Add(new ECatCmdType(transIP, "reset DC filters", (int)EcCmdType.BWR, 0, (int)ESCReg.DCSysTimeDiffFilter, slavesCount, 3,
                    ENIConstants.DCSysTimeDiffFilter_DCSpeedCntFilter_Reset, null, null, 0, null, ECatCmdTypeValidateType.Unset));
            }
            return cmds.ToArray();
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using ENIFile;

namespace ECATCfg
{
    // ENI init commands of a slave: the EtherCAT (not mailbox) commands the master sends to it in
    // the state transitions.
    public partial class ECATSlave
    {
        const int ENI_CMD_RETRIES = 3;

        /// <summary>
        /// Bit of the SM status register that is set while the input mailbox is full.
        /// </summary>
        const int MBOX_FULL_STATUS_BIT = 3;

        /// <summary>
        /// Busy bit of the EEPROM control/status register, as a mask over its two bytes.
        /// </summary>
        static readonly byte[] s_EEPROMBusyMask = { 0x00, 0x80 };

        static readonly TransitionType[] s_transIP = { TransitionType.IP };
        static readonly TransitionType[] s_transPS = { TransitionType.PS };
        static readonly TransitionType[] s_transSO = { TransitionType.SO };
        static readonly TransitionType[] s_transOS = { TransitionType.OS };
        static readonly TransitionType[] s_transToPreop = { TransitionType.SP, TransitionType.OP };
        static readonly TransitionType[] s_transFromSafeop = { TransitionType.SP, TransitionType.SI, TransitionType.OP, TransitionType.OI };
        static readonly TransitionType[] s_transIB = { TransitionType.IB };

        /// <summary>
        /// The init commands in the order the master sends them: in IP the station address, the
        /// identity checks (read from the EEPROM), the watchdogs, the mailbox SMs and the mailbox
        /// state FMMU; in PS the process data SMs and FMMUs (the FMMUs the frame layout gave a
        /// logical address) and, with dc, the DC cycle times and activation; then the AL state
        /// request and check of each transition. Addressing is by auto-increment address until
        /// the station address is set, then by physical address.
        /// </summary>
        /// <param name="dc">DC settings of the slave, null when it does not use DC</param>
        /// <param name="alwaysReadIdentInfo">Read the identity values that are not checked too</param>
        private ENIFile.ECatCmdType[] GenerateENISlaveInitCmds(ENIFile.EtherCATConfigConfigSlaveDC dc, bool alwaysReadIdentInfo)
        {
            List<ECatCmdType> cmds = new List<ECatCmdType>();
            int adp = m_physAddr;

            // Init -> PreOp
            cmds.Add(ENIWriteCmd(s_transIP, "set physical address", EcCmdType.APWR, m_autoIncrAddr, ESCReg.StationAddress, Utils.ToByteArray(m_physAddr)));
            AddENIIdentityCmds(cmds, alwaysReadIdentInfo);
            if (m_WatchdogMultiplierSet)
                cmds.Add(ENIWriteCmd(s_transIP, "set watchdog divider", EcCmdType.FPWR, adp, ESCReg.WatchdogDivider, Utils.ToByteArray(m_WatchdogMultiplierValue)));
            if (m_WatchdogPDISet)
                cmds.Add(ENIWriteCmd(s_transIP, "set PDI watchdog", EcCmdType.FPWR, adp, ESCReg.WatchdogPDI, Utils.ToByteArray(m_WatchdogPDIValue)));
            if (m_WatchdogSMSet)
                cmds.Add(ENIWriteCmd(s_transIP, "set SM watchdog", EcCmdType.FPWR, adp, ESCReg.WatchdogSM, Utils.ToByteArray(m_WatchdogSMValue)));

            ECATSyncManager mboxIn = null;
            foreach (ECATSyncManager sm in m_syncManagersList.Where(item => item.Type == ECATSyncManType.MBoxOut || item.Type == ECATSyncManType.MBoxIn))
            {
                if (sm.Type == ECATSyncManType.MBoxIn)
                    mboxIn = sm;
                cmds.Add(ENIWriteCmd(s_transIP, "set SM" + sm.ID + " (mailbox)", EcCmdType.FPWR, adp, ENIConstants.SMRegs[sm.ID],
                    GetENISMRegData(sm.StartAddress, sm.Length, sm.GetCtrlByteValue(), sm.Enable)));
            }

            for (int i = 0; i < m_FmmuList.Count; i++)
            {
                ECATFmmu fmmu = m_FmmuList[i];
                if (fmmu.Type == ECATFmmuType.MBoxState && mboxIn != null && fmmu.LogStartAddress != 0)
                {
                    // One bit of the mailbox state area mirrors the mailbox-full bit of the SM status.
                    ushort physAddr = (ushort)((int)ENIConstants.SMRegs[mboxIn.ID] + ENIConstants.SM_StatusRegOfs);
                    cmds.Add(ENIWriteCmd(s_transIP, "set FMMU" + i + " (mailbox state)", EcCmdType.FPWR, adp, ENIConstants.FMMURegs[i],
                        GetENIFmmuRegData(fmmu.LogStartAddress, 1, fmmu.LogStartBit, fmmu.LogStartBit, physAddr, MBOX_FULL_STATUS_BIT, true)));
                }
            }
            AddENIStateCmds(cmds, s_transIP, "PREOP", ENIConstants.AL_PREOP, ENIConstants.AL_PREOP_CHK, ENIConstants.ALStateErrMask_CHK, m_timeout1_IP);

            // PreOp -> SafeOp
            foreach (ECATSyncManager sm in m_syncManagersList.Where(item => item.Type == ECATSyncManType.Outputs || item.Type == ECATSyncManType.Inputs))
            {
                cmds.Add(ENIWriteCmd(s_transPS, "set SM" + sm.ID + " (" + sm.Type.ToString().ToLower() + ")", EcCmdType.FPWR, adp, ENIConstants.SMRegs[sm.ID],
                    GetENISMRegData(sm.StartAddress, sm.Length, sm.GetCtrlByteValue(), sm.Enable)));
            }
            for (int i = 0; i < m_FmmuList.Count; i++)
            {
                ECATFmmu fmmu = m_FmmuList[i];
                if (fmmu.Type == ECATFmmuType.MBoxState || fmmu.LogStartAddress == 0)
                    continue;

                List<ECATSyncManager> sms = GetFmmuSyncManagers(fmmu);
                int physStart = sms.Min(item => (int)item.StartAddress);
                int length = sms.Max(item => item.StartAddress + item.Length) - physStart;
                cmds.Add(ENIWriteCmd(s_transPS, "set FMMU" + i + " (" + fmmu.Type.ToString().ToLower() + ")", EcCmdType.FPWR, adp, ENIConstants.FMMURegs[i],
                    GetENIFmmuRegData(fmmu.LogStartAddress, length, 0, 7, (ushort)physStart, 0, fmmu.Type == ECATFmmuType.Inputs)));
            }

            byte[] assignActivate = (dc != null) ? GetCyclicUnitInitCmdData() : null;
            if (assignActivate != null)
            {
                // The SYNC1 register counts from the SYNC0 pulse, as dc.CycleTime1 does.
                byte[] cycleTimes = Utils.ToByteArray((uint)dc.CycleTime0).Concat(Utils.ToByteArray((uint)dc.CycleTime1)).ToArray();
                cmds.Add(ENIWriteCmd(s_transPS, "set DC cycle times", EcCmdType.FPWR, adp, ESCReg.DCSync0CycleTime, cycleTimes));
                cmds.Add(ENIWriteCmd(s_transPS, "activate DC", EcCmdType.FPWR, adp, ESCReg.DCCyclicUnitControl, assignActivate));
            }
            AddENIStateCmds(cmds, s_transPS, "SAFEOP", ENIConstants.AL_SAFEOP, ENIConstants.AL_SAFEOP_CHK, ENIConstants.ALStateErrMask_CHK, m_timeout2_PS_SO);

            // SafeOp -> Op, and back
            AddENIStateCmds(cmds, s_transSO, "OP", ENIConstants.AL_OP, ENIConstants.AL_OP_CHK, ENIConstants.ALStateErrMask_CHK, m_timeout2_PS_SO);
            AddENIStateCmds(cmds, s_transOS, "SAFEOP", ENIConstants.AL_SAFEOP, ENIConstants.AL_SAFEOP_CHK, ENIConstants.ALStateMask_CHK, m_timeout4_OS);
            if (assignActivate != null)
                cmds.Add(ENIWriteCmd(s_transFromSafeop, "deactivate DC", EcCmdType.FPWR, adp, ESCReg.DCActivation, new byte[] { 0x00 }));
            AddENIStateCmds(cmds, s_transToPreop, "PREOP", ENIConstants.AL_PREOP, ENIConstants.AL_PREOP_CHK, ENIConstants.ALStateMask_CHK, m_timeout3_P_I);

            // Init <-> Boot: the bootstrap mailbox takes the place of the mailbox SMs
            List<TransitionType> toInit = new List<TransitionType> { TransitionType.PI, TransitionType.SI, TransitionType.OI };
            ECATSyncManager mboxOut = m_syncManagersList.Find(item => item.Type == ECATSyncManType.MBoxOut);
            if (m_bootMailboxCfg && mboxOut != null && mboxIn != null)
            {
                cmds.Add(ENIWriteCmd(s_transIB, "set SM" + mboxOut.ID + " (boot mailbox)", EcCmdType.FPWR, adp, ENIConstants.SMRegs[mboxOut.ID],
                    GetENISMRegData(m_bootMailboxOutAddr, m_bootMailboxOutSize, mboxOut.GetCtrlByteValue(), true)));
                cmds.Add(ENIWriteCmd(s_transIB, "set SM" + mboxIn.ID + " (boot mailbox)", EcCmdType.FPWR, adp, ENIConstants.SMRegs[mboxIn.ID],
                    GetENISMRegData(m_bootMailboxInAddr, m_bootMailboxInSize, mboxIn.GetCtrlByteValue(), true)));
                AddENIStateCmds(cmds, s_transIB, "BOOT", ENIConstants.AL_BOOT, ENIConstants.AL_BOOT_CHK, ENIConstants.ALStateErrMask_CHK, m_timeout1_IP);
                toInit.Add(TransitionType.BI);
            }

            // Back to Init: the check reads the AL status alone
            cmds.Add(ENIWriteCmd(toInit.ToArray(), "set device state to INIT", EcCmdType.FPWR, adp, ESCReg.ALControl, new byte[] { ENIConstants.AL_INIT, 0x00 }));
            cmds.Add(ENIReadCmd(toInit.ToArray(), "check device state for INIT", EcCmdType.FPRD, adp, ESCReg.ALStatus, ENIConstants.AL_INIT_CHK.Length,
                ENIConstants.AL_INIT_CHK, ENIConstants.ALStateMask, m_timeout3_P_I));

            return cmds.ToArray();
        }

        /// <summary>
        /// In IP, for each identity value that is checked (or, with alwaysReadIdentInfo, each one):
        /// an EEPROM read request, a wait until the EEPROM is not busy, and the read of the value,
        /// validated against the device template when it is checked (the revision through the
        /// word CheckRevisionNo names). The EEPROM is taken by ECAT before and given back to the
        /// PDI after.
        /// </summary>
        private void AddENIIdentityCmds(List<ECatCmdType> cmds, bool alwaysReadIdentInfo)
        {
            uint revisionMask = m_checkRevisionNo == RevisionNoCheckType.LW_EQ ? 0x0000FFFFu
                : m_checkRevisionNo == RevisionNoCheckType.HW_EQ ? 0xFFFF0000u : 0xFFFFFFFFu;
            var identity = new[]
            {
                new { Reg = EEPROMRegs.VendorId, Name = "vendor id", Check = m_checkVendorID, Value = m_template.VendorID, Mask = 0xFFFFFFFFu },
                new { Reg = EEPROMRegs.ProductCode, Name = "product code", Check = m_checkProductCode, Value = m_template.ProductCode, Mask = 0xFFFFFFFFu },
                new { Reg = EEPROMRegs.RevisionNo, Name = "revision number", Check = m_checkRevisionNo != RevisionNoCheckType.NONE, Value = m_template.RevisionNo, Mask = revisionMask },
                new { Reg = EEPROMRegs.SerialNo, Name = "serial number", Check = m_checkSerialNo, Value = m_template.SerialNo, Mask = 0xFFFFFFFFu },
            };

            int adp = m_physAddr;
            bool eepromTaken = false;
            foreach (var item in identity)
            {
                if (!item.Check && !alwaysReadIdentInfo)
                    continue;

                if (!eepromTaken)
                {
                    cmds.Add(ENIWriteCmd(s_transIP, "set EEPROM access to ECAT", EcCmdType.FPWR, adp, ESCReg.EEPROMConfig, ENIConstants.EEPROMToECAT));
                    eepromTaken = true;
                }
                cmds.Add(ENIWriteCmd(s_transIP, "request " + item.Name + " from EEPROM", EcCmdType.FPWR, adp, ESCReg.EEPROMControl, EEPROMReadRegData(item.Reg)));
                cmds.Add(ENIReadCmd(s_transIP, "wait for EEPROM", EcCmdType.FPRD, adp, ESCReg.EEPROMControl, 2, new byte[] { 0x00, 0x00 }, s_EEPROMBusyMask, m_timeout1_IP));
                if (item.Check)
                    cmds.Add(ENIReadCmd(s_transIP, "check " + item.Name, EcCmdType.FPRD, adp, ESCReg.EEPROMData, 4,
                        Utils.ToByteArray(item.Value & item.Mask), Utils.ToByteArray(item.Mask), m_timeout1_IP));
                else
                    cmds.Add(ENIReadCmd(s_transIP, "read " + item.Name, EcCmdType.FPRD, adp, ESCReg.EEPROMData, 4, null, null, 0));
            }

            if (eepromTaken)
                cmds.Add(ENIWriteCmd(s_transIP, "set EEPROM access to PDI", EcCmdType.FPWR, adp, ESCReg.EEPROMConfig, ENIConstants.EEPROMToPDI));
        }

        /// <summary>
        /// The AL control write of a state and the check of the AL status (and status code) that
        /// waits for it; mask says whether the error bit must be clear too.
        /// </summary>
        private void AddENIStateCmds(List<ECatCmdType> cmds, TransitionType[] transitions, string stateName, byte state, byte[] check, byte[] mask, int timeoutMs)
        {
            cmds.Add(ENIWriteCmd(transitions, "set device state to " + stateName, EcCmdType.FPWR, m_physAddr, ESCReg.ALControl, new byte[] { state, 0x00 }));
            cmds.Add(ENIReadCmd(transitions, "check device state for " + stateName, EcCmdType.FPRD, m_physAddr, ESCReg.ALStatus, check.Length, check, mask, timeoutMs));
        }

        /// <summary>
        /// The SMs of the type of an FMMU (outputs or inputs) whose PDOs belong to its sync unit.
        /// When the slave has several FMMUs of that type and sync unit, the n-th one takes the n-th
        /// SM and the last one the rest.
        /// </summary>
        internal List<ECATSyncManager> GetFmmuSyncManagers(ECATFmmu fmmu)
        {
            ECATSyncManType smType = (fmmu.Type == ECATFmmuType.Outputs) ? ECATSyncManType.Outputs : ECATSyncManType.Inputs;
            List<ECATSyncManager> sms = m_syncManagersList.Where(sm => sm.Type == smType && sm.Length != 0
                && m_PDOList.Any(pdo => pdo.Sm == sm && pdo.Su == fmmu.Su)).ToList();

            List<ECATFmmu> siblings = m_FmmuList.Where(item => item.Type == fmmu.Type && item.Su == fmmu.Su).ToList();
            int idx = siblings.IndexOf(fmmu);
            if (idx >= sms.Count)
                return new List<ECATSyncManager>();
            if (idx < siblings.Count - 1)
                return new List<ECATSyncManager> { sms[idx] };
            return sms.GetRange(idx, sms.Count - idx);
        }

        /// <summary>
        /// The 8 bytes of an SM register set: start, length, control, status, activate, PDI
        /// control. An SM without length is not activated.
        /// </summary>
        private static byte[] GetENISMRegData(ushort start, ushort length, byte ctrl, bool enable)
        {
            byte[] data = new byte[ENIConstants.SM_size];
            Utils.ToByteArray(start).CopyTo(data, 0);
            Utils.ToByteArray(length).CopyTo(data, 2);
            data[4] = ctrl;
            data[6] = (byte)((enable && length != 0) ? 1 : 0);
            return data;
        }

        /// <summary>
        /// The 16 bytes of an FMMU register set: logical start, length, logical start and stop
        /// bit, physical start and start bit, type (1 read, 2 write), activate.
        /// </summary>
        private static byte[] GetENIFmmuRegData(uint logStart, int length, int logStartBit, int logStopBit, ushort physStart, int physStartBit, bool read)
        {
            byte[] data = new byte[ENIConstants.FMMU_size];
            Utils.ToByteArray(logStart).CopyTo(data, 0);
            Utils.ToByteArray((ushort)length).CopyTo(data, 4);
            data[6] = (byte)logStartBit;
            data[7] = (byte)logStopBit;
            Utils.ToByteArray(physStart).CopyTo(data, 8);
            data[10] = (byte)physStartBit;
            data[11] = (byte)(read ? 1 : 2);
            data[12] = 1;
            return data;
        }

        private static ECatCmdType ENIWriteCmd(TransitionType[] transitions, string comment, EcCmdType cmd, int adp, ESCReg ado, byte[] data)
        {
            return new ECatCmdType(transitions, comment, (int)cmd, adp, (int)ado, 1, ENI_CMD_RETRIES, data, null, null, 0, null, ECatCmdTypeValidateType.Unset);
        }

        private static ECatCmdType ENIReadCmd(TransitionType[] transitions, string comment, EcCmdType cmd, int adp, ESCReg ado, int dataLength,
            byte[] validateData, byte[] validateMask, int timeoutMs)
        {
            return new ECatCmdType(transitions, comment, (int)cmd, adp, (int)ado, 1, ENI_CMD_RETRIES, dataLength, validateData, validateMask, timeoutMs, null, ECatCmdTypeValidateType.Unset);
        }
    }
}

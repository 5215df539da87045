using System;
using System.IO;
using System.Linq;
using ECATCfg;
using Xunit;
using static Tests.TestData;

namespace Tests.ECATCfg
{
    /// <summary>
    /// The slave's object model as a caller edits it through ECATFactory: PDO mapping, CoE
    /// start-up list, DC settings, slots with modules, sync units and tasks, PLC variables.
    /// Devices: Drive402.xml (CiA-402 drive with an EDS file) and Coupler.xml (modular coupler).
    /// </summary>
    public class ModelObjectsTests
    {
        const uint Drive = 0x1234, DriveRevision = 0x00020001;
        const uint Coupler = 0x5678, CouplerRevision = 0x00010000;

        /// <summary>
        /// A new project with one master holding one slave of the catalog's device productCode.
        /// </summary>
        static ECATSlave NewSlave(uint productCode, uint revisionNo, out ECATPrj prj)
        {
            var factory = new ECATFactory { CatalogPath = DriveAndCouplerCatalog.Value };
            prj = factory.CreatePrj(Path.GetTempPath());
            ECATMaster master = factory.CreateMaster();
            Assert.True(prj.AddMaster(master));
            ECATSlave slave = factory.CreateSlave(factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(0x999, productCode, revisionNo, null)));
            Assert.True(master.SlavesList.AddSlave(slave));
            prj.ModifiedFlag = false;
            return slave;
        }

        [Fact]
        public void PdoMappingEditsChangeTheSyncManagerData()
        {
            ECATSlave slave = NewSlave(Drive, DriveRevision, out ECATPrj prj);
            ECATFactory factory = prj.Factory;

            ECATPDO tx = slave.FindPDO(0x1A00);
            ECATSyncManager inputs = slave.SyncManagersList.Single(sm => sm.Type == ECATSyncManType.Inputs);
            Assert.Equal("Tx", Convert.ToString(tx.Direction));
            Assert.Same(inputs, tx.Sm);
            Assert.Equal(3, inputs.ID);
            Assert.Equal(0x1000, slave.SyncManagersList.Single(sm => sm.Type == ECATSyncManType.MBoxOut).StartAddress);
            Assert.Equal(128, slave.SyncManagersList.Single(sm => sm.Type == ECATSyncManType.MBoxIn).Length);
            Assert.Equal(16u, inputs.BitLength);

            // Only the mappable objects of the EDS dictionary are offered for a TxPDO.
            ECATDictObject[] txObjs = slave.GetDictObjects(ECATDictObjectFilter.TxPDOObjectsWithoutPDOMapping);
            Assert.Equal(new[] { "Statusword" }, txObjs.Select(o => o.Name));
            Assert.Empty(slave.GetDictObjects(ECATDictObjectFilter.RxPDOObjectsWithoutPDOMapping));
            Assert.Equal(4, slave.GetDictObjects(ECATDictObjectFilter.Any).Length);

            ECATPDOEntry entry = factory.CreatePDOEntryFromDictObj(txObjs[0]);
            Assert.True(tx.AddPDOEntry(entry));
            Assert.Same(tx, entry.ParentPDO);
            Assert.True(entry.IsInput);
            Assert.Equal(slave.Name + ".Inputs.Statusword", entry.FullName);
            Assert.Equal(2, tx.PDOEntriesCount);
            Assert.Equal(32u, inputs.BitLength);
            Assert.Equal(4, inputs.Length);
            Assert.True(prj.ModifiedFlag);

            Assert.True(tx.RemovePDOEntry(entry));
            Assert.False(tx.RemovePDOEntry(entry));
            Assert.Null(entry.ParentPDO);
            Assert.Equal(16u, inputs.BitLength);
            Assert.Same(tx.GetPDOEntry(0), tx.FindPDOEntry(0x6041, 0));

            // The entries of a fixed PDO can not be changed; its gap entry counts in the length.
            ECATPDO rx = slave.FindPDO(0x1600);
            Assert.True(rx.Fixed);
            Assert.Equal(24, rx.BitLen);
            Assert.Throws<InvalidOperationException>(() => rx.PDOEntriesList[0].Index = 0x6042);

            // A new PDO joins the mapping once it has an index and a sync manager.
            ECATPDO added = factory.CreatePDO();
            added.Direction = ECATPDODirection.Tx;
            Assert.True(slave.AddPDO(added));
            Assert.Same(slave, added.Parent);
            added.Index = 0x1A01;
            added.AddPDOEntry(factory.CreatePDOEntryFromDictObj(txObjs[0]));
            Assert.Equal(16u, inputs.BitLength);
            added.Sm = inputs;
            Assert.Equal(32u, inputs.BitLength);
            Assert.Same(added, slave.FindPDO(0x1A01));
        }

        [Fact]
        public void CoeStartupListHoldsTheDeviceCommandAndNewOnes()
        {
            ECATSlave slave = NewSlave(Drive, DriveRevision, out ECATPrj prj);

            // The device's command; no dictionary object describes 0x6060, so the data size
            // gives its type.
            ECATCoeInitCmd esiCmd = slave.CoeInitCmdList.Single();
            Assert.Equal(0x6060, esiCmd.Index);
            Assert.Equal(ECATCoeTransition.PS, esiCmd.Transition);
            Assert.Equal(new byte[] { 0x08 }, esiCmd.Data);
            Assert.Equal("USINT", esiCmd.DataType);
            Assert.Equal("cyclic sync position", esiCmd.Comment);
            Assert.Same(slave, esiCmd.Parent);

            // A command from a dictionary object: its size of zeros, sent on PS.
            ECATCoeInitCmd cmd = prj.Factory.CreateCoeInitCmdFromDictObj(slave.FindDictObject(0x1018, 1));
            Assert.Equal(0x1018, cmd.Index);
            Assert.Equal(1, cmd.SubIndex);
            Assert.Equal("UDINT", cmd.DataType);
            Assert.Equal(32, cmd.BitLen);
            Assert.Equal(new byte[4], cmd.Data);
            Assert.True(slave.InsertCoeInitCmdBefore(cmd, esiCmd));
            Assert.Same(slave, cmd.Parent);
            Assert.Equal(new[] { cmd, esiCmd }, slave.CoeInitCmdList);
            Assert.True(prj.ModifiedFlag);

            prj.ModifiedFlag = false;
            cmd.Transition |= ECATCoeTransition.IP;
            cmd.Data = new byte[] { 0x99, 0x09, 0, 0 };
            Assert.Equal(ECATCoeTransition.IP | ECATCoeTransition.PS, cmd.Transition);
            Assert.True(prj.ModifiedFlag);

            // An empty command has no size until it gets a type.
            ECATCoeInitCmd empty = prj.Factory.CreateCoeInitCmd();
            Assert.Equal(-1, empty.BitLen);
            empty.DataType = "UINT";
            Assert.Equal(16, empty.BitLen);

            Assert.True(slave.RemoveCoeInitCmd(cmd));
            Assert.Null(cmd.Parent);
            Assert.Same(esiCmd, slave.CoeInitCmdList.Single());
        }

        [Fact]
        public void DcOperationModeAssignsItsPdosToTheSyncManager()
        {
            ECATSlave slave = NewSlave(Drive, DriveRevision, out ECATPrj prj);
            ECATPDO tx = slave.FindPDO(0x1A00);
            ECATSyncManager inputs = slave.GetSyncManager(3);

            Assert.Equal(0, slave.DCOpModeIdx);
            Assert.True(slave.DCEnabled && slave.Sync0Enable);
            tx.Sm = null;
            Assert.Equal(0u, inputs.BitLength);

            // Free run names no PDOs, so the mapping stays as the user left it.
            slave.DCOpModeIdx = 1;
            Assert.False(slave.DCEnabled);
            Assert.Null(tx.Sm);

            // Back to DC: the mode assigns 0x1A00 to SM 3 again.
            slave.DCOpModeIdx = 0;
            Assert.Same(inputs, tx.Sm);
            slave.CalcDCTimings(1000000, 0, out int cycle0, out int shift0, out int cycle1, out int shift1);
            Assert.Equal(1000000, cycle0);
            Assert.Equal(250000, shift0);

            slave.Sync0CycleTime = 500;
            Assert.True(slave.DCOpModeCustomized);
            Assert.Equal(0, slave.Sync0CycleTimeFactor);
            Assert.True(prj.ModifiedFlag);
        }

        [Fact]
        public void SlotWithAModuleAddsItsPdosCommandsAndObjects()
        {
            ECATSlave slave = NewSlave(Coupler, CouplerRevision, out ECATPrj prj);
            Assert.Equal(2, slave.SlotsCount);
            Assert.Equal(0, slave.PDOCount);
            ECATSlot slot0 = slave.GetSlot(0), slot1 = slave.GetSlot(1);
            Assert.Equal(0u, slot0.AssignedModuleIdent);
            Assert.Equal(new uint[] { 0x100, 0x200 }, slot0.CompatibleModules.Select(m => m.ModuleIdent));
            Assert.Equal(-1, slave.SlotGroups.Single().SlotGroup);

            slot0.AssignedModuleIdent = 0x100;
            slot1.AssignedModuleIdent = 0x100;
            Assert.True(prj.ModifiedFlag);

            // Each slot's PDO, entries and command indexes move by the slot increments; the PDOs of
            // the module group are padded to a whole byte.
            Assert.Equal(new[] { 0x1A00, 0x1A01, 0x1AFF }, slave.PDOList.Select(p => p.Index));
            Assert.Equal(new[] { 0x6010, 0x6010 }, slave.FindPDO(0x1A01).PDOEntriesList.Select(e => e.Index));
            ECATPDO padding = slave.FindPDO(0x1AFF);
            Assert.Equal(4, padding.BitLen);
            Assert.Same(slave.GetSyncManager(3), padding.Sm);
            Assert.Equal(8u, slave.GetSyncManager(3).BitLength);

            ECATCoeInitCmd cmd1 = slave.CoeInitCmdList.Single(c => c.Index == 0x8010);
            Assert.Equal(1, cmd1.SubIndex);
            Assert.Equal("USINT", cmd1.DataType);
            Assert.Equal("3 ms", cmd1.EnumValues.GetString(1));

            // The modules' dictionaries follow the device's.
            Assert.Equal(new[] { "6000:1", "6000:2", "6010:1", "6010:2" },
                slave.GetDictObjects(ECATDictObjectFilter.TxPDOObjectsWithoutPDOMapping).Select(o => $"{o.Index:X}:{o.SubIndexAsInt}"));
            Assert.Equal(new[] { 0x1000, 0x6000, 0x6000, 0x6000, 0x8000, 0x8000, 0x6010, 0x6010, 0x6010, 0x8010, 0x8010 },
                slave.GetDictObjects(ECATDictObjectFilter.Any).Select(o => o.Index));
            Assert.Equal("Off", slave.FindDictObject(0x8010, 1).EnumValues.GetString(0));

            // Emptying a slot removes what its module added and pads the rest again.
            slot0.AssignedModuleIdent = 0;
            Assert.Equal(new[] { 0x1A01, 0x1AFF }, slave.PDOList.Select(p => p.Index));
            Assert.Equal(6, slave.FindPDO(0x1AFF).BitLen);
            Assert.Equal(new[] { 0x8010 }, slave.CoeInitCmdList.Select(c => c.Index));
            Assert.Null(slave.FindDictObject(0x6000, 1));

            Assert.Throws<ArgumentException>(() => slot0.AssignedModuleIdent = 0x300);
            Assert.Equal(0u, slot0.AssignedModuleIdent);

            // The module in a slot and what it added come back with the project.
            slot0.AssignedModuleIdent = 0x200;
            ECATSlave loaded = prj.Factory.LoadPrjFromString(prj.SaveToString(), Path.GetTempPath()).GetMaster(0).GetAllSlaves().Single();
            Assert.Equal(new uint[] { 0x200, 0x100 }, loaded.Slots.Select(s => s.AssignedModuleIdent));
            Assert.Equal(new[] { 0x1600, 0x16FF, 0x1A01, 0x1AFF }, loaded.PDOList.Select(p => p.Index).OrderBy(i => i));
            Assert.Same(loaded.GetSyncManager(2), loaded.FindPDO(0x1600).Sm);
            Assert.Same(loaded.FindPDO(0x1A01), loaded.FindPDO(0x1A01).PDOEntriesList[0].ParentPDO);
            Assert.Equal("3 ms", loaded.CoeInitCmdList.Single().EnumValues.GetString(1));
            loaded.GetSlot(0).AssignedModuleIdent = 0;
            Assert.Equal(new[] { 0x1A01, 0x1AFF }, loaded.PDOList.Select(p => p.Index));
        }

        [Fact]
        public void SyncUnitAndTaskNamesStayUniqueInTheMaster()
        {
            ECATSlave slave = NewSlave(Drive, DriveRevision, out ECATPrj prj);
            ECATFactory factory = prj.Factory;
            ECATMaster master = slave.Master;

            ECATSyncUnit su1 = factory.CreateSyncUnit("Fast");
            ECATSyncUnit su2 = factory.CreateSyncUnit("Slow");
            master.AddSyncUnit(su1);
            master.AddSyncUnit(su2);
            Assert.Throws<ArgumentException>(() => su2.Name = "Fast");
            Assert.Throws<ArgumentException>(() => su2.Name = "");
            prj.ModifiedFlag = false;
            su2.Name = "Medium";
            Assert.True(prj.ModifiedFlag);

            ECATTask t1 = factory.CreateTask("Task1", 1000, 0);
            ECATTask t2 = factory.CreateTask("Task2", 2000, 1);
            master.AddTask(t1);
            master.AddTask(t2);
            Assert.Throws<ArgumentException>(() => t2.TaskId = "Task1");
            Assert.Throws<ArgumentOutOfRangeException>(() => t2.CycleTime = 0);
            Assert.Equal(2000, t2.CycleTime);

            // The slave's sync unit goes into a master sync unit and task.
            ECATSyncUnitAssign assign = slave.SyncUnitAssignList.Single();
            Assert.Equal(0, assign.SlaveSuId);
            prj.ModifiedFlag = false;
            assign.SyncUnit = su1;
            assign.Task = t2;
            Assert.True(prj.ModifiedFlag);
            Assert.Equal(2000, slave.GetSUCycleTimeForDC(0));
        }

        [Fact]
        public void PlcVariablesOfMappedEntriesAreFoundAndRenamed()
        {
            ECATSlave slave = NewSlave(Drive, DriveRevision, out ECATPrj prj);
            ECATPDO tx = slave.FindPDO(0x1A00);
            tx.FindPDOEntry(0x6041, 0).PLCVariable = "gStatus";
            slave.FindPDO(0x1600).FindPDOEntry(0x6040, 0).PLCVariable = "gControl";

            // The DC mode exchanges only 0x1A00; the outputs PDO counts once it has a sync manager.
            Assert.True(prj.IsPLCVarUsed("gStatus"));
            Assert.False(prj.IsPLCVarUsed("gControl"));
            slave.FindPDO(0x1600).Sm = slave.GetSyncManager(2);
            Assert.Equal(new[] { "gControl", "gStatus" }, prj.GetAllUsedPLCVars().OrderBy(v => v));

            // An entry of a PDO that is not exchanged is not in use, but is still renamed.
            tx.Sm = null;
            Assert.False(prj.IsPLCVarUsed("gStatus"));
            prj.ModifiedFlag = false;
            Assert.Equal(1, prj.RefactorPLCVar("gStatus", "gState"));
            Assert.Equal("gState", tx.PDOEntriesList[0].PLCVariable);
            Assert.True(prj.ModifiedFlag);

            // The data of a raw command takes a PLC variable too.
            ECATRawCmd rawCmd = prj.Factory.CreateRawCmd();
            slave.Master.AddRawCmd(rawCmd);
            Assert.Contains(rawCmd.DataType, rawCmd.DataTypeList);
            ECATRawCmdAssignableObj data = rawCmd.AssignableObjects.First();
            Assert.IsAssignableFrom<IAssignableObject>(data);
            prj.ModifiedFlag = false;
            data.PLCVar = "gRaw";
            Assert.Equal("gRaw", data.PLCVar);
            Assert.True(prj.ModifiedFlag);
        }
    }
}

/*
 * Tests a project's master and its slaves when online: connecting, master and slave states, scan
 * and compare, PDO, SDO, register, EEPROM and module access, the logs and FoE downloads. The last
 * test checks that nothing reaches the master while not connected. NewMaster builds the same
 * two-slave configuration each time and gives it a unique OnlineCommConf from the shared counter,
 * so no two tests reach the same master. Online connects and returns the drive and the coupler in
 * frame order. Most failures surface as ECATException, and AssertFails compares its Code with an
 * ECATOnlineResult.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using ECATCfg;
using Xunit;
using static Tests.TestData;

namespace Tests.ECATCfg
{
    /// <summary>
    /// Online access (J7-J9) through ECATMaster and ECATSlave as 001 and 004 call them, against the
    /// master stand-in (stubs/EtherCATMaster). Each test's master is at a place of its own, so its
    /// network is the test's configuration: a drive (Drive402.xml) and a coupler with two modules
    /// (Coupler.xml).
    /// </summary>
    public class OnlineTests
    {
        /// <summary>
        /// Identities in the test catalog. Drive and Coupler are both product codes passed to
        /// NewSlave and the values the scan reports.
        /// </summary>
        const uint Vendor = 0x999, Drive = 0x1234, DriveRevision = 0x00020001, Coupler = 0x5678, CouplerRevision = 0x00010000;
        /// <summary>
        /// Counter shared by all tests. Interlocked.Increment gives each caller a distinct value
        /// for the master place and for the gateway port.
        /// </summary>
        static int s_place;

        static ECATSlave NewSlave(ECATFactory factory, uint productCode, uint revisionNo)
        {
            // Creates a slave with no parent. The caller must add it to a master's list.
            return factory.CreateSlave(factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(Vendor, productCode, revisionNo, null)));
        }

        /// <summary>
        /// A project's master with the drive and the coupler (modules 0x100 and 0x200), set to reach a
        /// master of its own.
        /// </summary>
        static ECATMaster NewMaster()
        {
            var factory = new ECATFactory { CatalogPath = DriveAndCouplerCatalog.Value };
            // The project is never saved, so the shared temp folder is enough as its work path.
            ECATPrj prj = factory.CreatePrj(Path.GetTempPath());
            ECATMaster master = factory.CreateMaster();
            Assert.True(prj.AddMaster(master));
            Assert.True(master.SlavesList.AddSlave(NewSlave(factory, Drive, DriveRevision)));
            ECATSlave coupler = NewSlave(factory, Coupler, CouplerRevision);
            // Slots get their modules before the coupler is added, so the configuration handed to
            // the master includes them.
            coupler.GetSlot(0).AssignedModuleIdent = 0x100;
            coupler.GetSlot(1).AssignedModuleIdent = 0x200;
            Assert.True(master.SlavesList.AddSlave(coupler));
            master.OnlineMode = ECATOnlineMode.External;
            // External mode with this place name reaches a master that no other test shares.
            master.OnlineCommConf = "OnlineTests" + Interlocked.Increment(ref s_place);
            return master;
        }

        static ECATMaster Online(out ECATSlave drive, out ECATSlave coupler)
        {
            ECATMaster master = NewMaster();
            Assert.Equal(ECATOnlineResult.OK, master.OnlineConnect());
            // Index 0 is the drive and index 1 the coupler, because NewMaster adds them in that
            // order.
            drive = master.GetAllEnabledSlaves()[0];
            coupler = master.GetAllEnabledSlaves()[1];
            return master;
        }

        static void AssertFails(ECATOnlineResult code, Action action)
        {
            // The exception's Code is an int, so the expected result is cast before the
            // comparison.
            Assert.Equal((int)code, Assert.Throws<ECATException>(action).Code);
        }

        [Fact]
        public void ConnectsToTheMasterTheSettingsName()
        {
            ECATMaster master = NewMaster();
            string[] adapters = master.GetNetworkAdapters();
            // Each adapter string is tab-separated, and its third field names an interface that
            // GetRealNetworkInterface must find among the machine's interfaces.
            Assert.All(adapters, a => Assert.NotNull(master.GetRealNetworkInterface(a.Split('\t')[2], NetworkInterface.GetAllNetworkInterfaces())));

            master.OnlineMode = ECATOnlineMode.ecatOnlineLocal;
            // The adapter count is used as the setting, and the connect refuses it as
            // InvalidCommConf without changing IsOnlineConnected.
            master.OnlineCommConf = adapters.Length.ToString();
            Assert.Equal(ECATOnlineResult.InvalidCommConf, master.OnlineConnect());
            Assert.False(master.IsOnlineConnected);

            master.OnlineMode = ECATOnlineMode.ecatOnlineGateway;
            // A port of 6000 plus the counter keeps gateway settings distinct between calls.
            master.OnlineCommConf = "localhost:" + (6000 + Interlocked.Increment(ref s_place));
            int notified = 0;
            ((INotifyPropertyChanged)master).PropertyChanged += (s, e) => notified += e.PropertyName == "IsOnlineConnected" ? 1 : 0;
            Assert.Equal(ECATOnlineResult.OK, master.OnlineConnect());
            Assert.True(master.IsOnlineConnected);
            Assert.Equal(1, notified);
            Assert.Equal(new Version(1, 2, 0, 0), master.GetServerVersion());
            // Connecting again while connected reports OK instead of an error.
            Assert.Equal(ECATOnlineResult.OK, master.OnlineConnect());

            // A second client of the same master is connected too, and told so.
            ECATMaster other = NewMaster();
            other.OnlineMode = master.OnlineMode;
            other.OnlineCommConf = master.OnlineCommConf;
            // RedundantConnection is a result, not a failure: the second client can still query
            // and disconnect.
            Assert.Equal(ECATOnlineResult.RedundantConnection, other.OnlineConnect());
            Assert.Equal(ECATMasterState.Stopped, other.GetMasterState());
            Assert.Equal(ECATOnlineResult.OK, other.OnlineDisconnect());

            Assert.Equal(ECATOnlineResult.OK, master.OnlineDisconnect());
            Assert.False(master.IsOnlineConnected);
            // A second disconnect reports NotConnected instead of OK.
            Assert.Equal(ECATOnlineResult.NotConnected, master.OnlineDisconnect());
        }

        [Fact]
        public void MasterGoesToOperationalAndBack()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            Assert.Equal(ECATMasterState.Stopped, master.GetMasterState());
            // While the master is stopped it reports no network state.
            Assert.Equal(ECATNetworkState.None, master.GetFullMasterState().netState);

            master.SetMasterState(ECATMasterState.Operational);
            ECATMaster.ECATFullMasterState full = master.GetFullMasterState();
            Assert.Equal(ECATMasterState.Operational, full.state);
            Assert.Equal(ECATMasterState.Operational, full.targetState);
            // With the network the same as the configuration, the state reaches StableMatch.
            Assert.Equal(ECATNetworkState.StableMatch, full.netState);
            Assert.Equal(ECATSlaveState.Operational, drive.GetSlaveState());
            Assert.Equal(ECATSlaveState.Operational, coupler.GetSlaveState());

            master.SetMasterState(ECATMasterState.Init);
            // Lowering the master's state brings its slaves down with it.
            Assert.Equal(ECATSlaveState.Init, drive.GetSlaveState());
            master.SetMasterState(ECATMasterState.Stopped);
            Assert.Equal(ECATMasterState.Stopped, master.GetMasterState());
            // Error cannot be requested as a target, so the master refuses it with
            // InvalidParameter.
            AssertFails(ECATOnlineResult.InvalidParameter, () => master.SetMasterState(ECATMasterState.Error));
        }

        [Fact]
        public void SlaveStatesFollowTheStateMachine()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            // While the master is stopped, slave state requests are refused.
            AssertFails(ECATOnlineResult.InvalidState, () => drive.SetSlaveState(ECATSlaveState.PreOp));

            master.SetMasterState(ECATMasterState.Init);
            // Once the master is in Init, a single slave can be moved on its own; the coupler
            // stays in Init.
            drive.SetSlaveState(ECATSlaveState.SafeOperational);
            Assert.Equal(ECATSlaveState.SafeOperational, drive.GetSlaveState());
            Assert.Equal(ECATSlaveState.Init, coupler.GetSlaveState());
            drive.SetSlaveState(ECATSlaveState.Bootstrap);
            Assert.Equal(ECATSlaveState.Bootstrap, drive.GetSlaveState());

            // A state the slave has not is refused: it shows an error and sends an emergency.
            Assert.Equal(0u, drive.GetSlaveLastEmergency().errorCnt);
            // The refused request leaves the slave in Error, raises its emergency counter from 0
            // to 1 and stores the code checked below.
            AssertFails(ECATOnlineResult.InvalidState, () => drive.SetSlaveState(ECATSlaveState.Error));
            Assert.Equal(ECATSlaveState.Error, drive.GetSlaveState());
            ECATSlave.ECATSlaveEmergency emcy = drive.GetSlaveLastEmergency();
            Assert.Equal(1u, emcy.errorCnt);
            Assert.Equal(0xA000, emcy.code);

            // A valid request out of Error brings the slave back to a normal state.
            drive.SetSlaveState(ECATSlaveState.PreOp);
            Assert.Equal(ECATSlaveState.PreOp, drive.GetSlaveState());
        }

        [Fact]
        public void ScanComparesTheNetworkWithTheConfiguration()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            // The scan reports slaves in frame order: drive, then coupler.
            Assert.Equal(new[] { Drive, Coupler }, master.ScanNetwork().Select(s => s.productCode));
            Assert.Equal(ECATScanNetworkResult.Match, master.ScanNetworkAndCompare(out ECATMaster found));

            // Without the coupler the configuration no longer matches the network.
            Assert.True(master.SlavesList.RemoveSlave(coupler));
            Assert.Equal(ECATScanNetworkResult.Mismatch, master.ScanNetworkAndCompare(out found));
            // found holds what the scan saw, so it still contains the coupler that the
            // configuration no longer has.
            Assert.Equal(new[] { Drive, Coupler }, found.GetAllSlaves().Select(s => s.Template.ProductCode));
            // The master runs with the configuration it was handed when connecting.
            Assert.Equal(ECATOnlineResult.OK, master.OnlineDisconnect());
            // The configuration is handed over when connecting, so a reconnect is needed before
            // the master sees that the coupler was removed.
            Assert.Equal(ECATOnlineResult.OK, master.OnlineConnect());
            master.SetMasterState(ECATMasterState.PreOperational);
            Assert.Equal(ECATNetworkState.StableMismatch, master.GetFullMasterState().netState);
        }

        [Fact]
        public void PdoEntryIsWrittenForcedAndReleased()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            master.SetMasterState(ECATMasterState.Operational);
            ECATPDOEntry statusword = drive.FindPDO(0x1A00).FindPDOEntry(0x6041, 0);
            ECATPDOEntry controlword = drive.FindPDO(0x1600).FindPDOEntry(0x6040, 0);

            // The statusword starts at 0 and is not forced.
            Assert.Equal(0ul, drive.ReadPDOEntry(statusword, out bool forced));
            Assert.False(forced);
            drive.WritePDOEntry(ECATPdoWriteMode.WriteOnce, controlword, 0x0F);
            // A WriteOnce value is read back as written.
            Assert.Equal(0x0Ful, drive.ReadPDOEntry(controlword, out forced));

            drive.WritePDOEntry_Array(ECATPdoWriteMode.ForceValue, controlword, new byte[] { 0x06, 0 });
            drive.WritePDOEntry(ECATPdoWriteMode.WriteOnce, controlword, 0x1F);
            // While forced, the entry keeps the forced bytes, and the later WriteOnce does not
            // show.
            Assert.Equal(new byte[] { 0x06, 0 }, drive.ReadPDOEntry_Array(controlword, out forced));
            Assert.True(forced);

            drive.WritePDOEntry(ECATPdoWriteMode.ReleaseValue, controlword, 0);
            // After release the entry shows the last WriteOnce value, 0x1F, not the forced value.
            Assert.Equal(0x1Ful, drive.ReadPDOEntry(controlword, out forced));
            Assert.False(forced);
        }

        [Fact]
        public void SdoAccessNeedsTheMailboxAndAWritableObject()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            ECATDictObject filter = coupler.FindDictObject(0x8000, 1);
            // SDO access goes over the mailbox, which is refused while the slave is in Init.
            AssertFails(ECATOnlineResult.InvalidState, () => coupler.ReadSDO(filter));

            // The start-up list sets the filter on the way from PreOp to SafeOp.
            master.SetMasterState(ECATMasterState.PreOperational);
            Assert.Equal(0ul, coupler.ReadSDO(filter));
            master.SetMasterState(ECATMasterState.SafeOperational);
            // The start-up list writes 1 to this object on the way from PreOp to SafeOp; in PreOp
            // it still reads 0.
            Assert.Equal(1ul, coupler.ReadSDO(filter));
            coupler.WriteSDO(filter, 0);
            // The array read returns a single byte, the object's size.
            Assert.Equal(new byte[] { 0 }, coupler.ReadSDO_Array(filter));
            // A write to an object the slave does not accept comes back as an SDO abort.
            AssertFails(ECATOnlineResult.SDOAbort, () => coupler.WriteSDO_Array(coupler.FindDictObject(0x1000, 0), new byte[4]));
        }

        [Fact]
        public void RegistersAndEepromOfTheSlave()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            // Register 0x0010 holds the station address that the master configured, so it matches
            // PhysAddr.
            Assert.Equal((ulong)coupler.PhysAddr, coupler.ReadReg(0x0010, 2));
            // EEPROM words 0x0008 and 0x000A hold the vendor id and the product code.
            Assert.Equal(Vendor, drive.ReadEEPROM(0x0008));
            Assert.Equal(Drive, drive.ReadEEPROM(0x000A));

            // A write of AL Control asks the slave for a state; Init to Op is no step of the state
            // machine, so AL Status shows an error and AL Status Code the reason.
            drive.WriteReg(0x0120, 2, 2);
            Assert.Equal(ECATSlaveState.PreOp, drive.GetSlaveState());
            drive.WriteReg_Array(0x0120, 2, new byte[] { 1, 0 });
            drive.WriteReg(0x0120, 2, 8);
            // After the refused Op request, AL Status reads 0x11: Init (1) with the error bit 0x10
            // set.
            Assert.Equal(new byte[] { 0x11, 0 }, drive.ReadReg_Array(0x0130, 2));
            Assert.Equal(0x0011ul, drive.ReadReg(0x0134, 2));

            // The scan reads the identity from the EEPROM.
            drive.WriteEEPROM(0x000C, 0x0002);
            Assert.Equal(0x00020002u, master.ScanNetwork()[0].revisionNo);
        }

        [Fact]
        public void DetectModulesReadsThemFromTheSlave()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            // A slave without slots gives null.
            Assert.Null(drive.DetectModules());

            // The slave is in Init, so the master is started to bring it to PreOp and stopped again.
            coupler.GetSlot(1).AssignedModuleIdent = 0;
            // Slot 1 is cleared first, so the count of 2 shows that the detection reassigns a slot
            // even when it was set before.
            Assert.Equal(2, coupler.DetectAndAssignModules());
            Assert.Equal(new uint[] { 0x100, 0x200 }, coupler.Slots.Select(s => s.AssignedModuleIdent));
            Assert.Equal(ECATMasterState.Stopped, master.GetMasterState());
            // The master is stopped again afterwards, but the coupler stays in PreOp.
            Assert.Equal(ECATSlaveState.PreOp, coupler.GetSlaveState());
        }

        [Fact]
        public void LogsTellWhatTheMasterDid()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            master.SetMasterState(ECATMasterState.SafeOperational);

            master.GetInitCmdLogStatus(out uint first, out uint last);
            ECATInitCmdLog[] cmds = master.ReadInitCmdLogs(first, 255);
            // last is one past the newest entry, so last minus first entries are returned when the
            // count of 255 is enough.
            Assert.Equal((int)(last - first), cmds.Length);
            ECATInitCmdLog ip = cmds.First(c => c.SlaveName == coupler.Name);
            Assert.Equal(ENIFile.TransitionType.IP, ip.Transition);
            Assert.Equal(ECATInitCmdType.EtherCAT, ip.Type);
            // 0x0120 is AL Control, so this init command is the write of the state request during
            // the IP transition.
            Assert.Equal((ushort)0x0120, ip.Base_ado);
            Assert.Equal(coupler.PhysAddr, ip.SlavePhyAddress);
            ECATInitCmdLog coe = cmds.Single(c => c.Type == ECATInitCmdType.CoE && c.SlaveName == coupler.Name);
            Assert.Equal(ENIFile.TransitionType.PS, coe.Transition);
            // The single CoE command of the coupler is the one that writes 0x8000 on the way from
            // PreOp to SafeOp.
            Assert.Equal((ushort)0x8000, coe.CoE_index);
            Assert.Equal(ECATInitCmdResult.Success, coe.Result);

            master.GetDebugLogStatus(out first, out last);
            string[] texts = master.ReadDebugLogs(first, 255).Select(l => l.Text).ToArray();
            Assert.Contains("Master state Stopped -> Init", texts);
            Assert.Contains("Slave '" + drive.Name + "' state PreOp -> SafeOp", texts);
            // Reading from last returns nothing, but one past it is an invalid start.
            Assert.Empty(master.ReadDebugLogs(last, 10));
            AssertFails(ECATOnlineResult.InvalidParameter, () => master.ReadDebugLogs(last + 1, 10));
        }

        [Fact]
        public void FoEDownloadRunsToFinished()
        {
            ECATMaster master = Online(out ECATSlave drive, out ECATSlave coupler);
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[1300]);
            // An FoE download is refused unless the master is in BootStrap.
            AssertFails(ECATOnlineResult.InvalidState, () => master.StartFoEDownload(drive.AutoIncrAddr, file, ECATFoEDirection.Write, 0));

            master.SetMasterState(ECATMasterState.BootStrap);
            ulong handle = master.StartFoEDownload(drive.AutoIncrAddr, file, ECATFoEDirection.Write, 0);
            ECATFoEState state;
            uint current, last, dataSize;
            // Polls stop at 10, so a download that never finishes ends the loop instead of hanging
            // the test.
            int polls = 0;
            do
            {
                master.FoEDownloadProgress(handle, out string name, out state, out ECATFoEDirection dir, out current, out last, out dataSize, out ECATMBXError error);
                polls++;
            }
            while (state == ECATFoEState.Busy && polls < 10);
            Assert.Equal(ECATFoEState.Finished, state);
            // The download is busy on the first two polls and finished on the third, with all 1300
            // bytes sent.
            Assert.Equal(3, polls);
            Assert.Equal(1300u, current);
            Assert.Equal(1300u, dataSize);
            master.StopFoEDownload(handle);
            // Stopping frees the handle, so a second stop is invalid.
            AssertFails(ECATOnlineResult.InvalidParameter, () => master.StopFoEDownload(handle));

            // The coupler has no FoE: its mailbox refuses the protocol.
            handle = master.StartFoEDownload(coupler.AutoIncrAddr, file, ECATFoEDirection.Write, 0);
            // Starting the download on the coupler still succeeds; the refusal shows up in the
            // progress as state Error with the mailbox error.
            master.FoEDownloadProgress(handle, out string n, out state, out ECATFoEDirection d, out current, out last, out dataSize, out ECATMBXError mbxError);
            Assert.Equal(ECATFoEState.Error, state);
            Assert.Equal(ECATMBXError.UnsupportedProtocol, mbxError);
        }

        [Fact]
        public void NothingReachesTheMasterWhenNotConnected()
        {
            ECATMaster master = NewMaster();
            ECATSlave drive = master.GetAllEnabledSlaves()[0], coupler = master.GetAllEnabledSlaves()[1];
            ECATPDOEntry statusword = drive.FindPDO(0x1A00).FindPDOEntry(0x6041, 0);
            uint u;
            // Every online call that throws when not connected, each asserted below to fail with
            // NotConnected.
            Action[] actions =
            {
                () => master.GetServerVersion(),
                () => master.GetMasterState(),
                () => master.SetMasterState(ECATMasterState.Init),
                () => master.GetFullMasterState(),
                () => drive.GetSlaveState(),
                () => drive.SetSlaveState(ECATSlaveState.PreOp),
                () => drive.GetSlaveLastEmergency(),
                () => drive.ReadReg(0x0130, 1),
                () => drive.WriteEEPROM(0, 0),
                () => coupler.ReadSDO(coupler.FindDictObject(0x1000, 0)),
                () => drive.ReadPDOEntry(statusword, out bool forced),
                () => drive.WritePDOEntry(ECATPdoWriteMode.ForceValue, statusword, 1),
                () => master.GetDebugLogStatus(out u, out u),
                () => master.ReadInitCmdLogs(0, 10),
                () => master.StartFoEDownload(drive.AutoIncrAddr, "fw.bin", ECATFoEDirection.Write, 0),
            };
            Assert.All(actions, a => AssertFails(ECATOnlineResult.NotConnected, a));
            // Scan and module detection return null rather than throwing, and the compare reports
            // Error with no found master.
            Assert.Null(master.ScanNetwork());
            Assert.Equal(ECATScanNetworkResult.Error, master.ScanNetworkAndCompare(out ECATMaster found));
            Assert.Null(found);
            Assert.Null(coupler.DetectModules());
            Assert.Equal(ECATOnlineResult.NotConnected, master.OnlineDisconnect());
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using ECATCfg;
using Xunit;
using static Tests.TestData;

namespace Tests.ECATCfg
{
    /// <summary>
    /// Validation and ENI generation of a master as 004's master page calls them (Validate, then
    /// GenerateENI for the preview, or WriteENIForLocalMaster before a local master starts).
    /// Network: Drive402.xml (CiA-402 drive with DC) followed by Coupler.xml (modular coupler
    /// with a digital input and a digital output module).
    /// </summary>
    public class EniTests
    {
        /// <summary>
        /// A master in a project with the drive and the coupler, the coupler in a sync unit of its
        /// own (which comes first in the frame); the coupler's slots are filled only when withModules is true.
        /// </summary>
        static ECATMaster NewNetwork(bool withModules, out ECATSlave drive, out ECATSlave coupler)
        {
            var factory = new ECATFactory { CatalogPath = DriveAndCouplerCatalog.Value };
            ECATPrj prj = factory.CreatePrj(Path.GetTempPath());
            ECATMaster master = factory.CreateMaster();
            Assert.True(prj.AddMaster(master));
            drive = factory.CreateSlave(factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(0x999, 0x1234, 0x00020001, null)));
            coupler = factory.CreateSlave(factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(0x999, 0x5678, 0x00010000, null)));
            Assert.True(master.SlavesList.AddSlave(drive));
            Assert.True(master.SlavesList.AddSlave(coupler));
            // The drive's DC op mode maps only the inputs; its outputs go to SM2 by hand.
            drive.FindPDO(0x1600).Sm = drive.GetSyncManager(2);
            master.AddSyncUnit(factory.CreateSyncUnit("Coupler SU"));
            coupler.SyncUnitAssignList[0].SyncUnit = master.SyncUnitsList[0];
            if (withModules)
            {
                coupler.GetSlot(0).AssignedModuleIdent = 0x100;
                coupler.GetSlot(1).AssignedModuleIdent = 0x200;
            }
            return master;
        }

        static XElement ToXml(ENIFile.EtherCATConfig eni)
        {
            var sw = new StringWriter();
            new XmlSerializer(typeof(ENIFile.EtherCATConfig)).Serialize(sw, eni);
            return XElement.Parse(sw.ToString());
        }

        static int Int(XElement e, string name)
        {
            return (int)e.Element(name);
        }

        static bool Overlap(List<Tuple<int, int>> ranges)
        {
            var sorted = ranges.OrderBy(r => r.Item1).ToList();
            for (int i = 1; i < sorted.Count; i++)
                if (sorted[i].Item1 < sorted[i - 1].Item1 + sorted[i - 1].Item2)
                    return true;
            return false;
        }

        [Fact]
        public void TwoSlavesValidateAndGiveAnEniWithFramesThatDoNotOverlap()
        {
            ECATMaster master = NewNetwork(true, out ECATSlave drive, out ECATSlave coupler);
            Assert.Equal(ECATErrorCode.Success, master.Validate().Code);

            XElement config = ToXml(master.GenerateENI()).Element("Config");
            Assert.Equal(master.Name, (string)config.Element("Master").Element("Info").Element("Name"));
            XElement[] slaves = config.Elements("Slave").ToArray();
            Assert.Equal(new[] { drive.Name, coupler.Name }, slaves.Select(s => (string)s.Element("Info").Element("Name")));
            Assert.Equal(new[] { drive.PhysAddr, coupler.PhysAddr }, slaves.Select(s => (ushort)Int(s.Element("Info"), "PhysAddr")));

            // Init commands: the address first, then each state; the drive is the DC reference clock.
            foreach (XElement slave in slaves)
            {
                string[] comments = slave.Element("InitCmds").Elements("InitCmd").Select(c => (string)c.Element("Comment")).ToArray();
                Assert.Equal("set physical address", comments[0]);
                foreach (string state in new[] { "PREOP", "SAFEOP", "OP", "INIT" })
                    Assert.Contains("check device state for " + state, comments);
            }
            XElement activateDC = slaves[0].Element("InitCmds").Elements("InitCmd").Single(c => (string)c.Element("Comment") == "activate DC");
            Assert.Equal("0003", (string)activateDC.Element("Data"));
            Assert.True((bool)slaves[0].Element("DC").Element("ReferenceClock"));
            Assert.Contains(config.Element("Master").Element("InitCmds").Elements("InitCmd"), c => (string)c.Element("Comment") == "reset DC speed counter");
            Assert.Equal(new[] { 1000000, 250000 }, new[] { Int(slaves[0].Element("DC"), "CycleTime0"), Int(slaves[0].Element("DC"), "ShiftTime") });
            // The vendor id read is checked against the ESI's; the coupler follows the drive's port B.
            XElement checkVendor = slaves[0].Element("InitCmds").Elements("InitCmd").Single(c => (string)c.Element("Comment") == "check vendor id");
            Assert.Equal(4, Int(checkVendor, "DataLength"));
            Assert.Equal("99090000", (string)checkVendor.Element("Validate").Element("Data"));
            Assert.Equal("B", (string)slaves[1].Element("PreviousPort").Element("Port"));
            Assert.Equal(drive.PhysAddr, (ushort)Int(slaves[1].Element("PreviousPort"), "PhysAddr"));

            // PDOs of the drive and of the coupler's modules
            Assert.Equal(new[] { "#x1a00", "#x1600" }, slaves[0].Element("ProcessData").Elements().Where(e => e.Name == "TxPdo" || e.Name == "RxPdo")
                .Select(p => ((string)p.Element("Index")).ToLower()));
            Assert.Contains(slaves[1].Element("ProcessData").Elements("TxPdo"), p => (string)p.Element("Name") == "DI Inputs");
            Assert.Contains(slaves[1].Element("ProcessData").Elements("RxPdo"), p => (string)p.Element("Name") == "DO Outputs");

            // Cyclic commands: logical ranges and image ranges do not overlap, and each FMMU lies in one command.
            XElement[] cmds = config.Elements("Cyclic").SelectMany(c => c.Elements("Frame")).SelectMany(f => f.Elements("Cmd")).ToArray();
            XElement[] logical = cmds.Where(c => c.Element("Addr") != null && Int(c, "Addr") < 0x09000000).ToArray();
            Assert.Equal(2, logical.Length); // one LRW per sync unit
            XElement driveCmd = logical.Single(c => (string)c.Element("Comment") == "sync unit Default");
            XElement couplerCmd = logical.Single(c => (string)c.Element("Comment") == "sync unit Coupler SU");
            Assert.False(Overlap(logical.Select(c => Tuple.Create(Int(c, "Addr"), Int(c, "DataLength"))).ToList()));
            Assert.False(Overlap(logical.Where(c => c.Element("InputOffs") != null).Select(c => Tuple.Create(Int(c, "InputOffs"), Int(c, "DataLength"))).ToList()));
            Assert.False(Overlap(logical.Where(c => c.Element("OutputOffs") != null).Select(c => Tuple.Create(Int(c, "OutputOffs"), Int(c, "DataLength"))).ToList()));
            Assert.Equal(new[] { 3, 3 }, logical.Select(c => Int(c, "Cnt"))); // each slave reads and writes
            Assert.Equal(new[] { couplerCmd, driveCmd }, logical);
            foreach (ECATFmmu fmmu in drive.FmmuList.Concat(coupler.FmmuList).Where(f => f.LogStartAddress < 0x09000000))
                Assert.Single(logical, c => Int(c, "Addr") <= fmmu.LogStartAddress && fmmu.LogStartAddress < Int(c, "Addr") + Int(c, "DataLength"));

            // Process image: the entries' bit offsets lie in the image range of their command.
            XElement image = config.Element("ProcessImage");
            XElement[] inputs = image.Element("Inputs").Elements("Variable").ToArray();
            XElement[] outputs = image.Element("Outputs").Elements("Variable").ToArray();
            Assert.Equal(new[] { drive.Name + ".Inputs.Statusword", coupler.Name + ".DI Inputs.Input 1", coupler.Name + ".DI Inputs.Input 2" },
                inputs.Select(v => (string)v.Element("Name")));
            Assert.Equal(new[] { drive.Name + ".Outputs.Controlword", coupler.Name + ".DO Outputs.Output 1", coupler.Name + ".DO Outputs.Output 2" },
                outputs.Select(v => (string)v.Element("Name")));
            foreach (var part in new[] { Tuple.Create(inputs, "InputOffs"), Tuple.Create(outputs, "OutputOffs") })
            {
                foreach (XElement v in part.Item1)
                    Assert.Single(logical, c => Int(c, part.Item2) * 8 <= Int(v, "BitOffs")
                        && Int(v, "BitOffs") + Int(v, "BitSize") <= (Int(c, part.Item2) + Int(c, "DataLength")) * 8);
                Assert.Equal(part.Item1.Length, part.Item1.Select(v => Int(v, "BitOffs")).Distinct().Count());
            }
            ECATPDOEntry statusword = drive.FindPDO(0x1A00).FindPDOEntry(0x6041, 0);
            Assert.Equal(statusword.ProcBitOffs, (uint)Int(inputs[0], "BitOffs"));
            Assert.Equal(drive.Name + ".Inputs.Statusword", statusword.FullNameUnique);
            Assert.Equal(Int(inputs[0], "BitOffs"), Int(slaves[0].Element("ProcessData").Element("Recv"), "BitStart"));
            Assert.Equal(Int(couplerCmd, "OutputOffs") * 8, Int(outputs[1], "BitOffs"));
            Assert.Equal(logical.Sum(c => Int(c, "DataLength")), Int(image.Element("Inputs"), "ByteSize"));

            // The drive's mailbox state bit is in the master's mailbox state area.
            Assert.Equal(0x09000000, Int(config.Element("Master").Element("MailboxStates"), "StartAddr"));
            Assert.Equal(0, Int(slaves[0].Element("Mailbox").Element("Recv"), "StatusBitAddr"));
            Assert.Contains(cmds, c => (string)c.Element("Comment") == "mailbox state" && Int(c, "Addr") == 0x09000000);
        }

        [Fact]
        public void FaultyConfigurationsReturnTheErrorWithItsControl()
        {
            ECATMaster master = NewNetwork(false, out ECATSlave drive, out ECATSlave coupler);

            // The coupler's slot needs a module.
            ECATError err = master.Validate();
            Assert.Equal(ECATErrorCode.ERROR_SLOT_MIN_INSTANCES, err.Code);
            Assert.Same(coupler, err.Object);
            Assert.Equal("treeSlots", err.CtrlName);
            Assert.Same(coupler.GetSlot(0), err.SubItem);
            Assert.Contains(coupler.Name, err.ToString());

            // WriteENIForLocalMaster refuses to write it.
            master.LocalENIFileName = Path.Combine(Path.GetTempPath(), "EniTests_" + Guid.NewGuid().ToString("N"), "eni.xml");
            Assert.Equal(ECATErrorCode.ERROR_SLOT_MIN_INSTANCES, master.WriteENIForLocalMaster().Code);
            Assert.False(File.Exists(master.LocalENIFileName));

            // Two slaves with the same physical address
            coupler.GetSlot(0).AssignedModuleIdent = 0x100;
            Assert.Equal(ECATErrorCode.Success, master.Validate().Code);
            coupler.ManualPhysAddr = true;
            coupler.PhysAddr = drive.PhysAddr;
            err = master.Validate();
            Assert.Equal(ECATErrorCode.ERROR_DUPLICATE_PHYSADDR, err.Code);
            Assert.Same(coupler, err.Object);
            Assert.Equal("PhysAddr", err.PropertyName);
            Assert.Equal("tabGeneral", err.CtrlName);
        }

        [Fact]
        public void WriteENIForLocalMasterWritesTheFile()
        {
            ECATMaster master = NewNetwork(true, out ECATSlave drive, out ECATSlave coupler);
            string dir = Path.Combine(Path.GetTempPath(), "EniTests_" + Guid.NewGuid().ToString("N"));
            Assert.StartsWith(Path.GetTempPath(), master.LocalENIFileName);
            master.LocalENIFileName = Path.Combine(dir, "local.xml");

            Assert.Equal(ECATErrorCode.Success, master.WriteENIForLocalMaster().Code);
            ENIFile.EtherCATConfig eni;
            using (var reader = File.OpenText(master.LocalENIFileName))
                eni = (ENIFile.EtherCATConfig)new XmlSerializer(typeof(ENIFile.EtherCATConfig)).Deserialize(reader);
            Assert.Equal(master.Name, eni.Config.Master.Info.Name);
            Assert.Equal(2, eni.Config.Slave.Length);
            // For the local master the identity is read even where it is not checked.
            Assert.Contains(eni.Config.Slave[1].InitCmds, c => c.Comment == "read serial number");
            Assert.DoesNotContain(master.GenerateENI().Config.Slave[1].InitCmds, c => c.Comment == "read serial number");

            // A file that can not be written gives the error.
            File.WriteAllText(Path.Combine(dir, "file"), "");
            master.LocalENIFileName = Path.Combine(dir, "file", "local.xml");
            ECATError err = master.WriteENIForLocalMaster();
            Assert.Equal(ECATErrorCode.ERROR_WRITE_ENI, err.Code);
            Assert.Equal("LocalENIFileName", err.PropertyName);
        }

        /// <summary>
        /// A drive that gives profile 402 per channel, not for the whole device, is a CiA-402 drive
        /// too: its interpolation period (0x60C2:1) gets the mantissa of the 1 ms cycle.
        /// </summary>
        [Fact]
        public void ADriveOfProfile402PerChannelGetsTheCycleTimeAsItsInterpolationPeriod()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Channel402_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(DataFile("Drive402.eds"), Path.Combine(dir, "Drive402.eds"));
            File.WriteAllText(Path.Combine(dir, "Drive402.xml"), File.ReadAllText(DataFile("Drive402.xml"))
                .Replace("<ProfileNo>402</ProfileNo>", "<ChannelInfo><ProfileNo>402</ProfileNo></ChannelInfo>"));
            var factory = new ECATFactory { CatalogPath = Path.Combine(dir, "Catalog") };
            factory.ImportESI(Path.Combine(dir, "Drive402.xml"), null);
            ECATMaster master = factory.CreateMaster();
            Assert.True(factory.CreatePrj(dir).AddMaster(master));
            ECATSlave drive = master.SlavesList.AddSlaveFromTemplate(factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(0x999, 0x1234, 0x00020001, null)));
            ECATCoeInitCmd period = factory.CreateCoeInitCmd();
            period.Index = 0x60C2;
            period.SubIndex = 1;
            period.Data = new byte[] { 0 };
            Assert.True(drive.AddCoeInitCmd(period));
            Assert.Equal(new byte[] { 1 }, master.GenerateENI().Config.Slave[0].Mailbox.CoE.InitCmds.Single(c => c.Index == 0x60C2).Data);
        }
    }
}

/*
 * Tests the configuration model end to end, calling it the way a caller does through ECATFactory.
 * Every test reads one shared catalog, which is built once on first use. Each test makes its own
 * factory over that catalog, so the template cache is never shared between tests. Tests that need
 * a project use NewMaster, which creates a project in a new temporary folder and adds one master
 * to it. The asserts fix the details a change must keep: template file names, the name counters,
 * the order frames pass the slaves, and address numbering.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ECATCfg;
using Xunit;
using static Tests.TestData;

namespace Tests.ECATCfg
{
    /// <summary>
    /// The catalog, the project and its master as a caller uses them through ECATFactory: ESI
    /// import and catalog queries, networks of slaves with their names and addresses, hot connect
    /// groups, saving and loading, slave export, the topology graph and the template cache.
    /// Devices: Drive402.xml (drive, two ports), Junction.xml (four ports) and a second revision
    /// of the drive.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Vendor id of every device in the test ESI files. In the template file names it appears
        /// unpadded as "999", while the product code and revision are written as eight hex digits
        /// each.
        /// </summary>
        const uint Vendor = 0x999;

        /// <summary>
        /// The ESI files (with the drive's EDS and a vendor image) copied to a folder of their own
        /// and imported into one catalog for all tests; the drive's revision 1.3 goes to the
        /// sub-folder "EtherCATold".
        /// </summary>
        class Catalog
        {
            /// <summary>
            /// Catalog folder that the factories of all tests point at.
            /// </summary>
            public string Path;
            /// <summary>
            /// Sum of the counts that the three ImportESI calls return, one device per file, so the
            /// first test can expect 3.
            /// </summary>
            public int Imported;
        }

        /// <summary>
        /// Lazy runs the builder once, on the first Value read, so the copying and importing happen
        /// once for the whole class. A GUID in the folder name keeps separate runs from colliding.
        /// </summary>
        static readonly Lazy<Catalog> s_catalog = new Lazy<Catalog>(() =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "ModelTests_" + Guid.NewGuid().ToString("N"));
            string esiDir = Path.Combine(dir, "esi");
            Directory.CreateDirectory(esiDir);
            foreach (string name in new[] { "Drive402.xml", "Drive402.eds", "Junction.xml" })
                File.Copy(DataFile(name), Path.Combine(esiDir, name));
            // A 16x14 image saved as vendor.bmp next to the ESI files. The first test checks that
            // the catalog copy of it is resized to 16x16.
            using (Bitmap bmp = new Bitmap(16, 14, PixelFormat.Format24bppRgb))
                bmp.Save(Path.Combine(esiDir, "vendor.bmp"), ImageFormat.Bmp);
            // A second revision of the drive, made by swapping the revision text in a copy of the
            // ESI. It is imported into the sub-folder named by ImportESI's third argument, so a
            // query without a revision sees two drive revisions.
            File.WriteAllText(Path.Combine(esiDir, "Drive402r13.xml"),
                File.ReadAllText(DataFile("Drive402.xml")).Replace("#x00020001", "#x00010003"));

            var factory = new ECATFactory { CatalogPath = Path.Combine(dir, "catalog") };
            // The counts are added up and stored so that a test can assert the total without
            // importing again.
            int imported = factory.ImportESI(Path.Combine(esiDir, "Drive402.xml"), null)
                + factory.ImportESI(Path.Combine(esiDir, "Junction.xml"), null)
                + factory.ImportESI(Path.Combine(esiDir, "Drive402r13.xml"), null, "EtherCATold");
            return new Catalog { Path = Path.Combine(dir, "catalog"), Imported = imported };
        });

        static ECATFactory NewFactory()
        {
            // A new factory each time means a new template cache, while the catalog files stay
            // shared. Tests that assert Same or NotSame on templates depend on this.
            return new ECATFactory { CatalogPath = s_catalog.Value.Path };
        }

        /// <summary>
        /// QueryCatalogForDeviceTemplate returns null when no entry matches, and LoadDeviceTemplate
        /// returns null for null. A missing device therefore gives null here, not an exception.
        /// </summary>
        static ECATDeviceTemplate Template(ECATFactory factory, uint productCode, uint revisionNo)
        {
            return factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(Vendor, productCode, revisionNo, null));
        }

        static ECATDeviceTemplate Drive(ECATFactory factory)
        {
            return Template(factory, 0x1234, 0x00020001);
        }

        static ECATDeviceTemplate Junction(ECATFactory factory)
        {
            return Template(factory, 4, 0x00010000);
        }

        /// <summary>
        /// A project in a folder of its own with one master.
        /// </summary>
        static ECATMaster NewMaster(out ECATPrj prj)
        {
            // Each project gets its own work folder, so saved files and exports from different
            // tests never meet.
            string workPath = Path.Combine(Path.GetTempPath(), "ModelTestsPrj_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(workPath);
            ECATFactory factory = NewFactory();
            prj = factory.CreatePrj(workPath);
            ECATMaster master = factory.CreateMaster();
            // AddMaster returns false when it refuses the master, so this assert stops the test at
            // setup rather than later.
            Assert.True(prj.AddMaster(master));
            return master;
        }

        [Fact]
        public void ImportESIWritesTemplatesImagesAndSourceFiles()
        {
            string catalog = s_catalog.Value.Path;
            // One template per imported device: the drive, the junction and the older drive
            // revision.
            Assert.Equal(3, s_catalog.Value.Imported);

            string dir = Path.Combine(catalog, "EtherCATcustom");
            // Template files are named caption_vendor_product_revision.PCT and go to
            // EtherCATcustom when no sub-folder is given.
            Assert.True(File.Exists(Path.Combine(dir, "Drive402_999_00001234_00020001.PCT")));
            Assert.True(File.Exists(Path.Combine(dir, "Junction_999_00000004_00010000.PCT")));
            Assert.True(File.Exists(Path.Combine(catalog, "EtherCATold", "Drive402_999_00001234_00010003.PCT")));
            // The ESI sources, the drive's EDS and the vendor image are copied under ESI next to
            // the templates.
            foreach (string source in new[] { "Drive402.xml", "Drive402.eds", "vendor.bmp", "Junction.xml" })
                Assert.True(File.Exists(Path.Combine(dir, "ESI", source)), source);

            // The vendor image is resized to 16x16.
            using (Bitmap vendorImg = new Bitmap(Path.Combine(dir, "img", "ECATVendor999.BMP")))
                Assert.Equal(new Size(16, 16), vendorImg.Size);

            ECATDeviceTemplate drive = Drive(NewFactory());
            Assert.Equal("Drive402", drive.Caption);
            Assert.Equal("Drive 402", drive.Description);
            Assert.Equal("Test Vendor", drive.VendorName);
            Assert.Equal("2.1", drive.Version);
            // IconFileName is relative to the template folder and uses the platform's separator.
            Assert.Equal("img" + Path.DirectorySeparatorChar + "DRIVE.BMP", drive.IconFileName);
            // The EDS file of the drive is the dictionary of the template.
            Assert.NotEmpty(drive.GetDictObjects(ECATDictObjectFilter.Any));
        }

        [Fact]
        public void ImportESICopiesAVendorImageItsDevicesShareAgain()
        {
            // The junction's ESI with a second device and the vendor image in an external file.
            string dir = Path.Combine(Path.GetTempPath(), "ModelTestsShared_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (Bitmap bmp = new Bitmap(16, 14, PixelFormat.Format24bppRgb))
                bmp.Save(Path.Combine(dir, "vendor.bmp"), ImageFormat.Bmp);
            string esi = Path.Combine(dir, "Junctions.xml");
            // Replace inserts an ImageFile16x14 element into Vendor and a second Device before the
            // closing Devices tag.
            File.WriteAllText(esi, File.ReadAllText(DataFile("Junction.xml"))
                .Replace("</Vendor>", "<ImageFile16x14>vendor.bmp</ImageFile16x14></Vendor>")
                .Replace("</Devices>", "<Device Physics=\"YY\"><Type ProductCode=\"#x00000005\" RevisionNo=\"#x00010000\">Junction2</Type>"
                    + "<Name LcId=\"1033\">2-port junction</Name></Device></Devices>"));

            var factory = new ECATFactory { CatalogPath = Path.Combine(dir, "catalog") };
            Assert.Equal(2, factory.ImportESI(esi, null));
            // Importing the same file again still reports both devices, so a second import redoes
            // the work and does not skip existing templates.
            Assert.Equal(2, factory.ImportESI(esi, null));
            string custom = Path.Combine(dir, "catalog", "EtherCATcustom");
            Assert.True(File.Exists(Path.Combine(custom, "Junction_999_00000004_00010000.PCT")));
            Assert.True(File.Exists(Path.Combine(custom, "Junction2_999_00000005_00010000.PCT")));
        }

        [Fact]
        public void CatalogFindsTemplatesByIdentityAndCaption()
        {
            ECATFactory factory = NewFactory();

            ECATDeviceTemplate drive = Drive(factory);
            // DeviceID is the template file name without its extension.
            Assert.Equal("Drive402_999_00001234_00020001", drive.DeviceID);
            Assert.Equal(0x00020001u, drive.RevisionNo);
            // QueryCatalog with "@template" returns the same reference that LoadDeviceTemplate
            // takes, and the factory hands back the cached instance rather than a new one.
            Assert.Same(drive, factory.LoadDeviceTemplate(factory.QueryCatalog(Vendor, 0x1234, 0x00020001, "Drive402", "@template")));
            // A null revision and caption match any, and "@caption" selects the caption attribute
            // of the entry found.
            Assert.Equal("Junction", factory.QueryCatalog(Vendor, 4, null, null, "@caption"));

            Assert.Null(factory.QueryCatalogForDeviceTemplate(Vendor, 0x1234, 0x00030000, null));
            // The caption argument filters too: a matching identity with another caption gives
            // null.
            Assert.Null(factory.QueryCatalog(Vendor, 0x1234, 0x00020001, "Other", "@template"));

            // A cache reset without loading leaves the catalog empty until it is loaded again.
            Assert.True(factory.ResetCatalogCache(false));
            // A reset with false leaves the cache empty, so queries return null until a reset with
            // true reloads it.
            Assert.Null(factory.QueryCatalog(Vendor, 4, null, null, "@caption"));
            Assert.True(factory.ResetCatalogCache(true));
            Assert.Equal("Junction", factory.QueryCatalog(Vendor, 4, null, null, "@caption"));
        }

        [Fact]
        public void HighestRevisionComparesTheWordsSwappedWhenAsked()
        {
            ECATFactory factory = NewFactory();

            // Unswapped, 0x00020001 is above 0x00010003, so revision 2.1 wins.
            Assert.Equal(0x00020001u, factory.QueryCatalogForHighestRevision(Vendor, 0x1234, null, false));
            // Swapped, revision 1.3 ranks above 2.1.
            Assert.Equal(0x00010003u, factory.QueryCatalogForHighestRevision(Vendor, 0x1234, "Drive402", true));
            // A product with no catalog entry throws rather than returning 0.
            Assert.Throws<ArgumentException>(() => factory.QueryCatalogForHighestRevision(Vendor, 0x9999, null, false));
        }

        [Fact]
        public void ProjectWithSlavesAndAHotConnectGroup()
        {
            ECATMaster master = NewMaster(out ECATPrj prj);
            ECATFactory factory = prj.Factory;
            // Masters get a name counter just as slaves do, starting at 1.
            Assert.Equal("Master_1", master.Name);
            Assert.Same(prj, master.Project);

            ECATSlave drive1 = master.SlavesList.AddSlaveFromTemplate(Drive(factory));
            ECATSlave drive2 = factory.CreateSlave(Drive(factory));
            // CreateSlave makes a slave with no parent, and AddSlave attaches it and returns
            // whether it was accepted.
            Assert.True(master.SlavesList.AddSlave(drive2));

            ECATHotConnectGroup group = factory.CreateHotConnectGroup("Tool");
            Assert.True(master.AddHotConnectGroup(group));
            // A second group with a name already in use on the master is refused.
            Assert.False(master.AddHotConnectGroup(factory.CreateHotConnectGroup("Tool")));
            ECATSlave tool = group.AddSlaveFromTemplate(Drive(factory));

            // The name counter is per caption across the whole master, hot connect groups
            // included, so the slave in the group becomes Drive402_3.
            Assert.Equal(new[] { "Drive402_1", "Drive402_2", "Drive402_3" }, master.GetAllSlaves().Select(s => s.Name));
            Assert.Equal(new[] { drive1, drive2, tool }, master.GetAllEnabledSlaves());
            Assert.Same(master, tool.Master);
            Assert.Same(group, master.HotConnectGroups.Single());
            Assert.Equal(1, master.HotConnectGroupsCount);

            // Auto-increment addresses count down from 0 in frame order, physical ones up from 1001.
            Assert.Equal(new ushort[] { 0, 0xFFFF, 0xFFFE }, master.GetAllEnabledSlaves().Select(s => s.AutoIncrAddr));
            Assert.Equal(new ushort[] { 1001, 1002, 1003 }, master.GetAllEnabledSlaves().Select(s => s.PhysAddr));
            // ProcessingOrder is zero-based, so the second slave in the frame has 1.
            Assert.Equal(1, drive2.ProcessingOrder);
            // The previous port text names the physical address of the slave before, that slave's
            // port letter and, where the port has one, its name in quotes.
            Assert.Equal("1001 - B 'OUT'", drive2.PreviousPortString);
            // The first slave of a hot connect group takes its previous port from the master, not
            // from the slave before it.
            Assert.Equal("Master", tool.PreviousPortString);

            // The first slave of a group is identified.
            Assert.True(tool.CheckIdentification);
            Assert.True(tool.IsFirstSlaveInHotConnectGroup());
            // Adding slaves and groups through a project's master sets the project's ModifiedFlag.
            Assert.True(prj.ModifiedFlag);
        }

        [Fact]
        public void SlaveNamesAndAddressesAreCheckedAndAssignedByTheMaster()
        {
            ECATMaster master = NewMaster(out ECATPrj prj);
            ECATDeviceTemplate drive = Drive(prj.Factory);
            ECATSlave s1 = master.SlavesList.AddSlaveFromTemplate(drive);
            ECATSlave s2 = master.SlavesList.AddSlaveFromTemplate(drive);

            // Name setters check uniqueness within the master: a duplicate throws
            // ArgumentException, and an empty name throws ArgumentNullException.
            Assert.Throws<ArgumentException>(() => s2.Name = s1.Name);
            Assert.Throws<ArgumentNullException>(() => s2.Name = "");
            s2.Name = "Axis2";
            Assert.Equal("Axis2", s2.Name);

            // A slave whose name is in use is not added.
            ECATSlave twin = prj.Factory.CreateSlave(drive);
            twin.Name = "Axis2";
            // AddSlave returns false instead of throwing, and LastResult records why.
            Assert.False(master.SlavesList.AddSlave(twin));
            Assert.Equal(ECATSlavesListResult.InvalidName, master.SlavesList.LastResult);

            // Only a manual address can be set, and not to 0; automatic ones skip it.
            Assert.Throws<ArgumentException>(() => s1.PhysAddr = 2000);
            s1.ManualPhysAddr = true;
            Assert.Throws<ArgumentException>(() => s1.PhysAddr = 0);
            s1.PhysAddr = 1002;
            ECATSlave s3 = master.SlavesList.AddSlaveFromTemplate(drive);
            // s1 holds 1002 by hand, so s2 takes the first free address, 1001, and s3 skips 1002
            // and takes 1003.
            Assert.Equal(new ushort[] { 1002, 1001, 1003 }, new[] { s1, s2, s3 }.Select(s => s.PhysAddr));

            // Back to automatic, and a disabled slave leaves the numbering.
            s1.ManualPhysAddr = false;
            s2.Enabled = false;
            // Once manual addressing is off and s2 is disabled, s1 and s3 are numbered as if s2
            // did not exist: 1001 and 1002, and auto-increment 0 and 0xFFFF.
            Assert.Equal(new ushort[] { 1001, 1002 }, new[] { s1, s3 }.Select(s => s.PhysAddr));
            Assert.Equal(new ushort[] { 0, 0xFFFF }, new[] { s1, s3 }.Select(s => s.AutoIncrAddr));
            Assert.Equal(new[] { s1, s3 }, master.GetAllEnabledSlaves());
        }

        [Fact]
        public void ProjectSavesAndLoadsBackWithTheSameContent()
        {
            ECATMaster master = NewMaster(out ECATPrj prj);
            ECATFactory factory = prj.Factory;
            prj.Name = "Line";
            ECATSlave axis = master.SlavesList.AddSlaveFromTemplate(Drive(factory));
            master.SlavesList.AddSlaveFromTemplate(Junction(factory));
            ECATHotConnectGroup group = factory.CreateHotConnectGroup("Tool");
            master.AddHotConnectGroup(group);
            group.AddSlaveFromTemplate(Drive(factory));
            ECATSyncUnit su = factory.CreateSyncUnit("Fast");
            master.AddSyncUnit(su);
            ECATTask task = factory.CreateTask("T1", 500, 1);
            master.AddTask(task);
            // Sync unit assignment 0 of the drive refers to objects of this master. After loading,
            // these references must point to the loaded master's own objects.
            axis.GetSyncUnitAssign(0).SyncUnit = su;
            axis.GetSyncUnitAssign(0).Task = task;
            master.AddRawCmd(factory.CreateRawCmd());
            master.EoE_enable = true;
            master.EoE_ipAddress = "192.168.10.1";
            master.DCShiftTime = 100000;
            // The master is disabled before saving, and its slaves are still listed as enabled
            // after the load.
            master.Enabled = false;
            axis.FindPDO(0x1A00).PDOEntriesList.First().PLCVariable = "StatusAxis1";

            string file = Path.Combine(prj.WorkPath, "line.ecat");
            Assert.True(prj.Save(file));
            // A successful Save clears ModifiedFlag.
            Assert.False(prj.ModifiedFlag);

            ECATPrj loaded = factory.LoadPrj(file);
            // Comparing the serialized text of both projects checks that everything written came
            // back, including settings that no assert below looks at.
            Assert.Equal(prj.SaveToString(), loaded.SaveToString());

            ECATMaster master2 = loaded.GetMaster(0);
            Assert.Same(loaded, master2.Project);
            Assert.Equal(new[] { "Drive402_1", "Junction_1", "Drive402_2" }, master2.GetAllEnabledSlaves().Select(s => s.Name));
            Assert.Equal("Tool", master2.HotConnectGroups.Single().Name);
            ECATSlave axis2 = master2.SlavesList[0];
            Assert.Same(master2, axis2.Master);
            Assert.Same(master2.SyncUnitsList.Single(s => s.Name == "Fast"), axis2.GetSyncUnitAssign(0).SyncUnit);
            Assert.Same(master2.TasksList.Single(), axis2.GetSyncUnitAssign(0).Task);
            Assert.True(loaded.IsPLCVarUsed("StatusAxis1"));
            // The sync unit's DC cycle time comes from the assigned task, which was created with
            // 500.
            Assert.Equal(500, axis2.GetSUCycleTimeForDC(0));

            // Edits of the loaded objects mark the loaded project.
            Assert.False(loaded.ModifiedFlag);
            master2.EoE_gateway = "192.168.10.254";
            // Objects created by LoadPrj belong to the loaded project, so editing them marks that
            // project as modified.
            Assert.True(loaded.ModifiedFlag);
        }

        [Fact]
        public void ExportedSlaveImportsWithItsSettings()
        {
            ECATMaster master = NewMaster(out ECATPrj prj);
            ECATSlave axis = master.SlavesList.AddSlaveFromTemplate(Drive(prj.Factory));
            axis.Name = "Axis";
            // A setting changed away from the template's value, so the import shows that settings
            // travel with the file.
            axis.MailboxPollTime = 7;

            string file = Path.Combine(prj.WorkPath, "axis.xml");
            Assert.True(axis.ExportToFile(file));
            // An imported slave is not attached to anything until it is added to a list.
            ECATSlave imported = prj.Factory.ImportSlaveFromFile(file);

            Assert.Equal("Axis", imported.Name);
            Assert.Null(imported.Parent);
            // Import uses this factory's cache, so it gets the same template instance as the
            // exported slave.
            Assert.Same(axis.Template, imported.Template);
            Assert.Equal(7u, imported.MailboxPollTime);
            Assert.Equal(axis.PDOCount, imported.PDOCount);

            // Added to the same master it needs a new name.
            Assert.False(master.SlavesList.AddSlave(imported));
            imported.ResetName();
            Assert.True(master.SlavesList.AddSlave(imported));
            // ResetName gives the next free counter name; Drive402_1 is free because the first
            // slave was renamed.
            Assert.Equal("Drive402_1", imported.Name);
            // As the second slave in the frame, it gets auto-increment 0xFFFF.
            Assert.Equal(0xFFFF, imported.AutoIncrAddr);
        }

        [Fact]
        public void NetworkGraphAndAddressesFollowThePorts()
        {
            ECATMaster master = NewMaster(out ECATPrj prj);
            ECATFactory factory = prj.Factory;
            ECATSlave junction = master.SlavesList.AddSlaveFromTemplate(Junction(factory));
            ECATSlave next = master.SlavesList.AddSlaveFromTemplate(Drive(factory));
            // The junction goes on at port C and branches at D and B.
            Assert.Equal(ECATPortNum.C, junction.Template.OutPortNum);
            ECATSlave onD = junction.SubNetworks.Single(n => n.PortNum == ECATPortNum.D).AddSlaveFromTemplate(Drive(factory));
            ECATSlave onB = junction.SubNetworks.Single(n => n.PortNum == ECATPortNum.B).AddSlaveFromTemplate(Drive(factory));

            // Frames pass the ports in the order A, D, B, C.
            Assert.Equal(new[] { junction, onD, onB, next }, master.GetAllEnabledSlaves());
            // Physical addresses follow the same A, D, B, C order in which frames pass the ports.
            Assert.Equal(new ushort[] { 1001, 1002, 1003, 1004 }, new[] { junction, onD, onB, next }.Select(s => s.PhysAddr));
            // The slave after the junction shows port C with no quoted name, because this port has
            // none.
            Assert.Equal("1001 - C", next.PreviousPortString);

            var graph = new ECATNetworkGraph(master);
            Assert.Same(onD, graph.GetConnectedSlave(junction, junction.Template.GetPort(ECATPortNum.D)));
            Assert.Same(onB, graph.GetConnectedSlave(junction, junction.Template.GetPort(ECATPortNum.B)));
            Assert.Same(next, graph.GetConnectedSlave(junction, junction.Template.GetPort(ECATPortNum.C)));
            // A port that nothing is attached to gives null rather than throwing.
            Assert.Null(graph.GetConnectedSlave(onD, onD.Template.GetPort(ECATPortNum.B)));

            // A disabled branch is left out of the graph.
            onD.Enabled = false;
            // The graph is built from the master at construction, so it must be rebuilt after a
            // change.
            graph = new ECATNetworkGraph(master);
            Assert.Null(graph.GetConnectedSlave(junction, junction.Template.GetPort(ECATPortNum.D)));
            // Disabling onD also closes the gap in physical addresses.
            Assert.Equal(new ushort[] { 1001, 1002, 1003 }, new[] { junction, onB, next }.Select(s => s.PhysAddr));
        }

        [Fact]
        public void SlavesMoveFromAScannedMaster()
        {
            ECATMaster master = NewMaster(out ECATPrj prj);
            ECATFactory factory = prj.Factory;
            // This master is never added to a project and serves only as the source of the move.
            ECATMaster scanned = factory.CreateMaster();
            scanned.SlavesList.AddSlaveFromTemplate(Junction(factory));
            scanned.SlavesList.AddSlaveFromTemplate(Drive(factory));
            ECATHotConnectGroup group = factory.CreateHotConnectGroup("Tool");
            scanned.AddHotConnectGroup(group);
            group.AddSlaveFromTemplate(Drive(factory));

            master.MoveAllSlavesFromMaster(scanned, false, false);

            // The move leaves the source with no slaves and no hot connect groups.
            Assert.Empty(scanned.GetAllSlaves());
            Assert.Equal(0, scanned.HotConnectGroupsCount);
            ECATSlave[] slaves = master.GetAllEnabledSlaves();
            // Names are kept as they were on the scanned master.
            Assert.Equal(new[] { "Junction_1", "Drive402_1", "Drive402_2" }, slaves.Select(s => s.Name));
            Assert.All(slaves, s => Assert.Same(master, s.Master));
            Assert.Equal("Tool", master.HotConnectGroups.Single().Name);
            // Moved slaves are numbered afresh on the target master.
            Assert.Equal(new ushort[] { 1001, 1002, 1003 }, slaves.Select(s => s.PhysAddr));
        }

        [Fact]
        public void TemplateCacheLoadsEachFileOnceAndUnloadsTheUnused()
        {
            ECATMaster master = NewMaster(out ECATPrj prj);
            ECATFactory factory = prj.Factory;
            ECATDeviceTemplate drive = Drive(factory);
            // The second load of the same identity returns the cached instance.
            Assert.Same(drive, Drive(factory));
            Assert.Null(factory.LoadDeviceTemplate(null));
            master.SlavesList.AddSlaveFromTemplate(drive);
            // The junction is loaded but not used by any slave, so the unload below drops it.
            Junction(factory);
            Assert.Equal(new[] { "Drive402_999_00001234_00020001", "Junction_999_00000004_00010000" },
                factory.GetLoadedTemplatesDeviceIDs().OrderBy(id => id));

            // UnloadUnunsedTemplates keeps only the templates that slaves of the given project
            // use.
            factory.UnloadUnunsedTemplates(prj);
            Assert.Equal(new[] { drive.FileName }, factory.GetLoadedTemplatesFileNames());

            factory.ResetLoadedTemplatesCache();
            Assert.Empty(factory.GetLoadedTemplatesFileNames());
            ECATDeviceTemplate reloaded = Drive(factory);
            // After the cache reset a load reads the file again and returns a new instance with
            // the same DeviceID.
            Assert.NotSame(drive, reloaded);
            Assert.Equal(drive.DeviceID, reloaded.DeviceID);
        }
    }
}

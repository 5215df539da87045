using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ECATCfg;
using Xunit;

namespace Tests.ECATCfg
{
    /// <summary>
    /// The ESI, device template, ENI and EDS file classes, on the test files Drive402.xml/.eds.
    /// </summary>
    public class FileFormatTests
    {
        static string DataFile(string name, [CallerFilePath] string src = "")
        {
            return Path.Combine(Path.GetDirectoryName(src), name);
        }

        static ESIFile.EtherCATInfo ReadESI()
        {
            // As ECATFactory.ImportESI reads it.
            var settings = new XmlReaderSettings { IgnoreComments = true };
            using (XmlReader reader = XmlReader.Create(DataFile("Drive402.xml"), settings))
                return (ESIFile.EtherCATInfo)new XmlSerializer(typeof(ESIFile.EtherCATInfo)).Deserialize(reader);
        }

        [Fact]
        public void EsiFileDeserializesWithTheValuesTheLibraryReads()
        {
            ESIFile.EtherCATInfo esi = ReadESI();
            Assert.Equal("1.6", esi.Version);
            Assert.Equal(0x999, esi.Vendor.Id.FromHexDec());
            Assert.Equal(ESIFile.ItemChoiceType.ImageFile16x14, esi.Vendor.ItemElementName);
            Assert.Equal("vendor.bmp", esi.Vendor.Item);
            ESIFile.EtherCATInfoDescriptionsGroup group = esi.Descriptions.FindGroup("Drives");
            Assert.Equal(ESIFile.ItemChoiceType1.Type, group.ItemElementName);
            Assert.Equal("DRIVE", group.Item);
            Assert.True(group.SortOrderSpecified);
            Assert.Null(esi.Descriptions.FindGroup("Terminals"));

            ESIFile.EtherCATInfoDescriptionsDevice dev = esi.Descriptions.Devices.Single();
            Assert.Equal("YY", dev.Physics);
            Assert.Equal("Drive402", dev.Type.Value);
            Assert.Equal("00001234", dev.Type.ProductCode.ToHex32());
            Assert.Equal("2.1", dev.Type.RevisionNo.ToVersion32());
            Assert.True(dev.Type.CheckRevisionNoSpecified);
            Assert.Equal(ESIFile.DeviceTypeTypeCheckRevisionNo.LW_EQ, dev.Type.CheckRevisionNo);
            Assert.False(dev.Type.CheckProductCodeSpecified);
            Assert.Equal(ESIFile.ItemChoiceType5.Image16x14, dev.ItemElementName);
            Assert.Equal(new byte[] { 0x42, 0x4D }, dev.Item);
            Assert.Equal(9000, dev.Info.StateMachine.Timeout.SafeopOpTimeout);
            Assert.Equal(new[] { "IN", "OUT" }, dev.Info.Port.Select(p => p.Label));
            Assert.Equal(0x134, dev.Info.IdentificationAdo.FromHexDec());

            // Sync managers, FMMUs and PDOs
            Assert.Equal(new[] { "MBoxOut", "MBoxIn", "Outputs", "Inputs" }, dev.Sm.Select(sm => sm.Value));
            Assert.Equal(0x1080, dev.Sm[1].StartAddress.FromHexDec());
            Assert.Equal(new[] { "Outputs", "Inputs", "MBoxState" }, dev.Fmmu.Select(f => f.Value));
            Assert.False(dev.Fmmu[0].SuSpecified);
            ESIFile.PdoType rx = dev.RxPdo.Single();
            Assert.True(rx.FixedSpecified && rx.Fixed && rx.SmSpecified);
            Assert.Equal(2, rx.Sm);
            Assert.Equal(0, rx.Entry[1].Index.Value.FromHexDec());
            Assert.Equal(0, rx.Entry[1].SubIndex.FromHexDec());
            ESIFile.PdoType tx = dev.TxPdo.Single();
            Assert.Equal(0x1A00, tx.Index.Value.FromHexDec());
            Assert.False(tx.OSMinSpecified || tx.OverwrittenByModuleSpecified);
            Assert.Equal("#x1A01", tx.Exclude.Single().Value);
            ESIFile.PdoTypeEntry status = tx.Entry.Single();
            Assert.Equal(0x6041, status.Index.Value.FromHexDec());
            Assert.Equal(16, status.BitLen);
            Assert.Equal("UINT", Utils.NormalizeIECType(status.DataType.Value));
            Assert.Equal("Statusword", status.Name.Single().Value);

            // Mailbox and CoE start-up command
            Assert.True(dev.Mailbox.DataLinkLayer);
            Assert.Equal("Drive402.eds", dev.Mailbox.CoE.EdsFile);
            Assert.True(dev.Mailbox.CoE.PdoAssignSpecified && dev.Mailbox.CoE.PdoAssign);
            Assert.True(dev.Mailbox.CoE.PdoConfigSpecified && !dev.Mailbox.CoE.PdoConfig);
            Assert.Null(dev.Mailbox.EoE);
            Assert.NotNull(dev.Mailbox.FoE);
            ESIFile.DeviceTypeMailboxCoEInitCmd cmd = dev.Mailbox.CoE.InitCmd.Single();
            Assert.Equal(new[] { "PS" }, cmd.Transition);
            Assert.Equal(new byte[] { 0x08 }, cmd.Data);

            // DC operation modes
            ESIFile.DeviceTypeDCOpMode dc = dev.Dc.OpMode[0];
            Assert.Equal(2, dev.Dc.OpMode.Length);
            Assert.Equal(0x300, dc.AssignActivate.FromHexDec());
            Assert.True(dc.CycleTimeSync0.FactorSpecified);
            Assert.Equal(1, dc.CycleTimeSync0.Factor);
            Assert.Equal(250000, dc.ShiftTimeSync0.Value);
            Assert.True(dc.ShiftTimeSync0.InputSpecified && !dc.ShiftTimeSync0.Input);
            Assert.Null(dc.CycleTimeSync1);
            Assert.Equal(3, dc.Sm.Single().No);
            Assert.Equal(1, dc.Sm[0].Pdo.Single().OSFac);

            // ESC registers and EEPROM: the boot mailbox is the BootStrap item (choice value 0)
            Assert.Equal(0x9C2, dev.ESC.Reg0400.FromHexDec());
            int boot = Array.IndexOf(dev.Eeprom.ItemsElementName, ESIFile.ItemsChoiceType2.BootStrap);
            Assert.Equal(0, (int)dev.Eeprom.ItemsElementName[boot]);
            Assert.Equal(new byte[] { 0x00, 0x10, 0x80, 0x00, 0x80, 0x10, 0x80, 0x00 }, dev.Eeprom.Items[boot]);

            // Profile and dictionary with an enum data type
            ESIFile.DeviceTypeProfile profile = dev.Profile.Single();
            Assert.True(profile.ProfileNoSpecified && profile.AddInfoSpecified);
            Assert.Equal(402, profile.ProfileNo);
            var dict = Assert.IsType<ESIFile.DictionaryType>(profile.Item);
            Assert.False(dict.DataTypes[0].IsEnum);
            ESIFile.DataTypeType modes = dict.DataTypes[1];
            Assert.True(modes.IsEnum);
            Assert.Equal("SINT", modes.BaseType);
            Assert.Equal(new ulong[] { 1, 8 }, modes.Items.Cast<ESIFile.EnumInfoType>().Select(e => Utils.FromHexDecU64(e.Enum)));
            Assert.Equal("Cyclic sync position", ((ESIFile.EnumInfoType)modes.Items[1]).Text.Single().Value);
            ESIFile.ObjectType modesObj = dict.Objects[1];
            Assert.Equal(0x6060, modesObj.Index.Value.FromHexDec());
            Assert.Equal(modes.Name, modesObj.Type);
            Assert.Equal("R", modesObj.Flags.PdoMapping);
            Assert.Equal(new byte[] { 0, 0 }, dict.Objects[0].Info.DefaultData);
        }

        [Fact]
        public void DeviceTemplateKeepsTheDeviceAndItsEdsDictionary()
        {
            // ImportESI embeds the ESI device and the EDS file in a device template, and
            // ECATDeviceTemplate reads them back from there.
            ESIFile.EtherCATInfo esi = ReadESI();
            var pct = new PCTFile.devicetemplate
            {
                deviceinfo = new PCTFile.deviceinfo { caption = "Drive402", ECATVendorID = 0x999, ECATVendorIDSpecified = true, protocols = new[] { "EtherCAT_port_Y" } },
                EtherCATconfig = new PCTFile.EtherCATconfig { VendorId = esi.Vendor.Id, Device = esi.Descriptions.Devices[0], EDSFile = new EDS.EDSFile(DataFile("Drive402.eds")) },
                plcconfig = new PCTFile.plcconfig()
            };
            var ser = new XmlSerializer(typeof(PCTFile.devicetemplate));
            var text = new StringWriter();
            ser.Serialize(text, pct);
            var doc = new XmlDocument();
            doc.LoadXml(text.ToString());
            Assert.Equal("2457", doc.SelectSingleNode("//deviceinfo[@caption = 'Drive402']/@ECATVendorID").Value);

            var back = (PCTFile.devicetemplate)ser.Deserialize(new StringReader(text.ToString()));
            ESIFile.EtherCATInfoDescriptionsDevice dev = back.EtherCATconfig.Device;
            Assert.Equal("#x00001234", dev.Type.ProductCode);
            Assert.Equal(ESIFile.ItemChoiceType5.Image16x14, dev.ItemElementName);
            Assert.Equal(new byte[] { 0x42, 0x4D }, dev.Item);
            Assert.True(((ESIFile.DictionaryType)dev.Profile[0].Item).DataTypes[1].IsEnum);
            Assert.Equal(ESIFile.ItemsChoiceType2.BootStrap, dev.Eeprom.ItemsElementName[1]);
            Assert.Equal("Vendor ID", back.EtherCATconfig.EDSFile.FindDictObject(0x1018, 1).ParameterName);
        }

        [Fact]
        public void EniSlaveWritesItsElementsUnderTheirNames()
        {
            var slave = new ENIFile.EtherCATConfigConfigSlave
            {
                Info = new ENIFile.EtherCATConfigConfigSlaveInfo { Name = "Drive", PhysAddr = 1001 },
                ProcessData = new ENIFile.EtherCATConfigConfigSlaveProcessData
                {
                    Items = new[] { new ENIFile.PdoType { Index = "#x1A00" }, new ENIFile.PdoType { Index = "#x1600" } },
                    ItemsElementName = new[] { ENIFile.ItemsChoiceType1.Tx, ENIFile.ItemsChoiceType1.Rx }
                },
                InitCmds = new[]
                {
                    new ENIFile.ECatCmdType(null, "read identity", (int)ENIFile.EcCmdType.APRD, 0, 0x0134, 1, 3, 2,
                        new byte[] { 0x21, 0x00 }, null, 5000, ENIFile.ECatCmdTypeRequires.Required, ENIFile.ECatCmdTypeValidateType.Unset),
                    new ENIFile.ECatCmdType(new[] { ENIFile.TransitionType.IP }, "request", (int)ENIFile.EcCmdType.APWR, 0, 0x0120, 1, 3,
                        new byte[] { 0x02, 0x00 }, null, null, 0, null, ENIFile.ECatCmdTypeValidateType.Unset)
                },
                PreviousPort = new[] { new ENIFile.EtherCATConfigConfigSlavePreviousPort(1, 1000) },
                DC = new ENIFile.EtherCATConfigConfigSlaveDC { CycleTime0 = 1000000, CycleTime0Specified = true, CycleTime1_Original = 5 }
            };
            var eni = new ENIFile.EtherCATConfig { Config = new ENIFile.EtherCATConfigConfig { Slave = new[] { slave } } };
            var text = new StringWriter();
            new XmlSerializer(typeof(ENIFile.EtherCATConfig)).Serialize(text, eni);
            var doc = new XmlDocument();
            doc.LoadXml(text.ToString());

            XmlNode s = doc.SelectSingleNode("/EtherCATConfig/Config/Slave");
            Assert.Equal("#x1A00", s.SelectSingleNode("ProcessData/TxPdo/Index").InnerText);
            Assert.Equal("#x1600", s.SelectSingleNode("ProcessData/RxPdo/Index").InnerText);
            XmlNodeList cmds = s.SelectNodes("InitCmds/InitCmd");
            Assert.Equal("2", cmds[0].SelectSingleNode("DataLength").InnerText);
            Assert.Null(cmds[0].SelectSingleNode("Data"));
            Assert.Equal("2100", cmds[0].SelectSingleNode("Validate/Data").InnerText);
            Assert.Equal("5000", cmds[0].SelectSingleNode("Validate/Timeout").InnerText);
            Assert.Equal("cycle", cmds[0].SelectSingleNode("Requires").InnerText);
            Assert.Equal("IP", cmds[1].SelectSingleNode("Transition").InnerText);
            Assert.Equal("0200", cmds[1].SelectSingleNode("Data").InnerText);
            Assert.Null(cmds[1].SelectSingleNode("Requires|Validate|DataLength"));
            Assert.Equal("B", s.SelectSingleNode("PreviousPort/Port").InnerText);
            Assert.Equal("1000000", s.SelectSingleNode("DC/CycleTime0").InnerText);
            Assert.Null(s.SelectSingleNode("DC/ShiftTime|DC/CycleTime1|DC/CycleTime1_Original"));
        }

        [Fact]
        public void EdsFileParsesIntoItsObjects()
        {
            var eds = new EDS.EDSFile(DataFile("Drive402.eds"));
            Assert.Equal(new ushort[] { 0x1000, 0x1018 }, eds.MandatoryObjects.Select(o => o.Index));
            Assert.Null(eds.ManufacturerObjects);

            EDS.EDSDictObject identity = eds.FindDictObject(0x1018, null);
            Assert.Equal(9, identity.ObjectType);
            Assert.Equal(new ushort[] { 0, 1 }, identity.SubObjects.Select(o => o.SubIndex));
            EDS.EDSDictObject vendor = eds.FindDictObject(0x1018, 1);
            Assert.Equal("UDINT", vendor.DataTypeName);
            Assert.Equal(0x999, vendor.DefaultValue.FromHexDec());
            Assert.Null(eds.FindDictObject(0x1018, 5));

            // A simple object is its own sub-index 0.
            EDS.EDSDictObject status = eds.FindDictObject(0x6041, 0);
            Assert.Same(eds.OptionalObjects.Single(), status);
            Assert.Equal("Statusword", status.ParameterName);
            Assert.Equal(16, status.BitSize);
            Assert.True(status.PDOMapping);
            Assert.Equal(7, eds.FindDictObject(0x1000, null).ObjectType);
            Assert.Null(eds.FindDictObject(0x6041, 1));
            Assert.Null(eds.FindDictObject(0x2000, null));
        }

        [Fact]
        public void EdsFileWithoutItsObjectsIsRefused()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "[DeviceInfo]\nVendorName=x\n");
                Assert.Throws<InvalidDataException>(() => new EDS.EDSFile(file));
                File.WriteAllText(file, "[MandatoryObjects]\nSupportedObjects=1\n1=0x1000\n");
                Assert.Throws<InvalidDataException>(() => new EDS.EDSFile(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

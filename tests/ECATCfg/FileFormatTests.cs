/*
 * Checks that the EDS parser reads Drive402.eds into its mandatory and optional dictionary
 * objects, which are then looked up by index and sub-index, and that a file without its object
 * sections throws InvalidDataException.
 */
using System;
using System.IO;
using System.Linq;
using ECATCfg;
using Xunit;
using static Tests.TestData;

namespace Tests.ECATCfg
{
    /// <summary>
    /// The EDS file class, on the test file Drive402.eds.
    /// </summary>
    public class FileFormatTests
    {
        [Fact]
        public void EdsFileParsesIntoItsObjects()
        {
            var eds = new EDS.EDSFile(DataFile("Drive402.eds"));
            Assert.Equal(new ushort[] { 0x1000, 0x1018 }, eds.MandatoryObjects.Select(o => o.Index));
            // The test file has no manufacturer objects section, so this list is null rather than
            // empty.
            Assert.Null(eds.ManufacturerObjects);

            // A null sub-index returns the whole object; 0x1018 is a record (type 9) whose
            // sub-objects are found separately.
            EDS.EDSDictObject identity = eds.FindDictObject(0x1018, null);
            Assert.Equal(9, identity.ObjectType);
            Assert.Equal(new ushort[] { 0, 1 }, identity.SubObjects.Select(o => o.SubIndex));
            EDS.EDSDictObject vendor = eds.FindDictObject(0x1018, 1);
            Assert.Equal("UDINT", vendor.DataTypeName);
            // DefaultValue holds the text of the file, so FromHexDec turns it into the number.
            Assert.Equal(0x999, vendor.DefaultValue.FromHexDec());
            // An absent sub-index gives null, not an exception.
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
                // This file lists 0x1000 without giving it a section of its own, and is refused as
                // well.
                File.WriteAllText(file, "[MandatoryObjects]\nSupportedObjects=1\n1=0x1000\n");
                Assert.Throws<InvalidDataException>(() => new EDS.EDSFile(file));
            }
            finally
            {
                // Runs even when an assertion throws, so the temp file does not remain.
                File.Delete(file);
            }
        }
    }
}

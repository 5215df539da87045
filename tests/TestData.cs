using System;
using System.IO;
using System.Runtime.CompilerServices;
using ECATCfg;

namespace Tests
{
    /// <summary>
    /// Test data files, found beside the test source that names them.
    /// </summary>
    internal static class TestData
    {
        internal static string DataFile(string name, [CallerFilePath] string src = "")
        {
            return Path.Combine(Path.GetDirectoryName(src), name);
        }

        /// <summary>
        /// One catalog folder for the ECATCfg tests, with the test drive and coupler imported.
        /// </summary>
        internal static readonly Lazy<string> DriveAndCouplerCatalog = new Lazy<string>(() =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "DriveAndCoupler_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var factory = new ECATFactory { CatalogPath = dir };
            factory.ImportESI(DataFile(Path.Combine("ECATCfg", "Drive402.xml")), null);
            factory.ImportESI(DataFile(Path.Combine("ECATCfg", "Coupler.xml")), null);
            return dir;
        });
    }
}

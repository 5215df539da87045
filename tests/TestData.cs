using System.IO;
using System.Runtime.CompilerServices;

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
    }
}

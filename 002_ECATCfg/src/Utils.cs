using System;
using System.Globalization;
using System.IO;

namespace ECATCfg
{
    /// <summary>
    /// Conversions and helpers shared by the library.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Parses an ETG HexDec value: "#x1A00" (or "0x1A00") is hex, anything else decimal. Null
        /// or blank text is 0. A negative decimal keeps its two's complement pattern.
        /// </summary>
        public static ulong FromHexDecU64(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return 0;
            s = s.Trim();
            if (s.StartsWith("#x", StringComparison.OrdinalIgnoreCase) || s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return ulong.Parse(s.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            if (s.StartsWith("-"))
                return unchecked((ulong)long.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture));
            return ulong.Parse(s, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses a 32-bit HexDec value. Values up to 0xFFFFFFFF keep their bit pattern, so
        /// (uint)"#xFFFFFFFF".FromHexDec() is 0xFFFFFFFF; wider values throw OverflowException.
        /// </summary>
        public static int FromHexDec(this string s)
        {
            ulong v = FromHexDecU64(s);
            long l = unchecked((long)v);
            if (v > uint.MaxValue && (l >= 0 || l < int.MinValue))
                throw new OverflowException("Value does not fit in 32 bits: " + s);
            return unchecked((int)v);
        }

        /// <summary>
        /// Formats a value as ETG hex text, e.g. 0x1A00 gives "#x1A00".
        /// </summary>
        public static string ToHexDec(int v)
        {
            return "#x" + v.ToString("X4");
        }

        /// <summary>
        /// HexDec text as 8 hex digits, e.g. "#x1234" gives "00001234".
        /// </summary>
        public static string ToHex32(this string s)
        {
            return s.FromHexDec().ToString("X8");
        }

        /// <summary>
        /// Version text of a revision number: high word "." low word, e.g. "#x00020001" gives "2.1".
        /// </summary>
        public static string ToVersion32(this string s)
        {
            uint v = (uint)s.FromHexDec();
            return (v >> 16) + "." + (v & 0xFFFF);
        }

        /// <summary>
        /// Maps CoE type names to IEC names (UNSIGNED16 to UINT, BOOLEAN to BOOL, ...). IEC names
        /// and unknown names are returned unchanged.
        /// </summary>
        public static string NormalizeIECType(string t)
        {
            if (t == null)
                return null;
            switch (t)
            {
                case "BOOLEAN": return "BOOL";
                case "INTEGER8": return "SINT";
                case "INTEGER16": return "INT";
                case "INTEGER32": return "DINT";
                case "INTEGER64": return "LINT";
                case "UNSIGNED8": return "USINT";
                case "UNSIGNED16": return "UINT";
                case "UNSIGNED32": return "UDINT";
                case "UNSIGNED64": return "ULINT";
                case "REAL32": return "REAL";
                case "REAL64": return "LREAL";
                case "VISIBLE_STRING": return "STRING";
            }
            if (t.StartsWith("VISIBLE_STRING("))
                return "STRING(" + t.Substring("VISIBLE_STRING(".Length);
            return t;
        }

        /// <summary>
        /// Bit size of an IEC type (BITn gives n, STRING(n) gives 8n), or -1 when the type has no
        /// fixed size.
        /// </summary>
        public static int GetIECTypeSize(string t)
        {
            t = NormalizeIECType(t);
            switch (t)
            {
                case "BOOL":
                case "BIT":
                    return 1;
                case "SINT":
                case "USINT":
                case "BYTE":
                    return 8;
                case "INT":
                case "UINT":
                case "WORD":
                    return 16;
                case "DINT":
                case "UDINT":
                case "DWORD":
                case "REAL":
                    return 32;
                case "LINT":
                case "ULINT":
                case "LWORD":
                case "LREAL":
                    return 64;
                case null:
                    return -1;
            }
            int n;
            if (t.StartsWith("BIT") && int.TryParse(t.Substring(3), NumberStyles.None, CultureInfo.InvariantCulture, out n))
                return n;
            if (t.StartsWith("STRING(") && t.EndsWith(")") && int.TryParse(t.Substring(7, t.Length - 8), NumberStyles.None, CultureInfo.InvariantCulture, out n))
                return ByteToBit(n);
            return -1;
        }

        /// <summary>
        /// True for the signed integer types SINT, INT, DINT, LINT (and their CoE names).
        /// </summary>
        public static bool IsSignedIntType(string t)
        {
            switch (NormalizeIECType(t))
            {
                case "SINT":
                case "INT":
                case "DINT":
                case "LINT":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Bytes needed for a number of bits (rounded up).
        /// </summary>
        public static int BitToByte(int bits)
        {
            return (bits + 7) / 8;
        }

        public static int ByteToBit(int bytes)
        {
            return bytes * 8;
        }

        public static double ns2us(int ns)
        {
            return ns / 1000.0;
        }

        /// <summary>
        /// Microseconds to nanoseconds, rounded to the nearest ns.
        /// </summary>
        public static int us2ns(double us)
        {
            return (int)Math.Round(us * 1000.0);
        }

        /// <summary>
        /// Little-endian bytes of a value.
        /// </summary>
        public static byte[] ToByteArray(ushort v)
        {
            return new byte[] { (byte)v, (byte)(v >> 8) };
        }

        public static byte[] ToByteArray(uint v)
        {
            return new byte[] { (byte)v, (byte)(v >> 8), (byte)(v >> 16), (byte)(v >> 24) };
        }

        /// <summary>
        /// Splits v into a whole mantissa and a decimal exponent, v = mantissa * 10^exponent, with
        /// the smallest mantissa: 0.001 gives 1 and -3, 0.00025 gives 25 and -5.
        /// </summary>
        public static double frexp10(double v, out double exponent)
        {
            exponent = 0;
            if (v == 0)
                return 0;
            double m = v;
            while (Math.Abs(m - Math.Round(m)) > 1e-9 * Math.Abs(m))
            {
                m *= 10;
                exponent--;
            }
            m = Math.Round(m);
            while (m % 10 == 0)
            {
                m /= 10;
                exponent++;
            }
            return m;
        }

        public static void WriteBufToFile(byte[] buf, string fileName)
        {
            File.WriteAllBytes(fileName, buf);
        }

        /// <summary>
        /// True when both paths name the same folder or file (full paths, trailing separators and
        /// case ignored).
        /// </summary>
        public static bool ComparePaths(string path1, string path2)
        {
            char[] seps = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            return string.Equals(Path.GetFullPath(path1).TrimEnd(seps), Path.GetFullPath(path2).TrimEnd(seps), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Appends the slaves of list to result, each followed by the slaves of its sub-networks.
        /// With enabledOnly, a disabled slave is left out with its sub-networks.
        /// </summary>
        internal static void GetAllSlavesHelper(ECATSlavesList list, System.Collections.Generic.List<ECATSlave> result, bool enabledOnly)
        {
            foreach (ECATSlave slave in list)
            {
                if (enabledOnly && !slave.Enabled)
                    continue;
                result.Add(slave);
                foreach (ECATSlavesList subNetwork in slave.SubNetworks)
                    GetAllSlavesHelper(subNetwork, result, enabledOnly);
            }
        }
    }

    /// <summary>
    /// Language selection on the multi-language names of ESI files.
    /// </summary>
    static class ESINameType_ExtensionMethods
    {
        /// <summary>
        /// The name in the language lcid (e.g. "1033"), else the first name, else null.
        /// </summary>
        public static string GetLang(this ESIFile.NameType[] names, string lcid)
        {
            if (names == null || names.Length == 0)
                return null;
            foreach (ESIFile.NameType name in names)
            {
                if (name.LcId == lcid)
                    return name.Value;
            }
            return names[0].Value;
        }
    }
}

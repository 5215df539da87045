/*
 * Checks the static text helpers of ECATCfg.Utils directly: "#x"-prefixed hex or plain decimal
 * parsing and its inverse, IEC type names with their bit sizes and sign, unit conversions, a
 * base-10 mantissa split and path comparison. No state is shared between tests.
 */
using System;
using System.IO;
using ECATCfg;
using Xunit;

namespace Tests.ECATCfg
{
    /// <summary>
    /// Parsing and formatting rules of ECATCfg.Utils.
    /// </summary>
    public class UtilsTests
    {
        /// <summary>
        /// "#xFFFFFFFF" gives -1 because the 32-bit pattern is read as a signed int, null gives 0,
        /// and the spaces around " 42 " are ignored.
        /// </summary>
        [Theory]
        [InlineData("#x1A00", 0x1A00)]
        [InlineData(" 42 ", 42)]
        [InlineData(null, 0)]
        [InlineData("-5", -5)]
        [InlineData("#xFFFFFFFF", -1)]
        public void FromHexDecReadsHexAndDecimal(string text, int value)
        {
            Assert.Equal(value, text.FromHexDec());
        }

        [Fact]
        public void FromHexDecRefusesBadText()
        {
            Assert.Throws<FormatException>(() => "#xZZ".FromHexDec());
            Assert.Throws<FormatException>(() => "12a".FromHexDec());
            // 0x100000000 is 2^32, one past the 32-bit range, so the int reader overflows while
            // the 64-bit reader accepts it.
            Assert.Throws<OverflowException>(() => "#x100000000".FromHexDec());
            Assert.Equal(0x100000000UL, Utils.FromHexDecU64("#x100000000"));
        }

        [Fact]
        public void FormatsHexAndVersions()
        {
            Assert.Equal("#x1A00", Utils.ToHexDec(0x1A00));
            Assert.Equal(0x0134, Utils.ToHexDec(0x0134).FromHexDec());
            Assert.Equal("80000001", "#x80000001".ToHex32());
            // 65539 is 1 × 65536 + 3, so the upper 16 bits give the major number and the lower 16
            // bits the minor.
            Assert.Equal("1.3", "65539".ToVersion32());
        }

        /// <summary>
        /// STRING(10) is 10 characters of 8 bits, or 80 bits; VISIBLE_STRING has no length, so its
        /// size is -1.
        /// </summary>
        [Theory]
        [InlineData("UNSIGNED16", "UINT", 16, false)]
        [InlineData("SINT", "SINT", 8, true)]
        [InlineData("BIT3", "BIT3", 3, false)]
        [InlineData("STRING(10)", "STRING(10)", 80, false)]
        [InlineData("VISIBLE_STRING", "STRING", -1, false)]
        public void IecTypesHaveTheirNameSizeAndSign(string type, string iec, int bits, bool signed)
        {
            Assert.Equal(iec, Utils.NormalizeIECType(type));
            Assert.Equal(bits, Utils.GetIECTypeSize(type));
            Assert.Equal(signed, Utils.IsSignedIntType(type));
        }

        [Fact]
        public void ConvertsUnits()
        {
            // Bits round up to whole bytes: 9 bits need 2 bytes.
            Assert.Equal(2, Utils.BitToByte(9));
            Assert.Equal(1001, Utils.us2ns(1.001));
            Assert.Equal(250.5, Utils.ns2us(250500));
            // The arrays are little-endian, with the low byte first.
            Assert.Equal(new byte[] { 0x34, 0x12 }, Utils.ToByteArray((ushort)0x1234));
            Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12 }, Utils.ToByteArray(0x12345678u));
        }

        [Theory]
        [InlineData(0.00025, 25, -5)]
        public void Frexp10GivesAWholeMantissa(double value, double mantissa, double exponent)
        {
            double exp;
            Assert.Equal(mantissa, Utils.frexp10(value, out exp));
            Assert.Equal(exponent, exp);
        }

        [Fact]
        public void ComparesPaths()
        {
            string dir = Path.GetTempPath();
            // The "x/.." step and the trailing separator both resolve away, so the two paths
            // match.
            Assert.True(Utils.ComparePaths(dir, Path.Combine(dir, "x", "..") + Path.DirectorySeparatorChar));
            // Letter case is ignored.
            Assert.True(Utils.ComparePaths(Path.Combine(dir, "Eds"), Path.Combine(dir, "EDS")));
            Assert.False(Utils.ComparePaths(Path.Combine(dir, "a"), Path.Combine(dir, "b")));
        }
    }
}

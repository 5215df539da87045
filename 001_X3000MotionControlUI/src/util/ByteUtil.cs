using System;
using System.Linq;
using System.Text;

// One file for both parts: GarteVia.csproj compiles it too, defining GARTEVIA.
#if GARTEVIA
namespace GarteVia.util
#else
namespace X3000_MotionControlUI.util
#endif
{
    public static class ByteUtil
    {
        public static string toStrBin(byte b)
        {
            return Convert.ToString(b, 2).PadLeft(8, '0');
        }
        public static bool GetBitOnOffFromByte(byte b, int pos)
        {
            if (pos < 0 || pos > 7)
                return false;
            else
                return (((b >> pos) & 1) == 1);
        }

        public static bool GetBitOnOff(ushort s, int pos)
        {
            if (pos < 0 || pos > 15)
                return false;
            else
            {
                byte[] b = ByteUtil.to2Bytes(s);
                if (pos<=7)
                    return GetBitOnOffFromByte(b[0], pos);
                else
                    return GetBitOnOffFromByte(b[1], pos - 8);
            }
        }

        public static ushort SetBitOnOff(ushort s, int pos, bool bValue)
        {
            // Out-of-range pos returns 0, not the input, so the caller loses every bit of s.
            ushort value = 0;
            if (pos >= 0 && pos <= 15)
            {
                // Example: pos 3 gives p = 8; clearing uses 65535 - 8 = 0xFFF7 as the mask.
                ushort p = (ushort)Math.Pow(2, pos);
                if (bValue) value = (ushort)(s | p); else value = (ushort)(s & (65535 - p));
            }
            return value;
        }
        public static string toStrHex(byte b)
        {
            return b.ToString("X2");
        }

        public static string toString(byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }
            StringBuilder sBuilder = new StringBuilder();
            foreach (byte b in bytes)
            {
                sBuilder.Append(ByteUtil.toStrHex(b) + " ");
            }

            return sBuilder.ToString();
        }

        public static byte[] subBytes(byte[] bytes, int idxBegin, int count)
        {
            // Negative count or a range past the end throws; no checks here.
            byte[] sb = new byte[count];
            for (int i = 0; i < count; i++)
            {
                sb[i] = bytes[idxBegin + i];
            }

            return sb;
        }

        public static bool copyBytes(byte[] sourceBytes, int sourceIdxBegin, int count, byte[] destBytes, int destIdxBegin)
        {
            // Bounds are checked up front so no partial copy happens; on false destBytes is
            // unchanged.
            if (sourceBytes != null && destBytes != null && (sourceIdxBegin + count) <= sourceBytes.Length  && (destIdxBegin + count) <= destBytes.Length )
            {
                for (int i = 0; i < count; i++)
                {
                    destBytes[destIdxBegin+i] = sourceBytes[sourceIdxBegin + i];
                }
                return true;
            }
            else
                return false;
        }

        public static byte[] bytesConcat(byte[] b1, byte[] b2)
        {
            // When one side is null the other array is returned itself, not a copy.
            if (b1 == null)
                return b2;
            if (b2 == null)
                return b1;
            int int1 = b1.Length;
            int int2 = b2.Length;
            byte[] newarray = new byte[int1 + int2];
            for (int i = 0; i < int1; i++)
            {
                newarray[i] = b1[i];
            }

            for (int i = 0; i < int2; i++)
            {
                newarray[int1 + i] = b2[i];
            }

            return newarray;
        }

        public static byte[] to8Bytes(UInt64 value)
        {
            byte[] buff = BitConverter.GetBytes(value);
            // GetBytes is little-endian on the host; swapping within each pair gives, for 0x0102,
            // 02 01 00 00... becoming 01 02 00 00...
            buff = ReserveArrary(buff, 8);
            return buff;
        }

        public static byte[] to4Bytes(UInt32 value)
        {
            return BitConverter.GetBytes(value);
        }

        public static byte[] to2Bytes(UInt16 value)
        {
            return BitConverter.GetBytes(value);
        }
        public static byte[] to2Bytes(bool value)
        {
            int v;
            v = value ? 1 : 0;
            return to2Bytes((UInt16)v);
        }

        public static UInt16 toUInt16(byte[] bytes)
        {
            UInt16 value = 0;
            // Null or fewer than 2 bytes throws inside BitConverter; the exception is swallowed
            // and 0 returned, so 0 cannot be told apart from failure.
            try
            {
                value = BitConverter.ToUInt16(bytes, 0);
            }
            catch (Exception)
            {
            }
            return value;
        }

        public static UInt32 toUInt32(byte[] bytes)
        {
            UInt32 value = 0;
            try
            {
                value = BitConverter.ToUInt32(bytes, 0);
            }
            catch (Exception)
            {
            }
            return value;
        }

        public static UInt64 toUInt64(byte[] bytes)
        {
            UInt64 value = 0;
            try
            {
                // Swaps each byte pair in place, so the caller's array is changed; it needs at
                // least 8 bytes or the exception is swallowed and 0 is returned.
                byte[] dest = ReserveArrary(bytes, 8);
                value = BitConverter.ToUInt64(dest, 0);
            }
            catch (Exception)
            {
            }
            return value;
        }

        public static UInt16 reverseToUInt16(byte[] bytes)
        {
            // Reverses the caller's array in place, so a second call on the same buffer reads the
            // original order.
            Array.Reverse(bytes, 0, 2);
            return toUInt16(bytes);
        }

        public static UInt32 reverseToUInt32(byte[] bytes)
        {
            Array.Reverse(bytes, 0, 4);
            return toUInt32(bytes);
        }

        public static UInt64 reverseToUInt64(byte[] bytes)
        {
            Array.Reverse(bytes, 0, 8);
            return BitConverter.ToUInt64(bytes, 0);
        }

        /// <summary>
        /// 翻转字节（2个2个的翻转）
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <param name="count">翻转字节长度，值为2/4/6/8</param>
        /// <returns></returns>
        private static byte[] ReserveArrary(byte[] bytes, int count)
        {
            byte tmpbyte = 0;
            for (int i = 0; i < count; i += 2)
            {
                tmpbyte = bytes[i];
                bytes[i] = bytes[i + 1];
                bytes[i + 1] = tmpbyte;
            }
            return bytes;
        }

        /// <summary>
        /// 获取字节数组的16进制字符串
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <param name="length">截取字节数组长度</param>
        /// <returns>16进制字符串</returns>
        public static string ToHexString(byte[] bytes,int length)
        {
            string returnStr = string.Empty;
            if (bytes != null)
            {
                StringBuilder sBuilder = new StringBuilder();
                // length is not checked against bytes.Length, so a larger value throws.
                for (int i = 0; i < length; i++)
                {
                    sBuilder.Append(bytes[i].ToString("X2") + " ");
                }
                returnStr = sBuilder.ToString();
            }
            return returnStr;
        }
        /// <summary>
        /// 转回拼接字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string VerToHexString(byte[] bytes)
        {
            // Pair-swaps the caller's array in place before formatting; an odd length throws on
            // the last pair.
            if (bytes != null) ReserveArrary(bytes, bytes.Length);
            string returnStr = string.Empty;
            if (bytes != null)
            {
                StringBuilder sBuilder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    sBuilder.Append(bytes[i].ToString("X2"));
                }
                returnStr = sBuilder.ToString();
            }
            return returnStr;
        }

        /// <summary>
        /// 汉字转码
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ExChangeString(byte[] bytes)
        {
            string buff = "";
            if (bytes != null)
            {
                //字节
                int nIndex = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    // A zero byte ends the text, as in a fixed-size buffer padded with zeros.
                    if (bytes[i] == 0x00)
                    {
                        break;
                    }

                    // Bytes up to 0x7F are single ASCII characters and reset the pairing count.
                    if (bytes[i] <= 0x7F)//判断是否为字符  
                    {
                        byte[] temp = subBytes(bytes, i, 1);

                        buff += Encoding.ASCII.GetString(temp);

                        nIndex = 0;
                    }
                    else
                    {
                        // Counts bytes since the last ASCII byte; odd positions start a GBK pair
                        // and even ones are its second byte, already consumed.
                        nIndex++;
                        if (nIndex % 2 == 1)//判断是否为汉字
                        {
                            // A lead byte at the last position has no partner and is dropped.
                            if ((i + 1) < bytes.Length)
                            {
                                byte[] temp = subBytes(bytes, i, 2);
                                // GBK needs its code page available at runtime;
                                // Encoding.GetEncoding throws if it is not.
                                byte[] buffutf8 = Encoding.Convert(Encoding.GetEncoding("GBK"), Encoding.UTF8, temp);
                                buff += Encoding.UTF8.GetString(buffutf8);                              
                            }
                        }
                    }
                }

            }
            return buff;
        }

        /// <summary>
        /// 检查输入的是否为数字（可带0x前缀的16进制），是返回真，否则返回假
        /// </summary>
        /// <param name="check_str"></param> 
        /// <returns></returns>
        public static bool CheckString(string check_str)
        {
            bool bRet = false;
            bool bIsHex = false;
            double value = 0;
            // null is not caught here and throws at Contains.
            if (check_str == "")
            {
                bRet = false;
            }
            else
            {
                // "0x" anywhere in the string marks hex, but only the first two characters are
                // cut, so the prefix must lead for the parse to succeed.
                if( (check_str.Contains("0x")) || (check_str.Contains("0X")) )
                {
                    check_str = check_str.Substring(2, check_str.Length - 2);
                    bIsHex = true;
                }
                try
                {
                    if (bIsHex)
                    {
                        // Hex must fit in 32 bits unsigned; larger values throw and return false.
                        value = Convert.ToUInt32(check_str, 16);//true为16进制
                    }
                    else
                    {
                        // Uses the current culture, so decimal separators follow the user's
                        // locale.
                        value = double.Parse(check_str);
                    }
                    bRet = true;

                }
                catch
                {
                    bRet = false;
                }
            }

            return bRet;
        }

    }

}

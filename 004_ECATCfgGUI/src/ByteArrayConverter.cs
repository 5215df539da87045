/*
 * Turns raw object bytes into display text. ByteArrayConverter reads 1, 2, 4 or 8 bytes as an
 * integer and shows it as signed decimal plus unsigned hex; other lengths appear as a hex dump.
 * ByteArrayConverter2 also takes a data type name and an optional enumeration, and uses them to
 * choose enum, boolean, floating point, string or integer text. It then appends a hex part in
 * brackets. BitConverter reads the bytes in the platform's byte order.
 */
using ECATCfg;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ECATCfgGUI
{
    internal class ByteArrayConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value,
            Type targetType, object parameter, CultureInfo culture)
        {
            byte[] bytes = (byte[])value;
            if (bytes == null || bytes.Length == 0)
                return "";

            // A single byte 0xFF gives "-1 (0xFF)": the signed value first, then the same bits as
            // unsigned hex.
            if (bytes.Length == 1)
                return string.Format("{0} (0x{1:X})", (sbyte)bytes[0], bytes[0]);

            if (bytes.Length == 2)
                return string.Format("{0} (0x{1:X})", BitConverter.ToInt16(bytes, 0), BitConverter.ToUInt16(bytes, 0));

            if(bytes.Length== 4)
                return string.Format("{0} (0x{1:X})", BitConverter.ToInt32(bytes, 0), BitConverter.ToUInt32(bytes, 0));

            if (bytes.Length == 8)
                return string.Format("{0} (0x{1:X})", BitConverter.ToInt64(bytes, 0), BitConverter.ToUInt64(bytes, 0));

            // Lengths other than 1, 2, 4 or 8 are shown as spaced hex bytes, e.g. {0x01, 0x02,
            // 0x03} gives "01 02 03".
            return BitConverter.ToString(bytes, 0).Replace('-', ' '); 
        }

        public object ConvertBack(object value,
            Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    internal class ByteArrayConverter2 : IMultiValueConverter
    {
        public object Convert(object[] values,
            Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] holds the bytes and values[1] the data type name; a third value, when
            // present, is the enumeration used to name the value.
            byte[] bytes = (byte[])values[0];
            if (bytes == null || bytes.Length == 0)
                return "";

            string dataType = (string)values[1];

            ECATEnum valueEnum = null;
            if (values.Length == 3)
                valueEnum = (ECATEnum)values[2];

            bool signedType = ECATCfg.Utils.IsSignedIntType(dataType);

            long? int64Val = null;
            ulong? uint64Val = null;

            // Both integer readings stay null for lengths other than 1, 2, 4 or 8, which later
            // selects the hex dump and rules out integer text.
            int len = bytes.Length;
            if (len == 1)
            {
                int64Val = (sbyte)bytes[0];
                uint64Val = bytes[0];
            }
            else if (len == 2)
            {
                int64Val = BitConverter.ToInt16(bytes, 0);
                uint64Val = BitConverter.ToUInt16(bytes, 0);
            }
            else if (len == 4)
            {
                int64Val = BitConverter.ToInt32(bytes, 0);
                uint64Val = BitConverter.ToUInt32(bytes, 0);
            }
            else if (len == 8)
            {
                int64Val = BitConverter.ToInt64(bytes, 0);
                uint64Val = BitConverter.ToUInt64(bytes, 0);
            }

            // Has enumerations
            if (valueEnum != null)
            {
                ulong indexVal;
                // A signed value is cast to ulong, so a negative value becomes a large index; when
                // neither reading is available the index falls back to 0.
                if (signedType && int64Val != null)
                    indexVal = (ulong)int64Val;
                else if (!signedType && uint64Val != null)
                    indexVal = (ulong)uint64Val;
                else
                    indexVal = 0UL;

                string enumStr = valueEnum.GetString(indexVal);
                if (enumStr != null)
                    return enumStr + " (" + indexVal + ")";
                else
                    return "??? (" + indexVal + ")";
            }

            // Boolean types
            if (dataType == "BOOL" || dataType== "BIT")
            {
                if (bytes[0] == 0)
                    return "FALSE";
                else
                    return "TRUE";

            }

            string primStr; // Primary string

            //Floating point types
            if (dataType == "REAL" && bytes.Length == 4)
            {
                primStr = string.Format("{0}", BitConverter.ToSingle(bytes, 0));
            }
            else if (dataType == "LREAL" && bytes.Length == 8)
            {
                primStr = string.Format("{0}", BitConverter.ToDouble(bytes, 0));
            }
            // String type
            else if(dataType =="STRING" || dataType.StartsWith("STRING("))
            {
                primStr = System.Text.Encoding.ASCII.GetString(bytes) + " ";
            }
            // Signed integer type
            else if (signedType && int64Val != null)
            {
                primStr = string.Format("{0}", int64Val.Value);
            }
            // Unsigned and other integer types
            else if (!signedType && uint64Val != null)
            {
                primStr = string.Format("{0}", uint64Val.Value);
            }
            else
            {
                primStr = "";
            }

            // secondary string is hex
            string secStr;
            // When an integer reading exists, the bracket holds its unsigned hex, e.g. bytes FE FF
            // of a signed type give "-2 (0xFFFF)"; otherwise it holds the spaced byte dump.
            if (uint64Val != null)
            {
                secStr = string.Format(" (0x{0:X})", uint64Val.Value);
            }
            else
            {
                secStr = " (" + BitConverter.ToString(bytes, 0).Replace('-', ' ') + ")";
            }

            return primStr + secStr;
        }

        public object[] ConvertBack(object value,
            Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

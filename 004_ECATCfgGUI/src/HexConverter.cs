using System;
using System.Globalization;
using System.Windows.Data;

namespace ECATCfgGUI
{
    /// <summary>
    /// Shows an index in hex (0x1A00 as "1A00") and reads it back from hex.
    /// </summary>
    internal class HexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((int)value).ToString("X4");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text that is no hex number throws, which the binding shows as a validation error.
            return int.Parse((string)value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// True when the value is set, e.g. a file name.
    /// </summary>
    internal class NotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

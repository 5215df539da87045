/*
 * Converts binding values to display text for the configuration UI. BoolToStringConverter maps a
 * bool to one of two strings taken from the converter parameter, and maps them back.
 * OnlineCommConfConverter joins an online mode and its communication string into one status line.
 */
using ECATCfg;
using System;
using System.Windows.Data;

namespace ECATCfgGUI
{
    internal class BoolToStringConverter : IValueConverter
    {
        /// <summary>
        /// Splits the converter parameter; it defaults to ';', so a parameter "Yes;No" gives "Yes"
        /// for true and "No" for false.
        /// </summary>
        public char Separator { get; set; }

        public BoolToStringConverter() : base()
        {
            Separator = ';';
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must hold at least two parts; the first is the text for true, the
            // second for false.
            string[] list = ((string)parameter).Split(Separator);

            var trueValue = list[0];
            var falseValue = list[1];

            if ((bool)value == true)
                return trueValue;
            else
                return falseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string[] list = ((string)parameter).Split(Separator);

            var trueValue = list[0];
            var falseValue = list[1];

            // Only text equal to the first part maps back to true; any other text, including the
            // second part, gives false.
            return (string)value == trueValue;
        }
    }

    internal class OnlineCommConfConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] must be the online mode and values[1] its communication string, in that
            // order.
            ECATOnlineMode mode = (ECATOnlineMode)values[0];
            string commString = (string)values[1];

            string str = "";
            // An empty or null communication string gives an empty result whatever the mode is.
            if (!string.IsNullOrEmpty(commString))
            {
                str = Utils.GetEnumDescription(mode);
                switch (mode)
                {
                    case ECATOnlineMode.ecatOnlineLocal:
                        str += " on network " + commString;
                        break;
                    case ECATOnlineMode.ecatOnlineGateway:
                        str += " on " + commString;
                        break;
                    case ECATOnlineMode.External:
                        // The status text shows the address and port only when the string parses;
                        // otherwise it is just the mode description.
                        if (Utils.ParseGDBCommString(commString, out uint localNodeId, out string remoteIP, out ushort gdbPort))
                        {
                            str += " on " + remoteIP + ":" + gdbPort;
                        }
                        break;
                    default:
                        break;
                }
            }
            return str;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

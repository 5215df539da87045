/*
 * Returns the DescriptionAttribute text of an ECATDictObjectFlags value, or its ToString name when
 * no attribute is found.
 */
using ECATCfg;
using System.ComponentModel;
using System.Reflection;

namespace ECATCfgGUI
{
    internal static class EnumExtensionMethods
    {
        public static string GetDescription(this ECATDictObjectFlags en)
        {
            // A combined flags value's name, such as "A, B", matches no field, so the array is
            // empty and the name is returned.
            MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }
            return en.ToString();
        }
    }
}

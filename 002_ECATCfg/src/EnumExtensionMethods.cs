using System;
using System.ComponentModel;
using System.Reflection;

namespace ECATCfg
{
    /// <summary>
    /// Extension methods for enum classes.
    /// </summary>
    internal static class EnumExtensionMethods
    {
        /// <summary>
        /// Get associated description attribute value.
        /// </summary>
        /// <param name="en">Enum value.</param>
        /// <returns>Description, or the value's name when it has none.</returns>
        public static string GetDescription(this ECATOnlineResult en)
        {
            // A value with no named member, such as a combined flags value, finds no member, so
            // the method falls back to ToString.
            MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                // Inherited attributes are ignored, and only the first DescriptionAttribute is
                // used.
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs != null && attrs.Length > 0)
                {
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }
            return en.ToString();
        }
    }
}

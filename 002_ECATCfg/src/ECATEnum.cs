using ESIFile;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace ECATCfg
{
    /// <summary>
    /// Enumerated value.
    /// </summary>
    [DataContract(IsReference = true)]
    public class ECATEnum
    {
        /// <summary>
        /// Enumeration name-value pairs.
        /// </summary>
        [DataMember(Name = "Values")]
        readonly SortedList<ulong, string> m_values;

        /// <summary>
        /// underlying type.
        /// </summary>
        [DataMember(Name = "BaseType")]
        readonly string m_baseType;

        /// <summary>
        /// Create new object ( deserialization ).
        /// </summary>
        ECATEnum()
        { }

        /// <summary>
        /// Create new object ( and initialize it from arguments ).
        /// </summary>
        /// <param name="t">Type information loaded from ESI file.</param>
        internal ECATEnum(DataTypeType t)
        {
            // Trace.Assert stays in builds with TRACE defined, which by default includes release
            // builds. Execution continues after a failed assert.
            Trace.Assert(t.IsEnum);
            // Keyed by numeric value, so Values enumerates in ascending value order.
            m_values = new SortedList<ulong, string>();
            foreach (EnumInfoType e in t.Items)
            {
                // SortedList.Add throws ArgumentException on a duplicate key, so two items with
                // the same value make construction fail. Each item uses its text for language code
                // "1033".
                m_values.Add(Utils.FromHexDecU64(e.Enum), e.Text.GetLang("1033"));
            }
            m_baseType = Utils.NormalizeIECType(t.BaseType);
        }

        /// <summary>
        /// Enumeration name-value pairs.
        /// </summary>
        public IEnumerable<KeyValuePair<ulong, string>> Values
        {
            get { return m_values; }
        }

        /// <summary>
        /// underlying type.
        /// </summary>
        public string BaseType
        {
            get { return m_baseType; }
        }

        /// <summary>
        /// Description for given enumeration item ( name ).
        /// </summary>
        /// <param name="val">enumeration value.</param>
        /// <returns>description or null.</returns>
        public string GetString(ulong val)
        {
            if (m_values.TryGetValue(val, out string text))
            {
                return text;
            }

            // An unknown value gives null, not an exception.
            return null;
        }
    }
}

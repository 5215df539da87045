using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ECATCfg
{
    /// <summary>
    /// ECAT dictionary object: one CoE object (or one sub-index of a record or array), from the
    /// ESI dictionary of a device or module, or from an EDS file. Objects whose data type is an
    /// ESI enum carry its values.
    /// </summary>
    [ProgId("ECATCfg.ECATDictObject")]
    [Guid("A7A66C08-2C44-4BA1-9BF6-CDA9A7472FC8")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATDictObject
    {
        readonly int m_index;
        readonly int m_subIndex;
        readonly int m_bitLen;
        readonly string m_name;
        readonly string m_comment;
        readonly string m_dataType;
        readonly ECATDictObjectFlags m_flags;
        readonly ECATEnum m_enumValues;

        ECATDictObject(int index, int subIndex, string name, string comment, string dataType, int bitLen, ECATDictObjectFlags flags, ECATEnum enumValues)
        {
            m_index = index;
            m_subIndex = subIndex;
            m_name = name ?? "";
            m_comment = comment ?? "";
            m_dataType = dataType;
            m_bitLen = bitLen;
            m_flags = flags;
            m_enumValues = enumValues;
        }

        /// <summary>
        /// An object (or sub-object) of an EDS file.
        /// </summary>
        internal ECATDictObject(EDS.EDSDictObject edsObj) : this(edsObj, null)
        { }

        ECATDictObject(EDS.EDSDictObject edsObj, string comment)
            : this(edsObj.Index, edsObj.SubIndex, edsObj.ParameterName, comment, edsObj.DataTypeName, edsObj.BitSize, GetEDSFlags(edsObj), null)
        { }

        public int Index { get { return m_index; } }

        public int SubIndexAsInt { get { return m_subIndex; } }

        /// <summary>
        /// Bit size of the data type, -1 when it has none.
        /// </summary>
        public int BitLen { get { return m_bitLen; } }

        public string Name { get { return m_name; } }

        /// <summary>
        /// For a sub-index of a record or array: the name of its object; otherwise empty.
        /// </summary>
        public string Comment { get { return m_comment; } }

        /// <summary>
        /// IEC data type (an enum gives its base type).
        /// </summary>
        public string DataType { get { return m_dataType; } }

        public ECATDictObjectFlags Flags { get { return m_flags; } }

        /// <summary>
        /// Values of an ESI enum data type, null for other types.
        /// </summary>
        public ECATEnum EnumValues { get { return m_enumValues; } }

        /// <summary>
        /// Appends the objects of an EDS list that pass the filter; an object with sub-objects is
        /// listed as its sub-objects. A null list appends nothing.
        /// </summary>
        internal static void AppendDictObjectsListFromEDS(List<ECATDictObject> list, ECATDictObjectFilter filter, EDS.EDSDictObject[] edsObjects)
        {
            if (edsObjects == null)
                return;
            foreach (EDS.EDSDictObject edsObj in edsObjects)
            {
                IEnumerable<ECATDictObject> objs = edsObj.SubObjects == null
                    ? new[] { new ECATDictObject(edsObj) }
                    : edsObj.SubObjects.Select(sub => new ECATDictObject(sub, edsObj.ParameterName));
                list.AddRange(objs.Where(item => item.Matches(filter)));
            }
        }

        /// <summary>
        /// The objects of an ESI profile dictionary that pass the filter, in dictionary order.
        /// Indexes that depend on the slot get the slot's index increments.
        /// </summary>
        internal static List<ECATDictObject> GetDictObjectsList(ESIFile.DeviceTypeProfile profile, ECATDictObjectFilter filter, ECATSlot slot)
        {
            return GetESIDictObjects(profile, slot).Where(item => item.Matches(filter)).ToList();
        }

        /// <summary>
        /// The object index:subindex of an ESI profile dictionary (subindex null: the first entry
        /// of that index), or null.
        /// </summary>
        internal static ECATDictObject FindDictObject(ESIFile.DeviceTypeProfile profile, int index, int? subindex, ECATSlot slot)
        {
            return GetESIDictObjects(profile, slot).FirstOrDefault(item => item.m_index == index && (subindex == null || item.m_subIndex == subindex));
        }

        /// <summary>
        /// Any passes every object; the PDO filters pass the objects mappable into a TxPDO (or
        /// RxPDO), which leaves out the PDO mapping objects themselves.
        /// </summary>
        bool Matches(ECATDictObjectFilter filter)
        {
            switch (filter)
            {
                case ECATDictObjectFilter.TxPDOObjectsWithoutPDOMapping:
                    return (m_flags & ECATDictObjectFlags.TxPdoMapping) != 0;
                case ECATDictObjectFilter.RxPDOObjectsWithoutPDOMapping:
                    return (m_flags & ECATDictObjectFlags.RxPdoMapping) != 0;
                default:
                    return true;
            }
        }

        /// <summary>
        /// EDS access "ro"/"const" reads, "wo" writes, "rw"/"rwr"/"rww" both. A mappable object
        /// goes into TxPDOs when it can be read ("rwr" only there) and into RxPDOs when it can be
        /// written ("rww" only there).
        /// </summary>
        static ECATDictObjectFlags GetEDSFlags(EDS.EDSDictObject edsObj)
        {
            string access = (edsObj.AccessType ?? "").ToLowerInvariant();
            ECATDictObjectFlags flags = ECATDictObjectFlags.None;
            if (access.StartsWith("r") || access == "const")
                flags |= ECATDictObjectFlags.Read;
            if (access.Contains("w"))
                flags |= ECATDictObjectFlags.Write;
            if (edsObj.PDOMapping)
            {
                if ((flags & ECATDictObjectFlags.Read) != 0 && access != "rww")
                    flags |= ECATDictObjectFlags.TxPdoMapping;
                if ((flags & ECATDictObjectFlags.Write) != 0 && access != "rwr")
                    flags |= ECATDictObjectFlags.RxPdoMapping;
            }
            return flags;
        }

        /// <summary>
        /// ESI Access "ro", "rw", "wo" and PdoMapping "T", "R", "RT".
        /// </summary>
        static ECATDictObjectFlags GetESIFlags(ESIFile.ObjectFlagsType esiFlags)
        {
            ECATDictObjectFlags flags = ECATDictObjectFlags.None;
            if (esiFlags == null)
                return flags;
            string access = (esiFlags.Access ?? "").ToLowerInvariant();
            if (access.Contains("r"))
                flags |= ECATDictObjectFlags.Read;
            if (access.Contains("w"))
                flags |= ECATDictObjectFlags.Write;
            string mapping = (esiFlags.PdoMapping ?? "").ToUpperInvariant();
            if (mapping.Contains("T"))
                flags |= ECATDictObjectFlags.TxPdoMapping;
            if (mapping.Contains("R"))
                flags |= ECATDictObjectFlags.RxPdoMapping;
            return flags;
        }

        /// <summary>
        /// Walks the dictionary: a simple object gives one entry (sub-index 0), a record one entry
        /// per sub-item, and an array sub-item one entry per element (LBound, LBound+1, ...).
        /// </summary>
        static IEnumerable<ECATDictObject> GetESIDictObjects(ESIFile.DeviceTypeProfile profile, ECATSlot slot)
        {
            ESIFile.DictionaryType dict = (profile != null) ? profile.Item as ESIFile.DictionaryType : null;
            if (dict == null || dict.Objects == null)
                yield break;

            foreach (ESIFile.ObjectType obj in dict.Objects)
            {
                int index = CalcIndex(obj.Index, slot);
                string name = obj.Name.GetLang("1033");
                ESIFile.DataTypeType dataType = FindDataType(dict, obj.Type);
                ESIFile.SubItemType[] subItems = (dataType != null && dataType.Items != null) ? dataType.Items.OfType<ESIFile.SubItemType>().ToArray() : null;
                ECATEnum enumValues;
                if (subItems == null || subItems.Length == 0)
                {
                    string type = ResolveType(dict, obj.Type, out enumValues);
                    yield return new ECATDictObject(index, 0, name, null, type, GetBitLen(type, obj.BitSize), GetESIFlags(obj.Flags), enumValues);
                    continue;
                }

                foreach (ESIFile.SubItemType sub in subItems)
                {
                    ECATDictObjectFlags flags = GetESIFlags(sub.Flags ?? obj.Flags);
                    ESIFile.DataTypeType subType = FindDataType(dict, sub.Type);
                    ESIFile.ArrayInfoType array = (subType != null && subType.Items != null) ? subType.Items.OfType<ESIFile.ArrayInfoType>().FirstOrDefault() : null;
                    if (array != null && array.Elements > 0)
                    {
                        string elemType = ResolveType(dict, subType.BaseType, out enumValues);
                        int elemBitLen = GetBitLen(elemType, subType.BitSize / array.Elements);
                        for (int i = 0; i < array.Elements; i++)
                            yield return new ECATDictObject(index, array.LBound + i, name + " [" + (array.LBound + i) + "]", name, elemType, elemBitLen, flags, enumValues);
                    }
                    else
                    {
                        string type = ResolveType(dict, sub.Type, out enumValues);
                        yield return new ECATDictObject(index, Utils.FromHexDec(sub.SubIdx), sub.Name, name, type, GetBitLen(type, sub.BitSize), flags, enumValues);
                    }
                }
            }
        }

        static int CalcIndex(ESIFile.EntryTypeIndex esiIndex, ECATSlot slot)
        {
            int index = Utils.FromHexDec(esiIndex.Value);
            if (slot == null)
                return index;
            if (esiIndex.DependOnSlotSpecified && esiIndex.DependOnSlot)
                index += slot.SlaveSlotIdx * slot.SlotIndexIncrement;
            if (esiIndex.DependOnSlotGroupSpecified && esiIndex.DependOnSlotGroup && slot.SlotGroup != -1)
                index += slot.SlotGroup * slot.SlotGroupIndexIncrement;
            return index;
        }

        static ESIFile.DataTypeType FindDataType(ESIFile.DictionaryType dict, string name)
        {
            return (dict.DataTypes != null && name != null) ? dict.DataTypes.FirstOrDefault(item => item.Name == name) : null;
        }

        /// <summary>
        /// IEC type of a dictionary type name; an enum type gives its base type and its values.
        /// </summary>
        static string ResolveType(ESIFile.DictionaryType dict, string typeName, out ECATEnum enumValues)
        {
            enumValues = null;
            ESIFile.DataTypeType dataType = FindDataType(dict, typeName);
            if (dataType != null && dataType.IsEnum)
            {
                enumValues = new ECATEnum(dataType);
                return Utils.NormalizeIECType(dataType.BaseType);
            }
            return Utils.NormalizeIECType(typeName);
        }

        /// <summary>
        /// The size of a known IEC type, else the ESI bit size (-1 when none is given).
        /// </summary>
        static int GetBitLen(string type, int esiBitSize)
        {
            int size = Utils.GetIECTypeSize(type);
            if (size != -1)
                return size;
            return esiBitSize > 0 ? esiBitSize : -1;
        }
    }
}

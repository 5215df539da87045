using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ECATCfg;

namespace EDS
{
    /// <summary>
    /// Object dictionary of a CANopen EDS file (INI format): the objects named by its
    /// [MandatoryObjects], [OptionalObjects] and [ManufacturerObjects] lists, each read from its
    /// section ([1018]) and sub-index sections ([1018sub0], ...). Device templates embed it.
    /// </summary>
    public class EDSFile
    {
        [XmlArrayItem("Object")] public EDSDictObject[] MandatoryObjects { get; set; }
        [XmlArrayItem("Object")] public EDSDictObject[] OptionalObjects { get; set; }
        [XmlArrayItem("Object")] public EDSDictObject[] ManufacturerObjects { get; set; }

        public EDSFile()
        { }

        /// <summary>
        /// Reads an EDS file. Throws InvalidDataException when it has no [MandatoryObjects] list
        /// or a listed object has no section, FormatException on a malformed number.
        /// </summary>
        public EDSFile(string fileName)
        {
            var sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> section = null;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sections[line.Substring(1, line.Length - 2).Trim()] = section;
                    continue;
                }
                int eq = line.IndexOf('=');
                if (section != null && eq > 0)
                    section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }

            if (!sections.ContainsKey("MandatoryObjects"))
                throw new InvalidDataException("Invalid EDS file (no [MandatoryObjects]): " + fileName);
            MandatoryObjects = ReadObjectList(sections, "MandatoryObjects");
            OptionalObjects = ReadObjectList(sections, "OptionalObjects");
            ManufacturerObjects = ReadObjectList(sections, "ManufacturerObjects");
        }

        static EDSDictObject[] ReadObjectList(Dictionary<string, Dictionary<string, string>> sections, string listName)
        {
            Dictionary<string, string> list;
            if (!sections.TryGetValue(listName, out list))
                return null;

            string count;
            list.TryGetValue("SupportedObjects", out count);
            var result = new EDSDictObject[count.FromHexDec()];
            for (int i = 0; i < result.Length; i++)
            {
                string indexText;
                list.TryGetValue((i + 1).ToString(), out indexText);
                ushort index = (ushort)indexText.FromHexDec();
                string name = index.ToString("X4");
                Dictionary<string, string> objSection;
                if (!sections.TryGetValue(name, out objSection))
                    throw new InvalidDataException("EDS object " + name + " listed in [" + listName + "] has no section");

                EDSDictObject obj = new EDSDictObject(index, 0, objSection);
                string subPrefix = name + "sub";
                obj.SubObjects = sections.Where(item => item.Key.StartsWith(subPrefix, StringComparison.OrdinalIgnoreCase))
                    .Select(item => new EDSDictObject(index, (ushort)("0x" + item.Key.Substring(subPrefix.Length)).FromHexDec(), item.Value))
                    .OrderBy(item => item.SubIndex).ToArray();
                if (obj.SubObjects.Length == 0)
                    obj.SubObjects = null;
                result[i] = obj;
            }
            return result;
        }

        /// <summary>
        /// The object at index (subindex null), or its sub-object subindex (sub-index 0 of a
        /// simple object is the object itself); null when there is none.
        /// </summary>
        public EDSDictObject FindDictObject(ushort index, ushort? subindex)
        {
            foreach (EDSDictObject[] list in new[] { MandatoryObjects, OptionalObjects, ManufacturerObjects })
            {
                EDSDictObject obj = list?.FirstOrDefault(item => item.Index == index);
                if (obj == null)
                    continue;
                if (subindex == null)
                    return obj;
                if (obj.SubObjects != null)
                    return obj.SubObjects.FirstOrDefault(item => item.SubIndex == subindex);
                return subindex == 0 ? obj : null;
            }
            return null;
        }
    }

    /// <summary>
    /// An object, or a sub-object, of an EDS file.
    /// </summary>
    public class EDSDictObject
    {
        /// <summary>
        /// CoE names of the CANopen data types, by data type index.
        /// </summary>
        static readonly string[] s_dataTypeNames =
        {
            null, "BOOLEAN", "INTEGER8", "INTEGER16", "INTEGER32", "UNSIGNED8", "UNSIGNED16", "UNSIGNED32",
            "REAL32", "VISIBLE_STRING", "OCTET_STRING", "UNICODE_STRING", "TIME_OF_DAY", "TIME_DIFFERENCE", null, "DOMAIN",
            "INTEGER24", "REAL64", "INTEGER40", "INTEGER48", "INTEGER56", "INTEGER64", "UNSIGNED24", null,
            "UNSIGNED40", "UNSIGNED48", "UNSIGNED56", "UNSIGNED64"
        };

        [XmlAttribute] public ushort Index { get; set; }
        [XmlAttribute] public ushort SubIndex { get; set; }
        [XmlAttribute] public string ParameterName { get; set; }
        /// <summary>7 = VAR, 8 = ARRAY, 9 = RECORD.</summary>
        [XmlAttribute] public byte ObjectType { get; set; }
        /// <summary>CANopen data type index, e.g. 6 = UNSIGNED16.</summary>
        [XmlAttribute] public ushort DataType { get; set; }
        /// <summary>"ro", "wo", "rw", "rwr", "rww" or "const".</summary>
        [XmlAttribute] public string AccessType { get; set; }
        [XmlAttribute] public string DefaultValue { get; set; }
        [XmlAttribute] public string LowLimit { get; set; }
        [XmlAttribute] public string HighLimit { get; set; }
        [XmlAttribute] public bool PDOMapping { get; set; }
        [XmlElement("SubObject")] public EDSDictObject[] SubObjects { get; set; }

        public EDSDictObject()
        { }

        internal EDSDictObject(ushort index, ushort subIndex, Dictionary<string, string> section)
        {
            string value;
            Index = index;
            SubIndex = subIndex;
            section.TryGetValue("ParameterName", out value);
            ParameterName = value;
            ObjectType = section.TryGetValue("ObjectType", out value) ? (byte)value.FromHexDec() : (byte)7;
            section.TryGetValue("DataType", out value);
            DataType = (ushort)value.FromHexDec();
            section.TryGetValue("AccessType", out value);
            AccessType = value;
            section.TryGetValue("DefaultValue", out value);
            DefaultValue = value;
            section.TryGetValue("LowLimit", out value);
            LowLimit = value;
            section.TryGetValue("HighLimit", out value);
            HighLimit = value;
            section.TryGetValue("PDOMapping", out value);
            PDOMapping = value.FromHexDec() != 0;
        }

        /// <summary>
        /// IEC name of the data type (UINT, DINT, BOOL, STRING, ...), null when unknown.
        /// </summary>
        [XmlIgnore]
        public string DataTypeName
        {
            get { return Utils.NormalizeIECType(DataType < s_dataTypeNames.Length ? s_dataTypeNames[DataType] : null); }
        }

        /// <summary>
        /// Bit size of the data type, -1 when it has none.
        /// </summary>
        [XmlIgnore]
        public int BitSize
        {
            get { return Utils.GetIECTypeSize(DataTypeName); }
        }
    }
}

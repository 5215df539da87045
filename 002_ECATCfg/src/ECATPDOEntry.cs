/*
 * Models one process-data entry of an EtherCAT PDO and keeps it serializable, COM-visible and
 * observable through INotifyPropertyChanged. An entry is built from an ESI description (with its
 * index shifted for slots and offsets), from a dictionary object, or by cloning another entry.
 * Each property write goes through SetProperty, which raises PropertyChanged and then marks the
 * owning project modified by walking up the parent PDO, its Parent and that Parent's Master. The
 * stored values are later turned into ENI PDO entries, ENI variables and the four data bytes of a
 * CoE init command.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ECATCfg
{
    /// <summary>
    /// ECAT PDO entry class
    /// This class implements System.ComponentModel.INotifyPropertyChanged
    /// and calls the PropertyChanged event handler whenever a property has been changed.
    /// 
    /// So to receive an INotifyPropertyChanged event, just add an event handler:
    /// sample:
    ///   ECATPDOEntry entry = new ECATPDOEntry(...);
    ///   entry.PropertyChanged += (sender, PropertyChangedEventArgs e) => { Console.WriteLine("Changed: " + e.PropertyName); };
    /// </summary>
    [DataContract]
    [ProgId("ECATCfg.ECATPDOEntry")]
    [Guid("1457ED80-50EE-4918-858E-3680F37CB8CF")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATPDOEntry : INotifyPropertyChanged, IAssignableObject
    {
        [DataMember(Name = "Index")]
        int m_index;
        [DataMember(Name = "SubIndex")]
        int m_subIndex;
        [DataMember(Name = "BitLen")]
        int m_bitLen;
        [DataMember(Name = "Name")]
        string m_name;
        [DataMember(Name = "Comment")]
        string m_comment;
        [DataMember(Name = "DataType")]
        string m_dataType;
        [DataMember(Name = "Fixed")]
        bool m_fixed;
        [DataMember(Name = "ParentPDO")]
        ECATPDO m_parentPDO;
        [DataMember(Name = "PLCVariable")]
        string m_PLCVariable;
        [DataMember(Name = "PLCVariableInfo")]
        string m_PLCVariableInfo;
        /// <summary>
        /// Neither this field nor m_FullNameUnique carries DataMember, so a deserialized entry
        /// holds 0 and null here until the internal setters assign them.
        /// </summary>
        UInt32 m_procBitOffs;
        string m_FullNameUnique;

        internal ECATPDOEntry() { }
        /// <summary>
        /// The final index is the parsed ESI index plus OSIndexInc, plus slot and slot-group
        /// offsets when the ESI flags ask for them. Example: base 0x1600, OSIndexInc null,
        /// DependOnSlot set, SlaveSlotIdx 2 and SlotIndexIncrement 0x10 give 0x1620.
        /// </summary>
        internal ECATPDOEntry(ECATPDO parent, ESIFile.PdoTypeEntry esiEntry, int?OSIndexInc, ECATSlot slot)
        {
            m_parentPDO = parent;
            m_index = Utils.FromHexDec(esiEntry.Index.Value);
            m_subIndex = Utils.FromHexDec(esiEntry.SubIndex);
            m_bitLen = esiEntry.BitLen;
            // Fixed counts only when the ESI both specifies the flag and sets it true; an
            // unspecified flag leaves the entry editable.
            m_fixed = ((esiEntry.FixedSpecified) && (esiEntry.Fixed));
            // Selects the name text stored under language key "1033".
            m_name = esiEntry.Name.GetLang("1033");
            m_comment = (esiEntry.Comment != null) ? esiEntry.Comment : "";
            m_dataType = (esiEntry.DataType != null) ? Utils.NormalizeIECType(esiEntry.DataType.Value) : null;
            if (OSIndexInc != null) m_index += (int)OSIndexInc;
            if ((esiEntry.Index.DependOnSlotSpecified) && (esiEntry.Index.DependOnSlot) && (slot != null))
                m_index += (slot.SlaveSlotIdx * slot.SlotIndexIncrement);
            // A SlotGroup of -1 skips the group offset, as does a null slot.
            if ((esiEntry.Index.DependOnSlotGroupSpecified) && (esiEntry.Index.DependOnSlotGroup) && (slot != null) && (slot.SlotGroup != -1))
                m_index += (slot.SlotGroup * slot.SlotGroupIndexIncrement);
        }

        /// <summary>
        /// A dictionary-built entry has no parent PDO and is never fixed. Its comment is copied as
        /// is and may be null, unlike the ESI path, which replaces a null comment with "".
        /// </summary>
        internal ECATPDOEntry(ECATDictObject dictObj)
        {
            m_parentPDO = null;
            m_name = dictObj.Name;
            m_index = dictObj.Index;
            m_subIndex = dictObj.SubIndexAsInt;
            m_bitLen = dictObj.BitLen;
            m_comment = dictObj.Comment;
            m_dataType = Utils.NormalizeIECType(dictObj.DataType);
        }

        /// <summary>
        /// m_fixed is not copied, so the copy is fixed only if its new parent PDO is. The PLC
        /// variable binding is carried over only when fullCopy is true.
        /// </summary>
        private ECATPDOEntry(ECATPDO parentPDO, ECATPDOEntry src, bool fullCopy)
        {
            if (src == null) throw new ArgumentNullException("src");
            m_parentPDO = parentPDO;
            m_index = src.m_index;
            m_subIndex = src.m_subIndex;
            m_name = src.m_name;
            m_bitLen = src.m_bitLen;
            m_comment = src.m_comment;
            m_dataType = src.m_dataType;
            if (fullCopy)
            {
                m_PLCVariable = src.m_PLCVariable;
                m_PLCVariableInfo = src.m_PLCVariableInfo;
            }
        }

        public virtual ECATPDOEntry Clone(ECATPDO parentPDO, bool fullCopy)
        {
            return new ECATPDOEntry(parentPDO, this, fullCopy);
        }

        public int Index
        {
            get { return m_index; }
            set
            {
                // The Fixed check comes before the equality test in SetProperty, so even assigning
                // the current value throws on a fixed entry.
                if (this.Fixed) throw new InvalidOperationException("Can not change a fixed PDO entry");
                this.SetProperty(ref m_index, value);                
            }
        }
        public int SubIndex
        {
            get { return m_subIndex; }
            set
            {
                if (this.Fixed) throw new InvalidOperationException("Can not change a fixed PDO entry");
                this.SetProperty(ref m_subIndex, value);
            }
        }
        public int BitLen
        {
            get { return m_bitLen; }
            set
            {
                // Here the equality test comes first, so writing the unchanged bit length to a
                // fixed entry returns silently instead of throwing.
                if (value == m_bitLen) return;
                if (this.Fixed) throw new InvalidOperationException("Can not change a fixed PDO entry");
                if (!this.IsBitLenEditable) throw new InvalidOperationException("Can not set BitLen for a standard DataType"); // Base type, size might not exceed this!
                this.SetProperty(ref m_bitLen, value);
            }
        }
        /// <summary>
        /// True only for a non-fixed entry whose data type makes Utils.GetIECTypeSize return -1.
        /// For any other type the bit length follows from the type and cannot be set.
        /// </summary>
        public bool IsBitLenEditable { get { return (!Fixed) && (Utils.GetIECTypeSize(m_dataType) == -1); } }
        public string Name 
        { 
            get { return m_name; } 
            set { this.SetProperty(ref m_name, value); }
        }
        public string Comment 
        {
            get { return m_comment; }
            set { this.SetProperty(ref m_comment, value); }
        }
        public string DataType
        {
            get { return m_dataType; }
            set
            {
                if (m_dataType == value) return;
                if (this.Fixed) throw new InvalidOperationException("Can not change a fixed PDO entry");                
                this.SetProperty(ref m_dataType, value);
                // If GetIECTypeSize returns a size, BitLen follows it. Example: it returns 16
                // while BitLen is 8, so BitLen becomes 16 and "BitLen" is raised. A result of -1
                // keeps the old bit length.
                int newBitLen = Utils.GetIECTypeSize(value);
                if ((newBitLen != -1) && (newBitLen != m_bitLen))
                {
                    // Written directly because the BitLen setter would throw for a type with a
                    // known size. The SetProperty call for DataType has already marked the project
                    // modified.
                    m_bitLen = newBitLen;
                    this.NotifyPropertyChanged("BitLen");                    
                }
                // Raised on every accepted type change, because editability depends on the new
                // type.
                this.NotifyPropertyChanged("IsBitLenEditable");
            }
        }
        public bool Fixed 
        {
            // An entry counts as fixed when its own flag is set or its parent PDO is fixed.
            // Clearing the flag therefore does not unlock an entry under a fixed PDO.
            get { return (m_fixed) || ((m_parentPDO != null) && (m_parentPDO.Fixed)); }
            set { this.SetProperty(ref m_fixed, value); }
        }
        public ECATPDO ParentPDO
        {
            get { return m_parentPDO; }
            internal set { m_parentPDO = value; }
        }
        public UInt32 ProcBitOffs
        {
            get { return m_procBitOffs; }
            internal set { m_procBitOffs = value; }
        }
        /// <summary>
        /// Prefixes the parent PDO name and that PDO's Parent name when present. Example: Parent
        /// "Drive1", PDO "RxPDO" and entry "Ctrl" give "Drive1.RxPDO.Ctrl".
        /// </summary>
        public string FullName
        {
            get
            {
                string ret = m_name;
                if (m_parentPDO != null)
                {
                    ret = m_parentPDO.Name + "." + ret;
                    if (m_parentPDO.Parent != null)
                        ret = m_parentPDO.Parent.Name + "." + ret;
                }
                return ret;
            }
        }
        public string FullNameUnique
        {
            get { return m_FullNameUnique; }
            internal set { m_FullNameUnique = value; }
        }
        /// <summary>
        /// Entries of a Tx PDO are inputs; an entry without a parent is never an input.
        /// </summary>
        public bool IsInput { get { return (m_parentPDO != null) && (m_parentPDO.Direction == ECATPDODirection.Tx); } }
        /// <summary>
        /// An entry with both index and subindex zero marks padding bits rather than a mapped
        /// object.
        /// </summary>
        internal bool IsPadding { get { return (m_index == 0) && (m_subIndex == 0); } }

        internal ENIFile.PdoTypeEntry GetENIPdoEntry()
        {
            ENIFile.PdoTypeEntry ret = new ENIFile.PdoTypeEntry();
            // Only the entry's own flag is written; fixedness inherited from the parent PDO is
            // not.
            if (m_fixed) { ret.FixedSpecified = true; ret.Fixed = true; }
            ret.Index = new ENIFile.EntryTypeIndex();
            ret.Index.Value = Utils.ToHexDec(m_index);
            // For index 0 (padding) the name, subindex and data type are left out, so only index
            // and bit length describe the gap.
            if (m_index != 0)
            {
                ret.Name = ENIFile.NameType.NewNameTypeList(m_name);
                ret.SubIndex = m_subIndex.ToString();
                ret.DataType = new ENIFile.EntryTypeDataType();
                ret.DataType.Value = m_dataType;
            }
            ret.BitLen = m_bitLen;
            if (!string.IsNullOrEmpty(m_comment)) ret.Comment = m_comment;
            return ret;
        }

        internal ENIFile.VariableType GetENIVariable()
        {
            ENIFile.VariableType ret = new ENIFile.VariableType();
            ret.Name = FullName;
            if (!string.IsNullOrEmpty(m_comment)) ret.Comment = m_comment;
            ret.DataType = m_dataType;
            ret.BitSize = m_bitLen;
            // The unsigned process bit offset is cast to int for the ENI variable.
            ret.BitOffs = (int)m_procBitOffs;
            return ret;
        }

        /// <summary>
        /// Packs bit length, subindex and the index in little-endian order, each truncated to one
        /// byte. Example: index 0x1A00, subindex 1 and 16 bits give {0x10, 0x01, 0x00, 0x1A}.
        /// </summary>
        internal byte[] GetCoeInitCmdData()
        {
            return new byte[] { (byte)(m_bitLen), (byte)(m_subIndex), (byte)(m_index), (byte)(m_index >> 8) };
        }

        /// <summary>
        /// Sets the project's ModifiedFlag only when the chain from parent PDO through Parent and
        /// Master to Project is complete. A detached entry changes silently.
        /// </summary>
        internal void SetModifiedFlag()
        {
            if ((m_parentPDO != null) && (m_parentPDO.Parent != null))
            {
                ECATMaster master = m_parentPDO.Parent.Master;
                if ((master != null) && (master.Project != null))
                    master.Project.ModifiedFlag = true;
            }
        }

        #region ECAT network variable support
        public string PLCVariable
        {
            get { return m_PLCVariable; }
            set { this.SetProperty(ref m_PLCVariable, value); }
        }
        public string PLCVariableInfo
        {
            get { return m_PLCVariableInfo; }
            set { this.SetProperty(ref m_PLCVariableInfo, value); }
        }
        #endregion

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the PDO entry class properties has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has changed.</param>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate to a local first keeps a concurrent unsubscribe from causing a
            // null call between the test and the invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Compares with object.Equals, so equal strings or null to null count as no change and
        /// raise nothing. On a real change it notifies first and then marks the project modified.
        /// </summary>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
        {
            if (object.Equals(storage, value)) return false;
            storage = value;
            this.NotifyPropertyChanged(propertyName);
            this.SetModifiedFlag();
            return true;
        }
        #endregion

        internal string ToStringFmt()
        {
            // Example: offset 32, index 0x6041, subindex 0, type UINT and name "Status" format as
            // "32 6041.0 UINT Status".
            return string.Format("{0} {1:X}.{2} {3} {4}", m_procBitOffs, m_index, m_subIndex, m_dataType, m_name);
        }
    }
}

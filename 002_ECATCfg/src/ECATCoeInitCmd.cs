using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT CoE init command: an SDO download (index, subindex, data) that the master sends to
    /// the slave on the chosen state transitions (CoE start-up list).
    /// This class implements System.ComponentModel.INotifyPropertyChanged.
    /// </summary>
    [DataContract]
    [ProgId("ECATCfg.ECATCoeInitCmd")]
    [Guid("BD6CC427-8180-4AB3-B3DF-C73D93E3D660")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATCoeInitCmd : INotifyPropertyChanged
    {
        [DataMember(Name = "Parent")]
        ECATSlave m_parent;
        [DataMember(Name = "Index")]
        int m_index;
        [DataMember(Name = "SubIndex")]
        int m_subIndex;
        [DataMember(Name = "Transition")]
        ECATCoeTransition m_transition;
        /// <summary>
        /// May be null after loading an older project; DetermineDataTypeFromData fills it then.
        /// </summary>
        [DataMember(Name = "DataType")]
        string m_dataType;
        [DataMember(Name = "Data")]
        byte[] m_data;
        [DataMember(Name = "Comment")]
        string m_comment;
        [DataMember(Name = "Fixed")]
        bool m_fixed;
        [DataMember(Name = "CompleteAccess")]
        bool m_completeAccess;
        [DataMember(Name = "EnumValues")]
        ECATEnum m_enumValues;

        /// <summary>
        /// Empty command for index 0:0, sent on the PS transition.
        /// </summary>
        internal ECATCoeInitCmd()
        {
            m_transition = ECATCoeTransition.PS;
            m_data = new byte[0];
            m_comment = "";
        }

        /// <summary>
        /// Command writing a dictionary object, sent on the PS transition; the data starts as
        /// zeros of the object's size.
        /// </summary>
        internal ECATCoeInitCmd(ECATDictObject dictObj) : this()
        {
            m_index = dictObj.Index;
            m_subIndex = dictObj.SubIndexAsInt;
            m_comment = dictObj.Name;
            SetTypeFromDictObject(dictObj);
            if (dictObj.BitLen > 0)
                m_data = new byte[Utils.BitToByte(dictObj.BitLen)];
        }

        /// <summary>
        /// Start-up command of the device description. The data type comes from the device's
        /// dictionary, else from the data size.
        /// </summary>
        internal ECATCoeInitCmd(ECATSlave parent, ESIFile.DeviceTypeMailboxCoEInitCmd esiCmd)
        {
            m_parent = parent;
            m_index = Utils.FromHexDec(esiCmd.Index);
            SetFromESI(esiCmd.SubIndex, esiCmd.Data, esiCmd.Comment, esiCmd.Transition, esiCmd.CompleteAccessSpecified && esiCmd.CompleteAccess);
            m_fixed = esiCmd.FixedSpecified && esiCmd.Fixed;
            SetTypeFromDictObject(parent.Template.FindDictObject(m_index, m_subIndex));
        }

        /// <summary>
        /// Start-up command of the module in slot; its index gets the slot increments when it
        /// depends on the slot.
        /// </summary>
        internal ECATCoeInitCmd(ECATSlave parent, ESIFile.ModuleTypeMailboxCoEInitCmd esiCmd, ECATSlot slot)
        {
            m_parent = parent;
            m_index = CalcCmdIndex(esiCmd, slot);
            SetFromESI(esiCmd.SubIndex, esiCmd.Data, esiCmd.Comment, esiCmd.Transition, esiCmd.CompleteAccessSpecified && esiCmd.CompleteAccess);
            SetTypeFromDictObject(slot.FindDictObject(m_index, m_subIndex) ?? parent.Template.FindDictObject(m_index, m_subIndex));
        }

        void SetFromESI(string subIndex, byte[] data, string comment, string[] transitions, bool completeAccess)
        {
            m_subIndex = Utils.FromHexDec(subIndex);
            m_data = data ?? new byte[0];
            m_comment = comment ?? "";
            m_transition = GetTransition(transitions);
            m_completeAccess = completeAccess;
        }

        void SetTypeFromDictObject(ECATDictObject dictObj)
        {
            if (dictObj != null)
            {
                m_dataType = Utils.NormalizeIECType(dictObj.DataType);
                m_enumValues = dictObj.EnumValues;
            }
            if (m_dataType == null)
                DetermineDataTypeFromData();
        }

        internal ECATCoeInitCmd Clone(ECATSlave newParent)
        {
            ECATCoeInitCmd ret = (ECATCoeInitCmd)MemberwiseClone();
            ret.m_parent = newParent;
            ret.m_data = (byte[])m_data?.Clone();
            ret.PropertyChanged = null;
            return ret;
        }

        /// <summary>
        /// Index of a module command, with the slot increments when it depends on the slot (and
        /// slot group).
        /// </summary>
        internal static int CalcCmdIndex(ESIFile.ModuleTypeMailboxCoEInitCmd esiCmd, ECATSlot slot)
        {
            int index = Utils.FromHexDec(esiCmd.Index.Value);
            if (slot == null)
                return index;
            if (esiCmd.Index.DependOnSlotSpecified && esiCmd.Index.DependOnSlot)
                index += slot.SlaveSlotIdx * slot.SlotIndexIncrement;
            if (esiCmd.Index.DependOnSlotGroupSpecified && esiCmd.Index.DependOnSlotGroup && slot.SlotGroup != -1)
                index += slot.SlotGroup * slot.SlotGroupIndexIncrement;
            return index;
        }

        /// <summary>
        /// Flags of the ESI transitions ("IP", "PS", "SO", "SP", "OP", "OS"); others are ignored.
        /// </summary>
        internal static ECATCoeTransition GetTransition(string[] transitions)
        {
            ECATCoeTransition ret = ECATCoeTransition.NONE;
            if (transitions == null)
                return ret;
            foreach (string t in transitions)
            {
                ECATCoeTransition flag;
                if (t != null && Enum.TryParse(t.Trim(), out flag) && flag != ECATCoeTransition.NONE)
                    ret |= flag;
            }
            return ret;
        }

        public ECATSlave Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        public int Index
        {
            get { return m_index; }
            set { this.SetProperty(ref m_index, value); }
        }

        public int SubIndex
        {
            get { return m_subIndex; }
            set { this.SetProperty(ref m_subIndex, value); }
        }

        public ECATCoeTransition Transition
        {
            get { return m_transition; }
            set { this.SetProperty(ref m_transition, value); }
        }

        public string DataType
        {
            get { return m_dataType; }
            set
            {
                if (this.SetProperty(ref m_dataType, value))
                    this.NotifyPropertyChanged("BitLen");
            }
        }

        /// <summary>
        /// Bit size of the data type, -1 when it has no fixed size.
        /// </summary>
        public int BitLen
        {
            get { return Utils.GetIECTypeSize(m_dataType); }
        }

        /// <summary>
        /// Data written to the object, little-endian.
        /// </summary>
        public byte[] Data
        {
            get { return m_data; }
            set { this.SetProperty(ref m_data, value); }
        }

        public string Comment
        {
            get { return m_comment; }
            set { this.SetProperty(ref m_comment, value); }
        }

        /// <summary>
        /// Values of the object's enum data type, null when it has none.
        /// </summary>
        public ECATEnum EnumValues
        {
            get { return m_enumValues; }
        }

        /// <summary>
        /// Unsigned type of the data size: 1, 2, 4 or 8 bytes give USINT, UINT, UDINT, ULINT;
        /// other sizes leave the type unknown (null).
        /// </summary>
        internal void DetermineDataTypeFromData()
        {
            int len = (m_data != null) ? m_data.Length : 0;
            switch (len)
            {
                case 1: m_dataType = "USINT"; break;
                case 2: m_dataType = "UINT"; break;
                case 4: m_dataType = "UDINT"; break;
                case 8: m_dataType = "ULINT"; break;
                default: m_dataType = null; break;
            }
        }

        /// <summary>
        /// The ENI form: an SDO download (Ccs 1) on each of the command's transitions.
        /// </summary>
        internal ENIFile.EtherCATConfigConfigSlaveMailboxCoEInitCmd GetENICoeInitCmd()
        {
            ENIFile.EtherCATConfigConfigSlaveMailboxCoEInitCmd ret = new ENIFile.EtherCATConfigConfigSlaveMailboxCoEInitCmd();
            List<ENIFile.TransitionType> transitions = new List<ENIFile.TransitionType>();
            foreach (ECATCoeTransition flag in Enum.GetValues(typeof(ECATCoeTransition)))
            {
                if (flag != ECATCoeTransition.NONE && (m_transition & flag) != 0)
                    transitions.Add((ENIFile.TransitionType)Enum.Parse(typeof(ENIFile.TransitionType), flag.ToString()));
            }
            ret.Transition = transitions.ToArray();
            if (m_fixed) { ret.FixedSpecified = true; ret.Fixed = true; }
            if (m_completeAccess) { ret.CompleteAccessSpecified = true; ret.CompleteAccess = true; }
            ret.Comment = m_comment;
            ret.Timeout = 0;
            ret.Ccs = 0x01;
            ret.Index = m_index;
            ret.SubIndex = m_subIndex;
            ret.Data = m_data;
            return ret;
        }

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the command's properties has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns false and raises nothing when the value is equal. Otherwise it notifies first,
        /// then marks the project modified through the slave.
        /// </summary>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
        {
            if (object.Equals(storage, value)) return false;
            storage = value;
            this.NotifyPropertyChanged(propertyName);
            if (m_parent != null)
                m_parent.SetModifiedFlag();
            return true;
        }
        #endregion
    }
}

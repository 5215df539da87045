using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT SyncManager class: one sync manager of a slave (mailbox out/in, outputs or inputs).
    /// PDOs refer to it, so it is serialized by reference.
    /// This class implements System.ComponentModel.INotifyPropertyChanged.
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATSyncManager")]
    [Guid("4A48943C-DF91-475E-8B56-B7783D427A97")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATSyncManager : INotifyPropertyChanged
    {
        [DataMember(Name = "Parent")]
        ECATSlave m_parent;
        /// <summary>
        /// Position of the SM in the device description (SM number).
        /// </summary>
        [DataMember(Name = "ID")]
        int m_ID;
        [DataMember(Name = "Type")]
        ECATSyncManType m_type;
        [DataMember(Name = "StartAddress")]
        ushort m_startAddress;
        [DataMember(Name = "Length")]
        ushort m_length;
        [DataMember(Name = "DefaultSize")]
        ushort m_defaultSize;
        [DataMember(Name = "MinSize")]
        ushort m_minSize;
        [DataMember(Name = "MaxSize")]
        ushort m_maxSize;
        [DataMember(Name = "ControlByte")]
        byte m_controlByte;
        [DataMember(Name = "Enable")]
        bool m_enable;
        [DataMember(Name = "Virtual")]
        bool m_virtual;

        /// <summary>
        /// Builds the SM from the device description; HexDec values that are not given are 0, and
        /// the length starts at DefaultSize.
        /// </summary>
        internal ECATSyncManager(ECATSlave parent, ESIFile.DeviceTypeSM esiSm, int idx)
        {
            m_parent = parent;
            m_ID = idx;
            m_type = (ECATSyncManType)Enum.Parse(typeof(ECATSyncManType), esiSm.Value.Trim());
            m_startAddress = (ushort)Utils.FromHexDec(esiSm.StartAddress);
            m_defaultSize = (ushort)Utils.FromHexDec(esiSm.DefaultSize);
            m_minSize = (ushort)Utils.FromHexDec(esiSm.MinSize);
            m_maxSize = (ushort)Utils.FromHexDec(esiSm.MaxSize);
            m_controlByte = (byte)Utils.FromHexDec(esiSm.ControlByte);
            // Bit 0 of the ESI Enable byte enables the SM.
            m_enable = (Utils.FromHexDec(esiSm.Enable) & 0x01) != 0;
            m_virtual = esiSm.VirtualSpecified && esiSm.Virtual;
            m_length = m_defaultSize;
        }

        private ECATSyncManager(ECATSlave newParent, ECATSyncManager src)
        {
            m_parent = newParent;
            m_ID = src.m_ID;
            m_type = src.m_type;
            m_startAddress = src.m_startAddress;
            m_length = src.m_length;
            m_defaultSize = src.m_defaultSize;
            m_minSize = src.m_minSize;
            m_maxSize = src.m_maxSize;
            m_controlByte = src.m_controlByte;
            m_enable = src.m_enable;
            m_virtual = src.m_virtual;
        }

        internal ECATSyncManager Clone(ECATSlave newParent)
        {
            return new ECATSyncManager(newParent, this);
        }

        public int ID
        {
            get { return m_ID; }
        }

        public ECATSyncManType Type
        {
            get { return m_type; }
        }

        public ushort StartAddress
        {
            get { return m_startAddress; }
            set { this.SetProperty(ref m_startAddress, value); }
        }

        /// <summary>
        /// Length in bytes. A mailbox SM has the length set here (DefaultSize at first); a process
        /// data SM is as long as the PDOs assigned to it.
        /// </summary>
        public ushort Length
        {
            get
            {
                if (m_type == ECATSyncManType.MBoxOut || m_type == ECATSyncManType.MBoxIn)
                    return m_length;
                return (ushort)Utils.BitToByte((int)BitLength);
            }
            set { this.SetProperty(ref m_length, value); }
        }

        /// <summary>
        /// Total bit length of the slave's PDOs assigned to this SM.
        /// </summary>
        public uint BitLength
        {
            get
            {
                if (m_parent == null)
                    return 0;
                return (uint)m_parent.PDOList.Where(item => item.Sm == this).Sum(item => item.BitLen);
            }
        }

        public ushort DefaultSize
        {
            get { return m_defaultSize; }
            set { this.SetProperty(ref m_defaultSize, value); }
        }

        public ushort MinSize
        {
            get { return m_minSize; }
            set { this.SetProperty(ref m_minSize, value); }
        }

        public ushort MaxSize
        {
            get { return m_maxSize; }
            set { this.SetProperty(ref m_maxSize, value); }
        }

        public bool Virtual
        {
            get { return m_virtual; }
            set { this.SetProperty(ref m_virtual, value); }
        }

        public bool Enable
        {
            get { return m_enable; }
            set { this.SetProperty(ref m_enable, value); }
        }

        /// <summary>
        /// Value of the SM control register (ESI ControlByte).
        /// </summary>
        internal byte GetCtrlByteValue()
        {
            return m_controlByte;
        }

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the SM class properties has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns false and raises nothing when the value is equal. Otherwise it notifies first,
        /// then marks the project modified through the slave.
        /// </summary>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
        {
            if (object.Equals(storage, value)) return false;
            storage = value;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
            if (m_parent != null)
                m_parent.SetModifiedFlag();
            return true;
        }
        #endregion
    }
}

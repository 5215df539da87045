using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT PDO class: a TxPDO (inputs) or RxPDO (outputs) of a slave, with its entries.
    /// This class implements System.ComponentModel.INotifyPropertyChanged
    /// and calls the PropertyChanged event handler whenever a property has been changed.
    /// Entries point back to their PDO, so the PDO is serialized by reference.
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATPDO")]
    [Guid("661F39A6-C4F7-42FC-92B2-05E23A0E10A3")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATPDO : INotifyPropertyChanged
    {
        [DataMember(Name = "Index")]
        int m_index;
        [DataMember(Name = "Name")]
        string m_name;
        [DataMember(Name = "Direction")]
        ECATPDODirection m_direction;
        [DataMember(Name = "Fixed")]
        bool m_fixed;
        [DataMember(Name = "Mandatory")]
        bool m_mandatory;
        [DataMember(Name = "Parent")]
        ECATSlave m_parent;
        /// <summary>
        /// Null while the PDO is not assigned to a sync manager (not exchanged).
        /// </summary>
        [DataMember(Name = "Sm")]
        ECATSyncManager m_sm;
        [DataMember(Name = "Su")]
        int m_su;
        /// <summary>
        /// ESI PdoOrder, 0 when not given.
        /// </summary>
        [DataMember(Name = "PdoOrder")]
        int m_pdoOrder;
        /// <summary>
        /// Slave slot of the module the PDO comes from, -1 for the device's own PDOs.
        /// </summary>
        [DataMember(Name = "SlaveSlotIdx")]
        int m_slaveSlotIdx = -1;
        /// <summary>
        /// ModulePdoGroup of the module the PDO comes from, -1 when none.
        /// </summary>
        [DataMember(Name = "ModulePdoGroup")]
        int m_modulePdoGroup = -1;
        [DataMember(Name = "Entries")]
        ObservableCollection<ECATPDOEntry> m_entries;

        /// <summary>
        /// Created lazily, because deserialization skips the constructor.
        /// </summary>
        ReadOnlyObservableCollection<ECATPDOEntry> m_ROentries;

        /// <summary>
        /// Empty PDO, with index 0 and no entries, not assigned to a sync manager.
        /// </summary>
        internal ECATPDO()
        {
            m_name = "";
            m_entries = new ObservableCollection<ECATPDOEntry>();
        }

        /// <summary>
        /// Builds the PDO from a device description PDO. os is the oversampling sample (0, 1, ...)
        /// or null: each sample takes the next PDO index, and osIndexInc is added to the index of
        /// its entries (padding entries excepted). A slot adds its PDO increment when the index
        /// depends on the slot.
        /// </summary>
        internal ECATPDO(ECATSlave parent, ESIFile.PdoType esiPdo, ECATPDODirection dir, int? os, int? osIndexInc, ECATSlot slot)
        {
            m_parent = parent;
            m_direction = dir;
            m_index = CalcPDOIndex(esiPdo, slot);
            if (os != null) m_index += (int)os;
            m_name = esiPdo.Name.GetLang("1033") ?? "";
            m_fixed = esiPdo.FixedSpecified && esiPdo.Fixed;
            m_mandatory = esiPdo.MandatorySpecified && esiPdo.Mandatory;
            // An SM number past the slave's list leaves the PDO unassigned.
            if (esiPdo.SmSpecified && esiPdo.Sm >= 0 && esiPdo.Sm < parent.SyncManagersCount)
                m_sm = parent.GetSyncManager(esiPdo.Sm);
            m_su = esiPdo.SuSpecified ? esiPdo.Su : 0;
            m_pdoOrder = esiPdo.PdoOrderSpecified ? esiPdo.PdoOrder : 0;
            SetSlot(slot);

            m_entries = new ObservableCollection<ECATPDOEntry>();
            if (esiPdo.Entry != null)
            {
                foreach (ESIFile.PdoTypeEntry esiEntry in esiPdo.Entry)
                {
                    bool padding = Utils.FromHexDec(esiEntry.Index.Value) == 0;
                    m_entries.Add(new ECATPDOEntry(this, esiEntry, padding ? null : osIndexInc, slot));
                }
            }
        }

        /// <summary>
        /// Padding PDO of a module PDO group: one gap entry of paddingBitLen bits.
        /// </summary>
        internal ECATPDO(ECATSlave parent, int index, ECATPDODirection dir, ECATSlot slot, int paddingBitLen)
        {
            m_parent = parent;
            m_index = index;
            m_name = "";
            m_direction = dir;
            SetSlot(slot);
            m_entries = new ObservableCollection<ECATPDOEntry>();
            ECATPDOEntry padding = new ECATPDOEntry();
            padding.BitLen = paddingBitLen;
            padding.ParentPDO = this;
            m_entries.Add(padding);
        }

        /// <summary>
        /// Copy for newParent: the sync manager becomes the one with the same ID in newParent.
        /// Entries are cloned, with their PLC variables only when fullCopy is true.
        /// </summary>
        internal ECATPDO Clone(ECATSlave newParent, bool fullCopy)
        {
            ECATPDO ret = new ECATPDO();
            ret.m_index = m_index;
            ret.m_name = m_name;
            ret.m_direction = m_direction;
            ret.m_fixed = m_fixed;
            ret.m_mandatory = m_mandatory;
            ret.m_parent = newParent;
            if (m_sm != null && newParent != null)
                ret.m_sm = newParent.SyncManagersList.FirstOrDefault(item => item.ID == m_sm.ID);
            ret.m_su = m_su;
            ret.m_pdoOrder = m_pdoOrder;
            ret.m_slaveSlotIdx = m_slaveSlotIdx;
            ret.m_modulePdoGroup = m_modulePdoGroup;
            foreach (ECATPDOEntry entry in m_entries)
                ret.m_entries.Add(entry.Clone(ret, fullCopy));
            return ret;
        }

        /// <summary>
        /// Index of a device description PDO, with the slot increments when it depends on the slot
        /// (and slot group). Example: base 0x1A00, slave slot 2 and increment 0x10 give 0x1A20.
        /// </summary>
        internal static int CalcPDOIndex(ESIFile.PdoType esiPdo, ECATSlot slot)
        {
            int index = Utils.FromHexDec(esiPdo.Index.Value);
            if (slot == null)
                return index;
            if (esiPdo.Index.DependOnSlotSpecified && esiPdo.Index.DependOnSlot)
                index += slot.SlaveSlotIdx * slot.SlotPdoIncrement;
            if (esiPdo.Index.DependOnSlotGroupSpecified && esiPdo.Index.DependOnSlotGroup && slot.SlotGroup != -1)
                index += slot.SlotGroup * slot.SlotGroupPdoIncrement;
            return index;
        }

        void SetSlot(ECATSlot slot)
        {
            if (slot == null)
                return;
            m_slaveSlotIdx = slot.SlaveSlotIdx;
            ESIFile.ModuleType module = slot.GetAssignedModule();
            if (module != null && module.Type.ModulePdoGroupSpecified)
                m_modulePdoGroup = module.Type.ModulePdoGroup;
        }

        public int Index
        {
            get { return m_index; }
            set { this.SetProperty(ref m_index, value); }
        }

        public string Name
        {
            get { return m_name; }
            set { this.SetProperty(ref m_name, value); }
        }

        /// <summary>
        /// Tx = inputs (slave to master), Rx = outputs (master to slave).
        /// </summary>
        public ECATPDODirection Direction
        {
            get { return m_direction; }
            set { this.SetProperty(ref m_direction, value); }
        }

        /// <summary>
        /// A fixed PDO keeps its entries; its entries read as fixed too.
        /// </summary>
        public bool Fixed
        {
            get { return m_fixed; }
            set { this.SetProperty(ref m_fixed, value); }
        }

        /// <summary>
        /// A mandatory PDO may not be removed.
        /// </summary>
        public bool Mandatory
        {
            get { return m_mandatory; }
        }

        public ECATSlave Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        /// <summary>
        /// Sync manager the PDO is exchanged through, null when it is not exchanged.
        /// </summary>
        public ECATSyncManager Sm
        {
            get { return m_sm; }
            set { this.SetProperty(ref m_sm, value); }
        }

        /// <summary>
        /// Slave sync unit (index of the slave's sync unit assignments).
        /// </summary>
        public int Su
        {
            get { return m_su; }
            set { this.SetProperty(ref m_su, value); }
        }

        /// <summary>
        /// Sum of the entries' bit lengths.
        /// </summary>
        public int BitLen
        {
            get { return m_entries.Sum(item => item.BitLen); }
        }

        public int SlaveSlotIdx
        {
            get { return m_slaveSlotIdx; }
        }

        public int PDOEntriesCount
        {
            get { return m_entries.Count; }
        }

        [ComVisible(false)]
        public ReadOnlyObservableCollection<ECATPDOEntry> PDOEntriesList
        {
            get
            {
                if (m_ROentries == null)
                    m_ROentries = new ReadOnlyObservableCollection<ECATPDOEntry>(m_entries);
                return m_ROentries;
            }
        }

        public ECATPDOEntry GetPDOEntry(int i)
        {
            return m_entries[i];
        }

        /// <summary>
        /// The entry mapping object index:subIndex, or null.
        /// </summary>
        public ECATPDOEntry FindPDOEntry(int index, int subIndex)
        {
            return m_entries.FirstOrDefault(item => item.Index == index && item.SubIndex == subIndex);
        }

        /// <summary>
        /// Appends an entry and makes this PDO its parent.
        /// </summary>
        /// <returns>False for a null entry</returns>
        public bool AddPDOEntry(ECATPDOEntry e)
        {
            if (e == null)
                return false;
            m_entries.Add(e);
            e.ParentPDO = this;
            this.NotifyEntriesChanged();
            return true;
        }

        /// <summary>
        /// Removes an entry; the entry loses its parent.
        /// </summary>
        /// <returns>False when the entry is not in this PDO</returns>
        public bool RemovePDOEntry(ECATPDOEntry e)
        {
            if (e == null || !m_entries.Remove(e))
                return false;
            e.ParentPDO = null;
            this.NotifyEntriesChanged();
            return true;
        }

        internal int GetModulePDOGroup()
        {
            return m_modulePdoGroup;
        }

        /// <summary>
        /// Sort key of the process data: the ESI PdoOrder (0 when not given). The sort is
        /// stable, so PDOs of equal order keep their list order.
        /// </summary>
        internal int GetPDOProcessingOrder()
        {
            return m_pdoOrder;
        }

        internal ENIFile.PdoType GetENIPdo()
        {
            ENIFile.PdoType ret = new ENIFile.PdoType();
            if (m_fixed) { ret.FixedSpecified = true; ret.Fixed = true; }
            if (m_mandatory) { ret.MandatorySpecified = true; ret.Mandatory = true; }
            if (m_sm != null) { ret.SmSpecified = true; ret.Sm = m_sm.ID; }
            if (m_su != 0) { ret.SuSpecified = true; ret.Su = m_su; }
            ret.Index = Utils.ToHexDec(m_index);
            ret.Name = ENIFile.NameType.NewNameTypeList(m_name);
            ret.Entry = m_entries.Select(item => item.GetENIPdoEntry()).ToArray();
            return ret;
        }

        /// <summary>
        /// Does nothing while the PDO is not attached to a slave of a project.
        /// </summary>
        internal void SetModifiedFlag()
        {
            if (m_parent != null)
                m_parent.SetModifiedFlag();
        }

        void NotifyEntriesChanged()
        {
            this.NotifyPropertyChanged("PDOEntriesCount");
            this.NotifyPropertyChanged("BitLen");
            this.SetModifiedFlag();
        }

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the PDO class properties has been changed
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
        /// then marks the project modified.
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
    }
}

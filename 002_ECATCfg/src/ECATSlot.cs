using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT slot class: one slot of a modular slave. An ESI slot with MaxInstances n gives n
    /// slave slots. Assigning a module (AssignedModuleIdent) adds the module's PDOs and CoE init
    /// commands to the slave; assigning 0 removes them.
    /// The ESI data of the slot is read from the slave's template, so only the indexes and the
    /// assigned module are saved.
    /// </summary>
    [DataContract]
    [ProgId("ECATCfg.ECATSlot")]
    [Guid("A4DA531A-21CD-48E8-9E68-858F43DAAA5C")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATSlot : INotifyPropertyChanged
    {
        [DataMember(Name = "Parent")]
        ECATSlave m_parent;
        [DataMember(Name = "SlaveSlotIdx")]
        int m_slaveSlotIdx;
        [DataMember(Name = "ESISlotIdx")]
        int m_esiSlotIdx;
        [DataMember(Name = "AssignedModuleIdent")]
        uint m_assignedModuleIdent;

        internal ECATSlot(ECATSlave parent, int slaveSlotIdx, int esiSlotIdx)
        {
            m_parent = parent;
            m_slaveSlotIdx = slaveSlotIdx;
            m_esiSlotIdx = esiSlotIdx;
        }

        /// <summary>
        /// Copy for newParent, with the same module assigned; the module's PDOs and commands are
        /// copied with the slave, so nothing is added here.
        /// </summary>
        internal ECATSlot Clone(ECATSlave newParent)
        {
            ECATSlot ret = new ECATSlot(newParent, m_slaveSlotIdx, m_esiSlotIdx);
            ret.m_assignedModuleIdent = m_assignedModuleIdent;
            return ret;
        }

        ESIFile.DeviceTypeSlots ESISlots
        {
            get { return m_parent.Template.ESIDevice.Slots; }
        }

        ESIFile.SlotType ESISlot
        {
            get { return m_parent.Template.GetESISlots()[m_esiSlotIdx]; }
        }

        public string Name
        {
            get { return ESISlot.Name.GetLang("1033"); }
        }

        /// <summary>
        /// Ident of the module in the slot, 0 when the slot is empty. Setting it removes the
        /// module that was there and adds the new one to the slave.
        /// </summary>
        /// <exception cref="ArgumentException">The module is not compatible with the slot, or not in the template</exception>
        public uint AssignedModuleIdent
        {
            get { return m_assignedModuleIdent; }
            set
            {
                if (value == m_assignedModuleIdent)
                    return;

                ESIFile.ModuleType newModule = null;
                if (value != 0)
                {
                    newModule = m_parent.Template.GetESIModule(value);
                    if (newModule == null || !IsCompatibleWithModule(value))
                        throw new ArgumentException(string.Format("Module 0x{0:X} can not be assigned to slot {1}", value, m_slaveSlotIdx), "value");
                }

                ESIFile.ModuleType oldModule = GetAssignedModule();
                if (oldModule != null)
                    m_parent.RemoveModule(oldModule, this);

                // Set before AddModule, so the new PDOs find their module through the slot.
                m_assignedModuleIdent = value;
                if (newModule != null)
                    m_parent.AddModule(newModule, this);

                this.NotifyPropertyChanged();
                m_parent.SetModifiedFlag();
            }
        }

        /// <summary>
        /// Position of the slot in the slave's slot list.
        /// </summary>
        public int SlaveSlotIdx
        {
            get { return m_slaveSlotIdx; }
        }

        /// <summary>
        /// Position of the slot in the device description (shared by its instances).
        /// </summary>
        internal int ESISlotIdx
        {
            get { return m_esiSlotIdx; }
        }

        internal int MinInstances
        {
            get { return ESISlot.MinInstances; }
        }

        internal int MaxInstances
        {
            get { return ESISlot.MaxInstances; }
        }

        /// <summary>
        /// Idents of the modules the slot takes: its ModuleIdent items, and the template modules
        /// of its ModuleClass items.
        /// </summary>
        internal uint[] CompatibleModulesIdent
        {
            get
            {
                List<uint> ret = new List<uint>();
                object[] items = ESISlot.Items ?? new object[0];
                ESIFile.EtherCATInfoDescriptionsModule[] modules = m_parent.Template.PCTContent.EtherCATconfig.Modules ?? new ESIFile.EtherCATInfoDescriptionsModule[0];
                foreach (object item in items)
                {
                    if (item is ESIFile.SlotTypeModuleIdent)
                        ret.Add((uint)Utils.FromHexDec(((ESIFile.SlotTypeModuleIdent)item).Value));
                    else if (item is ESIFile.SlotTypeModuleClass)
                        ret.AddRange(modules.Where(m => m.Type.ModuleClass == ((ESIFile.SlotTypeModuleClass)item).Class)
                                            .Select(m => (uint)Utils.FromHexDec(m.Type.ModuleIdent)));
                }
                return ret.Distinct().ToArray();
            }
        }

        /// <summary>
        /// The modules the slot takes, as found in the template.
        /// </summary>
        [ComVisible(false)]
        public IEnumerable<ECATModule> CompatibleModules
        {
            get
            {
                return CompatibleModulesIdent.Select(ident => m_parent.Template.GetESIModule(ident))
                                             .Where(m => m != null).Select(m => new ECATModule(m)).ToList();
            }
        }

        /// <summary>
        /// ESI slot group, -1 when the slot is in none.
        /// </summary>
        internal int SlotGroup
        {
            get { return ESISlot.SlotGroupSpecified ? ESISlot.SlotGroup : -1; }
        }

        /// <summary>
        /// Object index increment per slot: the slot's own value, else the device's.
        /// </summary>
        internal int SlotIndexIncrement
        {
            get { return Utils.FromHexDec(ESISlot.SlotIndexIncrement ?? ESISlots.SlotIndexIncrement); }
        }

        internal int SlotGroupIndexIncrement
        {
            get { return Utils.FromHexDec(ESISlots.SlotGroupIndexIncrement); }
        }

        /// <summary>
        /// PDO index increment per slot: the slot's own value, else the device's.
        /// </summary>
        internal int SlotPdoIncrement
        {
            get { return Utils.FromHexDec(ESISlot.SlotPdoIncrement ?? ESISlots.SlotPdoIncrement); }
        }

        internal int SlotGroupPdoIncrement
        {
            get { return Utils.FromHexDec(ESISlots.SlotGroupPdoIncrement); }
        }

        /// <summary>
        /// The ModuleIdent marked Default, 0 when there is none.
        /// </summary>
        internal uint GetDefaultModuleIdent()
        {
            object[] items = ESISlot.Items ?? new object[0];
            ESIFile.SlotTypeModuleIdent def = items.OfType<ESIFile.SlotTypeModuleIdent>().FirstOrDefault(item => item.DefaultSpecified && item.Default);
            return def != null ? (uint)Utils.FromHexDec(def.Value) : 0;
        }

        internal bool HasAssignedModule()
        {
            return m_assignedModuleIdent != 0;
        }

        internal bool IsCompatibleWithModule(uint moduleIdent)
        {
            return CompatibleModulesIdent.Contains(moduleIdent);
        }

        /// <summary>
        /// The template module in the slot, null when the slot is empty.
        /// </summary>
        internal ESIFile.ModuleType GetAssignedModule()
        {
            return m_assignedModuleIdent != 0 ? m_parent.Template.GetESIModule(m_assignedModuleIdent) : null;
        }

        ESIFile.DeviceTypeProfile GetModuleProfile()
        {
            ESIFile.ModuleType module = GetAssignedModule();
            return (module != null && module.Profile != null && module.Profile.Length != 0) ? module.Profile[0] : null;
        }

        /// <summary>
        /// Dictionary objects of the assigned module, null when it has no profile.
        /// </summary>
        internal List<ECATDictObject> GetDictObjectsList(ECATDictObjectFilter filter)
        {
            ESIFile.DeviceTypeProfile profile = GetModuleProfile();
            return profile != null ? ECATDictObject.GetDictObjectsList(profile, filter, this) : null;
        }

        internal ECATDictObject FindDictObject(int index, int? subindex)
        {
            ESIFile.DeviceTypeProfile profile = GetModuleProfile();
            return profile != null ? ECATDictObject.FindDictObject(profile, index, subindex, this) : null;
        }

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever the assigned module has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

    /// <summary>
    /// Slots of a slave that share an ESI slot group (group -1: the ungrouped slots), with the
    /// group's name and image.
    /// </summary>
    [ComVisible(false)]
    public class ECATSlotGroup
    {
        internal ECATSlotGroup(int slotGroup, ESIFile.DeviceTypeSlotsSlotGroupData[] groupData, ECATSlot[] slots, string pctPath)
        {
            SlotGroup = slotGroup;
            Slots = slots;
            ESIFile.DeviceTypeSlotsSlotGroupData data = (groupData != null && slotGroup != -1)
                ? groupData.FirstOrDefault(item => Utils.FromHexDec(item.SlotGroup) == slotGroup) : null;
            if (data != null)
            {
                Name = data.Name.GetLang("1033");
                // The catalog import turns the image into a file next to the device template.
                if (data.Item is string)
                    IconFileName = pctPath + (string)data.Item;
            }
        }

        public int SlotGroup { get; private set; }

        /// <summary>
        /// Name of the group, null for ungrouped slots.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Full path of the group image, null when it has none.
        /// </summary>
        public string IconFileName { get; private set; }

        public ECATSlot[] Slots { get; private set; }
    }

    /// <summary>
    /// A module that a slot takes.
    /// </summary>
    [ComVisible(false)]
    public class ECATModule
    {
        internal ECATModule(ESIFile.ModuleType module)
        {
            ModuleIdent = (uint)Utils.FromHexDec(module.Type.ModuleIdent);
            Name = module.Name.GetLang("1033");
        }

        public uint ModuleIdent { get; private set; }

        public string Name { get; private set; }
    }
}

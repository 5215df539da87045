using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT master class: the root of an EtherCAT network (main slaves list and hot connect
    /// groups) with its sync units, tasks, raw commands, EoE and DC settings. Slave names are
    /// unique in the master, and the master assigns the slaves' addresses.
    /// This class implements System.ComponentModel.INotifyPropertyChanged.
    /// Do not use the constructor to instantiate this class. Use <see cref="ECATFactory.CreateMaster"/>
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATMaster")]
    [Guid("6C1C9312-82E4-4928-BE67-38B72B26301F")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class ECATMaster : INotifyPropertyChanged, IParentHierarchy
    {
        #region InnerTypes
        /// <summary>
        /// Identity of a slave found by a network scan.
        /// </summary>
        public struct TScanNetworkSlave
        {
            public uint vendorID;
            public uint productCode;
            public uint revisionNo;
        }

        /// <summary>
        /// State of the running master: current and requested state, network and DC state.
        /// </summary>
        public struct ECATFullMasterState
        {
            public ECATMasterState state;
            public ECATMasterState targetState;
            public ECATNetworkState netState;
            public bool drivesClock;
            public ECATDCState dcState;
        }
        #endregion

        /// <summary>
        /// Physical address of the first slave whose address the master assigns.
        /// </summary>
        private const ushort FIRST_PHYS_ADDR = 1001;

        /// <summary>
        /// The master's lists (main network and hot connect groups) start at an Ethernet port.
        /// </summary>
        private static readonly ECATPort s_outputPort = new ECATPort(ECATPortNum.A, ECATPortType.Y_Ethernet, null);

        [DataMember(Name = "Name")]
        string m_name;
        [DataMember(Name = "Project")]
        ECATPrj m_project;
        [DataMember(Name = "Enabled")]
        bool m_enabled;
        [DataMember(Name = "SlavesList")]
        ECATSlavesList m_slavesList;
        [DataMember(Name = "HotConnectGroups")]
        List<ECATHotConnectGroup> m_hotConnectGroups;
        [DataMember(Name = "SyncUnitsList")]
        ObservableCollection<ECATSyncUnit> m_syncUnitsList;
        [DataMember(Name = "TasksList")]
        ObservableCollection<ECATTask> m_tasksList;
        [DataMember(Name = "TaskBaseTime")]
        int m_taskBaseTime;
        [DataMember(Name = "RawCmdList")]
        ObservableCollection<ECATRawCmd> m_rawCmdList;
        [DataMember(Name = "EoE_enable")]
        bool m_EoE_enable;
        [DataMember(Name = "EoE_ipAddress")]
        string m_EoE_ipAddress;
        [DataMember(Name = "EoE_subnetMask")]
        string m_EoE_subnetMask;
        [DataMember(Name = "EoE_gateway")]
        string m_EoE_gateway;
        [DataMember(Name = "DCSyncWindow")]
        int m_DCSyncWindow;
        [DataMember(Name = "DCShiftTime")]
        int m_DCShiftTime;

        /// <summary>
        /// Read-only wrappers of the lists, created lazily because deserialization skips the
        /// constructor.
        /// </summary>
        ReadOnlyObservableCollection<ECATSyncUnit> m_ROsyncUnitsList;
        ReadOnlyObservableCollection<ECATTask> m_ROtasksList;
        ReadOnlyObservableCollection<ECATRawCmd> m_ROrawCmdList;

        internal ECATMaster()
        {
            m_name = "";
            m_enabled = true;
            m_slavesList = new ECATSlavesList(ECATPortNum.Invalid, this);
            m_hotConnectGroups = new List<ECATHotConnectGroup>();
            m_syncUnitsList = new ObservableCollection<ECATSyncUnit>();
            m_tasksList = new ObservableCollection<ECATTask>();
            m_taskBaseTime = 1000;
            m_rawCmdList = new ObservableCollection<ECATRawCmd>();
        }

        /// <summary>
        /// The master is the root of the hierarchy.
        /// </summary>
        public IParentHierarchy Parent
        {
            get { return null; }
        }

        /// <summary>
        /// Master name, unique in its project.
        /// </summary>
        /// <exception cref="ArgumentException">Another master of the project has this name</exception>
        public string Name
        {
            get { return m_name; }
            set
            {
                if (value == m_name)
                    return;
                if (m_project != null && !m_project.IsValidMasterName(value, m_project.GetExistingMasterNames()))
                    throw new ArgumentException("Invalid master name", "value");
                SetProperty(ref m_name, value);
            }
        }

        /// <summary>
        /// Project the master belongs to; set by ECATPrj.AddMaster, null once removed.
        /// </summary>
        public ECATPrj Project
        {
            get { return m_project; }
            internal set { m_project = value; }
        }

        /// <summary>
        /// Get/Set if the master is enabled (in use by its project)
        /// </summary>
        public bool Enabled
        {
            get { return m_enabled; }
            set { SetProperty(ref m_enabled, value); }
        }

        /// <summary>
        /// The master drives distributed clocks, so slaves may use DC.
        /// </summary>
        public bool DCSupported
        {
            get { return true; }
        }

        internal ECATPort OutputPort
        {
            get { return s_outputPort; }
        }

        #region Slaves
        /// <summary>
        /// Main network: the slaves connected to the master's port.
        /// </summary>
        public ECATSlavesList SlavesList
        {
            get { return m_slavesList; }
        }

        public int HotConnectGroupsCount
        {
            get { return m_hotConnectGroups.Count; }
        }

        [ComVisible(false)]
        public IEnumerable<ECATHotConnectGroup> HotConnectGroups
        {
            get { return m_hotConnectGroups.AsReadOnly(); }
        }

        /// <summary>
        /// Adds a hot connect group (see <see cref="ECATFactory.CreateHotConnectGroup"/>) after the
        /// main network. Returns false for null, a group already in a master, or a name in use.
        /// </summary>
        public bool AddHotConnectGroup(ECATHotConnectGroup group)
        {
            if (group == null || group.Parent != null || string.IsNullOrEmpty(group.Name)
                || m_hotConnectGroups.Any(item => item.Name == group.Name))
                return false;

            group.Parent = this;
            m_hotConnectGroups.Add(group);
            SetModifiedFlag();
            return true;
        }

        /// <summary>
        /// All slaves of the master, enabled or not: each slave followed by the slaves of its
        /// sub-networks, main network first, then the hot connect groups.
        /// </summary>
        public ECATSlave[] GetAllSlaves()
        {
            return GetAllSlavesList().ToArray();
        }

        private List<ECATSlave> GetAllSlavesList()
        {
            List<ECATSlave> slaves = new List<ECATSlave>();
            Utils.GetAllSlavesHelper(m_slavesList, slaves, false);
            foreach (ECATHotConnectGroup group in m_hotConnectGroups)
                Utils.GetAllSlavesHelper(group, slaves, false);
            return slaves;
        }

        /// <summary>
        /// The enabled slaves in the order the frames pass them (main network, then each hot
        /// connect group). It also updates each slave's previous port.
        /// </summary>
        public ECATSlave[] GetAllEnabledSlaves()
        {
            List<ECATSlave> slaves = new List<ECATSlave>();

            int firstEnabled;
            ECATSlave first = m_slavesList.FindNextEnabledSlave(0, out firstEnabled);
            if (first != null)
            {
                // The first slave hangs directly off the master.
                first.SetPreviousPort(ECATPortNum.Invalid, -1);
                first.SetTopologyPreviousPort(ECATPortNum.Invalid, m_name);
                slaves.Add(first);
                first.DoActionOnAllEnabledSlaves(firstEnabled, slaves.Add);
            }

            foreach (ECATHotConnectGroup group in m_hotConnectGroups)
                group.GetAllEnabledSlaves(slaves);

            return slaves.ToArray();
        }

        internal ECATSlave FindSlaveByPhysAddr(ushort physAddr)
        {
            return GetAllSlavesList().FirstOrDefault(item => item.PhysAddr == physAddr);
        }

        /// <summary>
        /// Moves the slaves and hot connect groups of srcMaster (e.g. a master built from a network
        /// scan) into this master, and empties srcMaster.
        /// </summary>
        /// <param name="append">Keep this master's slaves and groups, and add the moved ones after them</param>
        /// <param name="fullCopy">Keep names, manual addresses and sync unit assignments (assigned to this master's units of the same names)</param>
        public void MoveAllSlavesFromMaster(ECATMaster srcMaster, bool append, bool fullCopy)
        {
            if (srcMaster == null)
                throw new ArgumentNullException("srcMaster");

            if (!append)
            {
                m_slavesList.RemoveAllSlaves();
                foreach (ECATHotConnectGroup group in m_hotConnectGroups)
                    group.RemoveAllSlaves();
                m_hotConnectGroups.Clear();
            }

            foreach (ECATSlave slave in srcMaster.m_slavesList)
                m_slavesList.AddSlave(slave.Clone(fullCopy));

            foreach (ECATHotConnectGroup srcGroup in srcMaster.m_hotConnectGroups)
            {
                ECATHotConnectGroup group = new ECATHotConnectGroup(srcGroup.Name);
                AddHotConnectGroup(group);
                foreach (ECATSlave slave in srcGroup)
                    group.AddSlave(slave.Clone(fullCopy));
            }

            // Copied assignments still name srcMaster's sync units and tasks.
            foreach (ECATSlave slave in GetAllSlavesList())
            {
                foreach (ECATSyncUnitAssign assign in slave.SyncUnitAssignList)
                {
                    if (assign.SyncUnit != null && assign.SyncUnit.Master != this)
                    {
                        ECATSyncUnit su = FindSyncUnit(assign.SyncUnit.Name);
                        if (su == null)
                        {
                            su = new ECATSyncUnit(assign.SyncUnit.Name);
                            AddSyncUnit(su);
                        }
                        assign.SyncUnit = su;
                    }
                    if (assign.Task != null && assign.Task.Master != this)
                        assign.Task = m_tasksList.FirstOrDefault(item => item.TaskId == assign.Task.TaskId);
                }
            }

            srcMaster.m_slavesList.RemoveAllSlaves();
            foreach (ECATHotConnectGroup group in srcMaster.m_hotConnectGroups)
                group.RemoveAllSlaves();
            srcMaster.m_hotConnectGroups.Clear();
        }
        #endregion

        #region Names and addresses
        internal HashSet<string> GetExistingSlaveNames()
        {
            return new HashSet<string>(GetAllSlavesList().Select(item => item.Name));
        }

        /// <summary>
        /// Picks the first free suffix from 1 upward and adds the name to existingNames. Example:
        /// with "Drive_1" taken, prefix "Drive" gives "Drive_2".
        /// </summary>
        internal string GenerateNewSlaveName(string prefix, HashSet<string> existingNames)
        {
            int suffix = 1;
            string newName;
            do
            {
                newName = prefix + "_" + suffix;
                suffix++;
            } while (existingNames.Contains(newName));

            existingNames.Add(newName);
            return newName;
        }

        internal bool IsValidSlaveName(string name, HashSet<string> existingNames)
        {
            return !string.IsNullOrEmpty(name) && !existingNames.Contains(name);
        }

        /// <summary>
        /// 0 is no address. Uniqueness of manual addresses is not checked here.
        /// </summary>
        internal bool IsValidPhysAddr(ushort physAddr)
        {
            return physAddr != 0;
        }

        /// <summary>
        /// Numbers the enabled slaves in the order the frames pass them: auto-increment addresses
        /// 0, 0xFFFF, 0xFFFE, ... and, unless set by hand, physical addresses from 1001 up, skipping
        /// the manual ones. Invisible slaves have no ESC and get no address.
        /// </summary>
        internal void UpdateSlaveAddresses()
        {
            ECATSlave[] slaves = GetAllEnabledSlaves();
            HashSet<ushort> manualAddrs = new HashSet<ushort>(slaves.Where(item => item.ManualPhysAddr).Select(item => item.PhysAddr));

            int position = 0;
            ushort physAddr = FIRST_PHYS_ADDR;
            foreach (ECATSlave slave in slaves)
            {
                if (slave.Invisible)
                    continue;

                slave.ForceAutoIncrAddr(unchecked((ushort)-position));
                position++;

                if (!slave.ManualPhysAddr)
                {
                    while (manualAddrs.Contains(physAddr))
                        physAddr++;
                    slave.ForcePhysAddr(physAddr);
                    physAddr++;
                }
            }

            // Walked again so that the previous ports name the new addresses.
            GetAllEnabledSlaves();
        }
        #endregion

        #region Distributed clocks
        /// <summary>
        /// Get/Set the DC sync window in ns
        /// </summary>
        public int DCSyncWindow
        {
            get { return m_DCSyncWindow; }
            set { SetProperty(ref m_DCSyncWindow, value); }
        }

        /// <summary>
        /// Get/Set the DC shift time in ns: how long before the cyclic frame the inputs are latched
        /// </summary>
        public int DCShiftTime
        {
            get { return m_DCShiftTime; }
            set { SetProperty(ref m_DCShiftTime, value); }
        }

        /// <summary>
        /// The reference clock: the first enabled slave, in frame order, that uses DC. Null when
        /// DC is not in use.
        /// </summary>
        public ECATSlave GetDCRefClockSlave()
        {
            if (!DCSupported)
                return null;
            return GetAllEnabledSlaves().FirstOrDefault(item => !item.Invisible && item.DCEnabled);
        }

        /// <summary>
        /// Shift in ns of the inputs before the cyclic frame of a task (null: the default task),
        /// used for the SYNC0 shift of slaves that latch inputs.
        /// </summary>
        public int GetInputsShiftTime(ECATTask task)
        {
            return m_DCShiftTime;
        }
        #endregion

        #region Sync units
        public int SyncUnitsCount
        {
            get { return m_syncUnitsList.Count; }
        }

        [ComVisible(false)]
        public ReadOnlyObservableCollection<ECATSyncUnit> SyncUnitsList
        {
            get
            {
                if (m_ROsyncUnitsList == null)
                    m_ROsyncUnitsList = new ReadOnlyObservableCollection<ECATSyncUnit>(m_syncUnitsList);
                return m_ROsyncUnitsList;
            }
        }

        internal ECATSyncUnit FindSyncUnit(string name)
        {
            return m_syncUnitsList.FirstOrDefault(item => item.Name == name);
        }

        public void AddSyncUnit(ECATSyncUnit su)
        {
            if (su == null)
                throw new ArgumentNullException("su");

            su.Master = this;
            m_syncUnitsList.Add(su);
            SetModifiedFlag();
        }

        /// <summary>
        /// Removes the sync unit; slave sync units assigned to it go back to the default one.
        /// </summary>
        public bool RemoveSyncUnit(ECATSyncUnit su)
        {
            if (su == null || !m_syncUnitsList.Remove(su))
                return false;

            foreach (ECATSlave slave in GetAllSlavesList())
                foreach (ECATSyncUnitAssign assign in slave.SyncUnitAssignList.Where(item => item.SyncUnit == su))
                    assign.SyncUnit = null;

            su.Master = null;
            SetModifiedFlag();
            return true;
        }
        #endregion

        #region Tasks
        /// <summary>
        /// Get/Set the base time of the tasks in us; the default task runs at this cycle time
        /// </summary>
        public int TaskBaseTime
        {
            get { return m_taskBaseTime; }
            set { SetProperty(ref m_taskBaseTime, value); }
        }

        /// <summary>
        /// Cycle time in us of the default task (the one of unassigned sync units).
        /// </summary>
        internal int GetDefaultTaskCycleTime()
        {
            return m_taskBaseTime;
        }

        [ComVisible(false)]
        public ReadOnlyObservableCollection<ECATTask> TasksList
        {
            get
            {
                if (m_ROtasksList == null)
                    m_ROtasksList = new ReadOnlyObservableCollection<ECATTask>(m_tasksList);
                return m_ROtasksList;
            }
        }

        public void AddTask(ECATTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");

            task.Master = this;
            m_tasksList.Add(task);
            SetModifiedFlag();
        }

        /// <summary>
        /// Removes the task; slave sync units assigned to it go back to the default task.
        /// </summary>
        public bool RemoveTask(ECATTask task)
        {
            if (task == null || !m_tasksList.Remove(task))
                return false;

            foreach (ECATSlave slave in GetAllSlavesList())
                foreach (ECATSyncUnitAssign assign in slave.SyncUnitAssignList.Where(item => item.Task == task))
                    assign.Task = null;

            task.Master = null;
            SetModifiedFlag();
            return true;
        }
        #endregion

        #region Raw commands
        [ComVisible(false)]
        public ReadOnlyObservableCollection<ECATRawCmd> RawCmdList
        {
            get
            {
                if (m_ROrawCmdList == null)
                    m_ROrawCmdList = new ReadOnlyObservableCollection<ECATRawCmd>(m_rawCmdList);
                return m_ROrawCmdList;
            }
        }

        public void AddRawCmd(ECATRawCmd cmd)
        {
            if (cmd == null)
                throw new ArgumentNullException("cmd");

            cmd.Master = this;
            m_rawCmdList.Add(cmd);
            SetModifiedFlag();
        }

        public bool RemoveRawCmd(ECATRawCmd cmd)
        {
            if (cmd == null || !m_rawCmdList.Remove(cmd))
                return false;

            cmd.Master = null;
            SetModifiedFlag();
            return true;
        }
        #endregion

        #region EoE
        /// <summary>
        /// Get/Set if the master routes Ethernet over EtherCAT to the slaves
        /// </summary>
        public bool EoE_enable
        {
            get { return m_EoE_enable; }
            set { SetProperty(ref m_EoE_enable, value); }
        }

        public string EoE_ipAddress
        {
            get { return m_EoE_ipAddress; }
            set { SetProperty(ref m_EoE_ipAddress, value); }
        }

        public string EoE_subnetMask
        {
            get { return m_EoE_subnetMask; }
            set { SetProperty(ref m_EoE_subnetMask, value); }
        }

        public string EoE_gateway
        {
            get { return m_EoE_gateway; }
            set { SetProperty(ref m_EoE_gateway, value); }
        }
        #endregion

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the master's properties has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing while the master is not in a project.
        /// </summary>
        internal void SetModifiedFlag()
        {
            if (m_project != null)
                m_project.ModifiedFlag = true;
        }

        /// <summary>
        /// Returns false and raises nothing when the value is equal. Otherwise it notifies first,
        /// then marks the project modified.
        /// </summary>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
        {
            if (object.Equals(storage, value)) return false;
            storage = value;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
            SetModifiedFlag();
            return true;
        }
        #endregion
    }
}

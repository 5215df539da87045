using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT sync unit: a group of process data that the master exchanges together (in the same
    /// cyclic command). Slaves' sync unit assignments refer to the master's sync units, so it is
    /// serialized by reference.
    /// This class implements System.ComponentModel.INotifyPropertyChanged.
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATSyncUnit")]
    [Guid("0F6DC4C9-D2CD-4E6B-AF2A-B5D54EE80B6A")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATSyncUnit : INotifyPropertyChanged
    {
        /// <summary>
        /// Sync unit of the slave sync units that are assigned to none.
        /// </summary>
        internal static ECATSyncUnit s_defaultSyncUnit = new ECATSyncUnit("Default");

        [DataMember(Name = "Master")]
        ECATMaster m_master;
        [DataMember(Name = "Name")]
        string m_name;

        internal ECATSyncUnit(string name)
        {
            m_name = name;
            ProcessingOrder = int.MaxValue;
        }

        /// <summary>
        /// Master the sync unit belongs to; set by ECATMaster.AddSyncUnit, null once removed.
        /// </summary>
        internal ECATMaster Master
        {
            get { return m_master; }
            set { m_master = value; }
        }

        /// <summary>
        /// Name, unique in the master.
        /// </summary>
        /// <exception cref="ArgumentException">The name is empty, or another sync unit of the master has it</exception>
        public string Name
        {
            get { return m_name; }
            set
            {
                if (value == m_name) return;
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentException("Empty name", "value");
                if (m_master != null && m_master.FindSyncUnit(value) != null)
                    throw new ArgumentException("SyncUnit '" + value + "' already exists", "value");
                m_name = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("Name"));
                if (m_master != null && m_master.Project != null)
                    m_master.Project.ModifiedFlag = true;
            }
        }

        /// <summary>
        /// Lowest processing order of the slaves in the unit, while the ENI frames are laid out
        /// (not saved; int.MaxValue until a slave lowers it).
        /// </summary>
        internal int ProcessingOrder { get; set; }

        public override string ToString()
        {
            return m_name;
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            ProcessingOrder = int.MaxValue;
        }

        /// <summary>
        /// Event is fired when the name has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// ECAT sync unit assignment: puts one sync unit of a slave (the Su of its FMMUs and PDOs)
    /// into a sync unit and a task of the master. Unassigned, the slave sync unit goes into the
    /// default sync unit and the master's default task.
    /// This class implements System.ComponentModel.INotifyPropertyChanged.
    /// </summary>
    [DataContract]
    [ProgId("ECATCfg.ECATSyncUnitAssign")]
    [Guid("B4A98308-ABB3-44BB-AD56-17E123AD0222")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATSyncUnitAssign : INotifyPropertyChanged
    {
        [DataMember(Name = "Slave")]
        ECATSlave m_slave;
        [DataMember(Name = "SlaveSuId")]
        int m_slaveSuId;
        [DataMember(Name = "SyncUnit")]
        ECATSyncUnit m_syncUnit;
        [DataMember(Name = "Task")]
        ECATTask m_task;
        [DataMember(Name = "DefaultSyncUnitName")]
        string m_defaultSyncUnitName;

        /// <summary>
        /// defaultSyncUnitName is the ESI name of the slave sync unit (null when it has none);
        /// adding the slave to a master assigns the master's sync unit of that name.
        /// </summary>
        internal ECATSyncUnitAssign(ECATSlave slave, int slaveSuId, ECATSyncUnit su, ECATTask task, string defaultSyncUnitName)
        {
            m_slave = slave;
            m_slaveSuId = slaveSuId;
            m_syncUnit = su;
            m_task = task;
            m_defaultSyncUnitName = defaultSyncUnitName;
        }

        /// <summary>
        /// Copy for newParent; sync unit and task are copied only when fullCopy is true.
        /// </summary>
        internal ECATSyncUnitAssign Clone(ECATSlave newParent, bool fullCopy)
        {
            return new ECATSyncUnitAssign(newParent, m_slaveSuId, fullCopy ? m_syncUnit : null, fullCopy ? m_task : null, m_defaultSyncUnitName);
        }

        public string SlaveName
        {
            get { return m_slave.Name; }
        }

        /// <summary>
        /// Sync unit number in the slave.
        /// </summary>
        public int SlaveSuId
        {
            get { return m_slaveSuId; }
        }

        internal string DefaultSyncUnitName
        {
            get { return m_defaultSyncUnitName; }
        }

        /// <summary>
        /// Master sync unit, null for the default one.
        /// </summary>
        public ECATSyncUnit SyncUnit
        {
            get { return m_syncUnit; }
            set { this.SetProperty(ref m_syncUnit, value); }
        }

        /// <summary>
        /// Master task, null for the default task.
        /// </summary>
        public ECATTask Task
        {
            get { return m_task; }
            set { this.SetProperty(ref m_task, value); }
        }

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever the sync unit or the task has been changed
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
            m_slave.SetModifiedFlag();
            return true;
        }
        #endregion
    }
}

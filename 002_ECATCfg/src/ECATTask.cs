using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT task: a cyclic task of the master (id, cycle time in us, priority and offset) that
    /// sync units are exchanged in. Sync unit assignments refer to it, so it is serialized by
    /// reference.
    /// This class implements System.ComponentModel.INotifyPropertyChanged.
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATTask")]
    [Guid("C444CC23-605C-4FE5-BC70-F0B5ABA6AF7B")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATTask : INotifyPropertyChanged
    {
        [DataMember(Name = "Master")]
        ECATMaster m_master;
        [DataMember(Name = "TaskId")]
        string m_taskId;
        [DataMember(Name = "CycleTime")]
        int m_cycleTime;
        [DataMember(Name = "Priority")]
        int m_priority;
        [DataMember(Name = "Offset")]
        int m_offset;

        internal ECATTask(string id, int cycleTime, int priority)
        {
            m_taskId = id;
            m_cycleTime = cycleTime;
            m_priority = priority;
        }

        /// <summary>
        /// Master the task belongs to; set by ECATMaster.AddTask, null once removed.
        /// </summary>
        internal ECATMaster Master
        {
            get { return m_master; }
            set { m_master = value; }
        }

        /// <summary>
        /// Task name, unique in the master.
        /// </summary>
        /// <exception cref="ArgumentException">Another task of the master has this id</exception>
        public string TaskId
        {
            get { return m_taskId; }
            set
            {
                if (value == m_taskId) return;
                if (m_master != null && m_master.TasksList.Any(item => item != this && item.TaskId == value))
                    throw new ArgumentException("Task '" + value + "' already exists", "value");
                this.SetProperty(ref m_taskId, value);
            }
        }

        /// <summary>
        /// Cycle time in us.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The value is not positive</exception>
        public int CycleTime
        {
            get { return m_cycleTime; }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("value", "The cycle time must be positive");
                this.SetProperty(ref m_cycleTime, value);
            }
        }

        public int Priority
        {
            get { return m_priority; }
            set { this.SetProperty(ref m_priority, value); }
        }

        /// <summary>
        /// Start offset of the task in its cycle, in us.
        /// </summary>
        public int Offset
        {
            get { return m_offset; }
            set { this.SetProperty(ref m_offset, value); }
        }

        public override string ToString()
        {
            return m_taskId;
        }

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the task's properties has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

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
            if (m_master != null && m_master.Project != null)
                m_master.Project.ModifiedFlag = true;
            return true;
        }
        #endregion
    }
}

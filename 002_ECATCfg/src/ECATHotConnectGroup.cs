using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;

namespace ECATCfg
{
    /// <summary>
    /// Hot connect group.
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATHotConnectGroup")]
    [Guid("7A4935BA-A39D-433A-B57A-2A16F76A9E5A")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATHotConnectGroup : ECATSlavesList, INotifyPropertyChanged
    {
        /// <summary>
        /// Name of the group.
        /// </summary>
        [DataMember(Name = "Name")]
        string m_name;

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="name">Group name.</param>
        internal ECATHotConnectGroup(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// Create new instance, don't use directly ( DESERIALIZATION ).
        /// </summary>
        /// <param name="master">Parent <see cref="ECATMaster"/> object.</param>
        internal ECATHotConnectGroup(ECATMaster master) : base(ECATPortNum.Invalid, master)
        {}

        /// <summary>
        /// Clone hot connect group.
        /// </summary>
        /// <param name="newParent">Parent object.</param>
        /// <param name="fullCopy">When true, AssetIDs shall be copied. When false, a new random AsseID shall be created.</param>
        /// <returns>New copy of the hot connect group.</returns>
        internal ECATHotConnectGroup Clone(ECATMaster newParent, bool fullCopy)
        {
            return new ECATHotConnectGroup(this, newParent, fullCopy);
        }

        /// <summary>
        /// Create new object by cloning other object.
        /// </summary>
        /// <param name="otherGrp">Group to be cloned.</param>
        /// <param name="newParent">Parent object.</param>
        /// <param name="fullCopy">When true, AssetIDs shall be copied. When false, a new random AsseID shall be created.</param>
        ECATHotConnectGroup(ECATHotConnectGroup otherGrp, ECATMaster newParent, bool fullCopy) : base(otherGrp, newParent, fullCopy)
        {
            // Strings are immutable, so sharing the reference is enough.
            m_name = otherGrp.m_name;
        }

        /// <summary>
        /// Add new slave to hot connect group.
        /// </summary>
        /// <param name="slave">New slave to be added to the list.</param>
        /// <param name="idx">Index to insert new slave before.</param>
        /// <returns>true - success, false - failure.</returns>
        public override bool InsertSlaveBeforeIdx(ECATSlave slave, int idx)
        {
            bool res = base.InsertSlaveBeforeIdx(slave, idx);

            // This runs only after a successful insert, and only when the slave becomes first in
            // the group: it is the only member, or it is inserted at index 0. If identification is
            // already enabled, its ADO is left unchanged. The slave that was first before keeps
            // its own identification settings.
            if (res && !slave.CheckIdentification && (Count == 1 || idx == 0))
            {
                slave.IdentificationAdo = 18;
                slave.CheckIdentification = true;
            }

            return res;
        }

        /// <summary>
        /// Get all enabled slaves in this hot connect group.
        /// </summary>
        /// <param name="resultList">Output list of all slaves.</param>
        internal void GetAllEnabledSlaves(List<ECATSlave> resultList)
        {
            // Entries are appended to resultList, which is never cleared here, so earlier contents
            // stay in front.
            Action<ECATSlave> lambda = delegate (ECATSlave slave)
            {
                resultList.Add(slave);
            };

            int firstEnabled;
            // firstEnabled receives that slave's index. When no slave is enabled, resultList is
            // left untouched.
            ECATSlave sl = FindNextEnabledSlave(0, out firstEnabled);
            if (sl == null)
            {
                return;
            }
            else
            {
                // The first enabled slave is the head of the group. It gets no previous port, and
                // its topology predecessor is the group name instead of another slave.
                sl.SetPreviousPort(ECATPortNum.Invalid, -1);
                sl.SetTopologyPreviousPort(ECATPortNum.Invalid, m_name);

                // The head is added before the walk so that the list starts with it.
                resultList.Add(sl);
                sl.DoActionOnAllEnabledSlaves(firstEnabled, lambda);
            }
        }

        /// <summary>
        /// Name of the hot connect group.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            // The modified flag is set only when the name actually changes.
            set { SetProperty(ref m_name, value); }
        }

        /// <summary>
        /// Implement INotifyPropertyChanged interface.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of changed property.</param>
        void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying to a local means a handler that unsubscribes after the null check cannot
            // cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Set property and notify any listeners,
        /// </summary>
        /// <typeparam name="T">Property type.</typeparam>
        /// <param name="storage">Reference to its storage.</param>
        /// <param name="value">new value.</param>
        /// <param name="propertyName">name of the property.</param>
        /// <returns>true on success, false otherwise.</returns>
        bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
        {
            // The static Equals accepts null on either side. An unchanged value raises no event,
            // sets no modified flag and returns false.
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            NotifyPropertyChanged(propertyName);
            // The flag is set after listeners are notified, so a handler that throws leaves it
            // unset.
            SetModifiedFlag();
            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT raw command: an EtherCAT command (Cmd, addresses, expected working counter) that the
    /// master sends cyclically. Its data and its working counter are objects a PLC variable can
    /// be assigned to.
    /// This class implements System.ComponentModel.INotifyPropertyChanged.
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATRawCmd")]
    [Guid("2A131830-3AEA-4DE1-A7F2-A8EF0E6806E8")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATRawCmd : INotifyPropertyChanged
    {
        /// <summary>
        /// Data types a raw command can carry.
        /// </summary>
        static readonly string[] s_dataTypes =
        {
            "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "ULINT", "REAL", "LREAL"
        };

        [DataMember(Name = "Master")]
        ECATMaster m_master;
        [DataMember(Name = "Cmd")]
        string m_cmd;
        [DataMember(Name = "DataType")]
        string m_dataType;
        [DataMember(Name = "LogAddress")]
        uint m_logAddress;
        [DataMember(Name = "Adp")]
        ushort m_adp;
        [DataMember(Name = "Ado")]
        ushort m_ado;
        [DataMember(Name = "WorkCnt")]
        ushort m_workCnt;
        [DataMember(Name = "Comment")]
        string m_comment;
        [DataMember(Name = "AssignableObjects")]
        List<ECATRawCmdAssignableObj> m_assignableObjects;

        /// <summary>
        /// A NOP command of BYTE data, with its Data and WorkCnt objects.
        /// </summary>
        internal ECATRawCmd()
        {
            m_cmd = ECATCmd.NOP.ToString();
            m_dataType = "BYTE";
            m_comment = "";
            m_assignableObjects = new List<ECATRawCmdAssignableObj>
            {
                new ECATRawCmdAssignableObj(this, "Data"),
                new ECATRawCmdAssignableObj(this, "WorkCnt")
            };
        }

        /// <summary>
        /// Master the command belongs to; set by ECATMaster.AddRawCmd, null once removed.
        /// </summary>
        internal ECATMaster Master
        {
            get { return m_master; }
            set { m_master = value; }
        }

        /// <summary>
        /// Command name (ECATCmd: APRD, FPWR, LRW, ...).
        /// </summary>
        public string Cmd
        {
            get { return m_cmd; }
            set { this.SetProperty(ref m_cmd, value); }
        }

        public string DataType
        {
            get { return m_dataType; }
            set { this.SetProperty(ref m_dataType, value); }
        }

        [ComVisible(false)]
        public IEnumerable<string> DataTypeList
        {
            get { return s_dataTypes; }
        }

        /// <summary>
        /// Logical address, for the logical commands (LRD, LWR, LRW).
        /// </summary>
        public uint LogAddress
        {
            get { return m_logAddress; }
            set { this.SetProperty(ref m_logAddress, value); }
        }

        /// <summary>
        /// Slave address (position or physical address) of the device commands.
        /// </summary>
        public ushort Adp
        {
            get { return m_adp; }
            set { this.SetProperty(ref m_adp, value); }
        }

        /// <summary>
        /// Register address of the device commands.
        /// </summary>
        public ushort Ado
        {
            get { return m_ado; }
            set { this.SetProperty(ref m_ado, value); }
        }

        /// <summary>
        /// Expected working counter.
        /// </summary>
        public ushort WorkCnt
        {
            get { return m_workCnt; }
            set { this.SetProperty(ref m_workCnt, value); }
        }

        public string Comment
        {
            get { return m_comment; }
            set { this.SetProperty(ref m_comment, value); }
        }

        [ComVisible(false)]
        public IEnumerable<ECATRawCmdAssignableObj> AssignableObjects
        {
            get { return m_assignableObjects; }
        }

        /// <summary>
        /// Does nothing while the command is not in a master of a project.
        /// </summary>
        internal void SetModifiedFlag()
        {
            if (m_master != null && m_master.Project != null)
                m_master.Project.ModifiedFlag = true;
        }

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the command's properties has been changed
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
            this.SetModifiedFlag();
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Part of a raw command (its data or its working counter) that a PLC variable can be
    /// assigned to.
    /// </summary>
    [DataContract]
    [ProgId("ECATCfg.ECATRawCmdAssignableObj")]
    [Guid("0073C2FD-94D6-4B39-92C9-FB543CA60B21")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATRawCmdAssignableObj : INotifyPropertyChanged, IAssignableObject
    {
        [DataMember(Name = "Parent")]
        ECATRawCmd m_parent;
        [DataMember(Name = "Name")]
        string m_name;
        [DataMember(Name = "PLCVar")]
        string m_PLCVar;

        internal ECATRawCmdAssignableObj(ECATRawCmd parent, string name)
        {
            m_parent = parent;
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// PLC variable assigned to the object, null or empty when none.
        /// </summary>
        public string PLCVar
        {
            get { return m_PLCVar; }
            set
            {
                if (m_PLCVar == value) return;
                m_PLCVar = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("PLCVar"));
                m_parent.SetModifiedFlag();
            }
        }

        /// <summary>
        /// Event is fired when the PLC variable has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}

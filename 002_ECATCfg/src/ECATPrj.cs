/*
 * Represents a configuration project that owns a list of masters and is saved and loaded as XML
 * with DataContractSerializer. Loading points ECATSlave.CurrentFactory and the factory's work path
 * at the source for the duration of deserialization, then clears both and restores the
 * non-serialized fields. ModifiedFlag is raised by property changes, by adding or removing
 * masters, and by entries further down through their own SetModifiedFlag. Saving to a file clears
 * it. The PLC-variable helpers walk every master, slave, PDO and entry to query or rename the PLC
 * variables bound to entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace ECATCfg
{
    /// <summary>
    /// ECAT project class
    /// This class implements System.ComponentModel.INotifyPropertyChanged
    /// and calls the PropertyChanged event handler whenever a property has been changed.
    /// 
    /// So to receive an INotifyPropertyChanged event, just add an event handler:
    /// sample:
    ///   ECATPrj prj = new ECATPrj(...);
    ///   prj.PropertyChanged += (sender, PropertyChangedEventArgs e) => { Console.WriteLine("Changed: " + e.PropertyName); };
    /// </summary>
    [DataContract(IsReference = true)]
    [ProgId("ECATCfg.ECATPrj")]
    [Guid("79CCBB88-133E-4CB0-A8EF-CCCA295EED17")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATPrj : INotifyPropertyChanged
    {
        /// <summary>
        /// These four fields carry no DataMember. After deserialization they are set by Load or
        /// LoadFromString, or stay at their defaults.
        /// </summary>
        string m_fileName;
        bool m_modifiedFlag;
        ECATFactory m_factory;
        string m_workPath;
        [DataMember(Name = "Name")]
        string m_name;
        [DataMember(Name = "MastersList")]
        List<ECATMaster> m_mastersList;
        
        /// <summary>
        /// The list must exist before Reset, which clears it.
        /// </summary>
        internal ECATPrj(ECATFactory factory, string workPath)
        {
            m_mastersList = new List<ECATMaster>();
            m_factory = factory;
            m_workPath = workPath;
            Reset();
        }

        /// <summary>
        /// Assigning Name through SetProperty sets ModifiedFlag, so the flag is cleared last to
        /// leave a freshly reset project unmodified.
        /// </summary>
        public void Reset()
        {
            m_fileName = null;
            this.Name = "";
            m_mastersList.Clear();
            this.ModifiedFlag = false;
        }

        /// <summary>
        /// Returns null for an empty name or a missing file. Exceptions from reading or
        /// deserializing propagate to the caller.
        /// </summary>
        internal static ECATPrj Load(ECATFactory factory, string filename)
        {
            if ((string.IsNullOrEmpty(filename)) || (!File.Exists(filename))) return null;

            // Both the work path and the static ECATSlave.CurrentFactory are set before ReadObject
            // so they are in place during deserialization.
            factory.CurrentWorkPath = Path.GetDirectoryName(filename);

            DataContractSerializer serializer = new DataContractSerializer(typeof(ECATPrj));
            ECATPrj ret;
            ECATSlave.CurrentFactory = factory;
            using (System.IO.Stream stream = System.IO.File.OpenRead(filename))
            {
                ret = (ECATPrj)serializer.ReadObject(stream);
            }
            ECATSlave.CurrentFactory = null;
            factory.CurrentWorkPath = null;

            // Set after deserialization because neither field is serialized. m_workPath stays
            // unset here, since WorkPath derives from the file name instead.
            ret.m_fileName = filename;
            ret.m_factory = factory;
            return ret;
        }

        /// <summary>
        /// Same flow as Load but from an XML string. m_fileName stays null, so WorkPath returns the
        /// given workPath.
        /// </summary>
        internal static ECATPrj LoadFromString(ECATFactory factory, string xml, string workPath)
        {
            if (string.IsNullOrEmpty(xml)) return null;

            factory.CurrentWorkPath = workPath;
            DataContractSerializer serializer = new DataContractSerializer(typeof(ECATPrj));
            ECATPrj ret;
            ECATSlave.CurrentFactory = factory;
            using (StringReader sr = new StringReader(xml))
            using (XmlReader reader = XmlReader.Create(sr))
            {
                ret = (ECATPrj)serializer.ReadObject(reader);
            }
            ECATSlave.CurrentFactory = null;
            factory.CurrentWorkPath = null;

            ret.m_workPath = workPath;
            ret.m_factory = factory;
            return ret;
        }

        /// <summary>
        /// The file name is stored and ModifiedFlag cleared only after WriteObject returns. A
        /// failed write throws before either happens.
        /// </summary>
        public bool Save(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return false;
            DataContractSerializer serializer = new DataContractSerializer(this.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                serializer.WriteObject(writer, this);
            }
            m_fileName = fileName;
            this.ModifiedFlag = false;
            return true;
        }

        /// <summary>
        /// Serializes with the same tab-indented settings as Save but changes neither FileName nor
        /// ModifiedFlag.
        /// </summary>
        public string SaveToString()
        {
            DataContractSerializer serializer = new DataContractSerializer(this.GetType());
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                serializer.WriteObject(writer, this);
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// Rejects null, an instance already in the list and a name already used by another master,
        /// returning false without changes. An empty or null name is replaced by a generated one.
        /// </summary>
        public bool AddMaster(ECATMaster master)
        {
            if (master == null || m_mastersList.Contains(master))
                return false;

            HashSet<string> existingNames = GetExistingMasterNames();

            if (string.IsNullOrEmpty(master.Name))
            {
                master.Name = GenerateNewMasterName("Master", existingNames);
            }
            else if (!IsValidMasterName(master.Name, existingNames))
            {
                return false; // Invalid name, cancel adding
            }

            m_mastersList.Add(master);
            // Sets the back-reference through which entries reach this project when they mark it
            // modified.
            master.Project = this;
            this.ModifiedFlag = true;
            return true;
        }

        /// <summary>
        /// Uses the list indexer, so an index outside 0..MastersCount-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ECATMaster GetMaster(int idx)
        {
            return m_mastersList[idx];
        }

        public void RemoveMasterFromIdx(int idx)
        {
            // The master is detached before removal, so it no longer reaches this project's
            // ModifiedFlag.
            m_mastersList[idx].Project = null;
            m_mastersList.RemoveAt(idx);
            this.ModifiedFlag = true;
        }

        public bool RemoveMaster(ECATMaster master)
        {
            // List.Remove compares with Equals and removes only the first match; false means the
            // master was not in the list.
            if (master == null || !m_mastersList.Remove(master))
                return false;

            master.Project = null;
            this.ModifiedFlag = true;
            return true;
        }

        public int MastersCount { get { return m_mastersList.Count; } }


        /// <summary>
        /// Returns a read-only wrapper over the live list, so later additions and removals show
        /// through it. It is hidden from COM.
        /// </summary>
        [ComVisible(false)]
        public ReadOnlyCollection<ECATMaster> MastersList { get { return m_mastersList.AsReadOnly(); } }

        internal bool IsValidMasterName(string name, HashSet<string> existingNames)
        {
            // Checks uniqueness only. The HashSet uses the default string comparison, so
            // "Master_1" and "master_1" count as different names.
            return !existingNames.Contains(name);
        }

        internal HashSet<string> GetExistingMasterNames()
        {
            HashSet<string> existingNames = new HashSet<string>();

            foreach (ECATMaster master in m_mastersList)
            {
                existingNames.Add(master.Name);
            }

            return existingNames;
        }

        /// <summary>
        /// Tries suffixes from 1 upward until one is free. Example: with "Master_1" and "Master_3"
        /// taken, the result is "Master_2".
        /// </summary>
        private string GenerateNewMasterName(string prefix, HashSet<string> existingNames)
        {
            int suffix = 1;
            string newName;

            do
            {
                newName = prefix + "_" + suffix;
                suffix++;
            } while (existingNames.Contains(newName));

            // Adds the name to the caller's set, so repeated calls with the same set never return
            // the same name twice.
            existingNames.Add(newName); // Update the HashSet with the new name
            return newName;
        }

        #region ECAT network variable support
        /// <summary>
        /// Only PDOs assigned to a sync manager (Sm not null) on enabled slaves are searched. A
        /// null varName matches entries with no binding.
        /// </summary>
        public bool IsPLCVarUsed(string varName)
        {
            foreach (ECATMaster master in m_mastersList)
            {
                foreach (ECATSlave slave in master.GetAllEnabledSlaves())
                {
                    foreach (ECATPDO pdo in slave.PDOList)
                    {
                        if (pdo.Sm != null)
                        {
                            foreach (ECATPDOEntry entry in pdo.PDOEntriesList)
                            {
                                if (entry.PLCVariable == varName) return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects non-empty bindings in traversal order without removing duplicates, so a
        /// variable bound to two entries appears twice.
        /// </summary>
        public string[] GetAllUsedPLCVars()
        {
            List<string> vars = new List<string>();
            foreach (ECATMaster master in m_mastersList)
            {
                foreach (ECATSlave slave in master.GetAllEnabledSlaves())
                {
                    foreach (ECATPDO pdo in slave.PDOList)
                    {
                        if (pdo.Sm != null)
                        {
                            foreach (ECATPDOEntry entry in pdo.PDOEntriesList)
                            {
                                if (!string.IsNullOrEmpty(entry.PLCVariable))
                                    vars.Add(entry.PLCVariable);
                            }
                        }
                    }
                }
            }
            return vars.ToArray();
        }

        /// <summary>
        /// Unlike the two queries above, this walks all slaves, including disabled ones, and all
        /// PDOs regardless of Sm, so bindings in inactive PDOs are renamed too. Returns the number
        /// of entries changed.
        /// </summary>
        public int RefactorPLCVar(string oldVarName, string newVarName)
        {
            int ret = 0;
            foreach (ECATMaster master in m_mastersList)
            {
                foreach (ECATSlave slave in master.GetAllSlaves())
                {
                    foreach (ECATPDO pdo in slave.PDOList)
                    {
                        foreach (ECATPDOEntry entry in pdo.PDOEntriesList)
                        {
                            if (entry.PLCVariable == oldVarName)
                            {
                                // Goes through the entry's setter, which raises PropertyChanged
                                // and marks the project modified when the entry is attached.
                                entry.PLCVariable = newVarName;
                                ret += 1;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        #endregion

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event is fired whenever any of the project class properties has been changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has changed.</param>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Marks the project modified before notifying, so a handler sees ModifiedFlag already
        /// true.
        /// </summary>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = "")
        {
            if (object.Equals(storage, value)) return false;
            storage = value;
            this.ModifiedFlag = true;
            this.NotifyPropertyChanged(propertyName);
            return true;
        }
        #endregion

        public string FileName { get { return m_fileName; } }
        /// <summary>
        /// A project with a file name uses that file's directory; otherwise it falls back to the
        /// path given at construction or to LoadFromString.
        /// </summary>
        public string WorkPath { get { if (m_fileName != null) return Path.GetDirectoryName(m_fileName); else return m_workPath; } }
        public string Name 
        { 
            get { return m_name; } 
            set { this.SetProperty(ref m_name, value); }
        }
        public bool ModifiedFlag 
        { 
            get { return m_modifiedFlag; } 
            set 
            { 
                // Notifies only on an actual change, so repeated assignments of true raise
                // "ModifiedFlag" once.
                if (value != m_modifiedFlag) 
                { 
                    m_modifiedFlag = value; 
                    this.NotifyPropertyChanged();
                } 
            }
        }
        public ECATFactory Factory { get { return m_factory; } }
    }
}

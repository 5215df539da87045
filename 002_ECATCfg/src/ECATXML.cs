using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Linq;

#pragma warning disable CS3001 // Argument type is not CLS-compliant

namespace ECATCfg
{
  #region ECATDeviceTemplate

  /// <summary>
  /// Represents an XML Template file with a device specification (with ports and features).
  /// </summary>
  [ProgId("ECATCfg.ECATSlave")]
  [System.Runtime.InteropServices.Guid("B8165AA4-815C-4B38-8410-03A473838D73")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class ECATDeviceTemplate
  {
    internal const int MAX_PORTS = 4;

    /// <summary>
    /// Caches the relative filename without the path.
    /// </summary>
    private string m_fileName;

    /// <summary>
    /// Holds the contents of the XML device template file.
    /// </summary>
    private PCTFile.devicetemplate m_PCTContent;

    /// <summary>
    /// Holds the calculated output port number (from A) chosen in the template.
    /// </summary>
    private ECATPortNum m_outPortNum;
    /// <summary>
    /// Holds the port information of the template.
    /// </summary>
    private ECATPort[] m_ports;

    /// <summary>
    /// Reference to the parent catalog factory.
    /// </summary>
    private readonly ECATFactory  m_factory;

    /// <summary>
    /// Initializes a new instance of the <see cref="ECATDeviceTemplate"/> class.
    /// </summary>
    /// <param name="factory">The factory.</param>
    /// <param name="filename">The filename of the XML template file.</param>
    /// <exception cref="ArgumentNullException"><paramref name="filename"/> is <c>null</c> or <see cref="string.Empty"/>!</exception>
    /// <exception cref="ArgumentNullException"><paramref name="factory"/> is <c>null</c>!</exception>
    internal ECATDeviceTemplate(ECATFactory factory, string filename)
    {
      if (string.IsNullOrEmpty(filename))
      {
        throw new ArgumentNullException("filename");
      }
      if (factory == null)
      {
        throw new ArgumentNullException("factory");
      }
      string catalogPath = factory.CatalogPath;
      if (string.IsNullOrEmpty(catalogPath))
      {
        throw new ArgumentNullException("catalogPath");
      }
      XmlSerializer ser = new XmlSerializer(typeof(PCTFile.devicetemplate));
      XmlReaderSettings settings = new XmlReaderSettings
      {
        IgnoreComments = true,
      };
      // The file path is the catalog path and the relative name joined by plain concatenation, so
      // the catalog path must already end with a separator.
      using (var reader = System.Xml.XmlReader.Create(catalogPath + filename, settings))
      {
        m_PCTContent = (PCTFile.devicetemplate)ser.Deserialize(reader);
      }
      m_fileName = filename;

      m_factory = factory;

      // Each character of Physics describes one port in order A, B, C, D; a string shorter than
      // four leaves the remaining ports Unused, and extra characters are ignored.
      char[] physics = m_PCTContent.EtherCATconfig.Device.Physics.ToCharArray();
      var xmlInfo = m_PCTContent.EtherCATconfig.Device.Info;

      m_ports = new ECATPort[MAX_PORTS];
      for (int i = 0; i < MAX_PORTS; i++)
      {
        ECATPortType portType = ECATPortType.Unused;
        if (i < physics.Length)
        {
          switch (physics[i])
          {
            case 'Y': portType = ECATPortType.Y_Ethernet; break;
            case 'H': portType = ECATPortType.H_HotConnect; break;
            case 'K': portType = ECATPortType.K_EBus; break;
            case ' ': portType = ECATPortType.Unused; break;
            // An unknown letter only raises a trace failure; the port then stays Unused so loading
            // can continue.
            default: System.Diagnostics.Trace.Fail("Unknown Port type: " + physics[i].ToString()); break;
          }
        }
        string portLabel = null;
        // Port labels are optional and matched by position, so a template with fewer Port entries
        // than ports leaves the rest unlabelled.
        if (xmlInfo != null && xmlInfo.Port != null && i < xmlInfo.Port.Length)
        {
          portLabel = xmlInfo.Port[i].Label;
        }
        m_ports[i] = new ECATPort(ECATPortNum.A + i, portType, portLabel);
      }

      // The output port is the last port in clockwise order (A, D, B, C) whose type matches port
      // A, searched from C back to D. For example, Physics "YY  " gives D and C Unused, B matches,
      // so the output port is B.
      ECATPortType A_Type = m_ports[(int)ECATPortNum.A].PortType;
      ECATPort[] CWports = GetPortsClockwise();
      // Invalid stays when no other port shares port A's type, which makes CanAddSibling false and
      // OutPort null.
      m_outPortNum = ECATPortNum.Invalid;
      for (int i = MAX_PORTS - 1; i >= ((int)ECATPortNum.B); i--)
      {
        if (CWports[i].PortType == A_Type)
        {
          m_outPortNum = CWports[i].PortNum;
          break;
        }
      }
    }

    #region Public API

    #region File Context

    /// <summary>
    /// Returns the relative file name of this device template.
    /// </summary>
    public string FileName
    {
      get
      {
        return m_fileName;
      }
    }

    /// <summary>
    /// Returns the full name (with path) of this device template.
    /// </summary>
    public string FullFileName
    {
      get
      {
        return m_factory.CatalogPath + m_fileName;
      }
    }

    #endregion File Context

    #region ESI Device Info

    /// <summary>
    /// Returns the caption for the device (ie: the title).
    /// </summary>
    public string Caption
    {
      get
      {
        return m_PCTContent.deviceinfo.caption;
      }
    }

    /// <summary>
    /// Returns a textual description of the device.
    /// </summary>
    public string Description
    {
      get
      {
        var descriptions = m_PCTContent.deviceinfo.description;
        if (descriptions != null && descriptions.Length > 0)
        {
          // Only the description with locale id 1033 is used; any other language yields an empty
          // string rather than null.
          var description = descriptions.FirstOrDefault(item => item.LcId == "1033");
          if (description != null)
          {
            return description.Value;
          }
        }
        return "";
      }
    }

    /// <summary>
    /// The device vendor ID (numeric).
    /// </summary>
    public uint VendorID
    {
      get
      {
        return (uint)Utils.FromHexDec(m_PCTContent.EtherCATconfig.VendorId);
      }
    }

    /// <summary>
    /// The vendor name (as an alphanumeric string) taken from the ESI file.
    /// </summary>
    public string VendorName
    {
      get
      {
        if (m_PCTContent.deviceinfo.groups != null && m_PCTContent.deviceinfo.groups.Length > 0)
        {
          var grp = m_PCTContent.deviceinfo.groups[0];
          // The vendor name is taken from the first group only, and only if that group's name
          // starts with "ECATVendor"; otherwise null is returned.
          if (grp.name.StartsWith("ECATVendor"))
          {
            var translation = grp.transl.FirstOrDefault(item => item.LcId == "1033");
            if (translation != null)
            {
              return translation.Value;
            }
          }
        }
        return null;
      }
    }

    /// <summary>
    /// The device product code (numeric).
    /// </summary>
    public uint ProductCode
    {
      get
      {
        return (uint)Utils.FromHexDec(ESIDevice.Type.ProductCode);
      }
    }

    /// <summary>
    /// Returns the device revision number (16 or 32 bits depending on the vendor).
    /// </summary>
    public uint RevisionNo
    {
      get
      {
        return (uint)Utils.FromHexDec(ESIDevice.Type.RevisionNo);
      }
    }

    /// <summary>
    /// The device serial number.
    /// </summary>
    public uint SerialNo
    {
      get
      {
        return (uint)Utils.FromHexDec(ESIDevice.Type.SerialNo);
      }
    }

    /// <summary>
    /// Returns the product-revision string as shown in the InfoGetMetadata TcCOM Object.
    /// </summary>
    public string ProductRevision
    {
      get
      {
        ESIFile.EtherCATInfoDescriptionsDevice dev = ESIDevice;
        uint rev = RevisionNo;
        // For vendor 2 the revision splits into two four-digit decimal halves, low word then high
        // word. Revision 0x00120005 gives "-0005-0018" appended to the type, unless the type
        // already ends in "-0005", in which case only "-0018" is appended.
        if (VendorID == 2)
        {
          string secondPart = $"-{rev & 0xffff:0000}";

          if (dev.Type.Value.EndsWith(secondPart))
          {
            return $"{dev.Type.Value}-{rev >> 16:0000}";
          }
          else
          {
            return $"{dev.Type.Value}-{rev & 0xffff:0000}-{rev >> 16:0000}";
          }
        }
        else
        {
          // Other vendors use hexadecimal product code and full revision, for example "1A2B-3".
          return $"{ProductCode:X}-{rev:X}";
        }
      }
    }

    /// <summary>
    /// Vendor-Product-Revision string used by TwinCAT configuration routines.
    /// </summary>
    public string VendorProductRevision
    {
      get
      {
        return $"{VendorID:X}-{ProductCode:X}-{RevisionNo:X}";
      }
    }

    /// <summary>
    /// Returns the version attribute specified in the Template file.
    /// </summary>
    public string Version
    {
      get
      {
        return m_PCTContent.deviceinfo.version;
      }
    }

    #endregion ESI Device Info

    #region Ports

    /// <summary>
    /// Fills an array of ports in the most convenient order of iteration for instances where the ports are to be searched in the right order.
    /// </summary>
    /// <remarks>
    /// ECAT considers port A to be the "master" port and port D to be the parent, so B and D have priority rather than letter order.
    /// This sorting is useful for calculations, starting at A and going either left or right towards port D.
    /// </remarks>
    internal ECATPort[] GetPortsClockwise()
    {
      // The order A, D, B, C is relied on by the output port search in the constructor, which
      // walks this array from the end.
      return new ECATPort[] { m_ports[(int)ECATPortNum.A], m_ports[(int)ECATPortNum.D], m_ports[(int)ECATPortNum.B], m_ports[(int)ECATPortNum.C] };
    }

    /// <summary>
    /// Retrieves a port object from the device template.
    /// </summary>
    /// <param name="num">Type of Port.</param>
    /// <returns>Port information.</returns>
    public ECATPort GetPort(ECATPortNum num)
    {
      // The enum value is used directly as an array index, so Invalid or any value outside A..D
      // throws.
      return m_ports[(int)num];
    }

    [ComVisible(false)]
    public ReadOnlyCollection<ECATPort> Ports
    {
      get
      {
        return Array.AsReadOnly(m_ports);
      }
    }
    #endregion Ports

    #region Internal and XML Access

    /// <summary>
    /// Read-only public XML Content.
    /// </summary>
    internal PCTFile.devicetemplate PCTContent
    {
      get
      {
        return m_PCTContent;
      }
    }

    /// <summary>
    /// Convenience shorthand to content XML device element.
    /// </summary>
    internal ESIFile.EtherCATInfoDescriptionsDevice ESIDevice
    {
      get
      {
        return m_PCTContent.EtherCATconfig.Device;
      }
    }

    #region Output Port

    public ECATPortNum OutPortNum
    {
      get
      {
        return m_outPortNum;
      }
    }

    /// <summary>
    /// String representation of Output Port and its correlated label
    /// </summary>
    public string OutPortString
    {
      get
      {
        string retval = m_outPortNum.ToString();
        var port = OutPort;
        if (port != null && !string.IsNullOrEmpty(port.PortLabel))
        {
          retval += $" '{port.PortLabel}'";
        }
        return retval;
      }
    }

    public ECATPort OutPort
    {
      get
      {
        if (m_outPortNum != ECATPortNum.Invalid)
        {
          return m_ports[(int)m_outPortNum];
        }
        return null;
      }
    }

    public bool CanAddSibling
    {
      get
      {
        return (m_outPortNum != ECATPortNum.Invalid);
      }
    }

    #endregion Output Port

    /// <summary>
    /// Returns the relative filename of the bitmap file to use to represent this slave device.
    /// </summary>
    public string IconFileName
    {
      get
      {
        return m_PCTContent.deviceinfo.icon;
      }
    }
    #endregion Internal and XML Access

    internal ECATFactory Factory
    {
      get
      {
        return m_factory;
      }
    }

    /// <summary>
    /// Returns dictionary services using the specified service type.
    /// </summary>
    /// <param name="filterType">Usage of the Dictionary Services (CoE or FoE)</param>
    public ECATDictObject[] GetDictObjects(ECATDictObjectFilter filterType)
    {
      var lst = GetDictObjectsList(filterType);
      if (lst == null)
      {
        return null;
      }
      return lst.ToArray();
    }

    internal List<ECATDictObject> GetDictObjectsList(ECATDictObjectFilter filterType)
    {
      // An EDS dictionary takes precedence over the device profile; mandatory, optional and
      // manufacturer objects are appended in that order.
      if (m_PCTContent.EtherCATconfig.EDSFile != null)
      {
        List<ECATDictObject> result = new List<ECATDictObject>();
        EDS.EDSFile sdoInfo = m_PCTContent.EtherCATconfig.EDSFile;
        ECATDictObject.AppendDictObjectsListFromEDS(result, filterType, sdoInfo.MandatoryObjects);
        ECATDictObject.AppendDictObjectsListFromEDS(result, filterType, sdoInfo.OptionalObjects);
        ECATDictObject.AppendDictObjectsListFromEDS(result, filterType, sdoInfo.ManufacturerObjects);
        return result;
      }
      else
      {
        // Returns null, not an empty list, when neither an EDS file nor a profile exists;
        // GetDictObjects passes that null on.
        if (m_PCTContent.EtherCATconfig.Device.Profile == null)
        {
          return null;
        }
        // Only the first profile is read; extra profiles only trigger a trace assertion.
        System.Diagnostics.Trace.Assert(m_PCTContent.EtherCATconfig.Device.Profile.Length == 1, "ESI file has more than one Profile");
        return ECATDictObject.GetDictObjectsList(m_PCTContent.EtherCATconfig.Device.Profile[0], filterType, null);
      }
    }

    internal ECATDictObject FindDictObject(int index, int? subindex)
    {
      if (m_PCTContent.EtherCATconfig.EDSFile != null)
      {
        // Index and subindex are narrowed to ushort, so values above 65535 wrap silently.
        var res = m_PCTContent.EtherCATconfig.EDSFile.FindDictObject((ushort)index, (ushort?)subindex);
        if (res != null)
        {
          return new ECATDictObject(res);
        }
        return null;
      }
      else
      {
        if (m_PCTContent.EtherCATconfig.Device.Profile == null)
        {
          return null;
        }
        System.Diagnostics.Trace.Assert(m_PCTContent.EtherCATconfig.Device.Profile.Length == 1, "ESI file has more than one Profile");
        return ECATDictObject.FindDictObject(m_PCTContent.EtherCATconfig.Device.Profile[0], index, subindex, null);
      }
    }

    #region Clocks

    /// <summary>
    /// Returns the supported Operating Mode names.
    /// </summary>
    public string[] GetDCOpModeNames()
    {
      var dev = m_PCTContent.EtherCATconfig.Device;
      if (dev.Dc == null || dev.Dc.OpMode == null || dev.Dc.OpMode.Length == 0)
      {
        return null;
      }
      var res = new List<string>();
      foreach (var item in dev.Dc.OpMode)
      {
        res.Add(item.Desc);
      }
      return res.ToArray();
    }

    public int FindDCOpMode(string name)
    {
      var dev = m_PCTContent.EtherCATconfig.Device;
      if (dev.Dc == null || dev.Dc.OpMode == null || dev.Dc.OpMode.Length == 0)
      {
        return -1;
      }
      // Returns -1 both when no operating modes exist and when the name is not found.
      return Array.FindIndex(dev.Dc.OpMode, item => item.Name == name);
    }
    #endregion Clocks

    #region Modular Devices
    /// <summary>
    /// Returns the list of slots defined by the device (if any).
    /// </summary>
    internal ESIFile.SlotType[] GetESISlots()
    {
      var dev = m_PCTContent.EtherCATconfig.Device;
      if (dev.Slots == null)
      {
        return null;
      }
      return dev.Slots.Slot;
    }

    internal ESIFile.ModuleType GetESIModule(uint moduleIdent)
    {
      var modules = m_PCTContent.EtherCATconfig.Modules;
      if (modules == null || modules.Length == 0)
      {
        return null;
      }
      // Returns null when no module's ident matches.
      return modules.FirstOrDefault(item => Utils.FromHexDec(item.Type.ModuleIdent) == (int)moduleIdent);
    }

    #endregion Modular Devices

    /// <summary>
    /// Returns usage count - applies to MODULRs only.
    /// </summary>
    internal int UsageCount
    {
      get { return m_usageCount; }
      set { m_usageCount = value; }
    }
    private int m_usageCount;

    #endregion Public API
    /// <summary>
    /// Returns the DeviceID Attribute specified in the Template file.
    /// </summary>
    public string DeviceID
    {
      get
      {
        return m_PCTContent.deviceinfo.deviceid;
      }
    }
  }

  #endregion


  #region ECATSlavesList
  /// <summary>
  /// Holds a list of ECATSLaves that are on the daisy chain or a port of a hot connect group.
  /// </summary>
  [ComVisible(true)]
  [ProgId("ECATCfg.ECATSlavesList")]
  [System.Runtime.InteropServices.Guid("5E1AD738-F0B8-4052-9168-C8DD376544CD")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [DataContract(IsReference = true)]
  public class ECATSlavesList : IParentHierarchy, IEnumerable<ECATSlave>
  {

    /// <summary>
    /// Use by the serializer to save the PortNum membner.
    /// </summary>
    [DataMember(Name = "PortNum")]
    private ECATPortNum m_portNum;
    /// <summary>
    /// Use by the serializer to save the Parent membner.
    /// </summary>

    [DataMember(Name = "Parent")]
    private IParentHierarchy m_parent;

    /// <summary>
    /// Saves the last operation result.
    /// </summary>
    private ECATSlavesListResult m_lastResult;

    /// <summary>
    /// Use by the serializer to restore the Items object.
    /// </summary>
    [DataMember(Name = "Items")]
    private ObservableCollection<ECATSlave> m_items = new ObservableCollection<ECATSlave>();

    protected ECATSlavesList()
    {
    }

    internal ECATSlavesList(ECATPortNum portNum, IParentHierarchy parent)
    {
      m_portNum = portNum;
      m_parent = parent;
    }

    internal virtual ECATSlavesList Clone(IParentHierarchy newParent, bool fullCopy)
    {
      return new ECATSlavesList(this, newParent, fullCopy);
    }

    /// <summary>
    /// Constructors with associated operations.
    /// </summary>
    protected ECATSlavesList(ECATSlavesList otherList, IParentHierarchy newParent, bool fullCopy)
    {
      if (otherList == null)
      {
        throw new ArgumentNullException("otherList");
      }
      m_portNum = otherList.m_portNum;
      // The copy is attached to the new parent, while each cloned slave is re-parented to this new
      // list.
      m_parent = newParent; // keep parent reference where it belongs
      foreach (var item in otherList.m_items)
      {
        var newSlave = item.Clone(fullCopy);
        newSlave.Parent = this;
        m_items.Add(newSlave);
      }
    }


    #region Internal Operations

    /// <summary>
    /// Checks if the new slave is compatible with the port type selection of the parent port.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="slave"/> is <c>null</c></exception>
    internal bool IsSlaveCompatibleWithPort(ECATSlave slave)
    {
      if (slave == null)
      {
        throw new ArgumentNullException("slave");
      }
      // Compatibility is judged only on port A of the new slave against the parent port; a list
      // with no parent gets a null parent port and throws here.
      return (GetParentPort().PortType == slave.Template.GetPort(ECATPortNum.A).PortType);
    }
    #endregion Internal Operations

    #region Public API

    /// <summary>
    /// Checks if at the end of the bus it is possible to add another slave.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="slave"/> is <c>null</c></exception>
    public bool CanAddSlave(ECATSlave slave)
    {
      if (!IsSlaveCompatibleWithPort(slave))
      {
        return SetLastResult(ECATSlavesListResult.IncompatiblePortType);
      }
      if (m_items.Count == 0)
      {
        return SetLastResult(ECATSlavesListResult.OK);
      }
      // Appending is allowed only if the current last slave has an output port to continue the
      // chain.
      if (!m_items[m_items.Count - 1].Template.CanAddSibling)
      {
        return SetLastResult(ECATSlavesListResult.CanNotAppend);
      }

      return SetLastResult(ECATSlavesListResult.OK);
    }

    /// <summary>
    /// Gets the port number of the parent this list is attached to.
    /// </summary>
    public ECATPortNum PortNum
    {
      get
      {
        return m_portNum;
      }
    }

    /// <summary>
    /// Gets the enumerator for iterations over the slave list.
    /// </summary>
    [ComVisible(false)]
    public IEnumerator<ECATSlave> GetEnumerator()
    {
      return m_items.GetEnumerator();
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Gets the port present in the daisy chain or branch.
    /// </summary>
    /// <remarks>
    /// The daisy chain Slave Collection has no sibling so we connect to the master port 0.<br/>
    /// The Slave collection in a branch issupported only in HotConnect cases, where from seqment 0 are allowed.
    /// </remarks>
    public ECATPort GetParentPort()
    {
      if (m_parent != null && m_parent is ECATSlave)
      {
        return ((ECATSlave)m_parent).Template.GetPort(m_portNum);
      }
      if (m_parent != null && m_parent is ECATMaster)
      {
        return ((ECATMaster)m_parent).OutputPort;
      }
      return null;
    }

    /// <summary>
    /// Indicates the number of devices directly in this list.
    /// </summary>
    public int Count
    {
      get
      {
        return m_items.Count;
      }
    }

    /// <summary>
    /// Returns the i_th sibling device with no subdevices.
    /// </summary>
    public ECATSlave this[int idx]
    {
      get
      {
        return m_items[idx];
      }
    }

    /// <summary>
    /// Adds a device to the slave collection and any subdevice that is behind.
    /// </summary>
    /// <remarks>
    /// Allocates the name if needed. Also assigns the default sync units.
    /// </remarks>
    public bool AddSlave(ECATSlave slave)
    {
      return InsertSlaveBeforeIdx(slave, -1);
    }

    /// <summary>
    /// Inserts a slave before the specified one on the same list.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="slave"/> is <c>null</c></exception>
    public bool InsertSlaveBefore(ECATSlave slave, ECATSlave before)
    {
      if (before != null)
      {
        int idx = m_items.IndexOf(before);
        if (idx == -1)
        {
          return false;
        }
        return InsertSlaveBeforeIdx(slave, idx);
      }
      else
      {
        return InsertSlaveBeforeIdx(slave, -1);
      }
    }

    /// <summary>
    /// Inserts a device anywhere inside the slave list. 
    /// </summary>
    /// <remarks>
    /// If idx = -1, it adds to the end of the collection (only if possible). For hot-connect groups this function only works with SlaveList inside groups, and -1 is not allowed there. Returns <c>true</c> if added and <c>false</c> if any restrictions prohibit adition.
    /// </remarks>
    /// <param name="idx">After what item to insert, -1 if only allowed to add at end</param>
    /// <exception cref="ArgumentNullException"><paramref name="slave"/> is <c>null</c></exception>
    public virtual bool InsertSlaveBeforeIdx(ECATSlave slave, int idx)
    {
      if (slave == null)
      {
        throw new ArgumentNullException("slave");
      }

      // Containment uses the collection's equality check, so the same instance cannot be added
      // twice.
      if (m_items.Contains(slave))
      {
        return SetLastResult(ECATSlavesListResult.AlreadyPresent);
      }

      // An explicit index skips the end-of-chain check and only verifies the port type.
      if (idx != -1)
      {
        if (!IsSlaveCompatibleWithPort(slave))
        {
          return SetLastResult(ECATSlavesListResult.IncompatiblePortType);
        }
      }
      else
      {
        if (!CanAddSlave(slave))
        {
          return false;
        }
      }

      // ok, any of these checks passed, now verify ENI constraints, most specifically name duplications, limit of 99 slaves, 100 sync units, etc, etc
      // Candidates for adding are the slave and any other subdevices behind it. Rule them all here besore accepting any.
      List<ECATSlave> slaveList = slave.GetAllChildrenSlaves(true);
      slaveList.Add(slave);
      var master = Master;
      if (master != null)
      {
        // The existing name set is shared across the loop so that names generated for earlier
        // candidates are seen by later ones.
        var allSlaves = master.GetExistingSlaveNames();
        foreach (var item in slaveList)
        {
          if (string.IsNullOrEmpty(item.Name))
          {
            item.Name = master.GenerateNewSlaveName(item.Template.Caption, allSlaves);
          }
          else
          {
            if (!master.IsValidSlaveName(item.Name, allSlaves))
            {
              return SetLastResult(ECATSlavesListResult.InvalidName);
            }
          }
          if (item.ManualPhysAddr)
          {
            // we will keep the physical address for now, even if it is not unique - this will be handled when we go to ENI generation
            if (!master.IsValidPhysAddr(item.PhysAddr))
            {
              return SetLastResult(ECATSlavesListResult.InvalidPhysAddr);
            }
          }
        }

      }

      // Ok, all check passed
      // we need to insert the device BEFORE subdevices are added, so that we do not accidentally set the same master syncunit BEFORE addition
      if (idx != -1)
      {
        m_items.Insert(idx, slave);
      }
      else
      {
        m_items.Add(slave);
      }
      slave.Parent = this;

      if (master != null)
      {
        foreach (var item in slaveList)
        {
          foreach (var syncAssns in item.SyncUnitAssignList)
          {
            // Only assignments that have a default name and no sync unit yet are filled; the unit
            // is reused from the master by name or created once.
            if (!string.IsNullOrEmpty(syncAssns.DefaultSyncUnitName) && (syncAssns.SyncUnit == null))
            {
              var sync = master.FindSyncUnit(syncAssns.DefaultSyncUnitName);
              if (sync == null)
              {
                sync = new ECATSyncUnit(syncAssns.DefaultSyncUnitName);
                master.AddSyncUnit(sync);
              }
              syncAssns.SyncUnit = sync;
            }
          }
        }
        master.UpdateSlaveAddresses();
      }
      // now all addings go recursively trough the list of subdevices, so that sync units and addresses are updated.
      if (!slave.AddSubDevices(idx))
      {
        return false;
      }

      // now we also need to rename all local sync units to include the master hot connect groupname, which we do not know at the time it is added
      var grp = slave.GetParentHotConnectGroup();
      // Inside a hot connect group every assignment is moved to a unit suffixed with the group
      // name, for example "SU1" in group "G1" becomes "SU1_G1"; an unassigned entry gets the bare
      // group name.
      if (grp != null && master != null)
      {
        // we use the same logic as in default sync assignements, but with the hotconnect group name instead of the master
        foreach (var item in slave.SyncUnitAssignList)
        {
          string name;
          if (item.SyncUnit != null)
          {
            name = item.SyncUnit.Name + "_" + grp.Name;
          }
          else
          {
            name = grp.Name;
          }
          var sync = master.FindSyncUnit(name);
          if (sync == null)
          {
            sync = new ECATSyncUnit(name);
            master.AddSyncUnit(sync);
          }
          item.SyncUnit = sync;
        }
      }

      SetModifiedFlag();
      return SetLastResult(ECATSlavesListResult.OK);

    }

    /// <summary>
    /// Creates a new slave based on the template and adds it to the slave list at the end.
    /// </summary>
    public ECATSlave AddSlaveFromTemplate(ECATDeviceTemplate slaveTemplate)
    {
      ECATSlave newSlave = new ECATSlave(slaveTemplate);
      if (AddSlave(newSlave))
      {
        return newSlave;
      }
      else
      {
        return null;
      }
    }

    public void RemoveSlaveFromIdx(int idx)
    {
      // The slave is detached before removal; an index out of range throws before anything
      // changes.
      m_items[idx].Parent = null;
      m_items.RemoveAt(idx);
      var master = Master;
      if (master != null)
      {
        master.UpdateSlaveAddresses();
      }
      SetModifiedFlag();
    }

    public int GetSlaveIdx(ECATSlave slave)
    {
      for (int i = 0; i < m_items.Count; i++)
      {
        // Reference comparison is used here, unlike the equality-based Contains and Remove.
        if (object.ReferenceEquals(m_items[i], slave))
        {
          return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Removes the slave from the sibling list.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="slave"/> is <c>null</c></exception>
    public bool RemoveSlave(ECATSlave slave)
    {
      if (slave == null)
      {
        throw new ArgumentNullException("slave");
      }

      if (!m_items.Remove(slave))
      {
        return SetLastResult(ECATSlavesListResult.NotPresent);
      }
      slave.Parent = null;
      var master = Master;
      if (master != null)
      {
        master.UpdateSlaveAddresses();
      }
      SetModifiedFlag();
      return true;
    }

    /// <summary>
    /// Remove all attached devices and child devices.
    /// </summary>
    public void RemoveAllSlaves()
    {
      if (m_items.Count == 0)
      {
        // nothing to do
        return;
      }
      foreach (var item in m_items)
      {
        item.Parent = null;
      }
      m_items.Clear();

      var master = Master;
      if (master != null)
      {
        master.UpdateSlaveAddresses();
      }
      SetModifiedFlag();
    }

    /// <summary>
    /// Returns the master of the parent hierarchy of this slave list.
    /// </summary>
    public ECATMaster Master
    {
      get
      {
        if (m_parent == null)
        {
          return null;
        }
        // Walks up to the root of the hierarchy; the result is null unless that root is an
        // ECATMaster.
        IParentHierarchy itm = m_parent;
        while (itm != null)
        {
          if (itm.Parent == null)
          {
            // last item in hierarchy
            break;
          }
          else
          {
            itm = itm.Parent;
          }
        }

        return itm as ECATMaster;
      }
    }

    /// <summary>
    /// Gets the parent of this item in the hierarchy.
    /// </summary>
    public IParentHierarchy Parent
    {
      get
      {
        return m_parent;
      }
      internal set
      {
        m_parent = value;
      }
    }

    public ECATSlavesListResult LastResult { get { return m_lastResult; } }

    /// <summary>
    /// Records the result and returns true only for OK, so callers can return it directly.
    /// </summary>
    private bool SetLastResult(ECATSlavesListResult result)
    {
      m_lastResult = result;
      return result == ECATSlavesListResult.OK;
    }

    [ComVisible(false)]
    public ObservableCollection<ECATSlave> Items { get { return m_items; } }
    
    #endregion Public API

    internal void SetModifiedFlag()
    {
      ECATMaster master = null;
      if (m_parent != null && m_parent is ECATMaster)
      {
        master = (ECATMaster)m_parent;
      }
      else if (m_parent != null && m_parent is ECATSlave)
      {
        // The modified flag is set only when a master with a project can be reached; otherwise
        // changes go unflagged.
        master = ((ECATSlave)m_parent).Master;
      }

      if (master != null && master.Project != null)
      {
        master.Project.ModifiedFlag = true;
      }
    }

    internal ECATSlave FindNextEnabledSlave(int startPos, out int nextPos)
    {
      nextPos = startPos;
      // Returns null with nextPos equal to Count when no enabled slave is found from startPos on.
      while (nextPos < m_items.Count)
      {
        if (m_items[nextPos].Enabled)
        {
          return m_items[nextPos];
        }
        nextPos++;
      }
      return null;
    }
    public ECATSlave GetFirstEnabledSlave()
    {
      return FindNextEnabledSlave(0, out _);
    }
  }
  #endregion ECATSlavesList
}
#pragma warning restore CS3001 // Argument type is not CLS-compliant

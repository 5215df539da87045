/*
 * Imports EtherCAT device descriptions (ESI XML) into an on-disk catalog, creates and loads
 * projects and their configuration objects, and queries the catalog for device entries; COM and
 * script callers use it as their single entry point. ImportESI validates the file and deserializes
 * it, then hands each selected device to ImportESIDevice. ImportESIDevice copies icons,
 * dictionaries, EDS, module files and slot images into the catalog directory and writes one PCT
 * template per device. The catalog queries build XPath strings and run them through a catalog
 * manager that InitCatalogMng creates lazily from CatalogPath. CatalogPath must therefore be set
 * before any import or query.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Linq;

namespace ECATCfg
{
    /// <summary>
    /// Factory to create and manage EtherCAT projects
    /// </summary>
    [ProgId("ECATCfg.ECATFactory"), Guid("DFDECBD8-57C8-41E3-98D0-7C020F84E582"),
    ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATFactory
    {
        /// <summary>
        /// Sub-directory of the catalog that ImportESI uses when the caller passes no destination
        /// directory.
        /// </summary>
        private const string ETHERCAT_CUSTOM_DIR = "EtherCATcustom";
        /// <summary>
        /// Set only through the CatalogPath setter, which guarantees a trailing directory
        /// separator; ImportESI and InitCatalogMng build paths by plain concatenation on top of it.
        /// </summary>
        private string m_catalogPath;
        /// <summary>
        /// Device templates loaded so far; every template load, reset and unload below goes through
        /// this cache.
        /// </summary>
        private ECATDeviceTemplatesCache m_templatesCache;
        /// <summary>
        /// Created lazily by InitCatalogMng or assigned through CatalogMng; the XPath query helpers
        /// fail with InvalidOperationException if it cannot be created.
        /// </summary>
        private CatalogManager.ICatalogInterface m_catalogMng;
        /// <summary>
        /// Starts as a DummyLogger and is replaced by SetDispatchLogger or the Logger property.
        /// </summary>
        private ILogger m_logger;
        /// <summary>
        /// Extension appended to the name of each PCT template file that ImportESIDevice writes;
        /// defaults to ".PCT".
        /// </summary>
        private string m_PCTFileExtension;

        /// <summary>
        /// Names of built-in catalog icons: when an ESI device or group gives one of these as its
        /// image Type, the icon path points at "img\&lt;name&gt;.BMP" and no bitmap is copied or
        /// written.
        /// </summary>
        private static readonly string[] m_predefinedImageFiles = new string[]
        {
            "DRIVE", "TERM_CUST", "TERM_SYS", "DEVICE", "TERM_DI", "TERM_AI", "TERM_AO", "TERM_DO", "ENCODER"
        };

        /// <summary>
        /// The template cache receives this factory so it can call back into it; the logger and PCT
        /// extension get usable defaults, so a freshly built factory needs only CatalogPath before
        /// importing.
        /// </summary>
        public ECATFactory()
        {
            m_templatesCache = new ECATDeviceTemplatesCache(this);
            m_logger = new DummyLogger();
            m_PCTFileExtension = ".PCT";
        }

        /// <summary>
        /// Get ECATCfg dll version
        /// </summary>
        public string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <param name="workPath">workPath is required to create external files</param>
        public ECATPrj CreatePrj(string workPath = null)
        {
            // workPath is passed unchanged to the project, which needs it when it creates external
            // files; null is allowed.
            return new ECATPrj(this, workPath);
        }

        public ECATPrj LoadPrj(string filename)
        {
            return ECATPrj.Load(this, filename);
        }

        public ECATPrj LoadPrjFromString(string xml, string workPath = null)
        {
            return ECATPrj.LoadFromString(this, xml, workPath);
        }

        public ECATSlave ImportSlaveFromFile(string filename)
        {
            return ECATSlave.ImportFromFile(this, filename);
        }

        public ECATMaster CreateMaster()
        {
            return new ECATMaster();
        }

        public ECATSlave CreateSlave(ECATDeviceTemplate devTemplate)
        {
            return new ECATSlave(devTemplate);
        }

        public ECATDeviceTemplate LoadDeviceTemplate(string fileName)
        {
            // A null or empty name returns null without touching the cache.
            if (String.IsNullOrEmpty(fileName))
                return null;

            return m_templatesCache.LoadDeviceTemplate(fileName);
        }

        /// <summary>
        /// Removes all templates from memory
        /// </summary>
        public void ResetLoadedTemplatesCache()
        {
            m_templatesCache.Reset();
        }

        /// <summary>
        /// Returns an array of the loaded templates fileNames
        /// </summary>
        public string[] GetLoadedTemplatesFileNames()
        {
            return m_templatesCache.GetLoadedTemplatesFileNames();
        }

        /// <summary>
        /// Returns an array of the loaded templates deviceIds
        /// </summary>
        public string[] GetLoadedTemplatesDeviceIDs()
        {
            return m_templatesCache.GetLoadedTemplatesDeviceIDs();
        }

        /// <summary>
        /// Unloads unused templates
        /// </summary>
        public void UnloadUnunsedTemplates(ECATPrj prj)
        {
            // Recounts usage from scratch. Every cached template's counter is zeroed first, then
            // each slave of each master in the project adds one to its own template. A template
            // left at zero is not referenced by this project and is unloaded. Counts from earlier
            // calls are discarded, so only the given project decides what stays loaded.
            ECATDeviceTemplate[] templates = m_templatesCache.GetTemplatesList();

            foreach (ECATDeviceTemplate t in templates)
                t.UsageCount = 0;

            foreach (ECATMaster master in prj.MastersList)
                foreach (ECATSlave slave in master.GetAllSlaves())
                    slave.Template.UsageCount++;

            foreach (ECATDeviceTemplate t in templates)
            {
                if (t.UsageCount == 0)
                    m_templatesCache.UnloadTemplate(t);
            }
        }

        public ECATPDO CreatePDO()
        {
            return new ECATPDO();
        }

        public ECATPDOEntry CreatePDOEntry()
        {
            return new ECATPDOEntry();
        }

        public ECATPDOEntry CreatePDOEntryFromDictObj(ECATDictObject dictObj)
        {
            return new ECATPDOEntry(dictObj);
        }

        public ECATTask CreateTask(string id, int cycleTime, int priority)
        {
            return new ECATTask(id, cycleTime, priority);
        }

        public ECATSyncUnit CreateSyncUnit(string name)
        {
            return new ECATSyncUnit(name);
        }

        public ECATCoeInitCmd CreateCoeInitCmd()
        {
            return new ECATCoeInitCmd();
        }

        public ECATCoeInitCmd CreateCoeInitCmdFromDictObj(ECATDictObject dictObj)
        {
            return new ECATCoeInitCmd(dictObj);
        }

        public ECATRawCmd CreateRawCmd()
        {
            return new ECATRawCmd();
        }

        public ECATError CreateECATError(ECATErrorCode code, Object obj, string propertyName, Object propertyValue, string msg, string ctrlName, object subItem)
        {
            return new ECATError(code, obj, propertyName, propertyValue, msg, ctrlName, subItem);
        }

        public ECATHotConnectGroup CreateHotConnectGroup(string name)
        {
            return new ECATHotConnectGroup(name);
        }

        /// <summary>
        /// Use this method in VBScripts to setup a Logger that writes messages on a Dispatch object.
        /// The object MUST implement the 'ECATCfg.Logger' interface. Ex:
        /// 
        /// obj.ECATFact.SetDispatchLogger dbgWnd
        /// </summary>
        public void SetDispatchLogger(dynamic dispatchObj)
        {
            // Replaces any previous logger; the dispatch object is held dynamically, so a missing
            // logger member shows up only when a message is logged.
            m_logger = new DispatchLogger(dispatchObj);
        }

        /// <summary>
        /// Removes the current logger
        /// </summary>
        public void RemoveLogger()
        {
            // Forces a garbage collection right after the previous logger is dropped, so an
            // earlier DispatchLogger becomes collectible immediately rather than at some later
            // collection.
            m_logger = new DummyLogger();
            GC.Collect();
        }

        /// <summary>
        /// Win32 SendMessage blocks until the target window procedure has handled the message;
        /// PostMessage below only queues it and returns at once.
        /// </summary>
        [DllImport("USER32")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("USER32")]
        private static extern bool PostMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns a PropertyChangedEventHandler typed as Object, for callers that attach it to a
        /// PropertyChanged event. It reacts only to changes of propertyName. When propertyValue is
        /// non-null, it also reads the property's current value from the sender by reflection and
        /// continues only if Object.Equals matches. A match sends the message when waitMsg is true,
        /// so the notifying thread waits for the window, and posts it otherwise. hWnd, wParam and
        /// lParam arrive as int and are widened to IntPtr.
        /// </summary>
        public Object CreatePropertyChanged2WndMsgHandler(string propertyName, Object propertyValue, bool waitMsg, int hWnd, UInt32 Msg, int wParam, int lParam)
        {
            return new PropertyChangedEventHandler(
                delegate(object sender, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName != propertyName)
                        return;
                    // A null propertyValue disables this filter, so any change of the named
                    // property triggers the message.
                    if ((propertyValue != null) && !Object.Equals(sender.GetType().GetProperty(e.PropertyName).GetValue(sender), propertyValue))
                        return;
                    if (waitMsg)
                        SendMessage(new IntPtr(hWnd), Msg, new IntPtr(wParam), new IntPtr(lParam));
                    else
                        PostMessage(new IntPtr(hWnd), Msg, new IntPtr(wParam), new IntPtr(lParam));
                });
        }

        /// <summary>
        /// Same filtering as the window-message handler, but on a match it calls jsfunc through
        /// reflection. The member name is empty, so the object's default member is invoked with the
        /// sender as the only argument.
        /// </summary>
        public Object CreatePropertyChanged2JSFuncHandler(string propertyName, Object propertyValue, Object jsfunc)
        {
            return new PropertyChangedEventHandler(
                delegate(object sender, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName != propertyName)
                        return;
                    if ((propertyValue != null) && !Object.Equals(sender.GetType().GetProperty(e.PropertyName).GetValue(sender), propertyValue))
                        return;

                    jsfunc.GetType().InvokeMember("", BindingFlags.InvokeMethod, null, jsfunc, new object[] { sender });
                });
        }

        /// <summary>
        /// Opens the file only to find its root element: Read moves to the first node, and
        /// MoveToContent skips the declaration, whitespace and comments. The first element's name
        /// is returned, or null if there is no element. ImportESI uses the result to reject
        /// dictionary and module files before full deserialization.
        /// </summary>
        private string GetRootXMLNodeName(string filename)
        {
            using (XmlReader xmlReader = XmlReader.Create(filename))
            {
                // Skip whitespace
                if (xmlReader.Read() && xmlReader.MoveToContent() == XmlNodeType.Element)
                {
                    return xmlReader.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Imports device(s) from an ESI xml file inside current catalog
        /// </summary>
        /// <param name="esiFileName">ESI FileName</param>
        /// <param name="importFilter">A filter interface to select wich device/s import (null to import all devices)</param>
        /// <param name="destCatalogDir">Catalog sub-dir to import device/s, defaults to 'EtherCATcustom'</param>
        /// <returns>Number of devices imported</returns>
        public int ImportESI(string esiFileName, Object importFilter, string destCatalogDir = null)
        {
            // Counts the devices written to the catalog; ImportESIDevice returns true for each one
            // it finishes, and any failure inside it throws out of this method.
            int retVal = 0;

            #region CHECKS

            if (String.IsNullOrEmpty(esiFileName))
                throw new ArgumentException("Invalid argument", "esiFileName");

            // CatalogPath is checked first because every destination path below is built from it.
            if (String.IsNullOrEmpty(CatalogPath))
                throw new InvalidOperationException("CatalogPath is empty");

            // Only an EtherCATInfo root is accepted; the dictionary and module roots get their own
            // messages because they are imported indirectly, as referenced files of a device.
            string rootNodeName = GetRootXMLNodeName(esiFileName);
            if (rootNodeName == "EtherCATDict")
                throw new ArgumentException("Invalid XML file: is a 'Dictionary' file, that can not be imported directly");

            if (rootNodeName == "EtherCATModule")
                throw new ArgumentException("Invalid XML file: is a 'Modules' file, that can not be imported directly");

            if (rootNodeName != "EtherCATInfo")
                throw new ArgumentException("Invalid XML file: unknown content");

            #endregion

            string esiFileName_path;

            string catalogDir;
            string destPathImg, destPathESI;


            // Directory of the ESI file with a trailing separator; relative references inside the
            // ESI (bitmaps, dictionaries, EDS, module files) are resolved against it.
            esiFileName_path = Directory.GetParent(esiFileName).FullName;
            string ds = Path.DirectorySeparatorChar.ToString();
            if (!esiFileName_path.EndsWith(ds))
                esiFileName_path += ds;

            if (destCatalogDir == null)
                destCatalogDir = ETHERCAT_CUSTOM_DIR;

            // CatalogPath always ends with a separator, so the sub-directory can be appended
            // directly.
            catalogDir = CatalogPath + destCatalogDir + ds;
            // Example: CatalogPath "C:\cat\" with no destCatalogDir gives
            // "C:\cat\EtherCATcustom\", with "img\" and "ESI\" sub-directories. All three are
            // created here, before the file is even parsed, so they exist even when the filter
            // later selects nothing.
            if (!Directory.Exists(catalogDir))
                Directory.CreateDirectory(catalogDir);

            // destPathImg and destPathESI stay relative to catalogDir, because the icon and source
            // paths stored in the PCT are relative to the catalog directory.
            destPathImg = "img" + ds;
            if (!Directory.Exists(catalogDir + destPathImg))
                Directory.CreateDirectory(catalogDir + destPathImg);

            destPathESI = "ESI" + ds;
            if (!Directory.Exists(catalogDir + destPathESI))
                Directory.CreateDirectory(catalogDir + destPathESI);



            XmlSerializer xser = new XmlSerializer(typeof(ESIFile.EtherCATInfo));
            ESIFile.EtherCATInfo esiInfo;
            XmlReaderSettings settings = new XmlReaderSettings();
            // Comments are dropped while reading, so comment nodes never reach the XmlSerializer.
            settings.IgnoreComments = true;

            using (XmlReader xmlReader = XmlReader.Create(esiFileName, settings))
            {
                esiInfo = (ESIFile.EtherCATInfo)xser.Deserialize(xmlReader);
            }

            #region XML version check

            // A missing, empty or unparsable Version is accepted without a check. A parsable one
            // above 1.17.0 is rejected. Example: "1.18" compares greater and throws, while "1.17"
            // counts as lower than "1.17.0" and passes.
            if ((esiInfo.Version != null) && (esiInfo.Version != ""))
            {
                Version maxXmlVersion;
                if (Version.TryParse(esiInfo.Version, out maxXmlVersion))
                {
                    Version knownMaxXmlVersion = new Version("1.17.0");
                    if (maxXmlVersion.CompareTo(knownMaxXmlVersion) > 0)
                        throw new ArgumentException(String.Format("Specified ESI file version '{0}' is too new, max known version is '{1}'",
                            esiInfo.Version, "1.17.0"), "esiFileName");
                }
            }

            #endregion

            // Call import filter to select which devices to import
            ESIFile.EtherCATInfoDescriptionsDevice[] selectedDevices = null;
            // Any argument that is not an IImportESIFilter, including null, leaves selectedDevices
            // null, which imports every device. A filter that returns null or an empty array ends
            // the import with 0.
            if (importFilter is IImportESIFilter)
            {
                IImportESIFilter filter = (IImportESIFilter)importFilter;
                selectedDevices = filter.SelectDevices(esiFileName, esiInfo);
                if ((selectedDevices == null) || (selectedDevices.Length == 0))
                    return 0;
            }

            // All ESIFile device entries check if user selected them
            xser = new XmlSerializer(typeof(PCTFile.devicetemplate));
            // The same PCT serializer is reused for every device. A filter's choices are matched
            // against the deserialized entries with Array.IndexOf, that is, with the element
            // type's Equals.
            foreach (ESIFile.EtherCATInfoDescriptionsDevice esiDev in esiInfo.Descriptions.Devices)
            {
                if (selectedDevices == null || Array.IndexOf<ESIFile.EtherCATInfoDescriptionsDevice>(selectedDevices, esiDev) != -1)
                {
                    if (ImportESIDevice(esiFileName, esiInfo, esiDev, catalogDir, destPathImg, destPathESI, esiFileName_path, xser))
                        retVal++;
                }
            }


            return retVal;
        }

        /// <summary>
        /// Exact, case-sensitive match against the built-in icon names.
        /// </summary>
        private static bool IsPredefinedImageFile(string imageFile)
        {
            return (Array.IndexOf(m_predefinedImageFiles, imageFile) != -1);
        }

        /// <summary>
        /// Device id in the format older catalogs used: vendor id in hex without padding, then
        /// product code and revision as eight hex digits each. Example: vendor 2, product 0x1234,
        /// revision 0x10000 gives "ECAT2_00001234_00010000". QueryCatalogForHighestRevision relies
        /// on the revision being the last eight characters.
        /// </summary>
        internal string BuildDeviceID_obsolete(UInt32 vendorId, UInt32 productCode, UInt32 revision)
        {
            return "ECAT" + vendorId.ToString("X") + "_" + productCode.ToString("X8") + "_" + revision.ToString("X8");
        }

        /// <summary>
        /// Resolves a file referenced inside an ESI file, relative to the ESI directory
        /// </summary>
        private static string GetESIReferencedFilePath(string esiParentDir, string fileName)
        {
            // Resolves fileName against the ESI directory and throws if the result lies outside
            // it. The separator appended to the base keeps a sibling such as "C:\esi2\" from
            // passing as a prefix of "C:\esi\". Example: base "C:\esi", reference "..\a.bmp"
            // resolves to "C:\a.bmp" and throws. A rooted fileName replaces the base in
            // Path.Combine and is accepted only if it still lies inside the directory. The
            // comparison ignores case.
            string basePath = Path.GetFullPath(esiParentDir);
            string ds = Path.DirectorySeparatorChar.ToString();
            if (!basePath.EndsWith(ds))
                basePath += ds;

            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid file reference outside ESI directory: " + fileName);

            return fullPath;
        }

        private string MakeValidFileName(string name)
        {
            // Each character the platform forbids in file names becomes '_'. On Windows, "A/B:C"
            // becomes "A_B_C", so device ids and group types can be used as file names.
            char[] invChars = System.IO.Path.GetInvalidFileNameChars();
            foreach (char ch in invChars)
            {
                name = name.Replace(ch, '_');
            }
            return name;
        }

        /// <summary>
        /// Importa in Catalogo un particolare device definito nell'ESI
        /// </summary>
        /// <param name="esiFileName">Nome del file ESI</param>
        /// <param name="esiInfo">Informazioni sul vendor per il file ESI</param>
        /// <param name="esiDevice">Informazioni sul device all'interno del vendor per il file ESI</param>
        /// <param name="destPath">Path di destinazione per i templates</param>
        /// <param name="destPathImg">Path per le immagini</param>
        /// <param name="destPathESI">Path per il file ESI</param>
        /// <param name="esiParentDir">Directory del file ESI per DIAG Message e altre risorse</param>
        /// <param name="xser">XmlSerializer</param>
        /// <returns>True se il device è stato importato, False se il device viene scartato</returns>
        private bool ImportESIDevice(string esiFileName, ESIFile.EtherCATInfo esiInfo, ESIFile.EtherCATInfoDescriptionsDevice esiDevice,
            string destPath, string destPathImg, string destPathESI, string esiParentDir, XmlSerializer xser)
        {
            // Vendor id as uppercase hex without padding; it names the vendor group, for example
            // "ECATVendor2", and its icon file.
            string vendorIdHex = esiInfo.Vendor.Id.FromHexDec().ToString("X");
            string vendorGrpName = "ECATVendor" + vendorIdHex;
            PCTFile.devicetemplate pctDevice;
            PCTFile.deviceinfo deviceInfo;
            List<string> sourceFiles;
            PCTFile.group dstGroup;
            List<PCTFile.group> groupsList;
            string grpType;
            List<string> imageList;
            XmlWriterSettings settings;
            string fileNameId, fileName;

            pctDevice = new PCTFile.devicetemplate();
            deviceInfo = new PCTFile.deviceinfo();
            pctDevice.deviceinfo = deviceInfo;

            deviceInfo.caption = esiDevice.Type.Value;
            // name is caption, vendor hex and product code joined by '_'; deviceid adds the
            // revision, and its file-safe form becomes the base name of the PCT file and of every
            // image written for this device.
            deviceInfo.name = deviceInfo.caption + "_" + vendorIdHex + "_" + esiDevice.Type.ProductCode.ToHex32();
            deviceInfo.version = esiDevice.Type.RevisionNo.ToVersion32();
            deviceInfo.deviceid = deviceInfo.name + "_" + esiDevice.Type.RevisionNo.ToHex32();

            // The numeric ids are stored as explicit attributes, with their Specified flags set so
            // they are serialized. The catalog XPath queries in this class filter on exactly these
            // attributes.
            deviceInfo.ECATVendorID = (uint)esiInfo.Vendor.Id.FromHexDec();
            deviceInfo.ECATVendorIDSpecified = true;
            deviceInfo.ECATProductCode = (uint)esiDevice.Type.ProductCode.FromHexDec();
            deviceInfo.ECATProductCodeSpecified = true;
            deviceInfo.ECATRevisionNo = (uint)esiDevice.Type.RevisionNo.FromHexDec();
            deviceInfo.ECATRevisionNoSpecified = true;

            deviceInfo.importedFromESISpecified = true;
            deviceInfo.importedFromESI = true;

            sourceFiles = new List<string>();
            sourceFiles.Add(esiFileName);

            fileNameId = MakeValidFileName(deviceInfo.deviceid);

            // Default icon path, relative to the catalog directory. It is kept for embedded data
            // and for a named external file, replaced by a built-in icon name, or cleared to null
            // so a group icon can fill it later.
            deviceInfo.icon = destPathImg + fileNameId + ".BMP";
            // Embedded data is used only if it passes IsValidBMPData; otherwise the later branches
            // decide, and the icon path is cleared unless it names a built-in icon.
            if ((esiDevice.ItemElementName == ESIFile.ItemChoiceType5.Image16x14)
                && (IsValidBMPData((Byte[])esiDevice.Item)))
            {
                // Metodo1: dati BMP incorporati nel file ESI
                Utils.WriteBufToFile((Byte[])esiDevice.Item, destPath + deviceInfo.icon);
                // Embedded and copied icons are padded from 16x14 to 16x16; ResizeBitmap leaves
                // other sizes unchanged.
                ResizeBitmap(destPath + deviceInfo.icon);
            }
            else if (esiDevice.ItemElementName == ESIFile.ItemChoiceType5.ImageFile16x14)
            {
                // Metodo2: file BMP esterno
                string bmpFileName = GetESIReferencedFilePath(esiParentDir, (string)esiDevice.Item);
                if (File.Exists(bmpFileName))
                {
                    File.Copy(bmpFileName, destPath + deviceInfo.icon, true);
                    ResizeBitmap(destPath + deviceInfo.icon);
                    // Every external file actually read is added to sourceFiles so it is copied
                    // into the catalog's ESI folder at the end.
                    sourceFiles.Add(bmpFileName);
                }
            }
            else if ((esiDevice.ItemElementName == ESIFile.ItemChoiceType5.Type)
                && (esiDevice.Item != null) && IsPredefinedImageFile((string)esiDevice.Item))
                deviceInfo.icon = destPathImg + ((string)esiDevice.Item) + ".BMP";
            else
                deviceInfo.icon = null;

            // One description per localized ESI name, keeping each LcId and its text.
            deviceInfo.description = new PCTFile.description[esiDevice.Name.Length];
            for (int i = 0; i < esiDevice.Name.Length; i++)
            {
                deviceInfo.description[i] = new PCTFile.description();
                deviceInfo.description[i].LcId = esiDevice.Name[i].LcId;
                deviceInfo.description[i].Value = esiDevice.Name[i].Value;
            }
            // Handle cases where invalid empty physics specified
            if (esiDevice.Physics == "")
                esiDevice.Physics = "K";
            // Only the first character of Physics forms the protocol name: "YY" gives
            // "EtherCAT_port_Y", and an empty value has already been replaced by "K".
            deviceInfo.protocols = new string[] { "EtherCAT_port_"+esiDevice.Physics[0] };

            // Initialize new group with vendor name
            dstGroup = new PCTFile.group();
            // The vendor group is always the first entry of the groups list; its icon follows the
            // same embedded-data or external-file rules as the device icon, except that a missing
            // icon keeps the path instead of clearing it.
            dstGroup.name = vendorGrpName;
            dstGroup.icon = destPathImg + vendorGrpName + ".BMP";
            if ((esiInfo.Vendor.ItemElementName == ESIFile.ItemChoiceType.Image16x14) && IsValidBMPData((Byte[])esiInfo.Vendor.Item))
            {
                // Method 1: BMP data inside ESI
                Utils.WriteBufToFile((Byte[])esiInfo.Vendor.Item, destPath + dstGroup.icon);
                ResizeBitmap(destPath + dstGroup.icon);
            }
            else if (esiInfo.Vendor.ItemElementName == ESIFile.ItemChoiceType.ImageFile16x14)
            {
                // Method 2: external BMP file
                string bmpFileName = GetESIReferencedFilePath(esiParentDir, (string)esiInfo.Vendor.Item);
                if (File.Exists(bmpFileName))
                {
                    File.Copy(bmpFileName, destPath + dstGroup.icon, true);
                    ResizeBitmap(destPath + dstGroup.icon);
                    sourceFiles.Add(bmpFileName);
                }
            }

            // Vendor names are copied per language into the group translations.
            dstGroup.transl = new PCTFile.transl[esiInfo.Vendor.Name.Length];
            for (int i = 0; i < esiInfo.Vendor.Name.Length; i++)
            {
                dstGroup.transl[i] = new PCTFile.transl();
                dstGroup.transl[i].LcId = esiInfo.Vendor.Name[i].LcId;
                dstGroup.transl[i].Value = esiInfo.Vendor.Name[i].Value;
            }

            groupsList = new List<PCTFile.group>();
            groupsList.Add(dstGroup);
            // location starts empty and is built by prefixing each group found while walking up
            // the group hierarchy.
            deviceInfo.location = "";

            // Search in descriptions for GroupType 
            grpType = esiDevice.GroupType;                                              // Tipo del gruppo (set)
            // Walks from the device's GroupType up through each ParentGroup and stops at an empty
            // name or a group not found in Descriptions. Each level adds a group with its
            // translations, sort order and icon. Example: GroupType "DigIn" whose parent is
            // "Terminals", which has no parent, gives location "Terminals\DigIn" after two passes.
            while (!String.IsNullOrEmpty(grpType))
            {
                ESIFile.EtherCATInfoDescriptionsGroup groupInfo = esiInfo.Descriptions.FindGroup(grpType); // Trova il gruppo (lo cerca nell'XML)
                if (groupInfo == null)
                    break;

                dstGroup = new PCTFile.group();
                dstGroup.name = grpType;
                if (groupInfo.SortOrderSpecified)
                    dstGroup.SortOrder = groupInfo.SortOrder.ToString();

                dstGroup.transl = new PCTFile.transl[groupInfo.Name.Length];
                for (int i = 0; i < groupInfo.Name.Length; i++)
                {
                    dstGroup.transl[i] = new PCTFile.transl();
                    dstGroup.transl[i].LcId = groupInfo.Name[i].LcId;
                    dstGroup.transl[i].Value = groupInfo.Name[i].Value;
                }

                // Group icons are named after the vendor group and the group type, so groups of
                // the same type from different vendors do not overwrite each other.
                dstGroup.icon = destPathImg + vendorGrpName + "_" + MakeValidFileName(groupInfo.Type) + ".BMP";
                if ((groupInfo.ItemElementName == ESIFile.ItemChoiceType1.Image16x14)
                    && (IsValidBMPData((Byte[])groupInfo.Item)))
                {
                    // Metodo1: dati BMP incorporati nel file ESI
                    Utils.WriteBufToFile((Byte[])groupInfo.Item, destPath + dstGroup.icon);
                    ResizeBitmap(destPath + dstGroup.icon);
                }
                else if (groupInfo.ItemElementName == ESIFile.ItemChoiceType1.ImageFile16x14)
                {
                    // Metodo2: file BMP esterno
                    string bmpFileName = GetESIReferencedFilePath(esiParentDir, (string)groupInfo.Item);
                    if (File.Exists(bmpFileName))
                    {
                        File.Copy(bmpFileName, destPath + dstGroup.icon, true);
                        ResizeBitmap(destPath + dstGroup.icon);
                        sourceFiles.Add(bmpFileName);
                    }
                }
                else if ((groupInfo.ItemElementName == ESIFile.ItemChoiceType1.Type)
                    && (groupInfo.Item != null) && IsPredefinedImageFile((string)groupInfo.Item))
                    dstGroup.icon = destPathImg + ((string)groupInfo.Item) + ".BMP";
                else
                    dstGroup.icon = null;

                // A device without its own icon takes the first group icon met on the walk. That
                // is the group nearest to the device, because the device icon is no longer empty
                // after the first assignment.
                if ((String.IsNullOrEmpty(deviceInfo.icon)) && (!String.IsNullOrEmpty(dstGroup.icon)))
                    deviceInfo.icon = dstGroup.icon;

                groupsList.Add(dstGroup);

                // Sostituisce la location del device (quella che verrà scritta nel PCT)
                deviceInfo.location = grpType + (deviceInfo.location.Length != 0 ? "\\" + deviceInfo.location : "");

                // The parent becomes the next type to look up.
                grpType = groupInfo.ParentGroup;    // Predispone la ricerca del prossimo gruppo
            }
            // groups holds the vendor group first, then groups from the nearest upward. The
            // location then gets the vendor group as its root, for example
            // "ECATVendor2\Terminals\DigIn", or "ECATVendor2\" when the device has no group.
            deviceInfo.groups = groupsList.ToArray();

            // Append vendor group to all paths
            deviceInfo.location = vendorGrpName + "\\" + deviceInfo.location;

            // Setup configuration for database (PCTFile)
            pctDevice.EtherCATconfig = new PCTFile.EtherCATconfig();
            // The deserialized ESI device object is stored whole, so image items rewritten later
            // by the slot and module helpers end up in the saved PCT.
            pctDevice.EtherCATconfig.VendorId = esiInfo.Vendor.Id;
            pctDevice.EtherCATconfig.Device = esiDevice;

            // Handle profiles item (collect DICTs)
            if (esiDevice.Profile != null)
            {
                // A profile whose item is a string names an external dictionary file. The file is
                // deserialized and its Dictionary replaces the string inside the device object, so
                // the PCT carries the dictionary itself. A null Dictionary leaves the item null.
                foreach (ESIFile.DeviceTypeProfile prof in esiDevice.Profile)
                {
                    // Load DICT if profile points to an external DICT
                    if (prof.Item is string)
                    {
                        string srcFileName = GetESIReferencedFilePath(esiParentDir, (string)prof.Item);

                        XmlSerializer dictSer = new XmlSerializer(typeof(ESIFile.EtherCATDict));
                        XmlReaderSettings settings2 = new XmlReaderSettings();
                        settings2.IgnoreComments = true;

                        ESIFile.EtherCATDict dictXML;
                        using (XmlReader xmlReader = XmlReader.Create(srcFileName, settings2))
                        {
                            dictXML = (ESIFile.EtherCATDict)dictSer.Deserialize(xmlReader);
                        }

                        // Empty DICT if the dictionary was not found
                        if (dictXML != null && dictXML.Dictionary != null)
                            prof.Item = dictXML.Dictionary;
                        else
                            prof.Item = null;

                        // The dictionary file is recorded as a source even when it yielded no
                        // dictionary.
                        sourceFiles.Add(srcFileName);
                    }
                }
            }

            // Import EDS if available
            if (!String.IsNullOrEmpty(esiDevice.Mailbox?.CoE?.EdsFile))
            {
                // A missing EDS file is only traced and the import goes on. A file that exists but
                // cannot be parsed aborts the whole import with ArgumentException, with the parse
                // error as inner exception.
                string srcFileName = GetESIReferencedFilePath(esiParentDir, esiDevice.Mailbox.CoE.EdsFile);
                if (File.Exists(srcFileName))
                {
                    try
                    {
                        pctDevice.EtherCATconfig.EDSFile = new EDS.EDSFile(srcFileName);
                        sourceFiles.Add(srcFileName);
                    }
                    catch (Exception ex)
                    {
                        throw new ArgumentException("Invalid EDS file " + srcFileName, ex);
                    }
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine("EDS file not found: " + srcFileName);
                }
            }

            // Import Modules
            // Method 1: from ESI 
            if ((esiInfo.Descriptions.Modules != null) && (esiInfo.Descriptions.Modules.Length > 0))
            {
                // Modules inside the ESI win; only when there are none is the first InfoReference
                // read as an external module file. The external modules are converted into the
                // inline module type, so both cases store the same type.
                pctDevice.EtherCATconfig.Modules = esiInfo.Descriptions.Modules;
            }
            // Method 2: from external ESI file
            else if ((esiInfo.InfoReference != null) && (esiInfo.InfoReference.Length > 0))
            {
                string modulesPath = GetESIReferencedFilePath(esiParentDir, esiInfo.InfoReference[0]);
                pctDevice.EtherCATconfig.Modules = ImportExternalModules(modulesPath, deviceInfo.ECATVendorID);
                sourceFiles.Add(modulesPath);
            }


            // The slot and module helpers copy or write their bitmaps, rewrite the ESI items to
            // point at the copies, and add each path to imageList; the same name can appear twice,
            // hence Distinct before storing.
            imageList = new List<string>();
            ImportSlotImages((ESIFile.DeviceTypeSlots)pctDevice.EtherCATconfig.Device.Slots,
                destPath, destPathImg, fileNameId, esiParentDir, imageList, sourceFiles);
            ImportModuleImages(pctDevice.EtherCATconfig.Modules, destPath, destPathImg, fileNameId, esiParentDir, imageList, sourceFiles);

            if (imageList.Count != 0)
                pctDevice.deviceinfo.images = imageList.Distinct().ToArray();

            // Create an empty PLCConfig
            pctDevice.plcconfig = new PCTFile.plcconfig();

            // Salva seguendo il formato del database (PCTFile.template)
            deviceInfo.sourceFiles = new string[sourceFiles.Count];
            // Each source file is copied into the ESI sub-directory under its own file name,
            // overwriting an existing file, and stored as a path relative to the catalog
            // directory, such as "ESI\device.xml". Files with the same name from different folders
            // therefore end in one target file.
            for (int i = 0; i < sourceFiles.Count; i++)
            {
                // Copia tutti i files sorgenti 
                string pathfile = sourceFiles[i];
                System.IO.File.Copy(pathfile, destPath + destPathESI + System.IO.Path.GetFileName(pathfile), true);
                deviceInfo.sourceFiles[i] = destPathESI + System.IO.Path.GetFileName(pathfile);
            }

            // Scrive il file PCT
            fileName = destPath + fileNameId + m_PCTFileExtension;
            settings = new XmlWriterSettings();
            // Tab-indented output; the serializer is the PCT one created once in ImportESI.
            settings.Indent = true;
            settings.IndentChars = "\t";
            using (StreamWriter sw = new StreamWriter(fileName)) 
            {
                using (XmlWriter xmlw = XmlWriter.Create(sw, settings))
                {
                    xser.Serialize(xmlw, pctDevice);
                }
            }

            // Every path that does not throw ends here, so each device handed to this method
            // counts as imported.
            return true;
        }

        /// <summary>
        /// Imports ESI modules specified in an external file (old method)
        /// </summary>
        private ESIFile.EtherCATInfoDescriptionsModule[] ImportExternalModules(string modulesPath, uint esiVendorId)
        {
            // Reads an EtherCATModule document, comments ignored, and converts each module into
            // the inline ESI module type. Returns null when the document or its module list is
            // missing.
            XmlSerializer xser = new XmlSerializer(typeof(ESIFile.EtherCATModule));
            ESIFile.EtherCATModule modulesXml;
            XmlReaderSettings settings2 = new XmlReaderSettings();
            settings2.IgnoreComments = true;

            using (XmlReader xmlReader = XmlReader.Create(modulesPath, settings2))
            {
                modulesXml = (ESIFile.EtherCATModule)xser.Deserialize(xmlReader);
            }

            if ((modulesXml == null) || (modulesXml.Modules == null))
                return null;

            var retVal = new ESIFile.EtherCATInfoDescriptionsModule[modulesXml.Modules.Length];
            for (int i = 0; i < modulesXml.Modules.Length; ++i)
                retVal[i] = new ESIFile.EtherCATInfoDescriptionsModule(modulesXml.Modules[i]);

            return retVal;
        }

        /// <summary>
        /// Resize bitmap: verify that size is 16x14, then extend it to 16x16 with magenta color
        /// </summary>
        private Boolean ResizeBitmap(string filename)
        {
            // Returns false without changing the file when it is missing, unreadable or not
            // exactly 16x14. Otherwise it draws the image on a magenta 16x16 canvas one row down,
            // leaving one magenta row at the top and one at the bottom. The source bitmap is
            // disposed before the save because Image.FromFile keeps the file open and the result
            // overwrites the same path.
            if (!System.IO.File.Exists(filename))
                return false;
            try
            {
                var color = new PixelFormat();
                color = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                using (Bitmap bmpNew = new Bitmap(16, 16, color))
                {
                    using (Bitmap bmp = (Bitmap)Image.FromFile(filename, true))
                    {
                        if ((bmp.Size.Width != 16) || (bmp.Size.Height != 14))
                            return false;
                        using (Graphics g = Graphics.FromImage(bmpNew))
                        {
                            g.FillRectangle(new SolidBrush(Color.Magenta), 0, 0, 16, 16);
                            g.DrawImage(bmp, 0, 1, 16, 14);
                        }
                    }
                    bmpNew.Save(filename, ImageFormat.Bmp);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies a 16x14 bitmap pixel by pixel into a 32-bit ARGB image, turning pixels exactly
        /// equal to opaque magenta into Color.Transparent, then overwrites the file. Other sizes or
        /// any exception leave it as is and return false; the caller ignores the result.
        /// </summary>
        private Boolean MakeBitmapTransparent(string filename)
        {
            if (!System.IO.File.Exists(filename))
                return false;

            int colorpattern;
            colorpattern = Color.Magenta.ToArgb();

            try
            {
                using (Bitmap bmpNew = new Bitmap(16, 14, PixelFormat.Format32bppArgb))
                {
                    using (Bitmap bmp = (Bitmap)Image.FromFile(filename, true))
                    {
                        if ((bmp.Size.Width != 16) || (bmp.Size.Height != 14))
                            return false;

                        for (int px = 0; px < 16; px++)
                        {
                            for (int py = 0; py < 14; py++)
                            {
                                var c = bmp.GetPixel(px, py);
                                if (c.ToArgb() == colorpattern)
                                    c = Color.Transparent;
                                bmpNew.SetPixel(px, py, c);
                            }
                        }
                    }
                    bmpNew.Save(filename, ImageFormat.Bmp);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts data starting with the "BM" bitmap signature and longer than 54 bytes, the size
        /// of the standard file header plus info header; null or shorter data is rejected.
        /// </summary>
        private Boolean IsValidBMPData(Byte[] bmpdata)
        {
            return (bmpdata != null && bmpdata.Length>54 && bmpdata[0] == 0x42 && bmpdata[1] == 0x4D);
        }

        #region Properties

        /// <summary>
        /// Setting null or empty throws; any other value is stored with a trailing separator, so
        /// "C:\cat" and "C:\cat\" both become "C:\cat\".
        /// </summary>
        public string CatalogPath
        {
            get { return m_catalogPath; }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value");

                // se è una directory finisce per forza per il separatore ("\" su Windows)
                string ds = Path.DirectorySeparatorChar.ToString();
                m_catalogPath = value + (value.EndsWith(ds) ? "" : ds);
            }
        }

        /// <summary>
        /// Get object type name
        /// </summary>
        public string GetObjectTypeName(Object obj)
        {
            // Short runtime type name without namespace, for example "ECATSlave"; null for a null
            // argument.
            if (obj == null)
                return null;
            return obj.GetType().Name;
        }

        public CatalogManager.ICatalogInterface CatalogMng
        {
            get { return m_catalogMng; }
            set { m_catalogMng = value; }
        }

        public string PCTFileExtension
        {
            get { return m_PCTFileExtension; }
            set { m_PCTFileExtension = value; }
        }

        internal string CurrentWorkPath { get; set; }

        #endregion

        #region Catalog

        /// <summary>
        /// Inizializza il catalog manager
        /// </summary>
        public Boolean InitCatalogMng()
        {
            // An existing manager, whether created here or assigned through CatalogMng, is reused
            // and reported as loaded. The new manager stays assigned even when Load returns false,
            // so a later call returns true at the first check.
            if (m_catalogMng != null)
                return true;

            if (String.IsNullOrEmpty(m_catalogPath))
                return false;

            // The catalog manager's COM class is not available; its stand-in class is created.
            m_catalogMng = new CatalogManager.CatalogInterface();

            return m_catalogMng.Load(m_catalogPath);
        }

        /// <summary>
        /// Reset the cache used in CatalogManager and load it
        /// </summary>
        public Boolean ResetCatalogCache(Boolean loadNow)
        {
            // Creates the manager if needed, then resets its cache for the current catalog path.
            // With loadNow it reloads at once; false from either step is passed on to the caller.
            if (m_catalogMng == null && !InitCatalogMng())
                throw new InvalidOperationException("Error loading Catalog manager");

            if (!m_catalogMng.ResetCache(m_catalogPath))
                return false;

            if (loadNow && !m_catalogMng.Load(m_catalogPath))
                return false;

            return true;
        }

        /// <summary>
        /// Queries the catalog to find a device definition
        /// </summary>
        /// <param name="name">can be null</param>
        public string QueryCatalogForDeviceTemplate(UInt32 vendorId, UInt32 productCode, UInt32 revisionNo, string name)
        {
            // Looks up the catalog entry that matches all three ids and, if given, the caption,
            // and returns its template attribute.
            return QueryCatalog(vendorId, productCode, revisionNo, name, "@template");
        }

        public string QueryCatalog(UInt32 vendorId, UInt32 productCode, uint? revisionNo, string name, string xmlAttrName)
        {
            // Let 'name', 'revisionNo' be optional (helps catching description changes)
            string xpath = String.Format("//deviceinfo[@ECATVendorID = {0} and @ECATProductCode = {1}", vendorId, productCode);
            if (revisionNo != null)
                xpath += String.Format(" and @ECATRevisionNo = {0}", revisionNo);
            if (!String.IsNullOrEmpty(name))
                xpath += String.Format(" and @caption = {0}", ToXPathLiteral(name));
            xpath += "]/" + xmlAttrName;

            string[] retVal = QueryCatalog(xpath);
            if ((retVal != null) && (retVal.Length > 0))
                return retVal[0];

            // Rerun old query format for compatibility
            if (revisionNo != null)
            {
                xpath = String.Format("//deviceinfo[@deviceid = '{0}'", BuildDeviceID_obsolete(vendorId, productCode, (UInt32)revisionNo));
                if (!String.IsNullOrEmpty(name))
                    xpath += String.Format(" and @caption = {0}", ToXPathLiteral(name));
                xpath += "]/" + xmlAttrName;

                retVal = QueryCatalog(xpath);
                if ((retVal != null) && (retVal.Length > 0))
                    return retVal[0];
            }

            return null;
        }

        /// <summary>
        /// Quotes a value as an XPath string literal: single quotes if it has none, double quotes
        /// if it has no double quote. Otherwise it splits around each apostrophe with concat; a'b"c
        /// becomes concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value.IndexOf('\'') == -1)
                return "'" + value + "'";
            if (value.IndexOf('"') == -1)
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Exchanges the 16-bit halves: 0x00020001 becomes 0x00010002.
        /// </summary>
        private UInt32 SwapWords(UInt32 i)
        {
            return (i & 0x0000FFFF) << 16 | (i >> 16);
        }

        /// <param name="swapRevNumWords">
        ///   Specify if Rev.Num should be compared with Words switched (1.3 > 2.0)
        /// </param>
        public uint QueryCatalogForHighestRevision(UInt32 vendorId, UInt32 productCode, string name, bool swapRevNumWords)
        {
            // Collects revisions from both catalog formats and keeps the highest. With
            // swapRevNumWords the low word counts first: 0x00030001 swaps to 0x00010003 and
            // 0x00000002 to 0x00020000, so the second wins. Throws if neither query found any
            // entry; a found entry with revision 0 returns 0.
            bool found = false;
            UInt32 highestRev = 0;

            string xpath = String.Format("//deviceinfo[@ECATVendorID = {0} and @ECATProductCode = {1}", vendorId, productCode);
            if (!String.IsNullOrEmpty(name))
                xpath += String.Format(" and @caption = {0}", ToXPathLiteral(name));
            xpath += "]/@ECATRevisionNo";

            string[] retVal = QueryCatalog(xpath);
            if ((retVal != null) && (retVal.Length > 0))
            {
                found = true;

                foreach (string val in retVal)
                {
                    // The numeric attribute holds a decimal string, unlike the hex revision inside
                    // old device ids below.
                    UInt32 rev = Convert.ToUInt32(val);

                    if ((swapRevNumWords && SwapWords(rev) > SwapWords(highestRev)) || 
                        (!swapRevNumWords && rev > highestRev))
                    {
                        highestRev = rev;
                    }
                }
            }

            // Rebuild old device id and query in old compatibility format for compatibility
            string oldDevId = BuildDeviceID_obsolete(vendorId, productCode, 0);
            // Cuts the eight zero revision digits from the rebuilt id, leaving a prefix such as
            // "ECAT2_00001234_" for starts-with matching.
            oldDevId = oldDevId.Substring(0, oldDevId.Length - 8);

            retVal = QueryCatalog("//deviceinfo/@deviceid[starts-with(., '" + oldDevId + "')]");
            if ((retVal != null) && (retVal.Length > 0))
            {
                found = true;

                foreach (string devId in retVal)
                {
                    // DeviceID should be in format ECAT{VendorId}_{ProductCode}_{RevNumber}
                    // Parse rev number from end of string (that always has the same length, 8 chars) 
                    UInt32 rev = Convert.ToUInt32(devId.Substring(devId.Length - 8), 16);

                    if ((swapRevNumWords && SwapWords(rev) > SwapWords(highestRev)) || 
                        (!swapRevNumWords && rev > highestRev))
                    {
                        highestRev = rev;
                    }
                }
            }

            if (found)
                return highestRev;

            throw new ArgumentException("Specified vendorId/productCode not found in catalog");
        }


        #endregion
        
        #region Logger

        /// <summary>
        /// Allows setting any ILogger, null included; SetDispatchLogger and RemoveLogger also write
        /// this field.
        /// </summary>
        public ILogger Logger
        {
            get { return m_logger; }
            set { m_logger = value; }
        }

        #endregion


        /// <summary>
        /// Runs the raw XPath through the catalog manager, creating it first if needed. Returns
        /// null when the manager returns null, and an empty array for an empty match list. Each
        /// node's text comes from InnerText when its runtime type has that property, otherwise from
        /// a lowercase text member read through dynamic binding.
        /// </summary>
        internal string[] QueryCatalog(string xpath)
        {
            if (m_catalogMng == null && !InitCatalogMng())
                throw new InvalidOperationException("Error loading Catalog manager");

            dynamic node = m_catalogMng.Query(xpath);
            if (node == null)
                return null;

            int nodeListLength = node.Length;
            string[] retVal = new string[nodeListLength];
            for (int i = 0; i < nodeListLength; i++)
            {
                var attribute = node[i];
                retVal[i] = (attribute.GetType().GetProperty("InnerText") != null) ? (string)attribute.InnerText : (string)attribute.text;
            }

            return retVal;
        }


        /// <summary>
        /// Handles slot-group images first, then one image per slot named with the slot's position,
        /// for example "img\&lt;id&gt;_slot0.BMP". A slot with module-class children also has their
        /// images handled. Each written image becomes transparent where it is magenta, the slot
        /// item becomes a file reference to the copy, and the path joins imageList.
        /// </summary>
        private void ImportSlotImages(ESIFile.DeviceTypeSlots slots, 
            string destPath, string destPathImg, string destFileNamePCT, string esiParentDir,
            List<string> imageList, List<string> sourceFiles)
        {
            if (slots == null)
                return;

            ImportSlotGroupImages(slots.SlotGroupData, destPath, destPathImg, destFileNamePCT, esiParentDir, imageList, sourceFiles);

            int i = 0;
            foreach (ESIFile.SlotType slot in slots.Slot)
            {
                string slotFileName = destPathImg + destFileNamePCT + "_slot" + i + ".BMP";
                bool done = false;

                if ((slot.ItemElementName == ESIFile.ItemChoiceType3.Image16x14) && IsValidBMPData((Byte[])slot.Item))
                {
                    // Method 1: BMP data inside ESI
                    Utils.WriteBufToFile((Byte[])slot.Item, destPath + slotFileName);
                    done = true;
                }
                else if ((slot.ItemElementName == ESIFile.ItemChoiceType3.ImageFile16x14) && !String.IsNullOrEmpty((string)slot.Item))
                {
                    // Method 2: external BMP file
                    string bmpFileName = GetESIReferencedFilePath(esiParentDir, (string)slot.Item);
                    if (File.Exists(bmpFileName))
                    {
                        File.Copy(bmpFileName, destPath + slotFileName, true);
                        done = true;
                        sourceFiles.Add(bmpFileName);
                    }
                }

                if (done == true)
                {
                    MakeBitmapTransparent(destPath + slotFileName);
                    // The item now names the copied file, relative to the catalog directory,
                    // instead of embedded data or the original reference.
                    slot.ItemElementName = ESIFile.ItemChoiceType3.ImageFile16x14;   // NEW IMPORTANT: The device now fetches it form there
                    slot.Item = slotFileName;
                    imageList.Add(slotFileName);
                }

                // Only the first child's type is checked before the whole array is passed on as
                // module classes.
                if ((slot.Items != null) && (slot.Items.Length > 0) && slot.Items[0] is ESIFile.SlotTypeModuleClass)
                {
                    ImportModuleClassImages(slot.Items,
                        destPath, destPathImg, destFileNamePCT, esiParentDir, imageList, sourceFiles);
                }

                i++;
            }
        }

        /// <summary>
        /// Same procedure for slot groups; an item that is a byte array counts as embedded data, a
        /// string as a file name. Each file is named after the FromHexDec value of the group
        /// number. Only the item is replaced with the copied path, as these entries carry no
        /// element-name field.
        /// </summary>
        private void ImportSlotGroupImages(ESIFile.DeviceTypeSlotsSlotGroupData[] slotGroups,
            string destPath, string destPathImg, string destFileNamePCT, string esiParentDir,
            List<string> imageList, List<string> sourceFiles)
        {
            if (slotGroups == null)
                return;

            foreach (ESIFile.DeviceTypeSlotsSlotGroupData slotGrp in slotGroups)
            {
                string slotFileName = destPathImg + destFileNamePCT + "_slotGroup" + slotGrp.SlotGroup.FromHexDec() + ".BMP";
                bool done = false;

                if ((slotGrp.Item is Byte[]) && IsValidBMPData((Byte[])slotGrp.Item))
                {
                    // Method 1: BMP data inside ESI
                    Utils.WriteBufToFile((Byte[])slotGrp.Item, destPath + slotFileName);
                    done = true;
                }
                else if ((slotGrp.Item is string) && !String.IsNullOrEmpty((string)slotGrp.Item))
                {
                    // Method 2: external BMP file
                    string bmpFileName = GetESIReferencedFilePath(esiParentDir, (string)slotGrp.Item);
                    if (File.Exists(bmpFileName))
                    {
                        File.Copy(bmpFileName, destPath + slotFileName, true);
                        done = true;
                        sourceFiles.Add(bmpFileName);
                    }
                }

                if (done == true)
                {
                    MakeBitmapTransparent(destPath + slotFileName);
                    slotGrp.Item = slotFileName;
                    imageList.Add(slotFileName);
                }
            }
        }

        /// <summary>
        /// Every element of the array is cast to the module-class type. Each image is named after
        /// the class with invalid file-name characters replaced, for example
        /// "img\&lt;id&gt;_moduleClassAI.BMP".
        /// </summary>
        private void ImportModuleClassImages(object[] moduleClasses,
            string destPath, string destPathImg, string destFileNamePCT, string esiParentDir,
            List<string> imageList, List<string> sourceFiles)
        {
            if (moduleClasses == null)
                return;

            foreach (ESIFile.SlotTypeModuleClass slot in moduleClasses)
            {
                string clsFileName = destPathImg + destFileNamePCT + "_moduleClass" + MakeValidFileName(slot.Class) + ".BMP";
                bool done = false;

                if ((slot.ItemElementName == ESIFile.ItemChoiceType2.Image16x14) && IsValidBMPData((Byte[])slot.Item))
                {
                    Utils.WriteBufToFile((Byte[])slot.Item, destPath + clsFileName);
                    done = true;
                }
                else if ((slot.ItemElementName == ESIFile.ItemChoiceType2.ImageFile16x14) && !String.IsNullOrEmpty((string)slot.Item))
                {
                    string bmpFileName = GetESIReferencedFilePath(esiParentDir, (string)slot.Item);
                    if (File.Exists(bmpFileName))
                    {
                        File.Copy(bmpFileName, destPath + clsFileName, true);
                        done = true;
                        sourceFiles.Add(bmpFileName);
                    }
                }

                if (done == true)
                {
                    MakeBitmapTransparent(destPath + clsFileName);
                    slot.ItemElementName = ESIFile.ItemChoiceType2.ImageFile16x14;   // NEW IMPORTANT: The device now fetches it form there
                    slot.Item = clsFileName;
                    imageList.Add(clsFileName);
                }
            }
        }

        /// <summary>
        /// One image per module, named after the module identity in hex, for example
        /// "img\&lt;id&gt;_module1A2.BMP". Modules read from the ESI or from the external module
        /// file are both handled, and their items are rewritten so the stored modules reference the
        /// copies.
        /// </summary>
        private void ImportModuleImages(ESIFile.EtherCATInfoDescriptionsModule[] modules,
            string destPath, string destPathImg, string destFileNamePCT, string esiParentDir,
            List<string> imageList, List<string> sourceFiles)
        {
            if (modules == null)
                return;

            foreach (ESIFile.EtherCATInfoDescriptionsModule module in modules)
            {
                string moduleFileName = destPathImg + destFileNamePCT + "_module" + module.Type.ModuleIdent.FromHexDec().ToString("X") + ".BMP";
                bool done = false;

                if ((module.ItemElementName == ESIFile.ItemChoiceType6.Image16x14) && IsValidBMPData((Byte[])module.Item))
                {
                    // Method 1: BMP data inside ESI
                    Utils.WriteBufToFile((Byte[])module.Item, destPath + moduleFileName);
                    done = true;
                }
                else if ((module.ItemElementName == ESIFile.ItemChoiceType6.ImageFile16x14) && !String.IsNullOrEmpty((string)module.Item))
                {
                    // Method 2: external BMP file
                    string bmpFileName = GetESIReferencedFilePath(esiParentDir, (string)module.Item);
                    if (File.Exists(bmpFileName))
                    {
                        File.Copy(bmpFileName, destPath + moduleFileName, true);
                        done = true;
                        sourceFiles.Add(bmpFileName);
                    }
                }

                if (done == true)
                {
                    MakeBitmapTransparent(destPath + moduleFileName);
                    module.ItemElementName = ESIFile.ItemChoiceType6.ImageFile16x14;   // NEW IMPORTANT: The device now fetches it form there
                    module.Item = moduleFileName;
                    imageList.Add(moduleFileName);
                }
            }
        }
    }
}

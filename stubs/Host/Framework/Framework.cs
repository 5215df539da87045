// Stand-in for the host IDE's framework object, the one the IDE hands to the 001 controls in Init and
// that they reach late-bound (dynamic or InvokeMember). It holds the project document (by default the
// sample project beside this assembly), reads and writes it by XPath, answers the CallFunction names the
// controls use, and owns the device link to the (simulated) motion controller.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ECATCfg;
using GDBDEVLib;

namespace Host
{
    public class Framework
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(Framework).Assembly.Location);

        public readonly XmlDocument Document = new XmlDocument();
        public readonly Gdb DeviceLink = new Gdb();
        public readonly MotionOle Motion;
        public readonly GeneralTypes Types = new GeneralTypes();
        public readonly LogicLab LogicLab;

        /// <summary>
        /// Every PrintMessage and MessageBox text, in order.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Answers a message box (text, caption, MB_* flags) with an ID* value. Without a display the
        /// host answers OK; the example shows the box.
        /// </summary>
        public Func<string, string, int, int> Ask;

        /// <summary>
        /// The open windows by name (their data path) and the one in front, for RefreshWindow and
        /// GetCurrentWindowName.
        /// </summary>
        public readonly Dictionary<string, object> Windows = new Dictionary<string, object>();
        public string CurrentWindow = "";

        public string Language = "en-US";

        public bool ModifiedFlag { get; set; }

        private ECATMaster master;

        /// <summary>
        /// The catalog of SampleDevices.xml, imported once into a temporary folder.
        /// </summary>
        private static readonly Lazy<string> catalog = new Lazy<string>(() =>
        {
            string path = Path.Combine(Path.GetTempPath(), "HostCatalog_" + Guid.NewGuid().ToString("N"));
            new ECATFactory { CatalogPath = path }.ImportESI(Path.Combine(Folder, "SampleDevices.xml"), null);
            return path;
        });

        public Framework() : this(Path.Combine(Folder, "SampleProject.xml"))
        {
        }

        public Framework(string projectFile)
        {
            Document.Load(projectFile);
            Ask = (text, caption, flags) => Types.MSGBOX.IDOK;
            Motion = new MotionOle(DeviceLink);
            LogicLab = new LogicLab(this);
        }

        /// <summary>
        /// The project's EtherCAT master, made on first use: the servo drive, then the encoder terminal
        /// of SampleDevices.xml, on the local master at this PC's first network adapter.
        /// </summary>
        public ECATMaster Master
        {
            get
            {
                if (master == null)
                {
                    string workPath = Path.Combine(Path.GetTempPath(), "HostProject_" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(workPath);
                    ECATFactory factory = new ECATFactory { CatalogPath = catalog.Value };
                    master = factory.CreateMaster();
                    master.OnlineMode = ECATOnlineMode.ecatOnlineLocal;
                    master.OnlineCommConf = "0";
                    factory.CreatePrj(workPath).AddMaster(master);
                    foreach (uint productCode in new uint[] { 0x402, 0x5001 })
                    {
                        master.SlavesList.AddSlaveFromTemplate(factory.LoadDeviceTemplate(factory.QueryCatalogForDeviceTemplate(0x1234, productCode, 1, null)));
                    }
                }
                return master;
            }
        }

        /// <summary>
        /// The node the XPath selects, or null.
        /// </summary>
        public XmlNode Select(string path)
        {
            return Document.SelectSingleNode(path);
        }

        /// <summary>
        /// The text of the element or the value of the attribute; null when the path selects nothing.
        /// </summary>
        public string DataGet(string path, int flags)
        {
            XmlNode node = Select(path);
            if (node == null)
            {
                return null;
            }
            return node is XmlAttribute ? node.Value : node.InnerText;
        }

        /// <summary>
        /// Writes the value as text, creating the element or attribute (and missing parents) when the
        /// path selects nothing, and marks the project modified.
        /// </summary>
        public object DataSet(string path, int flags, object value)
        {
            XmlNode node = Select(path) ?? Create(path);
            if (node is XmlAttribute)
            {
                node.Value = Text(value);
            }
            else
            {
                node.InnerText = Text(value);
            }
            ModifiedFlag = true;
            return null;
        }

        private XmlNode Create(string path)
        {
            string trimmed = path.TrimEnd('/');
            int cut = trimmed.LastIndexOf('/');
            string parentPath = trimmed.Substring(0, cut).TrimEnd('/');
            string step = trimmed.Substring(cut + 1);
            XmlNode parent = Select(parentPath) ?? Create(parentPath);
            if (step.StartsWith("@"))
            {
                return ((XmlElement)parent).SetAttributeNode(step.Substring(1), "");
            }
            int bracket = step.IndexOf('[');
            return parent.AppendChild(Document.CreateElement(bracket < 0 ? step : step.Substring(0, bracket)));
        }

        /// <summary>
        /// A value as the document stores it: invariant culture, booleans as True/False, enums by name.
        /// </summary>
        public static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public DomNodeList SelectNodesXML(string path)
        {
            return new DomNodeList(Document.SelectNodes(path));
        }

        public DomNode GetXMLDocument()
        {
            return new DomNode(Document);
        }

        public object PrintMessage(object message, int level = 0)
        {
            Messages.Add(Text(message));
            Console.WriteLine(Text(message));
            return null;
        }

        public object MessageBox(object text)
        {
            return Types.MessageBox(this, Text(text), "", Types.MSGBOX.MB_OK);
        }

        public string CurrentLanguage()
        {
            return Language;
        }

        /// <summary>
        /// The host holds no language tables, so a text comes back as it is.
        /// </summary>
        public string Translate(object text)
        {
            return Text(text);
        }

        public object GetTypeBitSize(object typeName)
        {
            object size = GeneralTypes.IECTypeSize(Text(typeName));
            if (size == null)
            {
                return null;
            }
            return Text(typeName).ToUpperInvariant() == "BOOL" ? 1 : (int)size * 8;
        }

        public object GetExtensionDispatch(string name)
        {
            return name == "logiclab" ? LogicLab : null;
        }

        /// <summary>
        /// Has the open window of that name reload, when it has a RefreshWindow.
        /// </summary>
        public object RefreshWindow(string winName, object refreshType)
        {
            object window;
            if (Windows.TryGetValue(winName, out window) && window.GetType().GetMethod("RefreshWindow") != null)
            {
                window.GetType().InvokeMember("RefreshWindow", System.Reflection.BindingFlags.InvokeMethod, null, window, new object[] { winName, refreshType });
            }
            return null;
        }

        public string GetCurrentWindowName()
        {
            return CurrentWindow;
        }

        /// <summary>
        /// The functions of the host's modules, by name.
        /// </summary>
        public object CallFunction(string name, params object[] args)
        {
            object arg = args != null && args.Length > 0 ? args[0] : null;
            switch (name)
            {
                case "ECATCfg.GetMaster":
                    return Master;
                case "MOTION.OLE":
                    return Motion;
                case "MOTION.Translate_Csharp":
                case "ECAM.Translate_Csharp":
                    return Translate(arg);
                case "MOTION.Get_Axis_Number":
                    return Document.SelectNodes("/*/motionD/Axis_D").Count;
                case "MOTION.GetCustomBuildState":
                    // 1 while the project holds changes not yet built, 0 after a build.
                    return ModifiedFlag ? 1 : 0;
                case "logiclab.get_Connected":
                    return Motion.Connected;
                case "logiclab.get_Compiling":
                    return Motion.Compiling;
                case "logiclab.get_TargetID":
                    return Document.DocumentElement.Name;
                case "logiclab.GetDeviceLink":
                    DeviceLink.Locked = true;
                    return DeviceLink;
                case "logiclab.UnlockComm":
                    DeviceLink.Locked = false;
                    return null;
                case "logiclab.GetSourceCodeID":
                    return SourceCodeID();
                case "logiclab.FindSymbol":
                    return AxisSymbol.Find(this, Text(arg));
                case "common.GetGeneralFunctions":
                    return new GeneralFunctions();
                case "common.GetGeneralTypes":
                case "ECAM.MessageBox_Tr":
                    return Types;
                case "common.GetIECTypeSize":
                    return GeneralTypes.IECTypeSize(Text(arg));
                default:
                    throw new ArgumentException("Unknown function " + name);
            }
        }

        /// <summary>
        /// The ID of the project source: a 32-bit FNV-1a hash of the document, so it changes with it.
        /// </summary>
        private uint SourceCodeID()
        {
            uint hash = 2166136261;
            foreach (char c in Document.OuterXml)
            {
                hash = (hash ^ c) * 16777619;
            }
            return hash;
        }
    }
}

// Stand-ins for the objects the host IDE's modules hand out through the framework: the motion module's
// OLE object, the general types and functions, the "logiclab" extension with the project's variables,
// and the PLC symbols of an axis. Each is reached late-bound by the member names the controls call.
using System;
using System.Collections.Generic;
using System.Xml;
using GDBDEVLib;

namespace Host
{
    /// <summary>
    /// "MOTION.OLE": the state of the link to the controller; Connected is the device link's.
    /// </summary>
    public class MotionOle
    {
        private readonly Gdb link;
        public bool ConnectedInError;
        public bool Downloading;
        public bool Compiling;

        public MotionOle(Gdb link)
        {
            this.link = link;
        }

        public bool Connected
        {
            get { return link.Connected; }
        }
    }

    /// <summary>
    /// The message box flags and answers (the Win32 values).
    /// </summary>
    public class MsgBox
    {
        public readonly int MB_OK = 0;
        public readonly int MB_OKCANCEL = 1;
        public readonly int MB_ICONQUESTION = 0x20;
        public readonly int IDOK = 1;
        public readonly int IDCANCEL = 2;
    }

    /// <summary>
    /// "common.GetGeneralTypes" and "ECAM.MessageBox_Tr": the host's enumerations by name, the message
    /// box flags, and a message box that goes through the framework.
    /// </summary>
    public class GeneralTypes
    {
        private readonly Dictionary<string, Dictionary<string, int>> enums = new Dictionary<string, Dictionary<string, int>>
        {
            { "enuLogLevels", new Dictionary<string, int>() },
            { "enuRefreshWinType", new Dictionary<string, int> { { "refFullReload", 1 } } },
        };

        public readonly MsgBox MSGBOX = new MsgBox();

        public Dictionary<string, int> this[string name]
        {
            get { return enums[name]; }
        }

        public Dictionary<string, int> enuLogLevels
        {
            get { return enums["enuLogLevels"]; }
        }

        public int MessageBox(object framework, string text, string caption, int flags)
        {
            Framework host = (Framework)framework;
            host.Messages.Add(text);
            return host.Ask(text, caption, flags);
        }

        /// <summary>
        /// Size in bytes of an IEC elementary type, or null for any other type.
        /// </summary>
        public static object IECTypeSize(string typeName)
        {
            switch ((typeName ?? "").ToUpperInvariant())
            {
                case "BOOL":
                case "SINT":
                case "USINT":
                case "BYTE":
                    return 1;
                case "INT":
                case "UINT":
                case "WORD":
                    return 2;
                case "DINT":
                case "UDINT":
                case "DWORD":
                case "REAL":
                case "TIME":
                    return 4;
                case "LINT":
                case "ULINT":
                case "LWORD":
                case "LREAL":
                    return 8;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// "common.GetGeneralFunctions".
    /// </summary>
    public class GeneralFunctions
    {
        /// <summary>
        /// Puts the arguments in place of %1, %2, ... in the text.
        /// </summary>
        public string FormatMsg(string format, params object[] args)
        {
            for (int i = args.Length; i >= 1; i--)
            {
                format = format.Replace("%" + i, Framework.Text(args[i - 1]));
            }
            return format;
        }
    }

    /// <summary>
    /// A variable of the PLC project (the project's Variables/Var elements). Type is also read as type.
    /// </summary>
    public class Variable
    {
        public string Name;
        public string Type;
        public string Source;

        public string type
        {
            get { return Type; }
        }
    }

    public class VariableList
    {
        private readonly List<Variable> items;

        public VariableList(List<Variable> items)
        {
            this.items = items;
        }

        public int length
        {
            get { return items.Count; }
        }

        public Variable item(int index)
        {
            return items[index];
        }
    }

    /// <summary>
    /// GetExtensionDispatch("logiclab"): the PLC project's variables, read from the document.
    /// </summary>
    public class LogicLab
    {
        private readonly Framework host;

        public LogicLab(Framework host)
        {
            this.host = host;
        }

        private List<Variable> Variables(Predicate<Variable> match)
        {
            List<Variable> list = new List<Variable>();
            foreach (XmlElement var in host.Document.SelectNodes("/*/Variables/Var"))
            {
                Variable variable = new Variable { Name = var.GetAttribute("Name"), Type = var.GetAttribute("Type"), Source = var.GetAttribute("Source") };
                if (match(variable))
                {
                    list.Add(variable);
                }
            }
            return list;
        }

        public VariableList GetProjectVariables()
        {
            return new VariableList(Variables(v => true));
        }

        public Variable GetGlobalVariable(object name)
        {
            return Variables(v => v.Name == Framework.Text(name)).Find(v => true);
        }

        /// <summary>
        /// The variables declared in the named auxiliary source.
        /// </summary>
        public VariableList GetAuxSrcVariables(object source)
        {
            return new VariableList(Variables(v => v.Source == Framework.Text(source)));
        }

        /// <summary>
        /// The symbols of that name; the stand-in project has one module, so the other filters select
        /// everything.
        /// </summary>
        public VariableList QueryPrjSymbols(object objType, object symLoc, object objName, object modName)
        {
            return new VariableList(Variables(v => v.Name == Framework.Text(objName)));
        }
    }

    /// <summary>
    /// "logiclab.FindSymbol" of "caption.member": a member of an axis variable (the axis named by its
    /// caption), read from the simulated controller.
    /// </summary>
    public class AxisSymbol
    {
        private readonly Gdb.Axis axis;
        private readonly string member;

        private AxisSymbol(Gdb.Axis axis, string member)
        {
            this.axis = axis;
            this.member = member;
        }

        public static AxisSymbol Find(Framework host, string name)
        {
            int dot = name.LastIndexOf('.');
            string member = name.Substring(dot + 1);
            string id = dot < 0 ? null : host.DataGet("/*/motionD/Axis_D[@caption='" + name.Substring(0, dot) + "']/AxisBaseSetUp/AX_ID", 0);
            if (id == null || (member != "mPowerStatus" && member != "mCmdPos"))
            {
                return null;
            }
            return new AxisSymbol(host.DeviceLink.GetAxis(int.Parse(id)), member);
        }

        public object ReadValue()
        {
            return member == "mPowerStatus" ? (object)axis.Enabled : axis.Position;
        }
    }
}

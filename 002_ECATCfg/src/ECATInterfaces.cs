using System.Runtime.InteropServices;

namespace ECATCfg
{
    /// <summary>
    /// Receives the messages of the library (COM name 'ECATCfg.Logger').
    /// </summary>
    [ComVisible(true)]
    public interface ILogger
    {
        void PrintMessage(string msg, enuLogLevels level);
    }

    /// <summary>
    /// Logger that drops every message; the factory's default.
    /// </summary>
    class DummyLogger : ILogger
    {
        public void PrintMessage(string msg, enuLogLevels level)
        { }
    }

    /// <summary>
    /// Logger that hands every message to a late-bound (script or COM) object implementing the
    /// Logger interface.
    /// </summary>
    class DispatchLogger : ILogger
    {
        readonly dynamic m_dispatchObj;

        internal DispatchLogger(dynamic dispatchObj)
        {
            m_dispatchObj = dispatchObj;
        }

        public void PrintMessage(string msg, enuLogLevels level)
        {
            m_dispatchObj.PrintMessage(msg, level);
        }
    }

    /// <summary>
    /// An object of the project tree that knows its parent (master, slaves list, slave).
    /// </summary>
    public interface IParentHierarchy
    {
        IParentHierarchy Parent { get; }
    }

    /// <summary>
    /// An object a PLC variable can be assigned to (PDO entry, raw command object).
    /// </summary>
    public interface IAssignableObject
    {
    }

    /// <summary>
    /// Chooses which devices of an ESI file ECATFactory.ImportESI imports. The returned devices
    /// must be instances taken from esiInfo.
    /// </summary>
    public interface IImportESIFilter
    {
        ESIFile.EtherCATInfoDescriptionsDevice[] SelectDevices(string esiFileName, ESIFile.EtherCATInfo esiInfo);
    }

    /// <summary>
    /// Asks the host to assign, unassign or rename the PLC variable of an object. newName is null
    /// for assign and unassign. For an edit the host returns null to cancel, or the name to use.
    /// </summary>
    public delegate object PLCVarEditHandler(object sender, IAssignableObject obj, string newName);

    /// <summary>
    /// Generic notification to the host; the arguments and the result depend on the event.
    /// </summary>
    public delegate object GenericEventHandler(params object[] args);
}

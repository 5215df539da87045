/*
 * Wraps late-bound host objects held in public dynamic fields and forwards each call to them,
 * passing arguments through unchanged. Most methods go through m_BNFrameworkIntf, while the
 * variable and symbol queries go through logiclab, so the matching field must be set first. Calls
 * are bound at runtime, so a null field or an unknown member fails only when the method runs.
 */
namespace X3000_MotionControlUI.util
{
    class LogiclabInterface
    {
        public dynamic m_BNFrameworkIntf;
        public string m_datapath;
        public dynamic m_LogicLabIntf;
        public dynamic logiclab;
        public dynamic m_LogicLabTypes;

        /// <summary>
        /// The dynamic result is converted to string at runtime, so a non-string result throws
        /// here.
        /// </summary>
        public string DataGet(string path)
        {
            return m_BNFrameworkIntf.DataGet(path, 0);
        }

        public object SelectNodesXML(string node)
        {
            return m_BNFrameworkIntf.SelectNodesXML(node);
        }

        public object PrintMessage(dynamic message)
        {
            return m_BNFrameworkIntf.PrintMessage(message);
        }

        public object DataSet(string path, dynamic content)
        {
            return m_BNFrameworkIntf.DataSet(path, 0, content);
        }

        public object CurrentLanguage()
        {
            return m_BNFrameworkIntf.CurrentLanguage();
        }
        public object CallFunction(string str)
        {
            return m_BNFrameworkIntf.CallFunction(str);
        }


        public object GetGlobalVariable(dynamic str)
        {
            return logiclab.GetGlobalVariable(str);
        }

        public object GetAuxSrcVariables(dynamic str)
        {
            return logiclab.GetAuxSrcVariables(str);
        }

        public object GetProjectVariables()
        {
            return logiclab.GetProjectVariables();
        }

        public string Translate(dynamic text)
        {
            return m_BNFrameworkIntf.Translate(text);
        }

        /// <summary>
        /// Stores the returned dispatch in m_LogicLabIntf as well as returning it; logiclab is not
        /// set by this call.
        /// </summary>
        public object GetExtensionDispatch()
        {
            return m_LogicLabIntf = m_BNFrameworkIntf.GetExtensionDispatch("logiclab");
        }
        public object QueryPrjSymbols(dynamic objType, dynamic symLoc, dynamic objName, dynamic modName)
        {
            return logiclab.QueryPrjSymbols(objType, symLoc, objName, modName);
        }
        /// <summary>
        /// Returns the script call's result only; m_LogicLabTypes is left unchanged.
        /// </summary>
        public object GetLogicLabTypes()
        {
            return m_BNFrameworkIntf.CallFunction("script.GetLogicLabTypes");
        }

        public object GetTypeBitSize(dynamic str)
        {
            return m_BNFrameworkIntf.GetTypeBitSize(str);
        }
    }


}

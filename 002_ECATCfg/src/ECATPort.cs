/*
 * Holds a read-only description of one port, namely its number, type and label, fixed by the
 * internal constructor and exposed to COM and .NET callers.
 */
using System.Runtime.InteropServices;

namespace ECATCfg
{
    [ProgId("ECATCfg.ECATPort")]
    [Guid("B204F6C8-9DEA-4681-BD79-BF8620F6A322")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATPort
    {
        ECATPortNum m_num;
        ECATPortType m_type;
        string m_label;

        internal ECATPort(ECATPortNum num, ECATPortType type, string label)
        {
            m_num = num;
            m_type = type;
            m_label = label;
        }
        public ECATPortNum PortNum { get { return m_num; } }
        public ECATPortType PortType { get { return m_type; } }
        public string PortLabel { get { return m_label; } }
    }
}

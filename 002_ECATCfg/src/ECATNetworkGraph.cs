using System;
using System.Collections.Generic;

namespace ECATCfg
{
    /// <summary>
    /// Connections between the enabled slaves of a master: which slave is attached to a port of
    /// another one. Built once from the master's network; build a new one after changes.
    /// </summary>
    public class ECATNetworkGraph
    {
        /// <summary>
        /// Slave attached to (slave name, port) of another slave.
        /// </summary>
        readonly Dictionary<Tuple<string, ECATPortNum>, ECATSlave> m_connections = new Dictionary<Tuple<string, ECATPortNum>, ECATSlave>();

        public ECATNetworkGraph(ECATMaster master)
        {
            if (master == null)
                throw new ArgumentNullException("master");

            // Walking the network sets on each slave the port and name of the slave before it; the
            // first slave of a network has none.
            foreach (ECATSlave slave in master.GetAllEnabledSlaves())
            {
                ECATPortNum prevPort;
                string prevName;
                slave.GetTopologyPreviousPort(out prevPort, out prevName);
                if (prevPort != ECATPortNum.Invalid)
                    m_connections[Tuple.Create(prevName, prevPort)] = slave;
            }
        }

        /// <summary>
        /// The enabled slave attached to port of slave, null if none.
        /// </summary>
        public ECATSlave GetConnectedSlave(ECATSlave slave, ECATPort port)
        {
            ECATSlave connected;
            m_connections.TryGetValue(Tuple.Create(slave.Name, port.PortNum), out connected);
            return connected;
        }
    }
}

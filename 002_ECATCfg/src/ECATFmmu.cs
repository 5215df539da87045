using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ECATCfg
{
    /// <summary>
    /// ECAT FMMU class: one FMMU of a slave (outputs, inputs or mailbox state) and the sync unit
    /// it belongs to. Its logical address is assigned when the ENI frames are laid out.
    /// </summary>
    [DataContract]
    [ProgId("ECATCfg.ECATFmmu")]
    [Guid("9A20FC46-7C91-4FDF-BD60-44482EA52165")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ECATFmmu
    {
        [DataMember(Name = "Parent")]
        ECATSlave m_parent;
        [DataMember(Name = "Type")]
        ECATFmmuType m_type;
        [DataMember(Name = "Su")]
        int m_su;

        /// <summary>
        /// Builds the FMMU from the device description; without Su it belongs to sync unit 0.
        /// </summary>
        internal ECATFmmu(ECATSlave parent, ESIFile.DeviceTypeFmmu esiFmmu)
        {
            m_parent = parent;
            m_type = (ECATFmmuType)Enum.Parse(typeof(ECATFmmuType), esiFmmu.Value.Trim());
            m_su = esiFmmu.SuSpecified ? esiFmmu.Su : 0;
        }

        private ECATFmmu(ECATSlave newParent, ECATFmmu src)
        {
            m_parent = newParent;
            m_type = src.m_type;
            m_su = src.m_su;
        }

        internal ECATFmmu Clone(ECATSlave newParent)
        {
            return new ECATFmmu(newParent, this);
        }

        internal ECATFmmuType Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// Slave sync unit (index of the slave's sync unit assignments).
        /// </summary>
        internal int Su
        {
            get { return m_su; }
        }

        /// <summary>
        /// Logical start address, set by the frame layout of the ENI (not saved).
        /// </summary>
        public uint LogStartAddress { get; internal set; }

        /// <summary>
        /// Start bit in the byte at LogStartAddress, set with it.
        /// </summary>
        public int LogStartBit { get; internal set; }
    }
}

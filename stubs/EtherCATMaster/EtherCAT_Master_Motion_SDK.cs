// Stand-in for the EtherCAT master motion SDK (ECATCfg.EtherCAT_Master_Motion_SDK): the process data part
// of the master SDK. Process data entries are the PDO-mapped objects of the simulated slaves (SimMaster.cs);
// the master can write an entry once, or force it to a value that is read in place of the slave's until
// it is released.
namespace ECATCfg
{
    public static class EtherCAT_Master_Motion_SDK
    {
        /// <summary>
        /// Reads a process data entry of size bytes; forced tells whether the value read is a forced one.
        /// </summary>
        public static int ReadPDOEntry(uint handle, ushort autoIncAddr, ushort index, byte subIndex, ushort size, out byte[] data, out bool forced)
        {
            byte[] d = null;
            bool f = false;
            int rc = EtherCAT_Master_SDK.Call(handle, autoIncAddr, (master, slave) =>
            {
                SimObject entry = slave.FindPdoEntry(index, subIndex, size);
                if (entry == null)
                    return EtherCAT_Master_SDK.EC_INVALID_PARAMETER;
                f = entry.ForcedData != null;
                d = (byte[])(entry.ForcedData ?? entry.Data).Clone();
                return EtherCAT_Master_SDK.EC_OK;
            });
            data = d;
            forced = f;
            return rc;
        }

        public static int WritePDOEntry(uint handle, ushort autoIncAddr, ushort index, byte subIndex, byte[] data)
        {
            return Change(handle, autoIncAddr, index, subIndex, data, entry => entry.Data = (byte[])data.Clone());
        }

        public static int ForcePDOEntry(uint handle, ushort autoIncAddr, ushort index, byte subIndex, byte[] data)
        {
            return Change(handle, autoIncAddr, index, subIndex, data, entry => entry.ForcedData = (byte[])data.Clone());
        }

        /// <summary>
        /// Ends the forcing; the slave's value is read again.
        /// </summary>
        public static int ReleasePDOEntry(uint handle, ushort autoIncAddr, ushort index, byte subIndex, ushort size)
        {
            return Change(handle, autoIncAddr, index, subIndex, new byte[size], entry => entry.ForcedData = null);
        }

        private static int Change(uint handle, ushort autoIncAddr, ushort index, byte subIndex, byte[] data, System.Action<SimObject> change)
        {
            return EtherCAT_Master_SDK.Call(handle, autoIncAddr, (master, slave) =>
            {
                SimObject entry = data == null ? null : slave.FindPdoEntry(index, subIndex, (ushort)data.Length);
                if (entry == null)
                    return EtherCAT_Master_SDK.EC_INVALID_PARAMETER;
                change(entry);
                return EtherCAT_Master_SDK.EC_OK;
            });
        }
    }
}

namespace ECATCfg
{
    /// <summary>
    /// Records that the master returns for online access.
    /// </summary>
    static partial class ECATMasterUtils
    {
        /// <summary>
        /// One entry of the master's debug log.
        /// </summary>
        internal struct TDebugLog
        {
            /// <summary>Seconds since 1970-01-01 UTC.</summary>
            public uint timestamp;
            public uint mask;
            public string text;
        }

        /// <summary>
        /// One entry of the master's init command log.
        /// </summary>
        internal struct TInitCmdLog
        {
            /// <summary>Seconds since 1970-01-01 UTC.</summary>
            public uint timestamp;
            public ECATInitCmdResult result;
            /// <summary>An ENIFile.TransitionType value.</summary>
            public int transition;
            public ECATInitCmdType type;
            public ushort slavePhyAddress;
            /// <summary>Length of the command data; data holds at most its first 8 bytes.</summary>
            public ushort datalen;
            public byte[] data;
            public string comment;
            public TInitCmdInfo info;
        }

        /// <summary>
        /// Addressing of a logged command: plain for EtherCAT commands, coe for CoE commands.
        /// </summary>
        internal struct TInitCmdInfo
        {
            public TInitCmdPlain plain;
            public TInitCmdCoE coe;
        }

        internal struct TInitCmdPlain
        {
            /// <summary>An ECATCmd code.</summary>
            public byte cmd;
            public ushort adp;
            public ushort ado;
        }

        internal struct TInitCmdCoE
        {
            public ushort index;
            public byte subindex;
            public byte completeAccess;
            public byte css;
        }
    }
}

namespace ECATCfg
{
    /// <summary>
    /// One unit of cyclic process data to place in the ENI frames: an FMMU of a slave, the
    /// logical command that exchanges it, and the task and sync unit it runs in.
    /// </summary>
    class ENIFrameAllocItem
    {
        internal ENIFrameAllocItem(ECATSlave slave, ECATFmmu fmmu, ECATCmd cmd, bool isInput, ECATTask task, ECATSyncUnit su)
        {
            Slave = slave;
            Fmmu = fmmu;
            Cmd = cmd;
            IsInput = isInput;
            Task = task;
            SyncUnit = su;
        }

        internal ECATSlave Slave { get; private set; }

        internal ECATFmmu Fmmu { get; private set; }

        /// <summary>
        /// LRD, LWR or LRW.
        /// </summary>
        internal ECATCmd Cmd { get; private set; }

        internal bool IsInput { get; private set; }

        internal ECATTask Task { get; private set; }

        internal ECATSyncUnit SyncUnit { get; private set; }
    }
}

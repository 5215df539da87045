using System;
using System.Linq;

namespace ECATCfg
{
    /// <summary>
    /// Log of the single InitCmd.
    /// </summary>
    public class ECATInitCmdLog
    {
        /// <summary>
        /// Create new instance and initialize it with logged data.
        /// </summary>
        /// <param name="log">Logged data.</param>
        /// <param name="slaveName">Name of the slave the InitCmd was sent to.</param>
        internal ECATInitCmdLog(ECATMasterUtils.TInitCmdLog log, string slaveName)
        {
            Timestamp = log.timestamp;
            Result = log.result;
            // The raw value is cast without a range check, so an unknown transition keeps its
            // number.
            Transition = (ENIFile.TransitionType)log.transition;
            Type = log.type;
            SlavePhyAddress = log.slavePhyAddress;
            SlaveName = slaveName;
            // DataLen keeps the logged length while Data holds at most the first 8 bytes. For
            // example, datalen 20 gives DataLen 20 and an 8-byte Data.
            DataLen = log.datalen;
            int l = Math.Min((int)log.datalen, 8);
            Data = new byte[l];
            // Array.Copy throws if log.data is shorter than l.
            Array.Copy(log.data, Data, l);
            Comment = log.comment;

            // Only EtherCAT and CoE fill their fields. For any other type, all Base_* and CoE_*
            // properties stay null.
            if (Type == ECATInitCmdType.EtherCAT)
            {
                Base_cmd = (ECATCmd)log.info.plain.cmd;
                Base_adp = log.info.plain.adp;
                Base_ado = log.info.plain.ado;
            }
            else if (Type == ECATInitCmdType.CoE)
            {
                CoE_index = log.info.coe.index;
                CoE_subindex = log.info.coe.subindex;
                // Any nonzero value means true.
                CoE_completeAccess = log.info.coe.completeAccess != 0;
                CoE_css = log.info.coe.css;
            }
        }

        /// <summary>
        /// Return all this in tab separated format.
        /// </summary>
        /// <returns>tab separated string.</returns>
        public string ToTSVString()
        {
            // BitConverter gives "01-02-0A", which becomes "01 02 0A". Empty Data gives "".
            string hex = System.BitConverter.ToString(Data).Replace('-', ' ');

            if (Type == ECATInitCmdType.EtherCAT)
            {
                // The 11-column order is fixed. EtherCAT leaves the index and subindex columns
                // blank, and CoE leaves the cmd, adp and ado columns blank. Null values join as
                // empty strings. CompleteAccess and CSS are not exported.
                return string.Join("\t", SlaveName, Result, Transition, Type, Base_cmd, Base_adp, Base_ado, "", "", Comment, hex);
            }
            else if (Type == ECATInitCmdType.CoE)
            {
                return string.Join("\t", SlaveName, Result, Transition, Type, "", "", "", CoE_index, CoE_subindex, Comment, hex);
            }
            else
            {
                // Other types yield an empty string, not a row of empty columns.
                return "";
            }
        }

        /// <summary>
        /// Time of sent InitCmd.
        /// </summary>
        public uint Timestamp { get; private set; }

        /// <summary>
        /// Date & Time string.
        /// </summary>
        public string TimestampString
        {
            get { return DateTimeOffset.FromUnixTimeSeconds(Timestamp).LocalDateTime.ToString(); }
        }

        /// <summary>
        /// Result of executed InitCmd.
        /// </summary>
        public ECATInitCmdResult Result { get; private set; }

        /// <summary>
        /// Executed transition.
        /// </summary>
        public ENIFile.TransitionType Transition { get; private set; }

        /// <summary>
        /// InitCmd type.
        /// </summary>
        public ECATInitCmdType Type { get; private set; }

        /// <summary>
        /// Physical address of the slave.
        /// </summary>
        public UInt16 SlavePhyAddress { get; private set; }

        /// <summary>
        /// Name of the slave.
        /// </summary>
        public string SlaveName { get; private set; }

        /// <summary>
        /// InitCmd data.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Length of data.
        /// </summary>
        public UInt16 DataLen { get; private set; }

        /// <summary>
        /// Comment associated with initCmd.
        /// </summary>
        public string Comment { get; private set; }

        /// <summary>
        /// EtherCAT InitCmd - ECATCmd.
        /// </summary>
        public ECATCmd? Base_cmd { get; private set; } = null;

        /// <summary>
        /// EtherCAT InitCmd - ADP.
        /// </summary>
        public ushort? Base_adp { get; private set; } = null;

        /// <summary>
        /// EtherCAT InitCmd - ADO.
        /// </summary>
        public ushort? Base_ado { get; private set; } = null;

        /// <summary>
        /// CoE InitCmd - Index.
        /// </summary>
        public ushort? CoE_index { get; private set; } = null;

        /// <summary>
        /// CoE InitCmd - Subindex.
        /// </summary>
        public byte? CoE_subindex { get; private set; } = null;

        /// <summary>
        /// CoE InitCmd - CompleteAccess.
        /// </summary>
        public bool? CoE_completeAccess { get; private set; } = null;

        /// <summary>
        /// CoE InitCmd - CSS.
        /// </summary>
        public byte? CoE_css { get; private set; } = null;
    }
}

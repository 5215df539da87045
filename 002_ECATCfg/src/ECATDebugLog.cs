using System;

namespace ECATCfg
{
    /// <summary>
    /// ECAT Debug log entry.
    /// </summary>
    public class ECATDebugLog
    {
        /// <summary>
        /// Create new log and initialize from logged data.
        /// </summary>
        /// <param name="log">Log info.</param>
        internal ECATDebugLog(ECATMasterUtils.TDebugLog log)
        {
            Timestamp = log.timestamp;
            Mask = log.mask;
            Text = log.text;
        }

        /// <summary>
        /// Time of the event logged.
        /// </summary>
        public uint Timestamp { get; private set; }

        /// <summary>
        /// Event category mask.
        /// </summary>
        public uint Mask { get; private set; }

        /// <summary>
        /// Event description.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Date & Time string.
        /// </summary>
        public string TimestampString
        {
            // Timestamp is seconds since the Unix epoch in UTC, shown in local time and the
            // current culture's format; for example, 0 is 1970-01-01 00:00:00 UTC shifted to the
            // local zone.
            get { return DateTimeOffset.FromUnixTimeSeconds(Timestamp).LocalDateTime.ToString(); }
        }
    }
}

using System;

namespace ECATCfg
{
    /// <summary>
    /// Exception that occured while using ECATConfig library.
    /// </summary>
    public class ECATException : Exception
    {
        private int m_code;

        /// <summary>
        /// Create new exception.
        /// </summary>
        /// <param name="code">Error code.</param>
        /// <param name="msg">Message.</param>
        internal ECATException(int code, string msg) : base(msg)
        {
            // Code is fixed at construction, so callers can branch on it without parsing Message.
            m_code = code;
        }

        /// <summary>
        /// Errors code.
        /// </summary>
        public int Code
        {
            get { return m_code; }
        }
    }

 }

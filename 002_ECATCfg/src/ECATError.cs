namespace ECATCfg
{
    /// <summary>
    /// Result of a validation: the error code, the object and property at fault, and the control
    /// (and sub item) of the GUI that edits it. Code Success means no error.
    /// </summary>
    public class ECATError
    {
        internal ECATError(ECATErrorCode code, object obj, string propertyName, object propertyValue, string msg, string ctrlName, object subItem)
        {
            Code = code;
            Object = obj;
            PropertyName = propertyName;
            PropertyValue = propertyValue;
            Message = msg;
            CtrlName = ctrlName;
            SubItem = subItem;
        }

        public ECATErrorCode Code { get; private set; }

        /// <summary>
        /// Object at fault (slave, PDO entry, ...).
        /// </summary>
        public object Object { get; private set; }

        public string PropertyName { get; private set; }

        public object PropertyValue { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// Name of the GUI control that edits the faulty value.
        /// </summary>
        public string CtrlName { get; private set; }

        /// <summary>
        /// Item of that control (e.g. the row) that holds the faulty value.
        /// </summary>
        public object SubItem { get; private set; }

        /// <summary>
        /// The message, or the code when there is none.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Message) ? Code.ToString() : Message;
        }
    }
}

using GarteVia.util;
using System.Windows.Forms;

namespace GarteVia.communication
{
    /// <summary>
    /// A tag: its request frames (each of the exact length its action sends), the control its value is
    /// shown in, and the action that serves it.
    /// </summary>
    public class EntityBase
    {
        public byte[] read_inquire;
        public byte[] write_inquire;
        public Control component;
        //升级文件类型(F2)
        public byte type;
        public ActionType action_type;
    }
}

using System.Runtime.InteropServices;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// MainMotionWinForm exposes no class interface, so the host reaches it only through these members.
    /// </summary>
    [ComVisible(true)]
    public interface IMainMotionWinForm
    {
        void Init(object intf);
        void SetData(object data);
        bool OnClose(string winName);
    }
}

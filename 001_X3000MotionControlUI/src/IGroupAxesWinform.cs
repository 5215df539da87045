using System.Runtime.InteropServices;

namespace X3000_MotionControlUI
{
    /// <summary>
    /// GroupAxesWinform exposes no class interface, so the host reaches it only through these members.
    /// </summary>
    [ComVisible(true)]
    public interface IGroupAxesWinform
    {
        void Init(object intf);
        void SetData(object data);
        bool OnClose(string winName);
    }
}

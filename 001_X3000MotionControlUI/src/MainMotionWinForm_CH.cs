namespace X3000_MotionControlUI
{
    /// <summary>
    /// The Chinese resource set of MainMotionWinForm (MainMotionWinForm_CH.resx), which resource_CH names; nothing reads its strings.
    /// </summary>
    internal class MainMotionWinForm_CH
    {
    }
}

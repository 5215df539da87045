namespace X3000_MotionControlUI
{
    /// <summary>
    /// The Chinese texts of MainMotionWinForm (MainMotionWinForm_CH.resx), keyed "control name.property".
    /// </summary>
    internal class MainMotionWinForm_CH
    {
    }
}

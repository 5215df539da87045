namespace X3000_MotionControlUI
{
    /// <summary>
    /// The English texts of MainMotionWinForm (MainMotionWinForm_EN.resx), keyed "control name.property".
    /// </summary>
    internal class MainMotionWinForm_EN
    {
    }
}

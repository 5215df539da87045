namespace X3000_MotionControlUI
{
    /// <summary>
    /// The curve types of a cam segment that the cam editor computes, spelled as the items of its type column.
    /// </summary>
    public class Curve
    {
        public string LINE = "LINE";
        public string POLY3 = "POLY3";
        public string POLY5 = "POLY5";
        public string POLY7 = "POLY7";
    }
}

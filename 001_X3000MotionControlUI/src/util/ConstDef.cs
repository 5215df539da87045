/*
 * Holds shared timing and repeat constants in one static class, and in a second namespace names
 * the kinds of numbers an input may accept.
 */
namespace X3000_MotionControlUI.util
{
    public static class ConstDef
    {
        /// <summary>
        /// Being const, these values are copied into each caller at build time, so a caller in
        /// another assembly keeps old numbers until rebuilt.
        /// </summary>
        public const int INTERVAL_UPDATE_TIME = 200;
        public const int INTERVAL_UPDATE_FAST = 5;
        public const int INTERVAL_UPDATE_MEDIUM = 50;
        public const int INTERVAL_UPDATE_SLOW = 3000;
        public const int INTERVAL_CLOSE_TIME = 500;
        public const int INTERVAL_MINI_TIME = 3;
        public const int INTERVAL_A1_WAIT_TIME = 80;
        public const int INTERVAL_SECTION_TIME = 5;
        public const int INTERVAL_SEND_TIMES = 5;
        public const int INTERVAL_REFRESH = 5;

        /// <summary>
        /// 因為PC軟體改寫太快問控制器讀取可能會漏值造成結果不預期
        /// 因此將漏值倍數提高此倍數，避免誤差
        /// </summary>
        public const int ECAM_MUL_TIMES = 5;
    }
}

namespace X3000_MotionControlUI
{
    /// <summary>
    /// 輸入值類型
    /// </summary>

    public enum NumericInputType
    {
        /// <summary>
        /// PositiveInteger is zero, so it is the value of an unset NumericInputType.
        /// </summary>
        PositiveInteger,
        NegativeInteger,
        PositiveOrNegativeInteger,  // age="-10"
        PositiveFloat,
        NegativeFloat,
        PositiveOrNegativeFloat, // age="-10.01"
        AnyNumber
    }
}

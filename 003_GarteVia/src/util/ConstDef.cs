/*
 * Shared timing, retry and timeout constants for the communication and UI code.
 */
namespace GarteVia.util
{
    public static class ConstDef
    {
        public const int INTERVAL_UPDATE_TIME = 200; //页面自动刷新时间
        public const int INTERVAL_UPDATE_FAST = 5;
        public const int INTERVAL_UPDATE_MEDIUM = 50;
        public const int INTERVAL_UPDATE_SLOW = 3000;//上次模式显示
        public const int INTERVAL_CLOSE_TIME = 500;//发送命令后延时的时间
        public const int INTERVAL_MINI_TIME = 3;//发送过程中最小间隔时间
        public const int INTERVAL_A1_WAIT_TIME = 80;//等待A1指令应答
        public const int INTERVAL_SECTION_TIME = 5;
        /// <summary>
        /// Action_C2_M uses this as the number of send attempts per chunk, where the other reads
        /// shown use a literal 3.
        /// </summary>
        public const int INTERVAL_SEND_TIMES = 5;
        public const int INTERVAL_REFRESH = 5;//刷新参数判断该参数是否发送改变更新
        public const int TIMEOUT_TIMES = 1800; //30分钟无操作断开连接
        public const int TIMEOUT_RECEIVE = 100;
    }
}

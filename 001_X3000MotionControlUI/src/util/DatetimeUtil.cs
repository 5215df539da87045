using System;

namespace X3000_MotionControlUI.util
{
    /// <summary>
    /// 日期时间的工具类
    /// </summary>
    public static class DatetimeUtil
    {
        /// <summary>
        /// 获取时间字符串
        /// </summary>
        /// <returns></returns>
        public static string strNow()
        {
            // ffff prints four fractional-second digits, giving ten-thousandths of a second.
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff");
        }

        /// <summary>
        /// 获取时间字符串
        /// </summary>
        /// <returns></returns>
        public static string strNow2()
        {
            string formatStr = "{0:yyyy-MM-dd HH:mm:ss}";
            return String.Format(formatStr, DateTime.Now);
        }

        /// <summary>
        /// 获取日期字符串
        /// </summary>
        /// <returns></returns>
        public static string strDate()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 获取时间字符串
        /// </summary>
        /// <returns></returns>
        public static string strTime()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }

        /// <summary>
        /// 获取时间之间的间隔时间
        /// </summary>
        /// <param name="t1">开始时间</param>
        /// <param name="t2">结束时间</param>
        /// <returns></returns>
        public static string strTimeSpan(DateTime t1, DateTime t2)
        {
            // 两个时刻之间的时间距离。
            TimeSpan ts = new TimeSpan(t2.Ticks).Subtract(new TimeSpan(t1.Ticks));
            // Only the hour, minute and second parts are shown; whole days are dropped, so 26
            // hours prints as 2 时. If t2 is before t1 each part is negative.
            return ts.Hours.ToString() + " 时:" + ts.Minutes + " 分:" + ts.Seconds + " 秒";
        }

        /// <summary>
        /// 获去几天前的日期
        /// </summary>
        /// <param name="days">天数</param>
        /// <returns></returns>
        public static string strDaysAgo(int days)
        {
            // 当前时间减去days天
            DateTime t1 = DateTime.Now - new TimeSpan(days, 0, 0,0);
            return string.Format("{0:yyyy-MM-dd}", t1);
        }
    }
}

using System;

namespace ZFrameWork
{
    public static class DateUtil
    {
        /// <summary>
        /// 当前Unix时间戳: seconds, or milliseconds when millisecond is true.
        /// </summary>
        public static string GetTimeStamp(bool millisecond)
        {
            DateTimeOffset now = DateTimeOffset.UtcNow;
            return (millisecond ? now.ToUnixTimeMilliseconds() : now.ToUnixTimeSeconds()).ToString();
        }
    }
}

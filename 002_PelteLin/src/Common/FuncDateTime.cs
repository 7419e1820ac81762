using System;

namespace PelteLin.Common
{
    /// <summary>
    /// 날짜/시간 변환
    /// </summary>
    public static class FuncDateTime
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Unix 시간 (초)
        /// </summary>
        public static long DateTimeToUnixTimeStampSecond(DateTime pDateTime)
        {
            return (long)(pDateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// Unix 시간 (1/1000 초)
        /// </summary>
        public static long DateTimeToUnixTimeStamp1000milisecond(DateTime pDateTime)
        {
            return (long)(pDateTime.ToUniversalTime() - UnixEpoch).TotalMilliseconds;
        }
    }
}

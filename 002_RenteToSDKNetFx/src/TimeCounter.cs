/*
 * Converts a DateTime into the ticks remaining until DateTime.MaxValue, so later times give
 * smaller numbers.
 */
using System;
using System.Security.Cryptography;

namespace RenteTo.SDK.NetFx
{
    public static class TimeCounter
    {
        public static long GetRegressiveDateTicksNow()
        {
            return GetRegressiveDateTicks(DateTime.UtcNow);
        }

        public static string GetRegressiveDateTicksNowString()
        {
            return GetRegressiveDateTicksNow().ToString();
        }

        public static string GetRegressiveDateTicksString(this DateTime date)
        {
            return GetRegressiveDateTicks(date).ToString();
        }

        public static long GetRegressiveDateTicks(this DateTime date)
        {
            // Kind is ignored. For example, MaxValue minus one tick gives 1, and MinValue gives
            // MaxValue.Ticks.
            return DateTime.MaxValue.Ticks - date.Ticks;
        }
    }
}

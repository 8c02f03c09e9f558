// Stand-in for the framework's ClockTime (kairo.unity.io): the wall clock.
using System;

namespace kairo.unity.io
{
    public static class ClockTime
    {
        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public static long GetTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}

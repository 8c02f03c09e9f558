// Stand-in for java.lang.System: arraycopy, and currentTimeMillis on a virtual clock that
// JThread.Sleep moves forward (the host runs frames without waiting).
namespace java.lang
{
    public static class JSystem
    {
        private static readonly object lock_ = new object();
        private static bool started_;
        private static long now_;

        /// <summary>Starts at the real Unix time in ms when first read; only Sleep moves it on.</summary>
        public static long CurrentTimeMillis()
        {
            lock (lock_)
            {
                Start();
                return now_;
            }
        }

        internal static void Advance(long ms)
        {
            lock (lock_)
            {
                Start();
                now_ += ms;
            }
        }

        private static void Start()
        {
            if (!started_)
            {
                now_ = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                started_ = true;
            }
        }

        public static void Arraycopy(System.Array src, int srcPos, System.Array dest, int destPos, int length)
        {
            System.Array.Copy(src, srcPos, dest, destPos, length);
        }
    }
}

// Stand-in for java.lang.Thread: Start runs the work on a real thread; Sleep only moves the
// virtual clock of JSystem.CurrentTimeMillis on, without waiting.
using System.Threading;

namespace java.lang
{
    public class JThread
    {
        private readonly Thread thread_;

        public JThread(ThreadStart run)
        {
            thread_ = new Thread(run);
        }

        public void Start()
        {
            thread_.Start();
        }

        public static void Sleep(long ms)
        {
            if (ms < 0)
            {
                throw new System.ArgumentOutOfRangeException(nameof(ms), "timeout value is negative");
            }
            JSystem.Advance(ms);
        }
    }
}

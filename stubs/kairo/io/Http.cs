// Stand-in for the framework's Http (kairo.unity.io): an outside service, so a connection only
// prints "http: URL"; Offline makes it fail the way a dropped network does.
using System.IO;

namespace kairo.unity.io
{
    public static class Http
    {
        public static bool Offline = false;

        /// <summary>The one caller (AnalyticsSender) passes no body and false for the flag.</summary>
        public static void Connect(string url, byte[] body, bool flag)
        {
            if (Offline)
            {
                throw new IOException("offline: " + url);
            }
            Host.Print("http: " + url);
        }
    }
}

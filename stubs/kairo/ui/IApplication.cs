// Stand-in for the framework's application object (kairo.unity.ui): the one running app with the
// game's screen size, and a UI thread that is the calling thread.
using System.Threading;

namespace kairo.unity.ui
{
    public class IApplication
    {
        public delegate object UIMethod();

        private static readonly IApplication current_ = new IApplication();

        public static IApplication GetCurrentApp()
        {
            return current_;
        }

        public int GetWidth()
        {
            return 240;
        }

        public int GetHeight()
        {
            return 400;
        }

        public int GetOrientation()
        {
            return 0;
        }

        public string GetPackageName()
        {
            return "app.depart.release";
        }

        /// <summary>Runs the method at once on the calling thread; the wait flag changes nothing then.</summary>
        public void RunOnUiThread(ThreadStart method, bool wait)
        {
            method();
        }

        public object RunOnUiThread(UIMethod method, bool wait)
        {
            return method();
        }
    }
}

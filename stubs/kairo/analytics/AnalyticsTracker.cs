// Stand-in for the framework's analytics tracker (kairo.unity.analytics): an outside service, so
// a page view only prints "analytics: PATH".
namespace kairo.unity.analytics
{
    public static class AnalyticsTracker
    {
        /// <summary>The package-name flag and the property id go to the service; only the path is shown.</summary>
        public static void TrackPageView(bool packageName, string id, string path)
        {
            Host.Print("analytics: " + path);
        }
    }
}

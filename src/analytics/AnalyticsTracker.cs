/*
 * Joins page-view parts with slashes and passes the path to the library tracker, using the fixed
 * PROPERTY_ID unless an id is given. For example, ("shop", "open") becomes "shop/open", and no
 * parts give an empty path.
 */
namespace analytics
{

	/**
	 * Google Analyticsにデータを送信する機能を提供するクラスです。
	 *
	 * @version 12/03/13
	 */
	public class AnalyticsTracker
	{

		/** プロパティID */
		private const string PROPERTY_ID = "UA-00000000-2";

		/**
		 * プロパティIDを指定してトラッキングされたページビューを送信します。
		 */
		public static void TrackPageView(bool packageName, params string[] p)
		{
			TrackPageViewId(packageName, PROPERTY_ID, p);
		}

		/**
		 * プロパティIDを指定してトラッキングされたページビューを送信します。
		 */
		public static void TrackPageViewId(bool packageName, string id, params string[] p)
		{
			// ページビューに記録するプロパティをスラッシュで区切る
			string path = string.Empty;
			for (int i = 0; i < p.Length; i++)
			{
				if (i != 0)
				{
					path += "/";
				}
				path += p[i];
			}

			// スラッシュで区切ったプロパティを送信
			kairo.unity.analytics.AnalyticsTracker.TrackPageView(packageName, id, path);
		}

		public static void DispatchPageView()
		{
		}
	}

}

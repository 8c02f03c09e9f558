/*
 * Sends hits to the Google Analytics collection endpoint as one GET URL, and keeps a referrer
 * whose send failed so it can be sent later. SendData builds the URL from MakeQuery pieces, a
 * fresh client id, the hit type and the app name taken from the package, then passes it to
 * Http.Connect and turns any exception into false. OnReceiveReferrer sends a received referrer on
 * a background JThread and, if that fails, stores it in PlayerPrefs. RetrySendInstallReferrer
 * later loads it, resends it and deletes it only on success.
 */
using kairo.unity.ui;
using kairo.unity.io;
using kairo.unity.util;

namespace analytics
{

	/**
	 * Google Analyticsにデータを送信する機能を提供するクラスです。
	 *
	 * @version 12/03/13
	 */
	public class AnalyticsSender
	{

		/** インストールリファラを保存時に用いるキー */
		private const string INSTALL_REFERRER_KEY = "_InstallReferrer";

		/** ヒットの種類 */
		private static readonly string[] HIT_TYPES = new string[] { "pageview", "screenview", "event", "transaction", "item", "social", "exception", "timing" };

		/** ヒットの種類 */
		public enum HitType
		{
			/// <summary>
			/// Each value is the index of its wire name in HIT_TYPES, so SendData's t parameter
			/// stays right only while both lists keep the same order.
			/// </summary>
			PageView = 0,
			ScreenView = 1,
			Event = 2,
			Transaction = 3,
			Item = 4,
			Social = 5,
			Exception = 6,
			Timing = 7,
		}

		/**
		 * パラメータをクエリ文字列にします。
		 *
		 * @param query パラメータの名前
		 * @param param パラメータの文字列
		 * @return クエリ文字列
		 */
		public static string MakeQuery(string query, string param)
		{
			// A null value drops the pair entirely, so it never shows up in the URL. The name is
			// used as given, so callers include the leading &: ("&tid", "X") gives "&tid=X".
			if (param == null)
			{
				return string.Empty;
			}

			return query + "=" + param;
		}

		/**
		 * パラメータをクエリ文字列にします。
		 *
		 * @param query パラメータの名前
		 * @param param パラメータの整数
		 * @return クエリ文字列
		 */
		public static string MakeQuery(string query, int param)
		{
			// Concatenation gives the decimal text, which is never null, so this pair is always
			// written: ("&z", 42) gives "&z=42".
			return MakeQuery(query, string.Empty + param);
		}

		/**
		 * 文字列をURL用にエンコードします。
		 *
		 * @return エンコードされた文字列
		 */
		public static string Encode(string url)
		{
			// Percent-encodes every reserved character, including '/', so "/a/b" becomes
			// "%2Fa%2Fb".
			return System.Uri.EscapeDataString(url);
		}

		/**
		 * クライアントIDを作成して返します。
		 *
		 * @return クライアントID
		 */
		private static string MakeClientId()
		{
			// A new GUID is made on each call, so every hit goes out under a different client id.
			return System.Guid.NewGuid().ToString();
		}

		/**
		 * アプリケーション名を取得します。
		 * 例：com.example.app.release -> release
		 *
		 * @return アプリケーション名
		 */
		private static string GetApplicationName()
		{
			string name = IApplication.GetCurrentApp().GetPackageName();
			// Keeps the text after the last dot. With no dot, LastIndexOf returns -1, so the whole
			// name is returned.
			return name.Substring(name.LastIndexOf(".") + 1);
		}

		/**
		 * データをサーバに送信します。
		 *
		 * @param hitType 送信するヒットの種類
		 * @param id ID
		 * @param param パラメータ
		 * @return 送信に成功したかどうか
		 */
		public static bool SendData(HitType hitType, string id, params string[] param)
		{
			// 送信するクエリを作成
			string query = "https://ssl.google-analytics.com/collect?"
				+ MakeQuery("&v", "1")
				+ MakeQuery("&tid", id)
				+ MakeQuery("&cid", MakeClientId())
				+ MakeQuery("&t", HIT_TYPES[(int)hitType])
				+ MakeQuery("&dl", Encode("http://homepage.example"))
				+ MakeQuery("&an", GetApplicationName())
				;
			// Extra parameters are appended verbatim, so each must already be a full "&name=value"
			// piece with its value encoded, as MakeQuery plus Encode produce.
			foreach (string p in param)
			{
				query += p;
			}

			// IE対策
			query += MakeQuery("&z", new System.Random((int) ClockTime.GetTime()).Next());

			// True only means Http.Connect returned without throwing. Any exception is logged and
			// reported as false.
			try
			{
				Http.Connect(query, null, false);
			}
			catch (System.Exception e)
			{
				Log.Println("AnalyticsSender.SendData: データの送信に失敗しました。");
				Log.Info(e);
				return false;
			}

			return true;
		}

		/**
		 * リファラを送信します。
		 *
		 * @param referrer リファラ
		 * @return 送信に成功したかどうか
		 */
		public static bool SendReferrer(string referrer)
		{
			// A null referrer is still sent, with an empty tail on the page path.
			if (referrer == null)
			{
				referrer = string.Empty;
				Log.Println("AnalyticsSender.SendReferrer: referrer is null.");
			}

			string name = IApplication.GetCurrentApp().GetPackageName();
			// The whole path "/<package>/referrer/<referrer>" is encoded into a single dp value.
			return SendData(HitType.PageView, "UA-00000000-1", MakeQuery("&dp", Encode("/" + name + "/referrer/" + referrer)));
		}

		/**
		 * インストールリファラを保存します。
		 *
		 * @param referrer リファラ
		 */
		private static void SaveInstallReferrer(string referrer)
		{
			// PlayerPrefs is only touched inside RunOnUiThread delegates, because the callers run
			// on background JThreads. If saving fails, the error is logged and the referrer is not
			// kept.
			IApplication.GetCurrentApp().RunOnUiThread(new System.Threading.ThreadStart(() =>
			{
				try
				{
					UnityEngine.PlayerPrefs.SetString(INSTALL_REFERRER_KEY, referrer);
					UnityEngine.PlayerPrefs.Save();
				}
				catch (System.Exception e)
				{
					Log.Println("AnalyticsSender.SaveInstallReferrer: リファラの保存に失敗しました。");
					Log.Info(e);
				}
			}), true);
		}

		/**
		 * インストールリファラを読み込みます。
		 *
		 * @return インストールリファラ。保存されていない場合はnull。
		 */
		private static string LoadInstallReferrer()
		{
			// GetString returns an empty string for a missing key, and the delegate returns null
			// on an exception. RetrySendInstallReferrer treats both as nothing saved.
			return (string) IApplication.GetCurrentApp().RunOnUiThread(new IApplication.UIMethod(() =>
			{
				try
				{
					return UnityEngine.PlayerPrefs.GetString(INSTALL_REFERRER_KEY);
				}
				catch (System.Exception e)
				{
					Log.Println("AnalyticsSender.LoadInstallReferrer: リファラの読み込みに失敗しました。");
					Log.Info(e);
				}

				return null;
			}), true);
		}

		/**
		 * インストールリファラを削除します。
		 */
		private static void DeleteInstallReferrer()
		{
			IApplication.GetCurrentApp().RunOnUiThread(new System.Threading.ThreadStart(() =>
			{
				try
				{
					UnityEngine.PlayerPrefs.DeleteKey(INSTALL_REFERRER_KEY);
					UnityEngine.PlayerPrefs.Save();
				}
				catch (System.Exception e)
				{
					Log.Info(e);
				}
			}), true);
		}

		/**
		 * インストールリファラを保存していた場合、再度送信を試みます。
		 *
		 * @return インストールリファラを送信していない（保存していない）場合や送信に成功した場合はtrue。
		 *         送信に失敗した場合はfalse。インストールリファラを送信できなかったことを叩く必要はありません。
		 */
		public static bool RetrySendInstallReferrer()
		{
			string referrer = LoadInstallReferrer();
			if (string.IsNullOrEmpty(referrer))
			{
				// 送信するインストールリファラがない
				return true;
			}

			bool successful = SendReferrer(referrer);
			// The stored referrer is deleted only after a successful send, so a failed retry
			// leaves it in place for the next attempt.
			if (successful)
			{
				// 送信に成功したので、保存していたインストールリファラを削除
				DeleteInstallReferrer();
			}

			return successful;
		}

		/**
		 * インストールリファラの送信の完了を通知するコールバックインタフェースです。
		 */
		public delegate void OnSendInstallReferrerCompleted(bool successful);

		/**
		 * 保存したインストールリファラを送信することを試みます。
		 * 非同期で実行されるので、呼び出したスレッド側でインストールリファラの送信できたかどうかを知ることはできませんが、
		 * コールバックメソッドを指定した場合はインストールリファラの送信できたかどうかを知ることができます。
		 *
		 * @param method インストールリファラの送信の完了を通知するコールバックインタフェース
		 */
		public static void RetrySendInstallReferrerAsync(OnSendInstallReferrerCompleted method = null)
		{
			// Runs on a new JThread. The callback, if given, is invoked on that background thread,
			// not on the caller's.
			new java.lang.JThread(new System.Threading.ThreadStart(() =>
			{
				bool successful = RetrySendInstallReferrer();
				if (method != null)
				{
					method(successful);
				}
			})).Start();
		}

		/**
		 * リファラを受け取ったときの処理を行います。
		 */
		public static void OnReceiveReferrer(string referrer)
		{
			new java.lang.JThread(new System.Threading.ThreadStart(() =>
			{
				// A null or empty referrer is sent as "no_referrer", so a hit still goes out.
				if (string.IsNullOrEmpty(referrer))
				{
					referrer = "no_referrer";
				}

				if (!SendReferrer(referrer))
				{
					// Only a referrer whose send failed is stored; RetrySendInstallReferrer picks
					// it up later.
					SaveInstallReferrer(referrer);
				}
			})).Start();
		}
	}

}

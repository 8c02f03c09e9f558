/*
 * Holds app-wide settings as static fields of a Config subclass. The debug-related flags are
 * derived from DEBUG and PTW once, when the class is initialized. Changing DEBUG or PTW at run
 * time therefore leaves COUNT_ENABLE, PRINT, USE_UNUSE_CHECK, DEBUG_CMD, SHOW_DEBUG and SHOW_FPS
 * unchanged.
 */
using kairo.common.cfg;

namespace cfg
{
	public class MyConfig : Config
	{

		public const string SHARE_URL = "https://appli.portal.example/?gid=30&lh=ja";
		public const string KAIROKUN_TWITTER_URL = "https://twitter.com/mascot_account";

		public static int APPLI_TYPE = 2;		// アプリケーションの種類

		public static bool DEBUG = false;					// デバックモード
		public static bool PTW = false;						// Patched the world用フラグ

		/// <summary>
		/// Computed once from DEBUG's initial value, in declaration order, so DEBUG must be
		/// declared above it.
		/// </summary>
		public static bool COUNT_ENABLE = DEBUG ? true : false;		// カウントおよび履歴機能
		public static bool PRINT = DEBUG ? true : false;		 	// デバック表示、履歴表示

		/// <summary>
		/// True only when DEBUG is on and PTW is off; SHOW_DEBUG and SHOW_FPS follow the same rule.
		/// </summary>
		public static bool USE_UNUSE_CHECK = DEBUG && !PTW;		// App中の未使用メソッドチェックを行うフラグ。

		public static int LANGUAGE = 1;					// 言語モード

		public static bool LOWDEPTH_TEST = false;					// 16ビット画面モード

		public static bool FULLSCREEN = false;				// 全画面モード

		public static int AD_SIZE = 0;					// 広告サイズ

		public static bool LOCALIZE_FONT_SCALE = false;	 			// （ローカライズ対応）

		public static bool ICLOUD = false;	 			// iCloud対応

		public static string BASE64_PUBLIC_KEY = "YOUR_BASE64_PUBLIC_KEY";  // ライセンス用公開鍵

		public static string AD_UNIT_ID = "";

		public static bool TRACE_URL = true;
		public static bool DEBUG_UID = true;
		public static string UID = "NULLGWDOCOMO";   // 端末識別情報
		public static bool REGIST_ENABLE= true;   // ユーザ登録

		public static bool TRIAL_VERSION = false;	// 開発版（Free版）

		public static bool ADMOB_ENABLE = false;	// 広告

		// デバック機能
		public static bool DEBUG_CMD = DEBUG ? true : false;// デバックメニューフラグ
		public static bool SHOW_DEBUG = DEBUG && !PTW;	// デバック情報表示フラグ
		public static bool SHOW_FPS = DEBUG && !PTW;		// FPS表示フラグ
		public static bool SHOW_MEM = DEBUG ? false : false;		// メモリ表示フラグ
		public static int DEBUG_CMD_TEMP = 0;                 // 「DEBUG_CMD」デバック機能を生成させるか否か。
		public static bool SHOW_PROC_TIMIE = DEBUG ? false : false; 	// 処理時間計測
		public static bool SHOW_PROC2 = DEBUG ? false : false;	// 時間計測更新

		public static bool UNITY_EDITOR = false;

		public static int PID = 30;
		public static string APPLI_NAME = "depart_unity_en";

	}
}

/*
 * Holds the shared fields, constants and small helpers of a form class whose behavior is chosen by
 * an integer type code. Static factories build a dialog, a yes/no variant, a wait form and a share
 * window by setting that code and a few fields, and dialog text and buttons go through InitDialog.
 * A small bouncing sprite is driven per index with a fixed call order: SetParam_miniC stores start
 * height, distance and time, Init_miniC derives velocity and acceleration, Update_miniC advances
 * one frame, and Draw_miniC picks a sprite frame from the wait and move counters. Many fields are
 * static, so one form's values are seen by every other instance.
 */
namespace form {
    using game_kasa;
    using kairo.unity;
    using kairo.unity.ui;
    using kairo.unity.util;
    using data_kasa;
    using kairo;
    using java.lang;
    using java.util;

    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Form type codes, kept in type_ and printed by ToString; they run without gaps from 0 up
        /// to TYPE_TWITTED at 83, so a new code needs a number not already taken.
        /// </summary>
        public const int TYPE_TALK = 0;
        public const int TYPE_DIALOG = 1;
        public const int TYPE_DIALOG_CHARA = 2;
        public const int TYPE_MAIN_MENU = 3;
        public const int TYPE_SETTING_MENU = 4;
        public const int TYPE_ACTION_MENU = 5;
        public const int TYPE_LIST_MENU = 6;
        public const int TYPE_INFO_MENU = 7;
        public const int TYPE_SYSTEM_MENU = 8;
        public const int TYPE_EVENT = 9;
        public const int TYPE_CONFIG = 10;
        public const int TYPE_MANUAL = 11;
        public const int TYPE_SAVE = 12;
        public const int TYPE_NEWS = 13;
        public const int TYPE_WAIT = 14;
        public const int TYPE_CLEARPOINT = 15;
        public const int TYPE_ENDING = 16;
        public const int TYPE_NO_MYMENU = 17;

        /// <summary>
        /// The numbering continues at 18, directly after TYPE_NO_MYMENU at 17.
        /// </summary>
        public const int TYPE_SAVE_MENU = 18;
        public const int TYPE_BUILD = 19;
        public const int TYPE_BUILD_INFO = 20;
        public const int TYPE_DESTRUCT = 21;
        public const int TYPE_DEPART_INFO = 22;
        public const int TYPE_DEPART_POLICY = 23;
        public const int TYPE_DEPART_POLICY_RANKUP = 24;
        public const int TYPE_DEPART_POLICY_EVENT_T = 25;
        public const int TYPE_DEPART_POLICY_CHANGE = 26;
        public const int TYPE_SPFLOOR_DICTIONARY = 27;
        public const int TYPE_SPFLOOR_DICTIONARY_TBUY = 28;
        public const int TYPE_TENANT_INFO = 29;
        public const int TYPE_TENANT_INFO_2 = 30;
        public const int TYPE_TENANT_INFO_BUILD = 31;
        public const int TYPE_TENANT_ALL = 32;
        public const int TYPE_TENANT_INCOME = 33;
        public const int TYPE_TENANT_LVUP = 34;
        public const int TYPE_TENANT_BONUS = 35;
        public const int TYPE_SKILL_ALL = 36;
        public const int TYPE_SKILL_EQUIP = 37;
        public const int TYPE_SKILL_EQUIPCHANGE = 38;
        public const int TYPE_SKILL_BUY_TOP = 39;
        public const int TYPE_SKILL_BUY = 40;
        public const int TYPE_SKILL_BUY_TENANT = 41;
        public const int TYPE_SKILL_BUY_SECRET = 42;
        public const int TYPE_SKILL_SELL = 43;
        public const int TYPE_SKILL_GET = 44;
        public const int TYPE_SERVICE_INTRODUCE = 45;
        public const int TYPE_SERVICE_INTRODUCE2 = 46;
        public const int TYPE_SERVICE_ONOFF = 47;
        public const int TYPE_SERVICE_CHANGE = 48;
        public const int TYPE_SERVICE_DEVELOP = 49;
        public const int TYPE_CUSTOMER_LIST = 50;
        public const int TYPE_CUSTOMER_APART_LIST = 51;
        public const int TYPE_CUSTOMER_REGULAR_INFO = 52;
        public const int TYPE_CUSTOMER_REGULAR_INFO_DEPART = 53;
        public const int TYPE_CUSTOMER_ITIGEN_INFO = 54;
        public const int TYPE_CUSTOMER_ITIGEN_INFO_DEPART = 55;
        public const int TYPE_AREA_TOP = 56;
        public const int TYPE_AREA_TOP2 = 57;
        public const int TYPE_AREA_ATTRACT = 58;
        public const int TYPE_AREA_INVEST_INFO = 59;
        public const int TYPE_AREA_INVEST_ADD = 60;
        public const int TYPE_AREA_INVEST_SALE = 61;
        public const int TYPE_AREA_LVUP = 62;
        public const int TYPE_AREA_CONST_SELECT = 63;
        public const int TYPE_AREA_BATTLE = 64;
        public const int TYPE_AREA_RIVAL_INFO = 65;
        public const int TYPE_CLERK_MANAGER = 66;
        public const int TYPE_CLERK_SELECT_INFO = 67;
        public const int TYPE_CLERK_INFO = 68;
        public const int TYPE_CLERK_INFO_DEPART = 69;
        public const int TYPE_SALE_RESULT = 70;
        public const int TYPE_SALE_RESULT_RANKUP = 71;
        public const int TYPE_ADVERTISE = 72;
        public const int TYPE_EVENT_EXPAND = 73;
        public const int TYPE_EVENT_NEWCUSTOMER = 74;
        public const int TYPE_EVENT_NEWREGULAR = 75;
        public const int TYPE_EVENT_NEWREGULAR_BONUS = 76;
        public const int TYPE_EVENT_RIVALAPPEAR = 77;
        public const int TYPE_EVENT_RIVALESCAPE = 78;
        public const int TYPE_EVENT_DEPART_RANKUP = 79;
        public const int TYPE_EVENT_PROJECT_WEATHER = 80;
        public const int TYPE_EVENT_PROJECT_BUSINESS = 81;
        public const int TYPE_MONTH_RANKUP = 82;
        public const int TYPE_TWITTED = 83;

        /// <summary>
        /// Menu entry codes; each value is the index of its label in MENU_STR, for example
        /// MENU_SHARE = 5 selects the language-dependent capture label and MENU_DELETE = 23 the
        /// last entry.
        /// </summary>
        private const int MENU_BUILD = 0;
        private const int MENU_AREA = 1;
        private const int MENU_ACTION = 2;
        private const int MENU_INFO = 3;
        private const int MENU_SYSTEM = 4;
        private const int MENU_SHARE = 5;
        private const int MENU_BUYTENANT = 6;
        private const int MENU_CLERK = 7;
        private const int MENU_ADVERTISE = 8;
        private const int MENU_SALE = 9;
        private const int MENU_DEPART = 10;
        private const int MENU_INCOME = 11;
        private const int MENU_DICTONARY = 12;
        private const int MENU_STORE = 13;
        private const int MENU_CUSTOMER = 14;
        private const int MENU_RANKUP = 15;
        private const int MENU_SAVE = 16;
        private const int MENU_CONFIG = 17;
        private const int MENU_TUTORIAL = 18;
        private const int MENU_RANKING = 19;
        private const int MENU_EXIT = 20;
        private const int MENU_CONTINUE = 21;
        private const int MENU_NEWGAME = 22;
        private const int MENU_DELETE = 23;

        internal readonly static int ARROR_WIDTH = 84;
        internal readonly static int NEW_ZURE_Y = 4;

        /// <summary>
        /// Jagged table of 90 two-element rows; rows written as new int[2] hold two zeros, and
        /// every other row has 3 as its second value.
        /// </summary>
        private readonly static int[][] softLabels_ = new int[][] { new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 7, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 19, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 52, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 3, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[2], new int[] { 51, 3 }, new int[] { 50, 3 }, new int[2], new int[2], new int[] { 0, 3 }, new int[] { 52, 3 }, new int[] { 0, 3 }, new int[] { 51, 3 }, new int[] { 0, 3 }, new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[2], new int[] { 0, 3 }, new int[2], new int[2], new int[2], new int[2], new int[2], new int[2], new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 }, new int[2], new int[] { 0, 3 }, new int[] { 0, 3 }, new int[] { 0, 3 } };

        // 分けない
        private main.AppData apdat_;
        private kairo.unity.ui.Canvas canvas_;
        FormManager formMan_;
        data_kasa.PlayerData p_data;
        public Property sysSave_;
        public int type_;
        private int scrollMaximum_;
        private int scrollValue_;
        public bool untilActiveHide_;

        /// <summary>
        /// Index of the highlighted button; InitDialog resets it to 0, and the three-argument
        /// MakeDialog overrides it afterwards.
        /// </summary>
        private int select_;

        private int[] selectPosition_;
        private int x_;
        private int y_;
        private int loopCounter_;
        private int frame_;
        private int frame2_;
        private string name_;
        private TextLayout textLay_;

        private int[][] menus_;
        /// <summary>
        /// Button labels split by InitDialog from a tab-separated string; an empty string yields
        /// the single default label.
        /// </summary>
        private string[] selectButtons_;

        public int value1_;
        public int value2_;
        /// <summary>
        /// Body text of a dialog, set by InitDialog.
        /// </summary>
        private string text_;
        private string[] textAry_;
        private int textIdx_;
        private int pagesNum_;
        public int page_;

        public int humanCharaIndex_;

        private SubForm dialog_;
        private SubForm dialog2_;
        private string talkArg_;
        private int nextIndex_;
        public int humanIndex_;

        // buildForm内でも使用する
        public int buildFrame_;
		public int workerFrame_;
        private int[] eventIds_;
        private int[] eventAnim_;
        private string[] eventTexts_;

        private int jingle_;

        private int saveState_;
        /// <summary>
        /// Static, so the chosen build category is shared by all SubForm instances rather than kept
        /// per form.
        /// </summary>
        public static int buildCategory_;
        private int[][][] buildList_;

        public int arg1_;
        public int arg2_;

        public int wait_;

        /// <summary>
        /// Both start at -1, a value distinct from any button index, which begins at 0.
        /// </summary>
        public int dialogId_ = -1;
        public int result_ = -1;

        private int inputFig_;

        /// <summary>
        /// The static fields from here on are class-wide, so a tenant, service, clerk or vector
        /// left by one form is still present when the next form reads it.
        /// </summary>
        public static ChipModel temp_model;
        private static Tenant tenant = null;
        public static TenantData tenant_data = null;

        private static Service serviceSelect_equip = null;
        private static Service service_change = null;
        public Customer customer_select;

        public int human_id;
        public static Clerk clerk;

        /// <summary>
        /// Created once when the class initializes and shared by every instance.
        /// </summary>
        private static java.util.Vector model_v = new Vector();

        private static readonly int[] TBONUS_ELEMENT_ID = new int[] { 0, 4 };
        private static readonly int[] TBONUS_IMG_ID = new int[] { 1, 3, 2, 4, 5 };
        private static Vector service_v = new Vector();
        private static Vector tenant_v = new Vector();
        private static Vector spFloor_v = new Vector();
        public static Vector customer_v = new Vector();
        public static Vector nextCustomer_v = new Vector();

        /// <summary>
        /// Four flags, one per slot.
        /// </summary>
        private static bool[] temp_flgSetClerk = new bool[4];
        private static Vector clerk_v = new Vector();

        private static ApartArea apart_area;

        /// <summary>
        /// Four entries, equal to AREA_NUM; the apartment array is sized by
        /// PlayerData.NUM_AREABLOCK instead.
        /// </summary>
        private static int[] AREA_CX = new int[4];
        private static int[] AREAAPART_CX = new int[PlayerData.NUM_AREABLOCK];
        public static int AREA_CAMERA_MOVE_FLG = 0;
        private static int AREA_CAMERA_PX;
        private static int AREA_CAMERA_VX;
        private static int AREA_CAMERA_AX;
        private static int AREA_CAMERA_CNT;
        /// <summary>
        /// Public and mutable, so other code can change the camera move duration for all forms.
        /// </summary>
        public static int AREA_CAMERA_MOVE_TIME = 12;
        private static int AREA_CAMERA_GOAL_INDEX = 1;
        public static int AREA_CURSOR_INIT_PY = 0;
        public static int AREA_CURSOR_MOVE_DIS = 0;
        public static int AREA_CURSOR_MOVE_TIME = 5;

        public int tempAnime_cnt;
        public int[] temp_paramArray;
        public long touchInvalidTime_;

        private int[] drawWindow_tmp;

        public int clearPoint_mode;
        public int clearPoint_cnt;
        public int clearPoint_index;
        public long clearPoint_score;
        public long clearPoint_highScore;

        public int manual_bus_px;

        /// <summary>
        /// Parameterless constructor used by MakeDialog; type_ keeps the default 0, which equals
        /// TYPE_TALK, until the factory assigns a code.
        /// </summary>
        public SubForm() : base(4) {
            this.untilActiveHide_ = true;
        }

        /// <summary>
        /// Sets the type code and starts with the first selection; value1_, x_ and y_ stay at 0.
        /// </summary>
        public SubForm(int type) : base(4) {
            this.type_ = type;
            this.select_ = 0;
            this.untilActiveHide_ = true;
        }

        /// <summary>
        /// Same as the type-only constructor plus a value stored in value1_.
        /// </summary>
        public SubForm(int type, int value1) : base(4) {
            this.type_ = type;
            this.select_ = 0;
            this.untilActiveHide_ = true;
            this.value1_ = value1;
        }

        /// <summary>
        /// Same as the type-only constructor plus a position stored in x_ and y_.
        /// </summary>
        public SubForm(int type, int x, int y) : base(4) {
            this.type_ = type;
            this.x_ = x;
            this.y_ = y;
            this.select_ = 0;
            this.untilActiveHide_ = true;
        }

        public static int touchBuildTab = 0;

        /// <summary>
        /// Starts at -1 while touchBuildTab starts at 0, so the two differ until one is assigned.
        /// </summary>
        public static int oldTouchBuildTab = -1;

        public static int newTouchBuildTab = 0;

        public static int main_menu_no = 4;

        public static bool value_reset = false;

        public static int huwatype_ = 0;

        /// <summary>
        /// Six parallel config tables indexed by CONFIG_QUALITY through CONFIG_ORIENTATION (0 to
        /// 5); entries line up by position across CONFIG_VALUES, CONFIG_VALUE_MAX,
        /// CONFIG_VALUE_REVERSE, CONFIG_NAMES and CONFIG_VALUE_NAMES.
        /// </summary>
        internal readonly static int[] CONFIG_VALUES = new int[] {
			0x060000, 	// 画面
			0x070000,	// スピード
			0x080000,	// BGM
			0x090000, 	// 効果音
			0x0A0000, 	// 通貨単位
			0x0B0000	// 画面回転
		};

        /// <summary>
        /// Choice counts per setting; each 2 matches the two labels in CONFIG_VALUE_NAMES, while
        /// BGM and sound effects allow 6 levels.
        /// </summary>
        internal readonly static int[] CONFIG_VALUE_MAX = new int[] {
			2, 2, 6, 6, 2, 2
        };

        /// <summary>
        /// True only for the first two settings, screen and speed.
        /// </summary>
        internal readonly static bool[] CONFIG_VALUE_REVERSE = new bool[] {
			true, true, false, false, false, false
        };

        // < config option >
        readonly internal static int CONFIG_QUALITY = 0;
        readonly internal static int CONFIG_SPEED = 1;
        readonly internal static int CONFIG_BGM = 2;
        readonly internal static int CONFIG_SE = 3;
        readonly internal static int CONFIG_CURRENCY = 4;
        readonly internal static int CONFIG_ORIENTATION = 5;
        readonly internal static string[] CONFIG_NAMES = new string[] {
			"画面", 
			"ｽﾋﾟｰﾄﾞ", 
			"BGM", 
			"効果音", 
			"通貨単位", 
			"画面回転",
		};
        /// <summary>
        /// BGM and sound effects get empty arrays, so their levels have no text label here.
        /// </summary>
        readonly internal static string[][] CONFIG_VALUE_NAMES = new string[][] {
			new string[] { "描画優先", "速度優先" },
			new string[] { "高速", "普通" },
			new string[0], new string[0],
			new string[] { "円", "ドル" },
			new string[] { "自動", "固定" },
		};

        /// <summary>
        /// Labels indexed by the MENU_* codes, 24 entries from 0 to 23; the entry at index 5 is
        /// picked once, when static fields initialize, from Language.Japanese().
        /// </summary>
        private static readonly string[] MENU_STR = new string[] {
			"建築", "投資", "行動", "情報", "ｼｽﾃﾑ",	// トップメニュー
			kairo.unity.util.Language.Japanese() ? "撮影" : "Capture", // 見栄え的にこっちのほうがいいので
			
			"店舗購入","店員変更", "宣伝する",		// 投資
			"SALE開催","全体情報","収支一覧",
			"ﾌﾛｱ辞典","施設一覧","お客一覧",
			"ﾗﾝｸｱｯﾌﾟ","セーブ","設定変更","遊び方",
            "ハイスコア ","ｹﾞｰﾑ終了",				// システム
            "続きから", "最初から", "削除する",
        };

        /// <summary>
        /// Builds a debug string of the type code, err_method and err_line; a fresh dialog prints
        /// SubForm:1,,0 because err_method starts empty and err_line at 0.
        /// </summary>
        public override string ToString ()
		{
			return "SubForm:" + this.type_ + "," + this.err_method + "," + this.err_line;
		}

		private int err_line;

		private string err_method = "";

        /// <summary>
        /// Tab-separated pair that InitDialog splits into two buttons, yes at index 0 and no at
        /// index 1.
        /// </summary>
        public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";

        /// <summary>
        /// Colors are packed once by Graphics.GetColorOfRGB during static initialization.
        /// </summary>
        private static int SC_MAINMENU_SELECT = Graphics.GetColorOfRGB(255, 255, 255);
        private static int SC_MAINMENU_NOTSELECT = Graphics.GetColorOfRGB(111, 192, 227);

        public static readonly int SC_BUILD_TAB_SELECT = Graphics.GetColorOfRGB(255, 255, 255);
        public static readonly int SC_BUILD_TAB_NOTSELECT = Graphics.GetColorOfRGB(102, 102, 102);

        //色
        private static int SC_BUILD_NAME = Graphics.GetColorOfRGB(33, 36, 51);
        private static int SC_BUILD_PRICE_BRACK = Graphics.GetColorOfRGB(99, 101, 112);
        private static int SC_BUILD_PRICE_RED = Graphics.GetColorOfRGB(210, 0, 0);

        public static readonly int SC_WINDOW_TITLE = Graphics.GetColorOfRGB(245, 245, 245);
        public static readonly int SC_WINDOW_BLACK = Graphics.GetColorOfRGB(54, 65, 81);
        public static readonly int SC_WINDOW_RED = Graphics.GetColorOfRGB(255, 100, 25);
        public static readonly int SC_WINDOW_BLUE = Graphics.GetColorOfRGB(0, 100, 255);
        public static readonly int SC_WINDOW_SELECT = Graphics.GetColorOfRGB(248, 193, 108);
        public static readonly int SC_WINDOW_GRAY = Graphics.GetColorOfRGB(156, 155, 155);

        /// <summary>
        /// Per-frame vertical offsets, 27 entries, each literal written minus one, so values fall
        /// from 13 to 0, rise to 3 and settle back to 0; these are instance fields, allocated for
        /// every form.
        /// </summary>
        private int[] EVENT_HAPPY_ANIME_OY  = new int[] {14-1,12-1 ,11-1 ,10-1,8-1,7-1,6-1,5-1,4-1,3-1,2-1,1-1,1-1,1-1,1-1,1-1,2-1,2-1,3-1,4-1,4-1, 3-1, 3-1, 2-1, 2-1, 1-1, 1-1};
        /// <summary>
        /// 25 offsets that after the minus one rise from 0 to 7, drop to 1 and end at 3.
        /// </summary>
        private int[] EVENT_SAD_ANIME_OY = new int[] { 1 - 1, 1 - 1, 2 - 1, 2 - 1, 3 - 1, 3 - 1, 4 - 1, 5 - 1, 5 - 1, 6 - 1, 6 - 1, 7 - 1, 7 - 1, 8 - 1, 8 - 1, 7 - 1, 6 - 1, 5 - 1, 4 - 1, 3 - 1, 2 - 1, 2 - 1, 2 - 1, 3 - 1, 4 - 1 };
        // イベント識別番号
        public readonly static int EVENT_HAPPY = 0;
        public readonly static int EVENT_UNHAPPY = 1;
        public readonly static int EVENT_SPECIAL = 2;
        public readonly static int EVENT_END = 3;

        private readonly static int NEWS_LINES = 6;

        /// <summary>
        /// Build categories run from BCATEGORY_ENVIRONMENT at 0 up to BCATEGORY_END at 3.
        /// </summary>
        private readonly static int BCATEGORY_ENVIRONMENT = 0;
        private readonly static int BCATEGORY_END = 3;

        // misc.
        private const int AREA_1BLOCK_W = 48;
        private const int AREA_NUM = 4;

        public const int AREA_BLOCK_ADD_PRICE = 500;

        // アニメーション時間
        private const int ANIME_TIME_POLICY_R_TENANT = 40;
        private const int ANIME_TIME_APART_ATTRACT = 60;
        private const int ANIME_TIME_APART_LVUP = 60;
        private const int ANIME_TIME_EVENT_NEWREGULAR = 60;

        /// <summary>
        /// Each array lists ascending frame counts.
        /// </summary>
        private readonly static int[] equipChange_animeTime = new int[] { 6, 26, 32, 52, 64 };
        private readonly static int[] eventComeCustomer_animeTime = new int[] { 50, 75 };
        private readonly static int[] serviceDevelop_animeTime = new int[] { 40, 50, 60, 90, 100, 130 };
        private readonly static int[] saleResult_animeTime = new int[] { 20, 120, 135 };
        private readonly static int[] saleRankUp_animeTime = new int[] { 70, 80, 95 };

        public game_kasa.JampObj tempAnime_jampObj = new game_kasa.JampObj();

        // パラメータ
        public int[][] mc_init_param = JTool.MakeArray<int[][]>(new int[] { 4, 3 });
        public int[] mc_py = new int[4];
        public int[] mc_initPy = new int[4];
        public int[] mc_vy = new int[4];
        public int[] mc_ay = new int[4];
        public int[] mc_time = new int[4];
        public int[] mc_wait = new int[4];


        public const int ANIME_DISP_MODE_NORMAL = 0;
        public const int ANIME_DISP_MODE_TENMETU = 1;
        public const int ANIME_DISP_MODE_CLIPLINE = 2;
        public const int ANIME_DISP_MODE_COUNTER = 3;

        /// <summary>
        /// Heights in 1/10000 pixel units, since Draw_miniC divides by 10000: MC_INIT_PY1 = 1080000
        /// draws at y = 240 - 108 = 132.
        /// </summary>
        public readonly static int MC_INIT_PY1 = 1080000;
        public readonly static int MC_INIT_PY1_2 = 1110000;
        public readonly static int MC_INIT_PY2 = 1040000;
        public readonly static int MC_INIT_PY2_2 = 1070000;
        public readonly static int MC_INIT_PY3 = 940000;
        public readonly static int MC_INIT_PY4 = 1200000;
        public readonly static int MC_DIS = 80000;
        public readonly static int MC_DIS3 = 80000;
        public readonly static int MC_TIME = 10;
        public readonly static int MC_TIME3 = 10;
        public readonly static int MC_WAIT = 16;

        public readonly static int PARAM_INIT_PY = 0;
        public readonly static int PARAM_DIS = 1;
        public readonly static int PARAM_TIME = 2;

        // 枠警告窓
        private readonly static int WNDFLAG_LEFT_ARW = 1 << 0;
		private readonly static int WNDFLAG_RIGHT_ARW = 1 << 1;
		private readonly static int WNDFLAG_BOX = 1 << 2;

		/// <summary>
		/// Each BOX code is its plain side plus 4, TOP 0 becoming BOX_TOP 4, and WNDRET_BOX_END 8
		/// follows the last one.
		/// </summary>
		private readonly static int WNDRET_TOP = 0;
		private readonly static int WNDRET_RIGHT = 1;
		private readonly static int WNDRET_BOTTOM = 2;
		private readonly static int WNDRET_LEFT = 3;
		private readonly static int WNDRET_BOX_TOP = 4;
		private readonly static int WNDRET_BOX_RIGHT = 5;
		private readonly static int WNDRET_BOX_BOTTOM = 6;
		private readonly static int WNDRET_BOX_LEFT = 7;
		private readonly static int WNDRET_BOX_END = 8;

        /// <summary>
        /// Six entries, 0 to 5, which is the value of TBONUSINFO_DISPNUM.
        /// </summary>
        private readonly static int TBONUSINFO_SPFLOOR = 0;
        private readonly static int TBONUSINFO_CLERK = 1;
        private readonly static int TBONUSINFO_SALE = 2;
        private readonly static int TBONUSINFO_SETUP = 3;
        private readonly static int TBONUSINFO_LIKEFLOOR = 4;
        private readonly static int TBONUSINFO_FLOOR = 5;

        private readonly static int TBONUSINFO_DISPNUM = 6;

        private readonly static int TBONUSINFO_ADDMODE_ADD = 0;
        private readonly static int TBONUSINFO_ADDMODE_PARSENT = 1;


        public readonly static int C_WAIT = 15;

        /// <summary>
        /// Static and readonly: the reference is fixed, but its contents are shared and changeable
        /// by every form.
        /// </summary>
        private readonly static Vector tBonusInfo_v = new Vector();

        internal string[] SKILLBUYTOP_ELEMENTNAME = new string[] { "スキル購入", "スキル売却", "秘密の設計図", "帰る" };

        private game_kasa.Vector3D update_tmp1 = new game_kasa.Vector3D();

        internal string[] DIFFICULT_MESSAGE = new string[] { "とてもやさしい", "やさしい", "ふつう", "むずかしい", "ややきびしい", "きびしい" };

        /// <summary>
        /// Eight entries, one per CLEARPOINT_MODE value 0 to 7; the MODE_END entry is 9999.
        /// </summary>
        public static readonly int[] CLEARPOINT_ANIMETIME = new int[] { 75, 75, 45, 45, 65, 45, 65, 9999 };
        public readonly static int CLEARPOINT_MODE_INIT = 0;
        public readonly static int CLEARPOINT_MODE_NAME = 1;
        public readonly static int CLEARPOINT_MODE_CPOINT = 2;
        public readonly static int CLEARPOINT_MODE_SCORE = 3;
        public readonly static int CLEARPOINT_MODE_HIGHSCORE = 4;
        public readonly static int CLEARPOINT_MODE_NEXT = 5;
        public readonly static int CLEARPOINT_MODE_RESULT = 6;
        public readonly static int CLEARPOINT_MODE_END = 7;
        public int CLEARPOINT_ELEMENT_MAX = 5;

        public readonly static int MANUAL_PANEL_NUM = 26;
        /// <summary>
        /// MANUAL_TIME is 30 * 40 = 1200, and MANUAL_DIS / MANUAL_TIME is about 21.4, which rounds
        /// down to MANUAL_V = 21.
        /// </summary>
        public readonly static int MANUAL_DIS = 25700; // (25.7m = 30秒)
        public readonly static int MANUAL_TIME = 30 * 40;
        public readonly static int MANUAL_V = 21;

        // それぞれのパネルのキャラと時間
        public readonly static int[][] MANUAL_PERSON_POS = new int[][] {
			new int[] { 80 , 600, 18 ,1}  , new int[] { 115, 600 , 53 ,1} ,new int[] { 205,600 ,55 ,1} , new int[] { 217,600 ,16 ,1} , //1 
			new int[] { 330,700 ,21 ,1} , new int[] { 455,600 ,83 ,1} ,new int[] { 470,600 ,70 ,1} , //2 
			new int[] { 580,700 ,29 ,1} , new int[] { 705,600 ,30 ,1} ,new int[] { 720,600 ,51 ,1} , new int[] { 830,600 ,32 ,1} , //3 
			new int[] { 845,600 ,36 ,1} , new int[] { 860,600 ,23 ,1} , new int[] { 955,600 ,62 ,1} ,new int[] { 970,600 ,41 ,1} , //4 
			new int[] { 1080,600,18 ,1} ,new int[] { 1095 ,600,6,1} ,new int[] { 1205 ,600,76  ,1} , new int[] { 1220 ,600,71 ,1} , //5 
            new int[] { 1320, 600,38,1} , //6 
		};

        public static int touchHowaLightFrame_ = 0;

        /// <summary>
        /// Reads only param[0] to param[2], start height, distance and time; the start height is
        /// also copied into mc_initPy, and Init_miniC restarts the motion at once, so index must be
        /// 0 to 3.
        /// </summary>
        public void SetParam_miniC(int index, int[] param) {
            this.mc_init_param[index][0] = param[0];
            this.mc_init_param[index][1] = param[1];
            this.mc_init_param[index][2] = param[2];
            this.mc_initPy[index] = param[0];
            this.Init_miniC(index);
        }

        /// <summary>
        /// Same as the array overload with the three values passed separately.
        /// </summary>
        public void SetParam_miniC(int index, int param1, int param2, int param3) {
            this.mc_init_param[index][0] = param1;
            this.mc_init_param[index][1] = param2;
            this.mc_init_param[index][2] = param3;
            this.mc_initPy[index] = this.mc_init_param[index][0];
            this.Init_miniC(index);
        }

        /// <summary>
        /// Restarts one sprite: velocity and acceleration come from GameUtil.SetVStop and SetAStop
        /// on distance and time, narrowed to int; position returns to the stored start height, the
        /// move counter clears and MC_WAIT, 16 idle frames, is queued. Calling it mid-motion snaps
        /// the sprite back to its start.
        /// </summary>
        public void Init_miniC(int index) {
            int dis = this.mc_init_param[index][1];
            int time = this.mc_init_param[index][2];
            this.mc_vy[index] = (int)GameUtil.SetVStop(dis, time);
            this.mc_ay[index] = (int)GameUtil.SetAStop(dis, time);
            this.mc_py[index] = this.mc_initPy[index];
            this.mc_time[index] = 0;
            this.mc_wait[index] = MC_WAIT;
        }

        /// <summary>
        /// Advances one frame: while wait is positive it only counts down, then each call adds
        /// acceleration to velocity and velocity to position. After 20 moving frames Init_miniC
        /// resets the sprite, so one cycle is 16 waiting calls plus 20 moving calls, 36 in all,
        /// whatever the stored time parameter.
        /// </summary>
        public void Update_miniC(int index) {
            if (this.mc_wait[index] > 0) {
                this.mc_wait[index]--;
                return;
            }
            this.mc_vy[index] += this.mc_ay[index];
            this.mc_py[index] += this.mc_vy[index];
            this.mc_time[index]++;
            if (this.mc_time[index] >= 20) {
                this.Init_miniC(index);
            }
        }

        public void Draw_miniC(Graphics g, int index, int dx) {
            int anime;
            // Frame 1 is shown at wait 1 or 0 before any move and at move count 19; for example
            // wait 5 gives frame 0 and move count 10 gives frame 2.
            if ((this.mc_wait[index] < 2 && this.mc_time[index] < 1) || this.mc_time[index] >= 19) {
                anime = 1;
            } else if (this.mc_wait[index] > 0) {
                anime = 0;
            } else if (this.mc_time[index] < 20) {
                anime = 2;
            } else {
                anime = 0;
            }

            var res = this.apdat_.resCom2_;
            if (anime == 2) {
                // 跳ねている間は元の位置に影を残す
                res.seb[14].DrawFrame(g, (float)dx, (float)(240 - this.mc_initPy[index] / 10000), res.img, 5, -1);
            }
            // Position counts upward from y = 240 in 1/10000 pixels: py 1080000 draws at 240 - 108
            // = 132.
            res.seb[14].DrawFrame(g, (float)dx, (float)(240 - this.mc_py[index] / 10000), res.img, anime, -1);
        }

        /// <summary>
        /// Ignores the bounce state and alternates frames 3 and 4 every 8 values of frame_: frame_
        /// 0 to 7 gives 3, 8 to 15 gives 4; indexes 0 and 3 draw at y 132, the others at 129.
        /// </summary>
        public void Draw_miniC_sad(Graphics g, int index, int dx) {
            int anime = this.frame_ % 16 / 8 + 3;
            float dy = (index == 0 || index == 3) ? 132f : 129f;
            var res = this.apdat_.resCom2_;
            res.seb[14].DrawFrame(g, (float)dx, dy, res.img, anime, -1);
        }

        /// <summary>
        /// Resets position and selection to 0 before storing the text, so a default selection must
        /// be set after this call.
        /// </summary>
        public void InitDialog(string text, string buttons) {
            this.x_ = 0;
            this.y_ = 0;
            this.select_ = 0;
            this.text_ = text;
            // An empty button string becomes the single default button 了解.
            if (StringEx.Length(buttons) == 0) {
                buttons = "了解";
            }
            this.selectButtons_ = StringUtil.Split(buttons, "\t");
        }

        /// <summary>
        /// Builds a TYPE_DIALOG form through the parameterless constructor and InitDialog.
        /// </summary>
        public static SubForm MakeDialog(string text, string buttons) {
            SubForm form = new SubForm();
            form.type_ = TYPE_DIALOG;
            form.InitDialog(text, buttons);
            return form;
        }

        /// <summary>
        /// Passes an empty button string, giving the one default button.
        /// </summary>
        public static SubForm MakeDialog(string text) {
            return MakeDialog(text, "");
        }

        /// <summary>
        /// Sets select_ after MakeDialog because InitDialog has just zeroed it; reversing the order
        /// would lose the default.
        /// </summary>
        public static SubForm MakeDialog(string text, string buttons, int defaultSelect) {
            SubForm form = MakeDialog(text, buttons);
            form.select_ = defaultSelect;
            return form;
        }

        /// <summary>
        /// Builds a yes/no dialog and then replaces its type code, so the two buttons from
        /// BUTTONSTR_HAI_IIE stay in place.
        /// </summary>
        public static SubForm MakeNoMymenu(string text) {
            SubForm form = MakeDialog(text, BUTTONSTR_HAI_IIE);
            form.type_ = TYPE_NO_MYMENU;
            return form;
        }

        /// <summary>
        /// Stores the wait amount in wait_ on a TYPE_WAIT form.
        /// </summary>
        public static SubForm MakeWait(int wait) {
            SubForm form = new SubForm(TYPE_WAIT);
            form.wait_ = wait;
            return form;
        }

        /// <summary>
        /// The parameter becomes value1_, while type_ is always TYPE_TWITTED.
        /// </summary>
        public static SubForm MakeShareWindow(int type) {
            SubForm form = new SubForm(TYPE_TWITTED);
            form.value1_ = type;
            return form;
        }
    }
}

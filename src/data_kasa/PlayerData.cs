/*
 * Declares the constants and fields of PlayerData, the per-game player state that the methods in
 * PlayerData_methods.cs update: income reports, the popularity meter and fever, the economy value,
 * weather, discovery flags, clerk slots, rival counters and one-time event bits. Bit constants are
 * combined into flg_eventAct, flg_eventAct2, flg_eventAct3, flg_game and flg_newMark with
 * BitUtil.On, Off and Check. Tables such as SALE_ADDVALUE, PARAM_SALE, ADVER_VALUE and
 * BUSINESS_NEXTRANK_RATE are indexed by an economy level derived from business_value. Many fields
 * are written by Serialize and read back by Deserialize in one fixed order, so a newly persisted
 * field has to be added to both at the same position.
 */
using java.io;
using java.util;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using form;
using game_kasa;
using main;
namespace data_kasa
{
    /// <summary>
    /// システムデータ
    /// </summary>
    public partial class PlayerData
    {
        #region 定数値
        /// <summary>
        /// The methods also use this 12 as the number of months. The monthly loops in Serialize,
        /// Deserialize, GetTopTenantOfYear and GetDepartRanking run up to it, Ch_saleMonth treats
        /// month + 1 == 12 as the last month, and SetBusinessValue_middleWindow wraps the month
        /// with it. Changing the floor limit would therefore change those month calculations as
        /// well.
        /// </summary>
        public const int FLOORNUM_MAX = 12;
        public const int BFLOORNUM_MAX = 4;
        /// <summary>
        /// Used as the column count when the methods scan the 20-row tenant grid of game_kasa.Map
        /// in Update_month, ChExistModel and CalNumDepartObj. GetTopicStr also uses it as the upper
        /// bound of its lowest band, so topic values 0 to 29 give the first TOPIC_STR entry.
        /// </summary>
        public const int HOUSENUM_MAX = 30;
        /// <summary>
        /// The REPORT_ values select the second index of player_income, the income category, and
        /// are passed as mode to AddReportMonthPlus and AddReportMonthMinus.
        /// </summary>
        public const int REPORT_BUILD = 0;
        public const int REPORT_TENANT = 1;
        public const int REPORT_CLERK = 2;
        public const int REPORT_APARTAREA = 3;
        public const int REPORT_ELSE = 4;
        /// <summary>
        /// When flg_benefit is true, AddReportMonthPlus and AddReportMonthMinus book the same
        /// amount a second time into this category, so it totals only the flagged entries. Tenant
        /// upkeep and clerk salaries are flagged, while advertising costs are not.
        /// </summary>
        public const int REPORT_BENEFIT = 5;
        /// <summary>
        /// 季節が一致した時の加算点
        /// </summary>
        private const int SALE_ADD_SEASON = 500;
        /// <summary>
        /// 新規出店で一致した時の加算点
        /// </summary>
        private const int SALE_ADD_SPFLOOR_NEW = 700;
        /// <summary>
        /// 任意で一致した時の加算点
        /// </summary>
        private const int SALE_ADD_SPFLOOR_ANY = 0;
        /// <summary>
        /// サクラ建設誘致
        /// </summary>
        public const int SALEPID_BUILDTENANT = 0;
        /// <summary>
        /// 取壊し条約
        /// </summary>
        public const int SALEPID_DESTRUCT = 1;
        /// <summary>
        /// 常連市民
        /// </summary>
        public const int SALEPID_REGULAR = 2;
        /// <summary>
        /// 季節SALE
        /// </summary>
        public const int SALEPID_SALE = 3;
        /// <summary>
        /// 新規出店
        /// </summary>
        public const int SALEPID_SPFLOOR = 4;
        /// <summary>
        /// 地域限質
        /// </summary>
        public const int SALEPID_AREACONST = 5;
        /// <summary>
        /// 月間対決
        /// </summary>
        public const int SALEPID_MONTH = 6;
        /// <summary>
        /// 常連ボーナス
        /// </summary>
        public const int SALEPID_REGULARBONUS = 7;
        /// <summary>
        /// 遊興増床
        /// </summary>
        public const int SALEPID_USETENANT = 8;
        /// <summary>
        /// 広告代理店
        /// </summary>
        public const int SALEPID_ADVERTISE = 9;
        /// <summary>
        /// 町民総動員
        /// </summary>
        public const int SALEPID_EVENT = 10;
        /// <summary>
        /// PUPPUPゲージの同時出現数
        /// </summary>
        public const int DEPART_EFPUP_NUM = 3;
        /// <summary>
        /// Fever length in Update calls. fever_cnt grows by one per Update call, not by the add
        /// step, so a fever lasts 1200 calls before popularity is reset.
        /// </summary>
        public const int FEVER_TIME = 60 * 20;
        public const int FEVER_ENDANIME = 350;
        /// <summary>
        /// Marks an empty clerk_id slot. NewGame fills all four slots with it, and Update_month
        /// skips such slots when paying salaries.
        /// </summary>
        public const int CLERK_ID_NONE = -1;
        /// <summary>
                                         /// ATBLOCK_ID RIVAL
                                         /// </summary>
        public const int APARTBLOCK_ID_RIVAL = -4;
        /// <summary>
                                         /// ATBLOCK_ID NONE 2
                                         /// </summary>
        public const int APARTBLOCK_ID_NONE2 = -3;
        /// <summary>
                                         /// ATBLOCK_ID NONE
                                         /// </summary>
        public const int APARTBLOCK_ID_NONE = -2;
        /// <summary>
                                         /// ATBLOCK_ID SALE
                                         /// </summary>
        public const int APARTBLOCK_ID_SALE = -1;
        /// <summary>
                                         /// ATBLOCK_ID DEPART
                                         /// </summary>
        public const int APARTBLOCK_ID_DEPART = 0;
        public const int DEPART_BLOCK_ID = 1;
        /// <summary>
                                         /// 天候　晴れ
                                         /// </summary>
        public const int WEATHER_SUN = 0;
        /// <summary>
                                         /// 天候　くもり
                                         /// </summary>
        public const int WEATHER_CLOUD = 1;
        /// <summary>
                                         /// 天候　雨
                                         /// </summary>
        public const int WEATHER_RAIN = 2;
        /// <summary>
                                         /// 天候　雪
                                         /// </summary>
        public const int WEATHER_SNOW = 3;
        /// <summary>
                                         /// 天候　フィーバー
                                         /// </summary>
        public const int WEATHER_FEVER = 4;
        /// <summary>
        /// Rival's fixed base for January: KOENJI is the last-year row and MORI its December in
        /// TenantData.report_month_plus; the other areas are the months (1-12) in which a rival
        /// declines more slowly.
        /// </summary>
        public enum PARTS_AREA { KOENJI = 1, ROPPONGI, ASAKUSA, AKIHABARA }
        public enum PARTS_WALK { MORI = 11 }
        /// <summary>
                                         /// 季節　春
                                         /// </summary>
        public const int SEASON_SPRING = 0;
        /// <summary>
                                         /// 季節　夏
                                         /// </summary>
        public const int SEASON_SUMMER = 1;
        /// <summary>
                                         /// 季節　秋
                                         /// </summary>
        public const int SEASON_AUTUMN = 2;
        /// <summary>
                                         /// 季節　冬
                                         /// </summary>
        public const int SEASON_WINTER = 3;
        public const int MIDDLEWINDOW_MODE_REPORT = 0;
        public const int MIDDLEWINDOW_MODE_SALE = 1;
        /// <summary>
        /// デパート終了条件
        /// </summary>
        public const int EVENT_ACT_ENDING = 1;
        /// <summary>
        /// ライバル参入メッセージ
        /// </summary>
        public const int EVENT_ACT_RIVALAPPEAR = 2;
        /// <summary>
        /// One-time bits of flg_eventAct. Each method checks its bit with BitUtil.Check before
        /// showing its talk or event and then sets the bit, so the message appears once per save.
        /// Bits 0 through 28 are all taken by these constants, so a new flag needs bit 29 or
        /// higher.
        /// </summary>
        public const int EVENT_ACT_INIT_BUILD = 4;
        public const int EVENT_ACT_INIT_BUILDSTEP = 8;
        public const int EVENT_ACT_INIT_BUILDEQUIP = 16;
        public const int EVENT_ACT_INIT_BUILDSPECIAL = 32;
        public const int EVENT_ACT_INIT_BUSINESS = 64;
        public const int EVENT_ACT_INIT_BUYTENANT = 128;
        public const int EVENT_ACT_INIT_BUYTENANT2 = 256;
        public const int EVENT_ACT_INIT_NONROUTE_GROUND = 512;
        public const int EVENT_ACT_INIT_NONROUTE_AIR = 1024;
        public const int EVENT_ACT_INIT_BADTIME = 2048;
        public const int EVENT_ACT_INIT_RAIN = 4096;
        public const int EVENT_ACT_INIT_FEVER = 8192;
        public const int EVENT_ACT_INIT_REGULARBONUS = 16384;
        public const int EVENT_ACT_INIT_CLERK = 32768;
        public const int EVENT_ACT_OPENMENU_SPECIAL = 65536;
        public const int EVENT_ACT_INIT_CUSTOMER = 131072;
        public const int EVENT_ACT_INIT_SALE = 262144;
        public const int EVENT_ACT_SELECT_NONCLERK = 524288;
        public const int EVENT_ACT_INIT_REQUEST = 1048576;
        public const int EVENT_ACT_NOTINVEST_RATE = 2097152;
        public const int EVENT_ACT_NOCLERK = 4194304;
        public const int EVENT_ACT_INIT_NOROUTETENANT = 8388608;
        public const int EVENT_ACT_INIT_SCCESSSERVICE = 16777216;
        public const int EVENT_ACT_INIT_UNDERG = 268435456; // = 1 << 28
        public const int EVENT_ACT_INIT_CLERK_SELECT = 33554432;
        public const int EVENT_ACT_RANKUP_PUMPKIN = 67108864;
        /// <summary>
        /// Bit 27 of flg_eventAct.
        /// </summary>
        public const int EVENT_ACT_RANK_UNDERPRIRANK = 134217728; // = 1 << 27
        /// <summary>
                                                                          /// ゲーム画面利用の説明
                                                                          /// </summary>
        public const int EVENT_ACT2_INIT_SDEVELOP = 1;
        /// <summary>
        /// Bits 0 through 24 of flg_eventAct2, one per constant. Update_week sets EVENT_ACT2_ADVER0
        /// the first time an advertising run gives a zero percent gain, so the talk 90 hint appears
        /// only once.
        /// </summary>
        public const int EVENT_ACT2_INIT_FALSE_SERVICE = 2;
        public const int EVENT_ACT2_INIT_SELECT_OUT = 4;
        public const int EVENT_ACT2_INIT_LVUP = 8;
        public const int EVENT_ACT2_INIT_ADVER = 16;
        public const int EVENT_ACT2_INIT_FALSE_GOAL = 32;
        public const int EVENT_ACT2_INIT_SPFLOOR_D = 64;
        public const int EVENT_ACT2_INIT_RANKUP = 128;
        public const int EVENT_ACT2_INIT_BONUS = 256;
        public const int EVENT_ACT2_ADVER0 = 512;
        public const int EVENT_ACT2_REQUEST_BUS = 1024;
        public const int EVENT_ACT2_REQUEST_ESCALATOR = 2048;
        public const int EVENT_ACT2_REQUEST_ELEVATOR = 4096;
        public const int EVENT_ACT2_CANNOT_RANKUP = 8192;
        public const int EVENT_ACT2_GO_1STAR = 16384;
        public const int EVENT_ACT2_GO_1STAR2 = 32768;
        public const int EVENT_ACT2_INIT_RANKING = 65536;
        public const int EVENT_ACT2_INIT_REGULAR = 131072;
        public const int EVENT_ACT2_RBONUS_FREND = 262144;
        public const int EVENT_ACT2_RBONUS_MONEY = 524288;
        public const int EVENT_ACT2_RBONUS_HEART = 1048576;
        public const int EVENT_ACT2_RBONUS_TENANT = 2097152;
        public const int EVENT_ACT2_TORANKUP_MIN = 4194304;
        public const int EVENT_ACT2_CAN_CHANGECLERK = 8388608;
        public const int EVENT_ACT2_CHANGE_T = 16777216;
        /// <summary>
                                         /// 実績によるBonusForm
                                         /// </summary>
        public const int EVENT_ACT3_INIT_SPFLOOR = 1;
        /// <summary>
        /// Bits 0 through 22 of flg_eventAct3. They guard one-time AppData.ExecEvent calls such as
        /// the 1000th customer, the tenth lost item, the first fever and the first deep recession.
        /// </summary>
        public const int EVENT_ACT3_INIT_TICOME_500OVER = 2;
        public const int EVENT_ACT3_INIT_TICOME_5000OVER = 4;
        public const int EVENT_ACT3_CUSTOMER1000 = 8;
        public const int EVENT_ACT3_BUILD_BUS = 16;
        public const int EVENT_ACT3_BUILD_STATION = 32;
        public const int EVENT_ACT3_BUILD_HELI = 64;
        public const int EVENT_ACT3_INIT_BADBUSINESS = 128;
        public const int EVENT_ACT3_INIT_LOSTITEM = 256;
        public const int EVENT_ACT3_INIT_FEVER = 512;
        public const int EVENT_ACT3_INIT_QUALITY100 = 1024;
        public const int EVENT_ACT3_INIT_TOPIC200 = 2048;
        public const int EVENT_ACT3_INIT_REGI100 = 4096;
        public const int EVENT_ACT3_INIT_LV10TENANT = 8192;
        public const int EVENT_ACT3_BUILD_MOVIE = 16384;
        public const int EVENT_ACT3_BUILD_HOSPITAL = 32768;
        public const int EVENT_ACT3_BUILD_AQUARIUM = 65536;
        public const int EVENT_ACT3_BUILD_CAJINO = 131072;
        public const int EVENT_ACT3_BUILD_PURANETA = 262144;
        public const int EVENT_ACT3_BUILD_COVINI = 524288;
        public const int EVENT_ACT3_BUILD_SERVICECOUNTER = 1048576;
        public const int EVENT_ACT3_REGULARNUM88 = 2097152;
        public const int EVENT_ACT3_RANKING1 = 4194304;
        /// <summary>
        /// デパートをオープンしているかどうか
        /// </summary>
        public const int GAME_OPEN_AREAAPART = 1;
        /// <summary>
        /// Bits of flg_game. DepartRankUp sets GAME_OPEN_SALE the first time depart_lv reaches 2
        /// and shows the notice for the new SALE menu.
        /// </summary>
        public const int GAME_OPEN_BUYTENANT = 1 << 1;
        public const int GAME_OPEN_SALE = 1 << 2;
        public const int GAME_OPEN_CLERK = 1 << 3;
        public const int GAME_RANK_TOP = 1 << 4;
        //new
        public const int NEWMARK_APARTAREA = 1;
        /// <summary>
        /// Bits of flg_newMark. NewGame clears the clerk-change and advertising marks. DepartRankUp
        /// turns the advertising mark on at every rank up to level 4, and also sets the SALE mark
        /// at level 2.
        /// </summary>
        public const int NEWMARK_BUYTENANT = 1 << 1;
        public const int NEWMARK_CHANGECLERK = 1 << 2;
        public const int NEWMARK_ADVERTISE = 1 << 3;
        public const int NEWMARK_SALE = 1 << 4;
        public const int NEWMARK_SPFLOOR = 1 << 5;
        public const int ADVER_TIRASHI = 0;
        public const int ADVER_NET = 1;
        public const int ADVER_CAR = 2;
        public const int ADVER_BALOON = 3;
        public const int ADVER_TV = 4;
        public const int ADVER_NUM = 5;
        //ランキング更新のフレーム数
        public const int NEXTRANKING_TIME = 18360;
        //住民獲得営業pt
        public const int CPOINT_ENDMONEY = 0;
        /// <summary>
        /// Row indices into clear_point, filled by SetClearPoint; CPOINT_END equals the row count,
        /// 5.
        /// </summary>
        public const int CPOINT_NUMREGULAR = 1;
        public const int CPOINT_COMENUM = 2;
        public const int CPOINT_GETHEARTNUM = 3;
        public const int CPOINT_DISCOVER_TENANT = 4;
        public const int CPOINT_END = 5;
        //新規獲得営業pt
        public const float MULTI_ENDMONEY = 0.1f; //1000で100pt
        public const float MULTI_NUMREGULAR = 1000.0f; //1で1000pt
        public const float MULTI_COMENUM = 10.0f; //1で10pt
        //遊びにくるhrtを獲得した回数
        public const float MULTI_GETHEARTNUM = 10.0f; //1で10pt
        public const float MULTI_DISCOVER_TENANT = 1000.0f; //1で1000pt
        //PlayerData用SPTenantId
        private const int SP_TENANT_BUS = 6;
        private const int SP_TENANT_STATION = 7;
        private const int SP_TENANT_TENBOUDAI = 66;
        private const int SP_TENANT_PURANETA = 84;
        private const int SP_TENANT_HELI = 8;
        private const int SP_TENANT_LIVE = 82;
        private const int SP_TENANT_MUSIAM = 83;
        private const int SP_TENANT_BAKEN = 81;
        private const int SP_TENANT_FUDOU = 79;
        private const int SP_TENANT_BUSSAN = 76;
        private const int SP_TENANT_OKUGAI = 72;
        private const int SP_TENANT_CAJINO = 85;
        private const int SP_TENANT_MOVIE = 17;
        private const int SP_TENANT_HOSPITAL = 33;
        private const int SP_TENANT_AQUA = 38;
        private const int SP_TENANT_BORING = 46;
        private const int SP_TENANT_SENTOU = 47;
        #endregion
        #region フィールド値
        /// <summary>
        /// Set from AppData.GetInstance() in the constructor. Every table size used by the methods
        /// (chip models, services, floors, customers, clerks) is read through it.
        /// </summary>
        public AppData apdat_;
        /// <summary>
        /// Backing field of GetInstance(). It is created on the first call, and the methods here
        /// never replace it.
        /// </summary>
        private static PlayerData instance = null;
        #region 建物系
        /// <summary>
        /// Static building counts, written first by Serialize and read first by Deserialize.
        /// Because they are static, all PlayerData objects share them.
        /// </summary>
        public static int now_HNNum = 12;
        public static int now_BFNum = 0;
        public static int now_FNum = 4;
        #endregion
        #region デパート
        public int num_heart; //ハート数
        /// <summary>
        /// Total of all hearts ever gained. AddHeart adds the full value even when num_heart is
        /// capped at 9999, and SetClearPoint scores each heart at 10 points.
        /// </summary>
        public int getNum_heart; //累計うまれたハート
        public int now_departRank; //現在のデパートランキング
        public int pri_departRank; //もとのデパートランキング
        /// <summary>
        /// The four chipModel_ arrays run parallel to apdat_.chipModels_K_. They stay null until
        /// NewGame or Deserialize allocates them with that table's length. Serialize writes them
        /// with the same length, so a save can only be read back with a table of the same size.
        /// </summary>
        public int[] chipModel_haveNum; //在庫数
        public bool[] chipModel_find; //発見されたチップ設計書
        public bool[] chipModel_store; //発見され以降現在地に売っている店が存在するか？
        public bool[] chipModel_discoverRareItem; //	一度絶滅したことがあるか？
        /// <summary>
        /// Update_year resets this count to 0 at each year change. numCustomer_allTime is not reset
        /// by these methods, and CntCustomerAllTime uses it for the 1st and 1000th customer events.
        /// </summary>
        public int numCustomer_year; //年間来客数
        public int numCustomer_allTime; //全体来客数　くるたびにカウント
        /// <summary>
        /// Holds four rank-up conditions: income, tenant count, regular customers and a required
        /// tenant. Ch_monthRankUp only ever sets entries to true, so a condition stays met once it
        /// is met.
        /// </summary>
        public bool[] flg_rup = new bool[4]; //次の１★までの条件
        /// <summary>
        /// Department rank level, 0 to 5. NewGame sets it to 0, and DepartRankUp raises it and caps
        /// it at 5. Level 5 stops the rank-up nag in Update and skips the checks in Ch_monthRankUp.
        /// </summary>
        public int depart_lv; //ランクレベル
        /// <summary>
        /// Index into apdat_.ranking_eva used by GetDepartRanking, which clamps it to the last
        /// entry. A value of 4 also lowers that method's scale top to 93.
        /// </summary>
        public int ranking_step; //すすんでいるランキングリスト
        public int depart_topMonthIncome; //デパートの最高月間収入
        /// <summary>
        /// Customers per month, indexed by the month slot save_.ints[2]. Update_month clears the
        /// entry of the current month slot.
        /// </summary>
        public int[] depart_month_numCostomer = new int[12]; //12月の顧客
        /// <summary>
        /// Indexed [year][REPORT_ category][month][0 for plus, 1 for minus]. Year 0 is the current
        /// year and year 1 the previous one, because Update_year copies row 0 into row 1 and then
        /// zeroes row 0. When the month slot is 0, Update_month reads [1][REPORT_TENANT][11][0] as
        /// the tenant income of the last month of the previous year.
        /// </summary>
        public int[][][][] player_income = java.util.JTool.MakeArray<int[][][][]>(new int[] {
        2,
        6,
        12,
        2
    }); //[年][種別][月][0=プラス　1=マイナス]
        public int[] depart_benefit_month = new int[12];
        #endregion
        #region デパート人気ｐｔ
        /// <summary>
                                                 /// ランキング順位を出すための要素
                                                 /// </summary>
        public int depart_charm; //魅力 0～
        /// <summary>
        /// Sum of every tenant's GetTopic() from SetDapartData. GetInitDepartPopularPoint divides
        /// it by the developed map area to set popularity after a fever.
        /// </summary>
        public int depart_topic; //話題性 0～
        public int depart_serving; //接客 0～
        public int depart_romance; //暮らし夢 0～
        public int depart_upkeep; //維持費 0～
        public int depart_averageIncome; //平均収入 0～
        public int depart_numRegular; //直近の常連数 0～
        public int depart_userNum; //累計利用者数 0～
        //プレイヤデータ
        //デパート人気ｐｔの表示用　ヒコ棒線ゲージ
        //上半分　テナントの種類別割合評価　0＝散歩　1＝休憩　2＝飲食　3＝買物　4＝食品　5＝サービス
        public int[] depart_kindPoint = new int[7];
        /// <summary>
        /// Each kind's percent of the total kind points, computed with integer division, so the
        /// entries can add up to less than 100. Index 6 stays 0.
        /// </summary>
        public int[] depart_kindParsent = new int[7];
        /// <summary>
        /// Per-kind weight, 100 / (number of chip models of that kind), set by SetTenantKindRate.
        /// It is null until that method runs, and SetTenantKindPoint reads it.
        /// </summary>
        public float[] tenantKind_rate;
        /// <summary>
        /// Static popularity meter. Cal_departSalePoint adds to it and starts a fever once it
        /// reaches GetFeverPoint(). When the fever ends, Update resets it through
        /// GetInitDepartPopularPoint. NewGame starts it at half the fever point.
        /// </summary>
        public static int depart_popularPoint; //デパートの持っている人気 反映アニメが終了したら初めて数値が変化する値
        public int depart_feverNum; //フィーバー回数
        /// <summary>
                                   /// 地域シェア
                                   /// 0・1・2 BOULDER・SAKURA・ROD
                                   /// </summary>
        public int[] depart_share = new int[3];
        //フィーバー関連
        public int flg_fever;
        /// <summary>
        /// Static frame counter of the running fever. Update counts it up while flg_fever is 1, and
        /// it is reset to 0 when a fever starts and when it ends.
        /// </summary>
        public static int fever_cnt;
        public bool flg_serviceDevelopSccess;
        #endregion
        #region 環境
        //--景気
        public int business_value; //景気　０～１００
        /// <summary>
        /// Economy target. Update_business draws it inside a 20-wide band chosen relative to the
        /// current band, and business_v is the weekly step toward it.
        /// </summary>
        public int business_goalValue; //景気の目標値
        public int business_week; //景気変動用　残りのweek
        /// <summary>
        /// Weekly change added to business_value, computed as (goal − value) / weeks with integer
        /// division. It is reset to 0 whenever the value hits a clamp bound.
        /// </summary>
        public int business_v; //景気変動用　週の変動量
        public int businessValue_middleWindow; //景気　０～１００ぶちぬきように用意した景気
        public int[] business_changeTarget = new int[5];
                                               //--天候
        private string[] WEATHER_COMMENT_RAIN = new string[] {
        "今月は雨模様です。",
        "今月はぽつぽつ雨です。",
        "今月は大雨です。"
    };
        private string[] WEATHER_COMMENT_SNOW = new string[] {
        "今月は雪ですね。",
        "今月は吹雪そうです。"
    };
        public int now_weather;
        /// <summary>
        /// Weather chosen in advance by ChangeWeather. That method may turn rain into snow for a
        /// winter month, or into cloud during the first two years.
        /// </summary>
        public int next_weather;
        #endregion
        #region 在庫情報
        public int[] item_numHave; //現在のアイテム在庫
        public bool[] item_numFind; //発見されたアイテム
        public bool[] item_store; //発見され以降現在地に売っている店が存在するか？
        public bool[] spFloor_numFind; //発見された出店場所
        public bool[] spFloor_numExist; //営業中の出店場所
        public bool[] spFloor_numBuild; //建設中の出店場所
        public bool[] spFloor_store; //発見され以降現在地で出店用地に出店したことがあるか？
        public bool[] customer_find; //発見された顧客
        public bool[] clerk_find; //発見された店長
        #endregion
        #region 店長データ
        /// <summary>
        /// Four clerk slots, each holding a clerk table index or CLERK_ID_NONE. GetClerkIdFromFloor
        /// maps floors 13–16 to slot 0, 9–12 to slot 1, 5–8 to slot 2 and every other floor to slot
        /// 3.
        /// </summary>
        public int[] clerk_id = new int[4]; //店長　-1 いない　0　1　2　今のところ
        public int[] temp_oldClerkId = new int[4];
        #endregion
        #region 外回り中の住人
        /// <summary>
        /// Three popup slots that Regist_departEfPUp reuses in ring order. The JampObj entries stay
        /// null until NewGame or Deserialize creates them.
        /// </summary>
        public game_kasa.JampObj[] depart_efPup = new game_kasa.JampObj[DEPART_EFPUP_NUM]; //売上欄から流れるアニメ用
        public bool[] depart_efPup_flgExist = new bool[DEPART_EFPUP_NUM]; //flg_exist
        public int[] depart_efPup_cnt = new int[DEPART_EFPUP_NUM]; //ComeData用 cnt
        public int[] depart_efPup_value = new int[DEPART_EFPUP_NUM]; //ComeData用 value
        /// <summary>
        /// Next popup slot to overwrite, advanced modulo DEPART_EFPUP_NUM, so a fourth popup
        /// replaces the oldest one.
        /// </summary>
        public int depart_efPup_index; //	PUPPUP要素用
        #endregion
        #region 天候
        /// <summary>
        /// Weights for drawing the next month's weather, indexed by WEATHER_SUN, WEATHER_CLOUD and
        /// WEATHER_RAIN. ChangeWeather shifts them after each draw, and Serialize saves them.
        /// </summary>
        public int[] nowWeather_point = new int[] { 2500, 100, 50 }; //　来月の天候用
        #endregion
        #region middlewindow
        public bool flg_middleWindow; //中道具表示
        public int cnt_middleWindow; //中道具カウント table
        public int mode_middleWindow; //	中道具モード
        public int[] middleWindow_animeTime = {
        20,
        50,
        90,
        100,
        155,
        10,
        95
    }; //中道具終了animeのtime
        public int[][] business_valueData = JTool.MakeArray<int[][]>(new int[] { 48, 2 }); //景気を決める　週　2
        /// <summary>
        /// Cumulative thresholds for Update_business. A roll below 7, 19, 59, 84 or 100 picks index
        /// 0 to 4, which moves the goal band by −2 to +2 bands of 20. Without correction, the
        /// chances are 7, 12, 40, 25 and 16 percent. A positive business_revise widens the roll and
        /// raises the last two thresholds by the same amount.
        /// </summary>
        private int[] BUSINESS_NEXTRANK_RATE = new int[] {
        7,
        19,
        59,
        84,
        100
    };
        #endregion
        #region チェーンイベント
        /// <summary>
        /// Repeating jump timer. Each time its Update reports true, PlayerData.Update advances
        /// tBonus_jampCnt through 0 to 4. Both values are serialized.
        /// </summary>
        public game_kasa.JampObj tBonus_jamp = new game_kasa.JampObj(0, 30000, 5, 8);
        //100ハートTBonusフォームカウント
        public int tBonus_jampCnt;
        //ライバル
        public int rival_cnt;
        public int rival_cntWeek;
        public int rival_mode;
        public int rival_id;
        //ｃＭに流すためのイベントフラグ、２などはチュートリアルが複数あるので
        public int flg_eventAct;
        /// <summary>
        /// flg_eventAct, flg_eventAct2 and flg_eventAct3 hold the EVENT_ACT, EVENT_ACT2 and
        /// EVENT_ACT3 bits and are saved as plain ints.
        /// </summary>
        public int flg_eventAct2;
        public int flg_eventAct3;
        //ゲーム中に発生するモードのフラグ
        public int flg_game;
        //新規メニューの検出対象となるフラグ
        public int flg_newMark;
        //宣伝の利用状況
        public bool[] flg_adverUse = new bool[5];
        #endregion
        #region 次にランクupが近い時の催促用カウント
        /// <summary>
        /// Countdown, in the add units passed to Update, before the rank-up nag forms appear.
        /// DepartRankUp sets it to NEXTRANKING_TIME (18360) below level 5 and to 0 at level 5.
        /// </summary>
        public int nextRank_cnt; //ランクが動いた回数
        public bool flg_nextRankWatch; //ランクアップ催促フォームを出したか？
        #endregion
        #region GameProject 床と常駐の数
        public int num_stair; //常駐数
        public int num_escalator; //常駐数
        public int num_elevator; //常駐数
        #endregion
        #region 花火エフェクト
        public game_kasa.EffectObj[] ef_firework; //花火演出用エフェクト
        /// <summary>
        /// Size of the ef_firework pool. Each SetEf_fireWork or SetEf_fireWork2 call fills two
        /// consecutive slots, so up to seven firework pairs can play before the ring index wraps
        /// onto older ones.
        /// </summary>
        public const int MAX_EF_FIREWORK = 14;
        /// <summary>
        /// 花火点火番号
        /// </summary>
        public int ef_firework_index;
        #endregion
        #region　他ＤＡＴＡ
        public int eva_income; //debugrecord用 total収入
        public int eva_numTenant; //	debugrecord用 numタナント
        public int eva_numFindSpFloor; //	debugrecord用 num開かれた出店場
        public int eva_order; //	debugrecord用 順位
        public long[][] clear_point = JTool.MakeArray<long[][]>(new int[] {
        5,
        2
    });
        #endregion
        /// <summary>
        /// Carried-over correction for the economy roll in Update_business. It grows while the
        /// economy stays in the two lowest bands, shrinks in the two highest, and returns to 0 in
        /// the middle band. It is not serialized.
        /// </summary>
        private int business_revise;
        public long ranking_point;
        //property of Depart Ranking
        public static readonly string[] TOPIC_STR = new string[] {
        "微妙",
        "低い",
        "ふつう",
        "高い",
        "最高",
        "極上"
    };
        /// <summary>
        /// Lost items counted by CntLostItem. It is neither written by Serialize nor read by
        /// Deserialize.
        /// </summary>
        private int num_lostItem;
        /// <summary>
        /// TenantData objects of the department, added and removed through SetTenantData and
        /// RemoveTenantData. Most per-tenant loops in the methods iterate over it.
        /// </summary>
        public java.util.Vector tenantData_v = new java.util.Vector();
        /// <summary>
        /// Chip model ids, stored as JInteger, in discovery order. DiscoverTenant appends or
        /// inserts at the front depending on category, LostTenant removes category 2 entries, and
        /// Serialize writes the list's size before the ids.
        /// </summary>
        public java.util.Vector getModelOrder_v = new java.util.Vector(); //入手した順番をやるためのベクトル
        /// <summary>
        /// Chip models of kind 5 in table order, rebuilt by CreateEquipBuildV. GetEquipBuildModel
        /// and GetEquipBuildIndex depend on that order.
        /// </summary>
        public java.util.Vector equipBuild_v = new java.util.Vector(); //設備建物けんさく用たんた
        internal int UP_TIME = 22; //花火を上空で開かせるためのスキップタイム
                                   //////////////////////////////////////売上用//////////////////////////////////////
        public static readonly int[][] SALE_ADDVALUE = new int[][] {
        //0　サクラ建設誘致　12月末に売上
        new int[] {
            1000,
            800,
            600,
            400,
            200
        },
        //1　取壊し条約
        new int[] {
            -300,
            -300,
            -300,
            -300,
            -300
        },
        //2　常連市民　　常連数
        new int[] {
            500,
            500,
            500,
            500,
            500
        },
        //3　季節SALE
        new int[] {
            3000,
            2500,
            2000,
            1500,
            1000
        },
        //4　出店用硬貨発見　新規出店場所出現で最大
        new int[] {
            100,
            100,
            100,
            100,
            100
        },
        //5　地域限質　指定住人の反映数
        new int[] {
            300,
            250,
            200,
            150,
            100
        },
        //6　月末対決
        new int[] {
            1000,
            500,
            100,
            -300,
            -500
        }
    };
        /// <summary>
        /// Values for the monthly showdown (SALEPID_MONTH), chosen by Cal_departSalePoint. Row 1 is
        /// used in the eighth month and row 2 in the twelfth, and the column is the economy rank.
        /// </summary>
        private static readonly int[][] PARAM_SALE = new int[][] {
        new int[] {
            2000,
            1500,
            1000,
            800,
            600
        },
        new int[] {
            2500,
            1850,
            1200,
            1000,
            800
        },
        new int[] {
            3000,
            2250,
            1500,
            1250,
            1000
        }
    };
        /// <summary>
        /// GetFeverPoint returns INIT + ADD × depart_feverNum, capped at MAX. With 20000, 0 and
        /// 20000, the result is 20000.
        /// </summary>
        public static int DEPART_FEVERP_INIT = 20000; //デパートPUPの初期値
        public static int DEPART_FEVERP_ADD = 0; //デパートPUPの加算値
        public static int DEPART_FEVERP_MAX = 20000; //デパートPUPの最大値
        /// <summary>
        /// Closing time, encoded as week × 100 + percent of the week. 325 means week slot 3 at 25
        /// percent of its 10800 time units, which ChReturnHour checks.
        /// </summary>
        public static int RETURNHOUR = 325;
        public static int RETURNHOUR_ENTRANCE = 260;
        //いじってはいけないよ
        public static readonly string[][] BUSINESS_COMMENT = new string[][] {
        new string[] {
            "大不況です…",
            "じっと耐えましょう。"
        },
        new string[] {
            "世間は不況の様です。",
            "影響がでそうです。"
        },
        new string[] {
            "景気はそこそこです。",
            "普通にいきましょう。"
        },
        new string[] {
            "景気は好景気です。",
            "強気にいきましょう。"
        },
        new string[] {
            "景気は絶好調。",
            "街はバブル気分です。"
        }
    };
        public static int NUM_AREABLOCK = 16; //素材置き台の数
        public static int WEATHER_SPEED_CLOUD = 20; //くもり変動変数
        public static int WEATHER_SPEED_RAIN = 6; //雨変動変数
        public static int WEATHER_SPEED_SNOW = 20; //snow変動変数
        /// <summary>
        /// Per-draw weight shifts for sun, cloud and rain in ChangeWeather. The drawn kind loses
        /// twice its rate, and the other two each gain their own rate.
        /// </summary>
        public static readonly int[] NOWWEATHER_RATE = new int[] {
        70,
        20,
        10
    };
        //宣伝 0～4=景気ランク別の効果　5=費用　6=種類
        public static readonly int[][] ADVER_VALUE = new int[][] {
        new int[] { 500, 450, 400, 200, 70, 10, 0 },
        new int[] { 600, 500, 450, 200, 70, 45, 1 },
        new int[] { 700, 650, 500, 200, 200, 320, 2 },
        new int[] { 900, 700, 500, 500, 200, 500, 3 },
        new int[] { 1000, 1000, 1000, 1000, 1000, 1200, 4 }
    };
        public static readonly string[] ADVER_NAME = new string[] {
        "ﾁﾗｼ配布",
        "ﾈｯﾄ広告",
        "宣伝CAR",
        "ｱﾄﾞﾊﾞﾙｰﾝ",
        "TVCM"
    };
        public static readonly string[] ADVER_EXPLAIN = new string[] {
        "ﾁﾗｼによる宣伝",
        "ﾈｯﾄによる宣伝",
        "宣伝CARを利用して宣伝",
        "ｱﾄﾞﾊﾞﾙｰﾝを利用して宣伝",
        "TVCMを利用して宣伝"
    };
        public static int DEPART_EFPUP_DIS = 80000;
        /// <summary>
        /// Popup phases in frames. A popup is hidden before frame 5, rises until frame 9, and is
        /// held no lower than the base line until frame 15. It then rests at the base line until it
        /// is removed at frame 31.
        /// </summary>
        public static int[] DEPART_EFPUP_TIME = new int[] { 5, 9, 15, 31 };
        #endregion
    }
}

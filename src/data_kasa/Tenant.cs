/*
 * Holds the state of one map cell, addressed by house_number and floor. The cell can carry a
 * tenant chip in body slot 0 and a stair or escalator chip in body slot 1, and a body spanning
 * several cells is owned by the cell whose address equals body_x/body_y. Update runs each tick: it
 * counts down construction, fires one-time events when a build finishes, and advances the
 * speech-bubble and money-popup animations. The Draw methods read that state and either draw
 * directly or queue sprites through frmTest_.InsertGameObject. Build and Destruct swap chips and
 * then have Map recompute depart_setup. Saving is two-pass: Serialize/Deserialize move the plain
 * fields, then Serialize2/Deserialize2 move the attached elevator, entrance or TenantData.
 */
using kairo.unity.ui;
using kairo.unity.util;

using main;
using game_kasa;

using java.io;


namespace data_kasa
{
	/// <summary>
	/// 店舗.
	/// </summary>
	public class Tenant
	{
		//-- PlayerData側から使用する.

		/// <summary>
		/// 店舗　 ChipModel 種別.
		/// </summary>
		public const int ID_TENANT = 0;

		/// <summary>
		/// 階段　 ChipModel 種別.
		/// </summary>
		public const int ID_STEP = 1;

		/// <summary>
		/// ルート.
		/// </summary>
		public const int ID_ROUTE = 2;

		/// <summary>
		/// Full scale of the construction animation in Draw_activeObj. It is also the
		/// cnt_shutterFukidashi value at or above which Draw_tf hides the closed-shop bubble.
		/// </summary>
		public const int CONSTRUCTION_MAX = 60;

		//-- 店舗構造用

		//-- テナント情報
		public const int TENANT_ID_ROUTE = 0;
		public const int TENANT_ID_STAIRS1 = 1;
		public const int TENANT_ID_STAIRS2 = 2;

		/// <summary>
		/// エスカレーター.
		/// </summary>
		public const int TENANT_ID_ESCALATOR = 3;
		/// <summary>
		/// エレベーター.
		/// </summary>
		public const int TENANT_ID_ELEVATOR = 4;

		/// <summary>
		/// バス.
		/// </summary>
		public const int TENANT_ID_BUS = 6;
		/// <summary>
		/// 駅.
		/// </summary>
		public const int TENANT_ID_STATION = 7;
		/// <summary>
		/// ヘリコプター.
		/// </summary>
		public const int TENANT_ID_HELI = 8;

		/// <summary>
		/// 映画館.
		/// </summary>
		public const int TENANT_ID_MOVIE = 17;
		/// <summary>
		/// 病院.
		/// </summary>
		public const int TENANT_ID_HOSPITAL = 33;
		/// <summary>
		/// 水族館.
		/// </summary>
		public const int TENANT_ID_AQUARIUM = 38;
		/// <summary>
		/// カジノ.
		/// </summary>
		public const int TENANT_ID_CAJINO = 85;
		/// <summary>
		/// プラネタリウム.
		/// </summary>
		public const int TENANT_ID_PURANETA = 84;
		/// <summary>
		/// コンビニ.
		/// </summary>
		public const int TENANT_ID_CONVINI = 36;
		/// <summary>
		/// サービスカウンター.
		/// </summary>
		public const int TENANT_ID_SERVICECOUTER = 28;


		//-- 種別
		public const int TYPE_TENANT = 0;
		/// <summary>
		/// Values compared against ChipModel.type_. Draw tests elevators against the literal 4,
		/// which equals TYPE_ELEVATOR.
		/// </summary>
		public const int TYPE_ROUTE = 1;
		public const int TYPE_STAIR = 2;
		public const int TYPE_ESCALATOR = 3;
		public const int TYPE_ELEVATOR = 4;
		public const int TYPE_ENTRANCE = 5;
		public const int TYPE_STATION = 6;
		public const int TYPE_BUS = 7;
		public const int TYPE_HELI = 8;
		public const int TYPE_ELSE = 9;

		//-- デバート.
		public const int DEPART_NORAML = 0x0;
		/// <summary>
		/// Bit flags combined in depart_setup, where zero means no trim at all. The trim draw
		/// methods also reuse DEPART_FLOORRIGHT (16) and DEPART_FLOORLEFT_ENTRANCE (32) as plain
		/// pixel offsets.
		/// </summary>
		public const int DEPART_ROOFTOP = 0x1;
		public const int DEPART_ROOFTOP_LEFT = 0x2;
		public const int DEPART_ROOFTOP_RIGHT = 0x4;
		public const int DEPART_FLOORLEFT = 0x8;
		public const int DEPART_FLOORRIGHT = 0x10;
		public const int DEPART_FLOORLEFT_ENTRANCE = 0x20;
		public const int DEPART_FLOORRIGHT_ENTRANCE = 0x40;
		public const int DEPART_FLOORLEFT_ENTRANCE_HALF = 0x80;
		public const int DEPART_FLOORRIGHT_ENTRANCE_HALF = 0x100;


		//-- 削除モード
		public const int DESTRUCT_MODE_ALL = 0;
		/// <summary>
		/// Modes for Destruct. 0 clears both chips and 1 clears the tenant together with its
		/// vehicles and data. 2 clears only the step and 3 leaves the cell untouched.
		/// </summary>
		public const int DESTRUCT_MODE_TENANT_ONLY = 1;
		public const int DESTRUCT_MODE_STEP_ONLY = 2;
		public const int DESTRUCT_MODE_NOTHING = 3;

		/// <summary>
		/// Number of procession entries written by Serialize and read by Deserialize. It must match
		/// the length of the procession array, which is 4.
		/// </summary>
		public const int MAX_PROCESSTION = 4;

		//-- 乗の数.
		public static int num_yokoSize = 0;
		public static int[] num_procession = { 2, 4, 4, 4, 4 };

		/// <summary>
		/// エレベーターの開始地点x.
		/// </summary>
		public static int[] eva_startLine_x = { 60, 38, 30, 30, 30 };

		/// <summary>
		/// エレベーターの終了地点x.
		/// </summary>
		public static int[] eva_endLine_x = { 90, 90, 90, 90, 90 };

		/// <summary>
		/// エレベーターの開始地点z.
		/// </summary>
		public static int[] eva_startLine_z = { 45, 45, 45, 45, 10 };

		/// <summary>
		/// エレベーターの終了地点z.
		/// </summary>
		public static int[] eva_endLine_z = { 55, 65, 65, 65, 55 };

		/// <summary>
		/// 線数横.
		/// </summary>
		public static int[] num_lineYoko = { 1, 4, 6, 8, 10 };

		/// <summary>
		/// 線数縦.
		/// </summary>
		public static int[] num_lineTate = { 1, 1, 1, 1, 1 };

		/// <summary>
		/// 入場位置.
		/// </summary>
		public static int[] eva_entrance = { 35, 35, 20, 20, 20 };

		/// <summary>
		/// 出口位置.
		/// </summary>
		public static int[] eva_exit = { 30, 25, 10, 10, 10 };

		/// <summary>
		/// Only the two-argument constructor assigns this. An instance built with the empty
		/// constructor must have it set before Update, any Draw method or Deserialize2 runs, since
		/// they all read through it.
		/// </summary>
		public AppData apdat_;

		//-- 店舗属性.

		/// <summary>
		/// 存在フラグ.
		/// </summary>
		public bool flg_exist;

		/// <summary>
		/// 店舗の階数.
		/// </summary>
		public int floor;

		/// <summary>
		/// 店舗の棟番号.
		/// </summary>
		public int house_number;

		/// <summary>
		/// 方向.
		/// </summary>
		public int direct;

		/// <summary>
		/// 建設の時間.
		/// </summary>
		public int construction_cnt;

		/// <summary>
		/// デパート構成.
		/// </summary>
		public int depart_setup;

		/// <summary>
		/// 接続地検査の容認.
		/// </summary>
		public bool ch_connectGround;

		/// <summary>
		/// When true, a finished build skips the first-construction talk event, and Draw_tf never
		/// shows the blinking icon 43 for this cell. It is saved and loaded with the cell.
		/// </summary>
		public bool ch_movingGround;

		/// <summary>
		///  bodyの矩形.
		/// </summary>
		public int[] body_x = new int[2];

		/// <summary>
		/// bodyの矩形.
		/// </summary>
		public int[] body_y = new int[2];

		/// <summary>
		/// bodyの矩形.
		/// </summary>
		public int[] size_yoko = new int[2];

		/// <summary>
		/// bodyの矩形.
		/// </summary>
		public int[] size_tate = new int[2];

		/// <summary>
		/// Ｚソート.
		/// </summary>
		public int[] procession = new int[4];

		/// <summary>
		/// チップモデル.
		/// </summary>
		public ChipModel chip_tenant;

		/// <summary>
		/// Model for body slot 1, a stair or escalator; null when the cell has no step.
		/// </summary>
		public ChipModel chip_step;

		/// <summary>
		/// Model ids kept beside the chip references so that a save can store them, with -1 meaning
		/// empty. Deserialize2 turns them back into references through apdat_.chipModels_K_.
		/// </summary>
		public int chip_tenantId;
		public int chip_stepId;

		public MovePoint move_point;

		/// <summary>
		/// Created here only by Deserialize2, for elevator chips. Draw_activeObj reads
		/// elevator.animeF for any elevator-type tenant, so such a cell needs this object set.
		/// </summary>
		public Elevator elevator;

		/// <summary>
		/// Created here only by Deserialize2, for entrance chips. Draw_activeObj reads
		/// entrance.animeF whenever the tenant chip has entrance type.
		/// </summary>
		public Entrance entrance;

		/// <summary>
		/// 持ち主.
		/// </summary>
		public TenantData tenantData;

		//--- 閉店とか休み.
		public bool flg_business;

		/// <summary>
		/// Zero together with flg_business false means the shutter is fully down. Values between
		/// zero and TenantData.SHUTTER_ANIME_TIME draw a partly lowered shutter in Draw_activeObj.
		/// </summary>
		public int cnt_shutter;

		/// <summary>
		/// Draw_tf compares this with 30 and CONSTRUCTION_MAX. Below 30 it picks bubble frame 0,
		/// from 30 to 59 frame 1, and from 60 up the closed-shop bubble is hidden.
		/// </summary>
		public int cnt_shutterFukidashi;

		//-------------------
		//-- 金額表示.　-----

		private const int NUM_MONEY = 5;

		/// <summary>
		/// The money popup keeps five parallel slots, each array using the same index. A slot holds
		/// an active flag, a tick counter, a start delay, a fixed-point height, a velocity, the
		/// amount and the amount as text.
		/// </summary>
		private int[] flg_money = new int[5];

		private int[] money_frame = new int[5];

		private int[] money_wait = new int[5];

		/// <summary>
		/// Y
		/// </summary>
		private int[] screen_py = new int[5];

		/// <summary>
		/// V
		/// </summary>
		private int[] screen_v = new int[5];

		/// <summary>
		/// 上昇の加速度.
		/// </summary>
		private int screen_a_up;

		/// <summary>
		/// Per-tick height change in the second phase: -MONEY_DOWN_DIS / MONEY_DOWN_TIME = -30000 /
		/// 6 = -5000. Every slot shares this value, and so does screen_a_up.
		/// </summary>
		private int screen_v_down;

		/// <summary>
		/// 金額情報.
		/// </summary>
		private int[] value = new int[5];

		/// <summary>
		/// 文字列.
		/// </summary>
		private string[] value_str = new string[5];

		/// <summary>
		/// Slot that Regist_money writes next. It wraps through 0..4, so a sixth popup overwrites
		/// the oldest one even if that popup is still showing.
		/// </summary>
		private int money_index;

		/// <summary>
		/// Heights use 10000 units per pixel. A popup starts 32 pixels above the tenant's bottom
		/// edge, rises 10 pixels over 6 ticks, drops 3 pixels over the next 6 ticks, then holds
		/// until its slot frees.
		/// </summary>
		public static int MONEY_INITPY = 320 * 1000;
		public static int MONEY_UP_DIS = 100 * 1000;
		public static int MONEY_UP_TIME = 6;
		public static int MONEY_DOWN_DIS = 30 * 1000;
		public static int MONEY_DOWN_TIME = 6;
		public static int MONEY_STOP_TIME = 22;
		public static int MONEY_NUM_FRAME = 12;
		public static int MONEY_WAIT = 14;

		//----------------------
		//-- ふきだし処理.

		/// <summary>
		/// fukidashi画像y
		/// </summary>
		public int tf_py;

		/// <summary>
		///.fukidashi vy
		/// </summary>
		public int tf_vy;

		/// <summary>
		/// fukidashi ay
		/// </summary>
		public int tf_ay;

		/// <summary>
		/// fukidashi　存在フラグ
		/// </summary>
		public int tf_flgExist;

		/// <summary>
		/// fukidashi　静止table 投下table.
		/// </summary>
		public int tf_index;

		/// <summary>
		/// fukidashi　画像id.
		/// </summary>
		public int tf_imgId;

		/// <summary>
		/// fukidashi　カウント.
		/// </summary>
		public int tf_cnt;

		/// <summary>
		/// fukidashi全体カウント　消えないためのやつ.
		/// </summary>
		public int tf_cntAll;

		/// <summary>
		/// Pending bubble requests, stored as FLG_FUKIDASHI_* bits. ChFukidashi starts one request
		/// at a time and clears its bit.
		/// </summary>
		public int flg_fukidashi;
		/// <summary>
		/// TF_ENDCNT caps a bubble at 140 ticks even if the tf_data rows would run longer.
		/// TF_NOROUTE_TIME is half the period of the idle icon blink in Draw_tf.
		/// </summary>
		public static int TF_ENDCNT = 140;
		public static int TF_NOROUTE_TIME = 20;

		//-----表示座標
		public int[] disp_pos = new int[2];

		/// <summary>
		/// Tick counter that Update advances and wraps to 0 before int.MaxValue. Update_tf resets
		/// it to 0 when a bubble ends, so the idle blink restarts in its hidden half.
		/// </summary>
		private int frame;

		/// <summary>
		/// Enables the build outlines in Draw_buildRect and Draw_activeObj, but only while system
		/// setting ints[12] equals 1.
		/// </summary>
		public bool flg_build;

		/// <summary>
		/// The caller sets this for one frame. Draw_activeObj draws the cursor outline and icon,
		/// then clears the flag, so it must be set again every frame to stay visible.
		/// </summary>
		public bool flg_hitCursor;

		public bool flg_inDisplay;

		public bool ch_movingGround_finish;

		public bool ch_moveRoute;

		public static int setIndex = 0;
		/// <summary>
		/// Bubble motion rows, indexed by the FUKIDASHI_ID_* columns: direction, motion kind,
		/// distance, ticks, then velocity and acceleration, which Regist_tf fills in. The table is
		/// static, so all tenants share the computed values. Only rows 0 and 1 are played because
		/// NUM_TF_POINT is 2. Row 0 rises 50000 units (5 pixels) over 20 ticks and row 1 holds for
		/// 18.
		/// </summary>
		public static int[][] tf_data = new int[][]{
			new int[]{ 0, 1, 50000, 20, 0, 0 },
			new int[]{ 2, 0, 0, 18, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 },
			new int[]{ 0, 0, 0, 	2, 0, 0 }
		};
		/// <summary>
		/// Bubble starting height, 150000 units, which is 15 pixels above dy.
		/// </summary>
		public static int tf_initPy = 150 * 1000;

		public const int FUKIDASHI_DIRECT_UP = 0;
		public const int FUKIDASHI_DIRECT_DOWN = 1;
		public const int FUKIDASHI_DIRECT_STOP = 2;

		/// <summary>
		/// Motion kinds picking which GameUtil pair (Stop, Return or Velocity) Regist_tf uses to
		/// derive each row's velocity and acceleration.
		/// </summary>
		public const int FUKIDASHI_MOVEHOW_VSTOP = 0;		//加速度なし
		public const int FUKIDASHI_MOVEHOW_VRETURN = 1;	//加速度あり
		public const int FUKIDASHI_MOVEHOW_VFIX = 2;

		public const int FUKIDASHI_ID_DIRECT = 0;
		public const int FUKIDASHI_ID_MOVEHOW = 1;
		public const int FUKIDASHI_ID_DIS = 2;
		public const int FUKIDASHI_ID_TIME = 3;
		public const int FUKIDASHI_ID_VY = 4;
		public const int FUKIDASHI_ID_AY = 5;

		/// <summary>
		/// Number of tf_data rows a bubble plays before Update_tf ends it.
		/// </summary>
		public const int NUM_TF_POINT = 2;

		/// <summary>
		/// Bits in flg_fukidashi. The same values are the ids passed to Regist_tf, which maps
		/// SPFLOOR, OPEN and COMPATIBLE to images 42, 41 and 45.
		/// </summary>
		public const int FLG_FUKIDASHI_SPFLOOR = 0x1;
		public const int FLG_FUKIDASHI_OPEN = 0x2;
		public const int FLG_FUKIDASHI_COMPATIBLE = 0x4;

		//-----


		public int temp_param1;
		public int temp_param2;
		public int temp_param3;

		//-- エフェクト
		/// <summary>
		/// ボーナス装備. 
		/// </summary>
		public EffectObj ef_equipBonus = new EffectObj();
		/// <summary>
		/// EF_EQUIPBONUS_OY sets the start height of the bonus effect icon. Elsewhere
		/// EF_EQUIPBONUS_TIME (15) is reused as the layer value for construction and trim sprites.
		/// EF_EQUIPBONUS_STOP_TIME (10) is reused as a 10-pixel upward shift for escalators and the
		/// level-up icon.
		/// </summary>
		public const int EF_EQUIPBONUS_OY = -6;
		public const int EF_EQUIPBONUS_DIS = 130000;
		public const int EF_EQUIPBONUS_TIME = 15;
		public const int EF_EQUIPBONUS_STOP_TIME = 10;

		/// <summary>
		/// スクリーンx,y.
		/// </summary>
		public Vector3D ef_screenPos = new Vector3D();

		/// <summary>
		/// Leaves apdat_ and move_point null and does not call Init, so procession keeps its
		/// default zeros rather than -1.
		/// </summary>
		public Tenant()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Tenant"/> class.
		/// 作成時に使用する.
		/// </summary>
		/// <param name="in_floor">In_floor.</param>
		/// <param name="in_house_number">In_house_number.</param>
		public Tenant( int in_floor, int in_house_number)
		{
			apdat_ = AppData.GetInstance();

			move_point = new MovePoint(in_house_number, in_floor);

			floor = in_floor;
			house_number = in_house_number;
			flg_exist = false;
			chip_tenant = null;
			depart_setup = 0;
			chip_tenantId = -1;
			chip_stepId = -1;
			// Starting at CONSTRUCTION_MAX keeps the closed-shop bubble hidden, since Draw_tf only
			// shows it below that value.
			cnt_shutterFukidashi = CONSTRUCTION_MAX;

			// Sets procession to -1 and clears the money slots and any active bubble.
			Init();
		}

		/// <summary>
		/// Called by the constructor and after every Destruct. It leaves the chips, body arrays,
		/// construction_cnt and depart_setup unchanged.
		/// </summary>
		public void Init()
		{
			for (int i=0; i<procession.Length; i++) 
			{
				procession[i] = -1;
			}
			for (int i=0; i<flg_money.Length; i++) 
			{
				flg_money[i] = 0;
			}

			tf_flgExist = 0;

		}

		/// <summary>
		/// Per-tick step. The countdown only runs while chip_tenant is set, so a cell that holds
		/// only a step never counts down here.
		/// </summary>
		public void Update()
		{

			//-- テナント建設.
			if(construction_cnt>0 && chip_tenant!=null){
				construction_cnt --;

				// The completion work below runs on the one tick the count reaches exactly zero,
				// so it happens once per build.
				if( construction_cnt==0){

					// Only the body's owning cell, and never an elevator, raises bubbles and
					// events. The other cells of a wide tenant only trigger the redraw.
					if( chip_tenant.type_!=TYPE_ELEVATOR && body_x[0]==house_number && body_y[0]==floor){
						flg_fukidashi = BitUtil.On(flg_fukidashi,FLG_FUKIDASHI_OPEN);
						if(chip_tenant != null){
							// COMPATIBLE is added when the floor equals any entry of like_floor. A
							// model with like_floor {2, 3} built on floor 3 gets both OPEN and
							// COMPATIBLE, and ChFukidashi then shows the two bubbles one after the
							// other.
							for(int i=0;i<chip_tenant.like_floor.Length;i++){
							if (floor == chip_tenant.like_floor [i])
							{
									flg_fukidashi = BitUtil.On(flg_fukidashi,FLG_FUKIDASHI_COMPATIBLE);
									break;
								}
							}
						}

						SpFloor.Ch_spFloorMain(this);

						//-- テナント建設！
						if (!BitUtil.Check(PlayerData.GetInstance().flg_eventAct, BitUtil.BIT23) && !ch_movingGround)
						{
							// Bit 23 of flg_eventAct records that talk form 72 has been pushed. It
							// therefore appears only for the first completed build that is not on
							// moving ground.
							PlayerData.GetInstance().flg_eventAct = BitUtil.On(PlayerData.GetInstance().flg_eventAct, BitUtil.BIT23);
							apdat_.Push(form.SubForm.MakeTalkForm(72, (string)null));
						}

						//-- 建設後アニメーション
						if (tenantData != null) { 
							ChipModel chip = chip_tenant;
							PlayerData pdat = PlayerData.GetInstance();
							if (chip.id_ == TENANT_ID_MOVIE) 
							{    // 映画館
								if (!BitUtil.Check(pdat.flg_eventAct3, BitUtil.BIT14))
								{
									pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, BitUtil.BIT14);
									apdat_.ExecEvent(21, apdat_.save_.strs[0]);
								}
							} 
							else if (chip.id_ == TENANT_ID_HOSPITAL) 
							{    // 病院
								if (!BitUtil.Check(pdat.flg_eventAct3, BitUtil.BIT15))
								{
									pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, BitUtil.BIT15);
									apdat_.ExecEvent(22, apdat_.save_.strs[0]);
								}
							} 
							else if (chip.id_ == TENANT_ID_AQUARIUM) 
							{    // 水族館
								if (!BitUtil.Check(pdat.flg_eventAct3, BitUtil.BIT16))
								{
									pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, BitUtil.BIT16);
									apdat_.ExecEvent(23, apdat_.save_.strs[0]);
								}
							} 
							else if (chip.id_ == TENANT_ID_CAJINO) 
							{    // カジノ
								if (!BitUtil.Check(pdat.flg_eventAct3, BitUtil.BIT17))
								{
									pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, BitUtil.BIT17);
									apdat_.ExecEvent(24, apdat_.save_.strs[0]);
								}
							} 
							else if (chip.id_ == TENANT_ID_PURANETA) 
							{    // プラネタリウム
								if (!BitUtil.Check(pdat.flg_eventAct3, BitUtil.BIT18))
								{
									pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, BitUtil.BIT18);
									apdat_.ExecEvent(25, apdat_.save_.strs[0]);
								}
							} 
							else if (chip.id_ == TENANT_ID_CONVINI) 
							{    // コンビニ
								if (!BitUtil.Check(pdat.flg_eventAct3, BitUtil.BIT19))
								{
									pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, BitUtil.BIT19);
									apdat_.ExecEvent(26, apdat_.save_.strs[0]);
								}
							} 
							else if (chip.id_ == TENANT_ID_SERVICECOUTER)
							{    // サービスカウンター
								if (!BitUtil.Check(pdat.flg_eventAct3, BitUtil.BIT20))
								{
									pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, BitUtil.BIT20);
									apdat_.ExecEvent(27, apdat_.save_.strs[0]);
								}
							}
						}
					}

					// Requests a full redraw on every completion, including non-owner cells and
					// elevators.
					apdat_.frmTest_.SetAllDraw();
				}
			}


			//-- ふきだし処理.
			ChFukidashi();

			//-- 処理.
			frame = (frame+1)%int.MaxValue;

			//-- エレベーター
			if (elevator!=null) {
				// Attached objects advance after the bubble check and frame tick, but before the
				// money and bubble animations.
				elevator.Update ();
			}

			//--入り口処理.
			if (entrance!=null){
				entrance.Update ();
			}

			//-- 金額処理.
			Update_money ();

			//-- ふきだし.
			Update_tf ();
		}

		/// <summary>
		/// 描画.
		/// </summary>
		/// <param name="g">.</param>
		/// <param name="dx">.</param>
		/// <param name="dy">.</param>
		/// <param name="address_x">.</param>
		/// <param name="address_y">.</param>
		public void Draw(Graphics g, int dx, int dy, int address_x, int address_y)
		{

			//-- 空の店.
			if (chip_tenant == null) 
			{
				// An empty cell draws blank image 20. Unless a build is running, it still falls
				// through to the trim drawn at the end.
				g.DrawImage (apdat_.resCom_.img [20], dx, dy);
			}

			//-- 建設中.
			if (construction_cnt > 0) 
			{
				//-- デパートパーツ描画.
				Draw_DepartPartsSide( g, dx, dy);
				//-- 屋上前面パーツ描画
				Draw_DepartPartsRoofTop( g, dx, dy);

				// During construction only the trim is drawn here; Draw_activeObj queues the
				// construction animation.
				return;
			}

			if (chip_tenant != null) 
			{
				//-- エレベーター
				if (chip_tenant.type_ == 4) 
				{
					// Elevators and entrances draw on every cell they cover. Other chips draw
					// their image only at the body's owning cell.
					apdat_.resCom_.seb [chip_tenant.seb_].DrawFrame (g, dx, dy, apdat_.resCom_.img, 0, -1);
				} 
				else if (chip_tenant.type_ == TYPE_ENTRANCE) 
				{						// 入口
					apdat_.DrawSeb (g, dx, dy, apdat_.resCom_.seb [4], apdat_.resCom_.img [48], 0);
				}
				else if (body_x [0] == address_x && body_y [0] == address_y)
				{
					if (chip_tenant.type_ != TYPE_TENANT) 
					{
						g.DrawImage (apdat_.resCom_.img [chip_tenant.img_], dx, dy);
					}
					else if (!flg_business && cnt_shutter == 0)
					{

						// In TestForm states 1 to 5, the shop image is drawn first and the shutter
						// is laid over it with render mode (1, 128, 127). In any other state only
						// the shutter strip is drawn.
						bool fla = form.TestForm.state_ == 1
							|| form.TestForm.state_ == 2
							|| form.TestForm.state_ == 3
							|| form.TestForm.state_ == 4
							|| form.TestForm.state_ == 5;
						if (fla) 
						{
							g.DrawImage (apdat_.resCom_.img [chip_tenant.img_], dx, dy);
							g.SetRenderMode (1, 128, 127);
						}

						//-- シャッター.
						for (int i = 0; i < size_yoko[ 0]; i++) 
						{
							// Shutter image 83 repeats once per 32-pixel cell of the body width.
							// With size_yoko[0] of 3 it draws at dx, dx+32 and dx+64.
							g.DrawImage (apdat_.resCom_.img [ 83], dx + (i*32), dy);
						}
						if (fla) {
							g.SetRenderMode ();
						}
					}
					else
					{
						g.DrawImage (apdat_.resCom_.img [chip_tenant.img_], dx, dy);
						if (tenantData != null && tenantData.sale_point > 0) 
						{
							// The marker is centred over the body, at 16 pixels per cell, and sits
							// 18 pixels down. It uses resCom2_ seb 36, taken through the value of
							// TENANT_ID_CONVINI.
							apdat_.DrawSeb (g, dx + (size_yoko[ 0] * 16), dy + 18,
								apdat_.resCom2_.seb[TENANT_ID_CONVINI], apdat_.resCom2_.img [67], 1);
						}
					}
					if (tenantData != null && tenantData.ChSlotRelease())
					{
						// Icon 93 sits 18 pixels in from the body's right edge and 3 pixels down.
						g.DrawImage (apdat_.resCom2_.img [93], dx + (size_yoko[ 0] * 32) - 18, dy + 3);
					}
				}
			}

			//-- デパートパーツ描画.
			Draw_DepartPartsSide (g, dx, dy);
			//-- 屋上前面パーツ描画.
			Draw_DepartPartsRoofTop (g, dx, dy);
		}

		/// <summary>
		/// 外枠枠描画.
		/// </summary>
		/// <param name="g">Screen主催.</param>
		/// <param name="dx">X座標.</param>
		/// <param name="dy">Y座標.</param>
		static public void Draw_buildRoad(Graphics g, ChipModel model, int dx, int dy)
		{
			// Placement preview for a route or elevator: the cell image, plus image 8 one tenant
			// height lower. Other types draw nothing.
			if (model.type_ == TYPE_ROUTE) 
			{
				g.DrawImage (AppData.GetInstance().resCom_.img [20], dx, dy);
				g.DrawImage (AppData.GetInstance().resCom_.img [8], dx, dy + Camera.MAP_SCREEN_TENANT_H);
			} 
			else if (model.type_ == TYPE_ELEVATOR)
			{
				AppData.GetInstance().resCom_.seb [4].DrawFrame (g, dx, dy, AppData.GetInstance().resCom_.img, 1, -1);
				g.DrawImage (AppData.GetInstance().resCom_.img [8], dx, dy + Camera.MAP_SCREEN_TENANT_H);
			}

		}

		/// <summary>
		/// ライン検査.
		/// </summary>
		/// <param name="g">Screen主催.</param>
		/// <param name="dx">X座標.</param>
		/// <param name="dy">Y座標.</param>
		/// <param name="id"> 0:四角 1:横線 2:縦線.</param>
		static public void Draw_buildRoadLine(Graphics g, int dx, int dy, int id)
		{

			// id 0 outlines the cell plus its passage in magenta. id 1 draws the top and bottom
			// edges in red and id 2 the left and right edges. Any other id draws nothing.
			if (id == 0) 
			{
				g.SetColor (Graphics.GetColorOfRGB (255, 0, 255));
				g.DrawRect (dx, dy, Camera.MAP_SCREEN_TENANT_W, Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN);
				return;
			}
			if (id == 1) 
			{
				g.SetColor (Graphics.GetColorOfRGB (255, 0, 0));
				g.DrawLine (dx, dy, dx+ Camera.MAP_SCREEN_TENANT_W, dy, 1);
				g.DrawLine (dx, dy+ (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN), dx+Camera.MAP_SCREEN_TENANT_W, dy+ (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN), 1);
				return;
			}
			if (id == 2) 
			{
				g.SetColor (Graphics.GetColorOfRGB (255, 0, 0));
				g.DrawLine (dx, dy, dx, dy+ (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN), 1);
				g.DrawLine (dx+Camera.MAP_SCREEN_TENANT_W, dy, dx+Camera.MAP_SCREEN_TENANT_W, dy+ (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN), 1);
				return;
			}

		}

		public void Draw_buildRect(Graphics g, int dx, int dy)
		{
			if (flg_build && apdat_.sysSave_.ints [12] == 1) 
			{
				// Two nested green outlines inside a 32-pixel cell, inset by one and two pixels.
				g.SetColor (Graphics.GetColorOfRGB (129, 195, 75));
				g.DrawRect (dx + 1, dy + 1, 29, 29);
				g.SetColor (Graphics.GetColorOfRGB (175, 247, 118));
				g.DrawRect (dx + 2, dy + 2, 27, 27);
			}
		}

		//---アクティブオブジェクト(バックログ用.)
		public void Draw_activeObj(Graphics g, int dx, int dy, int address_x, int address_y)
		{

			//-- 建設中.
			if(construction_cnt>0 && chip_tenant!=null){
				//-- アニメーション.
				int f = (int) GameUtil.RateConvert( (int)construction_cnt, (int)CONSTRUCTION_MAX, 0, 1, 4, true);
				// GameUtil.RateConvert scales construction_cnt against CONSTRUCTION_MAX into a
				// frame f between 1 and 4. The queued image is therefore one of 36 to 39.
				int img_id = 36+(f-1);
				apdat_.frmTest_.InsertGameObject(
					3, 
					chip_tenant.id_, 
					EF_EQUIPBONUS_TIME, 
					img_id, 
					0, 
					0, 
					dx, 
					dy, 
					false, 
					-1);
			}

			//-- オブジェクト処理.
			else if (chip_tenant != null) 
			{
				PlayerData pdat = PlayerData.GetInstance();

				//-- エレベーター.
				if (chip_tenant.type_ == TYPE_ELEVATOR) 
				{
					// Multiples of 4 in animeF count as stopped, so f of 0 queues nothing, while 1
					// to 3 choose the seb frame.
					int f = elevator.animeF % 4;
					if (f != 0) 
					{	// 止まっていない時
						apdat_.frmTest_.InsertGameObject(
							3, 
							chip_tenant.id_, 
							35, 
							chip_tenant.img_, 
							chip_tenant.seb_,
							f, 
							dx, 
							dy, 
							false, 
							-1);
					}
					// With flg_build and setting ints[12] equal to 1, a type-11 outline object is
					// queued at the cell as well.
					if (flg_build && apdat_.sysSave_.ints[12] == 1)
					{
						apdat_.frmTest_.InsertGameObject(
							11, 
							chip_tenant.id_, 
							35, 
							0, 
							0, 
							0, 
							dx, 
							dy, 
							false, 
							-1);
					}
				} 
				else if (chip_tenant.type_ == TYPE_ENTRANCE)
				{						// 入口
					// Same rule as the elevator: entrance frames are only queued while animeF is
					// not a multiple of 4.
					int f = entrance.animeF % 4;
					if (f != 0) 
					{	// 止まっていない時
						apdat_.frmTest_.InsertGameObject(
							3, 
							chip_tenant.id_, 
							35, 
							chip_tenant.img_, 
							chip_tenant.seb_,
							f, 
							dx, 
							dy, 
							false, 
							-1);

					}
					if (flg_build && apdat_.sysSave_.ints[12] == 1)
					{
						apdat_.frmTest_.InsertGameObject(
							11, 
							chip_tenant.id_, 
							35, 
							0, 
							0, 
							0, 
							dx, 
							dy, 
							false, 
							-1);
					}
				}

				//-- シャッター処理.
				else if (body_x[ 0] == address_x && body_y[ 0] == address_y && chip_tenant.type_ == TYPE_TENANT)
				{
					//-- 開店のみの時.
					if(!flg_business && cnt_shutter<TenantData.SHUTTER_ANIME_TIME && cnt_shutter != 0)
					{
						// upper is the visible shutter height in pixels, scaled from cnt_shutter
						// over SHUTTER_ANIME_TIME into 0..32. The clip keeps rows dy to dy+upper,
						// and the images are drawn 32-upper pixels higher, so a 32-pixel shutter
						// shows only its bottom part.
						int upper = (int) GameUtil.RateConvert( (int)cnt_shutter, (int)TenantData.SHUTTER_ANIME_TIME, 0,
							0, 32, true);
						g.SetImageClip (dx, dy, (32*size_yoko[ 0]), upper);

						bool fla = form.TestForm.state_ == 1
							|| form.TestForm.state_ == 2
							|| form.TestForm.state_ == 3
							|| form.TestForm.state_ == 4
							|| form.TestForm.state_ == 5;
						if (fla) 
						{
							g.SetRenderMode (1, 128, 127);
						}
						for (int i = 0; i < size_yoko[ 0]; i++) 
						{
							g.DrawImage (apdat_.resCom_.img [ 83], dx + (i*32), dy - 32 + upper);
						}
						if (fla) 
						{
							g.SetRenderMode ();
						}

						g.ClearImageClip ();
					}

					if (tenantData != null) 
					{
						// Level-up icon 44 appears once customers reach the model's count for the
						// next level. It is placed 27 pixels left of the body's middle and 10
						// pixels up. It bobs by tBonus_jamp.py/10000 pixels until tBonus_jampCnt
						// reaches 2, then stays at 0.
						int n = chip_tenant.GetNumNextLvUp (tenantData.tenant_lv);
						if (tenantData.tenant_numCustomer >= n) 
						{
							int tempX = size_yoko[ 0] * 16;

							int tempY = -(pdat.tBonus_jamp.py/10000);
							if(pdat.tBonus_jampCnt>=2)
							{
								tempY = 0;
							}

							apdat_.frmTest_.InsertGameObject(
								6,
								-1,
								310, 
								44,
								0, 
								0, 
								dx+tempX-(int)(32*0.85f), 
								dy - EF_EQUIPBONUS_STOP_TIME+tempY, 
								false, 
								-1);
						}
					}
				}
			}

			if (flg_hitCursor) 
			{
				flg_hitCursor = false;

				// A green outline one pixel short of the body width, with icon 130 queued centred
				// over the body and 15 pixels up.
				g.SetColor (Graphics.GetColorOfRGB (0, 255, 0));
				g.DrawRect (dx, dy, (32 * size_yoko [0]) - 1, 31);
				apdat_.frmTest_.InsertGameObject(
					5, 
					-1, 
					310, 
					130, 
					0, 
					0,
					dx + ((32 * size_yoko [0] + 1) / 2) - 15, 
					dy - 15, 
					false, 
					-1
				);
			}

			//-- ステップ.
			Draw_stepZSort(g, dx, dy, address_x, address_y);

			Draw_money (g, dx, dy);

			//-- ふきだし.
			Draw_tf( g, dx, dy);

			//-- 装備効果終了エフェクト.
			if(ef_equipBonus.flg_exist){
				// Icon 110 sits 20 pixels left of the body's middle. It rises by
				// ef_equipBonus.pos[1]/10000 pixels, starting 6 pixels above dy.
				int tempX = dx + (size_yoko[ 0] * 16)-20;

				int tempY = EF_EQUIPBONUS_OY - (ef_equipBonus.pos[1] / 10000);

				apdat_.frmTest_.InsertGameObject(
					6, 
					0, 
					310, 
					110,
					0,
					0,
					tempX,
					dy + tempY,
					false, 
					-1);
			}
		}

		//---描画ステップ.
		public void Draw_step(Graphics g, int dx, int dy, int address_x, int address_y)
		{
			// Draws the step straight away at its owning cell. Draw_stepZSort queues the same
			// sprites in layers instead, and lifts STAIRS1 by 12 pixels rather than 11.
			if (chip_step != null && body_x[ 1] == address_x && body_y[ 1] == address_y) 
			{
				if (chip_step.type_ == TYPE_STAIR) 
				{
					int upper = 0;
					if(chip_step.id_ == TENANT_ID_STAIRS1)
					{
						upper = -11;
					}else if(chip_step.id_ == TENANT_ID_STAIRS2)
					{
						upper = -9;
					}
					apdat_.resCom_.seb [chip_step.seb_].DrawFrame (g, dx, dy+upper, apdat_.resCom_.img, direct, -1);
				} 
				else if (chip_step.type_ == TYPE_ESCALATOR) 
				{      // エスカレーター
					// Escalators use seb frame direct*2 and are drawn 10 pixels higher.
					apdat_.resCom_.seb [chip_step.seb_].DrawFrame (g, dx, dy-EF_EQUIPBONUS_STOP_TIME, apdat_.resCom_.img, direct * 2, -1);
				}
			}
		}

		//---描画ステップＺソート.
		public void Draw_stepZSort(Graphics g, int dx, int dy, int address_x, int address_y)
		{
			if (chip_step != null && body_x[ 1] == address_x && body_y[ 1] == address_y) 
			{
				if (chip_step.type_ == TYPE_STAIR) 
				{
					int upper = 0;
					if(chip_step.id_ == TENANT_ID_STAIRS1)
					{
						upper = -12;
					}else if(chip_step.id_ == TENANT_ID_STAIRS2)
					{
						upper = -9;
					}
					// Stairs are queued as two layers, frame direct with value 45 and frame
					// direct+2 with value 50, so parts of one step can sort separately against
					// other objects.
					apdat_.frmTest_.InsertGameObject(
						3, 
						chip_step.id_, 
						EF_EQUIPBONUS_TIME * 3,
						chip_step.img_, 
						chip_step.seb_,
						direct, 
						dx, 
						dy+upper,
						false, 
						-1);

					apdat_.frmTest_.InsertGameObject(
						3, 
						chip_step.id_, 
						50, 
						chip_step.img_, 
						chip_step.seb_,
						direct+2, 
						dx, 
						dy+upper,
						false, 
						-1);
				} 
				else if (chip_step.type_ == TYPE_ESCALATOR) 
				{	// エスカレーター
					apdat_.frmTest_.InsertGameObject(
						3, 
						chip_step.id_, 
						EF_EQUIPBONUS_TIME * 3,
						chip_step.img_, 
						chip_step.seb_,
						direct * 2, 
						dx, 
						dy-EF_EQUIPBONUS_STOP_TIME, 
						false, 
						-1);

					// The second and third escalator layers, frames direct*2+1 and direct+4, are
					// shifted right by 9*(1-direct): 9 pixels for direct 0 and none for direct 1.
					apdat_.frmTest_.InsertGameObject(
						3, 
						chip_step.id_, 
						50, 
						chip_step.img_,
						chip_step.seb_,
						(direct * 2)+1, 
						dx+(9*(1-direct)),
						dy-EF_EQUIPBONUS_STOP_TIME,
						false, 
						-1);

					apdat_.frmTest_.InsertGameObject(
						3, 
						chip_step.id_, 
						305, 
						chip_step.img_,
						chip_step.seb_,
						direct + 4, 
						dx+(9*(1-direct)),
						dy-EF_EQUIPBONUS_STOP_TIME,
						false, 
						-1);
				}
			}
		}

		/// <summary>
		/// The floor parameter hides the field of the same name. Floor 5 uses image 8 and other
		/// floors image 47, and nothing is drawn while a tenant is being built.
		/// </summary>
		public void Draw_road(Graphics g, int dx, int dy, int floor)
		{
			if (construction_cnt > 0 && chip_tenant != null) 
			{
				return;
			}

			if (floor == 5) 
			{
				g.DrawImage (apdat_.resCom_.img [8], dx, dy);
			} 
			else 
			{																	// 屋上じゃ無いとき.
				g.DrawImage (apdat_.resCom_.img [47], dx, dy);
			}
		}

		/// <summary>
		/// デパートパーツ描画.
		/// </summary>
		/// <param name="g">Screen主.</param>
		/// <param name="dx">X座標.</param>
		/// <param name="dy">Y座標.</param>
		public void Draw_DepartPartsSide(Graphics g, int dx, int dy)
		{
			if(depart_setup == DEPART_NORAML)
			{
				return;
			}

			//-- デパートの左
			if((depart_setup & DEPART_FLOORLEFT) != 0){
				// Floors 5 and up use the images 3 and 4, and lower floors use 27 and 28. Left
				// parts sit 12 or 3 pixels left of the cell, the 3 coming from (int)(32*0.1f).
				// Right parts sit 32 pixels right, the value of DEPART_FLOORLEFT_ENTRANCE.
				if(floor>=5){
					Draw_departParts(g,3,EF_EQUIPBONUS_TIME,dx-12, dy);
				}else{
					Draw_departParts(g,27,EF_EQUIPBONUS_TIME,dx-(int)(32*0.1f), dy);
				}
			}

			//-- デパートの右
			if((depart_setup & DEPART_FLOORRIGHT) != 0){
				if(floor>=5){
					Draw_departParts(g,4,EF_EQUIPBONUS_TIME,dx+DEPART_FLOORLEFT_ENTRANCE, dy);
				}else{
					Draw_departParts(g,28,EF_EQUIPBONUS_TIME,dx+DEPART_FLOORLEFT_ENTRANCE, dy);
				}
			}

			//-- フロアの左.
			if((depart_setup & DEPART_FLOORLEFT_ENTRANCE) != 0){
				Draw_departParts(g,23,EF_EQUIPBONUS_TIME,dx-20, dy);
			}

			//-- フロアの右.
			if((depart_setup & DEPART_FLOORRIGHT_ENTRANCE) != 0){
				Draw_departParts(g,24,EF_EQUIPBONUS_TIME,dx + DEPART_FLOORLEFT_ENTRANCE, dy);
			}

			if((depart_setup & DEPART_FLOORLEFT_ENTRANCE_HALF) != 0){
				// Half entrances draw seb 0 over image 25, with frame 0 for the left side and
				// frame 1 for the right.
				Draw_departParts(g,25,0,0,EF_EQUIPBONUS_TIME,dx-13, dy);
			}

			if((depart_setup & DEPART_FLOORRIGHT_ENTRANCE_HALF) != 0){
				Draw_departParts(g,25,0,1,EF_EQUIPBONUS_TIME,dx + DEPART_FLOORLEFT_ENTRANCE, dy);
			}
		}

		/// <summary>
		/// デバート構成屋上前面パーツ描画.
		/// </summary>
		/// <param name="g">Screen主.</param>
		/// <param name="dx">X座標.</param>
		/// <param name="dy">Y座標.</param>
		public void Draw_DepartPartsRoofTop(Graphics g, int dx, int dy)
		{
			if(depart_setup == DEPART_NORAML)
			{
				return;
			}
			// Rooftop corners are only drawn when DEPART_ROOFTOP is also set. Floors 5 and up use
			// images 16, 21 and 22, raised 20 pixels. Lower floors use 32, 30 and 31, and their
			// corners are raised 16 pixels, the value of DEPART_FLOORRIGHT.
			if((depart_setup & DEPART_ROOFTOP) != 0)
			{
				if(floor>=5)
				{
					Draw_departParts(g, 16, 40, dx, dy - 20);
				}
				else
				{
					Draw_departParts(g, 32, 40, dx, dy - 20);
				}
				if((depart_setup & DEPART_ROOFTOP_LEFT) != 0)
				{
					if(floor>=5)
					{
						Draw_departParts(g, 21, EF_EQUIPBONUS_TIME, dx-12, dy - 20);
					}
					else
					{
						Draw_departParts(g, 30, EF_EQUIPBONUS_TIME, dx-(int)(32*0.1f), dy - (DEPART_FLOORRIGHT));
					}
				}

				if((depart_setup & DEPART_ROOFTOP_RIGHT) != 0)
				{
					if(floor>=5)
					{
						Draw_departParts(g, 22, EF_EQUIPBONUS_TIME, dx+DEPART_FLOORLEFT_ENTRANCE, dy - 20);
					}
					else
					{
						Draw_departParts(g, 31, EF_EQUIPBONUS_TIME, dx + DEPART_FLOORLEFT_ENTRANCE, dy - (DEPART_FLOORRIGHT));
					}
				}
			}
		}

		/// <summary>
		/// デパートパーツ描画.
		/// </summary>
		/// <param name="g">Screen主.</param>
		/// <param name="img_id">Image ID</param>
		/// <param name="depth">Z深度.</param>
		/// <param name="dx">X座標.</param>
		/// <param name="dy">Y座標.</param>
		public void Draw_departParts(Graphics g, int img_id, int depth, int dx, int dy)
		{
			// The depth argument does not take part in this immediate draw.
			g.DrawImage (apdat_.resCom_.img [img_id], dx, dy);
		}

		/// <summary>
		/// デパートパーツ描画.
		/// </summary>
		/// <param name="g">Screen主.</param>
		/// <param name="img_id">Image ID</param>
		/// <param name="seb_id">セブ.</param>
		/// <param name="frame">フレーム.</param>
		/// <param name="depth">Z深度.</param>
		/// <param name="dx">X座標.</param>
		/// <param name="dy">Y座標.</param>
		public void Draw_departParts(Graphics g, int img_id, int seb_id, int frame, int depth, int dx, int dy)
		{
			apdat_.DrawSeb (g, dx, dy, apdat_.resCom_.seb [seb_id], apdat_.resCom_.img [img_id], frame);
		}


		/// <summary>
		/// Stairs and escalators fill body slot 1 and take their direction from
		/// frmTest_.step_direct. Any other model except the route fills slot 0. A route model only
		/// sets flg_exist and leaves both slots as they were.
		/// </summary>
		public void Build(ChipModel model, int in_body_x, int in_body_y, int in_size_yoko, int in_size_tate){
			flg_exist = true;
			int body_index = -1;
			//-- ステップだったら.
			if(model.type_== TYPE_STAIR || model.type_== TYPE_ESCALATOR){
				chip_step = model;
				chip_stepId = model.id_;
				body_index = 1;

				direct = apdat_.frmTest_.step_direct;
			}
			//-- テナントだったら.
			else if(model.id_!=Tenant.TENANT_ID_ROUTE)
			{
				chip_tenant = model;
				chip_tenantId = model.id_;
				body_index = 0;
			}
			//-- bodyを代入.
			if(body_index!=-1){
				body_x[body_index] = in_body_x;
				body_y[body_index] = in_body_y;
				size_yoko[body_index] = in_size_yoko;
				size_tate[body_index] = in_size_tate;
			}

			//-- デパート構成.
			Map.GetInstance ().SetDepartParts ();

			// The count changes only for a model with a nonzero buildWait_. An instant build
			// leaves construction_cnt at its current value, and Update starts counting once
			// chip_tenant is set.
			if(model.buildWait_ != 0){
				construction_cnt = model.buildWait_;
			} 
		}

		/// <summary>
		/// 削除.
		/// 削除モード 0:テナント+ステップ  1:テナント 2:ステップ 3:なし
		/// </summary>
		/// <param name="destruct_mode">Destruct_mode.</param>
		/// <param name="in_body_x">In_body_x.</param>
		/// <param name="in_body_y">In_body_y.</param>
		public void Destruct(int destruct_mode, int in_body_x, int in_body_y)
		{
			//-- なし.
			if (destruct_mode == DESTRUCT_MODE_NOTHING)
			{
				// Mode 3 returns before Init and SetDepartParts, so the cell keeps all of its
				// state.
				return;
			}

			//-- テナント＋ステップ.
			if (destruct_mode == DESTRUCT_MODE_ALL) {
				flg_exist = false;
				chip_tenant = null;
				chip_tenantId = -1;
				chip_step = null;
				chip_stepId = -1;
			}

			//-- テナントのみ.
			else if (destruct_mode == DESTRUCT_MODE_TENANT_ONLY) {

				// This branch needs chip_tenant to be set. Check bits 4, 16 and 8 each remove
				// their vehicle at the given body position, and a model can match more than one.
				if (chip_tenant.Check(4)) 
				{   // 電車
					VehicleManager.GetInstance().DeleteTrain(in_body_x, in_body_y);
				}
				if (chip_tenant.Check(16))
				{   // バス
					VehicleManager.GetInstance().DeleteBus(in_body_x, in_body_y);
				} 
				if (chip_tenant.Check(8)) 
				{   // ヘリ
					VehicleManager.GetInstance().DeleteHeli(in_body_x, in_body_y);
				}

				//---特殊店舗（削除.
				if (elevator != null)
				{
					elevator = null;
				}
				if (entrance != null)
				{
					entrance = null;
				}

				//-- 唯一店舗.
				if (tenantData != null)
				{
					// The data is taken out of PlayerData before the reference is dropped, so
					// PlayerData no longer holds it.
					PlayerData.GetInstance().RemoveTenantData(tenantData);
					tenantData = null;
				}

				chip_tenant = null;
				chip_tenantId = -1;
			}

			//-- ステップのみ.
			else if (destruct_mode == DESTRUCT_MODE_STEP_ONLY) {
				chip_step = null;
				chip_stepId = -1;
			}

			//-- 処理.
			//--フラグ.
			Init();

			//-- デパート構成.
			Map.GetInstance ().SetDepartParts ();
		}



		//==========================
		//-- 金額お知らせ処理.

		public void Update_money(){

			// After money_wait runs out, each active slot follows money_frame. Ticks 1 to 6 add
			// screen_a_up to the velocity and move by it. Ticks 7 to 12 move by screen_v_down.
			// Ticks 13 to 33 hold still. At tick 34 (6+6+22) the slot frees.
			for (int i = 0; i < flg_money.Length; i++) 
			{
				//---存在しているか.
				if (flg_money [i] == 0) 
				{
					continue;
				}
				//-- 待ち時間.
				if (money_wait [i] > 0) 
				{
					money_wait [i]--;
					continue;
				}

				money_frame [i]++;
				//-- 上昇.
				if (money_frame [i] <= MONEY_UP_TIME) 
				{
					screen_v [i] = screen_v [i] + screen_a_up;
					screen_py [i] = screen_py [i] + screen_v [i];
				}
				//-- 停止.
				else if (money_frame [i] <= MONEY_UP_TIME + MONEY_DOWN_TIME) 
				{
					screen_py [i] = screen_py [i] + screen_v_down;
				}
				//-- 終了.
				else if (money_frame [i] >= MONEY_UP_TIME + MONEY_DOWN_TIME + MONEY_STOP_TIME) 
				{
					flg_money [i] = 0;
				}
			}
		}

		//---描画.
		public void Draw_money(Graphics g, int dx, int dy)
		{
			// With FLG_NYUUKIN at 0 no popup is drawn, though Update_money still advances the
			// slots.
			if (AppData.FLG_NYUUKIN == 0) 
			{
				return;
			}

			for (int i = 0; i < flg_money.Length; i++) 
			{
				//-- フラグ.
				if (flg_money [i] == 0) 
				{
					continue;
				}

				//-- 待ち時間.
				if (money_wait [i] > 0) 
				{
					continue;
				}

				//-- 描画処理.
				//-- 数値文字列の長さ.
				int v_len = java.lang.StringEx.Length (value_str [i]);

				int w = 8;
				// The text is centred on the cell at 8 pixels per glyph, counting three glyphs
				// beyond the digits. For "1200" the width is (4+3)*8 = 56, so it starts 28 pixels
				// left of the cell centre.
				int cx = dx + (Camera.MAP_SCREEN_TENANT_W / 2) - ((v_len + 3) * w / 2);
				// Height is the fixed-point screen_py turned into pixels and measured up from the
				// bottom of the tenant image.
				int cy = dy + Camera.MAP_SCREEN_TENANT_H - (screen_py [i]/10000);

				// With setting ints[14] equal to 1, icon 111 replaces the leading mark, two zeros
				// are appended, and the trailing mark is skipped. Otherwise a non-Japanese
				// language appends one zero.
				int temp_x = cx;

				//-- ￥マーク.

				if(apdat_.sysSave_.ints[14] == 1){
					apdat_.frmTest_.InsertGameObject(
						6, 
						0,
						320, 
						111, 
						0, 
						0, 
						temp_x, 
						cy, 
						false, 
						-1
					);
				}
				else{
					apdat_.frmTest_.InsertGameObject(
						7,
						0,
						320,
						5,
						6,
						17,
						temp_x - 1,
						cy, 
						false, 
						-1
					);
				}
				int wide = w;
				temp_x += wide;

				string temp_str = value_str [i];
				if(apdat_.sysSave_.ints[14] == 1){
					temp_str += "00";
				}
				else if(!Language.Japanese()){
					temp_str += "0";
				}
				for (int j = 0; j < java.lang.StringEx.Length(temp_str); j++) 
				{
					char temp_ch = java.lang.StringEx.CharAt (temp_str, j);
					if (temp_ch != ' ') 
					{

						// Each digit picks frame (char - '0') of seb 6 over image 5. Spaces
						// advance 8 pixels without drawing anything.
						apdat_.frmTest_.InsertGameObject(
							7,
							0,
							320,
							5,
							6,
							(temp_ch-'0'), 
							temp_x, 
							cy, 
							false, 
							-1
						);
					}
					temp_x += wide;
				}

				if(apdat_.sysSave_.ints[14] == 1){
					continue;
				}

				//-- 右後ろのマーク.
				apdat_.frmTest_.InsertGameObject(
					7,
					0,
					320,
					5,
					6,
					16,
					temp_x,
					cy, 
					false, 
					-1
				);
			}
		}

		/// <summary>
		/// wait is how many ticks the popup stays hidden before it starts rising. The slot at
		/// money_index is overwritten even if it is still active.
		/// </summary>
		public void Regist_money(int in_value, int wait){
			//-- ステート開始.
			flg_money[ money_index] = 1;
			//-- ステート経過時間初期化.
			money_frame[ money_index] = 0;
			//-- 停止命令.
			money_wait[ money_index] = wait;
			//-- 金額情報.
			value[ money_index] = in_value;
			value_str[ money_index] = in_value.ToString();
			//-- Y 初期速度.
			screen_v[ money_index] = (int)GameUtil.SetVStop (MONEY_UP_DIS, MONEY_UP_TIME);
			
			//-- Y 加速度.
			screen_a_up = (int)GameUtil.SetAStop (MONEY_UP_DIS, MONEY_UP_TIME);
			
			//-- Y 降下の速度.
			screen_v_down = -MONEY_DOWN_DIS / MONEY_DOWN_TIME;

			//-- Y 初期.
			screen_py[ money_index] = MONEY_INITPY;

			//-- 注目の変更.
			money_index = (money_index + 1) % 5;


		}



		/// <summary>
		/// Velocity and height are integrated before the row timer is checked, so row 0 runs 20
		/// ticks and row 1 runs 18. After 38 ticks tf_index reaches NUM_TF_POINT and the bubble
		/// ends, with TF_ENDCNT as a later backstop.
		/// </summary>
		public void Update_tf()
		{
			if (tf_flgExist == 0) 
			{
				return;
			}

			tf_vy = tf_vy + tf_ay;
			tf_py = tf_py + tf_vy;

			tf_cnt = tf_cnt + 1;
			tf_cntAll = tf_cntAll + 1;
			if (tf_cnt >= tf_data[ tf_index][ FUKIDASHI_ID_TIME]) 
			{
				tf_cnt = 0;
				tf_index = tf_index + 1;
				//-- idle回数によって終了.
				if (tf_index == NUM_TF_POINT) 
				{
					tf_flgExist = 0;
					frame = 0;
				} 
				else 
				{
					tf_vy = tf_data[ tf_index][ FUKIDASHI_ID_VY];
					tf_ay = tf_data[ tf_index][ FUKIDASHI_ID_AY];
				}
			}

			//-- 全カウントによって終了.
			if (tf_cntAll >= TF_ENDCNT) 
			{
				tf_flgExist = 0;
				frame = 0;
			}
		}

		/// <summary>
		/// With no bubble active, the owning cell of a tenant, bus, helicopter or station that is
		/// not under construction shows either the blinking icon 43 or, for a closed shop, the
		/// shutter bubble.
		/// </summary>
		public void Draw_tf(Graphics g, int dx, int dy)
		{
			if (tf_flgExist == 0) 
			{
				//-- ルート未接続.
				if (body_x [0] != house_number || body_y [0] != floor) 
				{
					return;
				}
				if (chip_tenant == null) 
				{
					return;
				}
				if (chip_tenant.type_ != TYPE_TENANT && chip_tenant.type_ != TYPE_BUS && chip_tenant.type_ != TYPE_HELI && chip_tenant.type_ != TYPE_STATION) 
				{
					return;
				}

				//-- 建設中
				if (construction_cnt > 0) 
				{
					return;
				}
				//-- フォーカスのタイミングで表示.
				int dflag = 1;
				// dflag is 0 for the first 20 ticks of every 40, so icon 43 blinks with a 40-tick
				// period.
				if((frame%(TF_NOROUTE_TIME*2) )<TF_NOROUTE_TIME ){
					dflag = 0;
				}

				if(dflag == 1 && !ch_movingGround)
				{					
					// The x offset of DEPART_FLOORRIGHT * size_yoko[0] adds 16 pixels per cell,
					// which is half the 32-pixel cell width, so the icon is centred over the body.
					apdat_.frmTest_.InsertGameObject(
						5, 
						0, 
						310, 
						43, 
						0, 
						0, 
						dx - (apdat_.resCom_.img [43].GetWidth () / 2) + (DEPART_FLOORRIGHT * size_yoko [ 0]), 
						dy - tf_initPy/10000,
						false, 
						-1
					);
				}
				else if(!flg_business && cnt_shutter==0 && cnt_shutterFukidashi<CONSTRUCTION_MAX && chip_tenant.type_ ==TYPE_TENANT){
					
					int w;
					if(cnt_shutterFukidashi<30){
						w = 0;
					}else{
						w = 1;
					}
					apdat_.frmTest_.InsertGameObject(
						7,  
						0, 
						310,
						45,// img
						22, 
						w,
						dx + (DEPART_FLOORRIGHT * size_yoko [ 0]),
						dy - tf_initPy/10000+22, 
						false, 
						-1
					);
				}
				return;
			}

			// An active bubble uses the image chosen by Regist_tf, centred over the body at height
			// tf_py converted from 10000ths of a pixel.
			apdat_.frmTest_.InsertGameObject(
				5, 
				0, 
				310, 
				tf_imgId, 
				0, 
				0, 
				dx - (apdat_.resCom_.img [tf_imgId].GetWidth () / 2) + (DEPART_FLOORRIGHT * size_yoko [ 0]), 
				dy - tf_py/10000, 
				false, 
				-1
			);
		}

		/// <summary>
		/// Returns the play length, the sum of the times of the first NUM_TF_POINT rows, which is
		/// 20 + 18 = 38 with the current table. An unrecognised id leaves the image at 0.
		/// </summary>
		public int Regist_tf(int fukidashi_id)
		{
			int imgId = 0;
			if (fukidashi_id == FLG_FUKIDASHI_OPEN) 
			{
				imgId = 41;
			} 
			else if(fukidashi_id == FLG_FUKIDASHI_COMPATIBLE ){
				imgId = 45;
			}else if(fukidashi_id == FLG_FUKIDASHI_SPFLOOR){
				imgId = 42;
			}

			tf_flgExist = 1;
			tf_py = tf_initPy;
			tf_index = 0;
			tf_cnt = 0;
			tf_cntAll = 0;
			//-- fukidashi　画像id.
			tf_imgId = imgId;

			// Every call refills velocity and acceleration in all rows of the shared static table.
			// DOWN rows negate the distance, STOP rows get zero motion, and the motion kind picks
			// which GameUtil pair computes them from distance and time.
			for (int i = 0; i < tf_data.Length; i++) 
			{
				int direct = 1;
				if (tf_data[ i][ FUKIDASHI_ID_DIRECT] == FUKIDASHI_DIRECT_DOWN) 
				{
					direct = -1;
				} 
				else if (tf_data[ i][ FUKIDASHI_ID_DIRECT] == FUKIDASHI_DIRECT_STOP) 
				{
					tf_data[ i][ FUKIDASHI_ID_VY] = 0;
					tf_data[ i][ FUKIDASHI_ID_AY] = 0;
					continue;
				}

				if (tf_data[ i][ FUKIDASHI_ID_MOVEHOW] == FUKIDASHI_MOVEHOW_VSTOP) 
				{
					tf_data[ i][ FUKIDASHI_ID_VY] = (int)GameUtil.SetVStop(tf_data[ i][ FUKIDASHI_ID_DIS]*direct, tf_data[ i][ FUKIDASHI_ID_TIME]);
					tf_data[ i][ FUKIDASHI_ID_AY] = (int)GameUtil.SetAStop(tf_data[ i][ FUKIDASHI_ID_DIS]*direct, tf_data[ i][ FUKIDASHI_ID_TIME]);
				} 
				else if (tf_data[ i][ FUKIDASHI_ID_MOVEHOW] == FUKIDASHI_MOVEHOW_VRETURN) 
				{
					tf_data[ i][ FUKIDASHI_ID_VY] = (int)GameUtil.SetVReturn(tf_data[ i][ FUKIDASHI_ID_DIS]*direct, tf_data[ i][ FUKIDASHI_ID_TIME]);
					tf_data[ i][ FUKIDASHI_ID_AY] = (int)GameUtil.SetAReturn(tf_data[ i][ FUKIDASHI_ID_DIS]*direct, tf_data[ i][ FUKIDASHI_ID_TIME]);
				} 
				else if (tf_data[ i][ FUKIDASHI_ID_MOVEHOW] == FUKIDASHI_MOVEHOW_VFIX) 
				{
					tf_data[ i][ FUKIDASHI_ID_VY] = (int)GameUtil.SetVVelocity(tf_data[ i][ FUKIDASHI_ID_DIS]*direct, tf_data[ i][ FUKIDASHI_ID_TIME]);
					tf_data[ i][ FUKIDASHI_ID_AY] = (int)GameUtil.SetAVelocity(tf_data[ i][ FUKIDASHI_ID_DIS]*direct, tf_data[ i][ FUKIDASHI_ID_TIME]);
				}
			}
			// Row 0 values are loaded here because Update_tf only reloads them when it moves to
			// the next row.
			tf_vy = tf_data[ 0][ FUKIDASHI_ID_VY];
			tf_ay = tf_data[ 0][ FUKIDASHI_ID_AY];


			int time = 0;
			for (int i = 0; i < NUM_TF_POINT; i++) 
			{
				time += tf_data[ i][ FUKIDASHI_ID_TIME];
			}
			return time;
		}

		//-- ふきだしチェック.
		public void ChFukidashi()
		{
			//-- fukidashiが表示中.
			if (tf_flgExist == 1) {
				return;
			}

			//-- 建設中.
			if (construction_cnt > 0) {
				return;
			}

			// Only one request starts per call, in priority order SPFLOOR, then OPEN, then
			// COMPATIBLE. The others stay set and start once the current bubble has ended and no
			// construction is running.
			if (BitUtil.Check(flg_fukidashi,Tenant.FLG_FUKIDASHI_SPFLOOR)) {
				Regist_tf (Tenant.FLG_FUKIDASHI_SPFLOOR);
				flg_fukidashi = BitUtil.Off(flg_fukidashi, Tenant.FLG_FUKIDASHI_SPFLOOR);
			} else if(BitUtil.Check(flg_fukidashi,Tenant.FLG_FUKIDASHI_OPEN)){
				Regist_tf (Tenant.FLG_FUKIDASHI_OPEN);
				flg_fukidashi = BitUtil.Off(flg_fukidashi, Tenant.FLG_FUKIDASHI_OPEN);
			} 
			else if(BitUtil.Check(flg_fukidashi,Tenant.FLG_FUKIDASHI_COMPATIBLE)){
				Regist_tf (Tenant.FLG_FUKIDASHI_COMPATIBLE);
				flg_fukidashi = BitUtil.Off(flg_fukidashi, Tenant.FLG_FUKIDASHI_COMPATIBLE);
			}
		}


		/// <summary>
		/// 特殊フロアのセットデータ.
		/// </summary>
		/// <param name="spFloor_id">Sp floor id.</param>
		/// <param name="flg_effect">If set to <c>true</c> flg_effect.</param>
		public void  SetSpFloorData(int spFloor_id, bool flg_effect)
		{
			if (tenantData == null) 
			{
				return;
			}
			// Each special floor is the bit 1<<spFloor_id in tenantData.flg_spFloor. A repeated id
			// returns here, so parameters are only recomputed for a new bit.
			if(BitUtil.Check(tenantData.flg_spFloor, 1<<spFloor_id))
			{
				return;
			}
			tenantData.flg_spFloor = BitUtil.On(tenantData.flg_spFloor, 1<<spFloor_id);
			if (flg_effect) 
			{
				// flg_effect only decides whether the SPFLOOR bubble is queued; the bit and the
				// recalculation happen either way.
				flg_fukidashi = BitUtil.On(flg_fukidashi, FLG_FUKIDASHI_SPFLOOR);
			}
			// TenantData parameters are refreshed first, then PlayerData.SetDapartData runs.
			tenantData.SetParamData ();

			PlayerData.GetInstance ().SetDapartData ();
		}

		//-- 書き込み.
		public void Serialize(OutputStream os)
		{
			//-- 存在フラグ.
			StreamUtil.WriteBoolean (os, flg_exist);
			// An absent cell writes only this flag, and Deserialize stops after reading it too.
			// The rest of the layout exists only for cells that exist.
			if(!flg_exist){
				return;
			}
			//-- 階数.
			StreamUtil.WriteShort (os, (short)floor);
			// Order and widths must stay identical to Deserialize. Most numbers are stored as
			// 16-bit shorts and must fit in -32768..32767; depart_setup is the only full int.
			StreamUtil.WriteShort (os, (short)house_number);
			//-- 方向.
			StreamUtil.WriteShort (os, (short)direct);

			//-- bodyx.
			for (int i = 0; i < 2; i++) 
			{
				StreamUtil.WriteShort (os, (short)body_x[i]);
			}
			//-- bodyy.
			for (int i = 0; i < 2; i++) 
			{
				StreamUtil.WriteShort (os, (short)body_y[i]);
			}
			//-- size_yoko.
			for (int i = 0; i < 2; i++) 
			{
				StreamUtil.WriteShort (os, (short)size_yoko[i]);
			}
			//-- size_tate.
			for (int i = 0; i < 2; i++) 
			{
				StreamUtil.WriteShort (os, (short)size_tate[i]);
			}
			//-- 建設待ち.
			StreamUtil.WriteShort (os, (short)construction_cnt);
			//-- デパート構成.
			StreamUtil.WriteInt (os, depart_setup);
			//-- Z ソート.
			for (int i = 0; i < MAX_PROCESSTION; i++) 
			{
				StreamUtil.WriteShort(os, (short)procession[i]);
			}
			//-- 接地点検査.
			StreamUtil.WriteBoolean (os, ch_connectGround);
			//-- 移動接地検査.
			StreamUtil.WriteBoolean (os, ch_movingGround);

			//-- テナント　ステップ id.
			StreamUtil.WriteShort(os, (short)chip_tenantId);
			// Only ids are saved; Deserialize2 rebuilds the chip references from them.
			StreamUtil.WriteShort(os, (short)chip_stepId);

			StreamUtil.WriteBoolean (os, flg_business);
			StreamUtil.WriteShort (os, (short)cnt_shutter);
			StreamUtil.WriteShort (os, (short)cnt_shutterFukidashi);

		}

		/// <summary>
		/// Second pass, run after the plain fields. At most one of elevator, entrance or tenantData
		/// is written, checked in that order, and nothing is written for a cell without a tenant
		/// chip.
		/// </summary>
		public void Serialize2(OutputStream os)
		{
			if (chip_tenant != null) 
			{
				if (elevator != null) 
				{
					elevator.Serialize (os);
				} 
				else if (entrance != null) 
				{
					entrance.Serialize (os);
				} 
				else if (tenantData != null) 
				{
					tenantData.Serialize (os);
				}
			}
		}

		/// <summary>
		/// Reads exactly what Serialize wrote. The chips, elevator, entrance and tenantData are
		/// left untouched until Deserialize2 runs.
		/// </summary>
		public void Deserialize(InputStream stream){
			//-- 存在フラグ.
			flg_exist = StreamUtil.ReadBoolean (stream);
			if(!flg_exist){
				return;
			}
			//-- 階数.
			floor = StreamUtil.ReadShort (stream);
			house_number = StreamUtil.ReadShort (stream);
			//-- 方向.
			direct = StreamUtil.ReadShort (stream);
			//-- bodyx.
			for (int i = 0; i < 2; i++) 
			{
				body_x[i] = StreamUtil.ReadShort (stream);
			}
			//-- bodyy.
			for (int i = 0; i < 2; i++) 
			{
				body_y[i]= StreamUtil.ReadShort (stream);
			}
			//-- size_yoko.
			for (int i = 0; i < 2; i++) 
			{
				size_yoko[i] = StreamUtil.ReadShort (stream);
			}
			//-- size_tate.
			for (int i = 0; i < 2; i++) 
			{
				size_tate[i] = StreamUtil.ReadShort (stream);
			}
			//-- 建設待ち.
			construction_cnt = StreamUtil.ReadShort (stream);
			//-- デパート構成.
			depart_setup = StreamUtil.ReadInt (stream);
			//-- Z ソート.
			for (int i = 0; i < MAX_PROCESSTION; i++) 
			{
				procession[i] = StreamUtil.ReadShort (stream);
			}
			//-- 接地点検査.
			ch_connectGround = StreamUtil.ReadBoolean (stream);
			//-- 移動接地検査.
			ch_movingGround= StreamUtil.ReadBoolean (stream);

			//-- テナント　ステップ id.
			chip_tenantId = StreamUtil.ReadShort (stream);
			chip_stepId = StreamUtil.ReadShort (stream);

			flg_business = StreamUtil.ReadBoolean (stream);
			cnt_shutter = StreamUtil.ReadShort (stream);
			cnt_shutterFukidashi = StreamUtil.ReadShort (stream);
		}

		public void Deserialize2(InputStream stream)
		{
			// Needs chip_tenantId, chip_stepId and the body arrays from Deserialize, with the
			// stream positioned at this cell's Serialize2 data. The chip type decides what is
			// read: an elevator also rebuilds its connection and TempNode node, while a tenant
			// reads data only at its owning cell and registers it with PlayerData.
			if (chip_tenantId != -1) 
			{
				chip_tenant = apdat_.chipModels_K_ [chip_tenantId];

				if (chip_tenant.type_ == TYPE_ELEVATOR) 
				{
					elevator = new Elevator (this);
					elevator.Deserialize (stream);
					apdat_.frmTest_.Proc_connectionElevator (chip_tenant, house_number, floor, house_number, floor);
					TempNode.GetInstance().Build_elevator(house_number, floor);
				} 
				else if (chip_tenant.type_ == TYPE_ENTRANCE) 
				{			
					entrance = new Entrance (this);
					entrance.Deserialize (stream);
				} 
				else if (chip_tenant.type_ == TYPE_TENANT && body_x[ 0] == house_number && body_y[ 0] == floor) 
				{
					tenantData = new TenantData (this);
					tenantData.Deserialize (stream);
					PlayerData.GetInstance().SetTenantData (tenantData);
				}
			}
			if (chip_stepId != -1) 
			{
				chip_step = apdat_.chipModels_K_ [chip_stepId];

				// Step nodes are built in TempNode only at the step's owning cell, using the saved
				// direction.
				if (house_number == body_x[ 1] && floor == body_y[ 1]) 
				{
					if (chip_step.type_ == TYPE_STAIR || chip_step.type_ == TYPE_ESCALATOR) 
					{
						TempNode.GetInstance().Build_step(chip_step, house_number, floor, direct);
					} 

				}
			}
		}
	}
}

/*
 * Runs a debug screen with three modes, each made of pages of rows: a tuning mode that edits game
 * constants, a window mode that opens dialogs and events, and a game-parameter mode that edits
 * save data and unlocks content. Each frame, Update reads keys, switches mode on the L1/R1
 * shoulders and calls the active mode's Update_ method. That method moves the row cursor select_
 * and the page index state_, then changes whatever value sits under the cursor. Draw then calls
 * the matching Draw_ method, which renders the same page from the same state_ and select_. Init
 * must run first because it caches the singletons all of these use. Most edits write straight into
 * static fields of other classes, so they take effect game-wide at once; a few are followed by a
 * recompute call so derived data follows the new value.
 */
using game_kasa;
using main;
using data_kasa;
using kairo.unity.form;
using kairo.unity.ui;

namespace form
{
/// <summary>
/// Debug form driven by the form manager. The three MODE_ values choose which Update_/Draw_ pair
/// handles a frame. state_ and select_ are shared by all three modes, which is why a mode switch
/// resets both.
/// </summary>
public class DebugTestForm : MyFormBase
{
	/// <summary>
	/// Values for the public mode field. GAMEPARAM acts as the hub: from PARAM or WINDOW either
	/// shoulder key leads to GAMEPARAM, and from GAMEPARAM L1 goes to WINDOW and R1 goes to PARAM.
	/// </summary>
	const int MODE_PARAM = 0;
	const int MODE_WINDOW = 1;
	const int MODE_GAMEPARAM = 2;
	/// <summary>
	/// Singletons cached by Init. The Update_ and Draw_ methods use them without null checks, so
	/// Init has to run before the first Update or Draw.
	/// </summary>
	AppData apdat_;
	Canvas canvas_;
	FormManager formMan_;
	/// <summary>
	/// Player singleton, also cached by Init. The heart row in Update_gameParam fetches the same
	/// singleton again into a local of the same name, which hides this field inside that block.
	/// </summary>
	PlayerData p_data;
	/// <summary>
	/// Highlighted row on the current page, counted from 0. Row 0 is the page switcher on every
	/// page of every mode. The field is shared across modes and reset to 0 on a mode change.
	/// </summary>
	int select_;
	/// <summary>
	/// Sub-choice for the apartment-event row on window page 2. It cycles 0..4 and indexes the
	/// constructPoint names in Draw_window.
	/// </summary>
	int select2_;
	int resource_;
	/// <summary>
	/// Current page within the active mode. Its range is 0 up to that mode's STATE_MAX minus one
	/// (18, 4 or 2 pages), so a value left over from another mode may not exist; Update resets it
	/// for that reason.
	/// </summary>
	int state_;
	/// <summary>
	/// Tick counter for the character preview. Draw_chHumanObj advances it once per call, so the
	/// preview animates at the draw rate.
	/// </summary>
	int frame_;
	int chara_;
	int bfd_;
	int[] battleFIeldList_;
	/// <summary>
	/// Active mode, one of the MODE_ constants; Update and Draw both branch on it. Because it is
	/// public, code outside this class can also change it.
	/// </summary>
	public int mode;
	
	//window
	int SOUND_BGM_ID;
	/// <summary>
	/// Indices into AppData.talks_ and newsTexts_ for window page 0. They are wrapped so they stay
	/// inside each table, and they keep their value across page and mode changes while the form
	/// lives.
	/// </summary>
	int TALK_CH_ID;
	int NEWS_CH_ID;
	int EM_CH_ID; 
	
	//gameParam
	int CUST_SELECT;
	/// <summary>
	/// Switches set to 1 by game-parameter rows and shown as on/off there. For most of them nothing
	/// in this class sets them back to 0, so the action they gate repeats on every frame that the
	/// row stays selected. The two capacity switches are cleared in the same frame they are set.
	/// </summary>
	int FLG_ALLTENANT;
	int FLG_ALLREGULAR;
	int FLG_CUSTOMER;
	int FLG_CLERK;
	int FLG_ALLAPART;
	int FLG_ALLSPFLOOR;
	/// <summary>
	/// 0 or 1. Selects the column pair BUY_MODE*2 and BUY_MODE*2+1 in each TenantData.TUSE_PARAM
	/// row on param page 16; Draw_param names 0 as a count per pick and 1 as a use count.
	/// </summary>
	int BUY_MODE;
	int FLG_CHECKCAPACITY;
	int FLG_CHECKCAPACITY2;
	int FLG_CHECKRIVALAPPEAR;
	int FLG_RELEASEALLMENU;
	/// <summary>
	/// Customer index used both by the preview on param page 12 and by the customer dialog on
	/// window page 2. It wraps over AppData.customer.Length, so both pages see the same choice.
	/// </summary>
	int CH_ID_CUSTOMER;
	/// <summary>
	/// 0 or 1. Page 12 shows 0 as 常連さん, and Draw_chHumanObj reads the animation speed at index 1 -
	/// CH_ID_REGULAR.
	/// </summary>
	int CH_ID_REGULAR;
	/// <summary>
	/// Preview animation choice 0..7, background choice 0..2, apartment area 0..3 for page 17, and
	/// the last-project display switch. Each is wrapped or clamped by its own row.
	/// </summary>
	int CH_ID_MOTION;
	int CH_ID_BACK;
	int CH_ID_APAARTAREA;
	int CH_ID_APARTPROJECT_LAST;
	/// <summary>
	/// Index into AppData.eventData_, wrapped over its length. Window page 3 passes it to
	/// ExecEvent.
	/// </summary>
	int CH_ID_EVENT;
	
	/// <summary>
	/// Results of GetKitaiti for HASHIGO_RATE[0] and HASHIGO_RATE[1]. Init fills them, and any L/R
	/// on param page 10 refreshes them, so they follow rate edits at once.
	/// </summary>
	int[] HASHIGO_YOSOKU = new int[2];
	/// <summary>
	/// Chosen task step for each apartment area 0..3 on game-parameter page 1. Each entry is
	/// clamped to that area's task_data.Size()-1.
	/// </summary>
	int[] CH_ID_AP_INDEX = new int[4];
	/// <summary>
	/// Jump helper for the page-12 preview. It is built at field initialization from the Human_K
	/// jump distance, time and wait as they stand at that moment. Draw_chHumanObj steps it on each
	/// call and reads ChAir and py from it.
	/// </summary>
	public JampObj jamp_obj =
	new JampObj(
				0, Human_K.ANIME_JAMP_DIS, Human_K.ANIME_JAMP_TIME, Human_K.ANIME_JAMP_WAIT);

	public DebugTestForm( ) : base(5)
	{
		
	}

	/// <summary>
	/// Prepares the form. Base initialization runs first, then the singleton caches, the key state,
	/// the soft labels and the two ladder predictions. The form opens on page 0 of PARAM mode.
	/// </summary>
	public override bool Init()
	{
		base.Init();
		apdat_ = AppData.GetInstance();
		canvas_ = Canvas.GetInstance();
		formMan_ = FormManager.GetInstance();
		p_data = PlayerData.GetInstance();
		// Runs before any Update, so the key checks used later begin from the state the canvas
		// decides here.
		canvas_.DecideKeyState();

		// The OK label set here is the one that every Update_ page polls, either to leave an inner
		// page or to close the form.
		base.SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[AppData.SOFTLABEL__OK], null, null);
		state_ = 0;
		
		// Seeds the ladder predictions so they hold values before any key on page 10 changes the
		// rates.
		HASHIGO_YOSOKU[0] = GetKitaiti(0);
		HASHIGO_YOSOKU[1] = GetKitaiti(1);
		
		mode = MODE_PARAM;
		
		return true;
	}

	/// <summary>
	/// Per-frame entry. It handles L1/R1 mode switching, then dispatches to the active mode's
	/// Update_ method. The return value of that method, including the result of a Pop, is dropped
	/// here, and Update returns true every frame.
	/// </summary>
	public override bool Update()
	{
		base.Update();
		
		//モード切替
		if(Canvas.GetInstance().CheckKeyPulse(Canvas.KEY_SELECT_L1))
		{
			// L1 pairs GAMEPARAM with WINDOW; from PARAM it goes to GAMEPARAM.
			if(mode == MODE_GAMEPARAM){
				mode = MODE_WINDOW;
			}else{
				mode = MODE_GAMEPARAM;
			}
			// Page and row are reset because the modes differ in page count (18, 4 and 2) and in
			// rows per page. For example, a state_ of 10 has no page in WINDOW mode.
			state_ = 0;
			select_ = 0;
		}
		
		
		// R1 pairs GAMEPARAM with PARAM; from WINDOW it goes to GAMEPARAM. If both shoulders pulse
		// in one frame, the two blocks run in order, so PARAM moves to GAMEPARAM and then straight
		// back to PARAM.
		if(Canvas.GetInstance().CheckKeyPulse(Canvas.KEY_SELECT_R1))
		{
			if(mode == MODE_GAMEPARAM){
				mode = MODE_PARAM;
			}else{
				mode = MODE_GAMEPARAM;
			}

			state_ = 0;
			select_ = 0;
		}

		// Only one Update_ method runs per frame, chosen by mode after any shoulder switch has
		// been applied.
		if(mode == MODE_PARAM)
		{
			Update_param( );
		}else if(mode == MODE_WINDOW)
		{
			Update_window( );
		}else if(mode == MODE_GAMEPARAM)
		{
			Update_gameParam( );
		}
		
		return true;
	}
	

	
	/// <summary>
	/// Handles the 18 tuning pages, and every page follows one pattern. U/D wraps select_ over that
	/// page's SELECT_MAX rows, row 0 turns pages, and each other row changes one value with L/R,
	/// sometimes with DECIDE as well. OK on page 0 pops the form; on any other page it returns to
	/// page 0. Bounds come from AppData.ClampMin/ClampMax with the limit written in each call, and
	/// most edited values are static fields of other classes.
	/// </summary>
	public bool Update_param()
	{
		// Number of pages. Draw_param has a branch for each page 0..17.
		int STATE_MAX = 18;

		if( state_ == 0 )
		{
			// Row count for page 0. It equals the 13 entries Draw_param lists for this page, so
			// the cursor lands only on drawn rows.
			int SELECT_MAX = 13;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				// SELECT_MAX is added before subtracting so the left operand never goes negative,
				// since C#'s % keeps the sign of the dividend. From row 0 with 13 rows,
				// (0+13-1)%13 = 12, so the cursor wraps to the last row.
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				// Moving down from row 12, (12+13+1)%13 = 0 wraps to the top; the extra
				// +SELECT_MAX does not change the result.
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}

			// Row 0 changes the page. Page changes only happen while select_ is 0, so the new page
			// opens with row 0 selected, and row 0 exists on every page.
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Previous page with wrap: from page 0, (0+18-1)%18 = 17, the last page.
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				
				// DECIDE also advances the page, but it is checked with CheckKeyPulse rather than
				// the CheckKeyRepeat used for L/R.
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			
			if(select_ == 1)	//横の設置可能数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The horizontal count moves in steps of 2 between 2 and 30. For example, 4
					// becomes 6 on R, and at 30 a further R stays at 30.
					PlayerData.now_HNNum = main.AppData.ClampMin(PlayerData.now_HNNum-2, 2);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.now_HNNum = main.AppData.ClampMax(PlayerData.now_HNNum+2, 30);
				}
				// The keys are checked again after both edits, so the entrance setup receives the
				// count as it stands once the L and R steps for this frame are done.
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
					|| canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Map.GetInstance().SetInitDepartEntrance(PlayerData.now_HNNum);
				}
			}
			
			if(select_ == 2)	//地上フロア数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Above-ground floors stay within 1..15; the basement count just below stays
					// within 0..5.
					PlayerData.now_FNum = main.AppData.ClampMin(PlayerData.now_FNum - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.now_FNum = main.AppData.ClampMax(PlayerData.now_FNum + 1, 15);
				}
			}
			
			if(select_ == 3)	//地下フロア数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					PlayerData.now_BFNum = main.AppData.ClampMin(PlayerData.now_BFNum - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.now_BFNum = main.AppData.ClampMax(PlayerData.now_BFNum + 1, 5);
				}
			}
			
			if(select_ == 4)	//カメラ移動制限フラグ
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// 1 - x flips between 0 and 1. L and R do the same thing, so if both repeat in
					// one frame the two flips cancel and the flag is unchanged.
					Map.flg_cameraFlg = 1 - Map.flg_cameraFlg;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Map.flg_cameraFlg = 1 - Map.flg_cameraFlg;
				}
			}
			
			if(select_ == 5)	//お客さんの出現間隔
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Spawn interval for customers, kept within 1..200 in steps of 1.
					HumanManager.apper_rate = main.AppData.ClampMin(HumanManager.apper_rate - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.apper_rate = main.AppData.ClampMax(HumanManager.apper_rate + 1, 200);
				}
			}
			if(select_ == 6)	//吹き出しの高さ
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Speech-bubble height, kept within 1..100.
					HumanManager.fukidashi_h = main.AppData.ClampMin(HumanManager.fukidashi_h  - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.fukidashi_h = main.AppData.ClampMax(HumanManager.fukidashi_h + 1, 100);
				}
			}
			
			if(select_ == 7)	//吹き出しtime幅min
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The bubble time bounds run 1..200, and each is clamped on its own; this page
					// does not order the min against the max.
					HumanManager.fukidashi_time_min = main.AppData.ClampMin(HumanManager.fukidashi_time_min  - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.fukidashi_time_min = main.AppData.ClampMax(HumanManager.fukidashi_time_min + 1, 200);
				}
			}
			if(select_ == 8)	//吹き出しtime幅max
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.fukidashi_time_max = main.AppData.ClampMin(HumanManager.fukidashi_time_max  - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.fukidashi_time_max = main.AppData.ClampMax(HumanManager.fukidashi_time_max + 1, 200);
				}
			}
			if(select_ == 9)	//吹き出しwait幅min
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The bubble wait bounds allow 0 as their floor, unlike the time bounds, which
					// stop at 1.
					HumanManager.fukidashi_wait_min = main.AppData.ClampMin(HumanManager.fukidashi_wait_min  - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.fukidashi_wait_min = main.AppData.ClampMax(HumanManager.fukidashi_wait_min + 1, 200);
				}
			}
			if(select_ == 10)	//吹き出しwait幅max
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.fukidashi_wait_max = main.AppData.ClampMin(HumanManager.fukidashi_wait_max  - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.fukidashi_wait_max = main.AppData.ClampMax(HumanManager.fukidashi_wait_max + 1, 200);
				}
			}
			if(select_ == 11)	//カメラ戻す速さ
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The camera return speed changes by 1 per step, and no bound is applied on
					// either side.
					Camera.modosuSpeedDefault--;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Camera.modosuSpeedDefault++;
				}
			}
			if(select_ == 12)	//シェアフラグ
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Writes element 16 of the system save ints: L stores 0 and R stores 1.
					// Draw_param shows 0 as 未 and any other value as 済.
					apdat_.sysSave_.ints[16] = 0;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					apdat_.sysSave_.ints[16] = 1;
				}
			}
			// Runs for any L/R on page 0 whatever row is selected, including page turns on row 0.
			// As a result, the camera limits are recomputed after every edit on this page.
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
			   || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
			{
				Camera.GetInstance().SetCameraLimitData();
			}


			// OK on page 0 closes the whole form. The return value goes back to Update, which
			// drops it.
			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				return formMan_.Pop();
			}
		}
		else if( state_ == 1)
		{
			// Fourteen rows, matching Draw_param page 1: the page switcher, five path costs and
			// eight money-popup settings.
			int SELECT_MAX = 14;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			
			
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			
			if(select_ == 1)	//移動コスト：通路
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The costs for corridor, both stair kinds, escalator and elevator all share
					// the range 1..100 in steps of 1.
					TempNode.COST_ROUTE = main.AppData.ClampMin(TempNode.COST_ROUTE - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TempNode.COST_ROUTE = main.AppData.ClampMax(TempNode.COST_ROUTE + 1, 100);
				}
			}
			if(select_ == 2)	//移動コスト：階段１
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TempNode.COST_STAIR_1 = main.AppData.ClampMin(TempNode.COST_STAIR_1 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TempNode.COST_STAIR_1 = main.AppData.ClampMax(TempNode.COST_STAIR_1 + 1, 100);
				}
			}
			if(select_ == 3)	//移動コスト：階段２
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TempNode.COST_STAIR_2 = main.AppData.ClampMin(TempNode.COST_STAIR_2 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TempNode.COST_STAIR_2 = main.AppData.ClampMax(TempNode.COST_STAIR_2 + 1, 100);
				}
			}
			if(select_ == 4)	//移動コスト：エスカレーター
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TempNode.COST_ESCALATOR = main.AppData.ClampMin(TempNode.COST_ESCALATOR - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TempNode.COST_ESCALATOR = main.AppData.ClampMax(TempNode.COST_ESCALATOR + 1, 100);
				}
			}
			
			if(select_ == 5)	//移動コスト：エレベーター
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TempNode.COST_ELEVATOR = main.AppData.ClampMin(TempNode.COST_ELEVATOR - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TempNode.COST_ELEVATOR = main.AppData.ClampMax(TempNode.COST_ELEVATOR + 1, 100);
				}
			}
			
			if(select_ == 6)	//入金_初期高さ
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The money values use a fixed-point scale of 10000 per shown unit. One press
					// moves 10000 and Draw_param divides by 10000, so 50000 shows as 5. The start
					// height may go negative, down to -1000000, which shows as -100.
					Tenant.MONEY_INITPY = main.AppData.ClampMin(Tenant.MONEY_INITPY - 10000, -1000000);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_INITPY = main.AppData.ClampMax(Tenant.MONEY_INITPY + 10000, 1000000);
				}
			}
			
			if(select_ == 7)	//入金_↑_距離
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The rise and fall distances run from 0 to 1000000, which displays as 0..100
					// after the division by 10000.
					Tenant.MONEY_UP_DIS = main.AppData.ClampMin(Tenant.MONEY_UP_DIS - 10000, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_UP_DIS = main.AppData.ClampMax(Tenant.MONEY_UP_DIS + 10000, 1000000);
				}
			}
			
			if(select_ == 8)	//入金_↑_時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The rise and fall times keep a floor of 2, not 1, and a ceiling of 100.
					Tenant.MONEY_UP_TIME = main.AppData.ClampMin(Tenant.MONEY_UP_TIME - 1, 2);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_UP_TIME = main.AppData.ClampMax(Tenant.MONEY_UP_TIME + 1, 100);
				}
			}
			
			if(select_ == 9)	//入金_↓_距離
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.MONEY_DOWN_DIS = main.AppData.ClampMin(Tenant.MONEY_DOWN_DIS - 10000, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_DOWN_DIS = main.AppData.ClampMax(Tenant.MONEY_DOWN_DIS + 10000, 1000000);
				}
			}
			
			if(select_ == 10)	//入金_↓_時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.MONEY_DOWN_TIME = main.AppData.ClampMin(Tenant.MONEY_DOWN_TIME - 1, 2);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_DOWN_TIME = main.AppData.ClampMax(Tenant.MONEY_DOWN_TIME + 1, 100);
				}
			}
			
			if(select_ == 11)	//入金_停止
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Stop time, popup interval and popup wait follow below. Stop time and
					// interval floor at 1; the wait floors at 0.
					Tenant.MONEY_STOP_TIME = main.AppData.ClampMin(Tenant.MONEY_STOP_TIME - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_STOP_TIME = main.AppData.ClampMax(Tenant.MONEY_STOP_TIME + 1, 100);
				}
			}
			
			if(select_ == 12)	//入金_出現間隔
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.MONEY_NUM_FRAME = main.AppData.ClampMin(Tenant.MONEY_NUM_FRAME - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_NUM_FRAME = main.AppData.ClampMax(Tenant.MONEY_NUM_FRAME + 1, 100);
				}
			}
			
			if(select_ == 13)	//入金_出現wait
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.MONEY_WAIT = main.AppData.ClampMin(Tenant.MONEY_WAIT - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.MONEY_WAIT = main.AppData.ClampMax(Tenant.MONEY_WAIT + 1, 100);
				}
			}
			
			// Any L/R on this page calls SetMovePathData, including on the money rows or a page
			// turn, so route data reflects the current costs right away.
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
			   || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
			{
				TempNode.GetInstance().SetMovePathData();
			}


			// OK on an inner page goes back to page 0 instead of closing. select_ keeps its value.
			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}

		}
		else if(state_ == 2)
		{
			// Sixteen rows. Rows 2 to 10 edit per-width arrays at index num_yokoSize, and rows 11
			// to 15 edit values that don't depend on width.
			int SELECT_MAX = 16;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//テナントのマス数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// num_yokoSize, 0..4, chooses which tenant width the next rows edit.
					// Draw_param shows it plus one, so 0 is the one-square tenant. Changing it
					// only moves the index; no array contents change.
					Tenant.num_yokoSize = main.AppData.ClampMin(Tenant.num_yokoSize - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.num_yokoSize = main.AppData.ClampMax(Tenant.num_yokoSize + 1, 4);
				}
			}
			if(select_ == 2)	//テナントの列の最大人数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Queue capacity for the chosen width, 1..3.
					Tenant.num_procession[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.num_procession[Tenant.num_yokoSize] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.num_procession[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.num_procession[Tenant.num_yokoSize] + 1, 3);
				}
			}
			
			if(select_ == 3)	//領域の左ライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The four region lines are 0..100 values per width. Each is clamped on its
					// own, so this page does not keep start before end.
					Tenant.eva_startLine_x[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.eva_startLine_x[Tenant.num_yokoSize] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.eva_startLine_x[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.eva_startLine_x[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 4)	//領域の右ライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.eva_endLine_x[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.eva_endLine_x[Tenant.num_yokoSize] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.eva_endLine_x[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.eva_endLine_x[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 5)	//領域の上ライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.eva_startLine_z[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.eva_startLine_z[Tenant.num_yokoSize] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.eva_startLine_z[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.eva_startLine_z[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 6)	//領域の下ライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.eva_endLine_z[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.eva_endLine_z[Tenant.num_yokoSize] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.eva_endLine_z[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.eva_endLine_z[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 7)	//領域内で横に並ぶ人数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// People per row and per column inside the region, each 1..100 for the chosen
					// width.
					Tenant.num_lineYoko[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.num_lineYoko[Tenant.num_yokoSize] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.num_lineYoko[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.num_lineYoko[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 8)	//領域内で縦に並ぶ人数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.num_lineTate[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.num_lineTate[Tenant.num_yokoSize] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.num_lineTate[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.num_lineTate[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 9)	//テナントの入口
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Entrance and exit positions per width, 0..100.
					Tenant.eva_entrance[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.eva_entrance[Tenant.num_yokoSize] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.eva_entrance[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.eva_entrance[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 10)	//テナントの出口
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.eva_exit[Tenant.num_yokoSize] = main.AppData.ClampMin(Tenant.eva_exit[Tenant.num_yokoSize] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.eva_exit[Tenant.num_yokoSize] = main.AppData.ClampMax(Tenant.eva_exit[Tenant.num_yokoSize] + 1, 100);
				}
			}
			
			if(select_ == 11)	//行きのライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// eva_moveLine has one entry each for the going, returning and clerk lines,
					// indices 0, 1 and 2. Each is 0..100, and none depends on the width selector.
					HumanManager.eva_moveLine[0] = main.AppData.ClampMin(HumanManager.eva_moveLine[0] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.eva_moveLine[0] = main.AppData.ClampMax(HumanManager.eva_moveLine[0] + 1, 100);
				}
			}
			if(select_ == 12)	//帰りのライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.eva_moveLine[1] = main.AppData.ClampMin(HumanManager.eva_moveLine[1] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.eva_moveLine[1] = main.AppData.ClampMax(HumanManager.eva_moveLine[1] + 1, 100);
				}
			}
			if(select_ == 13)	//店員のライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.eva_moveLine[2] = main.AppData.ClampMin(HumanManager.eva_moveLine[2] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.eva_moveLine[2] = main.AppData.ClampMax(HumanManager.eva_moveLine[2] + 1, 100);
				}
			}
			if(select_ == 14)	//テナントOUT_停止時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The stop time after leaving a tenant floors at 1; the stop position just
					// below floors at 0. Both cap at 100.
					HumanManager.tenantOut_stopTime = main.AppData.ClampMin(HumanManager.tenantOut_stopTime - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.tenantOut_stopTime = main.AppData.ClampMax(HumanManager.tenantOut_stopTime + 1, 100);
				}
			}
			if(select_ == 15)	//テナントOUT_停止位置
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.tenantOut_stopDis = main.AppData.ClampMin(HumanManager.tenantOut_stopDis - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.tenantOut_stopDis = main.AppData.ClampMax(HumanManager.tenantOut_stopDis + 1, 100);
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 3)
		{
			// Six rows: the switcher, two 0/1 toggles and three train settings.
			int SELECT_MAX = 6;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//はしごに通る道
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// hashigo_route toggles between 0 and 1. It indexes the two-entry 奥/手前 list in
					// Draw_param, so it must stay 0 or 1.
					HumanManager.hashigo_route = 1 - HumanManager.hashigo_route;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.hashigo_route =  1 - HumanManager.hashigo_route;
				}
			}
			if(select_ == 2)	//地上からのお客出現判定
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Ground-spawn check flag, toggled the same way; Draw_param shows it as a raw
					// number.
					HumanManager.appear_fromGround = 1 - HumanManager.appear_fromGround;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.appear_fromGround =  1 - HumanManager.appear_fromGround;
				}
			}
			if(select_ == 3)	//電車の来客数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Train customer count and wait cap run 1..200; the spawn width below runs
					// 1..100.
					VehicleManager.train_customerNum = main.AppData.ClampMin(VehicleManager.train_customerNum - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					VehicleManager.train_customerNum = main.AppData.ClampMax(VehicleManager.train_customerNum + 1, 200);
				}
			}
			if(select_ == 4)	//電車の出現waitMAX
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					VehicleManager.train_customerWaitMax = main.AppData.ClampMin(VehicleManager.train_customerWaitMax - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					VehicleManager.train_customerWaitMax = main.AppData.ClampMax(VehicleManager.train_customerWaitMax + 1, 200);
				}
			}
			if(select_ == 5)	//電車の出現横幅
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					VehicleManager.train_customerW = main.AppData.ClampMin(VehicleManager.train_customerW - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					VehicleManager.train_customerW = main.AppData.ClampMax(VehicleManager.train_customerW + 1, 100);
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 4)
		{
			// Four rows: the switcher and three display toggles on AppData.
			int SELECT_MAX = 4;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//吹き出し表示
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Each toggle indexes a two-entry off/on list in Draw_param. The 1 - x flip
					// keeps each one at 0 or 1, as long as it started there.
					AppData.FLG_FUKIDASHI_DISP = 1 - AppData.FLG_FUKIDASHI_DISP;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					AppData.FLG_FUKIDASHI_DISP = 1 - AppData.FLG_FUKIDASHI_DISP;
				}
			}
			if(select_ == 2)	//入金表示
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					AppData.FLG_NYUUKIN = 1 - AppData.FLG_NYUUKIN;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					AppData.FLG_NYUUKIN = 1 - AppData.FLG_NYUUKIN;
				}
			}
			if(select_ == 3)	//買い物袋表示
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					AppData.FLG_SHOPPING_BAG = 1 - AppData.FLG_SHOPPING_BAG;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					AppData.FLG_SHOPPING_BAG = 1 - AppData.FLG_SHOPPING_BAG;
				}
			}
			


			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 5)
		{
			// Nine rows. Rows 2 to 5 edit tf_data[setIndex]; the last three rows edit single
			// values.
			int SELECT_MAX = 9;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//P番号
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// setIndex, 0..1, chooses which tf_data entry rows 2 to 5 edit. Draw_param
					// shows it as p1 or p2.
					Tenant.setIndex = main.AppData.ClampMin(Tenant.setIndex - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.setIndex = main.AppData.ClampMax(Tenant.setIndex + 1, 1);
				}
			}
			if(select_ == 2)	//移動方向
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Direction and method are 0..2, matching the three-entry D and M name lists
					// in Draw_param.
					Tenant.tf_data[Tenant.setIndex][0] = main.AppData.ClampMin(Tenant.tf_data[Tenant.setIndex][0] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.tf_data[Tenant.setIndex][0] = main.AppData.ClampMax(Tenant.tf_data[Tenant.setIndex][0] + 1, 2);
				}
			}
			if(select_ == 3)	//移動方法
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Tenant.tf_data[Tenant.setIndex][1] = main.AppData.ClampMin(Tenant.tf_data[Tenant.setIndex][1] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.tf_data[Tenant.setIndex][1] = main.AppData.ClampMax(Tenant.tf_data[Tenant.setIndex][1] + 1, 2);
				}
			}
			if(select_ == 4)	//移動距離
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Distance uses the 10000 fixed-point scale, up to 2000000, which shows as
					// 200.
					Tenant.tf_data[Tenant.setIndex][2] = main.AppData.ClampMin(Tenant.tf_data[Tenant.setIndex][2] - 10000, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.tf_data[Tenant.setIndex][2] = main.AppData.ClampMax(Tenant.tf_data[Tenant.setIndex][2] + 10000, 2000000);
				}
			}
			if(select_ == 5)	//移動時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Move time floors at 2 and caps at 100.
					Tenant.tf_data[Tenant.setIndex][3] = main.AppData.ClampMin(Tenant.tf_data[Tenant.setIndex][3] - 1, 2);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.tf_data[Tenant.setIndex][3] = main.AppData.ClampMax(Tenant.tf_data[Tenant.setIndex][3] + 1, 100);
				}
			}
			if(select_ == 6)	//初期位置
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Start position also uses fixed point, from -1000000 to 1000000 in steps of
					// 10000.
					Tenant.tf_initPy = main.AppData.ClampMin(Tenant.tf_initPy - 10000, -1000000);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.tf_initPy = main.AppData.ClampMax(Tenant.tf_initPy + 10000, 1000000);
				}
			}
			if(select_ == 7)	//道がないの表示間隔
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Interval for the no-route popup runs 1..500; the camera's lower margin below
					// runs 1..200.
					Tenant.TF_NOROUTE_TIME = main.AppData.ClampMin(Tenant.TF_NOROUTE_TIME - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.TF_NOROUTE_TIME = main.AppData.ClampMax(Tenant.TF_NOROUTE_TIME + 1, 500);
				}
			}
			if(select_ == 8)	//カメラ、下の余白
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Camera.CURSOR_MOVE_Y_DOWN = main.AppData.ClampMin(Camera.CURSOR_MOVE_Y_DOWN - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Camera.CURSOR_MOVE_Y_DOWN = main.AppData.ClampMax(Camera.CURSOR_MOVE_Y_DOWN + 1, 200);
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 6)
		{
			// Six rows. Row 1 picks the route, and rows 2 to 5 edit that route's bonus and three
			// weights.
			int SELECT_MAX = 6;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//ROUTE
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// DE_R, 0..1, chooses the route whose values the next rows edit. Draw_param
					// names 0 行き and 1 はしご.
					HumanManager.DE_R = main.AppData.ClampMin(HumanManager.DE_R - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.DE_R = main.AppData.ClampMax(HumanManager.DE_R + 1, 1);
				}
			}
			if(select_ == 2)	//1Fのボーナス
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The steps are uneven: L subtracts 10, R adds 1 and DECIDE adds 10, all kept
					// within 0..1000. From 0, three R presses and one DECIDE give 13.
					HumanManager.DECIDE_TENANT_F_BONUS[HumanManager.DE_R] = main.AppData.ClampMin(HumanManager.DECIDE_TENANT_F_BONUS[HumanManager.DE_R] - 10, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.DECIDE_TENANT_F_BONUS[HumanManager.DE_R] = main.AppData.ClampMax(HumanManager.DECIDE_TENANT_F_BONUS[HumanManager.DE_R] + 1, 1000);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					HumanManager.DECIDE_TENANT_F_BONUS[HumanManager.DE_R] = main.AppData.ClampMax(HumanManager.DECIDE_TENANT_F_BONUS[HumanManager.DE_R] + 10, 1000);
				}
			}
			if(select_ == 3)	//テナントのP1
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The value is scaled by 10, reduced by 10, truncated to an int and divided
					// back by 10. A stored 3 becomes 20 and then 2. The negative check below takes
					// the place of a ClampMin call and keeps the floor at 0.
					HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] = (int)(HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] * 10 - 10);
					HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] /= 10;
					if(HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] < 0)
					{
						HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] = 0;
					}
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// R adds 1 and DECIDE adds 10 to the ten-times value before it is divided
					// back. No upper bound is applied to this weight.
					HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] = (int)(HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] * 10 + 1);
					HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] /= 10;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] = (int)(HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] * 10 + 10);
					HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] /= 10;
				}
			}
			if(select_ == 4)	//テナントのP2
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Weights P2 and P3 use the same L -10, R +1, DECIDE +10 steps as the bonus,
					// within 0..1000.
					HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R] = main.AppData.ClampMin(HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R] - 10, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R] = main.AppData.ClampMax(HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R] + 1, 1000);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R] = main.AppData.ClampMax(HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R] + 10, 1000);
				}
			}
			if(select_ == 5)	//テナントのP3
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] = main.AppData.ClampMin(HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] - 10, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] = main.AppData.ClampMax(HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] + 1, 1000);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] = main.AppData.ClampMax(HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] + 10, 1000);
				}
			}
			//全部0だったら
			if(HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R] == 0
			   && HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R] == 0
			   && HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] == 0)
			{
				// When all three weights of the current route are 0, P3 is set to 1, so after this
				// block at least one weight for DE_R is non-zero. For example, with P1 and P2 at
				// 0, lowering a P3 of 5 with L gives 0 and then 1.
				HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R] = 1;
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}else if(state_ == 7)
		{
			// Fifteen rows: stay times, the one-time-customer share, four gauge phases, gauge
			// height and wait, and heart timing and odds.
			int SELECT_MAX = 15;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//接客値minのときの利用時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Stay time at minimum and at maximum service value, each 1..1000. The two are
					// clamped independently.
					HumanManager.time_useTenantMin = main.AppData.ClampMin(HumanManager.time_useTenantMin - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.time_useTenantMin = main.AppData.ClampMax(HumanManager.time_useTenantMin + 1, 1000);
				}
			}
			if(select_ == 2)	//接客値maxのときの利用時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.time_useTenantMax = main.AppData.ClampMin(HumanManager.time_useTenantMax - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.time_useTenantMax = main.AppData.ClampMax(HumanManager.time_useTenantMax + 1, 1000);
				}
			}
			if(select_ == 3)	//一見の出現割合
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Share of one-time customers, 0..100.
					HumanManager.debug_appearNonRegularRate = main.AppData.ClampMin(HumanManager.debug_appearNonRegularRate - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.debug_appearNonRegularRate = main.AppData.ClampMax(HumanManager.debug_appearNonRegularRate + 1, 100);
				}
			}
			
			//PHASE幅調整
			if(select_ == 4)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Gauge phases P1 to P4 each run 1..100. Their sum becomes GET_HAPPY_END_TIME
					// further down.
					Human_K.GET_HAPPY_TIME_P1 = main.AppData.ClampMin(Human_K.GET_HAPPY_TIME_P1 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HAPPY_TIME_P1 = main.AppData.ClampMax(Human_K.GET_HAPPY_TIME_P1 + 1, 100);
				}
			}
			if(select_ == 5)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.GET_HAPPY_TIME_P2 = main.AppData.ClampMin(Human_K.GET_HAPPY_TIME_P2 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HAPPY_TIME_P2 = main.AppData.ClampMax(Human_K.GET_HAPPY_TIME_P2 + 1, 100);
				}
			}
			if(select_ == 6)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.GET_HAPPY_TIME_P3 = main.AppData.ClampMin(Human_K.GET_HAPPY_TIME_P3 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HAPPY_TIME_P3 = main.AppData.ClampMax(Human_K.GET_HAPPY_TIME_P3 + 1, 100);
				}
			}
			if(select_ == 7)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.GET_HAPPY_TIME_P4 = main.AppData.ClampMin(Human_K.GET_HAPPY_TIME_P4 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HAPPY_TIME_P4 = main.AppData.ClampMax(Human_K.GET_HAPPY_TIME_P4 + 1, 100);
				}
			}
			if(select_ == 8)	//ゲージの高さ
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Gauge height and gauge wait allow 0 as their floor.
					Human_K.GET_HAPPY_H = main.AppData.ClampMin(Human_K.GET_HAPPY_H - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HAPPY_H = main.AppData.ClampMax(Human_K.GET_HAPPY_H + 1, 100);
				}
			}
			if(select_ == 9)	//ゲージのwait
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.GET_HAPPY_WAIT = main.AppData.ClampMin(Human_K.GET_HAPPY_WAIT - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HAPPY_WAIT = main.AppData.ClampMax(Human_K.GET_HAPPY_WAIT + 1, 100);
				}
			}

			if(select_ == 10)	//ハートの全体の時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Total heart time, heart stop and heart after-time each run 1..100.
					Human_K.GET_HEART_END_TIME = main.AppData.ClampMin(Human_K.GET_HEART_END_TIME - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HEART_END_TIME = main.AppData.ClampMax(Human_K.GET_HEART_END_TIME + 1, 100);
				}
			}
			if(select_ == 11)	//ハートとまる
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.GET_HEART_HEART_STOP = main.AppData.ClampMin(Human_K.GET_HEART_HEART_STOP - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HEART_HEART_STOP = main.AppData.ClampMax(Human_K.GET_HEART_HEART_STOP + 1, 100);
				}
			}
			if(select_ == 12)	//ハートの余韻
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.GET_HEART_AFTER = main.AppData.ClampMin(Human_K.GET_HEART_AFTER - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HEART_AFTER = main.AppData.ClampMax(Human_K.GET_HEART_AFTER + 1, 100);
				}
			}
			
			if(select_ == 13)	//ハートの獲得確率
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Heart chance runs 1..100; the heart wait below allows 0.
					HumanManager.debug_getHeartRate = main.AppData.ClampMin(HumanManager.debug_getHeartRate - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.debug_getHeartRate = main.AppData.ClampMax(HumanManager.debug_getHeartRate + 1, 100);
				}
			}
			
			if(select_ == 14)	//ハート出現Wait
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.GET_HEART_WAIT = main.AppData.ClampMin(Human_K.GET_HEART_WAIT - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.GET_HEART_WAIT = main.AppData.ClampMax(Human_K.GET_HEART_WAIT + 1, 100);
				}
			}
			//フェーズの調整時に、スタート時間計算
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
			   ||canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
			{
				// Recomputed on any L/R on this page, not only on the phase rows. With phases 10,
				// 20, 10 and 5 the end time is 45.
				Human_K.GET_HAPPY_END_TIME = Human_K.GET_HAPPY_TIME_P1 + Human_K.GET_HAPPY_TIME_P2 + Human_K.GET_HAPPY_TIME_P3 + Human_K.GET_HAPPY_TIME_P4;
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}else if(state_ == 8)
		{
			// Three rows: the switcher, the area camera time and the area camera flag.
			int SELECT_MAX = 3;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//エリア事業時にカメラが切り替わる時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Camera switch time for the area projects floors at 2 and caps at 100.
					SubForm.AREA_CAMERA_MOVE_TIME = main.AppData.ClampMin(SubForm.AREA_CAMERA_MOVE_TIME - 1, 2);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					SubForm.AREA_CAMERA_MOVE_TIME = main.AppData.ClampMax(SubForm.AREA_CAMERA_MOVE_TIME + 1, 100);
				}
			}
			if(select_ == 2)	//周辺地域カメラ移動flg
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The area camera flag indexes the off/on list in Draw_param.
					SubForm.AREA_CAMERA_MOVE_FLG = 1 - SubForm.AREA_CAMERA_MOVE_FLG;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					SubForm.AREA_CAMERA_MOVE_FLG = 1 - SubForm.AREA_CAMERA_MOVE_FLG;
				}
			}
			
			

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}else if(state_ == 9)
		{
			// Eleven rows. Rows 2 to 10 edit arrays at index CUST_SELECT.
			int SELECT_MAX = 11;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// CUST_SELECT, 0 or 1, chooses the customer kind that rows 2 to 10 edit.
					// Draw_param names 0 一見さん and 1 常連さん.
					CUST_SELECT = 1 - CUST_SELECT;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CUST_SELECT = 1 - CUST_SELECT;
				}
			}
			if(select_ == 2)	//常連歩行速度:通路
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The element is read through an int cast before the step, so any fraction is
					// lost: 3.7 becomes 2 on L or 4 on R. The result is kept within 1..100.
					HumanManager.human_vx[CUST_SELECT] = main.AppData.ClampMin((int)HumanManager.human_vx[CUST_SELECT]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.human_vx[CUST_SELECT] = main.AppData.ClampMax((int)HumanManager.human_vx[CUST_SELECT]+ 1, 100);
				}
			}
			if(select_ == 3)	//常連歩行速度:階段、エスカレーター
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Speed on stairs and escalators, with the same cast and step, within 1..200.
					HumanManager.V_ELSE[CUST_SELECT] = main.AppData.ClampMin((int)HumanManager.V_ELSE[CUST_SELECT]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.V_ELSE[CUST_SELECT] = main.AppData.ClampMax((int)HumanManager.V_ELSE[CUST_SELECT]+ 1, 200);
				}
			}
			if(select_ == 4)	//常連:tenant入つく移動速度
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Tenant entry speed moves by 0.1 as a float and is held at 1 or above; no
					// ceiling applies. The exit speed below works the same way.
					HumanManager.V_TENANT_IN[CUST_SELECT] = HumanManager.V_TENANT_IN[CUST_SELECT] - 0.1f;
					if(HumanManager.V_TENANT_IN[CUST_SELECT] <1) HumanManager.V_TENANT_IN[CUST_SELECT] = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.V_TENANT_IN[CUST_SELECT] = HumanManager.V_TENANT_IN[CUST_SELECT] + 0.1f;
				}
			}
			if(select_ == 5)	//常連:tenant出る移動速度
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.V_TENANT_OUT[CUST_SELECT] = HumanManager.V_TENANT_OUT[CUST_SELECT] - 0.1f;
					if(HumanManager.V_TENANT_OUT[CUST_SELECT] <1) HumanManager.V_TENANT_OUT[CUST_SELECT] = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.V_TENANT_OUT[CUST_SELECT] = HumanManager.V_TENANT_OUT[CUST_SELECT] + 0.1f;
				}
			}
			if(select_ == 6)	//常連:歩行アニメの幅
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Walk animation length, 1..100. Draw_chHumanObj divides by this value, so the
					// floor of 1 keeps that division defined.
					HumanManager.V_ANIME_TIME[CUST_SELECT] = main.AppData.ClampMin(HumanManager.V_ANIME_TIME[CUST_SELECT] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.V_ANIME_TIME[CUST_SELECT] = main.AppData.ClampMax(HumanManager.V_ANIME_TIME[CUST_SELECT] + 1, 100);
				}
			}
			if(select_ == 7)	//移動時間:階段1
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Move times for the two stair kinds, the escalator and the elevator, each
					// 1..100 for the chosen customer kind.
					HumanManager.time_stair1[CUST_SELECT] = main.AppData.ClampMin(HumanManager.time_stair1[CUST_SELECT] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.time_stair1[CUST_SELECT] = main.AppData.ClampMax(HumanManager.time_stair1[CUST_SELECT] + 1, 100);
				}
			}
			if(select_ == 8)	//移動時間:階段2
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.time_stair2[CUST_SELECT] = main.AppData.ClampMin(HumanManager.time_stair2[CUST_SELECT] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.time_stair2[CUST_SELECT] = main.AppData.ClampMax(HumanManager.time_stair2[CUST_SELECT] + 1, 100);
				}
			}
			if(select_ == 9)	//移動時間:エスカレーター
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.time_escalator[CUST_SELECT] = main.AppData.ClampMin(HumanManager.time_escalator[CUST_SELECT] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.time_escalator[CUST_SELECT] = main.AppData.ClampMax(HumanManager.time_escalator[CUST_SELECT] + 1, 100);
				}
			}
			if(select_ == 10)	//移動時間:エレベーター
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.time_elevator[CUST_SELECT] = main.AppData.ClampMin(HumanManager.time_elevator[CUST_SELECT] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.time_elevator[CUST_SELECT] = main.AppData.ClampMax(HumanManager.time_elevator[CUST_SELECT] + 1, 100);
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 10)
		{
			// Eight rows: a counter reset, two ladder rates, the weather and three weather speeds.
			int SELECT_MAX = 8;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//入店客数リセット
			{
				// Only a DECIDE pulse acts on this row. It zeroes both ladder sums and both ladder
				// customer counts at indices 0 and 1.
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					HumanManager.SUM_HASHIGO[0] = 0;
					HumanManager.SUM_HASHIGO[1] = 0;
					HumanManager.NUM_HASHIGO_CUSTOMER[0] = 0;
					HumanManager.NUM_HASHIGO_CUSTOMER[1] = 0;
				}
			}
			if(select_ == 2)	//はしごを使う確率：一見
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Ladder rate for index 0, 1..100. A rate of 100 makes GetValue return 0 for
					// every count, so that prediction becomes 0.
					HumanManager.HASHIGO_RATE[0] = main.AppData.ClampMin(HumanManager.HASHIGO_RATE[0] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.HASHIGO_RATE[0] = main.AppData.ClampMax(HumanManager.HASHIGO_RATE[0] + 1, 100);
				}
			}
			if(select_ == 3)	//はしごを使う確率：常連
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.HASHIGO_RATE[1] = main.AppData.ClampMin(HumanManager.HASHIGO_RATE[1] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.HASHIGO_RATE[1] = main.AppData.ClampMax(HumanManager.HASHIGO_RATE[1] + 1, 100);
				}
			}
			
			if(select_ == 4)	//現在の天気
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Weather index 0..3, matching the four names Draw_param shows.
					PlayerData.GetInstance().now_weather = main.AppData.ClampMin(PlayerData.GetInstance().now_weather - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.GetInstance().now_weather = main.AppData.ClampMax(PlayerData.GetInstance().now_weather + 1, 3);
				}
			}
			
			if(select_ == 5)	//雲のスピード
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Cloud, rain and snow speeds each run 1..100.
					PlayerData.WEATHER_SPEED_CLOUD = main.AppData.ClampMin(PlayerData.WEATHER_SPEED_CLOUD - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.WEATHER_SPEED_CLOUD = main.AppData.ClampMax(PlayerData.WEATHER_SPEED_CLOUD + 1, 100);
				}
			}
			if(select_ == 6)	//雨のスピード
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					PlayerData.WEATHER_SPEED_RAIN = main.AppData.ClampMin(PlayerData.WEATHER_SPEED_RAIN - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.WEATHER_SPEED_RAIN = main.AppData.ClampMax(PlayerData.WEATHER_SPEED_RAIN + 1, 100);
				}
			}
			if(select_ == 7)	//雪のスピード
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					PlayerData.WEATHER_SPEED_SNOW = main.AppData.ClampMin(PlayerData.WEATHER_SPEED_SNOW - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.WEATHER_SPEED_SNOW = main.AppData.ClampMax(PlayerData.WEATHER_SPEED_SNOW + 1, 100);
				}
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
			   || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
			{
				// Any L/R on this page refreshes both predictions, so they track HASHIGO_RATE
				// edits immediately.
				HASHIGO_YOSOKU[0] = GetKitaiti(0);
				HASHIGO_YOSOKU[1] = GetKitaiti(1);
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 11)
		{
			// Sixteen rows of animation, shutter, popularity and sale settings.
			int SELECT_MAX = 16;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//レジ利用：Phase1
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The two checkout animation phases each run 1..100.
					Human_K.ANIME_USEREGI_TIME_P1 = main.AppData.ClampMin(Human_K.ANIME_USEREGI_TIME_P1 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.ANIME_USEREGI_TIME_P1 = main.AppData.ClampMax(Human_K.ANIME_USEREGI_TIME_P1 + 1, 100);
				}
			}
			if(select_ == 2)	//レジ利用：Phase2
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.ANIME_USEREGI_TIME_P2 = main.AppData.ClampMin(Human_K.ANIME_USEREGI_TIME_P2 - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.ANIME_USEREGI_TIME_P2 = main.AppData.ClampMax(Human_K.ANIME_USEREGI_TIME_P2 + 1, 100);
				}
			}
			if(select_ == 3)	//ジャンプ：to頂点時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The jump settings write Human_K statics. The preview's jamp_obj received its
					// constructor arguments when this form was created.
					Human_K.ANIME_JAMP_TIME = main.AppData.ClampMin(Human_K.ANIME_JAMP_TIME - 1, 2);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.ANIME_JAMP_TIME = main.AppData.ClampMax(Human_K.ANIME_JAMP_TIME + 1, 100);
				}
			}
			if(select_ == 4)	//ジャンプ：to頂点距離
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Jump distance uses the 10000 fixed-point scale, 0..1000000. Draw_param shows
					// it divided by 10000 as dots.
					Human_K.ANIME_JAMP_DIS = main.AppData.ClampMin(Human_K.ANIME_JAMP_DIS - 10000, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.ANIME_JAMP_DIS = main.AppData.ClampMax(Human_K.ANIME_JAMP_DIS + 10000, 1000000);
				}
			}
			if(select_ == 5)	//ジャンプ：回数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Jump count and pre-jump wait floor at 1; the jump chance below floors at 0.
					// All cap at 100.
					Human_K.ANIME_JAMP_NUM = main.AppData.ClampMin(Human_K.ANIME_JAMP_NUM - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.ANIME_JAMP_NUM = main.AppData.ClampMax(Human_K.ANIME_JAMP_NUM + 1, 100);
				}
			}
			if(select_ == 6)	//ジャンプ：ジャンプ前のWait
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.ANIME_JAMP_WAIT = main.AppData.ClampMin(Human_K.ANIME_JAMP_WAIT - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.ANIME_JAMP_WAIT = main.AppData.ClampMax(Human_K.ANIME_JAMP_WAIT + 1, 100);
				}
			}
			if(select_ == 7)	//ジャンプ：ジャンプ確率
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.ANIME_JAMP_RATE = main.AppData.ClampMin(Human_K.ANIME_JAMP_RATE - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.ANIME_JAMP_RATE = main.AppData.ClampMax(Human_K.ANIME_JAMP_RATE + 1, 100);
				}
			}
			if(select_ == 8)	//クラークのアクション：実行確率
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Clerk action chance, 1..1000. Draw_param shows it as 1/N, so a value of 50
					// reads 1/50.
					Human_K.CLERKACT_RATE = main.AppData.ClampMin(Human_K.CLERKACT_RATE - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.CLERKACT_RATE = main.AppData.ClampMax(Human_K.CLERKACT_RATE + 1, 1000);
				}
			}
			if(select_ == 9)	//クラークのアクション：フレーム
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.CLERKACT_FRAME = main.AppData.ClampMin(Human_K.CLERKACT_FRAME - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.CLERKACT_FRAME = main.AppData.ClampMax(Human_K.CLERKACT_FRAME + 1, 100);
				}
			}
			if(select_ == 10)	//クラークのアクション：回数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Human_K.CLERKACT_NUM = main.AppData.ClampMin(Human_K.CLERKACT_NUM - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Human_K.CLERKACT_NUM = main.AppData.ClampMax(Human_K.CLERKACT_NUM + 1, 100);
				}
			}
			if(select_ == 11)	//シャッターの開閉時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Shutter animation time runs 1..300.
					TenantData.SHUTTER_ANIME_TIME = main.AppData.ClampMin(TenantData.SHUTTER_ANIME_TIME - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.SHUTTER_ANIME_TIME = main.AppData.ClampMax(TenantData.SHUTTER_ANIME_TIME + 1, 300);
				}
			}
			if(select_ == 12)	//デパートの人気値
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Popularity moves by -100 on L, +100 on R and +1000 on DECIDE, within
					// 0..10000. Draw_param divides by 100, so 2500 shows as 25.
					PlayerData.depart_popularPoint = main.AppData.ClampMin(PlayerData.depart_popularPoint- 100, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.depart_popularPoint = main.AppData.ClampMax(PlayerData.depart_popularPoint+ 100, 10000);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					PlayerData.depart_popularPoint = main.AppData.ClampMax(PlayerData.depart_popularPoint+ 1000, 10000);
				}
			}
			if(select_ == 13)	//ＳＡＬＥ：閉店時に消費するハートの値
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The three sale values each run 1..300.
					TenantData.SALE_HEART_DECRE = main.AppData.ClampMin(TenantData.SALE_HEART_DECRE - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.SALE_HEART_DECRE = main.AppData.ClampMax(TenantData.SALE_HEART_DECRE+ 1, 300);
				}
			}
			if(select_ == 14)	//ＳＡＬＥ：期間（週）
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.SALE_WEEK = main.AppData.ClampMin(TenantData.SALE_WEEK - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.SALE_WEEK = main.AppData.ClampMax(TenantData.SALE_WEEK + 1, 300);
				}
			}
			if(select_ == 15)	//ＳＡＬＥ：話題値の上昇値
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.SALE_RATE = main.AppData.ClampMin(TenantData.SALE_RATE - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.SALE_RATE = main.AppData.ClampMax(TenantData.SALE_RATE + 1, 300);
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		
		else if(state_ == 12)
		{
			// Five rows choosing what the character preview below the list shows.
			int SELECT_MAX = 5;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//CHﾊﾞﾝ番号
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Wraps over customer.Length using the add-before-subtract form. An empty
					// customer table would make % divide by zero.
					CH_ID_CUSTOMER = (CH_ID_CUSTOMER - 1 + apdat_.customer.Length) % apdat_.customer.Length;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_CUSTOMER = (CH_ID_CUSTOMER + 1) % apdat_.customer.Length;
				}
			}
			if(select_ == 2)	//常連か
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Regular flag for the preview, flipped between 0 and 1.
					CH_ID_REGULAR = 1 - CH_ID_REGULAR;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_REGULAR = 1 - CH_ID_REGULAR;
				}
			}
			if(select_ == 3)	//アニメーション
			{
				// A local count of 8 equals the eight motion names in Draw_param, and
				// Draw_chHumanObj maps each index to an animation set.
				int CH_AINME_MOTUON_MAX = 8;
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					CH_ID_MOTION = (CH_ID_MOTION - 1 + CH_AINME_MOTUON_MAX) % CH_AINME_MOTUON_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_MOTION = (CH_ID_MOTION + 1) % CH_AINME_MOTUON_MAX;
				}
			}if(select_ == 4)	//CHで使う背景
			{
				// Three backgrounds, matching the three BACK names in Draw_param.
				int CH_AINME_BACK_MAX = 3;
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					CH_ID_BACK = (CH_ID_BACK - 1 + CH_AINME_BACK_MAX) % CH_AINME_BACK_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_BACK = (CH_ID_BACK + 1) % CH_AINME_BACK_MAX;
				}
			}


			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		
		else if(state_ == 13)
		{
			// Single-row page. With SELECT_MAX 1 both wrap formulas give 0, so only the page
			// switcher exists and the page just shows the economy graph.
			int SELECT_MAX = 1;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 14)
		{
			// Ten rows of sale, return-time, tenant-level, camera and spawn limits.
			int SELECT_MAX = 10;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//SALEテナントが選ばれる確率
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Chance of picking a sale tenant, 1..100.
					HumanManager.DECIDE_SALETENANT_RATE = main.AppData.ClampMin(HumanManager.DECIDE_SALETENANT_RATE - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.DECIDE_SALETENANT_RATE = main.AppData.ClampMax(HumanManager.DECIDE_SALETENANT_RATE + 1, 100);
				}
			}
			if(select_ == 2)	//帰宅時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// The return time, 1..399, encodes a week and a percent. Draw_param shows
					// value/100+1 weeks and value%100 percent, so 250 reads 3週 50%.
					PlayerData.RETURNHOUR = main.AppData.ClampMin(PlayerData.RETURNHOUR - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.RETURNHOUR = main.AppData.ClampMax(PlayerData.RETURNHOUR + 1, 399);
				}
			}
			if(select_ == 3)	//入店禁止時間
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// No-entry time uses the same week-and-percent encoding and range.
					PlayerData.RETURNHOUR_ENTRANCE = main.AppData.ClampMin(PlayerData.RETURNHOUR_ENTRANCE - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.RETURNHOUR_ENTRANCE = main.AppData.ClampMax(PlayerData.RETURNHOUR_ENTRANCE + 1, 399);
				}
			}
			if(select_ == 4)	//テナントMAXLV
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Maximum tenant level runs 1..399.
					TenantData.LV_MAX = main.AppData.ClampMin(TenantData.LV_MAX - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.LV_MAX = main.AppData.ClampMax(TenantData.LV_MAX + 1, 399);
				}
			}
			if(select_ == 5)	//カメラの当たり幅
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Camera hit width runs 1..100; the flag below toggles whether Draw shows it.
					Camera.HIT_R = main.AppData.ClampMin(Camera.HIT_R - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Camera.HIT_R = main.AppData.ClampMax(Camera.HIT_R + 1, 100);
				}
			}
			if(select_ == 6)	//カメラの当たり幅表示FLG
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					Camera.FLG_DISP_HITR = 1 - Camera.FLG_DISP_HITR;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Camera.FLG_DISP_HITR = 1 - Camera.FLG_DISP_HITR;
				}
			}
			if(select_ == 7)	//電車からの来客MAX
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Spawn caps from train and helicopter each run 1..100.
					HumanManager.MAX_FROM_TRAIN = main.AppData.ClampMin(HumanManager.MAX_FROM_TRAIN - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.MAX_FROM_TRAIN = main.AppData.ClampMax(HumanManager.MAX_FROM_TRAIN + 1, 100);
				}
			}
			if(select_ == 8)	//ヘリからの来客MAX
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					HumanManager.MAX_FROM_HELI = main.AppData.ClampMin(HumanManager.MAX_FROM_HELI - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					HumanManager.MAX_FROM_HELI = main.AppData.ClampMax(HumanManager.MAX_FROM_HELI + 1, 100);
				}
			}
			if(select_ == 9)	//高級品の出る確率
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// High-grade item chance runs 1..100.
					Service.RATE_GETHQITEM = main.AppData.ClampMin(Service.RATE_GETHQITEM - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Service.RATE_GETHQITEM = main.AppData.ClampMax(Service.RATE_GETHQITEM + 1, 100);
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 15)
		{
			// Six rows editing per-width TenantData arrays.
			int SELECT_MAX = 6;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//テナントの列数数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// This is the same num_yokoSize selector as on page 2, so choosing a width
					// here also changes what page 2 edits.
					Tenant.num_yokoSize = main.AppData.ClampMin(Tenant.num_yokoSize - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					Tenant.num_yokoSize = main.AppData.ClampMax(Tenant.num_yokoSize + 1, 4);
				}
			}
			if(select_ == 2)	//テナントの列の最大人数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Maximum users in the use space, 1..6, for the chosen width.
					TenantData.MAXNUM_USERSPACE[Tenant.num_yokoSize] = main.AppData.ClampMin(TenantData.MAXNUM_USERSPACE[Tenant.num_yokoSize] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.MAXNUM_USERSPACE[Tenant.num_yokoSize] = main.AppData.ClampMax(TenantData.MAXNUM_USERSPACE[Tenant.num_yokoSize] + 1, 6);
				}
			}
			
			if(select_ == 3)	//領域内の利用スポットの数
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Use-point count and the two use-point lines each run 1..100. Their floor is
					// 1, unlike the region lines on page 2, which floor at 0.
					TenantData.NUM_USEPOINT[Tenant.num_yokoSize] = main.AppData.ClampMin(TenantData.NUM_USEPOINT[Tenant.num_yokoSize] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.NUM_USEPOINT[Tenant.num_yokoSize] = main.AppData.ClampMax(TenantData.NUM_USEPOINT[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 4)	//利用ポイント：stateがnormalの時に開始するライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.USEPOINT_LINE_LEFT[Tenant.num_yokoSize] = main.AppData.ClampMin(TenantData.USEPOINT_LINE_LEFT[Tenant.num_yokoSize] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.USEPOINT_LINE_LEFT[Tenant.num_yokoSize] = main.AppData.ClampMax(TenantData.USEPOINT_LINE_LEFT[Tenant.num_yokoSize] + 1, 100);
				}
			}
			if(select_ == 5)	//利用ポイント：stateがnormalの時終えるライン
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.USEPOINT_LINE_RIGHT[Tenant.num_yokoSize] = main.AppData.ClampMin(TenantData.USEPOINT_LINE_RIGHT[Tenant.num_yokoSize] - 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.USEPOINT_LINE_RIGHT[Tenant.num_yokoSize] = main.AppData.ClampMax(TenantData.USEPOINT_LINE_RIGHT[Tenant.num_yokoSize] + 1, 100);
				}
			}



			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 16)
		{
			// Twelve rows. Rows 2 to 11 pair up as min and max for five TUSE_PARAM categories.
			int SELECT_MAX = 12;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//個数／利用回数の切り替え
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// BUY_MODE flips between 0 and 1. This moves every pair below to the other
					// column pair without changing any stored value.
					BUY_MODE = 1 - BUY_MODE;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					BUY_MODE = 1 - BUY_MODE;
				}
			}
			if(select_ == 2)	//商品：最低
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Each row pair edits one TUSE_PARAM row. The even row edits column BUY_MODE*2
					// and the odd row edits BUY_MODE*2+1, each 1..10. With BUY_MODE 1, the next
					// row edits column 3 of row 0.
					TenantData.TUSE_PARAM[0][BUY_MODE*2] = main.AppData.ClampMin(TenantData.TUSE_PARAM[0][BUY_MODE*2]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[0][BUY_MODE*2] = main.AppData.ClampMax(TenantData.TUSE_PARAM[0][BUY_MODE*2]+ 1, 10);
				}
			}
			if(select_ == 3)	//商品：最高
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[0][BUY_MODE*2+1] = main.AppData.ClampMin(TenantData.TUSE_PARAM[0][BUY_MODE*2+1]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[0][BUY_MODE*2+1] = main.AppData.ClampMax(TenantData.TUSE_PARAM[0][BUY_MODE*2+1]+ 1, 10);
				}
			}
			// The food and browsing rows react only while BUY_MODE is 0. With BUY_MODE 1, their
			// columns 2 and 3 are not changed here.
			if(select_ == 4 && BUY_MODE==0)	//食事：最低
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[1][BUY_MODE*2] = main.AppData.ClampMin(TenantData.TUSE_PARAM[1][BUY_MODE*2]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[1][BUY_MODE*2] = main.AppData.ClampMax(TenantData.TUSE_PARAM[1][BUY_MODE*2]+ 1, 10);
				}
			}
			if(select_ == 5 && BUY_MODE==0)	//食事：最高
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[1][BUY_MODE*2+1] = main.AppData.ClampMin(TenantData.TUSE_PARAM[1][BUY_MODE*2+1]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[1][BUY_MODE*2+1] = main.AppData.ClampMax(TenantData.TUSE_PARAM[1][BUY_MODE*2+1]+ 1, 10);
				}
			}
			if(select_ == 6)	//遊び系：最低
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[2][BUY_MODE*2] = main.AppData.ClampMin(TenantData.TUSE_PARAM[2][BUY_MODE*2]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[2][BUY_MODE*2] = main.AppData.ClampMax(TenantData.TUSE_PARAM[2][BUY_MODE*2]+ 1, 10);
				}
			}
			if(select_ == 7)	//遊び系：最高
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[2][BUY_MODE*2+1] = main.AppData.ClampMin(TenantData.TUSE_PARAM[2][BUY_MODE*2+1]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[2][BUY_MODE*2+1] = main.AppData.ClampMax(TenantData.TUSE_PARAM[2][BUY_MODE*2+1]+ 1, 10);
				}
			}
			if(select_ == 8 && BUY_MODE==0)	//閲覧：最低
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[3][BUY_MODE*2] = main.AppData.ClampMin(TenantData.TUSE_PARAM[3][BUY_MODE*2]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[3][BUY_MODE*2] = main.AppData.ClampMax(TenantData.TUSE_PARAM[3][BUY_MODE*2]+ 1, 10);
				}
			}
			if(select_ == 9 && BUY_MODE==0)	//閲覧：最高
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[3][BUY_MODE*2+1] = main.AppData.ClampMin(TenantData.TUSE_PARAM[3][BUY_MODE*2+1]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[3][BUY_MODE*2+1] = main.AppData.ClampMax(TenantData.TUSE_PARAM[3][BUY_MODE*2+1]+ 1, 10);
				}
			}
			// Refresh category: row 4 of TUSE_PARAM, min and max.
			if(select_ == 10)	//リフレッシュ：最低
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[4][BUY_MODE*2] = main.AppData.ClampMin(TenantData.TUSE_PARAM[4][BUY_MODE*2]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[4][BUY_MODE*2] = main.AppData.ClampMax(TenantData.TUSE_PARAM[4][BUY_MODE*2]+ 1, 10);
				}
			}
			if(select_ == 11)	//リフレッシュ：最高
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					TenantData.TUSE_PARAM[4][BUY_MODE*2+1] = main.AppData.ClampMin(TenantData.TUSE_PARAM[4][BUY_MODE*2+1]- 1, 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.TUSE_PARAM[4][BUY_MODE*2+1] = main.AppData.ClampMax(TenantData.TUSE_PARAM[4][BUY_MODE*2+1]+ 1, 10);
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		else if(state_ == 17)
		{
			// Two selectable rows. Draw_param lists further rows for this page that are display
			// only.
			int SELECT_MAX = 2;
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			if(select_ == 1)	//APﾅﾘｱの番号
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Area index 0..3 wraps; the +4 on the R side has no effect on the result. The
					// value indexes ApartArea.AREA_NAME and apart_area in Draw_param.
					CH_ID_APAARTAREA = (CH_ID_APAARTAREA - 1 + 4 ) % 4;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_APAARTAREA = (CH_ID_APAARTAREA + 1 + 4 ) % 4;
				}
			}

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				state_ = 0;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Runs the four dialog-test pages. Row 0 turns pages as in Update_param. Other rows either
	/// build a SubForm from a numeric id, sometimes with a second argument, and Push it, or first
	/// adjust an id with L/R. OK on any page closes this form instead of returning to page 0.
	/// </summary>
	public bool Update_window()
	{
		// Four pages; Draw_window has a branch for each.
		int STATE_MAX = 4;
		if( state_ == 0 )
		{
			// Sixteen rows, equal to the labels Draw_window lists for page 0.
			int SELECT_MAX = 16;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			
			
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}

			if(select_ == 1)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Wraps over AppData.talks_.Length. The table must not be empty, or the %
					// would divide by zero.
					TALK_CH_ID = (TALK_CH_ID + main.AppData.talks_.Length - 1) % main.AppData.talks_.Length;
				}
				
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TALK_CH_ID = (TALK_CH_ID + 1) % main.AppData.talks_.Length;
				}
				
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					// On DECIDE, builds the talk dialog for the current TALK_CH_ID and pushes it
					// through this form's Push.
					SubForm talkForm = 
						SubForm.MakeTalkForm(TALK_CH_ID, null);
					
					Push(talkForm);
				}
			}
			if(select_ == 2)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// News index wraps over apdat_.newsTexts_.Length, and DECIDE opens it the same
					// way.
					NEWS_CH_ID = (NEWS_CH_ID +apdat_.newsTexts_.Length - 1) % apdat_.newsTexts_.Length;
				}
				
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					NEWS_CH_ID = (NEWS_CH_ID + 1) % apdat_.newsTexts_.Length;
				}
				
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					SubForm newsForm = 
						SubForm.MakeNews(NEWS_CH_ID, null);
					
					Push(newsForm);
				}
			}
			if(select_ == 3 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				// From here on, each row opens one SubForm by fixed id on a DECIDE pulse. The id
				// goes straight to the SubForm constructor.
				SubForm form_toiawase = new SubForm(22);
				Push(form_toiawase);
			}
			if(select_ == 4 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(23);
				Push(form_toiawase);
			}
			// Rows 5, 7 and 11 have no action. Draw_window marks their labels with a leading //.
			if(select_ == 5 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				//ch_デパートの方針のランクアップ
			}
			if(select_ == 6 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(27);
				Push(form_toiawase);
			}
			if(select_ == 7 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				//ch_テナント情報（契約テナント一覧）
			}
			if(select_ == 8 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(32);
				Push(form_toiawase);
			}
			if(select_ == 9 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(33);
				Push(form_toiawase);
			}
			if(select_ == 10 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(36);
				Push(form_toiawase);
			}
			if(select_ == 11 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				//ch_アイテム装備
			}
			if(select_ == 12 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				// Two forms are pushed on one DECIDE: the talk form for id 6 first, then SubForm
				// 40.
				Push(SubForm.MakeTalkForm(6, null));
				SubForm form_toiawase = new SubForm(40);
				Push(form_toiawase);
			}
			if(select_ == 13 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(44);
				Push(form_toiawase);
			}
			if(select_ == 14 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(50);
				Push(form_toiawase);
			}
			if(select_ == 15 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(52, 0);
				Push(form_toiawase);
			}


			// OK closes the form from page 0 as well as from every other window page.
			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				return FormManager.GetInstance( ).Pop( );
			}
		}

		else if( state_ == 1)	//第二窓口
		{
			// Sixteen rows for the second dialog page.
			int SELECT_MAX = 16;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			
			
			
			
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			
			if(select_ == 1 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(56);
				Push(form_toiawase);
			}
			if(select_ == 2 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(58);
				Push(form_toiawase);
			}
			if(select_ == 3 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(59);
				Push(form_toiawase);
			}
			if(select_ == 4 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(60);
				Push(form_toiawase);
			}
			if(select_ == 5 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(61);
				Push(form_toiawase);
			}
			if(select_ == 6 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(64);
				Push(form_toiawase);
			}
			if(select_ == 7 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(25, 41);
				Push(form_toiawase);
			}
			// Row 8 has an empty body and doesn't check DECIDE.
			if(select_ == 8)
			{
				//ch_アパートの完成
			}
			if(select_ == 9 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(26);
				Push(form_toiawase);
			}
			if(select_ == 10 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(51);
				Push(form_toiawase);
			}
			if(select_ == 11 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(54, 0);
				Push(form_toiawase);
			}
			if(select_ == 12 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(66);
				Push(form_toiawase);
			}
			if(select_ == 13 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(67);
				Push(form_toiawase);
			}
			if(select_ == 14 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(63);
				Push(form_toiawase);
			}
			if(select_ == 15 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(68, 0);
				Push(form_toiawase);
			}


			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				return FormManager.GetInstance( ).Pop( );
			}
		}
		else if(state_ == 2)	//第三窓口
		{
			// Fifteen rows for the third dialog page.
			int SELECT_MAX = 15;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			
			
			
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			
			//アパート事業イベント
			if(select_ == 1)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// select2_ wraps over five choices. Draw_window shows the chosen one from
					// constructPoint next to the row label.
					select2_ = (select2_ + 5 - 1) % 5;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					select2_ = (select2_ + 1) % 5;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					// Choices 0 to 2 share SubForm 73 and pass select2_ as the second argument.
					// Choices 3 and 4 open 80 and 81, each with 10.
					if(select2_ >= 0 && select2_ <= 2)
					{
						SubForm form_toiawase = new SubForm(73, select2_);
						Push(form_toiawase);
					}else if(select2_ == 3)
					{
						SubForm form_toiawase = new SubForm(80, 10);
						Push(form_toiawase);
					}else if(select2_ == 4)
					{
						SubForm form_toiawase = new SubForm(81, 10);
						Push(form_toiawase);
					}
				}
			}
			if(select_ == 2 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(35, 0);
				Push(form_toiawase);
			}
			if(select_ == 3 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(34, 0);
				Push(form_toiawase);
			}
			if(select_ == 4 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(74, 1);
				Push(form_toiawase);
			}
			if(select_ == 5 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(70);
				Push(form_toiawase);
			}
			if(select_ == 6 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(39);
				Push(form_toiawase);
			}
			if(select_ == 7 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(41);
				Push(form_toiawase);
			}
			if(select_ == 8 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(42);
				Push(form_toiawase);
			}
			if(select_ == 9 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				// Looks up the comment text for customer[1]'s first regular comment id, then shows
				// it in a talk form built with id 0 and that text.
				string talk_ = apdat_.customer_comment[apdat_.customer[1].regular_commentId[0]].comment_;
				Push(SubForm.MakeTalkForm(0, talk_, null));
			}
			if(select_ == 10)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// This is the same CH_ID_CUSTOMER as param page 12, so either page's choice
					// carries over to the other.
					CH_ID_CUSTOMER = (CH_ID_CUSTOMER - 1 + apdat_.customer.Length) % apdat_.customer.Length;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_CUSTOMER = (CH_ID_CUSTOMER + 1) % apdat_.customer.Length;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					// Opens SubForm 75 for the selected customer. Draw_window shows that
					// customer's name beside the id.
					SubForm form_toiawase = new SubForm(75, CH_ID_CUSTOMER);
					Push(form_toiawase);
				}
			}
			if(select_ == 11 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(43);
				Push(form_toiawase);
			}
			if(select_ == 12 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				// Pushes talk forms 12 and 13 and then SubForm 77, in that order, on one DECIDE.
				Push(SubForm.MakeTalkForm(12, null));
				Push(SubForm.MakeTalkForm(13, null));
				SubForm form_toiawase = new SubForm(77);
				Push(form_toiawase);
			}
			if(select_ == 13 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(72);
				Push(form_toiawase);
			}
			if(select_ == 14 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(30);
				Push(form_toiawase);
				// SetTenant runs after Push on the same object and hands it the tenant at map slot
				// [6][14].
				form_toiawase.SetTenant(Map.GetInstance().tenant[6][14]);
			}
			

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				return FormManager.GetInstance( ).Pop( );
			}
		}else if(state_ == 3)	//第四窓口
		{
			// Six rows for the fourth dialog page.
			int SELECT_MAX = 6;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			
			
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			
			if(select_ == 1 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(45);
				Push(form_toiawase);
				// Like the tenant dialog on page 2, the form is pushed before its tenant is set.
				form_toiawase.SetTenant(Map.GetInstance().tenant[6][14]);
				
			}
			if(select_ == 2 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(47);
				Push(form_toiawase);
				form_toiawase.SetTenant(Map.GetInstance().tenant[6][14]);
			}
			if(select_ == 3 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				// Raises depart_lv by one with no bound before opening SubForm 71. Game-parameter
				// page 0 clamps the same value to 0..5.
				p_data.depart_lv ++;
				SubForm form_toiawase = new SubForm(71);
				Push(form_toiawase);
			}
			if(select_ == 4 && canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
			{
				SubForm form_toiawase = new SubForm(15);
				Push(form_toiawase);
			}
			if(select_ == 5)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Event index wraps over eventData_.Length; the +Length on the R side does not
					// change the result.
					CH_ID_EVENT = (CH_ID_EVENT - 1 + main.AppData.GetInstance().eventData_.Length) % main.AppData.GetInstance().eventData_.Length;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_EVENT = (CH_ID_EVENT + 1 + main.AppData.GetInstance().eventData_.Length) % main.AppData.GetInstance().eventData_.Length;
				}
				// DECIDE here is checked with CheckKeyRepeat, like L/R, rather than the
				// CheckKeyPulse used on the other DECIDE rows of this mode.
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					main.AppData.GetInstance().ExecEvent(CH_ID_EVENT, null);
				}
			}
			

			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				return FormManager.GetInstance( ).Pop( );
			}
		}
		return true;
	}
	
	/// <summary>
	/// Handles the two save-data and unlock pages. Page 0 edits the calendar, money, hearts, BGM,
	/// day length and store level, and can mark all tenants, customers, clerks and special floors
	/// as found. Page 1 toggles cheat flags, applies test tenant layouts, forces the rival, opens
	/// menus and sets apartment-area task steps. OK on either page closes the form.
	/// </summary>
	public bool Update_gameParam()
	{
		// Two pages; Draw_gameParam has a branch for each.
		int STATE_MAX = 2;
		if( state_ == 0 )
		{
			// Sixteen rows, equal to the labels Draw_gameParam lists for page 0.
			int SELECT_MAX = 16;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			
			if(select_ == 1)
			{
				//年
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Year index in the save ints, 0..100. Draw shows it plus one, so 0 reads as
					// year 1.
					apdat_.save_.ints[SaveData.INT__YEAR] = main.AppData.ClampMin(apdat_.save_.ints[SaveData.INT__YEAR] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					apdat_.save_.ints[SaveData.INT__YEAR] = main.AppData.ClampMax(apdat_.save_.ints[SaveData.INT__YEAR] + 1, 100);
				}
			}
			if(select_ == 2)
			{
				//月
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Month wraps 0..11: from 0, L gives (0-1+12)%12 = 11. The year does not
					// change when the month wraps.
					apdat_.save_.ints[SaveData.INT__MONTH] = (apdat_.save_.ints[SaveData.INT__MONTH] - 1 + 12) % 12;
					
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					apdat_.save_.ints[SaveData.INT__MONTH] = (apdat_.save_.ints[SaveData.INT__MONTH] + 1 + 12) % 12;
				}
			}
			if(select_ == 3)
			{
				//週
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Week wraps 0..3 on its own, without changing the month.
					apdat_.save_.ints[SaveData.INT__WEEK] = (apdat_.save_.ints[SaveData.INT__WEEK] - 1 + 4) % 4;
					
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					apdat_.save_.ints[SaveData.INT__WEEK] = (apdat_.save_.ints[SaveData.INT__WEEK] + 1 + 4) % 4;
				}
			}
			if(select_ == 4)
			{
				//音の移動
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Wraps over the loaded sound list. Draw_gameParam takes the shown name from
					// its own fixed list by the same index.
					SOUND_BGM_ID = (SOUND_BGM_ID - 1 + apdat_.resSound_.sound.Length) % apdat_.resSound_.sound.Length;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					SOUND_BGM_ID = (SOUND_BGM_ID + 1) % apdat_.resSound_.sound.Length;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					// Plays the chosen id as BGM while DECIDE repeats.
					apdat_.PlayBgm(SOUND_BGM_ID);
				}
			}
			if(select_ == 5)
			{
				//お金
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Money is stored in lngs[LNG__PY]: L -1000, R +1000, DECIDE +100000, kept
					// between 0 and 1000000000. Draw shows it with CommaSeparate and the 万 suffix.
					apdat_.save_.lngs[SaveData.LNG__PY] = main.AppData.ClampMin(apdat_.save_.lngs[SaveData.LNG__PY] - 1000, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					apdat_.save_.lngs[SaveData.LNG__PY] = main.AppData.ClampMax(apdat_.save_.lngs[SaveData.LNG__PY] + 1000, 1000000000);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					apdat_.save_.lngs[SaveData.LNG__PY] = main.AppData.ClampMax(apdat_.save_.lngs[SaveData.LNG__PY] + 100000, 1000000000);
				}
			}
			if(select_ == 6)
			{
				//ハート
				PlayerData p_data = PlayerData.GetInstance();
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// L removes one heart through SubHeart, R adds one through AddHeart, and
					// DECIDE adds 100.
					p_data.SubHeart(1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					p_data.AddHeart(1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					p_data.AddHeart(100);
				}
			}

			if(select_ == 7)
			{
				//テナント発見ALL
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					FLG_ALLTENANT = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_ALLTENANT = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_ALLTENANT = 1;
				}
				// Once FLG_ALLTENANT is 1 it stays 1, so this loop runs on every frame that row 7
				// is selected. chipModel_find skips models already found, so DiscoverTenant is
				// called only for models not yet found.
				if(FLG_ALLTENANT == 1)
				{
					PlayerData playerData = PlayerData.GetInstance();
					// Walks chipModels_K_ from the last index down to 0. The two category branches
					// do the same work.
					for(int chipModel_K_Index=(apdat_.chipModels_K_.Length-1); chipModel_K_Index>=0; chipModel_K_Index--)
					{
						if(apdat_.chipModels_K_[chipModel_K_Index].category_ < 2)
						{
							if(playerData.chipModel_find[chipModel_K_Index]) continue;
							ChipModel chipModel_K_ = apdat_.chipModels_K_[chipModel_K_Index];
							playerData.DiscoverTenant(chipModel_K_);
						}
						else
						{
							if(playerData.chipModel_find[chipModel_K_Index]) continue;
							ChipModel chipModel_K_ = apdat_.chipModels_K_[chipModel_K_Index];
							playerData.DiscoverTenant(chipModel_K_);
						}
					}
				}
			}
			if(select_ == 8)
			{
				//全員常連
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					FLG_ALLREGULAR = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_ALLREGULAR = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_ALLREGULAR = 1;
				}
				if(FLG_ALLREGULAR == 1)
				{
					// Starts at 1, leaving customer[0] unchanged, and sets regular_info to 1 on
					// every frame that row 8 is selected once the flag is on.
					for(int i=1; i<apdat_.customer.Length; i++)
					{
						apdat_.customer[i].regular_info = 1;
					}
				}
			}
			if(select_ == 9)
			{
				//お客常連発見
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					FLG_CUSTOMER = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_CUSTOMER = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_CUSTOMER = 1;
				}
				if(FLG_CUSTOMER == 1)
				{
					// Passes every customer, index 0 included, to DiscovertCustomer on each such
					// frame.
					for(int i=0; i<apdat_.customer.Length; i++)
					{
						p_data.DiscovertCustomer(apdat_.customer[i]);
					}
				}
			}
			if(select_ == 10)
			{
				//店員全員発見
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					FLG_CLERK = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_CLERK = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_CLERK = 1;
				}
				if(FLG_CLERK == 1)
				{
					// Passes every clerk to DiscoverClerk in the same repeating way.
					for(int i=0; i<apdat_.clerk.Length; i++)
					{
						p_data.DiscoverClerk(apdat_.clerk[i]);
					}
				}
			}
			// Row 11 has no action. Draw_gameParam labels it //周辺施設 and shows FLG_ALLAPART.
			if(select_ == 11)
			{
				
			}
			if(select_ == 12)
			{
				//専門フロア全部発見
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					FLG_ALLSPFLOOR = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_ALLSPFLOOR = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_ALLSPFLOOR = 1;
				}
				if(FLG_ALLSPFLOOR == 1)
				{
					// Marks every special-floor slot as found, for whatever length spFloor_numFind
					// has.
					for(int i=0; i<p_data.spFloor_numFind.Length; i++)
					{
						p_data.spFloor_numFind[i] = true;
					}
				}
			}
			if(select_ == 13)
			{
				//フィーバーフラグ
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// L, R and DECIDE all flip the fever flag, so two of them repeating in one
					// frame cancel out.
					PlayerData.GetInstance().flg_fever = 1 - PlayerData.GetInstance().flg_fever;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					PlayerData.GetInstance().flg_fever = 1 - PlayerData.GetInstance().flg_fever;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					PlayerData.GetInstance().flg_fever = 1 - PlayerData.GetInstance().flg_fever;
				}
				// While fever is on and this row stays selected, each frame resets
				// depart_popularPoint to 100 and then recalculates the sale point with 2 and 0.
				if(PlayerData.GetInstance().flg_fever ==  1)
				{
					//人気値を自動的に変更
					PlayerData.depart_popularPoint = 100;
					PlayerData.GetInstance( ).Cal_departSalePoint(2, 0);
				}
			}

			if(select_ == 14)
			{
				//１週の体感時間
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Seconds per in-game day, 1..100.
					main.AppData.DAY_SECOND = main.AppData.ClampMin(main.AppData.DAY_SECOND - 1 , 1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					main.AppData.DAY_SECOND = main.AppData.ClampMax(main.AppData.DAY_SECOND + 1, 100);
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R)
				   ||canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// FRAME_TIME is 10800 / (DAY_SECOND × 20) using integer division: 3 gives 180,
					// 7 gives 77 (from 77.1), and 100 gives 5. The floor of 1 keeps the divisor at
					// 20 or more.
					main.AppData.FRAME_TIME = 10800 / (main.AppData.DAY_SECOND * 20);
				}
			}
			if(select_ == 15)
			{
				//デパートLV
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Store level 0..5 in steps of 1.
					p_data.depart_lv = main.AppData.ClampMin(p_data.depart_lv- 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					p_data.depart_lv = main.AppData.ClampMax(p_data.depart_lv + 1, 5);
				}
			}

			// OK closes the form from this page.
			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				return FormManager.GetInstance( ).Pop( );
			}
		}
		else if( state_ == 1)
		{
			// Thirteen rows for page 1.
			int SELECT_MAX = 13;
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
			{
				select_ = (select_ + SELECT_MAX - 1) % SELECT_MAX;
			}
			
			
			if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
			{
				select_ = (select_ + SELECT_MAX + 1) % SELECT_MAX;
			}
			
			
			if(select_ == 0)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					state_ = (state_ + STATE_MAX - 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					state_ =(state_ + 1) % STATE_MAX;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
				{
					state_ = (state_ + 1) % STATE_MAX;
				}
			}
			
			
			if(select_ == 1)
			{
				//サービス開発100%
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Service-development flag, flipped by L, R or DECIDE. It indexes the off/on
					// list in Draw.
					TenantData.FLG_SERVICE_DEVELOP = 1 - TenantData.FLG_SERVICE_DEVELOP;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					TenantData.FLG_SERVICE_DEVELOP = 1 - TenantData.FLG_SERVICE_DEVELOP;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					TenantData.FLG_SERVICE_DEVELOP = 1 - TenantData.FLG_SERVICE_DEVELOP;
				}
				
			}
			if(select_ == 2)
			{
				//自販機テナント全部
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// Only R or DECIDE arms this row. The flag is cleared in the same frame,
					// SetDebugDepartTenant(0) is applied and Pop is called, so Draw_gameParam
					// shows it as off.
					FLG_CHECKCAPACITY = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_CHECKCAPACITY = 1;
				}
				if(FLG_CHECKCAPACITY == 1)
				{
					FLG_CHECKCAPACITY = 0;
					Map.GetInstance().SetDebugDepartTenant(0);
					Pop();
				}
			}
			if(select_ == 3)
			{
				//八百屋テナント全部
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_CHECKCAPACITY2 = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_CHECKCAPACITY2 = 1;
				}
				if(FLG_CHECKCAPACITY2 == 1)
				{
					FLG_CHECKCAPACITY2 = 0;
					// Same sequence with layout 1.
					Map.GetInstance().SetDebugDepartTenant(1);
					Pop();
				}
			}
			if(select_ == 4)
			{
				//ランキング必ず目標達成
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Ranking-win flag, flipped by L, R or DECIDE.
					RankingEva.FLG_RANKING_WIN = 1- RankingEva.FLG_RANKING_WIN;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					RankingEva.FLG_RANKING_WIN = 1- RankingEva.FLG_RANKING_WIN;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					RankingEva.FLG_RANKING_WIN = 1- RankingEva.FLG_RANKING_WIN;
				}
			}
			if(select_ == 5)
			{
				//ライバル登場
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_CHECKRIVALAPPEAR = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_CHECKRIVALAPPEAR = 1;
				}
				if(FLG_CHECKRIVALAPPEAR == 1)
				{
					// Sets the rival-appear bit in flg_eventAct and calls AppearFirst. The switch
					// is not cleared in this class, so with the row still selected both steps
					// repeat every frame.
					p_data.flg_eventAct = kairo.unity.util.BitUtil.On(p_data.flg_eventAct, PlayerData.EVENT_ACT_RIVALAPPEAR);
					Rival.GetInstance().AppearFirst();
				}
			}
			if(select_ == 6)
			{
				//ランクアップ１回だけok
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					// Monthly rank-win flag, flipped the same way as the ranking flag above.
					RankingEva.FLG_MONTH_RANK_WIN = 1- RankingEva.FLG_MONTH_RANK_WIN;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					RankingEva.FLG_MONTH_RANK_WIN = 1 - RankingEva.FLG_MONTH_RANK_WIN;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					RankingEva.FLG_MONTH_RANK_WIN = 1- RankingEva.FLG_MONTH_RANK_WIN;
				}
			}
			if(select_ == 7)
			{
				//メニュー系全部開放
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					FLG_RELEASEALLMENU = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					FLG_RELEASEALLMENU = 1;
				}
				// R or DECIDE sets three game-open bits in flg_game with BitUtil.On.
				// FLG_RELEASEALLMENU only records for the display that this happened.
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R)
				   || canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					p_data.flg_game = kairo.unity.util.BitUtil.On(p_data.flg_game, PlayerData.GAME_OPEN_AREAAPART);
					p_data.flg_game = kairo.unity.util.BitUtil.On(p_data.flg_game, PlayerData.GAME_OPEN_BUYTENANT);
					p_data.flg_game = kairo.unity.util.BitUtil.On(p_data.flg_game, PlayerData.GAME_OPEN_SALE);
				}
			}
			if(select_ == 8)
			{
				//周辺地域事業ラスト
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					CH_ID_APARTPROJECT_LAST = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					CH_ID_APARTPROJECT_LAST = 1;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R)
				   || canvas_.CheckKeyRepeat(Canvas.KEY_DECIDE))
				{
					// Moves areas 0, 2 and 3 to their last task step, task_data.Size()-1, with
					// task_state 0. Area 1 is left as it is.
					AppData.GetInstance().apart_area[0].task_lv = AppData.GetInstance().apart_area[0].task_data.Size()-1;
					AppData.GetInstance().apart_area[0].task_index = AppData.GetInstance().apart_area[0].task_data.Size()-1;
					AppData.GetInstance().apart_area[0].task_state = 0;
					AppData.GetInstance().apart_area[2].task_lv = AppData.GetInstance().apart_area[2].task_data.Size()-1;
					AppData.GetInstance().apart_area[2].task_index = AppData.GetInstance().apart_area[2].task_data.Size()-1;
					AppData.GetInstance().apart_area[2].task_state = 0;
					AppData.GetInstance().apart_area[3].task_lv = AppData.GetInstance().apart_area[3].task_data.Size()-1;
					AppData.GetInstance().apart_area[3].task_index = AppData.GetInstance().apart_area[3].task_data.Size()-1;
					AppData.GetInstance().apart_area[3].task_state = 0;
				}
			}
			if(select_ == 9)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					CH_ID_AP_INDEX[0] = main.AppData.ClampMin(CH_ID_AP_INDEX[0] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// Step index for area 0, clamped between 0 and that area's last task index.
					// For example, with five tasks the index stops at 4.
					CH_ID_AP_INDEX[0] = main.AppData.ClampMax(CH_ID_AP_INDEX[0] + 1, AppData.GetInstance().apart_area[0].task_data.Size()-1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
				   || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// Any L/R writes the index to task_lv and task_index and resets task_state to
					// 0, even when the clamp left the index unchanged.
					AppData.GetInstance().apart_area[0].task_lv = CH_ID_AP_INDEX[0];
					AppData.GetInstance().apart_area[0].task_index = CH_ID_AP_INDEX[0];
					AppData.GetInstance().apart_area[0].task_state = 0;
				}
			}
			if(select_ == 10)
			{
				//事業：デパート
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					CH_ID_AP_INDEX[1] = main.AppData.ClampMin(CH_ID_AP_INDEX[1] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// Area 1 uses the same clamp and write-back with its own task list.
					CH_ID_AP_INDEX[1] = main.AppData.ClampMax(CH_ID_AP_INDEX[1] + 1, AppData.GetInstance().apart_area[1].task_data.Size()-1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
				   || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					AppData.GetInstance().apart_area[1].task_lv = CH_ID_AP_INDEX[1];
					AppData.GetInstance().apart_area[1].task_index = CH_ID_AP_INDEX[1];
					AppData.GetInstance().apart_area[1].task_state = 0;
				}
			}
			if(select_ == 11)
			{
				//事業：オフィス
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					CH_ID_AP_INDEX[2] = main.AppData.ClampMin(CH_ID_AP_INDEX[2] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// Area 2, same pattern.
					CH_ID_AP_INDEX[2] = main.AppData.ClampMax(CH_ID_AP_INDEX[2] + 1, AppData.GetInstance().apart_area[2].task_data.Size()-1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
				   || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					AppData.GetInstance().apart_area[2].task_lv = CH_ID_AP_INDEX[2];
					AppData.GetInstance().apart_area[2].task_index = CH_ID_AP_INDEX[2];
					AppData.GetInstance().apart_area[2].task_state = 0;
				}
			}
			if(select_ == 12)
			{
				//事業：公園
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					CH_ID_AP_INDEX[3] = main.AppData.ClampMin(CH_ID_AP_INDEX[3] - 1, 0);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// Area 3, same pattern.
					CH_ID_AP_INDEX[3] = main.AppData.ClampMax(CH_ID_AP_INDEX[3] + 1, AppData.GetInstance().apart_area[3].task_data.Size()-1);
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L)
				   || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					AppData.GetInstance().apart_area[3].task_lv = CH_ID_AP_INDEX[3];
					AppData.GetInstance().apart_area[3].task_index = CH_ID_AP_INDEX[3];
					AppData.GetInstance().apart_area[3].task_state = 0;
				}
			}
			// OK closes the form from page 1 too.
			if(apdat_.IsPushSoftLabel(AppData.SOFTLABEL__OK))
			{
				return FormManager.GetInstance( ).Pop( );
			}
		}
		return true;
	}

	/// <summary>
	/// Draws the base form, then the page for the active mode, using the mode, state_ and select_
	/// that Update has just changed.
	/// </summary>
	public override void Draw(kairo.unity.ui.Graphics g)
	{
		base.Draw(g);
		if(mode == MODE_PARAM)
		{
			Draw_param(g);
		}else if(mode == MODE_WINDOW){
			Draw_window(g);
		}else if(mode == MODE_GAMEPARAM){
			Draw_gameParam(g);
		}
	}
	
	/// <summary>
	/// Paints a black 240×240 background and then the current page as a two-column list. Each row i
	/// has its label at x 20 and its value at x 120, at y 10 + 14·i, with ○ at x 5 on the selected
	/// row. Some pages add graphics below the list.
	/// </summary>
	public void Draw_param(kairo.unity.ui.Graphics g)
	{
		g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
		// At 14 pixels per row, a 16-row page ends its last row at y 220, inside the 240 fill.
		g.FillRect(0, 0,240,240 );
		if(state_ == 0)
		{
			string[] onoff = new string[]{
				"off",
				"on"

				};
			// Page 0 rows in the same order as the select_ cases in Update_param. The camera flag
			// value goes into the label column and the value column is left empty.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ","\u3000\u3000\u3000\u3000"},
				new string[]{"横の設置可能数","" + PlayerData.now_HNNum},
				new string[]{"地上フロア数","" + PlayerData.now_FNum},
				new string[]{"地下フロア数","" + PlayerData.now_BFNum},
				new string[]{"カメラ移動制限フラグ " + " " + onoff[Map.flg_cameraFlg] ,""},
				new string[]{"お客さんの出現間隔","    " + HumanManager.apper_rate},
				new string[]{"吹き出しの高さ","\u3000 \u3000     " + HumanManager.fukidashi_h},
				new string[]{"吹き出しtime幅min","\u3000 \u3000     " + HumanManager.fukidashi_time_min},
				new string[]{"吹き出しtime幅max","\u3000 \u3000     " + HumanManager.fukidashi_time_max},
				new string[]{"吹き出しwait幅min","\u3000 \u3000     " + HumanManager.fukidashi_wait_min},
				new string[]{"吹き出しwait幅max","\u3000 \u3000     " + HumanManager.fukidashi_wait_max},
				new string[]{"カメラ戻す速さ","\u3000 \u3000     " + Camera.modosuSpeedDefault},
				new string[]{"シェアフラグ OFF.ON","\u3000 \u3000     " + ((apdat_.sysSave_.ints[16] == 0) ? "未" : "済")}
			};

			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 1){
			
			string[] onoff = new string[]{
				"off",
				"on"
				
			};
			// Money values are divided by 10000 here to undo their fixed-point scale.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"移動コスト：通路","\u3000\u3000\u3000\u3000" + TempNode.COST_ROUTE},
				new string[]{"移動コスト：階段１","\u3000\u3000\u3000\u3000" + TempNode.COST_STAIR_1},
				new string[]{"移動コスト：階段２","\u3000\u3000\u3000\u3000" + TempNode.COST_STAIR_2},
				new string[]{"移動コスト：エスカレータ","\u3000\u3000\u3000\u3000" + TempNode.COST_ESCALATOR},
				new string[]{"移動コスト：エレベータ","\u3000\u3000\u3000\u3000" + TempNode.COST_ELEVATOR},
				new string[]{"入金_初期高さ","" + Tenant.MONEY_INITPY / 10000},
				new string[]{"入金_↑_距離","" + Tenant.MONEY_UP_DIS / 10000},
				new string[]{"入金_↑_時間","" + Tenant.MONEY_UP_TIME},
				new string[]{"入金_↓_距離","" + Tenant.MONEY_DOWN_DIS / 10000},
				new string[]{"入金_↓_時間","" + Tenant.MONEY_DOWN_TIME},
				new string[]{"入金_停止時間","" + Tenant.MONEY_STOP_TIME},
				new string[]{"入金_出現間隔","\u3000" + Tenant.MONEY_NUM_FRAME},
				new string[]{"入金_出現wait","\u3000" + Tenant.MONEY_WAIT}
				
			};
			
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 2){
			// Row 1 shows the width as num_yokoSize + 1; every per-width value on this page is
			// read at that index.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"  << " + (Tenant.num_yokoSize+1) + "マスのテナント >>",""},
				new string[]{"行列の最大人数","\u3000\u3000\u3000\u3000" + Tenant.num_procession[Tenant.num_yokoSize]}, 
				new string[]{"領域の左ライン(0~100)","\u3000\u3000\u3000\u3000" + Tenant.eva_startLine_x[Tenant.num_yokoSize]},
				new string[]{"領域の右ライン(0~100)","\u3000\u3000\u3000\u3000" + Tenant.eva_endLine_x[Tenant.num_yokoSize]},
				new string[]{"領域の上ライン(0~100)","\u3000\u3000\u3000\u3000" + Tenant.eva_startLine_z[Tenant.num_yokoSize]},
				new string[]{"領域の下ライン(0~100)","\u3000\u3000\u3000\u3000" + Tenant.eva_endLine_z[Tenant.num_yokoSize]},
				new string[]{"領域内で横に並ぶ人数","\u3000\u3000\u3000\u3000" + Tenant.num_lineYoko[Tenant.num_yokoSize]},	
				new string[]{"領域内で縦に並ぶ人数","\u3000\u3000\u3000\u3000" + Tenant.num_lineTate[Tenant.num_yokoSize]},	
				new string[]{"テナントの入口(0~100)","\u3000\u3000\u3000\u3000" + Tenant.eva_entrance[Tenant.num_yokoSize]},
				new string[]{"テナントの出口(0~100)","\u3000\u3000\u3000\u3000" + Tenant.eva_exit[Tenant.num_yokoSize]},
				new string[]{"行きのライン(0~100)","\u3000\u3000\u3000\u3000" + HumanManager.eva_moveLine[0]},
				new string[]{"帰りのライン(0~100)","\u3000\u3000\u3000\u3000" + HumanManager.eva_moveLine[1]},
				new string[]{"店員のライン(0~100)","\u3000\u3000\u3000\u3000" + HumanManager.eva_moveLine[2]},
				new string[]{"テナントOUT_停止時間","\u3000\u3000\u3000\u3000\u3000" + HumanManager.tenantOut_stopTime},
				new string[]{"テナントOUT_停止位置(0~100)","\u3000\u3000\u3000\u3000\u3000\u3000" + HumanManager.tenantOut_stopDis}
				
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 3){
			
			string[] onoff = new string[]{
				"奥",
				"手前"
			};
			// Two names for hashigo_route, indexed by its 0/1 value.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"はしごで通る道","\u3000\u3000\u3000\u3000" + onoff[HumanManager.hashigo_route]},
				new string[]{"地上からのお客出現判定","\u3000\u3000\u3000\u3000" + HumanManager.appear_fromGround},
				new string[]{"電車の来客数","\u3000\u3000" + VehicleManager.train_customerNum},
				new string[]{"電車の出現waitMAX","\u3000\u3000" + VehicleManager.train_customerWaitMax},
				new string[]{"電車の出現横幅","\u3000\u3000" + VehicleManager.train_customerW}
			};

			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 4){
			string[] onoff = new string[]{
				"off",
				"on"
				
			};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"吹き出し表示","\u3000\u3000" + onoff[AppData.FLG_FUKIDASHI_DISP]},
				new string[]{"入金表示","\u3000\u3000" + onoff[AppData.FLG_NYUUKIN]},
				new string[]{"買い物袋表示","\u3000\u3000" + onoff[AppData.FLG_SHOPPING_BAG]},
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 5){
			
			// Name lists for the tf_data direction and method, indexed by the 0..2 values
			// Update_param keeps.
			string[] D = new string[]{
				"上",
				"下",
				"ストップ"
			};
			string[] M = new string[]{
				"Vストップ",
				"RETURN",
				"等速"
			};

			
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"  << テナント吹き出し p" + (Tenant.setIndex+1)+ " >>",""},
				new string[]{"移動方向","\u3000\u3000\u3000\u3000" + D[Tenant.tf_data[Tenant.setIndex][0]]},
				new string[]{"移動方法","\u3000\u3000\u3000\u3000" + M[Tenant.tf_data[Tenant.setIndex][1]]},
				new string[]{"移動距離","\u3000\u3000\u3000\u3000" + Tenant.tf_data[Tenant.setIndex][2] / 10000},
				new string[]{"移動時間","\u3000\u3000\u3000\u3000" + Tenant.tf_data[Tenant.setIndex][3]},
				new string[]{"初期位置","\u3000\u3000\u3000\u3000" + Tenant.tf_initPy / 10000},
				new string[]{"道がないの表示間隔","\u3000\u3000\u3000\u3000" + Tenant.TF_NOROUTE_TIME}	,
				new string[]{"カメラ、下の余白","\u3000\u3000\u3000\u3000" + Camera.CURSOR_MOVE_Y_DOWN}					
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}

		}else if(state_ == 6)
		{
			// Route names indexed by DE_R, 0 or 1.
			string[] rtype = new string[]{"行き",
				"はしご"};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"  << ルート " + rtype[HumanManager.DE_R] + " >>","",},
				new string[]{"1Fあたりの階層ボーナス","\u3000\u3000\u3000\u3000" + HumanManager.DECIDE_TENANT_F_BONUS[HumanManager.DE_R]},
				new string[]{"a1(決定+10)","\u3000\u3000\u3000\u3000" + HumanManager.DECIDE_TENANT_P1[HumanManager.DE_R]},
				new string[]{"a2(決定+10)","\u3000\u3000\u3000\u3000" + HumanManager.DECIDE_TENANT_P2[HumanManager.DE_R]},
				new string[]{"a3(決定+10)","\u3000\u3000\u3000\u3000" + HumanManager.DECIDE_TENANT_P3[HumanManager.DE_R]}
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
			
			//ふわふわ値を表示
			int startX = 12;
			// Grid placement: the 3F/2F/1F labels sit at x 22, and the boxes start at wakuX 42 and
			// wakuY 129.
			int startY = 94;
			int wakuX = startX + 30;
			int wakuY = startY + 35;
			string[] lineS = new string[]{"3F", "2F", "1F"};
			for(int i=0; i<lineS.Length; i++)
			{
				g.DrawString(lineS[i], wakuX - 20, wakuY + i*30);
			}
			int A = 30;
			int B = 30;
			int H = 5;
			// A 3×3 grid of 30×30 boxes with a 5-pixel gap, so cell (num, line) sits at x 42 +
			// 35·num and y 129 + 35·line. The bottom row ends at y 229. Each column shows
			// DE_SAMPLE[num], the same number on every floor row.
			for (int line=2; line>=0; line--)
			{
				for(int num=0; num<3; num++)
				{
					int B_INDEX = 2 - line;
					g.DrawRect(wakuX+(A+H)*num, wakuY + (B+H)*line, A, B);
					g.DrawString(""+HumanManager.DE_SAMPLE[num], wakuX+(A+H)*num+25, wakuY + (B+H)*line+2, 4);
				}
			}
		}else if(state_ == 7)
		{
			string[] onoff = new string[]{
				"off",
				"on"
			};
			// Fifteen rows whose order matches the select_ cases on page 7.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"接客値minのときの利用時間","\u3000\u3000\u3000\u3000\u3000" + HumanManager.time_useTenantMin},
				new string[]{"接客値maxのときの利用時間","\u3000\u3000\u3000\u3000\u3000" + HumanManager.time_useTenantMax},
				new string[]{"(test)一見さんの出現割合","\u3000\u3000\u3000\u3000\u3000" + HumanManager.debug_appearNonRegularRate},
				new string[]{"ゲージのアニメ前の停止時間","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HAPPY_TIME_P1},
				new string[]{"ゲージのアニメ時間","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HAPPY_TIME_P2},
				new string[]{"ゲージのアニメ後の停止時間","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HAPPY_TIME_P3},
				new string[]{"ゲージそのあとの停止(非表示)","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HAPPY_TIME_P4},
				new string[]{"ゲージの高さ","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HAPPY_H},
				new string[]{"ゲージの出現までのwait","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HAPPY_WAIT},
				new string[]{"ハートの全体の時間","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HEART_END_TIME},
				new string[]{"ハートの停止時間","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HEART_HEART_STOP},
				new string[]{"ハートそのあとの停止(非表示)","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HEART_AFTER},
				new string[]{"ハート獲得の確率","\u3000\u3000\u3000\u3000\u3000\u3000" + HumanManager.debug_getHeartRate},
				new string[]{"ハートの出現までのwait","\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.GET_HEART_WAIT}
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 8)
		{
			string[] onoff = new string[]{
				"off",
				"on"
			};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"周辺地域のカメラの移動時間","\u3000\u3000\u3000\u3000\u3000\u3000" + SubForm.AREA_CAMERA_MOVE_TIME},
				new string[]{"周辺地域カメラ移動flg","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + onoff[SubForm.AREA_CAMERA_MOVE_FLG]},
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 9)
		{
			string[] onoff = new string[]{
				"off",
				"on"
			};
			// Customer-kind names indexed by CUST_SELECT: 0 is 一見さん and 1 is 常連さん.
			string[] CSTATE = new string[]{"一見さん","常連さん"};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"  <<  編集中 : " + CSTATE[CUST_SELECT] + " >>",""},
				new string[]{"移動速度:通路",                "   " + "" + "\u3000\u3000\u3000   " + HumanManager.human_vx[CUST_SELECT]},
				new string[]{"移動速度:踊場、その他",    "  " + "" + "\u3000\u3000\u3000    " + HumanManager.V_ELSE[CUST_SELECT]},
				new string[]{"移動速度:行列~テナントIN","  " + "" + "\u3000\u3000      " + HumanManager.V_TENANT_IN[CUST_SELECT]},
				new string[]{"移動速度:テナント出る",        "    " + "" + "\u3000\u3000    " + HumanManager.V_TENANT_OUT[CUST_SELECT]},
				new string[]{"移動速度:ｱﾆﾒｰｼｮﾝｽﾋﾟｰﾄﾞ",        "    " + "" + "\u3000\u3000    " + HumanManager.V_ANIME_TIME[CUST_SELECT]},
				new string[]{"移動時間:階段1",          "    " + "" + "\u3000\u3000    " + HumanManager.time_stair1[CUST_SELECT]},
				new string[]{"移動時間:階段2",          "    " + "" + "\u3000\u3000    " + HumanManager.time_stair2[CUST_SELECT]},
				new string[]{"移動時間:ｴｽｶﾚｰﾀ",         "    " + "" + "\u3000\u3000    " + HumanManager.time_escalator[CUST_SELECT]},
				new string[]{"移動時間:ｴﾚﾍﾞｰﾀ",         "    " + "" + "\u3000\u3000    " + HumanManager.time_elevator[CUST_SELECT]},
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 10)
		{
			// Four weather names, matching the 0..3 range of now_weather.
			string[] weather = new string[]{
				"晴れ",
				"曇り",
				"雨",
				"雪"
			};
			string[] onoff = new string[]{
				"off",
				"on"
			};
			string[] CSTATE = new string[]{"一見さん","常連さん"};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"はしごの平均人数データのリセット",""},
				new string[]{"はしごの確率：一見","\u3000" + HumanManager.HASHIGO_RATE[0] + "%"},
				new string[]{"はしごの確率：常連","\u3000" + HumanManager.HASHIGO_RATE[1] + "%"},
				new string[]{"現在の天気","\u3000" + weather[PlayerData.GetInstance().now_weather]},
				new string[]{"雲のスピード","\u3000" + ("" + PlayerData.WEATHER_SPEED_CLOUD)},
				new string[]{"雨のスピード","\u3000" + ("" + PlayerData.WEATHER_SPEED_RAIN)},
				new string[]{"雪のスピード","\u3000" + ("" + PlayerData.WEATHER_SPEED_SNOW)}
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 11)
		{
			string[] onoff = new string[]{
				"off",
				"on"
			};
			// The clerk action chance is shown as 1/N, and popularity is shown divided by 100.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"レジ利用：手を出している時間","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.ANIME_USEREGI_TIME_P1},
				new string[]{"レジ利用：その後の停止時間","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.ANIME_USEREGI_TIME_P2},
				new string[]{"ジャンプ：頂上までの到達時間","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.ANIME_JAMP_TIME},
				new string[]{"ジャンプ：頂上までの距離(dot)","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.ANIME_JAMP_DIS / 10000},
				new string[]{"ジャンプ：回数","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.ANIME_JAMP_NUM},
				new string[]{"ジャンプ：ジャンプ前のwait","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.ANIME_JAMP_WAIT},
				new string[]{"ジャンプ：ジャンプの確率","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.ANIME_JAMP_RATE},
				new string[]{"店員ACT：実行確率","\u3000\u3000\u3000\u3000\u3000\u3000\u30001/" + Human_K.CLERKACT_RATE},
				new string[]{"店員ACT：フレーム","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.CLERKACT_FRAME},
				new string[]{"店員ACT：回数","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + Human_K.CLERKACT_NUM},
				new string[]{"シャッターの開閉時間","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + TenantData.SHUTTER_ANIME_TIME},
				new string[]{"ﾃﾞﾊﾟｰﾄ:人気値","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + (PlayerData.depart_popularPoint / 100)},
				new string[]{"SALE:ハート消費値","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + (TenantData.SALE_HEART_DECRE)},
				new string[]{"SALE:期間(週)","\u3000\u3000\u3000\u3000\u3000\u3000\u3000" + (TenantData.SALE_WEEK)},
				new string[]{"SALE:話題値の上昇値","\u3000\u3000\u3000\u3000\u3000\u3000\u3000+" + (TenantData.SALE_RATE) + "%"}
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 12)
		{
			// The order here is 常連さん then 一見さん, the reverse of page 9, because CH_ID_REGULAR 0
			// means regular. Draw_chHumanObj converts with 1 - id_regular.
			string[] CSTATE = new string[]{"常連さん","一見さん"};
			string[] MOTION = new string[]{
				"左移動",
				"右移動",
				"ジャンプ",
				"レジ利用",
				"お食事",
				"商品get_L",
				"商品get_R",
				"回転"
			};
			string[] BACK = new string[]{
				"テナント",
				"黒",
				"白"
			};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"お客id","\u3000\u3000\u3000\u3000" + CH_ID_CUSTOMER},
				new string[]{"常連","\u3000\u3000\u3000\u3000" + CSTATE[CH_ID_REGULAR]},
				new string[]{"アニメーション","\u3000\u3000\u3000\u3000" + MOTION[CH_ID_MOTION]},
				new string[]{"背景","\u3000\u3000\u3000\u3000" + BACK[CH_ID_BACK]}
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
			// Draws the preview every frame with the four ids picked on this page.
			Draw_chHumanObj(g, CH_ID_CUSTOMER, CH_ID_REGULAR, CH_ID_MOTION, CH_ID_BACK);
		}else if(state_ == 13)
		{
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
			
			// The economy graph fills the space below the single switcher row.
			Draw_businessData(g);
		}else if(state_ == 14)
		{
			string[] onoff = new string[]{"off"
				,"on"
			};
			// RETURNHOUR 399 shows as 4週 99%; the no-entry time uses the same format.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"SALEテナントを選択する確率","\u3000\u3000\u3000\u3000\u3000\u3000" + HumanManager.DECIDE_SALETENANT_RATE},
				new string[]{"帰る時間(0~399)","\u3000\u3000\u3000\u3000\u3000\u3000" + (PlayerData.RETURNHOUR/100+1) + "週 " + PlayerData.RETURNHOUR%100+"%"},
				new string[]{"入店禁止時間(0~399)","\u3000\u3000\u3000\u3000\u3000\u3000" + "" + (PlayerData.RETURNHOUR_ENTRANCE/100+1) + "週 " + PlayerData.RETURNHOUR_ENTRANCE%100+"%"},
				new string[]{"テナントの最大LV","\u3000\u3000\u3000\u3000\u3000\u3000" + TenantData.LV_MAX},
				new string[]{"カメラの当たり幅","\u3000\u3000\u3000\u3000\u3000\u3000" + Camera.HIT_R},
				new string[]{"カメラの当たり幅表示FLG","\u3000\u3000\u3000\u3000\u3000\u3000" + onoff[Camera.FLG_DISP_HITR]},
				new string[]{"電車からの来客MAX","\u3000\u3000\u3000\u3000\u3000\u3000" + HumanManager.MAX_FROM_TRAIN},
				new string[]{"ヘリからの来客MAX","\u3000\u3000\u3000\u3000\u3000\u3000" + HumanManager.MAX_FROM_HELI},
				new string[]{"高級品の出る確率","\u3000\u3000\u3000\u3000\u3000\u3000" + Service.RATE_GETHQITEM}
			};
			
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 15)
		{
			// Reads the TenantData per-width arrays at the shared num_yokoSize index.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"  << " + (Tenant.num_yokoSize+1) + "マスのテナント >>",""},
				new string[]{"利用ｽﾍﾟｰｽ内の最大人数","\u3000\u3000\u3000\u3000" + TenantData.MAXNUM_USERSPACE[Tenant.num_yokoSize]}, 
				new string[]{"利用ｽﾍﾟｰｽ内の利用箇所","\u3000\u3000\u3000\u3000" + TenantData.NUM_USEPOINT[Tenant.num_yokoSize]},
				new string[]{"領域の左ライン(0~100)","\u3000\u3000\u3000\u3000" + TenantData.USEPOINT_LINE_LEFT[Tenant.num_yokoSize]},
				new string[]{"領域の右ライン(0~100)","\u3000\u3000\u3000\u3000" + TenantData.USEPOINT_LINE_RIGHT[Tenant.num_yokoSize]}
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 16)
		{
			string[] mode = new string[]{
				"１回にとる個数",
				"利用回数"
			};
			// Even rows show "min ~ max" for one category. The odd row under each carries only a
			// max label and edits the second column.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"  << " + mode[BUY_MODE] + " >>",""},
				new string[]{"お買いものmin","" + TenantData.TUSE_PARAM[0][BUY_MODE*2] + " ~ " + TenantData.TUSE_PARAM[0][BUY_MODE*2+1] + "回"},
				new string[]{"          max",""},
				new string[]{"食事 min","" + TenantData.TUSE_PARAM[1][BUY_MODE*2] + " ~ " + TenantData.TUSE_PARAM[1][BUY_MODE*2+1] + "回"},
				new string[]{"     max",""},
				new string[]{"遊び系 min","" + TenantData.TUSE_PARAM[2][BUY_MODE*2] + " ~ " + TenantData.TUSE_PARAM[2][BUY_MODE*2+1] + "回"},
				new string[]{"       max",""},
				new string[]{"閲覧 min","" + TenantData.TUSE_PARAM[3][BUY_MODE*2] + " ~ " + TenantData.TUSE_PARAM[3][BUY_MODE*2+1] + "回"},
				new string[]{"     max",""},
				new string[]{"ﾘﾌﾚｯｼｭ min","" + TenantData.TUSE_PARAM[4][BUY_MODE*2] + " ~ " + TenantData.TUSE_PARAM[4][BUY_MODE*2+1] + "回"},
				new string[]{"       max",""}
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 17)
		{
			// Shows the chosen area's rating parts and its appear_rate with the base range. The
			// ×0.6 and ×0.3 texts are fixed labels and are not computed here.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ",""},
				new string[]{"  << " + ApartArea.AREA_NAME[CH_ID_APAARTAREA]+ " >>",""},
				new string[]{"評価_ﾃﾞﾊﾟｰﾄ評判","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].appearRate_eva_departTopic+ "×0.6"},
				new string[]{"評価_景気","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].appearRate_eva_business+ "×0.3"},
				new string[]{"評価_人気値","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].appearRate_eva_popular+ "×0.3"},
				new string[]{"評価_合計","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].appearRate_eva},
				new string[]{"天候補正","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].appearRate_weatherMulti},
				new string[]{"評価_景気対策","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].step_business},
				new string[]{"評価_雨対策","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].step_rain},
				new string[]{"実際の値","\u3000\u3000" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].appear_rate + "(" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].base_appearRate_[0] + "~" + AppData.GetInstance().apart_area[CH_ID_APAARTAREA].base_appearRate_[1]+")"}
				
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same list layout as Draw_param for the four window pages. Only the talk id, news
	/// id, apartment sub-choice, customer name and event id change between frames.
	/// </summary>
	public void Draw_window(kairo.unity.ui.Graphics g)
	{
		g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
		g.FillRect(0, 0,240,240 );
		if(state_ == 0)
		{
			string[] onoff = new string[]{
				"off",
				"on"
			};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_会話 ID=","\u3000\u3000\u3000\u3000" + TALK_CH_ID},
				new string[]{"ch_新聞 ID=","\u3000\u3000\u3000\u3000" + NEWS_CH_ID},
				new string[]{"ch_デパート情報（全体情報）","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_デパートの方針","\u3000\u3000\u3000\u3000"},
				new string[]{"//ch_デパートの方針のﾗﾝｸｱｯﾌﾟ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_専門フロア辞典","\u3000\u3000\u3000\u3000"},
				new string[]{"//ch_テナント情報","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_テナント一覧","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_テナント収支","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_アイテム一覧","\u3000\u3000\u3000\u3000"},
				new string[]{"//ch_アイテム装備","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_アイテム購入","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_アイテム入手","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_常連リスト","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_常連情報","\u3000\u3000\u3000\u3000"}
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}

		}else if(state_ == 1){
			string[] onoff = new string[]{
				"off",
				"on"
			};
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_周辺地域","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_周辺地域の誘致","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_周辺地域へ投資","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_周辺地域へ追加投資","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_周辺地域へSALEへ投資","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_ライバル社とバトル","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_方針レベルアップでﾃﾅﾝﾄ解放","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_アパートの完成(工事の完了)","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_方針の変更","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_アパートの住民データ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_一見情報","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_ﾌﾛｱﾏﾈｰｼﾞｬｰ設定","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_ﾌﾛｱﾏﾈｰｼﾞｬｰ設定、店員選択＆情報","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_周辺地域の工事セレクト","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_ﾌﾛｱﾏﾈｰｼﾞｬｰ設定、店員情報","\u3000\u3000\u3000\u3000"}
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 2){
			
			string[] onoff = new string[]{
				"off",
				"on"
			};
			// Five names indexed by select2_, matching its 0..4 range; the bonus names on the next
			// line are not indexed by any shown field.
			string[] constructPoint = new string[]{"↑","↓","横","雨対策","景気対策"};
			string[] bonusPoint = new string[]{"b_テナント", "b_お客紹介", "b_ﾊｰﾄ取得", "b_人気取得", "b_店員紹介"};
			// Row 10 reads customer[CH_ID_CUSTOMER].name_ every frame, so CH_ID_CUSTOMER must stay
			// within the customer table.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_アパート事業イベント","\u3000\u3000\u3000\u3000<< " + constructPoint[select2_] +"拡張 >>"},
				new string[]{"ch_ボーナス値の配分","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_テナントﾚﾍﾞﾙｱｯﾌﾟ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_アパートより初めての来店","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_商戦:結果発表","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_ｽｷﾙ屋TOP","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_ｽｷﾙ屋店舗販売","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_ｽｷﾙ屋秘伝書販売","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_常連と会話","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_常連の誕生   << id:" + CH_ID_CUSTOMER + " " + AppData.GetInstance().customer[CH_ID_CUSTOMER].name_ + " >>",""},
				new string[]{"ch_ｽｷﾙの売却","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_EVENT_ライバル出現","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_宣伝広告","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_テナント情報_NewVersion","\u3000\u3000\u3000\u3000"}
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 3){
			
			string[] onoff = new string[]{
				"off",
				"on"
			};
			// Row 5 shows CH_ID_EVENT, the event that DECIDE runs on this page.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_サービス導入","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_サービスon/off","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_目標クリアでﾗﾝｸｱｯﾌﾟ","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_クリアポイントの算出","\u3000\u3000\u3000\u3000"},
				new string[]{"ch_イベント画像のチェック","\u3000\u3000\u3000\u3000\u3000\u3000" + CH_ID_EVENT},
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}
	}
	/// <summary>
	/// Draws the two game-parameter pages in the shared list layout. Year, month and week are shown
	/// plus one, and money is shown through CommaSeparate.
	/// </summary>
	public void Draw_gameParam(kairo.unity.ui.Graphics g)
	{
		g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
		g.FillRect(0, 0,240,240 );
		if(state_ == 0)
		{
			// Fixed list of 13 names, used only to label the BGM row and indexed by SOUND_BGM_ID.
			string[] DATE_SINO_DATA = new string[]{
				"department_kanashimi.mld",
				"department_LevelUp.mld",
				"department_mainDowner.mld",
				"department_mainNormal.mld",
				"department_mainUpper.mld",
				"department_title_mae.mld",
				"department_title_ushiro.mld",
				"department_yorokobi.mld",
				"department_title_mae.mld",
				"se_00_kiran1.mld",
				"se_03_miss.mld",
				"se_06_decide.mld",
				"se_09_bu.mld",		
			};
			string[] onoff = new string[]{
				"off",
				"on"
				
			};
			// Value cells index off/on with the switch fields, so those fields must stay 0 or 1.
			string[][] SELECT_DATA = new string[][]	{
				new string[]{"<< 次のページへ" + state_ + " >> ","    0:window 1:param"},
				new string[]{"年","\u3000\u3000" + (apdat_.save_.ints[SaveData.INT__YEAR]+1)},
				new string[]{"月","\u3000\u3000" + (apdat_.save_.ints[SaveData.INT__MONTH]+1)},
				new string[]{"週","\u3000\u3000" + (apdat_.save_.ints[SaveData.INT__WEEK]+1)},
				new string[]{"音の再生(仮)  << " + DATE_SINO_DATA[SOUND_BGM_ID] + " >>",""},
				new string[]{"お金(決定+)","\u3000\u3000" + ""+main.AppData.CommaSeparate(apdat_.save_.lngs[SaveData.LNG__PY])+"万"},
				new string[]{"ハート(決定+10)","\u3000\u3000" + ""+PlayerData.GetInstance().num_heart},
				new string[]{"テナント発見ALL","\u3000\u3000" + ""+onoff[FLG_ALLTENANT]},
				new string[]{"全員常連","\u3000\u3000" + ""+onoff[FLG_ALLREGULAR]},
				new string[]{"お客：全員発見","\u3000\u3000" + ""+onoff[FLG_CUSTOMER]},
				new string[]{"店員：全員発見","\u3000\u3000" + ""+onoff[FLG_CLERK]},
				new string[]{"//周辺施設：全部発見","\u3000\u3000"+onoff[FLG_ALLAPART]},
				new string[]{"専門ﾌﾛｱ：全部発見","\u3000\u3000"+onoff[FLG_ALLSPFLOOR]},
				new string[]{"フィーバーフラグ","\u3000\u3000"+onoff[PlayerData.GetInstance().flg_fever]},
				new string[]{"１週の体感時間","\u3000\u3000"+main.AppData.DAY_SECOND},
				new string[]{"ﾃﾞﾊﾟｰﾄＬＶ","\u3000\u3000" + p_data.depart_lv}
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}else if(state_ == 1)
		{
			string[] onoff = new string[]{
				"off",
				"on"				
			};
			// Page 1 shows the four area task indices as plain numbers.
			string[][] SELECT_DATA = new string[][]	
			{
				new string[]{"<< 次のページへ" + state_ + " >> ","    0:window 1:param"},
				new string[]{"ｻｰﾋﾞｽ開発100%","\u3000\u3000" + onoff[TenantData.FLG_SERVICE_DEVELOP]},
				new string[]{"全部自販機","\u3000\u3000" + onoff[FLG_CHECKCAPACITY]},
				new string[]{"全部八百屋","\u3000\u3000" + onoff[FLG_CHECKCAPACITY2]},
				new string[]{"ﾗﾝｷﾝｸﾞ必ず目標達成","\u3000\u3000" + onoff[RankingEva.FLG_RANKING_WIN]},
				new string[]{"ライバル登場","\u3000\u3000" + onoff[FLG_CHECKRIVALAPPEAR]},
				new string[]{"ﾗﾝｸｱｯﾌﾟOK","\u3000\u3000" + onoff[RankingEva.FLG_MONTH_RANK_WIN]},
				new string[]{"メニュー系全部開放","\u3000\u3000" + onoff[FLG_RELEASEALLMENU]},
				new string[]{"周辺地域事業ﾗｽﾄ","\u3000\u3000" + onoff[CH_ID_APARTPROJECT_LAST]},
				new string[]{"事業：住宅","\u3000\u3000" + CH_ID_AP_INDEX[0]},
				new string[]{"事業：ﾃﾞﾊﾟｰﾄ","\u3000\u3000" + CH_ID_AP_INDEX[1]},
				new string[]{"事業：ｵﾌｨｽ","\u3000\u3000" + CH_ID_AP_INDEX[2]},
				new string[]{"事業：公園","\u3000\u3000" + CH_ID_AP_INDEX[3]}
			};
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			for(int i=0; i<SELECT_DATA.Length; i++)
			{
				g.DrawString(SELECT_DATA[i][0], 20, 10 + i * 14);
				g.DrawString(SELECT_DATA[i][1], 120, 10 + i * 14);
				if(select_ == i)
				{
					g.DrawString("○", 5, 10 + i * 14);
				}
			}
		}
	}
	
	/// <summary>
	/// Defers to the base form when the form resumes.
	/// </summary>
	public override bool Resume()
	{
		
		return base.Resume();
	}
	/// <summary>
	/// Defers to the base form when the form finishes.
	/// </summary>
	public override bool Finish()
	{
		return base.Finish();
	}
	
	/// <summary>
	/// Approximates 100 times the mean of a geometric distribution whose continue chance is
	/// HASHIGO_RATE[hashigo_index] percent. For each count i below 100, it takes GetValue(i) as a
	/// whole percent, weights it by i and adds it to a sum. For a rate of 50, counts 1 to 5 add 25,
	/// 24, 18, 12 and 5, giving 84 against an exact 100, because truncation drops part of each
	/// term.
	/// </summary>
	public int GetKitaiti(int hashigo_index)
	{
		int MAX = 100;
		int[] value = new int[MAX];
		int all = 0;
		for(int i=0; i<MAX; i++)
		{
			// Truncating each probability to a whole percent is what makes the result fall below
			// the exact mean.
			value[i] = (int)(GetValue(i, hashigo_index) * 100);
			all += value[i] * i;
		}
		
		// With MAX at 100, the multiply and divide cancel, and the sum is returned unchanged.
		int GETKITAITI = (all * 100) / MAX;
		return GETKITAITI;
	}
	
	/// <summary>
	/// Returns the probability of exactly num continuations: rate^num × (1 − rate), where rate =
	/// HASHIGO_RATE/100. At rate 50, num 2 gives 0.25 × 0.5 = 0.125; at rate 100, the last factor
	/// makes every result 0.
	/// </summary>
	public float GetValue(int num, int hashigo_index)
	{
		float value = 1f;
		// Multiplies in the continue chance num times; num 0 leaves the value at 1.
		for(int i=0; i<num; i++)
		{
			value *= HumanManager.HASHIGO_RATE[hashigo_index] / 100f;
		}
		value *= 1f -HumanManager.HASHIGO_RATE[hashigo_index]/ 100f;
		
		return value;
	}
	
	/// <summary>
	/// Draws one customer at (120,120) for param page 12. It draws a backdrop chosen by id_back,
	/// then the animation set and frame chosen by id_motion, using the customer's imgId_. For
	/// id_regular 0 it adds an overlay image 24 pixels above the anchor. frame_ and jamp_obj
	/// advance once per call.
	/// </summary>
	public void Draw_chHumanObj(Graphics g, int id_customer, int id_regular, int id_motion, int id_back)
	{
		int drawX = 120;
		int drawY = 120;
		
		bool fromJamp = false;
		
		// Background 0 draws two common images around a 32×48 area, 2 fills that area white, and 1
		// leaves the page's black fill.
		if(id_back == 0)
		{
			g.DrawImage(AppData.GetInstance().resCom_.img[11], drawX-16, drawY-40);
			g.DrawImage(AppData.GetInstance().resCom_.img[47], drawX-16, drawY-8);
		}else if(id_back == 2)
		{
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(drawX-16, drawY-40, 32, 48);
		}
		int num = 0;
		int dir = 0;
		int frame =0;
		
		// The modulo keeps the counter from overflowing: at int.MaxValue − 1, the next value is
		// int.MaxValue % int.MaxValue = 0.
		frame_ = (frame_ +1)%int.MaxValue;
		
		// Jump state advances on every draw, whatever motion is chosen.
		jamp_obj.Update();
		// Motion index to animation set: 3→4, 2→6, 4→10, 5→11, 6→12, 7→13, and 0 or 1 map to walk
		// sets 0 or 1 in the last branch.
		if(id_motion == 3)
		{
			num = 4;if(id_regular ==0)fromJamp = true;
			// Two-frame loop: (frame_ % 16)/8 is 0 for ticks 0 to 7 and 1 for ticks 8 to 15.
			frame = (frame_ % 16)/8;
		}else if(id_motion == 2)
		{
			num = 6;if(id_regular ==0)fromJamp = true;
			// The jump uses frame 1 while jamp_obj reports being in the air, and frame 0
			// otherwise.
			if(jamp_obj.ChAir() )frame = 1;else frame = 0;
		}else if(id_motion == 4)
		{
			num = 10;if(id_regular ==0)fromJamp = true;
			frame = (frame_ % 16)/8;
		}else if(id_motion == 5)
		{
			num = 11;if(id_regular ==0)fromJamp = true;
			frame = (frame_ % 16)/8;
		}else if(id_motion == 6)
		{
			num = 12;if(id_regular ==0)fromJamp = true;
			frame = (frame_ % 16)/8;
		}else if(id_motion == 7)
		{
			num = 13;if(id_regular ==0)fromJamp = true;
			// Four frames of two ticks each: (frame_ % 8)/2 runs 0,0,1,1,2,2,3,3.
			frame = (frame_ % 8)/2;
		}else{
			// Walk cycle of four frames, each V_ANIME_TIME ticks long, read at 1 - id_regular. For
			// example, with a time of 5, tick 12 gives 12 % 20 = 12 and frame 2.
			frame = frame_ % (HumanManager.V_ANIME_TIME[1-id_regular] * 4);
			frame = frame / HumanManager.V_ANIME_TIME[1-id_regular];
			// The right walk sets dir to 1, which picks set 1 and also moves the overlay 7 pixels
			// right.
			if(id_motion == 1){
				dir =1;
			}else{
				dir = 0;
			}
			num = dir;
			if(id_regular ==0)fromJamp = true;
		}
		
		int[] p ={drawX, drawY};
		// customer[id_customer] must exist; its imgId_ chooses the body image passed to DrawSeb.
		Customer custom_data = AppData.GetInstance().customer[id_customer];
		int imgId_ = custom_data.imgId_;
		if(id_motion == 2)
		{
			// jamp_obj.py is fixed point and is divided by 10000 to get pixels. That offset raises
			// both the figure and its overlay.
			AppData.GetInstance().DrawSeb( g, p[0], p[1] - (jamp_obj.py /10000),
				AppData.GetInstance().resHuman_.seb[num], AppData.GetInstance().resHuman_.img[imgId_],frame);
			if(fromJamp)
			{
				g.DrawImage(AppData.GetInstance().resCom2_.img[68], p[0] - 8 + 7*dir , p[1] - (jamp_obj.py /10000) - 24);
			}
			
			// Two short dark lines at the base point, 8 and 10 pixels wide, stay on the ground
			// while the figure rises.
			g.SetColor(Graphics.GetColorOfRGB(39, 39, 39));
			g.DrawLine(p[0] - 4, p[1], p[0] + 4, p[1], 1);
			g.DrawLine(p[0] - 5, p[1] - 1, p[0] + 5, p[1] - 1, 1);
			
			
			
		}else{
			AppData.GetInstance().DrawSeb( g, p[0], p[1], AppData.GetInstance().resHuman_.seb[num],AppData.GetInstance().resHuman_.img[imgId_], frame);
			if(fromJamp)
			{
				g.DrawImage(AppData.GetInstance().resCom2_.img[68], p[0] - 8 + 7*dir , p[1] - 24);
			}
		}
	}
	
	/// <summary>
	/// 経済データ
	/// </summary>
	/// <param name="g">G.</param>
	public void Draw_businessData(Graphics g)
	{
		// A gray 192×120 panel at (10,35) holds the graph. The legend starts 5 pixels below it.
		int startX = 10;
		int startY = 35;
		int wakuW = 192;
		int wakuH = 120;
		g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(125, 125, 125));
		g.FillRect(startX, startY, wakuW, wakuH);

		//折れ線グラフ
		int[] PX1 = new int[2];
		int[] PX2 = new int[2];
		// Five legend colors, paired by index with the five raberu labels.
		int[] hairetu = new int[]{
			Graphics.GetColorOfRGB(255, 0, 0),
			Graphics.GetColorOfRGB(0, 255, 0),
			Graphics.GetColorOfRGB(0, 0, 255),
			Graphics.GetColorOfRGB(255, 255, 0),
			Graphics.GetColorOfRGB(255, 0, 255)
		};
		string[] raberu = new string[]{
			"上昇",
			"やや上昇",
			"普通",
			"やや下降",
			"下降"
		};
		
		// Guide lines at values 20, 40, 60 and 80 on a 0..100 scale. Each call passes the bottom
		// edge as the 0 end and the top edge as the 100 end.
		for(int num=0; num<4; num++)
		{
			int y1 = game_kasa.GameUtil.RateConvert(20 + num * 20, 0, 100, startY + wakuH, startY, true);
			g.SetColor(Graphics.GetColorOfRGB(0, 255, 255));
			g.DrawLine(startX, y1, startX + wakuW, y1, 1);
		}

		// Position of the current week in a 48-week year, month × 4 + week. For example, month 2,
		// week 1 gives 9.
		int NOW_INDEX = apdat_.save_.ints[SaveData.INT__MONTH] * 4 + apdat_.save_.ints[SaveData.INT__WEEK];
		// Connects the 48 weekly points of business_valueData[i][0]. The last index has no next
		// point, so the loop skips i = 47, and with it the marker check for that index.
		for(int i=0; i<48;i++)
		{
			if(i == 47)continue;
			// Week indices 0..47 are spread across the panel from x 10 to x 202.
			PX1[0] = game_kasa.GameUtil.RateConvert(i, 0, 47, startX, startX + wakuW, true);
			PX2[0] = game_kasa.GameUtil.RateConvert(i+1, 0, 47, startX, startX + wakuW, true);
			PX1[1] = game_kasa.GameUtil.RateConvert(p_data.business_valueData[i][0], 0, 100, startY + wakuH, startY, true);
			PX2[1] = game_kasa.GameUtil.RateConvert(p_data.business_valueData[i+1][0], 0, 100, startY + wakuH, startY, true);
			g.DrawLine(PX1[0], PX1[1], PX2[0], PX2[1], 1);
			
			// A vertical line at the current week's x marks where the year stands.
			if(i == NOW_INDEX)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 255, 255));
				g.DrawLine(PX1[0], startY, PX1[0], startY+wakuH, 1);
			}


		}
		// Each legend line is 14 pixels below the previous one, starting ds pixels under the
		// panel.
		int ds =5;

		int startX2 = startX;
		int startY2 = startY+wakuH + ds;
		for(int hairetuIndex=0; hairetuIndex<hairetu.Length; hairetuIndex++)
		{
			g.SetColor(hairetu[hairetuIndex]);
			g.FillRect(startX2, startY2 + 14 *hairetuIndex , 12, 12);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(raberu[hairetuIndex], startX2 + 14, startY2+ 14 *hairetuIndex );
			
		}
		
		g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
		g.DrawString("現在の景気", startX2 + 90, startY2);
		
		// Recomputes the same week index. The square at x 165 and the number after it show
		// p_data.business_value.
		NOW_INDEX = apdat_.save_.ints[SaveData.INT__MONTH] * 4 + apdat_.save_.ints[SaveData.INT__WEEK];
		g.FillRect(startX2 + 90+60+5, startY2, 12 , 12);
		g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
		g.DrawString(" " + p_data.business_value, startX2 + 90+60+5+12+5, startY2 );
	}
	/// <summary>
	/// Returns 0 for every type and index.
	/// </summary>
	public override int GetTouchValue(int type, int index)
	{
		return 0;
	}
	
	/// <summary>
	/// Ignores the type and value it is given.
	/// </summary>
	public override void SetTouchValue(int type, int value)
	{
	}

	}
}

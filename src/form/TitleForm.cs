/*
 * Runs a title screen form. Init loads resources, sets sound volumes and queues the customer
 * figures to be animated. Each frame, Update advances the intro timer and handles input for the
 * current state (the main menu or the save-slot picker), and Draw paints the curtain and logo
 * intro, the storefront crowd and the state's UI. Draw_titleAnime both draws the crowd and steps
 * its simulation, so figures move once per paint. Each figure is an int array indexed by the
 * HUMAN_* constants, and it moves between three Vectors: waiting, visible and inside the shop.
 * Touch regions registered in Draw feed back through GetTouchValue and SetTouchValue, which update
 * selMenu_ and selectSaveType_.
 */
namespace form {
	using System;
	using java.lang;
	using java.util;
	using kairo.unity.ui;
	using kairo.unity.util;
	using kairo.unity.surface;
	using kairo.unity.form;
	using Config = cfg.MyConfig;
	using game_kasa;
	using data_kasa;
	using main;
	using kfw.panel;

	public class TitleForm : MyFormBase
	{
		// 状態
		public static bool title_now = false;
		/// <summary>
		/// Draw recomputes zure_h as the game height minus this value.
		/// </summary>
		public const int BACK_HEIGHT = 378;
		/// <summary>
		/// Subtracted from the game height when the curtain strips are placed vertically.
		/// </summary>
		public const int CARTAIN_HEIGHT = 512;
		public static int zure_h = 0;
		// MENU
		private const int STATE_MENU = 0;
		/// <summary>
		/// state_ indexes softLabels_, so each state value needs a row there.
		/// </summary>
		internal static readonly int STATE_SAVESLOT = STATE_MENU + 1;
		// menu_
		private const int MENU_START = 0;
		/// <summary>
		/// Equal to MENU_START, so the first entry opens the save-slot screen.
		/// </summary>
		private const int MENU_LOAD = MENU_START;
		private const int MENU_RANKING = 1;
		private const int MENU_SITE = 3;
		/// <summary>
		/// Modulus used to wrap selMenu_. Example: pressing LEFT at 0 gives (0 - 1 + 2) % 2 = 1.
		/// </summary>
		private const int MENU_END = 2;
		/// <summary>
		/// One row per state; each pair indexes AppData.softLabels_ for the left and right labels,
		/// read by ChangeState and NewGame.
		/// </summary>
		private static readonly int[][] softLabels_ = { new int[]{AppData.SL_OPEN_KASA,AppData.SL_APLIEND_GAME}, new int[]{0,AppData.SL_AFTER_ALL}
		};
		// 客配列
		private const int HUMAN_ID = 0;
		/// <summary>
		/// X, Y, VX, VY, IN_X and OUT_Y are set in pixels at spawn and then multiplied by
		/// HUMAN_SCALE. A HUMAN_ID of 0 or more is a customer index; -1 and -2 mark the two door
		/// leaves.
		/// </summary>
		private const int HUMAN_X = 1;
		private const int HUMAN_Y = 2;
		private const int HUMAN_VX = 3;
		private const int HUMAN_VY = 4;
		private const int HUMAN_DIR = 5;
		private const int HUMAN_FRAME = 6;
		/// <summary>
		/// For customers: 0 walking across, 1 heading to the door, 2 leaving the shop. For doors: 0
		/// idle, 1 opening, 2 closing.
		/// </summary>
		private const int HUMAN_STATE = 7;
		/// <summary>
		/// X at which a walker turns toward the door; 0 means it walks past.
		/// </summary>
		private const int HUMAN_IN_X = 8;
		/// <summary>
		/// The spawn Y. A figure coming back out of the shop resumes walking sideways once its Y
		/// reaches this again.
		/// </summary>
		private const int HUMAN_OUT_Y = 9;
		/// <summary>
		/// -1 means no bag; otherwise it is the frame drawn from resCom2_.seb[8].
		/// </summary>
		private const int HUMAN_BAG = 10;
		private const int HUMAN_END = HUMAN_BAG + 1;
		/// <summary>
		/// Lanes per walking direction. Lane j spawns at Y = 174 + j*6 + dir*3; for example, dir 1
		/// and lane 2 give 189.
		/// </summary>
		private const int COURSE_NUM = 5;
		private const int COURSE_MUL = 6;
		/// <summary>
		/// When a figure nears the door, a door frame above this is pulled back to it before the
		/// door is set opening again.
		/// </summary>
		private const int DOOR_SWITCH_INTERVAL = 5;
		private const int DOOR_OPEN_INTERVAL = DOOR_SWITCH_INTERVAL * 2;
		// アニメデータ
		public static readonly int[][] TA_DATA = {
			new int[]{5,196,1,22,1}, new int[]{30,174,1,52,1}, new int[]{35,180,1,46,1}, new int[]{60,180,0,24,1}, new int[]{65,172,0,18,1}, new int[]{70,176,0,47,1}, new int[]{120,174,1,37,1}, new int[]{123,182,1,11,1}, new int[]{170,198,1,58,1}, new int[]{180,192,0,15,1}, new int[]{185,184,0,57,1}, new int[]{225,194,0,50,1}, new int[]{240,174,1,80,1}, new int[]{300,180,0,14,1}, new int[]{305,192,0,43,1}
		};
		
		/// <summary>
		/// Fixed-point factor: positions and speeds are stored times 1000 and divided back when
		/// drawn.
		/// </summary>
		private const int HUMAN_SCALE = 1000;
		/// <summary>
		/// ta_cnt wraps at this value.
		/// </summary>
		public const int TA_ALLTIME = 600;
		public const int TA_DIS = 24 * HUMAN_SCALE;
		/// <summary>
		/// Used as the logical screen width. SmartBeginPaint centres a strip this wide, DrawRepeat
		/// tiles up to it, and figures despawn beyond it. It is also the height threshold for the
		/// vertical shift in Draw.
		/// </summary>
		public const int TA_TIME = 240;
		/// <summary>
		/// Used as a 100-point ceiling for lane weights, per-frame spawn chances and the startWait_
		/// cap.
		/// </summary>
		public const int TA_V = 100;

		/// <summary>
		/// Indices into resTitle_.img; Draw uses the matching literal indices.
		/// </summary>
		public const int RESTITLE_IMG_LOGO = 2;
		public const int RESTITLE_IMG_CURTAIN = RESTITLE_IMG_LOGO + 1;
		public const int RESTITLE_IMG_LIGHT = RESTITLE_IMG_CURTAIN + 1;
		public const int RESTITLE_IMG_SAVELOAD = RESTITLE_IMG_LIGHT + 1;

		// アニメ大枠のサイズ
		private static readonly int[] title_anime = {
			15,
			65,
			107,
			147
		};
		private AppData apdat_;
		private Canvas canvas_;
		public ResourceManager resTitle_;
		private FormManager formMan_;
		/// <summary>
		/// Static, so the state survives across instances of this form; ToString reports it.
		/// </summary>
		internal static int state_;
		private int selMenu_ = 0;
		/// <summary>
		/// The dialog pushed last. Update reads its result_ on the next frame it runs and then
		/// clears it. value1_ tags the purpose: 0 quit, 1 site link, or the slot index on the save
		/// screen.
		/// </summary>
		private SubForm dialog_;
		//  タイトル文字用
		private int titleY_;
		private int titleFrame_;
		private int sunY_;
		private bool playLoopBgm_;
		/// <summary>
		/// Counts consecutive frames with LSK held. Above 40 it sets STAR, which enables the hidden
		/// key actions and the red star marker. Only Init clears STAR.
		/// </summary>
		private int POUND_PRESS_CNT = 0;
		private bool STAR = false;
		/// <summary>
		/// Which save row (continue or new data) is highlighted. It cycles over Config.SAVE_NUM and
		/// is also set by touch.
		/// </summary>
		private int selectSaveType_;
		/// <summary>
		/// Save slot 0 or 1, wrapped with UP and DOWN.
		/// </summary>
		private int selectSave_;
		private int currentSave_;
		public bool flg_bgmOlder = false;
		public TitleForm():base(1){
			
		}

		/// <summary>
		/// Name passed to apdat_.NewGame. The first NewGame call asks for it through a panel and
		/// sets newGameFlag_.
		/// </summary>
		public string newGameName_;
		public bool newGameFlag_;
		public int newGameFrame1_;
		public int newGameFrame2_;
		/// <summary>
		/// Index into apdat_.resSound_.sound; Update restarts the title BGM whenever this sound is
		/// not playing.
		/// </summary>
		internal int TBGM = 5;  //bgm用インデックス

		private Vector waitHumans_;
		private Vector existHumans_;
		private Vector shopHumans_;
		/// <summary>
		/// Weights per [direction][lane]. A lane chosen for a spawn drops to 1 and regains 2 per
		/// frame up to TA_V. Example: after about 50 frames it is back to 100, so recently used
		/// lanes are picked less often.
		/// </summary>
		private int[][] humanCourseRatio_;
		/// <summary>
		/// The two door leaves also sit in existHumans_, so they are sorted and drawn with the
		/// figures. These fields let the walk loop set their state directly.
		/// </summary>
		private int[] doorLeft_;
		private int[] doorRight_;
		/// <summary>
		/// Frames since Init, capped at TA_V. Early values scale the spawn chance down.
		/// </summary>
		private int startWait_;
		internal int playBgmTime = 0;
		/// <summary>
		/// Cycles 0..19 in the save-slot Draw to bob the arrow buttons.
		/// </summary>
		internal int frame_ = 0;

		public override string ToString(){
			return "TitleForm:" + state_;
		}
		
		public override bool Init(){
			base.Init();
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			resTitle_ = new ResourceManager(6, 3, 0);
			selectSaveType_ = Config.SAVE_TYPE_NEW;
			canvas_.DecideKeyState();
			newGameName_ = LT("すこやかﾃﾞﾊﾟｰﾄ");
			ChangeState(STATE_MENU);
			titleY_ = -120;
			sunY_ = 220;
			selMenu_ = MENU_START;
			// The slot cursor starts on the slot used most recently.
			selectSave_ = apdat_.sysSave_.ints[main.AppData.S_LASTSAVE];
			currentSave_ = apdat_.sysSave_.ints[main.AppData.S_LASTSAVE];
			selectSaveType_ = Config.SAVE_TYPE_NEW;
			if(apdat_.sysSave_.ints[AppData.S_SLOT1_YEAR + selectSave_] != -1)
			{
				selMenu_ = MENU_START;
			}
			SoundPlayer sndPlayer = SoundPlayer.GetInstance();
			// Multiplies the stored level by 51; for example, level 5 becomes 255.
			sndPlayer.SetVolume(AppData.KIND_BGM, apdat_.sysSave_.ints[AppData.S_BGMVOLUME] * 51);
			sndPlayer.SetVolume(AppData.KIND_SE, apdat_.sysSave_.ints[AppData.S_SEVOLUME] * 51);
			// 　ＢＧＭ再生
			apdat_.PlaySe(AppData.KIND_BGMOLDER_SYS);
			// The sound started above is stopped by ContinueGame and NewGame once a game starts.
			flg_bgmOlder = true;
			POUND_PRESS_CNT = 0;
			STAR = false;
			titleFrame_ = 0; startWait_ = 0;
			waitHumans_ = new Vector();
			existHumans_ = new Vector();
			shopHumans_ = new Vector();
			// Customers whose exist flag is non-zero are queued as waiting. Only HUMAN_ID is
			// filled here; the rest is set when a figure spawns.
			for (int humanId = Customer.CLERK_OFFSET; humanId < apdat_.sysSave_.bins[AppData.S_BIN_CUST_EXIST].Length; humanId++)
			{
				if (apdat_.sysSave_.bins[AppData.S_BIN_CUST_EXIST][humanId] == 0)
					continue;
				int[] humanData = new int[HUMAN_END];
				humanData[HUMAN_ID] = humanId;
				waitHumans_.AddElement(humanData);
			}
			// Two directions by COURSE_NUM lanes, all starting at TA_V so every lane is equally
			// likely at first.
			humanCourseRatio_ = JTool.MakeArray<int[][]>(new int[] {2, COURSE_NUM});
			for (int humanDir = 0; humanDir < humanCourseRatio_.Length; humanDir++) {
				for (int humanCourse = 0; humanCourse < humanCourseRatio_[humanDir].Length; humanCourse++)
				{
					humanCourseRatio_[humanDir][humanCourse] = TA_V;
				}
			}
			// The doors keep Y = 0. The depth sort in Draw_titleAnime orders by Y, so they come
			// first and are drawn behind every figure.
			doorLeft_ = new int[HUMAN_END];
			doorLeft_[HUMAN_ID] = -1;
			doorLeft_[HUMAN_FRAME] = 0;
			existHumans_.AddElement(doorLeft_);
			doorRight_ = new int[HUMAN_END];
			doorRight_[HUMAN_ID] = -2;
			doorRight_[HUMAN_FRAME] = 0;
			existHumans_.AddElement(doorRight_);
			// Linear filtering is enabled only when the screen has no more pixels than 854 by 480.
			canvas_.SetLinearFilterEnable(app_.GetWidth() * app_.GetHeight() <= 854 * 480);
			if (Config.TRIAL_VERSION 
				&& Config.ADMOB_ENABLE)
			{
				int temp = app_.GetOrientation();
				// On a wider-than-tall screen, the orientation index is advanced one step modulo 4
				// before it is stored. Example: 3 becomes 0.
				if (app_.GetWidth() > app_.GetHeight()){
					temp = (temp + 1) % 4;
				}
				apdat_.sysSave_.ints[AppData.S_ADSCREEN_DIRECTION] = temp;
			}
			return true;
		}
		
		public override bool Update(){
			base.Update();
			// Only advances ta_cnt; the crowd itself is stepped in Draw.
			Update_titleAnime();
			if (apdat_.resSound_.sound[TBGM].GetState() != Sound.STATUS_PLAY)
			{
				apdat_.PlayBgm(AppData.KIND_BGM_TITLE);
			}
			// The clamp keeps the frame counter from overflowing over a long session.
			titleFrame_ = AppData.ClampMax(titleFrame_ + 1, int.MaxValue - 1);
			if(canvas_.CheckKeyState(Canvas.LSK))
			{
				POUND_PRESS_CNT++;
				if(POUND_PRESS_CNT>40)
				STAR = true;
			} else {
				POUND_PRESS_CNT = 0;
			}
			// アニメ中キャンセル
			apdat_.resCom2_.seb[AppData.S_CUR_POINTER].Frame();
			// title_anime holds the intro frame thresholds; its last value (147) ends the intro.
			// Until then, FIRE skips to the end and the soft labels still work, but the menu does
			// not.
			if(titleFrame_ < title_anime[title_anime.Length - 1])
			{
				if(dialog_ != null)
				{
					// A first-button answer (result_ 0) to the quit dialog (value1_ 0) removes all
					// forms; the same answer to the site dialog (value1_ 1) opens the site. Any
					// other answer just drops the dialog.
					if(dialog_.value1_ == 0 && dialog_.result_ == 0)
					{
						dialog_ = null;
						return formMan_.RemoveAllForms();
					}else if(dialog_.value1_ == 1 && dialog_.result_ == 0){
						dialog_ = null;
						Canvas.OpenBrowser(AppData.SITE_URL);
					}
					dialog_ = null;
				}
				if(canvas_.CheckKeyPulse(Canvas.FIRE))
				{
					// Returns here so the same FIRE press that skips the intro does not also pick
					// a menu entry.
					titleFrame_ = title_anime[title_anime.Length - 1];
					return true;
				}
				if(apdat_.IsPushSoftLabel(AppData.SL_APLIEND_GAME))
				{
					dialog_ = SubForm.MakeDialog( "ゲームを終了します","はい\tいいえ");
					dialog_.value1_ = 0;
					return formMan_.Push(dialog_);
				}
				if(apdat_.IsPushSoftLabel(AppData.SL_OPEN_KASA))
				{
					Canvas.OpenBrowser(Config.URL_SITE);
					return true;
				}
			}
			// Blocks all menu and save-slot input until the intro has finished.
			if(titleFrame_ < title_anime[title_anime.Length - 1])
			{
				return true;
			}
			//////////////////////////////////////////////////
			// メニュー画面
			//////////////////////////////////////////////////
			if(state_ == STATE_MENU)
			{
				if(canvas_.CheckKeyRepeat(Canvas.LEFT))
				{
					selMenu_ = (selMenu_ - 1 + MENU_END) % MENU_END;
				}
				if(canvas_.CheckKeyRepeat(Canvas.RIGHT))
				{
					selMenu_ = (selMenu_ + 1 + MENU_END) % MENU_END;
				}
				if(dialog_ != null)
				{
					if(dialog_.value1_ == 0 && dialog_.result_ == 0)
					{
						dialog_ = null;
						return formMan_.RemoveAllForms();
					}else if(dialog_.value1_ == 1 && dialog_.result_ == 0){
						dialog_ = null;
						Canvas.OpenBrowser(AppData.SITE_URL);
					}
					dialog_ = null;
				}
				if(apdat_.IsPushSoftLabel(AppData.SL_APLIEND_GAME))
				{
					dialog_ = SubForm.MakeDialog("ゲームを終了します","はい\tいいえ");
					dialog_.value1_ = 0;
					return formMan_.Push(dialog_);
				}
				if(apdat_.IsPushSoftLabel(AppData.SL_OPEN_KASA))
				{
					Canvas.OpenBrowser(Config.URL_SITE);
					return true;
				}
				// The load entry opens the slot screen. The ranking entry either opens a store
				// link built from the package name, or pushes RankForm.
				if (canvas_.CheckKeyPulse(Canvas.FIRE)) {
					if (selMenu_ == MENU_LOAD) {
						ChangeState(STATE_SAVESLOT);
					}else{
						if (selMenu_ == MENU_RANKING) {
							if (Config.TRIAL_VERSION) {
								string pname = IApplication.GetCurrentApp().GetPackageName();
								Log.Info("■■■■■■■■pname : " + pname, (Exception)null);
								// Drops the last character of the package name before building the
								// link.
								pname = StringEx.SubstringJ(pname, 0, StringEx.Length(pname) - 1);
								Canvas.OpenBrowser("market://details?id=" + pname + "&referrer=utm_source%3Dappli%26utm_medium%3Dhouse_ad%26utm_content%3D" + pname + "_lite%26utm_campaign%3Dbanner");
							}else{
								return Push(new RankForm());
							}
						}else if (selMenu_ == MENU_SITE) {
							dialog_ = SubForm.MakeDialog(((Config.APPLI_TYPE == 0) ? "ゲームを終了して\n" : "") + "サンプルサイトへ接続します", "はい\tいいえ");
							dialog_.value1_ = 1;
							return formMan_.Push(dialog_);
						}
					}
				}
				// Hidden action: while STAR is set, key code 2 sends the current slot's save data.
				if(STAR){
					if (canvas_.CheckKeyPulse(2)) {
						AppData.currentSaveSlot_ = selectSave_;
						apdat_.SendSaveData("送信SYSTEM:" + apdat_.sysSave_.strs[AppData.S_SEND_SAVEDATA], true);
					}
				}
			}else if(state_ == STATE_SAVESLOT)
			{
				// セーブスロット画面
				apdat_.resCom_.seb[AppData.S_CUR_POINTER].Frame();
				// Two slots, wrapped with UP and DOWN; LEFT and RIGHT cycle the save type across
				// Config.SAVE_NUM.
				int slot = 2;
				if (canvas_.CheckKeyRepeat(Canvas.UP)) {
					selectSave_ = (selectSave_ - 1 + slot) % slot;
				}
				if (canvas_.CheckKeyRepeat(Canvas.DOWN)) {
					selectSave_ = (selectSave_ + 1 + slot) % slot;
				}
				if (canvas_.CheckKeyRepeat(Canvas.LEFT)) {
					selectSaveType_ = (selectSaveType_ + Config.SAVE_NUM - 1) % Config.SAVE_NUM;
				}
				if (canvas_.CheckKeyRepeat(Canvas.RIGHT)) {
					selectSaveType_ = (selectSaveType_ + Config.SAVE_NUM + 1) % Config.SAVE_NUM;
				}
				// セーブデータがなかったら新規
				if(selectSaveType_ == Config.SAVE_TYPE_CONTINUE && apdat_.sysSave_.ints[AppData.S_SLOT1_SAVETERM + selectSave_] == -1)
				{
					selectSaveType_ = Config.SAVE_TYPE_NEW;
				}

				if(dialog_ != null)
				{
					// Dialog answers: 0 continues, Config.SAVE_TYPE_NEW starts a new game, and 2
					// marks the selected record empty (-1) and saves the system data, ignoring
					// failures.
					if(dialog_.result_ == 0) {
						ContinueGame();
					}else if(dialog_.result_ == Config.SAVE_TYPE_NEW) {
						NewGame();
					}else if(dialog_.result_ == 2) {
						// Each field is stored per slot at consecutive indices. Example: continue
						// data for slot 1 is at S_SLOT1_SAVETERM + 1.
						apdat_.sysSave_.ints[((selectSaveType_ == Config.SAVE_TYPE_CONTINUE) ? AppData.S_SLOT1_SAVETERM : AppData.S_SLOT1_YEAR) + selectSave_] = -1;
						try {
							apdat_.SaveSystem();
						}catch(Exception){}
					}
					dialog_ = null;
					return false;
				}
				if(canvas_.CheckKeyPulse(Canvas.FIRE)) {
					// With existing continue data, the game resumes at once. With other existing
					// data, a SubForm opens beside the row; its Y steps by 47, the same row
					// spacing Draw uses. An empty record starts a new game directly.
					if(apdat_.sysSave_.ints[((selectSaveType_ == Config.SAVE_TYPE_CONTINUE) ? AppData.S_SLOT1_SAVETERM : AppData.S_SLOT1_YEAR) + selectSave_] != -1) {
						// セーブデータがある場合
						if(selectSaveType_ == Config.SAVE_TYPE_CONTINUE) {
							// ダイアログなしで再開
							ContinueGame();
							return true;
						} else {
							dialog_ = new SubForm(18, 136, 97 + selectSaveType_ * 47);
							dialog_.value1_ = selectSave_;
							return Push(dialog_);
						}
					} else {
						// いきなり始める
						NewGame();
						return false;
					}
				}
				// バック
				if(apdat_.IsPushSoftLabel(AppData.SL_AFTER_ALL))
				{
					ChangeState(STATE_MENU);
				}
			}
			// Hidden actions: L1 asks before returning to the boot form to re-download data, and
			// R1 loads and pushes LineupForm.
			if(STAR)
			{
				if(canvas_.CheckKeyPulse(Canvas.KEY_SELECT_L1)) {
					Dialog dialog = new Dialog(Dialog.TYPE_YESNO, "データの再ダウンロード");
					dialog.SetText("データを再ダウンロードしますか？\n※セーブデータは消えません");
					if(dialog.Show() == Dialog.RESULT_YES)
					{
						return formMan_.ChangeCurrentForm(apdat_.frmBoot_);
					}
				}
				if(canvas_.CheckKeyPulse(Canvas.KEY_SELECT_R1)) {
					LineupForm.Load();
					return Push(new LineupForm());
				}
			}
			return true;
		}

		private void ContinueGame()
		{
			// Re-checks the record for the selected type. Soft labels are cleared before loading,
			// and the form switches to apdat_.frmTest_ only after LoadGame returns. On an
			// exception, apdat_.save_ is cleared and an error dialog is shown.
			if (apdat_.sysSave_.ints[((selectSaveType_ == Config.SAVE_TYPE_CONTINUE) ? AppData.S_SLOT1_SAVETERM : AppData.S_SLOT1_YEAR) + selectSave_] != -1)
			{
				try
				{
					canvas_.SetSoftLabel("", "", null, null);
					canvas_.UpdateSoftLabel();
					apdat_.LoadGame(selectSave_, selectSaveType_ == Config.SAVE_TYPE_CONTINUE);
					formMan_.ChangeCurrentForm(apdat_.frmTest_);
					apdat_.StopSe(AppData.KIND_BGMOLDER_SYS);
				}
				catch (Exception e)
				{
					apdat_.save_ = null;
					if (Config.PRINT)
						Log.Info(e);
					formMan_.Push(SubForm.MakeDialog("ロードに失敗しました"));
				}
			}
			else
			{
				formMan_.Push(SubForm.MakeDialog("セーブデータがありません"));
			}
		}

		private void NewGame()
		{
			try
			{
				SetSoftLabel("", "", null, null);
				canvas_.UpdateSoftLabel();
				// First call: show the name panel and return. When a non-null name comes back, the
				// callback stores it, sets the flag and calls NewGame again, which then creates
				// the game. A null result leaves the title screen as it was.
				if (! newGameFlag_)
				{
					try
					{
						new MainPanel("ﾃﾞﾊﾟｰﾄの名前", newGameName_).Show(canvas_, new kfw.panel.MainPanel.OnFinishMethod(
							(string ret)=>{
								if(ret != null)
								{
									newGameName_ = ret;
									newGameFlag_ = true;
									NewGame();
								}
							}
						) );
					}
					finally
					{
						// Restores this state's soft labels, which were cleared just above.
						SetSoftLabel((string)AppData.softLabels_[softLabels_[state_][0]], (string)AppData.softLabels_[softLabels_[state_][1]], null, null);
					}
					return;
				}
				apdat_.NewGame(selectSave_, newGameName_);
				apdat_.StopSe(AppData.KIND_BGMOLDER_SYS);
			}
			catch (Exception e)
			{
				apdat_.save_ = null;
				if (Config.PRINT)
					Log.Info(e);
				apdat_.save_ = null;
				Push(SubForm.MakeDialog("ゲーム開始に失敗しました"));
				return;
			}
			// Reached only when apdat_.NewGame succeeded, because the catch block returns first.
			formMan_.ChangeCurrentForm(apdat_.frmTest_);
		}

		private void DrawRepeat(Graphics g, int seb, int x, int y, int w, int frame){
			// Moves x into (-w, 0] so the first tile starts at or left of 0, then tiles up to
			// TA_TIME. Example: x = 30 and w = 50 gives -20, with tiles at -20, 30, 80 … 230.
			x %= w;
			if(x > 0){
				x -= w;
			}
			for(; x < TA_TIME; x += w){
				resTitle_.seb[seb].DrawFrame(g, x, y, resTitle_.img, frame, -1);
			}
		}
		
		public void SmartBeginPaint(Graphics g){
		    // Clears the whole screen to black, then centres the 240-wide area horizontally.
		    // Example: a width of 320 gives an origin of 40.
		    g.SetColor(0);
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin((view_.GetGameWidth() - TA_TIME) / 2, 0);
		}

		public override void Draw(Graphics g){
			base.Draw(g);
			title_now = true;
			SmartBeginPaint(g);
			zure_h = view_.GetGameHeight() - TitleForm.BACK_HEIGHT;
			var cono = 0;
			var count = 0;
			var sansoku = 0;
			int toujou = 0;
			// On screens taller than 240, the vertical offset becomes the larger of half the extra
			// height and height minus 261. Example: height 400 gives a half of 80, which the loop
			// raises to 139.
			if(view_.GetGameHeight() > TA_TIME)
			{
				cono = -(261 - view_.GetGameHeight());
				toujou = view_.GetGameHeight() - TA_TIME;
				sansoku = toujou >> 1;
				for(; sansoku < cono;){
					sansoku++;
				}
				g.SetOrigin(0, sansoku);
			}
			g.DrawImage(resTitle_.img[0], 0, - 117);
			// アニメ描画
			Draw_titleAnime(g);
			// 手前の幕
			g.DrawImage(resTitle_.img[4], - 7, 179);
			g.DrawImage(resTitle_.img[4], 167, 179);
			// Six 40-px strips: the first three shift by frameRate (0 falling toward -120) and the
			// last three by its opposite. Strips fully outside 0..240 are skipped. At -120, strips
			// 0, 1, 4 and 5 are skipped.
			if(titleFrame_ < title_anime[1])
			{
				// 幕開ける
				var frameRate = GameUtil.RateConvert(titleFrame_, title_anime[0], title_anime[1] - 1, 0, -120, true);
				for(int i = 0;i < 6;i++)
				{
					count = i * 40 + frameRate;
					if(i >= 3)
					{
						count = i * 40 - frameRate;
					}
					if(count + 40 < 0 || count > TA_TIME)
						continue;
					g.DrawImage(resTitle_.img[3], count, view_.GetGameHeight() - CARTAIN_HEIGHT - sansoku);
				}
				surface.GameView.AddTouch(2);
			}
			// The logo slides 128 px down from y -162, from frame title_anime[1] to title_anime[2]
			// - 1, and is drawn at half size.
			if(titleFrame_ >= title_anime[1])
			{
				int logoY = - 162;
				float rate = game_kasa.GameUtil.RateConvert(titleFrame_, title_anime[1], title_anime[2] - 1, 0, 128, true);
				g.DrawScaledImage(resTitle_.img[2], 0, logoY + (int)rate, (resTitle_.img[2].GetWidth() >> 1), (resTitle_.img[2].GetHeight() >> 1), 0, 0, resTitle_.img[2].GetWidth(), resTitle_.img[2].GetHeight());
			}
			// Nothing below the logo is drawn until the intro ends.
			if(titleFrame_ < title_anime[title_anime.Length - 1])
			{
				surface.GameView.AddTouch(2);
				return;
			}
			if(state_ == STATE_MENU)
			{
				string[] MENU_STRS = {
					"スタート", Config.TRIAL_VERSION ? "正式版へ" : "ハイスコア"};
					if(state_ == STATE_MENU)
					{
						// 暖簾
						int menuY = 0xa8;
						int menuSpace = 0x30;
						for(int i = 0;i < MENU_STRS.Length;i++)
						{
							int menuX = 0x48;
							if(i == selMenu_) {
								resTitle_.seb[AppData.S_TI_NOREN2].DrawFrame(g, menuX - 8, menuY + menuSpace * i - 6, resTitle_.img, AppData.S_NOREN_BACK_ON, -1);
							} else {
								resTitle_.seb[AppData.S_TI_NOREN2].DrawFrame(g, menuX - 8, menuY + menuSpace * i - 6, resTitle_.img, AppData.S_NOREN_BACK, -1);
							}
							int textColor;
							if(i == selMenu_) {
								textColor = Graphics.GetColorOfRGB(236, 247, 255);
							}else{
								textColor = Graphics.GetColorOfRGB(177, 202, 204);
							}
							g.SetColor(textColor);
							g.DrawStringBold(MENU_STRS[i], menuX + 28, menuY + menuSpace * i + 4, Graphics.GetColorOfRGB(32, 32, 32), 1);
							surface.GameView.AddTouch(g, 0, 70, menuY + menuSpace * i, 100, menuSpace, i, TouchOption.Create().Margin(15, 15, 10, 0));
							resTitle_.seb[AppData.S_TI_TITLE].DrawFrame(g, menuX + 5, menuY + menuSpace * i + 2, resTitle_.img, AppData.S_TI_TITLE_MORO + i, -1);
							if(state_ == STATE_MENU && i == selMenu_)
							{
								apdat_.resCom2_.seb[AppData.S_CUR_POINTER].Draw(g, menuX + 100, menuY + menuSpace * i + 5 + 5, apdat_.resCom2_.img, -1);
							}
						}
					}
			}
			if(STAR)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
				g.DrawString("☆", 2, 2);
			}
			if(state_ == STATE_SAVESLOT)
			{
				int winY = 0;
				int offsetY = 6;
				// The title shows the slot number counting from 1, out of 2.
				apdat_.DrawWindow(g, 198, 146, winY, LT("セーブスロット") + " " + (selectSave_ + 1) + "/2");
				if(Active())
				{
					// frame_ % 20 / 5 gives an offset of 0..3 that pushes the left arrow left and
					// the right arrow right. Example: frame_ 12 gives 2.
					surface.GameView.AddTouch(g, 1, 34 - frame_ % 20 / 5, 54, apdat_.resCom2_.seb[11], 3, 16);
					surface.GameView.AddTouch(g, 1, 203 + frame_ % 20 / 5, 54, apdat_.resCom2_.seb[11], 2, 18);
				}
				frame_++;
				if(frame_ == 20)
					frame_ = 0;
				int y = winY + 74;
				g.SetColor(60, 100, 200);
				if(selectSaveType_ == Config.SAVE_TYPE_CONTINUE)
					g.DrawString("中断データから再開", 120, y - 11 + offsetY, Graphics.HCENTER);
				else
					g.DrawString("セーブデータを読込", 120, y - 11 + offsetY, Graphics.HCENTER);
				y += 4;
				int winX = 29;
				int winW = 181;
				int winH = 41;
				// One row per save type, each reading the selected slot's record for that type.
				for(int i = 0;i < Config.SAVE_NUM;i++)
				{
					apdat_.DrawBox(g, winX, y + offsetY, winX + winW, y + winH + offsetY);
					int term = apdat_.sysSave_.ints[((i == Config.SAVE_TYPE_CONTINUE) ? AppData.S_SLOT1_SAVETERM : AppData.S_SLOT1_YEAR) + selectSave_];
					// Continue type with no data: the row is drawn dimmed under a half-alpha black
					// overlay and gets no touch region, so it cannot be tapped.
					if(term == -1 && i == Config.SAVE_TYPE_CONTINUE)
					{
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("中断データなし", 7 + winX + (winW >> 1), y + 15 + offsetY, Graphics.HCENTER);
						g.SetRenderMode(Graphics.RENDER_TYPE_ALPHA, 128);
						g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
						g.FillRect(winX, y + offsetY, winW, winH);
						g.SetRenderMode();
						if(selectSaveType_ == i && apdat_.IsTopForm(this))
						{
							apdat_.resCom2_.seb[AppData.S_CUR_POINTER].Draw(g, 7 + winX + winW - 40, y + 21 + offsetY, apdat_.resCom2_.img, -1);
						}
						if(i == 0)
							g.DrawImage(resTitle_.img[5], winX + 7, y + 13 + offsetY, 2, 24, 25, 19);
						else
							if(i == 1)
								g.DrawImage(resTitle_.img[5], winX + 12, y + 13 + offsetY, 7, 4, 14, 14);
					} else if(term == -1 && i == 1){
						if(selectSaveType_ == i)
						{
							g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
							g.FillRect(winX + winW / 2 - 36 - 5, y + 15 - 1 + offsetY, 82, 14);
						}
						// The type tag 0x20000 | i makes SetTouchValue route a tap to
						// selectSaveType_.
						surface.GameView.AddTouch(g, 3, 0, y - 5 + offsetY, TA_TIME, winH + 10, 0x20000 | i);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString("空きスロット", winX + winW / 2, y + 15 + offsetY, Graphics.HCENTER);
						if(selectSaveType_ == i && apdat_.IsTopForm(this))
						{
							apdat_.resCom2_.seb[AppData.S_CUR_POINTER].Draw(g, 7 + winX + winW - 40, y + 21 + offsetY, apdat_.resCom2_.img, -1);
						}
						if(i == 0)
							g.DrawImage(resTitle_.img[5], winX + 7, y + 13 + offsetY, 2, 24, 25, 19);
						else
							if(i == 1)
								g.DrawImage(resTitle_.img[5], winX + 12, y + 13 + offsetY, 7, 4, 14, 14);
					} else {
						if(selectSaveType_ == i)
						{
							g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
							g.FillRect(winX + 90 - 42 - 5, y + 6 - 1 + offsetY, 94, 14);
						}
						surface.GameView.AddTouch(g, 3, 0, y - 5 + offsetY, TA_TIME, winH + 10, 0x20000 | i);
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(apdat_.sysSave_.strs[((i == Config.SAVE_TYPE_CONTINUE) ? AppData.S_SLOT1_NAME : AppData.S_SLOT1_NAME2) + selectSave_], 7 + winX + 82, y + 7 + offsetY, Graphics.HCENTER);
						// term packs year*10000 + month*100 + week, each counting from 0, and each
						// is shown plus one. Example: 30412 gives 3, 4 and 12, displayed as 4, 5
						// and 13.
						int GetYear = term / 10000;
						int GetMonth = term % 10000 / 100;
						int GetWeek = term % 100;
						g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
						g.DrawString(LF("10,,+2"), LT("<0>年<1>月<2>週", StringUtil.FormatString(JString.ValueOf(GetYear + 1), 2, ' ') 
							+ "\t" + StringUtil.FormatString(JString.ValueOf(GetMonth + 1), 2, ' ', false)
							+ "\t" + JString.ValueOf(GetWeek + 1)), 7 + winX + 70 - 72, y + 24 + offsetY);
						// The money string is parsed as a long and formatted with YEN.
						g.DrawString(YEN("万円", JLong.ParseLong(apdat_.sysSave_.strs[((i == Config.SAVE_TYPE_CONTINUE) ? AppData.S_SLOT1_MONEY : AppData.S_SLOT1_MONEY2) + selectSave_])), winX + 88 + 84, y + 24 + offsetY, Graphics.RIGHT);
						if(selectSaveType_ == i && apdat_.IsTopForm(this))
						{
							apdat_.resCom2_.seb[AppData.S_CUR_POINTER].Draw(g, winX + 145, y + 12 + offsetY, apdat_.resCom2_.img, -1);
						}
						if(i == 0)
							g.DrawImage(resTitle_.img[5], winX + 7, y + 5 + offsetY, 2, 24, 25, 19);
						else
							if(i == 1)
								g.DrawImage(resTitle_.img[5], winX + 12, y + 5 + offsetY, 7, 4, 14, 14);
					}
					y += 47;
				}
				y -= 2;
				g.SetColor(Graphics.GetColorOfRGB(125, 158, 116));
				g.DrawString("データを選択してください", 120, y + offsetY, Graphics.HCENTER);
			}
			if(Config.TRIAL_VERSION)
			{
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawStringBold("Lite版", 235, 5, Graphics.GetColorOfRGB(0, 0, 0), Graphics.RIGHT);
			}
			// Resets the origin so the version text lands in the screen corner.
			g.SetOrigin(0, 0);
			g.SetColor(Graphics.GetColorOfRGB(240, 240, 240));
			g.DrawStringBold("ver[" + 2 + "." + StringUtil.FormatString(JString.ValueOf(0), 2, '0') + "]",3, 3, Graphics.GetColorOfRGB(32, 32, 32));

		}

		
		public override bool Resume()
		{
			return base.Resume();
		}

		public override bool Finish(){
			base.Finish();
			// The null check lets Finish run more than once.
			if(resTitle_ != null){
				resTitle_.Dispose();
			}
			resTitle_ = null;
			return true;
		}
		
		private void ChangeState(int state)
		{
			// Sets the soft labels for the new state before switching state_.
			int[] labels = softLabels_[state];
			if(labels != null)
			{
				SetSoftLabel((string)AppData.softLabels_[labels[0]], (string)AppData.softLabels_[labels[1]], null, null);
			}
			state_ = state;
		}

		internal bool[] flg_taAnime;
		internal int[] ta_animeCnt;
		internal int[] ta_id;
		internal Vector ta = new Vector();
		public int ta_cnt;

		public void Update_titleAnime() {
			ta_cnt = (ta_cnt + 1) % TA_ALLTIME;
		}

		public void Draw_titleAnime(Graphics g) {

			// 人を手前から描画
			for (int i = 0; i < existHumans_.Size() - 1; i++ ) {
				for (int j = existHumans_.Size() - 1; j > i; j--) {
					var jMinus = ((int[])existHumans_.ElementAt(j - 1));
					var J = ((int[])existHumans_.ElementAt(j));
					if (jMinus[2] > J[2]) {
						existHumans_.SetElementAt(jMinus,j);
						existHumans_.SetElementAt(J,j-1);
					}
				}
			}

			// Black doorway interior; the door leaves are then drawn over it, clipped to it.
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(115, 138, 23, 17);

			for (int i = 0; i < existHumans_.Size(); i++) {
				int[] humanData = (int[]) existHumans_.ElementAt(i);
				if(humanData[HUMAN_ID] == -1){
					g.SetClip(115, 138, 23, 17);
					// Each door frame shifts a leaf 3 px outward. At frame 15 the shift is 45 px,
					// wider than the 23-px gap.
					int bias = humanData[6] * 3;
					g.DrawImage(resTitle_.img[0], 114 - bias, 138,
							114, 255, 13, 17);
					g.ClearClip();
				}else if(humanData[HUMAN_ID] == -2){
					g.SetClip(115, 138, 23, 17);
					int bias = humanData[6] * 3;
					g.DrawImage(resTitle_.img[0], 126 + bias, 138,
							126, 255, 13, 17);
					g.ClearClip();
				 }else{
					// Figures above y 158 fade out and are clipped to the doorway. Alpha is 255 -
					// (158 - y) * 70, so y 157 gives 185, y 155 gives 45, and at y 154 the value
					// drops below 0 and the figure is skipped.
					bool opac = humanData[HUMAN_Y] / HUMAN_SCALE < 158;
					if (opac) {
						int value = 255 - (158 - humanData[HUMAN_Y] / HUMAN_SCALE) * 70;
						if(value > 255){
							value = 255;
						}
						if(value <= 0){
							continue;
						}
						g.SetClip(115, 138, 23, 30);
						g.SetRenderMode(Graphics.RENDER_TYPE_ALPHA, value, 255 - value);
					}
					var dir = 0;
					// Direction 0 uses sprite set 1 and any other direction uses set 0.
					if(humanData[HUMAN_DIR] == 0){
						dir = 1;
					}
					var humanDat = apdat_.customer[humanData[HUMAN_ID]];
					apdat_.DrawSeb(g, humanData[HUMAN_X] / HUMAN_SCALE, humanData[HUMAN_Y] / HUMAN_SCALE, 
							apdat_.resHuman_.seb[dir],
							apdat_.resHuman_.img[humanDat.imgId_],
							humanData[HUMAN_FRAME] / 4
							% apdat_.resHuman_.seb[dir].GetMaxFrame());
					if (humanData[HUMAN_BAG] != -1) {
						var bias = -1;
						
							// The bag sits 6 px ahead of the figure: +6 for direction 0 and -6 for
							// direction 1.
							apdat_.DrawSeb(g, humanData[HUMAN_X] / HUMAN_SCALE - 6 + 12 * ((humanData[HUMAN_DIR] + 1) % 2), humanData[HUMAN_Y] / HUMAN_SCALE - 3 + bias, 
									apdat_.resCom2_.seb[8],
									apdat_.resCom2_.img[7],
									humanData[HUMAN_BAG]);
					}
					if (opac) {
						g.SetRenderMode(0, 255, 0);
						g.ClearClip();
					}
				}
			}

	        int edge = 15;
	        // Iterates backwards because elements are removed from existHumans_ inside the loop.
	        for (int i = existHumans_.Size()-1 ; i >= 0; i --)
	        {//　歩く
		        int[] humanData = (int[]) existHumans_.ElementAt(i);
	           if(humanData[HUMAN_ID] == -1 || humanData[HUMAN_ID] == -2){
	        	   // ドア
	        	   if(humanData[HUMAN_STATE] == 1){
	        		   humanData[HUMAN_FRAME]++;
	        		   if(humanData[HUMAN_FRAME] >= 15){
	        			   humanData[HUMAN_STATE] = 2;
	        		   }
	        	   }else if(humanData[HUMAN_STATE] == 2){
	        		   humanData[HUMAN_FRAME]--;
	        		   if(humanData[HUMAN_FRAME] <= 0){
	        			   humanData[HUMAN_STATE] = 0;
	        		   }
	        	   }
	           }else if(humanData[HUMAN_ID] >= 0){
		           int befX = humanData[HUMAN_X];
		           int befY = humanData[HUMAN_Y];
		           humanData[HUMAN_X] += humanData[HUMAN_VX];
		           humanData[HUMAN_Y] += humanData[HUMAN_VY];
		           humanData[HUMAN_FRAME] = (humanData[HUMAN_FRAME] + 1) % int.MaxValue;
		           // A figure more than 15 px past the edge it is walking toward goes back to the
		           // waiting queue.
		           if((humanData[HUMAN_VX] < 0 && humanData[HUMAN_X] / HUMAN_SCALE < -edge) || (0 < humanData[HUMAN_VX] && TA_TIME + edge < humanData[HUMAN_X] / HUMAN_SCALE)){
			           existHumans_.RemoveElementAt(i);
		        	   waitHumans_.AddElement(humanData);
		           }else{
			           if (humanData[HUMAN_STATE] == 0) {
				           if (humanData[HUMAN_IN_X] != 0) {
					           // True when IN_X lies between the previous and current X, in either
					           // walking direction.
					           if ((befX < humanData[HUMAN_IN_X] && humanData[HUMAN_IN_X] <= humanData[HUMAN_X])
							           || (humanData[HUMAN_X] < humanData[HUMAN_IN_X] && humanData[HUMAN_IN_X] <= befX)) {
						           int targetX = 126;
						           int targetY = 155;
						           if (humanData[HUMAN_DIR] == 0) {
							           targetX += 5;
						           }else{
							           targetX -= 5;
						           }
						           targetY -= 3;
						           targetX *= HUMAN_SCALE;
						           targetY *= HUMAN_SCALE;
						           // The speed is set so the walk to the door point takes |dy|
						           // pixel-frames. Example: from Y 180 to 152 takes 28 frames,
						           // with vX = (targetX - X) / 28.
						           int vX = targetX - humanData[HUMAN_X];
						           int vY = targetY - humanData[HUMAN_Y];
						           int dis = JMath.Abs(vY) / HUMAN_SCALE;
                                   humanData[HUMAN_VX] = vX / dis;  
                                   humanData[HUMAN_VY] = vY / dis;  
						           humanData[HUMAN_IN_X] = 0;
						           humanData[HUMAN_STATE] = 1;
					           }
				           }
			           }else if(humanData[HUMAN_STATE] == 1){
			        	   // At y 154 or above, the figure enters the shop for 80 frames plus a
			        	   // random amount. Between 154 and 160 it opens the doors.
			        	   if(humanData[HUMAN_Y] <= 154 * HUMAN_SCALE){
			        		   humanData[HUMAN_STATE] = 2;
			        		   humanData[HUMAN_FRAME] = 80 + GameUtil.Random(40);
			        		   shopHumans_.AddElement(humanData);
			        		   existHumans_.RemoveElementAt(i);
			        	   }else if(humanData[HUMAN_Y] < 160 * HUMAN_SCALE){
			        		   if(doorLeft_[HUMAN_FRAME] > DOOR_SWITCH_INTERVAL){
			        			   doorLeft_[HUMAN_FRAME] = DOOR_SWITCH_INTERVAL;
			        		   }
			        		   doorLeft_[HUMAN_STATE] = 1;
			        		   doorRight_[HUMAN_FRAME] = doorLeft_[HUMAN_FRAME];
			        		   doorRight_[HUMAN_STATE] = doorLeft_[HUMAN_STATE];
			        		   // ドア開ける
			        	   }
			        	   // 店内に入る
			           }else if(humanData[HUMAN_STATE] == 2){
			        	   // A figure coming out moves down. Once it reaches its spawn Y it walks
			        	   // sideways at 1 px per frame, in its original direction.
			        	   if(humanData[HUMAN_OUT_Y] <= humanData[HUMAN_Y]){
			        		   if(humanData[HUMAN_DIR] == 0){
			        			   humanData[HUMAN_VX] = 1 * HUMAN_SCALE;
			        		   }else{
			        			   humanData[HUMAN_VX] = -1 * HUMAN_SCALE;
			        		   }
			        		   humanData[HUMAN_VY] = 0;
			        		   humanData[HUMAN_IN_X] = 0;
			        		   humanData[HUMAN_STATE] = 0;
			        	   }
			        	   if(humanData[HUMAN_Y] < 160 * HUMAN_SCALE){
			        		   if(doorLeft_[HUMAN_FRAME] > DOOR_SWITCH_INTERVAL){
			        			   doorLeft_[HUMAN_FRAME] = DOOR_SWITCH_INTERVAL;
			        		   }
			        		   doorLeft_[HUMAN_STATE] = 1;
			        		   doorRight_[HUMAN_FRAME] = doorLeft_[HUMAN_FRAME];
			        		   doorRight_[HUMAN_STATE] = doorLeft_[HUMAN_STATE];
			        		   // ドア開ける
			        	   }
			           }
		           }
		           
	           }
	        }
	        for(int i = shopHumans_.Size() - 1; i >= 0; i --){
				int[] humanData = (int[]) shopHumans_.ElementAt(i);
	        	// The post-decrement counts the shop stay down. When it runs out, the figure comes
	        	// out at the door with its vertical speed reversed and a random bag.
	        	if(humanData[HUMAN_FRAME]-- <= 0){
	        		humanData[HUMAN_FRAME] = 0;
	        		humanData[HUMAN_VY] *= - 1;
	        		humanData[HUMAN_BAG] = GameUtil.Random(4);
	        		shopHumans_.RemoveElementAt(i);
	        		existHumans_.AddElement(humanData);
	        	}
	        }
	        
	        // Lane weights recover by 2 per frame up to TA_V.
	        for(int i = 0;i < humanCourseRatio_.Length;i++){
	        	for(int j = 0;j < humanCourseRatio_[i].Length;j++){
	        		humanCourseRatio_[i][j] += 2;
	        		if(humanCourseRatio_[i][j] > TA_V){
	        			humanCourseRatio_[i][j] = TA_V;
	        		}
	        	}
	        }
	       
			// rito is the percentage of customers currently visible, not counting the two doors.
			// It maps to a per-frame spawn chance: none visible gives 100, under 10% gives 15, and
			// 70% or more gives 0.
			if (waitHumans_.Size() > 0) {
				var warito = (existHumans_.Size() - 2) + waitHumans_.Size();
				
				var rito = (existHumans_.Size() - 2) * TA_V / (warito);
				
				if(rito == 0){
					rito = TA_V;
				}else if(rito < 10){
					rito = 15;
				}else if(rito < 20){
					rito = 10;
				}else if(rito < 30){
					rito = 8;
				}else if(rito < 40){
					rito = 5;
				}else if(rito < 50){
					rito = 3;
				}else if(rito < 60){
					rito = 2;
				}else if(rito < 70){
					rito = 1;
				}else if(rito < 80){
					rito = 0;
				}else if(rito < 90){
					rito = 0;
				}else if(rito < TA_V){
					rito = 0;
				}
				// A mid-range chance is cut for small crowds (under 5 gives half, under 10 gives
				// three quarters) and for early frames by startWait_, but never below 1. Example:
				// 3 visible and 7 waiting give 30%, then 5, so a 5% chance per frame.
				if(1 <= rito && rito < TA_V){
					if(warito < 5){
						rito = rito * 50 / TA_V;
					}else if(warito < 10){
						rito = rito * 75 / TA_V;
					}
					if(startWait_ < 10){
						rito = rito * 10 / TA_V;
					}else if(startWait_ < 20){
						rito = rito * 20 / TA_V;
					}else if(startWait_ < 40){
						rito = rito * 40 / TA_V;
					}else if(startWait_ < 60){
						rito = rito * 60 / TA_V;
					}else if(startWait_ < 80){
						rito = rito * 80 / TA_V;
					}
					if(rito <= 0){
						rito = 1;
					}
				}
				if(GameUtil.Random(TA_V) < rito){
		            // 待ち時間から登場
		            var time = GameUtil.Random(waitHumans_.Size());
				    int[] humanData = (int[]) waitHumans_.ElementAt(time);
		            int dir = GameUtil.Random(2);
		            if(dir == 0){
		                humanData[HUMAN_X] = 0 - edge;
		                humanData[HUMAN_VX] = 1;
		            }else{
		                humanData[HUMAN_X] = TA_TIME + edge;
		                humanData[HUMAN_VX] = -1;
		            }
		            var sum = 0;
					for(int j = 0;j < humanCourseRatio_[dir].Length;j++){
		            	sum += humanCourseRatio_[dir][j];
		            }
					// Weighted lane pick. Example: weights [100, 1, 100, 100, 100] sum to 401; a
					// point of 150 passes the running sums 100 and 101 and lands in lane 2 at 201.
					var nextRanPoint = GameUtil.Random(sum);
					sum = 0;
					var num = 0; 
		            for(int j = 0;j < humanCourseRatio_[dir].Length;j++){
		            	sum += humanCourseRatio_[dir][j];
		            	if(nextRanPoint < sum){
		            		humanData[HUMAN_Y] = 174 + j * COURSE_MUL + dir * COURSE_MUL / 2;
		            		humanCourseRatio_[dir][j] = 1;
		            		num = j;
		            		break;
		            	}
		            }
		            humanData[HUMAN_FRAME] = 0;
		            humanData[HUMAN_DIR] = dir;
		            humanData[HUMAN_VY] = 0;
		            humanData[HUMAN_STATE] = 0;
		            humanData[HUMAN_IN_X] = 0;
		            humanData[HUMAN_OUT_Y] = humanData[HUMAN_Y];
		            humanData[HUMAN_BAG] = -1;
		            // Customers whose exist flag is 2 get a random chance to get a turning point
		            // near the door. The point moves further from the door on farther lanes.
		            if(apdat_.sysSave_.bins[AppData.S_BIN_CUST_EXIST][humanData[HUMAN_ID]] == 2 
		                    && GameUtil.Random(3) == 0){
			            if(dir == 0){
			                humanData[HUMAN_IN_X] = 87 + 14 + GameUtil.Random(15) - (num * 5 + GameUtil.Random(num * 5 +1));
			            }else{
			                humanData[HUMAN_IN_X] = 155 -14 - GameUtil.Random(15) + (num * 5 + GameUtil.Random(num * 5 +1));
			            }
		            }
		            // Every position and speed set above in pixels is converted to fixed point
		            // together; VX ±1 becomes ±1000, which is 1 px per frame.
		            humanData[HUMAN_X] *= HUMAN_SCALE;
		            humanData[HUMAN_Y] *= HUMAN_SCALE;
		            humanData[HUMAN_VX] *= HUMAN_SCALE;
		            humanData[HUMAN_VY] *= HUMAN_SCALE;
		            humanData[HUMAN_IN_X] *= HUMAN_SCALE;
		            humanData[HUMAN_OUT_Y] *= HUMAN_SCALE;
		            waitHumans_.RemoveElementAt(time);
		            existHumans_.AddElement(humanData);
				}
			}
			
			startWait_++;
			if(startWait_ > TA_V){
				startWait_ =  TA_V;
			}
		}
		
		public override int GetTouchValue(int type, int index)
		{
			// Keeps only the upper 16 bits as the type. The save rows' 0x20000 | i maps to
			// selectSaveType_, 0x30000 maps to selMenu_, and anything else goes to the base class.
			type = (int)(type & 0xFFFF0000L);
			switch(type){
				case 0x30000:
					return selMenu_;
				case 0x20000:
					return selectSaveType_;
				default:
					return base.GetTouchValue(type, index);
			}
		}

		public override void SetTouchValue(int type, int value)
		{
			// Uses the same masking and routing as GetTouchValue, writing the tapped value into
			// the matching selection.
			type = (int)(type & 0xFFFF0000L);
			switch(type){
				case 0x30000:
					selMenu_ = value; break;
				case 0x20000:
					selectSaveType_ = value; break;
				default:
					base.SetTouchValue(type, value); break;
			}
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}

	}
}

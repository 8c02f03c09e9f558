/*
 * Drives SubForm's list menus and a set of drawing and stat helpers. Menus are built with AddMenu
 * as {menuId, state} pairs in menus_, and each frame FrameMenu advances frame_, redraws all forms,
 * moves select_ with wraparound and returns the chosen pair or pops the form. DrawMenu reads the
 * same menus_, select_ and frame_ to draw the rows, and only shows text, new marks and the cursor
 * once frame_ has reached 3. The main menu (type_ 3) records its row count in main_menu_no, which
 * later submenu draws use to line up with the row that opened them. Other members cover scroll
 * tracking, a segmented meter, area camera easing and tenant stat calculations.
 */
using System.IO;

using java.lang;

using kairo.unity;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.form;
using kairo.unity.graph;
using kairo.unity.surface;

using kairo.common;
using Config = cfg.MyConfig;

using data_kasa;
using game_kasa;

using main;
namespace form
{
	public partial class SubForm:MyFormBase
	{
		private void ScrollControl(int num, int showMax)
		{
			// With no entries there is nothing to select, and returning here also avoids a modulo
			// by zero.
			if (num <= 0) {
				return ;
			}
			if (canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U)) {
				// Adding num before the modulo keeps the result non-negative: with num 5 and
				// select_ 0, (0 - 1 + 5) % 5 gives 4, wrapping to the last entry.
				select_ = (select_ - 1 + num) % num;
			}
			else if (canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D)) {
				select_ = (select_ + 1) % num;
			}
			ScrollUpdate(num, showMax);
		}
	
		public void ScrollUpdate(int num, int showMax)
		{
			ScrollUpdate(num, showMax, select_);
		}
	
		/// <summary>
		/// Moves scrollValue_ only as far as needed to keep value inside the window scrollValue_ ..
		/// scrollValue_ + showMax - 1. Example: showMax 4, scrollValue_ 0, value 5 gives
		/// scrollValue_ 2, so rows 2..5 show; moving back to 1 then sets scrollValue_ 1.
		/// </summary>
		public void ScrollUpdate(int num, int showMax, int value)
		{
			if (num <= 0) {
				return ;
			}
			if (value >= scrollValue_ + showMax) {
				scrollValue_ = value - (showMax - 1);
			}
			if (value < scrollValue_) {
				scrollValue_ = value;
			}
		}
	
		private void DrawScroll(Graphics g, int[] wnd, int num, int showMax, int expand)
		{
			// The bar goes at wnd[5] + 2 across and wnd[4] + 1 down, spanning wnd[6] - wnd[4] - 2
			// plus expand; the scroll maximum passed is num - 1.
			apdat_.DrawVerticalScroll(g, wnd[5] + 2, wnd[4] + 1, 3, wnd[6] - wnd[4] - 2 + expand, scrollValue_, num - 1, showMax);
		}
	
		public static void DrawScroll(Graphics g, int x, int y, int w, int h, int num, int showMax, int expand, int selectValueType)
		{
			// Draws nothing itself: it registers a 2-pixel-wide touch strip of kind 12 whose
			// height is h - 6 + expand (the y terms cancel), carrying num, showMax and
			// selectValueType as options.
			surface.GameView.AddTouch(g, 12, x + 4, y + 1, 2, y + h - y - 2 + expand - 4, 262144, TouchOption.Create(new int[]{num, showMax, selectValueType}));
		}
		
		public static void DrawScrollPage(Graphics g, int x, int y, int w, int h, int num, int showMax, int expand, int selectValueType)
		{
			// Registers exactly the same touch strip and options as DrawScroll.
			surface.GameView.AddTouch(g, 12, x + 4, y + 1, 2, y + h - y - 2 + expand - 4, 262144, TouchOption.Create(new int[]{num, showMax, selectValueType}));
		}
		
		private void DrawHorizontalScroll(Graphics g, int[] wnd, int y, int num, int showMax)
		{
			apdat_.DrawHorizontallScroll(g, wnd[5] + 2, wnd[4] + 1, 3, wnd[6] - wnd[4] - 2, scrollValue_, num - 1, showMax);
		}
	
		/// <summary>
		/// Grows menus_ by one slot per call, copying the old rows first; a null list starts empty.
		/// Call order sets display order and the index that select_ refers to.
		/// </summary>
		private void AddMenu(int menuId, int state)
		{
			if (menus_ == null) {
				menus_ = new int[0][];
			}
			int[][] newmenu = new int[menus_.Length + 1][];
			if (menus_.Length > 0) {
				JSystem.Arraycopy(menus_, 0, newmenu, 0, menus_.Length);
			}
			newmenu[newmenu.Length - 1] = new int[]{menuId, state};
			menus_ = newmenu;
		}
	
		private void DrawMenu(Graphics g, int type)
		{
			int MC_SLIDE_INTERVAL=3;
			int frame_max =MC_SLIDE_INTERVAL;
			int RADIUS = 4;
			
			Font font_ = g.GetFont(null);
			int MENU_Y=31;
			int boxHeight = MENU_Y;
			
			int height = boxHeight * menus_.Length + 3;
			int w = new int[]{82, 75, 42}[type];
			int curLeft = 0;
			int curTop = 0;
			int left = 0;
			int top = 0;
			// Submenus (type 1) outside the title screen are drawn from screen origin 0,0 at 61,23
			// and pushed down to the main menu row that opened them. Rows overlap by one pixel, so
			// each extra row adds boxHeight - 1. Example: main_menu_no 6 with type_ 7 gives top =
			// 23 + 31*3 - 2 = 114.
			if (type_ != 3 && type == 1 && !TitleForm.title_now) {
				curLeft = g.GetOriginX();
				curTop = g.GetOriginY();
				//デフォルトで開いたところにずらして配置する
				g.SetOrigin(0, 0);
				left += 61;
				top += 23;
			
				if(main_menu_no == 5)
				{
					if(type_ == 5)
					{
						top += boxHeight;
					}
					else if(type_ == 7)
					{
						top += boxHeight*2-1;
					}
					else if(type_ == 8)
					{
						top += boxHeight*3-2;
					}
				}
			
				if(main_menu_no == 6)
				{
					if(type_ == 5)
					{
						top += boxHeight*2-1;
					}
					else if(type_ == 7)
					{
						top += boxHeight*3-2;
					}
					else if(type_ == 8)
					{
						top += boxHeight*4-3;
					}
					else
					{
						top += boxHeight;
					}
				}
			}
			
			// Keeps the box inside 240 pixels across: with origin x 200 and w 75, left becomes 240
			// - 75 - 200 = -35, so the right edge lands at 240.
			if(g.GetOriginX() + w > 240)
			{
				left = 240 - w - g.GetOriginX();
			}
			// Same clamp vertically, with the box allowed 2 pixels lower.
			if(g.GetOriginY() + height > 240)
			{
				top = 240 - height - g.GetOriginY() + 2;
			}
			
			if(type_ != 3)//メインメニューだけ親の画面
			{
				// Except for the main menu, moves up one whole row at a time until every row fits
				// inside the game height.
				while (top + menus_.Length * boxHeight > view_.GetGameHeight()) {
					top -= boxHeight;
				}
			}
			
			//左上に移動
			left += 22 * type;
			
			for (int i = 0; i < menus_.Length; i++) {
	
				//ペットボトル
				if(type_ == 18)
				{
					// type_ 18 ignores all placement above and uses a fixed spot near the bottom.
					top = view_.GetGameHeight() - 240 - 30;
					left = 5;
				}
				
				//メインメニュー
				if(type_ == 3)
				{
					// The touch id ORs the row index into its low bits so a touch reports which
					// row was hit; kind 8 is used for the main menu and kind 9 for the others.
					surface.GameView.AddTouch(g, 8, left, top + boxHeight * i, w, boxHeight, 131072 | i, kairo.unity.surface.TouchOption.Create().Margin(0, 20, 20, 20));
				}
				else
				{
					surface.GameView.AddTouch(g, 9, left, top + boxHeight * i, w, boxHeight, 131072 | i, kairo.unity.surface.TouchOption.Create().Margin(0, 20, 20, 20));
				}
				int[] settingId = menus_[i];
				// color is type*2, plus 1 on the selected row: type 0 gives 0 or 1 and type 1
				// gives 2 or 3. Type 2 gives 4 or 5, which neither branch below handles, so no
				// background frame is drawn.
				int color = type * 2;
				if (i == select_) {
					color++;
				}
				if (color == 0 || color == 2) {
					// Rows are spaced boxHeight - 1 apart, and the selected row is raised one
					// pixel.
					apdat_.DrawSebScale(g,left+1,top+1+(boxHeight-1)*i-(i == select_ ? 1 : 0),apdat_.resCom2_.seb[2],color,w,boxHeight);
				}
				if (color == 1 || color == 3) {
					apdat_.DrawSebScale(g, left+1, top+1+(boxHeight-1)*i-(i == select_ ? 1 : 0), apdat_.resCom2_.seb[2],color,w,boxHeight);
				}
	
				//メインメニューの表示数
				if(menus_.Length == 6)
				{
					if(type_ == 3)
					{
						// A six-row main menu uses icon frame i for row i and records main_menu_no
						// 6 for later submenu placement.
						apdat_.DrawSebScale(g, left + 10, top + 9 + (boxHeight - 1) * i - (i == select_ ? 1 : 0), apdat_.resCom2_.seb[17],i,16,16);
						main_menu_no = 6;
					}
				}
				else
				{
					if(type_ == 3)
					{
						// A shorter main menu maps rows 0 to 4 onto icon frames 0, 2, 3, 4 and 5,
						// skipping frame 1, and records main_menu_no 5.
						if(i == 0)
						{
							apdat_.DrawSebScale(g, left + 10, top + 9 + (boxHeight - 1) * i - (i == select_ ? 1 : 0), apdat_.resCom2_.seb[17],0,16,16);
						}
						if(i == 1)
						{
							apdat_.DrawSebScale(g, left + 10, top + 9 + (boxHeight - 1) * i - (i == select_ ? 1 : 0), apdat_.resCom2_.seb[17],2,16,16);
						}
						if(i == 2)
						{
							apdat_.DrawSebScale(g, left + 10, top + 9 + (boxHeight - 1) * i - (i == select_ ? 1 : 0), apdat_.resCom2_.seb[17],3,16,16);
						}
						if(i == 3)
						{
							apdat_.DrawSebScale(g, left + 10, top + 9 + (boxHeight - 1) * i - (i == select_ ? 1 : 0), apdat_.resCom2_.seb[17],4,16,16);
						}
						if(i == 4)
						{
							apdat_.DrawSebScale(g, left + 10, top + 9 + (boxHeight - 1) * i - (i == select_ ? 1 : 0), apdat_.resCom2_.seb[17],5,16,16);
						}
						main_menu_no = 5;
					}
				}

				int sebX=left+10;
				if(type==0)sebX+=10;
				int sebY=top+7+(boxHeight-1)*i;
				
				int textY=sebY;
				int textX=sebX;
				
				if(type_ == 3)
				{
					textX+=8;
				}
				
				if (i == select_) {
					g.SetColor(SC_MAINMENU_SELECT);
				} else {
					g.SetColor(SC_MAINMENU_NOTSELECT);
				}
			
				// Text waits until frame_ reaches frame_max, which FrameMenu counts up once per
				// frame. Labels are centred in 58 pixels at textX + (58 - strW) / 2, shifted 3
				// left for the main menu and raised one pixel when selected.
				if (frame_ >= frame_max) {
					var strW = font_.StringWidth(MENU_STR[settingId[0]]);
					int menuWidth=58;
					if(type_ == 3)
					{
						if (i == select_) {
							g.DrawString(MENU_STR[settingId[0]], textX + (menuWidth - strW)/2 -3, textY-1 + RADIUS);
						} else {
							g.DrawString(MENU_STR[settingId[0]], textX + (menuWidth - strW)/2 -3, textY + RADIUS);
						}
					}
					else if (i == select_)
					{
						g.DrawString(MENU_STR[settingId[0]], textX + (menuWidth - strW)/2, textY-1 + RADIUS);
					}
					else
					{
						g.DrawString(MENU_STR[settingId[0]], textX + (menuWidth - strW)/2, textY + RADIUS);
					}
				}
			
				// Until the count finishes, new marks and the cursor are skipped as well.
				if (frame_ < frame_max) {
					continue;
				}
				
				//未読箇所のさし絵を表示
				//処理分ける
				if(type_ == 3)
				{
					// Main menu entry 2 shows the new mark when any of bits 0x02 to 0x10 is set;
					// the type_ 5 entries 6 to 9 then test those same bits one by one.
					switch(settingId[0])
					{
						case 1:
							if (BitUtil.Check(p_data.flg_newMark, 0x01)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i+NEW_ZURE_Y);
							}
							break;
						case 2:
							if (BitUtil.Check(p_data.flg_newMark, 0x02) ||
								BitUtil.Check(p_data.flg_newMark, 0x04) ||
								BitUtil.Check(p_data.flg_newMark, 0x08) ||
								BitUtil.Check(p_data.flg_newMark, 0x10)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i + NEW_ZURE_Y);
							}
							break;
						case 3:
							if (BitUtil.Check(p_data.flg_newMark, 0x20)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i + NEW_ZURE_Y);
							}
							break;
					}
				}
				else if(type_ == 5)
				{
					switch(settingId[0])
					{
						case 6:
							if (BitUtil.Check(p_data.flg_newMark, 0x02)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i + NEW_ZURE_Y);
							}
							break;
						case 7:
							if (BitUtil.Check(p_data.flg_newMark, 0x04)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i + NEW_ZURE_Y);
							}
							break;
						case 8:
							if (BitUtil.Check(p_data.flg_newMark, 0x08)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i + NEW_ZURE_Y);
							}
							break;
						case 9:
							if (BitUtil.Check(p_data.flg_newMark, 0x10)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i + NEW_ZURE_Y);
							}
							break;
					}
				}
				else if(type_ == 7)
				{
					switch(settingId[0])
					{
						case 12:
							if (BitUtil.Check(p_data.flg_newMark, TYPE_TENANT_ALL)) {
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], left+3, top + (boxHeight - 1) * i + NEW_ZURE_Y);
							}
							break;
	
					}
				}
				// The cursor is drawn only on the selected row and only while this form is on top.
				// A box left of x 120 gets the cursor on its right side; otherwise it goes on its
				// left.
				if (i == select_ && apdat_.IsTopForm(this)) {
					int cursorSebX=0;
					
					//アパートと研究は座標がずれるので調整
					if(type==2)
					{
						cursorSebX=3;
					}
					
					if(left < 120)
					{
						apdat_.resCom2_.seb[0].Draw(g,left+w+cursorSebX+2,top+5+boxHeight*i+8,apdat_.resCom2_.img,-1);
					}
					else
					{
						apdat_.resCom2_.seb[1].Draw(g,left-2,top+5+boxHeight*i+8,apdat_.resCom2_.img,-1);
					}
				}
				
			}
			
			if(type_ != 3)
			{
				// Puts back the origin saved in the submenu branch; outside that branch curLeft
				// and curTop stay 0.
				g.SetOrigin(curLeft, curTop);
			}
		}
	
		private int[] FrameMenu()
		{
			return FrameMenu(-1);
		}
	
		/// <summary>
		/// Returns null on most frames, so callers must treat null as no choice yet. Decide, or
		/// right for menu types 3 to 8 except 18, returns the selected {menuId, state}. Back (soft
		/// label 3, or left for those types) stores backResult in result_ and pops this form.
		/// </summary>
		private int[] FrameMenu(int backResult)
		{
			var interval_ =3;
			frame_++;
			if (frame_ > interval_) {
				frame_ = interval_;
			}
			formMan_.DrawAllForms();
	
			if (canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U)) {
				// menus_ must be non-empty here, because the modulo divides by its length.
				select_ = (select_ + menus_.Length - 1) % menus_.Length;
			}
			if (canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D)) {
				select_ = (select_ + 1) % menus_.Length;
			}
	
			if ( (canvas_.CheckKeyPulse(Canvas.KEY_DECIDE))
					|| (((type_ == 3) || (type_ == 8) || (type_ == 7) || (type_ == 5) || (type_ == 6) || (type_ == 4))
						&& (canvas_.CheckKeyPulse(Canvas.KEY_SELECT_R)))) {
				
				// Forcing frame_ to the limit makes the last redraw show full text before the
				// choice is returned.
				frame_ = interval_;
				formMan_.DrawAllForms();
				return menus_[select_];
			} else {
				if (apdat_.IsPushSoftLabel(3) ||
						(((type_ == 3) || (type_ == 8) || (type_ == 7) || (type_ == 5) || (type_ == 6) || (type_ == 4))
							&& (canvas_.CheckKeyPulse(Canvas.KEY_SELECT_L)))) {
					
					result_ = backResult;
					Pop();
				} else {
					if (apdat_.IsPushSoftLabel(19)) {
						Canvas.OpenBrowser(Config.URL_SITE);
					}
				}
			}
			return null;
		}
	
		private void SetEvent(int index)
		{
			int eventId = eventIds_[index];
		}
	
		/// <summary>
		/// The highlight is 6 pixels per digit plus 2, ending at right. In input mode only one
		/// 6-pixel cell is lit, inputFig_ digits in from the right; inputFig_ 0 lights right - 7 to
		/// right - 1.
		/// </summary>
		public void DrawInputValue(Graphics g, int right, int top, int value, bool inputMode, bool active, int color, int fig)
		{
			g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
			int w = 6 * fig + 2;
			if (active) {
				if (!inputMode) {
					g.FillRect(right - w - 1, top - 1, w + 2, 14);
				} else {
					g.SetColor(Graphics.GetColorOfRGB(205, 235, 111));
					g.FillRect(right - 6 - inputFig_ * 6 - 1, top, 6, 12);
				}
			}
			g.SetColor(color);
			g.DrawString(JString.ValueOf(value), right, top, 4);
		}
	
		public bool IsMenu()
		{
			// FrameMenu accepts the left and right keys for the same types, except 18.
			return (type_ == 3 || type_ == 8 || type_ == 18
					|| type_ == 7 || type_ == 4 || type_ == 5 || type_ == 6);
		}
	
		public bool IsSpecialWindow()
		{
			return (
				type_ == 56 || type_ == 57 || type_ == 59 || type_ == 40 || type_ == 43 || type_ == 42 || type_ == 41 || type_ == 77 || type_ == 78
			);
	
		}
		public static int GetBoxHeaderY(int boxTop)
		{
			return boxTop - 16;
		}
	
		public static int GetBoxFooterY(int boxBottom)
		{
			return boxBottom + 4;
		}
	
		public int[] DrawCommand(Graphics g, string str, int x, int y, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, 0, active, cursor);
		}
	
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, bool cursor)
		{
			return DrawCommand(g, str, x, y, anchor, active, 1, cursor);
		}
	
		/// <summary>
		/// The shorter overloads default anchor to 0 and margin to 1, then pass this form and
		/// loopCounter_ on to apdat_.
		/// </summary>
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor)
		{
			return apdat_.DrawCommand(g, str, x, y, anchor, active, margin, cursor, this, loopCounter_);
		}
	
		private void DrawMeter(Graphics g, int x, int y, int value, int max)
		{
			DrawMeter(g, x, y, value, max, 40, false);
		}
	
		private void DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum)
		{
			DrawMeter(g, x, y, value, max, scaleNum, false);
		}
	
		/// <summary>
		/// value is clamped to 0..max, then scaleNum one-pixel bars are drawn 2 pixels apart inside
		/// a black frame 2*scaleNum + 3 wide. Each bar stands for max/scaleNum, and rev fills from
		/// right to left. Example: max 200 and scaleNum 40 give 5 per bar, so value 12 fills two
		/// bars fully and the third to 1 of 4 pixels.
		/// </summary>
		private void DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum, bool rev)
		{
			value = AppData.Clamp(value, 0, max);
			// These shifts are undone by the +28 and +2 below, so x and y stay the meter's
			// top-left corner.
			x -= 28;
			y -= 2;
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(x + 28, y + 2, scaleNum * 2 + 3, 8);
			g.SetColor(Graphics.GetColorOfRGB(64, 64, 64));
			g.FillRect(x + 29, y + 3, scaleNum * 2 + 1, 6);
			int scaleVal = max / scaleNum;
			int rest = value;
			int scalePos = x + 30;
			if (rev) {
				scalePos += (scaleNum - 1) * 2;
			}
			for (int i = 0; i < scaleNum; i++) {
				int scaleHeight = 4;
				g.SetColor(Graphics.GetColorOfRGB(32, 32, 32));
				g.FillRect(scalePos, y + 4, 1, scaleHeight);
				int curHeight = AppData.ClampMax(rest * scaleHeight / scaleVal, scaleHeight);
				if (curHeight > 0) {
					g.SetColor(Graphics.GetColorOfRGB(64, 255, 128));
					g.FillRect(scalePos, y + 4 + scaleHeight - curHeight, 1, curHeight);
				}
				rest -= scaleVal;
				if (rev) {
					scalePos -= 2;
				} else {
					scalePos += 2;
				}
			}
		}
		
		//PosからCameraPosをきめる
		public void Update_areaCamera()
		{
			// Runs once per frame: velocity takes the acceleration and position takes the
			// velocity, for AREA_CAMERA_CNT frames. Both are cleared at the end, so a new move
			// needs Regist_areaCamera.
			if(AREA_CAMERA_CNT != 0)
			{
				AREA_CAMERA_VX += AREA_CAMERA_AX;
				AREA_CAMERA_PX += AREA_CAMERA_VX;
						
				//フレーム管理 アニメーション待ちもあるので管理
				AREA_CAMERA_CNT--;
				
				//移動終了時
				if(AREA_CAMERA_CNT == 0)
				{
					AREA_CAMERA_VX = 0;
					AREA_CAMERA_AX = 0;
				}
			}
		}
	
		public void Regist_areaCamera()
		{
			// Starts a move from the current position toward AREA_CX[page_] over
			// AREA_CAMERA_MOVE_TIME frames. The velocity and acceleration come from the distance
			// through GameUtil and are cast to int.
			AREA_CAMERA_CNT = AREA_CAMERA_MOVE_TIME;
			int sabun=SubForm.AREA_CX[page_] - AREA_CAMERA_PX;
			AREA_CAMERA_VX = (int)GameUtil.SetVStop(sabun, AREA_CAMERA_MOVE_TIME);
			AREA_CAMERA_AX = (int)GameUtil.SetAStop(sabun, AREA_CAMERA_MOVE_TIME);
		}
	
		public void Ch_areaLvUp()
		{
		}
	
		/// <summary>
		/// Area centres are spaced 1920000 apart from MC_INIT_PY4. Apartment centres sit at
		/// 480000*(i + 1), with entries 4 and 5 pushed a further 120000 and 240000, so AREAAPART_CX
		/// needs at least six entries.
		/// </summary>
		public static void SetAreaPosData()
		{
			for (int i = 0; i < AREA_CX.Length; i++)
			{
				AREA_CX[i] = (MC_INIT_PY4 + 1920000*i);
			}
		
			for (int i = 0; i < AREAAPART_CX.Length; i++)
			{
				AREAAPART_CX[i] = (240000*2 + 240000*2*i);
			}
			AREAAPART_CX[4] += 120000;
			AREAAPART_CX[5] += 240000;
		}
	
		public void Draw_equipParam(Graphics g, int dx, int dy, int param)
		{
			// Zero draws nothing. A negative value draws its absolute value with the other image
			// set and frame offset 1. The sign icon sits 9 pixels left of 8 pixels per digit: -35
			// has two digits, so the icon goes at dx - 25.
			if (param == 0) return ;
			int uc = 21;
			int ut = TYPE_SKILL_SELL;
			int sx = 0;
			if (param < 0)
			{
				uc = TYPE_DEPART_POLICY_EVENT_T;
				ut = 48;
				sx = 1;
			}
			apdat_.DrawNumImage(g, uc, JMath.Abs(param), dx, dy, 0, 20);
			int sow = dx - StringEx.Length(JString.ValueOf(JMath.Abs(param))) * 8;
			apdat_.DrawSeb(g, sow - 9, dy, apdat_.resCom2_.seb[uc], apdat_.resCom2_.img[ut], 10 + sx);
		}
		
		/// <summary>
		/// Returns how the selected item's quality, topic, stock maximum and upkeep differ from the
		/// equipped item. With nothing equipped, it returns the selected item's raw values.
		/// </summary>
		public int[] GetItemSub(data_kasa.Service select_item, data_kasa.Service nowEquip_item)
		{
			int[] r = new int[]{select_item.quality_, select_item.topic_, select_item.stockMax_, select_item.upkeep_};
			if(nowEquip_item == null) return r;
			r[0] -= nowEquip_item.quality_;
			r[1] -= nowEquip_item.topic_;
			r[2] -= nowEquip_item.stockMax_;
			r[3] -= nowEquip_item.upkeep_;
			return r;
		}
		
		/// <summary>
		/// Each stat is interpolated by level across 0..LV_MAX-1 between the model's two values in
		/// that stat's array, in the order quality, topic, income, upkeep, stock.
		/// </summary>
		public int[] GetTenantBaseParam(ChipModel model, int lv)
		{
			int[] r = new int[5];
			r[0] = GameUtil.RateConvert(lv, 0, TenantData.LV_MAX-1, model.quality_[0], model.quality_[1], true);
			r[1] = GameUtil.RateConvert(lv, 0, TenantData.LV_MAX-1, model.topic_[0], model.topic_[1], true);
			r[2] = GameUtil.RateConvert(lv, 0, TenantData.LV_MAX-1, model.income_[0], model.income_[1], true);
			r[3] = GameUtil.RateConvert(lv, 0, TenantData.LV_MAX-1, model.upkeep_[0], model.upkeep_[1], true);
			r[4] = GameUtil.RateConvert(lv, 0, TenantData.LV_MAX-1, model.stock_[0], model.stock_[1], true);
			return r;
		}
	
		/// <summary>
		/// Adds the change in base curve between the current level and lv to the tenant's actual
		/// stats, so gains beyond the base curve are kept. Example: base quality 10 now and 14 at
		/// lv, with actual quality 12, gives 16.
		/// </summary>
		public int[] GetTenantParamLv(TenantData t_data, int lv)
		{
			int[] print = GetTenantBaseParam(t_data.parent.chip_tenant, t_data.tenant_lv);
			int[] result = GetTenantBaseParam(t_data.parent.chip_tenant, lv);
			for (int j = 0; j < result.Length; j++)
			{
				result[j] = result[j] - print[j];
			}
			result[0] = t_data.GetQuality() + result[0];
			result[1] = t_data.GetTopic() + result[1];
			result[2] = t_data.GetIncome() + result[2];
			result[3] = t_data.GetUpkeep() + result[3];
			result[4] = t_data.GetStock_max() + result[4];
			return result;
		}
		
		public bool ChTenantBonus(TenantData t_data, int param_index)
		{
			return false;
		}
	
		public void Draw_paramEffect(Graphics g, int dx, int dy, int mode, int value, int[] param)
		{
			Draw_paramEffect(g, dx, dy, mode, value, param, false, -1);
		}
		
		public void Draw_paramEffect(Graphics g, int dx, int dy, int mode, int value, int[] param, bool flg_sign, int seb_id)
		{
			// With flg_sign set, zero is skipped. seb_id -1 means image set 6, and a negative
			// value switches to the other set with sign frame 1.
			if (flg_sign && value == 0) return ;
			if (seb_id == -1)
			{
				seb_id = 6;
			}
			int sx = 0;
			if (value < 0)
			{
				sx = 1;
				seb_id = TYPE_DEPART_POLICY_EVENT_T;
			}
			if (mode == 0)
			{
				if (flg_sign)
				{
					apdat_.DrawSeb(g, dx + 2, dy, apdat_.resCom2_.seb[23], apdat_.resCom2_.img[TYPE_SERVICE_INTRODUCE2], sx);
				}
				apdat_.DrawNumImage(g, seb_id, value, dx, dy, 0, 20);
			}
			else if (mode == 2)
			{
				// Mode 2 clips drawing to the top param[0] pixels of the 240-wide screen and pops
				// the clip afterwards; modes other than 0, 2 and 3 draw nothing.
				g.ClipRect(0, 0, 240, param[0], true);
				if (flg_sign)
				{
					apdat_.DrawSeb(g, dx + 2, dy, apdat_.resCom2_.seb[23], apdat_.resCom2_.img[TYPE_SERVICE_INTRODUCE2], sx);
				}
				apdat_.DrawNumImage(g, seb_id, value, dx, dy, 0, 20);
				g.PopClip();
			}
			else if (mode == 3)
			{
				if (flg_sign)
				{
					apdat_.DrawSeb(g, dx + 2, dy, apdat_.resCom2_.seb[23], apdat_.resCom2_.img[TYPE_SERVICE_INTRODUCE2], sx);
				}
				// Mode 3 draws a scaled number instead: param[0] in the range 0..param[1]
				// interpolates between value and param[2].
				int rated = GameUtil.RateConvert(param[0], 0, param[1], value, param[2], true);
				apdat_.DrawNumImage(g, seb_id, rated, dx, dy, 0, 20);
			}
		
		}
		
		//エリア選択ページのトップバー
		public void Draw_areaTop(Graphics g)
		{
		}
	}
}

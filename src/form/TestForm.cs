using System.Collections.Generic;
using data_kasa;
using game_kasa;
using kairo.unity.ui;
using main;

namespace form
{
	/// <summary>
	/// The game screen. It runs the simulation a frame at a time, draws the store, and holds the
	/// map cursor of the modes that the menus switch it into: build, destruct, tenant move, sale
	/// and capture. The windows that the simulation opens are pushed over it.
	/// </summary>
	public class TestForm : MyFormBase
	{
		public const int VIEW_W = 240;
		public const int VIEW_H = 400;

		// state_. Tenant draws closed shops see-through in the map modes 1 to 5.
		public const int STATE_NORMAL = 0;
		public const int STATE_BUILD = 1;
		public const int STATE_DESTRUCT = 2;
		public const int STATE_MOVE_SELECT = 3;
		public const int STATE_MOVE_PUT = 4;
		public const int STATE_SALE = 5;
		public const int STATE_CAPTURE = 6;

		private const int SL_NONE = 0;
		private const int SL_BACK = 3;
		private const int SL_MENU = 4;

		private const int INT__TIME = 4;			// save_.ints[4]: time in the week
		private const int WEEK_TIME = 10800;
		private const int MOVE_COST = 50;			// the price that the build list checks for 配置替え
		private const int BUILD_EFFECT_WAIT = 8;
		private const int HANABI_TIME = 80;
		private const int TOPHELP_TIME = 40;
		private const int TOPHELP_MAX = 8;
		private const int S_SHARED = 16;			// sysSave_.ints[16]: 0 until a capture was shared
		private const int WALKER_DEPTH = 50;		// HumanManager's walkers sort from depth 50 up

		public static int state_;
		/// <summary>Frames the tenant level-up fireworks still play (TenantData sets 80).</summary>
		public static int mode_hanabi_tenant;
		/// <summary>Frames the sale fireworks still show; PlayerData.Draw_firework counts it down.</summary>
		public static int mode_sale_hanabi;
		public static bool mode_sale_now;

		/// <summary>The chipModels_K_ index that build mode places.</summary>
		public int buildNo_;
		public int buildEffectWait_;
		/// <summary>The facing of the step being built, 0 up to the right, 1 up to the left.</summary>
		public int step_direct;

		private PlayerData p_data_;
		private Map map_;
		private readonly int[] cursor_ = new int[2];
		private int[] lineStart_;
		private Tenant moveFrom_;
		private int captureType_;
		private bool underExplain_;
		// Objects drawn with the map this frame, sorted by depth: kind, id, depth, img, seb, frame, x, y.
		private readonly List<int[]> gameObjs_ = new List<int[]>();
		private readonly List<string> topHelps_ = new List<string>();
		private readonly List<int> topHelpTimes_ = new List<int>();
		private int topHelpCnt_;
		private readonly Vector3D tmpVec_ = new Vector3D();

		public TestForm() : base(3)
		{
		}

		public override bool Init()
		{
			base.Init();
			p_data_ = PlayerData.GetInstance();
			map_ = Map.GetInstance();
			// The kind weights come from the master table; nothing else sets them up.
			p_data_.SetTenantKindRate();
			canvas_.DecideKeyState();
			topHelps_.Clear();
			topHelpTimes_.Clear();
			topHelpCnt_ = 0;
			cursor_[0] = Map.STEP_Y;
			cursor_[1] = Map.OFF_GFLOOR;
			Camera.GetInstance().SetCameraLimitData();
			FocusCursor();
			ChangeState(STATE_NORMAL);
			apdat_.PlayBgm(p_data_.flg_fever == 1 ? 4 : 3);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			Camera.GetInstance().Update();
			underExplain_ = !map_.ChFinishUnderExplain();
			if (topHelps_.Count > 0 && ++topHelpCnt_ >= TOPHELP_TIME + topHelpTimes_[0])
			{
				topHelps_.RemoveAt(0);
				topHelpTimes_.RemoveAt(0);
				topHelpCnt_ = 0;
			}
			if (state_ == STATE_NORMAL)
			{
				// 高速 (stored 1) runs two steps a frame. A window that a step opens takes the keys.
				int steps = apdat_.sysSave_.ints[AppData.S_SPEED] == 1 ? 2 : 1;
				for (int i = 0; i < steps && Active(); i++)
				{
					UpdateGame();
				}
				if (!Active())
				{
					return true;
				}
			}
			if (buildEffectWait_ > 0)
			{
				buildEffectWait_--;
				return true;
			}
			if (MoveCursor())
			{
				FocusCursor();
			}
			bool fire = canvas_.CheckKeyPulse(Canvas.FIRE);
			bool back = apdat_.IsPushSoftLabel(SL_BACK);
			switch (state_)
			{
				case STATE_NORMAL:
					if (apdat_.IsPushSoftLabel(SL_MENU))
					{
						return Push(new SubForm(SubForm.TYPE_MAIN_MENU));
					}
					if (cfg.MyConfig.DEBUG_CMD && canvas_.CheckKeyPulse(Canvas.KEY_SELECT_L1))
					{
						return Push(new DebugTestForm());
					}
					if (fire)
					{
						SelectTenant();
					}
					break;
				case STATE_BUILD:
					if (fire)
					{
						Build();
					}
					else if (back && lineStart_ != null)
					{
						lineStart_ = null;
					}
					else if (back)
					{
						ChangeState(STATE_NORMAL);
					}
					break;
				case STATE_MOVE_PUT:
					if (fire)
					{
						MoveTenant();
					}
					else if (back)
					{
						ChangeState(STATE_MOVE_SELECT);
					}
					break;
				default:
					if (fire && state_ == STATE_DESTRUCT)
					{
						Destruct();
					}
					else if (fire && state_ == STATE_MOVE_SELECT && GetShop() != null)
					{
						Tenant from = GetShop();
						ChangeState(STATE_MOVE_PUT);
						moveFrom_ = from;
					}
					else if (fire && state_ == STATE_SALE)
					{
						Sale();
					}
					else if (fire && state_ == STATE_CAPTURE)
					{
						Capture();
					}
					else if (back)
					{
						ChangeState(STATE_NORMAL);
					}
					break;
			}
			return true;
		}

		/// <summary>
		/// One step of the simulation: FRAME_TIME time units pass. The events that look at the time
		/// before it moves go first, then the clock with its weekly, monthly and yearly steps.
		/// </summary>
		private void UpdateGame()
		{
			int add = AppData.FRAME_TIME;
			p_data_.Update(1);
			p_data_.Update_chEvent(add);
			p_data_.Update_chEventNext(add);
			int[] ints = apdat_.save_.ints;
			ints[INT__TIME] += add;
			while (ints[INT__TIME] >= WEEK_TIME)
			{
				ints[INT__TIME] -= WEEK_TIME;
				if (++ints[SaveData.INT__WEEK] >= 4)
				{
					ints[SaveData.INT__WEEK] = 0;
					if (++ints[SaveData.INT__MONTH] >= 12)
					{
						ints[SaveData.INT__MONTH] = 0;
						ints[SaveData.INT__YEAR]++;
						p_data_.Update_year();
					}
					p_data_.Update_month();
					Rival.GetInstance().Update_month();
				}
				p_data_.Update_week();
				for (int i = 0; i < apdat_.apart_area.Length; i++)
				{
					apdat_.apart_area[i].Update_week();
				}
				// Mid-month: next month's weather and economy are rolled.
				if (ints[SaveData.INT__WEEK] == 2)
				{
					p_data_.Update_priMiddleWindow();
				}
			}
			// The year's last step: its result (the shop that sold most, the national rank and its
			// prize) opens now, so that the window reads this year's sales before the next step
			// clears them.
			if (ints[SaveData.INT__MONTH] == 11 && ints[SaveData.INT__WEEK] == 3 && ints[INT__TIME] + add >= WEEK_TIME
				&& (SubForm.tenant_data = p_data_.GetTopTenantOfYear()) != null)
			{
				int sales = 0;
				foreach (int monthSales in SubForm.tenant_data.report_month_plus[0])
				{
					sales += monthSales;
				}
				Push(SubForm.MakeTalkForm(91, YEN("万円", sales) + "\t" + SubForm.tenant_data.parent.chip_tenant.name_));
				Push(new SubForm(SubForm.TYPE_SALE_RESULT));
			}
			Rival.GetInstance().Update(add);
			for (int i = 0; i < apdat_.apart_area.Length; i++)
			{
				apdat_.apart_area[i].Update(add);
			}
			apdat_.UpdateDelayEvents(add);
			map_.Update();
			map_.Update_efEquipBonus();
			HumanManager.GetInstance().Update();
			VehicleManager.GetInstance().Update();
			p_data_.Update_departEfPUp();
			if (mode_hanabi_tenant > 0 || mode_sale_hanabi > 0)
			{
				if (mode_hanabi_tenant > 0)
				{
					mode_hanabi_tenant--;
				}
				p_data_.Update_ef();
			}
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			gameObjs_.Clear();
			VehicleManager vm = VehicleManager.GetInstance();
			HumanManager hm = HumanManager.GetInstance();
			map_.Draw(g);
			map_.Draw_weather(g);
			map_.Draw_step(g);
			vm.Draw_heliShadow(g);
			Tenant shop = GetShop();
			if (shop != null && (state_ == STATE_NORMAL || state_ == STATE_MOVE_SELECT || state_ == STATE_SALE))
			{
				shop.flg_hitCursor = true;
			}
			map_.Draw_tenantActiveObj(g);
			hm.Draw(g);
			vm.Draw_heli(g);
			hm.Sort_zSortObj();
			DrawGameObjects(g, int.MinValue, WALKER_DEPTH);
			hm.Draw_zSortObj(g);
			DrawGameObjects(g, WALKER_DEPTH, int.MaxValue);
			p_data_.Draw_firework(g);
			p_data_.Draw_departEfPUp(g);
			if (state_ == STATE_CAPTURE)
			{
				return;
			}
			DrawCursor(g, shop);
			DrawStatus(g);
		}

		private void DrawGameObjects(Graphics g, int from, int to)
		{
			foreach (int[] o in gameObjs_)
			{
				if (o[2] < from || o[2] >= to)
				{
					continue;
				}
				int x = o[6];
				int y = o[7];
				switch (o[0])
				{
					case 2:		// a person on a stair, escalator or behind an elevator door
						HumanManager.GetInstance().human_k[o[1]].Draw(g);
						break;
					case 3:		// a map part: a frame of its sprite bank, or a plain image
						if (o[4] > 0)
							apdat_.resCom_.seb[o[4]].DrawFrame(g, x, y, apdat_.resCom_.img, o[5], -1);
						else
							g.DrawImage(apdat_.resCom_.img[o[3]], x, y);
						break;
					case 5:
						g.DrawImage(apdat_.resCom_.img[o[3]], x, y);
						break;
					case 6:
						g.DrawImage(apdat_.resCom2_.img[o[3]], x, y);
						break;
					case 7:
					case 1000:
						apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[o[4]], apdat_.resCom2_.img[o[3]], o[5]);
						break;
					case 9:
						HumanManager.GetInstance().human_k[o[1]].Draw_efGage(g, x, y);
						break;
					case 10:
						HumanManager.GetInstance().human_k[o[1]].Draw_efHeart(g, x, y);
						break;
					case 11:	// the buildable frame of an elevator or entrance cell
						g.SetColor(Graphics.GetColorOfRGB(129, 195, 75));
						g.DrawRect(x + 1, y + 1, 29, 29);
						break;
				}
			}
		}

		private void DrawCursor(Graphics g, Tenant shop)
		{
			Tenant c = map_.tenant[cursor_[1]][cursor_[0]];
			string text = FloorName(cursor_[1]);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
			if (state_ == STATE_BUILD)
			{
				ChipModel model = apdat_.chipModels_K_[buildNo_];
				int[] line = GetLine(model);
				for (int x = line != null ? line[0] : cursor_[0]; x <= (line != null ? line[2] : cursor_[0]); x++)
				{
					for (int y = line != null ? line[1] : cursor_[1]; y <= (line != null ? line[3] : cursor_[1]); y++)
					{
						int[] p = map_.tenant[y][x].disp_pos;
						if (line != null)
							Tenant.Draw_buildRoad(g, model, p[0], p[1]);
						else
							g.DrawImage(apdat_.resCom_.img[model.img_], p[0], p[1]);
						Tenant.Draw_buildRoadLine(g, p[0], p[1], 0);
					}
				}
				text += " " + model.name_ + " " + YEN("万円", GetBuildCost(model, line));
			}
			else if (shop == null || state_ == STATE_DESTRUCT || state_ == STATE_MOVE_PUT)
			{
				int w = state_ == STATE_MOVE_PUT ? moveFrom_.size_yoko[0] : 1;
				g.DrawRect(c.disp_pos[0], c.disp_pos[1], Camera.MAP_SCREEN_TENANT_W * w - 1,
					Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN - 1);
			}
			if (state_ == STATE_DESTRUCT)
				text += " " + LT("撤去");
			else if (state_ == STATE_MOVE_SELECT || state_ == STATE_MOVE_PUT)
				text += " " + LT("配置替え") + (moveFrom_ != null ? " " + moveFrom_.chip_tenant.name_ : "");
			else if (state_ == STATE_SALE)
				text += " " + LT("SALE開催");
			else if (state_ == STATE_NORMAL && c.chip_tenant != null)
				text += " " + c.chip_tenant.name_;
			else if (state_ == STATE_NORMAL && c.chip_step != null)
				text += " " + c.chip_step.name_;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(text, 4, VIEW_H - 56);
		}

		/// <summary>Date, money, store name and hearts at the top, then the top help; the notes below.</summary>
		private void DrawStatus(Graphics g)
		{
			int[] ints = apdat_.save_.ints;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(LT("<0>年<1>月<2>週", (ints[SaveData.INT__YEAR] + 1) + "\t" + (ints[SaveData.INT__MONTH] + 1)
				+ "\t" + (ints[SaveData.INT__WEEK] + 1)), 4, 2);
			long money = apdat_.save_.lngs[SaveData.LNG__PY];
			if (apdat_.sysSave_.ints[AppData.S_CURRENCY] == 1)
			{
				g.DrawString("$", 150, 2);
				p_data_.DrawMoneyNumImage_commnma(g, money * 100, 236, 2);
			}
			else
			{
				p_data_.DrawMoneyNumImage_commnma(g, money, 212, 2);
				g.DrawString(LT("万円"), 236, 2, Graphics.RIGHT);
			}
			g.DrawString(apdat_.save_.strs[SaveData.STR__NAME], 4, 16);
			p_data_.DrawNumImage_commnma(g, p_data_.num_heart, 236, 16);
			if (topHelps_.Count > 0)
			{
				g.DrawString(topHelps_[0], 4, 30);
			}
			if (underExplain_ && map_.underExplain_str != null)
			{
				g.DrawString(map_.underExplain_str, VIEW_W / 2, VIEW_H - 72, Graphics.HCENTER);
			}
			// The soft keys as touch areas: the menu at the left, back at the right.
			if (state_ == STATE_NORMAL)
				surface.GameView.AddTouch(g, 4, 0, VIEW_H - 24, 80, 24, 21);
			else
				surface.GameView.AddTouch(g, 4, VIEW_W - 80, VIEW_H - 24, 80, 24, 22);
		}

		// ----- the members that the other classes call -----

		public static int GetGameWidth()
		{
			return view_.GetGameWidth();
		}

		public static int GetGameHeight()
		{
			return view_.GetGameHeight();
		}

		/// <summary>The screen is drawn whole every frame, so a request to redraw it needs nothing.</summary>
		public void SetAllDraw()
		{
		}

		public void SetBottomBarDraw()
		{
		}

		public void Regist_topHelp(string message)
		{
			Regist_topHelp(message, 0);
		}

		/// <summary>Queues a message for the top line; it shows for 40 frames plus time.</summary>
		public void Regist_topHelp(string message, int time)
		{
			if (topHelps_.Count >= TOPHELP_MAX)
			{
				topHelps_.RemoveAt(0);
				topHelpTimes_.RemoveAt(0);
				topHelpCnt_ = 0;
			}
			topHelps_.Add(message);
			topHelpTimes_.Add(time);
		}

		/// <summary>
		/// Queues an object to be drawn with the map this frame, after those of lower depth (the
		/// walkers go in at 50 plus their y). Every caller passes false and -1 for the last two.
		/// </summary>
		public void InsertGameObject(int kind, int id, int depth, int img_id, int seb_id, int frame, int x, int y, bool flg_reverse, int option)
		{
			int i = gameObjs_.Count;
			while (i > 0 && gameObjs_[i - 1][2] > depth)
			{
				i--;
			}
			gameObjs_.Insert(i, new int[] { kind, id, depth, img_id, seb_id, frame, x, y });
		}

		/// <summary>
		/// Joins the elevator cells of columns x1..x2, rows y1..y2, with the elevator cells just
		/// above and below them into one shaft: each cell's body is the whole run.
		/// </summary>
		public void Proc_connectionElevator(ChipModel chip, int x1, int y1, int x2, int y2)
		{
			Tenant[][] t = Map.GetInstance().tenant;
			for (int x = System.Math.Min(x1, x2); x <= System.Math.Max(x1, x2); x++)
			{
				int bottom = System.Math.Min(y1, y2);
				int top = System.Math.Max(y1, y2);
				while (bottom > 0 && IsElevator(t[bottom - 1][x], chip))
					bottom--;
				while (top < Map.FLOOR_MAX - 1 && IsElevator(t[top + 1][x], chip))
					top++;
				for (int y = bottom; y <= top; y++)
				{
					if (!IsElevator(t[y][x], chip))
						continue;
					t[y][x].body_x[0] = x;
					t[y][x].body_y[0] = bottom;
					t[y][x].size_yoko[0] = 1;
					t[y][x].size_tate[0] = top - bottom + 1;
				}
			}
		}

		private static bool IsElevator(Tenant t, ChipModel chip)
		{
			return t.chip_tenant != null && t.chip_tenant.type_ == chip.type_;
		}

		/// <summary>Switches the map mode; the soft keys follow (the menu, or back).</summary>
		public void ChangeState(int state)
		{
			state_ = state;
			lineStart_ = null;
			moveFrom_ = null;
			if (state == STATE_NORMAL)
			{
				SetPutTenantRect(-1);
				SetSoftLabel(AppData.softLabels_[SL_MENU], AppData.softLabels_[SL_NONE]);
			}
			else
			{
				SetSoftLabel(AppData.softLabels_[SL_NONE], AppData.softLabels_[SL_BACK]);
			}
		}

		/// <summary>Build mode for chipModels_K_[no]; false when no cell can take it.</summary>
		public bool BuildMode(int no)
		{
			ChipModel model = apdat_.chipModels_K_[no];
			if (!CanPutAnywhere(model))
			{
				return false;
			}
			ChangeState(STATE_BUILD);
			buildNo_ = no;
			return true;
		}

		public bool DestructMode()
		{
			ChangeState(STATE_DESTRUCT);
			return true;
		}

		/// <summary>Pick a shop, then the place it moves to; false when the store has no shop.</summary>
		public bool TenantMoveMode()
		{
			if (PlayerData.GetInstance().tenantData_v.Size() == 0)
			{
				return false;
			}
			ChangeState(STATE_MOVE_SELECT);
			return true;
		}

		/// <summary>The store without the status, for a picture; type 1 is the one that unlocks the shared shops.</summary>
		public void CaptureMode(int type)
		{
			captureType_ = type;
			ChangeState(STATE_CAPTURE);
		}

		/// <summary>Marks the cells where the model can be put (drawn when S_QUALITY is 1); -1 clears them.</summary>
		public void SetPutTenantRect(int model_id)
		{
			Tenant[][] t = Map.GetInstance().tenant;
			ChipModel model = model_id < 0 ? null : apdat_.chipModels_K_[model_id];
			for (int y = 0; y < Map.FLOOR_MAX; y++)
			{
				for (int x = 0; x < Map.HOUSENUMBER_MAX; x++)
				{
					t[y][x].flg_build = model != null && CheckPut(model, x, y, x, y) == null;
				}
			}
		}

		// ----- the map modes -----

		private bool MoveCursor()
		{
			int dx = (canvas_.CheckKeyRepeat(Canvas.RIGHT) ? 1 : 0) - (canvas_.CheckKeyRepeat(Canvas.LEFT) ? 1 : 0);
			int dy = (canvas_.CheckKeyRepeat(Canvas.UP) ? 1 : 0) - (canvas_.CheckKeyRepeat(Canvas.DOWN) ? 1 : 0);
			if (dx == 0 && dy == 0)
			{
				return false;
			}
			// One cell beyond the buildable area, so that a try outside it gets its note.
			int[] sa = map_.GetSetSpaceAddress();
			cursor_[0] = AppData.Clamp(cursor_[0] + dx, System.Math.Max(sa[2] - 1, 0), System.Math.Min(sa[3] + 1, Map.HOUSENUMBER_MAX - 1));
			cursor_[1] = AppData.Clamp(cursor_[1] + dy, System.Math.Max(sa[1] - 1, 0), System.Math.Min(sa[0] + 1, Map.FLOOR_MAX - 1));
			return true;
		}

		private void FocusCursor()
		{
			Vector3D v = Map.GetInstance().GetScreenPosFromAdress(cursor_[0], cursor_[1], tmpVec_);
			v.x += Camera.MAP_SCREEN_TENANT_W / 2;
			v.y += (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN) / 2;
			Camera.GetInstance().SetAutoFocusMode(v);
		}

		/// <summary>The first cell of the shop (a tenant with its data) under the cursor, or null.</summary>
		private Tenant GetShop()
		{
			Tenant c = map_.tenant[cursor_[1]][cursor_[0]];
			if (c.chip_tenant == null || c.chip_tenant.type_ != Tenant.TYPE_TENANT)
			{
				return null;
			}
			Tenant o = map_.tenant[c.body_y[0]][c.body_x[0]];
			return o.tenantData != null ? o : null;
		}

		/// <summary>FIRE on a shop: its level-up when the customers allow one, its feather, else its window.</summary>
		private void SelectTenant()
		{
			Tenant t = GetShop();
			if (t == null || t.construction_cnt > 0)
			{
				return;
			}
			TenantData td = t.tenantData;
			if (td.tenant_lv + 1 < TenantData.LV_MAX && td.tenant_numCustomer >= t.chip_tenant.GetNumNextLvUp(td.tenant_lv))
			{
				td.tenant_numCustomer = 0;
				td.Tenant_lvUp(t.chip_tenant);
			}
			else if (td.ChSlotRelease())
			{
				td.Clik_slotRelease();
			}
			else
			{
				SubForm f = new SubForm(SubForm.TYPE_TENANT_INFO_2);
				f.SetTenant(t);
				Push(f);
			}
		}

		private static bool IsLine(ChipModel model)
		{
			return model.id_ == Tenant.TENANT_ID_ROUTE || model.type_ == Tenant.TYPE_ELEVATOR;
		}

		/// <summary>
		/// The cells of the floor or elevator line being laid, as {x1, y1, x2, y2}: from its first
		/// corner (or the cursor) to the cursor, straight the way Map.Build_route lays it.
		/// </summary>
		private int[] GetLine(ChipModel model)
		{
			if (!IsLine(model))
			{
				return null;
			}
			int sx = lineStart_ != null ? lineStart_[0] : cursor_[0];
			int sy = lineStart_ != null ? lineStart_[1] : cursor_[1];
			int ex = cursor_[0];
			int ey = cursor_[1];
			if (model.type_ == Tenant.TYPE_ELEVATOR || System.Math.Abs(ex - sx) < System.Math.Abs(ey - sy))
				ex = sx;
			else
				ey = sy;
			return new int[] { System.Math.Min(sx, ex), System.Math.Min(sy, ey), System.Math.Max(sx, ex), System.Math.Max(sy, ey) };
		}

		/// <summary>A line costs its price for each new cell, anything else its price once.</summary>
		private int GetBuildCost(ChipModel model, int[] line)
		{
			if (line == null)
			{
				return model.build_cost_;
			}
			int num = 0;
			for (int x = line[0]; x <= line[2]; x++)
			{
				for (int y = line[1]; y <= line[3]; y++)
				{
					Tenant t = map_.tenant[y][x];
					if (!t.flg_exist || (model.type_ == Tenant.TYPE_ELEVATOR && !IsElevator(t, model)))
						num++;
				}
			}
			return model.build_cost_ * num;
		}

		private bool CanPutAnywhere(ChipModel model)
		{
			for (int y = 0; y < Map.FLOOR_MAX; y++)
			{
				for (int x = 0; x < Map.HOUSENUMBER_MAX; x++)
				{
					if (CheckPut(model, x, y, x, y) == null)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Why the model can't go at cells (x1, y1)-(x2, y2) (a line, or the first cell of a shop or
		/// step), or null when it can. A shop being moved may land on its own cells.
		/// </summary>
		private string CheckPut(ChipModel model, int x1, int y1, int x2, int y2)
		{
			Map map = Map.GetInstance();
			Tenant[][] t = map.tenant;
			int type = model.type_;
			if (type == Tenant.TYPE_ENTRANCE)
				return LT("ここには建設できません");
			if (IsLine(model))
			{
				bool touch = false;
				bool add = false;
				for (int x = x1; x <= x2; x++)
				{
					for (int y = y1; y <= y2; y++)
					{
						Tenant c = t[y][x];
						if (!map.ChSetSpace(x, y))
							return LT("領域外です");
						if (type == Tenant.TYPE_ELEVATOR && c.flg_exist && !IsElevator(c, model) && (c.chip_tenant != null || c.chip_step != null))
							return LT("ここには建設できません");
						add |= !c.flg_exist || (type == Tenant.TYPE_ELEVATOR && !IsElevator(c, model));
						touch |= c.flg_exist || y == Map.OFF_GFLOOR
							|| (x > 0 && t[y][x - 1].flg_exist) || (x < Map.HOUSENUMBER_MAX - 1 && t[y][x + 1].flg_exist)
							|| (y > 0 && t[y - 1][x].flg_exist) || (y < Map.FLOOR_MAX - 1 && t[y + 1][x].flg_exist);
					}
				}
				if (!add)
					return LT("ここには建設できません");
				if (!touch)
					return y1 >= Map.OFF_GFLOOR ? LT("宙に浮く場所ができてしまいます") : LT("孤立する場所ができてしまいます");
				return null;
			}
			int w = System.Math.Max(model.size_yoko_, 1);
			int h = System.Math.Max(model.size_tate_, 1);
			bool step = type == Tenant.TYPE_STAIR || type == Tenant.TYPE_ESCALATOR;
			if (step)
				h = 2;	// the floor of the step, and the one it leads to
			if (x1 + w > Map.HOUSENUMBER_MAX || y1 + h > Map.FLOOR_MAX)
				return LT("領域外です");
			if ((model.Check(ChipModel.FLAG_BUILD_ONLY_GROUND) && y1 != Map.OFF_GFLOOR)
				|| (model.Check(ChipModel.FLAG_BUILD_ONLY_UNDERG) && y1 >= Map.OFF_GFLOOR))
				return LT("ここには建設できません");
			for (int x = x1; x < x1 + w; x++)
			{
				for (int y = y1; y < y1 + h; y++)
				{
					Tenant c = t[y][x];
					if (!map.ChSetSpace(x, y))
						return LT("領域外です");
					bool own = moveFrom_ != null && c.chip_tenant != null && c.body_x[0] == moveFrom_.body_x[0] && c.body_y[0] == moveFrom_.body_y[0];
					if (!c.flg_exist || (y == y1 && step && c.chip_step != null)
						|| (c.chip_tenant != null && !own && (!step || c.chip_tenant.type_ != Tenant.TYPE_TENANT)))
						return LT("ここには建設できません");
				}
			}
			return null;
		}

		/// <summary>FIRE in build mode: a line takes its first corner, then is laid; anything else is put at the cursor.</summary>
		private void Build()
		{
			ChipModel model = apdat_.chipModels_K_[buildNo_];
			int x = cursor_[0];
			int y = cursor_[1];
			if (IsLine(model) && lineStart_ == null)
			{
				lineStart_ = new int[] { x, y };
				return;
			}
			int[] line = GetLine(model);
			string error = line != null ? CheckPut(model, line[0], line[1], line[2], line[3]) : CheckPut(model, x, y, x, y);
			int cost = GetBuildCost(model, line);
			if (error == null && cost > apdat_.save_.lngs[SaveData.LNG__PY])
				error = LT("資金が足りません");
			if (error != null)
			{
				map_.SetUnderExplain(error);
				return;
			}
			if (line != null)
			{
				map_.Build_route(model, line[0], line[1], line[2], line[3]);
				if (model.type_ == Tenant.TYPE_ELEVATOR)
					Proc_connectionElevator(model, line[0], line[1], line[2], line[3]);
				lineStart_ = null;
			}
			else if (model.type_ == Tenant.TYPE_STAIR || model.type_ == Tenant.TYPE_ESCALATOR)
			{
				int w = System.Math.Max(model.size_yoko_, 1);
				// A step leads up toward the middle of the store.
				step_direct = x * 2 + w <= Map.STEP_Y * 2 ? 0 : 1;
				for (int i = 0; i < w; i++)
					map_.tenant[y][x + i].Build(model, x, y, w, 1);
			}
			else
			{
				PutShop(model, x, y, null);
				if (model.type_ == Tenant.TYPE_TENANT)
					p_data_.Cal_departSalePoint(PlayerData.SALEPID_BUILDTENANT, model.season_id);
			}
			Pay(cost);
			Changed(y);
		}

		/// <summary>Lays the shop's cells with (x, y) first; a moved shop keeps its data.</summary>
		private void PutShop(ChipModel model, int x, int y, TenantData data)
		{
			int w = System.Math.Max(model.size_yoko_, 1);
			int h = System.Math.Max(model.size_tate_, 1);
			for (int j = 0; j < h; j++)
			{
				for (int i = 0; i < w; i++)
					map_.tenant[y + j][x + i].Build(model, x, y, w, h);
			}
			Tenant t = map_.tenant[y][x];
			if (data != null)
			{
				t.tenantData = data;
				data.parent = t;
			}
			else if (model.type_ == Tenant.TYPE_TENANT)
			{
				t.tenantData = new TenantData(t);
				t.tenantData.Build_initParam();
				p_data_.SetTenantData(t.tenantData);
			}
			VehicleManager vm = VehicleManager.GetInstance();
			if (model.Check(ChipModel.FLAG_TRAIN))
				vm.StartTrain(x, y);
			if (model.Check(ChipModel.FLAG_BUS))
				vm.StartBus(x, y);
			if (model.Check(ChipModel.FLAG_HELI))
				vm.StartHeli(x, y);
		}

		/// <summary>Takes the chip of the body that starts at (bx, by) off all its cells.</summary>
		private void RemoveBody(int bx, int by, bool keepData)
		{
			for (int y = 0; y < Map.FLOOR_MAX; y++)
			{
				for (int x = 0; x < Map.HOUSENUMBER_MAX; x++)
				{
					Tenant c = map_.tenant[y][x];
					if (c.chip_tenant == null || c.body_x[0] != bx || c.body_y[0] != by)
						continue;
					if (keepData)
						c.tenantData = null;
					c.Destruct(Tenant.DESTRUCT_MODE_TENANT_ONLY, bx, by);
				}
			}
		}

		/// <summary>FIRE in destruct mode: the chip under the cursor, else its step, else the floor, as the map allows.</summary>
		private void Destruct()
		{
			int x = cursor_[0];
			int y = cursor_[1];
			Tenant c = map_.tenant[y][x];
			if (!c.flg_exist)
			{
				return;
			}
			if (c.chip_tenant != null)
			{
				if (map_.GetDestructModeTenant(x, y) != 1)
					return;
				ChipModel model = c.chip_tenant;
				if (model.type_ == Tenant.TYPE_TENANT)
				{
					p_data_.Cal_departSalePoint(PlayerData.SALEPID_DESTRUCT, 0);
					p_data_.LostTenant(model);
				}
				RemoveBody(c.body_x[0], c.body_y[0], false);
			}
			else if (c.chip_step != null && map_.GetDestructModeStep(x, y) == Tenant.DESTRUCT_MODE_STEP_ONLY)
			{
				int bx = c.body_x[1];
				int by = c.body_y[1];
				for (int i = 0; i < Map.HOUSENUMBER_MAX; i++)
				{
					Tenant s = map_.tenant[by][i];
					if (s.chip_step != null && s.body_x[1] == bx && s.body_y[1] == by)
						s.Destruct(Tenant.DESTRUCT_MODE_STEP_ONLY, bx, by);
				}
			}
			else if (map_.GetDestructModeTenant(x, y) == Tenant.DESTRUCT_MODE_ALL)
			{
				c.Destruct(Tenant.DESTRUCT_MODE_ALL, x, y);
			}
			else
			{
				return;
			}
			SpFloor.SetSpFloorData(y, false);
			Changed(y);
		}

		/// <summary>FIRE in move mode: the picked shop goes to the cursor for MOVE_COST.</summary>
		private void MoveTenant()
		{
			Tenant from = moveFrom_;
			ChipModel model = from.chip_tenant;
			string error = CheckPut(model, cursor_[0], cursor_[1], cursor_[0], cursor_[1]);
			if (error == null && MOVE_COST > apdat_.save_.lngs[SaveData.LNG__PY])
				error = LT("資金が足りません");
			if (error != null)
			{
				map_.SetUnderExplain(error);
				return;
			}
			TenantData data = from.tenantData;
			bool business = from.flg_business;
			int shutter = from.cnt_shutter;
			int floor = from.floor;
			RemoveBody(from.body_x[0], from.body_y[0], true);
			PutShop(model, cursor_[0], cursor_[1], data);
			data.parent.flg_business = business;
			data.parent.cnt_shutter = shutter;
			Pay(MOVE_COST);
			SpFloor.SetEquipmentBonus(floor, true);
			SpFloor.SetSpFloorData(floor, false);
			SpFloor.SetSpFloorData(cursor_[1], false);
			Changed(cursor_[1]);
			ChangeState(STATE_NORMAL);
		}

		/// <summary>FIRE in sale mode: the shop under the cursor holds a sale, with fireworks.</summary>
		private void Sale()
		{
			Tenant t = GetShop();
			if (t == null || t.tenantData.sale_point > 0)
			{
				return;
			}
			t.tenantData.PutSaleMark();
			p_data_.Cal_departSalePoint(PlayerData.SALEPID_SALE, t.chip_tenant.season_id);
			mode_sale_hanabi = HANABI_TIME;
			for (int i = 0; i < 3; i++)
			{
				p_data_.SetEf_fireWork2(60 + 60 * i, 240, -120, i * 10);
			}
			ChangeState(STATE_NORMAL);
		}

		/// <summary>FIRE in capture mode takes the picture; the sharing one unlocks the shared shops.</summary>
		private void Capture()
		{
			if (captureType_ == 1 && apdat_.sysSave_.ints[S_SHARED] == 0)
			{
				apdat_.sysSave_.ints[S_SHARED] = 1;
				apdat_.SaveSystem();
			}
			ChangeState(STATE_NORMAL);
		}

		private void Pay(int cost)
		{
			apdat_.SubMoney(cost);
			p_data_.AddReportMonthMinus(cost, PlayerData.REPORT_BUILD, true);
		}

		/// <summary>After the map changed: the routes, the ground links, the floor's bonuses, the store's totals.</summary>
		private void Changed(int floor)
		{
			TempNode.GetInstance().SetMovePathData();
			map_.ChMoveGround();
			SpFloor.SetEquipmentBonus(floor, true);
			p_data_.SetDapartData();
			SetPutTenantRect(state_ == STATE_BUILD ? buildNo_ : -1);
			buildEffectWait_ = BUILD_EFFECT_WAIT;
		}

		private static string FloorName(int floor)
		{
			return floor >= Map.OFF_GFLOOR ? (floor - Map.OFF_GFLOOR + 1) + "F" : "B" + (Map.OFF_GFLOOR - floor) + "F";
		}
	}
}

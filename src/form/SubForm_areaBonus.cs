/*
 * Draws the four-page surrounding-area screen, the rival information panel and a paged list of
 * tenant bonuses, and builds that bonus list. Draw_areaTop2 turns world positions into screen
 * positions by subtracting AREA_CAMERA_PX, adding MC_INIT_PY4 and dividing by 10000. It then
 * registers touch areas through surface.GameView.AddTouch, and value1_ chooses between the main
 * view (0) and the select menu (1). Init_tenantBonusInfo fills tBonusInfo_v with int[] records
 * whose first value is a record type. Draw_tenantBonusInfo reads those records back by type, so
 * the two methods must agree on each layout.
 */
namespace form {

using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.util;

using data_kasa;
using game_kasa;

	////////////////////////////////////////////////////////////////
	
	public partial class SubForm : MyFormBase {
				

		//-----------------------------------------------------------------------------------------
		//
		//  描画メソッド　SUBフォーム(SubData) 周辺地域(TYPE_AREA)
		//
		public void Draw_areaTop2(Graphics g) {

			// The header shows page_ + 1 out of 4, so page_ runs from 0 to 3 and is also used
			// directly as an index into apdat_.apart_area and arr1.
			string date_str;
			int y;
			ApartProject2 project = null;
			ApartArea[] area_data = apdat_.apart_area;

			//【ウィンドウ】
			date_str = MyFormBase.LT("周辺地域");
			apdat_.DrawWindow(g, 234, 189, 0, date_str + " " + (page_ + 1) + "/4");
			
			//【ボックス】
			apdat_.DrawBox(g, 11, TYPE_AREA_RIVAL_INFO, 230, 211);

			int loop;
			
			//【背景 > 地面】
			err_line = 1;
			int sposy = TYPE_TENANT_BONUS;
			
			int mx0 = 14;
			int mx1 = 226;
			// Keeps the ground and building sprites inside x 14 to 226 and y 70 to 150. The
			// PopClip after the building loop must stay paired with this call.
			g.ClipRect(mx0, 70, mx1 - mx0, 80, true);

			// 地面１区画！
			int day0 = 800000; // １区画
			int mgx2 = 1060000;
			int xw1 = AREAAPART_CX[0] - mgx2;
			// Steps right one tile at a time. Tiles left of the window [camera - mgx2, camera +
			// mgx2] are passed over, overlapping tiles are drawn, and the loop ends at the first
			// tile that starts past the right edge. It only ends because day0 is positive.
			while (true) {
				if (xw1 + day0 >= AREA_CAMERA_PX - mgx2 &&
						xw1 <= AREA_CAMERA_PX + mgx2) {
					// A tile that starts exactly at AREA_CAMERA_PX lands at screen x MC_INIT_PY4 /
					// 10000.
					g.DrawImage(apdat_.resArea_.img[0], 
							(((xw1 - AREA_CAMERA_PX) + MC_INIT_PY4) / 10000), 70);
				} else if (xw1 > AREA_CAMERA_PX + mgx2) {
					break;
				}
				xw1 += day0;
			}
			
			
			//【背景 > 地面】
			err_line = 2;
			int cx = 0;
			int cw = 0;
			int ch = 0;
			Image img2;
			// Each area owns four slots. For example, n = 6 gives area k = 1 and slot i = 2.
			// AREAAPART_CX is indexed by n, so it needs an entry for every slot.
			for (int n = 0; n < apdat_.apart_area.Length * 4; ++n) {
				int k = n / 4;
				int i = n % 4;
				int object_id = area_data[k].apart_img_id[i];
				// ヘリポート
				if (n % 4 == 0) {
					// The project is loaded at each area's first slot and reused for its other
					// three slots. This keeps project set when the condition below reads it.
					project = (ApartProject2) area_data[k].task_data.ElementAt(area_data[k].task_index);
				}
				// An active task whose project has event_id_ 1 on this slot's block overrides the
				// slot's own id. Otherwise object_id chooses the sprite: -1, -3 for none, -2, 0
				// for the player's building, -4 for the rival's, and any other value indexes
				// resArea_.img directly.
				if (area_data[k].task_state == 1 && project.event_id_ == 1 && project.block_id_ == i) {
					cw = apdat_.resArea_.img[2].GetWidth();
					ch = apdat_.resArea_.img[2].GetHeight();
					// Every sprite is centred on the slot by subtracting half its width and
					// bottom-aligned at sposy + 92. It is drawn only when its span overlaps mx0 to
					// mx1.
					cx = (((AREAAPART_CX[n] - AREA_CAMERA_PX) + MC_INIT_PY4) / 10000) - (cw / 2);
					if (cx + cw >= mx0 && cx <= mx1) {
						g.DrawImage(apdat_.resArea_.img[2], cx, (sposy + 92 - ch));
					}
				} else if (object_id == -1) {
					// 建設中
					cw = apdat_.resArea_.img[4].GetWidth();
					ch = apdat_.resArea_.img[4].GetHeight();
					cx = (((AREAAPART_CX[n] - AREA_CAMERA_PX) + MC_INIT_PY4) / 10000) - (cw / 2);
					if (cx + cw >= mx0 && cx <= mx1) {
						g.DrawImage(apdat_.resArea_.img[4], cx, (sposy + 92 - ch));
					}
				} else {
					if (object_id == -3) {
						// Id -3 leaves the slot empty, and continue moves on to the next slot.
						continue;
						// いん何もなし！
					} else if (object_id == -2) {
						// 売地！　
						cw = apdat_.resArea_.img[1].GetWidth();
						ch = apdat_.resArea_.img[1].GetHeight();
						cx = (((AREAAPART_CX[n] - AREA_CAMERA_PX) + MC_INIT_PY4) / 10000) - (cw / 2);
						if (cx + cw >= mx0 && cx <= mx1) {
							g.DrawImage(apdat_.resArea_.img[1], cx, (sposy + 92 - ch));
						}
					} else if (object_id == 0) {
						// リカオにフィット
						img2 = apdat_.resArea_.img[20 + 
								(p_data.depart_lv / 2)];
						cw = img2.GetWidth();
						ch = img2.GetHeight();
						cx = (((AREAAPART_CX[n] - AREA_CAMERA_PX) + MC_INIT_PY4) / 10000) - (cw / 2);
						if (cx + cw >= mx0 && cx <= mx1) {
							g.DrawImage(img2, cx, (sposy + 92 - ch));
						}
					} else if (object_id == -4) {
						// 敵ビル！　
						if (Rival.GetInstance().ChExistNow()) {
							img2 = apdat_.resArea_.img[23 + 
									(Rival.GetInstance().rival_departLv / 2)];
							cw = img2.GetWidth();
							ch = img2.GetHeight();
							cx = (((AREAAPART_CX[n] - AREA_CAMERA_PX) + MC_INIT_PY4) / 10000) - (cw / 2);
							if (cx + cw >= mx0 && cx <= mx1) {
								g.DrawImage(img2, cx, (sposy + 92 - ch));
							}
						}
					} else {
						// ビル建物！
						cw = apdat_.resArea_.img[object_id].GetWidth();
						ch = apdat_.resArea_.img[object_id].GetHeight();
						cx = (((AREAAPART_CX[n] - AREA_CAMERA_PX) + MC_INIT_PY4) / 10000) - (cw / 2);
						if (cx + cw >= mx0 && cx <= mx1) {
							g.DrawImage(apdat_.resArea_.img[object_id], cx, (sposy + 92 - ch));
						}
					}
				}
			}
			g.PopClip();
			
			//--------------------------------------------------
			//  【テキスト】  （住宅街）（○○の（利用者、常連の）人）
			//
			err_line = 3;
			y = TYPE_SERVICE_DEVELOP;
			ApartArea pdata = apdat_.apart_area[page_];
			date_str = string.Empty;
			if (page_ == 0)	{
				date_str = "住宅街";
			} else if (page_ == 1) {
				// On page 1 the title is the rival's name during the rival appear and escape
				// events, and otherwise the first save string.
				if (type_ == TYPE_EVENT_RIVALAPPEAR || type_ == TYPE_EVENT_RIVALESCAPE) {
					date_str = Rival.GetInstance().name_;
				} else {
					date_str = apdat_.save_.strs[0];
				}
			} else if (page_ == 2) {
				date_str = "オフィス街";
			} else if (page_ == 3) {
				date_str = "公園";
			}
			
			// Page 1 shows only its title, centred around x 120. The other pages draw the title at
			// the left, then the customer and regular counts, each placed at the same x as its
			// unit label using the extra argument 4.
			if (page_ == 1) {
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(MyFormBase.LF(" 11 "), date_str, 120, 49, 2);
			} else {
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(MyFormBase.LF(" 11 "), date_str, 17, 49);
				
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(MyFormBase.LF(" 11 "), "利用者", 97, y);
				g.DrawString("人", 150, y);
				g.DrawString(MyFormBase.LF(" 11, -10 "), "常連", 174, y);
				g.DrawString("人", 215, y);
				
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("" + pdata.num_customer, 150, y, 4);
				g.DrawString(MyFormBase.LF(",+16"), "" + pdata.num_regular, 215, y, 4);
			}


			err_line = 4;
			err_line = 5;
			//【アイコン】NEW！
			int new_cy;
			new_cy = TYPE_EVENT_NEWREGULAR;
			g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0));
			int ft;
			// ft bobs the NEW icon between 0 and 6 pixels over a 12-frame cycle. For example,
			// frame2_ 11 gives 77 / 12 = 6, and frame2_ 12 gives 0.
			ft = ((7 * (frame2_ % 12)) / 12);
			if (value1_ == 0) {
				//主画面の場合
				g.DrawImage(apdat_.resCom2_.img[26], 117, new_cy + ft);
			}
			//【左右】スクロールボタン
			err_line = 6;
			// These returns skip everything below: the arrows, level markers, select menu and
			// development panel. That happens during the rival events or while AREA_CAMERA_CNT is
			// positive.
			if (type_ == TYPE_EVENT_RIVALAPPEAR || type_ == TYPE_EVENT_RIVALESCAPE) {
				return;
			}
			//スクロールタッチの準備！
			if (AREA_CAMERA_CNT > 0) {
				return;
			}
			if (value1_ == 0) {
				//主画面の場合
				surface.GameView.AddTouch(2);
			}
			err_line = 7;
			int[] arr1;
			int[] arr2;
			
			// arr1 gives the arrow frame for a neighbouring page, and arr2, indexed by that frame,
			// gives the right arrow's offset from 215. For example, page_ 1 draws the left arrow
			// with frame arr1[0] = 0 and the right arrow with frame arr1[2] = 1 at 215 - arr2[1].
			arr1 = new int[]{0, 3, 1, 2};
			arr2 = new int[]{TYPE_SKILL_BUY_TENANT, TYPE_CUSTOMER_ITIGEN_INFO, TYPE_TENANT_INFO_BUILD, TYPE_SKILL_BUY_TENANT, TYPE_CUSTOMER_ITIGEN_INFO};

			// Page 0 has no left arrow and page 3 has no right arrow. The touch x moves through 18
			// to 15 on the left and 222 to 225 on the right, one step every 5 frames of frame2_.
			if (page_ - 1 >= 0) {
				apdat_.resCom2_.seb[TYPE_SKILL_SELL].DrawFrame(g, 27, 80 + 1, apdat_.resCom2_.img,
						arr1[page_ - 1], -1);
				if (value1_ == 0) {
					//主画面の場合
					surface.GameView.AddTouch(g, 1, 18 - (frame2_ % 20) / 5, TYPE_EVENT_PROJECT_BUSINESS,
							apdat_.resCom2_.seb[11], 3, 16);
				}
			}
			if (page_ + 1 <= arr1.Length - 1) {
				int idx1 = arr1[page_ + 1];
				apdat_.resCom2_.seb[TYPE_SKILL_SELL].DrawFrame(g, 215 - arr2[idx1], 80 + 1,
						apdat_.resCom2_.img, idx1, -1);
				if (value1_ == 0) {
					//主画面の場合
					surface.GameView.AddTouch(g, 1, 222 + (frame2_ % 20) / 5, TYPE_EVENT_PROJECT_BUSINESS,
							apdat_.resCom2_.seb[11], 2, 18);
				}
			}

			err_line = 8;
			//【住居】レベル表示
			err_line = 9;
			int cy;
			// The thresholds stack, so a value at or above both 100 and TYPE_CUSTOMER_LIST draws
			// two markers. step_rain uses frame 4 and step_business uses frame 5.
			if (area_data[page_].step_rain >= 100) {
				apdat_.DrawSeb(g, 0x15, 126, apdat_.resCom2_.seb[TYPE_SKILL_EQUIP], apdat_.resCom2_.img[TYPE_CLERK_INFO_DEPART], 4);
			}
			if (area_data[page_].step_rain >= TYPE_CUSTOMER_LIST) {
				apdat_.DrawSeb(g, 15, 126, apdat_.resCom2_.seb[TYPE_SKILL_EQUIP], apdat_.resCom2_.img[TYPE_CLERK_INFO_DEPART], 4);
			}
			if (area_data[page_].step_business >= 100) {//高級住宅レベル
				apdat_.DrawSeb(g, TYPE_CUSTOMER_ITIGEN_INFO_DEPART, 126, apdat_.resCom2_.seb[TYPE_SKILL_EQUIP], apdat_.resCom2_.img[TYPE_CLERK_INFO_DEPART], 5);
			}
			if (area_data[page_].step_business >= TYPE_CUSTOMER_LIST) {//高級住宅レベル
				apdat_.DrawSeb(g, TYPE_SERVICE_DEVELOP, 126, apdat_.resCom2_.seb[TYPE_SKILL_EQUIP], apdat_.resCom2_.img[TYPE_CLERK_INFO_DEPART], 5);
			}

			//【選択】
			err_line = 10;
			err_line = 11;
			// The menu has two rows spaced TYPE_SPFLOOR_DICTIONARY apart, and the row equal to
			// select_ gets the cursor fill and pointer. Row 0 registers touch id 131072 and row 1
			// registers 131073.
			if (value1_ == 1) {
				//SELECT操作中の場合
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
				for (loop = 0; loop < 2; ++loop) {
					//【枠】
					g.SetColor(Graphics.GetColorOfRGB(0x8e, 0xc1, 0xd4));
					g.DrawRect(142, 103 + loop * TYPE_SPFLOOR_DICTIONARY, 73, 17);
					g.SetColor(Graphics.GetColorOfRGB(0xe4, 0xf6, 0xfd));
					g.FillRect(143, 104 + loop * TYPE_SPFLOOR_DICTIONARY, 72, 16);
					//【カーソル】
					if (loop == select_) {
						//【カーソル枠】
						g.SetColor(Graphics.GetColorOfRGB(248, 193, 108));
						g.FillRect(145, 105 + loop * TYPE_SPFLOOR_DICTIONARY, 68, 14);
						//【カーソル】
						apdat_.resCom2_.seb[0].Draw(g, 218, 111 + loop * TYPE_SPFLOOR_DICTIONARY,
								apdat_.resCom2_.img, -1);
					}
					//【項目１】「ビル投資する」ボタン
					g.SetColor(SC_WINDOW_BLACK);
					if (loop == 0) {
						date_str = "投資する";
						int[] ctyArr = DrawCommand(g, date_str, 179, 106 + loop * TYPE_SPFLOOR_DICTIONARY, 2, false, 1, true);
						// On page 1 with no rival present, row 0's touch box is moved up 5 and
						// made 8 shorter.
						if (page_ == 1 && !Rival.GetInstance().ChExistNow()) {
							surface.GameView.AddTouch(g, 2, ctyArr[0], ctyArr[1] - 5, ctyArr[2], ctyArr[3] - 8, 131072, TouchOption.Create(2));
						} else {
							surface.GameView.AddTouch(g, 2, ctyArr[0], ctyArr[1], ctyArr[2], ctyArr[3], 131072, TouchOption.Create(2));
						}
					}
					//【項目２】「ﾗｲﾊﾞﾙ情報」「住民を見る」ボタン
					else if (loop == 1) {
						int[] ctyArr;
						// Only row 1's label depends on page 1; its touch id stays the same.
						if (page_ == 1) {
							date_str = "ﾗｲﾊﾞﾙ情報";
							ctyArr = DrawCommand(g, date_str, 179, 106 + loop * TYPE_SPFLOOR_DICTIONARY, 2, false, 1, true);
						} else {
							date_str = "住民を見る";
							ctyArr = DrawCommand(g, date_str, 179, 106 + loop * TYPE_SPFLOOR_DICTIONARY, 2, false, 1, true);
						}
						surface.GameView.AddTouch(g, 2, ctyArr[0], ctyArr[1], ctyArr[2], ctyArr[3], 131073, TouchOption.Create(2));
					}
				}
			}
			err_line = 12;
			//
			//【開発】
			//
			err_line = 13;
			// Reads the project at this page's task_index. task_state then chooses the in-progress
			// text (1), the finished or no-plan text (2 or -1), or the offer details for any other
			// value.
			project = (ApartProject2) area_data[page_].task_data.ElementAt(area_data[page_].task_index);
			apdat_.DrawBox2(g, 22, 151, 219, 188, 0);
			apdat_.resCom2_.seb[16].DrawFrame(g, 177, 185, apdat_.resCom2_.img, 4, -1);
			if (area_data[page_].task_state == 1) {
				//【開発の進行中】
				cy = 156;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(StringUtil.Replace(MyFormBase.LT("現在<0>を開発中です。"), JString.ValueOf(project.name_)), 120, cy, 2);
				cy += 16;
				g.DrawString("しばらくお待ちください。", 120, cy, 2);
				cy += 20;
				g.DrawString("姫山ﾃﾞﾊﾟｰｺ", 120, cy, 2);
				g.DrawImage(apdat_.resCom2_.img[0x65], 190, cy - 3, 0, 0, 16, 19);
			} else if (area_data[page_].task_state == 2 || area_data[page_].task_state == -1) {
				//【全開発済み】
				if (area_data[page_].task_lv == area_data[page_].task_data.Size()) {
					//【全開発済み】
					cy = 156;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("全ての計画を達成しました。", 120, cy + 8, 2);
					cy += 16;
					cy += 20;
					g.DrawString("姫山ﾃﾞﾊﾟｰｺ", 120, cy, 2);
					g.DrawImage(apdat_.resCom2_.img[0x65], 190, 189, 0, 0, 16, 19);
				} else {
					//【開発希望なし】
					cy = 156;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("新しい開発計画がないようです。", 120, cy + 8, 2);
					cy += 16;
					cy += 20;
					g.DrawString("姫山ﾃﾞﾊﾟｰｺ", 120, cy, 2);
					g.DrawImage(apdat_.resCom2_.img[0x65], 190, 189, 0, 0, 16, 19);
				}
			} else {
				//【その他】
				cy = 156;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(project.comment_, 120, cy, 2);
				cy += 16;
				g.DrawString("費用", 70, cy);
				g.DrawString(MyFormBase.YEN("万円", project.cost_), 170, cy, 4);
				//【依頼者】
				cy += 20;
				// When c_id is -1 the requester is the fixed name and icon, and it can be touched
				// only on the main view. Any other c_id indexes apdat_.customer for the portrait,
				// and its touch is always registered.
				if (project.c_id == -1) {
					if (value1_ == 0) {
						date_str = "姫山ﾃﾞﾊﾟｰｺ";
						//主画面の場合
						int[] ctyArr = DrawCommand(g, date_str, 120, cy, 2, true, 1, true);
						surface.GameView.AddTouch(g, 2, ctyArr[0], ctyArr[1], ctyArr[2], ctyArr[3], 0, TouchOption.Create(2));
					} else {
						g.DrawString("姫山ﾃﾞﾊﾟｰｺ", 120, cy, 2);
					}
					g.DrawImage(apdat_.resCom2_.img[0x65], 190, cy - 4, 0, 0, 16, 20);
				} else {
					date_str = project.name_request_;
					int[] ctyArr = DrawCommand(g, date_str, 120, cy, 2, true, 1, true);
					surface.GameView.AddTouch(g, 2, ctyArr[0], ctyArr[1], ctyArr[2], ctyArr[3], 0, TouchOption.Create(2));
					g.DrawImage(apdat_.resHuman_.img[apdat_.customer[project.c_id].imgId_], 190, cy - 7, 0,
							0, 14, 23);
				}
				//【地上げ対象の住居者】
				if (nextCustomer_v.Size() > 0) {
					cy = 191;
					g.ClipRect(0, cy, 240, 17, true);
					for (int nn = 0; nn < nextCustomer_v.Size(); ++nn) {
						Customer cm = (Customer) nextCustomer_v.ElementAt(nn);
						g.DrawImage(apdat_.resHuman_.img[cm.imgId_], TYPE_TENANT_INFO_2 + nn * 14, cy, 0, 23,
								14, 17);
					}
					g.PopClip();
				}
			}
			err_line = 14;
			err_line = 99;
		}
		
		
		
		//===============
		//【ライバル】（１位）
		//
		public void Draw_areaRivalInfo(Graphics g) {
			// Draws the rival singleton's name, a five-star level, its building, a monthly income
			// graph, a share bar for each of three areas and the summed income. It registers a
			// single touch at the end.
			Rival rival = Rival.GetInstance();
		
			//【ウィンドウ】
			apdat_.DrawWindow(g, 234, 190, 0, "ライバル情報");

			//【ボックス】
			apdat_.DrawBox(g, 11, TYPE_AREA_BATTLE, 230, 194);

			//【ボックス】
			apdat_.DrawBox2(g, 18, 132, 223, 189, 0);
			
			
			//【項目】「ライバル会社」
			int cy = 48;
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString(rival.name_, 36, cy);

			//【星印】
			for (int n = 0; n < 5; ++n) {
				if (rival.rival_departLv > n) {
					DrawStar(g, 146 + (13 * n) + 5, cy + 5, frame_);
				} else {
					g.DrawImage(apdat_.resCom2_.img[18], 146 + (13 * n), cy - 1, 0xb, 0, 0xb, 12);
				}
			}

			//【背景 > 地面】
			Image img = apdat_.resArea_.img[23 + 
					(rival.rival_departLv / 2)];
			g.DrawImage(img, ((TYPE_CUSTOMER_LIST) - (img.GetWidth() / 2)), 122 - img.GetHeight());

			//【グラフ】害営推移
			g.SetColor(Graphics.GetColorOfRGB(0xa8, 0xbe, 0xad));
			g.DrawRect(85, 74, 136, 53);

			g.SetColor(Graphics.GetColorOfRGB(0xe4, 0xf6, 0xfd));
			g.FillRect(86, 75, 135, 52);
			// up is the largest absolute income in the whole of rival_income. It is the scale top
			// for both positive and negative bars.
			int up = 0;
			for (int n = 0; n < rival.rival_income.Length; ++n) {
				if (up < JMath.Abs((rival.rival_income[n]))) {
					up = JMath.Abs((rival.rival_income[n]));
				}
			}
			int value;

			int gy = TYPE_SKILL_BUY_SECRET;
			int gy2 = 6;
			g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_LVUP, 0x5d, 0xaa));
			int max_x = 0;
			// cnt is capped at both exist_month - 1 and the last index. For example, exist_month 3
			// graphs months 2, 1 and 0, while exist_month 0 gives cnt -1 and draws no bars.
			int cnt = rival.exist_month-1; // 初期月から現在の月数
			if (cnt >rival.rival_income.Length - 1) {
				cnt =rival.rival_income.Length - 1;
			}
			// The loop runs from cnt down to 0 while max_x rises from 0. Month cnt therefore sits
			// at x 90 and month 0 is rightmost, with 11 pixels between bars.
			for (int n = cnt; n >= 0; --n) {
				// Positive bars rise from the baseline TYPE_EVENT_RIVALAPPEAR + gy and scale to
				// gy. Negative bars hang below the same baseline and scale to only gy2, which is 6
				// pixels.
				if (rival.rival_income[n] >= 0) {
					value = GameUtil.RateConvert(JMath.Abs((rival.rival_income[n])), 0, up, 0, gy,
							true);
					g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_ALL, 0xff, TYPE_EVENT_NEWCUSTOMER));
					g.FillRect(90 + (11 * max_x), TYPE_EVENT_RIVALAPPEAR + gy - value, 6, value);
				} else {
					value = GameUtil.RateConvert(JMath.Abs((rival.rival_income[n])), 0, up, 0, gy2,
							true);
					g.SetColor(Graphics.GetColorOfRGB(0xff, TYPE_TENANT_ALL, TYPE_EVENT_NEWREGULAR_BONUS));
					g.FillRect(90 + (11 * max_x), TYPE_EVENT_RIVALAPPEAR + gy, 6, value);
				}
				max_x += 1;
			}
			g.SetColor(Graphics.GetColorOfRGB(0xac, 0xac, 0xac));
			g.DrawLine(85, 118, 221, 118, 1);
			g.SetColor(Graphics.GetColorOfRGB(0x9f, 0xaf, 0xcb));
			g.DrawRect(129, 69, 59, 12);

			g.SetColor(Graphics.GetColorOfRGB(0xff, 0xff, 0xff));
			g.FillRect(130, 70, 58, 11);
			g.DrawImage(apdat_.resCom2_.img[105], 134, 70);

			
			//【項目】
			string[] parts = { "住宅街", "ｵﾌｨｽ街", "公園" };
			g.SetColor(SC_WINDOW_BLUE);
			g.DrawString(MyFormBase.LF("10,-3"), "ｼｪｱ率", 23, 155);
			cy = 139;
			for (int n = 0; n < 3; ++n) {
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(MyFormBase.LF("10,-13"), parts[n], 63, cy);
				g.DrawImage(apdat_.resCom2_.img[95], 107, cy + 1, 0, 0, TYPE_EVENT_RIVALAPPEAR, 9);
				// The rival's share is 100 minus the player's depart_share for the area. For
				// example, 70 becomes 30, and its bar width is scaled from 0 to 100 onto 0 to
				// TYPE_EVENT_NEWREGULAR.
				int rate2_value = GameUtil.RateConvert((100 - (p_data.depart_share[n])), 0, 100, 0, TYPE_EVENT_NEWREGULAR, true);
				g.DrawImage(apdat_.resCom2_.img[95], 108, cy + 2, 1, 9, rate2_value, 7);
				apdat_.DrawNumImage(g, 15, (100 - (p_data.depart_share[n])), 206, cy, 0, 20);
				apdat_.resCom2_.seb[15].DrawFrame(g, 206, cy, apdat_.resCom2_.img, 10, -1);
				cy += 0x10;
			}

			//【項目】利益
			int sum_income = 0;
			// The yearly figure adds every entry of rival_income, not only the months the graph
			// shows.
			for (int n = 0; n < rival.rival_income.Length; ++n) {
				sum_income += rival.rival_income[n];
			}

			cy = 199;
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString("年間利益", 51, cy);
			g.DrawString(MyFormBase.YEN("万円", sum_income), 189, cy, 4);

			surface.GameView.AddTouch(2);
		}
		
		
		
		/// <summary>
		/// Rebuilds tBonusInfo_v for the current tenant as int[] records keyed by the first value.
		/// The types are 0 special floor, 1 clerk, 3 fixture, 4 liked floor and 5 floor layer.
		/// SetParamData is called before flg_spFloor and flg_equipBonus are read.
		/// </summary>
		private void Init_tenantBonusInfo() {
			if (tBonusInfo_v.Size() > 0) {
				tBonusInfo_v.RemoveAllElements();
			}

			TenantData Tdat = tenant.tenantData;
			Tdat.SetParamData();

			// 特殊フロア
			// {特殊フロアID,{Q,回転},{回転,効果},{SALE,効果}}
			// {特殊フロアID,Q,回転,機能}
			// {特殊フロアID,回転,効果}
			// {特殊フロアID,SALE,効果}
			for (int n = 0; n < apdat_.spFloor.Length; ++n) {
				// Bit n of flg_spFloor selects spFloor[n]. For example, a value of 5 (binary 101)
				// adds records for spFloor[0] and spFloor[2].
				if ((Tdat.flg_spFloor & (1 << n)) != 0) {
					// {特殊フロアID,{Q,回転},{回転,効果},{SALE,効果}}
					int[][] add_value = JTool.MakeArray<int[][]>(new int[]{2, 2});
					// ct2 fills {kind, value} pairs in order: quality as kind 0, topic as 1,
					// income as 2. Values that are zero or below are skipped.
					int ct2 = 0;
					if (apdat_.spFloor[n].quality_ > 0) {
						add_value[ct2][0] = 0; /* 特殊フロアにQボーナスがある*/
						add_value[ct2][1] = apdat_.spFloor[n].quality_;
						ct2 += 1;
					}
					if (apdat_.spFloor[n].topic_ > 0) {
						add_value[ct2][0] = 1;
						add_value[ct2][1] = apdat_.spFloor[n].topic_;
						ct2 += 1;
					}
					if (apdat_.spFloor[n].income_ > 0) {
						add_value[ct2][0] = 2;
						add_value[ct2][1] = apdat_.spFloor[n].income_;
						ct2 += 1;
					}
					// The record layout is {0, spFloor index, kind, value, kind, value}.
					tBonusInfo_v.AddElement(new int[]{0, n,
						add_value[0][0],add_value[0][1],
						add_value[1][0],add_value[1][1]});
				}
			}
			// 店員
			// 店員ボーナス　
			// {店員ボーナス,回転}
			int ClerkID = p_data.GetClerkIdFromFloor(tenant.floor);
			// A clerk record is added only when a clerk is on this floor and the tenant's kind
			// equals the clerk's bonus kind. In {1, 0, bonus_param_} the 0 later selects
			// PID_STR[0].
			if (ClerkID != -1) {
				if (tenant.chip_tenant.kind_ == apdat_.clerk[ClerkID].bonus_tenantKind_) {
					tBonusInfo_v.AddElement(new int[]{1,0,apdat_.clerk[ClerkID].bonus_param_});
				}
			}

			// 設置物
			if (Tdat.flg_equipBonus != 0) {
// 設置物Bonusがあり
				int maxc = p_data.equipBuild_v.Size();

				// Bits of flg_equipBonus are checked only up to the count in equipBuild_v.
				for (int n = 0; n < maxc; ++n) {
// 設置物Bonus全体
					if ((Tdat.flg_equipBonus & (1 << n)) != 0) {
// この設置物Bonusもってます。！
						
						ChipModel data2 = p_data.GetEquipBuildModel(n);
						
						// param_x becomes the largest GetTopic among tenants on the same floor
						// whose chip id matches this model. It starts at 0, so no match or only
						// negative topics leave 0.
						int param_x = 0;
						TenantData  Tdat2 = null;
						for (int nn = 0; nn < p_data.tenantData_v.Size(); ++nn) {
							Tdat2 = ((TenantData) p_data.tenantData_v.
									ElementAt(nn));

							// 自己フロア以外はNG！
							if (Tdat2.parent.floor != Tdat.parent.floor) {
								continue;
							}

							// equip_bonusのchip_tenaID(例：ビルのお手入れでのY)位置の貸してのデータじゃなければならないNO！
							if (Tdat2.parent.chip_tenant.id_ != data2.id_) {
								continue;
							}

							// equip_bonusの(例：ビルのお手入れでのY) ＜条件＞
							if ((Tdat2.GetTopic()) > param_x) {
								param_x = Tdat2.GetTopic();
							}
						}
						// 取得情報を追加 「設置物設置場所ID,フロア,kindの数（２固定）、kind,数値〜」
						tBonusInfo_v.AddElement(new int[]{3, data2.id_, Tdat.parent.floor, 1, param_x});
					}
				}
			}

			// フロア
			for (int n = 0; n < tenant.chip_tenant.like_floor.Length; ++n) {
// 相性抜群フロア
				if (tenant.floor == tenant.chip_tenant.like_floor[n]) {
// 相性抜群の場所！
					tBonusInfo_v.AddElement(new int[]{4, tenant.floor, 0, TenantData.
                                FLOOR_BOUNUS_LIKE[tenant.floor][0], 1, TenantData.
                                FLOOR_BOUNUS_LIKE[tenant.floor][1]});
				}
			}
			// Kind 5 tenants get no layer record. Floors 14 and up use FLOOR_BOUNUS_FLOOR[0], 9 to
			// 13 use [1], below 5 use [2], and 5 to 8 get nothing.
			if (tenant.chip_tenant.kind_ != 5) {
				// エリア系のテナントはこれない！
				// フロアーごとのボーナス
				// { 5,フロアNO,改善回数、数値}
				if (tenant.floor >= 14) {
					tBonusInfo_v.AddElement(new int[]{5, tenant.floor, 1, TenantData.
                                FLOOR_BOUNUS_FLOOR[0]});
				} else if (tenant.floor >= 9) {
					tBonusInfo_v.AddElement(new int[]{5, tenant.floor, 1, TenantData.
                                FLOOR_BOUNUS_FLOOR[1]});
				} else if (tenant.floor < 5) {
					tBonusInfo_v.AddElement(new int[]{5, tenant.floor, 1, TenantData.
                                FLOOR_BOUNUS_FLOOR[2]});
				}
			}
		}
		
		
		
		


		
		private void Draw_tenantBonusInfo(Graphics g) {
			int n = 0;
			int ct2 = 0;
			
			// Shows six records per page, 16 pixels apart, starting at TYPE_MONTH_RANKUP. page_ 1
			// shows records 0 to 5 and page_ 2 shows 6 to 11, and drawing stops at the end of the
			// list.
			ct2 = ((page_ - 1) * 6);

			int line_cy = TYPE_MONTH_RANKUP;
			
			int[] p1;
			int dat_x;
			
			for (int nn = 0; nn < 6; ++nn) {
				// n is reset for every row. The switch reads the record type first, and the
				// post-increment leaves n on the next field.
				n = 0;

				if (ct2 + nn >= tBonusInfo_v.Size()) {
					break;
				}
				
				p1 = (int[]) tBonusInfo_v.ElementAt(ct2 + nn);
				switch ((p1[n++])) {
					case 2: 
//	盛り上がりボーナス(SALE)の場合
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("SALEﾎﾞｰﾅｽ", 31, line_cy);
						
						Draw_tenantBonusInfoParam1(g, line_cy, 0, (TenantData.PID_STR[p1[n]]), p1[n + 1]);

						n += 2; // ここ2はparam保存数と合わせること！
						break;
					case 0: 
// 特殊フロア
// {特殊フロアID,Q,回転,機能}
						dat_x = p1[n++]; // 特殊フロアID
						SpFloor workw = this.apdat_.spFloor[dat_x];

						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(workw.name_, 31, line_cy);

						Draw_tenantBonusInfoParam2(g, line_cy, 0, (TenantData.PID_STR[p1[n]]), p1[n + 1], 
								(TenantData.PID_STR[p1[n + 2]]), p1[n + 3]		);
						
						n += 4; // ここ4はparam保存数と合わせること！
						break;
					case 1: 
// 店員ボーナス
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("店員ﾎﾞｰﾅｽ", 31, line_cy);
						
						Draw_tenantBonusInfoParam1(g, line_cy, 0, (TenantData.PID_STR[p1[n]]), p1[n + 1]);
						
						n += 2; // ここ2はparam保存数と合わせること！
						break;
					case 3: 
// 設置物ボーナス
						int wk = p1[n++]; // 設置物ID
						ChipModel wkdt = apdat_.chipModels_K_[wk];

						// ビルのfloorに応じた"fname_"を取得する
						int wk1 = p1[n++]; // フロア
						
						
						string msg = "";
						// Floor indexes 5 and up map to (wk1 - 5) + 1 F, so 5 is 1F and 7 is 3F.
						// Indexes below 5 map to B and (5 - wk1) F, so 4 is B1F and 3 is B2F.
						if (wk1 >= 5) {
							msg = ((wk1 - 5) + 1) + "F";
						} else {
							msg = "B" + (-(wk1 - 5)) + "F";
						}

						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(msg + wkdt.name_, 31, line_cy);
						
						// Here p1[n] is the fixed 1 stored by Init_tenantBonusInfo, and p1[n + 1]
						// is its param_x.
						Draw_tenantBonusInfoParam1(g, line_cy, 0, (TenantData.PID_STR[p1[n]]), p1[n+1]);
						
						n += 4; // ここ4はparam保存数と合わせること！
						
						break;
					case 4: 
// 相性抜群のフロア
						wk1 = p1[n++]; // フロア
						// Uses the same floor mapping as the fixture case.
						int dim_F = (wk1 - 5) + 1;
						if (wk1 < 5) {
							dim_F = (wk1 - 5) * -1;
						}

						g.SetColor(SC_WINDOW_BLACK);
						// Japanese text is drawn at x 31, while other languages use LF("11") at x
						// 21.
						if (MyFormBase.Jp()) {
							if (wk1 >= 5) {
								g.DrawString(dim_F + "F相性抜群", 31, line_cy);
							} else {
								g.DrawString("B" + dim_F + "F相性抜群",
										31, line_cy);
							}
						} else {
							if (wk1 >= 5) {
								g.DrawString(MyFormBase.LF("11"), 
										dim_F + "F Compatibility", 
										21, 	line_cy);
							} else {
								g.DrawString(MyFormBase.LF("11"),
										"B" + dim_F + "F Compatibility", 
										21, line_cy);
							}
						}

						Draw_tenantBonusInfoParam2(g, line_cy, 0, (TenantData.PID_STR[p1[n]]), p1[n + 1], 
								(TenantData.PID_STR[p1[n + 2]]), p1[n + 3]		);
						
						n += 4; // ここ4はparam保存数と合わせること！

						break;
					case 5:
// 層ボーナス
						wk1 = p1[n++]; 

						g.SetColor(SC_WINDOW_BLACK);
						// These layer thresholds match Init_tenantBonusInfo: 14 (0xe) and up, 9 to
						// 13, and below 5.
						if (wk1 >= 0xe) {
							g.DrawString("高層ボーナス", 31, line_cy);
						} else if (wk1 >= 9) {
							g.DrawString("中層ボーナス", 31, line_cy);
						} else if (wk1 < 5) {
							g.DrawString("地下ボーナス", 31, line_cy);
						}

						Draw_tenantBonusInfoParam1(g, line_cy, 0, (TenantData.PID_STR[p1[n]]), p1[n+1]);
						
						n += 3; // ここ3はparam保存数と合わせること！

						break;
				}
				line_cy += 16;
			}
		}
		

		
		
		/// <summary>
		/// add_mode 0 draws both labels and plain "+value" text. Mode 1 appends "%" and moves each
		/// value 3 pixels left, and any other mode draws nothing. Every caller here passes 0.
		/// </summary>
		private void Draw_tenantBonusInfoParam2(Graphics g, int oy, int add_mode, string str1, int p1, string str2, int p2) {
			// {特殊フロアID,Q,回転,機能}
			if (add_mode == 0) {
				// なにもない
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(str1, 115, oy);
				g.DrawString(str2, 169, oy);

				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("+" + p1, 143, oy);
				g.DrawString("+" + p2, 197, oy);
			} else if (add_mode == 1) {
				// ％をつける
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(str1, 115, oy);
				g.DrawString(str2, 169, oy);

				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("+" + p1 + "%", 140, oy);
				g.DrawString("+" + p2 + "%", 194, oy);
			}
		}

		/// <summary>
		/// This is the one-pair form of the method above: the label is drawn at x 145, and the
		/// value at 173, or at 170 when "%" is added.
		/// </summary>
		private void Draw_tenantBonusInfoParam1(Graphics g, int oy, int add_mode, string str1, int p1) {
			if (add_mode == 0) {
				// なにもない
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(str1, 145, oy);

				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("+" + p1, 173, oy);
			} else if (add_mode == 1) {
				// ％をつける
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(str1, 145, oy);

				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("+" + p1 + "%", 170, oy);
			}
		}

	}
}

/*
 * Draws one frame of a SubForm popup and, in the same pass, registers the touch regions for that
 * frame through surface.GameView.AddTouch, so drawing and hit areas always stay in step. A guard
 * first decides whether the form may draw at all, then a long if/else chain on type_ picks the
 * layout: message boxes with buttons, a status bar, menus, a talk window, an event scene,
 * settings, manual pages, news pages, a build menu, or the _draw4 fallback for any other type.
 * Drawing is not read-only: some branches change frame_, page_, huwatype_, touchBuildTab,
 * oldTouchBuildTab and newTouchBuildTab. err_method and err_line are set as progress markers along
 * the way.
 */
namespace form
{
	using System;

	using Graphics = kairo.unity.ui.Graphics;
	using TouchOption = kairo.unity.surface.TouchOption;

	public partial class SubForm : MyFormBase
	{
		private void _draw(Graphics g)
		{
			err_method = "_draw()";
			err_line = 200;
			// Nothing is drawn while untilActiveHide_ is set or wait_ is still positive.
			if (untilActiveHide_ || wait_ > 0)
			{
				return;
			}
			err_line = 201;
			// A form that is not special, not a menu and not on top draws only when the top form
			// has id 4 and is either a menu or has the same type_ as this one. Otherwise it stays
			// hidden behind it.
			if (!IsSpecialWindow() && !IsMenu() && !apdat_.IsTopForm(this))
			{
				err_line = 202;
				kairo.unity.form.FormBase baseForm = formMan_.GetTopForm();
				if (baseForm == null)
				{
					return;
				}
				if (baseForm.GetId() != 4)
				{
					return;
				}
				err_line = 203;
				// The cast assumes that a form reporting id 4 is a SubForm.
				SubForm subForm = (SubForm) baseForm;
				if (!subForm.IsMenu() && subForm.type_ != type_)
				{
					return;
				}
				err_line = 204;
			}
			kairo.unity.ui.Font font = g.GetFont(null);
			// Types 1, 12 and 17 share the small message box with a row of centred buttons under
			// the text.
			if (type_ == 1 || type_ == 12 || type_ == 17)
			{
				err_line = 205;
				apdat_.DrawWindow(g, 210, 110, 0, "メッセージ");
				apdat_.DrawBox(g, 26, 90, 213, 148);
				kairo.unity.ui.TextLayout.Draw(g, text_, 26.0f, 105.0f, 187.0f, 32.0f, SC_WINDOW_BLACK, 6, TYPE_TENANT_LVUP);
				err_line = 206;
				// For type 12 the buttons appear only once saveState_ reaches 2. Every other type
				// in this branch always shows them.
				if ((type_ != 12 || saveState_ == 2))
				{
					int width = 0;
					// Every button is made as wide as the widest label plus 2, so the highlight
					// boxes have equal sizes.
					for (int i = 0; i < selectButtons_.Length; i++)
					{
						int w = font.StringWidth(selectButtons_[i]);
						if (width < w)
						{
							width = w;
						}
					}
					width += 2;
					int span = TYPE_AREA_BATTLE;
					for (int i_1 = 0; i_1 < selectButtons_.Length; i_1++)
					{
						// The buttons are spaced span apart and centred on x = 120. With span 48
						// and two buttons the centres are 120 - 24 = 96 and 144.
						int x = 120 - (selectButtons_.Length - 1) * span / 2 + i_1 * span;
						if (i_1 == select_)
						{
							g.SetColor(SC_WINDOW_SELECT);
							g.FillRect(x - width / 2 - 5, 152.0f, width + 10, 17.0f);
						}
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(selectButtons_[i_1], x, 155.0f, 2);
						// A single button gets a touch with no rectangle. With several buttons,
						// each gets its own rectangle, with its index ORed into the touch value.
						if (selectButtons_.Length == 1)
						{
							surface.GameView.AddTouch(2);
						}
						else
						{
							surface.GameView.AddTouch(g, 2, x - width / 2 - 5, 152 + 2, width + 10, 14, 131072 | i_1);
						}
					}
				}
				err_line = 207;
			}
			else if (type_ == 2)
			{
				apdat_.DrawWindow(g, 210, 128, 0, "メッセージ");
				apdat_.DrawBox(g, 26, TYPE_EVENT_PROJECT_BUSINESS, 213, 157);
				kairo.unity.ui.TextLayout.Draw(g, text_, 26.0f, 81.0f, 187.0f, 76.0f, SC_WINDOW_BLACK, 6, TYPE_TENANT_LVUP);
				// This is the taller message box, with fixed spacing 48. It registers no touch
				// areas for its buttons.
				if ((type_ != 12 || saveState_ == 2))
				{
					int width = 0;
					for (int i = 0; i < selectButtons_.Length; i++)
					{
						int w = font.StringWidth(selectButtons_[i]);
						if (width < w)
						{
							width = w;
						}
					}
					width += 2;
					int span = 48;
					for (int i_2 = 0; i_2 < selectButtons_.Length; i_2++)
					{
						int x = 120 - (selectButtons_.Length - 1) * span / 2 + i_2 * span;
						if (i_2 == select_)
						{
							g.SetColor(SC_WINDOW_SELECT);
							g.FillRect(x - width / 2 - 5, 161.0f, width + 10, 17.0f);
						}
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(selectButtons_[i_2], x, 164.0f, 2);
					}
				}
			}
			else if (type_ == 3)
			{
				// A value1_ of -1 hides the progress panel. Otherwise the framed panel grows with
				// frame_ over frames 0 to 3, and the text and the value1_ percentage appear only
				// when it is fully open.
				if (value1_ != -1)
				{
					int frameMax = 3;
					int w = 2;
					int masineY = 5;
					int h = 14;
					int menuW = 0;
					// In a layout wider than it is tall, the panel is moved 21 pixels to the
					// right.
					if (view_.GetGameWidth() > view_.GetGameHeight())
					{
						menuW += 21;
					}
					int width = game_kasa.GameUtil.RateConvert(frame_, 0, frameMax, 0, 175, true);
					int height = game_kasa.GameUtil.RateConvert(frame_, 0, frameMax, 0, 20, true);
					g.SetColor(Graphics.GetColorOfRGB(TYPE_SERVICE_DEVELOP, TYPE_ADVERTISE, 166));
					g.DrawRect(TYPE_AREA_LVUP + w + menuW, TYPE_DEPART_POLICY_RANKUP + masineY - 2, width - w, height + h);
					g.SetColor(Graphics.GetColorOfRGB(252, 252, 254));
					g.DrawRect(TYPE_AREA_CONST_SELECT + w + menuW, TYPE_DEPART_POLICY_EVENT_T + masineY - 2, width - 2 - w, height - 2 + h);
					g.SetColor(Graphics.GetColorOfRGB(138, 200, 232));
					g.DrawRect(TYPE_AREA_BATTLE + w + menuW, 26 + masineY - 2, width - 4 - w, height - 4 + h);
					g.SetColor(Graphics.GetColorOfRGB(TYPE_AREA_CONST_SELECT, 116, 240));
					g.FillRect(TYPE_AREA_RIVAL_INFO + w + menuW, TYPE_SPFLOOR_DICTIONARY + masineY - 2, width - 5 - w, height - 5 + h);
					if (frame_ >= frameMax)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 236, 245));
						g.DrawString(kairo.unity.util.StringUtil.Replace(LT("<0>を開発中"), java.lang.JString.ValueOf(text_)), 156 + menuW, 40 - 8, 2);
						g.DrawString(value1_ + "%", 230 + menuW, 44, 4);
						g.DrawImage(apdat_.resCom2_.img[101], 86 + menuW, 42, 16, 0, 16, 17);
					}
				}
				DrawMenu(g, 0);
				bool bNEW = false;
				// Looks for any model in getModelOrder_v, skipping types 2 to 5 and id 0, that
				// ChTenantExistDepart does not report yet. The first one found sets the badge
				// flag.
				for (int i = 0; i < p_data.getModelOrder_v.Size(); i++)
				{
					java.lang.JInteger jInteger = (java.lang.JInteger) p_data.getModelOrder_v.ElementAt(i);
					data_kasa.ChipModel chipModel = apdat_.chipModels_K_[jInteger.IntValue()];
					if (chipModel.type_ == 2 || chipModel.type_ == 3 || chipModel.type_ == 4 || chipModel.type_ == 5)
					{
						continue;
					}
					if (!p_data.ChTenantExistDepart(chipModel.id_) && chipModel.id_ != 0)
					{
						bNEW = true;
						break;
					}
				}
				int neyFrame = 3;
				// The badge waits until frame_ reaches 3, in step with the panel animation.
				if (bNEW && frame_ >= neyFrame)
				{
					g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], 3, NEW_ZURE_Y);
				}
				int tfuY = TestForm.VIEW_H - 40;
				int cSoftW = view_.GetSideSoftWidth();
				// The bar is drawn in three parts: two fixed end pieces at cSoftW and cSoftW + 96
				// + baraW, and a middle piece stretched to baraW. baraW is the game width minus
				// 240 and both side widths.
				int baraW = view_.GetGameWidth() - 240 - 2 * cSoftW;
				g.DrawImage(apdat_.resCom2_.img[112], cSoftW, tfuY);
				g.DrawImage(apdat_.resCom2_.img[113], cSoftW + 96, tfuY, 0, 0, baraW, TYPE_SKILL_EQUIP);
				g.DrawImage(apdat_.resCom2_.img[114], cSoftW + 96 + baraW, tfuY);
				int incomeY = p_data.player_income[0][1][apdat_.save_.ints[2]][0];
				// Outside Jp(), the income figure is multiplied by 10 when sysSave_.ints[14] is 0.
				// In every other case the raw value is drawn.
				if (!Jp())
				{
					if (apdat_.sysSave_.ints[14] == 0)
					{
						apdat_.DrawMoneyNumImage(g, 6, incomeY * 10, 175 + cSoftW + baraW, tfuY + 7, 0, 20);
					}
					else
					{
						apdat_.DrawMoneyNumImage(g, 6, incomeY, 175 + cSoftW + baraW, tfuY + 7, 0, 20);
					}
				}
				else
				{
					apdat_.DrawMoneyNumImage(g, 6, incomeY, 175 + cSoftW + baraW, tfuY + 7, 0, 20);
				}
				int toufoX = 0;
				if (!Jp())
				{
					toufoX = 16;
				}
				apdat_.DrawNumImage(g, 6, game_kasa.HumanManager.GetInstance().GetActiveHumanNum(), 145 + cSoftW + baraW + toufoX, tfuY + 23, 0, 4);
				apdat_.DrawNumImage(g, 6, p_data.numCustomer_year, 222 + cSoftW + baraW, tfuY + 23, 0, 4);
				// Each 20 points of business_value is one step, capped at 4. For example, 65 gives
				// 3 and 130 gives 4.
				int sebKind = p_data.business_value / 20;
				if (sebKind > 4)
				{
					sebKind = 4;
				}
				apdat_.DrawSeb(g, TYPE_SKILL_GET + cSoftW, tfuY + 22, apdat_.resSale_.seb[3], apdat_.resSale_.img[8], sebKind);
				int offX = 0;
				// Steps 1 and 2 move the second sprite 4 pixels to the left. The non-Jp layout
				// adds 6 pixels more.
				if (sebKind == 1 || sebKind == 2)
				{
					offX = -4;
				}
				if (Jp())
				{
					apdat_.DrawSeb(g, TYPE_EVENT_NEWREGULAR_BONUS + offX + cSoftW, tfuY + 22, apdat_.resSale_.seb[2], apdat_.resSale_.img[4], 2 + sebKind);
				}
				else
				{
					apdat_.DrawSeb(g, TYPE_EVENT_NEWREGULAR_BONUS + offX + cSoftW + 6, tfuY + 22, apdat_.resSale_.seb[2], apdat_.resSale_.img[4], 2 + sebKind);
				}
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 4)
			{
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 5)
			{
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 6)
			{
				DrawMenu(g, 1);
			}
			else if (type_ == 7)
			{
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 8)
			{
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 18)
			{
				DrawMenu(g, 1);
				surface.GameView.AddTouch(4, 22, TouchOption.Create(2));
			}
			else if (type_ == 0)
			{
				apdat_.DrawWindow(g, 202, 122, 0, "会話ウィンドウ");
				apdat_.DrawBox(g, TYPE_SPFLOOR_DICTIONARY, TYPE_MONTH_RANKUP, 214, 159);
				g.DrawImage(apdat_.resCom2_.img[12], 174, 157);
				textLay_.Draw(g, 37.0f, 90.0f);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_SPFLOOR_DICTIONARY_TBUY, TYPE_AREA_INVEST_SALE, TYPE_DEPART_POLICY_EVENT_T));
				// humanCharaIndex_ picks the speaker. -1 and -2 are fixed speakers with their own
				// images, values below 1000 index apdat_.customer, and 1000 and above index
				// apdat_.clerk after subtracting 1000, so 1003 shows clerk 3.
				if (humanCharaIndex_ == -1)
				{
					g.DrawImage(apdat_.resCom2_.img[101], 181, 159, 0, 0, 16, 20);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("姫山ﾃﾞﾊﾟｰｺ", 84, 164);
				}
				else if (humanCharaIndex_ == -2)
				{
					g.DrawImage(apdat_.resCom2_.img[102], 181, 159, 0, 0, 16, 20);
					g.SetColor(SC_WINDOW_BLACK);
					int shomeichOff = 0;
					// Outside Jp(), the -2 speaker's name and the clerk names are drawn 30 pixels
					// further left.
					if (humanCharaIndex_ == -2 && !Jp())
					{
						shomeichOff = -30;
					}
					g.DrawString("ﾊﾟﾝﾌﾟｷﾝ商会", 84 + shomeichOff, 164);
				}
				else if (humanCharaIndex_ < 1000)
				{
					data_kasa.Customer customer = apdat_.customer[humanCharaIndex_];
					g.DrawImage(apdat_.resHuman_.img[customer.imgId_], 181, 159, 0, 0, 14, 20);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("" + customer.name_, 84, 164);
				}
				else
				{
					int clerkIndex = humanCharaIndex_ - 1000;
					data_kasa.Clerk clerk = apdat_.clerk[clerkIndex];
					g.DrawImage(apdat_.resCom2_.img[clerk.imgId_], 181, 161, 0, 0, 14, 18);
					g.SetColor(SC_WINDOW_BLACK);
					int shomeichOff = 0;
					if (!Jp())
					{
						shomeichOff = -30;
					}
					g.DrawString("" + clerk.name_, 84 + shomeichOff, 164);
				}
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 9)
			{
				// page_ is reset to 0 on every draw, so this scene always uses the first entry of
				// eventIds_ and eventTexts_.
				page_ = 0;
				int eventId = eventIds_[page_];
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, TYPE_CUSTOMER_REGULAR_INFO, 215, 202);
				int eventY = TYPE_AREA_INVEST_SALE;
				// Event 0 and event 1 each use their own background and their own set of four
				// small figures. Any other id draws neither.
				if (eventId == 0)
				{
					g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_INFO_BUILD], 30, eventY);
					Draw_miniC(g, 0, TYPE_SERVICE_INTRODUCE);
					Draw_miniC(g, 1, TYPE_AREA_RIVAL_INFO);
					Draw_miniC(g, 2, 175);
					Draw_miniC(g, 3, 195);
				}
				else if (eventId == 1)
				{
					g.DrawImage(apdat_.resEvent_.img[5], 30, eventY);
					Draw_miniC_sad(g, 0, TYPE_SERVICE_INTRODUCE);
					Draw_miniC_sad(g, 1, TYPE_AREA_RIVAL_INFO);
					Draw_miniC_sad(g, 2, 175);
					Draw_miniC_sad(g, 3, 195);
				}
				eventY = 147;
				// The text is revealed by a clip whose height is set by RateConvert from frame_
				// over frames 5 to 60, with a range of 0 to 48.
				int wy = game_kasa.GameUtil.RateConvert(frame_, 5, 60, 0, 48, true);
				g.ClipRect(0, eventY, 240, wy, true);
				kairo.unity.ui.TextLayout.Draw(g, eventTexts_[page_], 28.0f, eventY, 182.0f, 49.0f, Graphics.GetColorOfRGB(TYPE_SKILL_EQUIP, TYPE_TENANT_BONUS, TYPE_CUSTOMER_ITIGEN_INFO), 4, 2);
				g.PopClip();
				if (frame_ >= 60)
				{
					// From frame 60 the prompt blinks: it shows while frame_ % 40 is 21 to 39, and
					// is hidden for the rest of each 40-frame cycle.
					if ((frame_ % 40) > 20)
					{
						apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[TYPE_DEPART_POLICY_RANKUP], apdat_.resCom2_.img[TYPE_SERVICE_ONOFF], 0);
					}
				}
				eventY = TYPE_AREA_INVEST_SALE;
				g.ClipRect(0, eventY, 240, 79, true);
				// The animation advances one offset every two frames. The index is clamped to the
				// last entry, so the pose stays at the final offset once the table runs out.
				int animeIndex = frame_ / 2;
				if (eventId == 0)
				{
					if (animeIndex > EVENT_HAPPY_ANIME_OY.Length - 1)
					{
						animeIndex = EVENT_HAPPY_ANIME_OY.Length - 1;
					}
					eventY = EVENT_HAPPY_ANIME_OY[animeIndex];
					apdat_.DrawSeb(g, 98, 140 + eventY, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 0);
					apdat_.DrawSeb(g, 142, 140 + eventY, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 1);
				}
				else if (eventId == 1)
				{
					if (animeIndex > EVENT_SAD_ANIME_OY.Length - 1)
					{
						animeIndex = EVENT_SAD_ANIME_OY.Length - 1;
					}
					eventY = EVENT_SAD_ANIME_OY[animeIndex];
					apdat_.DrawSeb(g, 98, 140 + eventY, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 0);
					apdat_.DrawSeb(g, 142, 140 + eventY, apdat_.resEvent_.seb[1 + eventId], apdat_.resEvent_.img[2 + eventId], 1);
				}
				g.PopClip();
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 10)
			{
				// Only entries 4 to 7 of the array returned by DrawWindow are used to place the
				// content of this window.
				int[] y = DrawWindow(g, 210, 210, "設定", 4, 4, TYPE_SKILL_BUY_TOP, TYPE_EVENT_PROJECT_WEATHER, 4);
				int hidariX = y[7] + 10;
				int nameY = y[4] + 10;
				int menuH = TYPE_DEPART_POLICY_RANKUP;
				int migiX = hidariX + TYPE_AREA_RIVAL_INFO;
				int vmaxX = y[5] - 15;
				// The settings window has a fixed six rows, each menuH apart.
				for (int i = 0; i < 6; i++)
				{
					int bw = TYPE_SKILL_ALL;
					if (i == CONFIG_BGM || i == CONFIG_SE)
					{
						bw = TYPE_CUSTOMER_ITIGEN_INFO;
					}
					else if (i == CONFIG_CURRENCY || i == CONFIG_ORIENTATION)
					{
						bw = 48;
					}
					if (select_ == i)
					{
						g.SetColor(159, 189, 255);
						if (Jp())
						{
							// Outside Jp(), the highlight uses a fixed width of 56 instead of the
							// width of that row.
							g.FillRect(hidariX - 1, nameY - 1, bw + 2, 14);
						}
						else
						{
							g.FillRect(hidariX - 1, nameY - 1, 56, 14);
						}
					}
					int t1w = hidariX + TYPE_TENANT_INFO_2;
					surface.GameView.AddTouch(g, 6, -120, nameY - 6, 120 + t1w, menuH, 131072 | i);
					g.SetColor(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2);
					g.DrawString(CONFIG_NAMES[i], hidariX, nameY);
					int currentV = GetTouchValue(CONFIG_VALUES[i], 0);
					if (CONFIG_VALUE_REVERSE[i])
					{
						currentV = (currentV + 1) % 2;
					}
					// The BGM and SE rows show a number. They register two step touches at the
					// left and right ends and a drag touch across the slider between migiX and
					// vmaxX.
					if (i == CONFIG_BGM || i == CONFIG_SE)
					{
						g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
						g.DrawString((long) currentV, migiX - 12, nameY, 4);
						surface.GameView.AddTouch(g, 21, t1w, nameY - 6, migiX + 20 - t1w, menuH, 131072 | i, TouchOption.Create().ExtendValues(65552));
						surface.GameView.AddTouch(g, 20, vmaxX - 20, nameY - 6, 240, menuH, 131072 | i, TouchOption.Create().ExtendValues(65554));
						surface.GameView.AddTouch(g, 19, migiX + TYPE_DEPART_POLICY_EVENT_T, nameY - 6, vmaxX - migiX - TYPE_CUSTOMER_LIST, menuH, CONFIG_VALUES[i], TouchOption.Drag(migiX + TYPE_DEPART_POLICY_EVENT_T, 0, vmaxX - migiX - TYPE_CUSTOMER_LIST, 0, 6, 0).Flag(4).ExtendValues(131072 | i));
					}
					else
					{
						for (int j = 0; j < CONFIG_VALUE_NAMES[i].Length; j++)
						{
							// Each choice gets one of two equal parts between migiX and vmaxX, and
							// its label is centred in that part.
							int[] w = apdat_.GetEvenlyDivisionArea(migiX, vmaxX, 2, j, 2);
							bool active = false;
							if (i == CONFIG_ORIENTATION)
							{
								if (j == 0 && currentV == -1)
								{
									active = true;
								}
								if (j == 1 && currentV != -1)
								{
									active = true;
								}
							}
							else if (currentV == j)
							{
								active = true;
							}
							if (active)
							{
								g.SetColor(159, 189, 255);
								g.FillRect(w[0] + (w[1] - w[0]) / 2 - 26 - 1, nameY - 1, 54, 14);
							}
							g.SetColor(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2);
							// While sysSave_.ints[11] is 0, the first speed choice is drawn in
							// grey and the continue below skips its touch area.
							if (i == CONFIG_SPEED && j == 0 && (apdat_.sysSave_.ints[11] == 0))
							{
								g.SetColor(128, 128, 128);
							}
							if ((i == CONFIG_ORIENTATION && j == 0) && (cfg.MyConfig.ADMOB_ENABLE && cfg.MyConfig.TRIAL_VERSION))
							{
								g.SetColor(128, 128, 128);
							}
							g.DrawString(CONFIG_VALUE_NAMES[i][j], w[0] + (w[1] - w[0]) / 2, nameY, 2);
							if (i == CONFIG_SPEED && j == 0 && (apdat_.sysSave_.ints[11] == 0))
							{
								continue;
							}
							int et;
							// Choosing the first orientation writes -1. The second writes the
							// current app_.GetOrientation() value.
							if (i == CONFIG_ORIENTATION)
							{
								if (j == 0)
								{
									et = -1;
								}
								else
								{
									et = app_.GetOrientation();
								}
							}
							else
							{
								et = j;
								if (CONFIG_VALUE_REVERSE[i])
								{
									et = (et + 1) % 2;
								}
							}
							// The first choice's touch starts at t1w, and the second runs right to
							// x = 240. Together they cover the row from the label to the right
							// edge.
							if (j == 0)
							{
								surface.GameView.AddTouch(g, 6, t1w, nameY - 6, w[1] + 2 - t1w, menuH, Tv(CONFIG_VALUES[i], et), TouchOption.Create().ExtendValues(131072 | i));
							}
							else
							{
								surface.GameView.AddTouch(g, 6, w[0] - 2, nameY - 6, 240, menuH, Tv(CONFIG_VALUES[i], et), TouchOption.Create().ExtendValues(131072 | i));
							}
						}
						// The side arrows move by (loopCounter_ % 20) / 5, which is 0 to 3 pixels,
						// so they seem to bounce.
						apdat_.resCom2_.DrawSeb(g, migiX - 7 - (loopCounter_ % 20) / 5 + 3, nameY + 5, 11, 0);
						apdat_.resCom2_.DrawSeb(g, vmaxX + (loopCounter_ % 20) / 5 + 3, nameY + 5, 11, 1);
					}
					nameY += menuH;
				}
				nameY = GetBoxFooterY(y[6]);
				// The two lines of help text under the box depend on which row select_ points to.
				if (select_ == CONFIG_QUALITY)
				{
					g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
					g.DrawString("速度優先にすると一部の演出や", y[7] + 15, nameY, 17);
					g.DrawString("表示が削除されます", y[7] + 15, nameY + 18, 17);
				}
				else if (select_ == CONFIG_SPEED)
				{
					g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
					g.DrawString("ゲームの動作速度を変更します", y[7] + 15, nameY, 17);
					g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
					g.DrawString("ｹﾞｰﾑをｸﾘｱすると変更できます", y[7] + 15, nameY + 18);
				}
				else if (select_ == CONFIG_BGM || select_ == CONFIG_SE)
				{
					g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
					g.DrawString("ゲーム中のボリュームを", y[7] + 15, nameY, 17);
					g.DrawString("設定します", y[7] + 15, nameY + 18, 17);
				}
				else if (select_ == CONFIG_CURRENCY)
				{
					g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
					g.DrawString("お金の表記を変更できます", y[7] + 15, nameY, 17);
					g.DrawString("\\100 = $1というレートです", y[7] + 15, nameY + 18, 17);
				}
				else if (select_ == CONFIG_ORIENTATION)
				{
					// While both ADMOB_ENABLE and TRIAL_VERSION are set, the orientation row shows
					// a red notice instead of its usual help text.
					if (cfg.MyConfig.ADMOB_ENABLE && cfg.MyConfig.TRIAL_VERSION)
					{
						g.SetColor(Graphics.GetColorOfRGB(200, 0, 0));
						g.DrawString("横画面モードは", y[7] + 15, nameY, 17);
						g.DrawString("正式版でご利用頂けます!!", y[7] + 15, nameY + 18, 17);
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
						g.DrawString("本体の向きに合わせて", y[7] + 15, nameY, 17);
						g.DrawString("画面を回転するか設定します", y[7] + 15, nameY + 18, 17);
					}
				}
			}
			else if (type_ == 11)
			{
				// Outside Jp(), the manual window is 40 pixels wider. The arrows and the box move
				// half of that outwards on each side.
				int jpOff = 0;
				if (!Jp())
				{
					jpOff = 40;
				}
				// The title shows a 1-based counter, so page 0 of 5 reads "1/5".
				apdat_.DrawWindow(g, 180 + jpOff, 180, 0, LT("遊び方") + " " + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
				surface.GameView.AddTouch(g, 1, 135 - ARROR_WIDTH - 6 - frame_ % 20 / 5 - jpOff / 2, TYPE_SKILL_EQUIP, apdat_.resCom2_.seb[11], 3, 16);
				surface.GameView.AddTouch(g, 1, 105 + ARROR_WIDTH + 3 + frame_ % 20 / 5 + jpOff / 2, TYPE_SKILL_EQUIP, apdat_.resCom2_.seb[11], 2, 18);
				apdat_.DrawBox(g, TYPE_SKILL_EQUIP - jpOff / 2, TYPE_CUSTOMER_ITIGEN_INFO_DEPART, 203 + jpOff / 2, 202);
				// The last manual page shows fixed about text and Draw_manual instead of textLay_.
				if (page_ == apdat_.manualTexts_.Length - 1)
				{
					g.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
					g.DrawString("このゲームについて", 120, 70, 2);
					g.DrawString(LT("開店デパート日記") + (cfg.MyConfig.TRIAL_VERSION ? " Lite" : ""), 120, 162, 2);
					g.DrawString("(C)サンプルソフト", 120, 178, 2);
					Draw_manual(g);
				}
				else
				{
					textLay_.Draw(g, 48 - jpOff / 2, 70.0f);
				}
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == 13)
			{
				if (Jp())
				{
					apdat_.DrawWindow(g, 194, 186, 0, "バザール通信 " + (page_ + 1) + "/" + pagesNum_ + "");
				}
				else
				{
					apdat_.DrawWindow(g, 194, 186, 0, "Mall News " + (page_ + 1) + "/" + pagesNum_ + "");
				}
				g.DrawImage(apdat_.resCom2_.img[104], 35, 46);
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(name_, 120, 69, 2);
				// Page arrows appear only when there is more than one page.
				if (pagesNum_ > 1)
				{
					surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, TYPE_SKILL_EQUIP, apdat_.resCom2_.seb[11], 3, 16);
					surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, TYPE_SKILL_EQUIP, apdat_.resCom2_.seb[11], 2, 18);
				}
				apdat_.DrawBox(g, TYPE_TENANT_INFO_BUILD, TYPE_MONTH_RANKUP, 210, 209);
				// The third argument is page_ * 108, so page 2 passes 216.
				textLay_.Draw(g, 41.0f, 96.0f, page_ * 18 * 6);
				surface.GameView.AddTouch(2, TouchOption.Create(2));
			}
			else if (type_ == 14 || type_ == 16)
			{
			}
			else if (type_ == 15)
			{
				Draw_clearPoint(g);
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 19)
			{
				// The build menu advances frame_ on every draw, up to 3. This drives the opening
				// animation and the height of each row's touch area.
				huwatype_ = type_;
				int frameMax = 3;
				int w = 2;
				frame_++;
				if (frame_ > frameMax)
				{
					frame_ = frameMax;
				}
				int menuX = TYPE_TENANT_ALL;
				int menuY = TYPE_DEPART_POLICY_EVENT_T;
				g.SetColor(Graphics.GetColorOfRGB(138, 200, 232));
				g.DrawRect(menuX, menuY, 175, 210);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_SERVICE_DEVELOP, TYPE_ADVERTISE, 166));
				g.DrawRect(menuX + 1, menuY + 1, 173, 208);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_PROJECT_WEATHER, 168, 251));
				g.DrawLine(menuX + 2, menuY + 2, menuX + 2, menuY + 208);
				int titleW = TYPE_AREA_TOP;
				int titleH = 16;
				string[] titleS = new string[] { "設備", "店舗", "特殊" };
				int ax = menuX + 2;
				int ay = menuY + titleH + 4;
				g.SetColor(Graphics.GetColorOfRGB(144, 201, 255));
				g.DrawLine(ax, ay - 1, ax + 171, ay - 1, 1);
				g.DrawLine(ax, ay + 1, ax + 171, ay + 1, 1);
				g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_DEPART_RANKUP, 116, 150));
				g.DrawLine(ax, ay, ax + 171, ay, 1);
				int ux = menuX + 2;
				int uy = menuY + titleH + 6;
				g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_PROJECT_WEATHER, 168, 251));
				g.DrawRect(ux, uy, 165, 186);
				g.SetColor(Graphics.GetColorOfRGB(130, 184, 217));
				g.DrawRect(ux + 1, uy, 163, 185);
				g.SetColor(Graphics.GetColorOfRGB(231, 245, 255));
				g.FillRect(ux + 2, uy + 1, 162, 184);
				g.SetColor(Graphics.GetColorOfRGB(130, 184, 217));
				for (int i = 0; i < 4; i++)
				{
					g.DrawLine(ux + 2, uy + TYPE_SKILL_EQUIP + TYPE_SKILL_EQUIP * i, ux + 2 + 162, uy + TYPE_SKILL_EQUIP + TYPE_SKILL_EQUIP * i, 1);
				}
				data_kasa.ChipModel cmodel = null;
				// h is the selected row's position among the five visible rows, counted from
				// scrollValue_.
				int h = select_ - scrollValue_;
				for (int i = 0; i < 5; i++)
				{
					// Touch areas are registered before the end-of-list check, so the first row
					// past the end of a short list still gets a touch. Their height grows from a
					// third to the full row as frame_ goes from 1 to 3.
					surface.GameView.AddTouch(g, 11, menuX + 1, 11 + TYPE_SKILL_EQUIP * (i + 1), 168, TYPE_SKILL_EQUIP * frame_ / frameMax, 131072 | (scrollValue_ + i), TouchOption.Create(16).Margin(0, 0, 0, 0));
					int m = scrollValue_ + i;
					if (m >= buildList_[buildCategory_].Length)
					{
						break;
					}
					int ix = menuX + 2 + 8;
					int iy = menuY + titleH + 6 + 3 + TYPE_SKILL_EQUIP * i;
					g.SetColor(Graphics.GetColorOfRGB(187, 229, 242));
					g.FillRect(ix, iy, 32 * 2, 32);
					g.SetClip(ix, iy, 32 * 2, 32);
					int[] model = buildList_[buildCategory_][m];
					// model[0] of -1 and -2 mark the two special entries drawn with fixed images.
					// Any other entry uses chipModels_K_[model[1]].
					if (model[0] == -1)
					{
						g.DrawImage(apdat_.resCom_.img[19], ix + 10, iy + 3);
					}
					else if (model[0] == -2)
					{
						g.DrawImage(apdat_.resCom_.img[126], ix + 12, iy + 1);
					}
					else
					{
						cmodel = apdat_.chipModels_K_[model[1]];
						kairo.unity.ui.ResourceManager res = apdat_.resCom_;
						int kuso = cmodel.size_yoko_;
						// This centres the model in the preview by its width in kuso. With T for
						// TYPE_TENANT_ALL, kuso 1 gives T - T/2, kuso 2 gives 0, and any larger
						// width would go negative and is clamped to 0.
						int centerX = TYPE_TENANT_ALL - (TYPE_TENANT_ALL) * kuso / 2;
						if (centerX < 0)
						{
							centerX = 0;
						}
						int centerY = 0;
						if (cmodel.id_ == 0)
						{
							g.DrawImage(res.img[8], ix + centerX, iy + 8);
						}
						else if (cmodel.type_ == 2)
						{
							int[] frm = null;
							if (cmodel.id_ == 1)
							{
								frm = res.seb[2].GetSprite(0, 0);
								centerX = TYPE_TENANT_ALL - frm[4] / 2;
								centerY = 16 - frm[5] / 2;
								res.seb[2].DrawFrame(g, ix + centerX, iy + centerY, res.img, 0, -1);
							}
							if (cmodel.id_ == 2)
							{
								frm = res.seb[3].GetSprite(0, 0);
								centerX = TYPE_TENANT_ALL - frm[4] / 2;
								centerY = 16 - frm[5] / 2;
								res.seb[3].DrawFrame(g, ix + centerX, iy + centerY, res.img, 0, -1);
							}
						}
						else if (cmodel.type_ == 3)
						{
							int[] frm = null;
							frm = res.seb[1].GetSprite(0, 0);
							centerX = TYPE_TENANT_ALL - frm[4] / 2;
							centerY = 16 - frm[5] / 2;
							res.seb[1].DrawFrame(g, ix + centerX, iy + centerY, res.img, 0, -1);
						}
						else if (cmodel.type_ == 4)
						{
							res.seb[4].DrawFrame(g, ix + centerX, iy, res.img, 1, -1);
						}
						else
						{
							g.DrawImage(res.img[cmodel.img_], ix + centerX, iy);
						}
					}
					g.ClearClip();
					// Only ordinary models get the badge, and only while ChTenantExistDepart does
					// not report them and their id is not 0.
					if (!(model[0] == -1 || model[0] == -2))
					{
						if (!(cmodel.type_ == 2 || cmodel.type_ == 3 || cmodel.type_ == 4))
						{
							if (!p_data.ChTenantExistDepart(cmodel.id_) && cmodel.id_ != 0)
							{
								g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], ix + TYPE_SALE_RESULT, iy + 20);
							}
						}
					}
					string buildName = "";
					int wPrice = -1;
					if (model[0] == -1)
					{
						buildName = "撤去";
						wPrice = 0;
					}
					else if (model[0] == -2)
					{
						buildName = "配置替え";
						wPrice = TYPE_CUSTOMER_LIST;
					}
					else
					{
						buildName = apdat_.chipModels_K_[model[1]].name_;
						wPrice = apdat_.chipModels_K_[model[1]].build_cost_;
					}
					if (h == i)
					{
						g.SetColor(Graphics.GetColorOfRGB(248, 193, 108));
						g.FillRect(ix + TYPE_AREA_BATTLE + 13 - 8, iy + 2 - 2, GetStringLength(g, buildName) + 16, 15);
						// For the selected row, models of type 0, 6 or 8 also show a strip cut
						// from the image by size_yoko_, with each size 11 pixels lower in the
						// sheet.
						if (!(model[0] == -1 || model[0] == -2))
						{
							cmodel = apdat_.chipModels_K_[model[1]];
							if (cmodel.type_ == 0 || cmodel.type_ == 6 || cmodel.type_ == 8)
							{
								g.DrawImage(apdat_.resCom2_.img[TYPE_DEPART_POLICY_EVENT_T], ix - 4, iy + 22, 0, 11 * (cmodel.size_yoko_ - 1), TYPE_DEPART_POLICY_RANKUP, 11);
							}
						}
					}
					g.SetColor(SC_BUILD_NAME);
					g.DrawString(buildName, ix + TYPE_AREA_BATTLE + 13, iy + 2);
					// kari is true for every entry except the -1 entry. Such prices are moved 12
					// pixels left and followed by "～".
					bool kari = model[0] != -1 ? true : false;
					if (wPrice != 0)
					{
						// The price turns red when it is above the amount in apdat_.save_.lngs[0].
						if (wPrice > apdat_.save_.lngs[0])
						{
							g.SetColor(SC_BUILD_PRICE_RED);
						}
						else
						{
							g.SetColor(SC_BUILD_PRICE_BRACK);
						}
						g.DrawString(YEN("万円", wPrice), menuX + 164 + (kari ? -12 : 0), iy + 18, 4);
						if (kari)
						{
							g.DrawString("～", menuX + 164, iy + 18, 4);
						}
					}
					else
					{
						g.SetColor(SC_BUILD_PRICE_BRACK);
						g.DrawString(YEN("万円", wPrice), menuX + 164, iy + 18, 4);
					}
				}
				int yjX = menuX - TYPE_AREA_LVUP;
				int yjY = 4;
				for (int i = 0; i < 3; i++)
				{
					int yix = yjX + TYPE_CLERK_MANAGER + titleW * i;
					surface.GameView.AddTouch(g, 3, yix, yjY + 20 + 6, TYPE_CUSTOMER_ITIGEN_INFO, 20, 327680 | i, TouchOption.Create().Margin(0, 0, TYPE_TENANT_INFO_2, 0));
				}
				int mbarX = menuX + 170;
				int mbarY = TYPE_SERVICE_INTRODUCE2;
				g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_DEPART_RANKUP, 116, 150));
				g.DrawLine(mbarX - 1, 47, mbarX - 1, 233, 1);
				g.SetColor(Graphics.GetColorOfRGB(144, 201, 255));
				g.DrawLine(mbarX - 2, 47, mbarX - 2, 233, 1);
				apdat_.DrawVerticalScroll2(g, mbarX, mbarY, 4, 189, scrollValue_, buildList_[buildCategory_].Length - 1, 5);
				for (int i = 0; i < 3; i++)
				{
					int mx = menuX + 3 + (titleW + 1) * i;
					int my = menuY + 2;
					if (i == buildCategory_)
					{
						g.SetColor(Graphics.GetColorOfRGB(142, 191, 206));
						g.DrawRect(mx, my, titleW, titleH);
						g.SetColor(Graphics.GetColorOfRGB(228, 116, 250));
						g.FillRect(mx + 1, my + 1, titleW - 1, titleH - 1);
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(TYPE_EVENT_DEPART_RANKUP, 193, 227));
						g.DrawRect(mx, my, titleW, titleH);
						g.SetColor(Graphics.GetColorOfRGB(166, 214, 240));
						g.FillRect(mx + 1, my + 1, titleW - 1, titleH - 1);
					}
				}
				for (int i = 0; i < 3; i++)
				{
					int mx = menuX + 3 + (titleW + 1) * i;
					int my = menuY + 2;
					// After a tab is touched, touchBuildTab counts down. The flash rectangle grows
					// by 16 - touchBuildTab on each side while alpha falls by 14 per step, so 16
					// gives no growth at alpha 224 and 1 gives 15 pixels of growth at alpha 14.
					if (i == buildCategory_ && touchBuildTab > 0)
					{
						int alpha = 14 * touchBuildTab;
						if (alpha <= 0)
						{
							alpha = 0;
						}
						g.SetRenderMode(1, alpha, 255 - alpha);
						g.SetColor(228, 116, 250);
						g.FillRect((mx + 1) - (16 - touchBuildTab), my - (16 - touchBuildTab), 55 + (16 - touchBuildTab) * 2, 15 + (16 - touchBuildTab) * 2);
						g.SetRenderMode(0, 255, 0);
						// The counter goes down once per draw. When it reaches 0, oldTouchBuildTab
						// is cleared to -1.
						touchBuildTab--;
						if (touchBuildTab == 0)
						{
							oldTouchBuildTab = -1;
						}
					}
					newTouchBuildTab = buildCategory_;
					if (i == buildCategory_)
					{
						g.SetColor(SC_BUILD_TAB_SELECT);
					}
					else
					{
						g.SetColor(SC_BUILD_TAB_NOTSELECT);
					}
					g.DrawString(titleS[i], mx + titleW / 2, my + 3, 2);
					bool isNew = false;
					for (int k = 0; k < p_data.getModelOrder_v.Size(); k++)
					{
						java.lang.JInteger jInteger = (java.lang.JInteger) p_data.getModelOrder_v.ElementAt(k);
						data_kasa.ChipModel chipModel = apdat_.chipModels_K_[jInteger.IntValue()];
						if (chipModel.category_ != i)
						{
							continue;
						}
						if (chipModel.type_ == 2 || chipModel.type_ == 3 || chipModel.type_ == 4 || chipModel.type_ == 5)
						{
							continue;
						}
						if (!p_data.ChTenantExistDepart(chipModel.id_) && chipModel.id_ != 0)
						{
							isNew = true;
							break;
						}
					}
					if (isNew)
					{
						g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_LVUP], mx + i + titleW / 2 - TYPE_TENANT_INFO, my - w);
					}
				}
				surface.GameView.AddTouch(g, 18, yjX + ARROR_WIDTH + 10 - (loopCounter_ % 20) / 5 - 5 - 20, yjY + TYPE_TENANT_INFO_BUILD + 4 - w, apdat_.resCom2_.seb[11], 3, 16, TouchOption.Create().Margin(20, 5, 20, 5));
				surface.GameView.AddTouch(g, 18, yjX + ARROR_WIDTH + 164 + (loopCounter_ % 20) / 5 - 20, yjY + TYPE_TENANT_INFO_BUILD + 4 - w, apdat_.resCom2_.seb[11], 2, 18, TouchOption.Create().Margin(5, 20, 20, 5));
				// The cursor sprite follows the selected visible row, one TYPE_SKILL_EQUIP step
				// per row.
				int h_1 = select_ - scrollValue_;
				apdat_.resCom2_.seb[1].Draw(g, menuX + 2 + 8 + TYPE_AREA_BATTLE - 3, TYPE_AREA_ATTRACT + TYPE_SKILL_EQUIP * h_1, apdat_.resCom2_.img, -1);
			}
			else
			{
				// Every type_ not handled above is drawn by _draw4.
				_draw4(g);
			}
		}
	}
}

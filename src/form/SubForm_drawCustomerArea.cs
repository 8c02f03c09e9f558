/*
 * Draws one sub-form screen per frame, chosen by type_: the service on/off list, the
 * service-introduction animation, the service-development progress screen, the paged customer list
 * and the per-area user list, the regular and one-time customer detail windows, the area-attract
 * and extra-investment messages, and area-top views. Any type not handled here is passed on to
 * _draw9. The branches read shared form state (tenant, select_, scrollValue_, frame_,
 * tempAnime_cnt, customer_v, customer_select, service_change) and register touch regions with
 * GameView.AddTouch while drawing, so touch areas line up with the rows just drawn. Row touch IDs
 * are built as 131072 OR'ed with the absolute list index.
 */
using System;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using game_kasa;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Mostly read-only over form state; the one write is in the area-attract branch, which
		/// replaces apart_area from value1_ on every draw. The font fetched first is used only to
		/// measure service names for centring.
		/// </summary>
		private void _draw8(Graphics g)
		{
			kairo.unity.ui.Font font_ = g.GetFont(null);
			// Lists each service slot of the current tenant with its on/off state and upkeep,
			// highlights the select_ row, and shows the explanation of the selected service in the
			// footer.
			if (type_ == TYPE_SERVICE_ONOFF)
			{
				apdat_.DrawWindow(g, 222, 170, 0, "ｻｰﾋﾞｽ導入");
				apdat_.DrawBox(g, 17, TYPE_EVENT_NEWCUSTOMER, 224, 185);
				data_kasa.TenantData td = tenant.tenantData;
				int py = TYPE_AREA_INVEST_INFO;
				g.SetColor(SC_WINDOW_BLACK);
				string floorStr = string.Empty;
				// Floor index 5 is ground level. Example: floor 7 gives "3F", floor 5 gives "1F",
				// floor 4 gives "B1F", floor 0 gives "B5F".
				if (tenant.floor >= 5)
				{
					floorStr = string.Empty + (tenant.floor - 5 + 1);
				}
				else
				{
					floorStr = "B" + (5 - tenant.floor);
				}
				g.DrawString(floorStr + "F", 29f, py);
				g.DrawString(string.Empty + tenant.chip_tenant.name_, 53f, py);
				g.DrawImage(apdat_.resCom2_.img[17], 143f, py - 1);
				// tenant_lv is stored zero-based and is drawn plus one.
				apdat_.DrawNumImage(g, 6, td.tenant_lv + 1, 160, py, 0, 17);
				// number_shop is zero-based; plus one is substituted for <0> in the translated
				// template.
				g.DrawString(LF(",+8"), StringUtil.Replace(LT("<0>号店"), string.Empty + (tenant.tenantData.number_shop + 1)), 215f, py, 4);
				py = 101;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("ｻｰﾋﾞｽ", 68f, 81f);
				g.DrawString("維持費", 155f, 81f);
				g.SetColor(Graphics.GetColorOfRGB(197, 227, 243));
				g.DrawLine(19f, 94f, 221f, 94f, 1f);
				data_kasa.Service sv = null;
				// Rows start at y 101 and step 16 px per slot. Each slot maps through
				// chip_tenant.service_id to an index into apdat_.service.
				for (int i = 0; i < tenant.tenantData.num_serviceEquip; i++)
				{
					int id_num = tenant.chip_tenant.service_id[i];
					sv = apdat_.service[id_num];
					// flg1 is the slot's on/off switch. flg2 is bit i of the slot_release mask, so
					// slot 2 tests mask 4.
					bool flg1 = true;
					if (!(tenant.tenantData.service_onOff[i]))
					{
						flg1 = false;
					}
					bool flg2 = false;
					if (BitUtil.Check(tenant.tenantData.slot_release, 1 << i))
					{
						flg2 = true;
					}
					if (i == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(40f, py - 2, 168f, 16f);
						apdat_.resCom2_.seb[0].Draw(g, 209f, py + 6, apdat_.resCom2_.img, -1);
					}
					// The status icon appears only on released slots. Frame 2 is used for service
					// id 0 when on, frame 1 for other services when on, and frame 0 when off.
					if (flg2)
					{
						if (flg1)
						{
							if (id_num == 0)
							{
								apdat_.DrawSeb(g, 23, py - 2, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], 2);
							}
							else
							{
								apdat_.DrawSeb(g, 23, py - 2, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], 1);
							}
						}
						else
						{
							apdat_.DrawSeb(g, 23, py - 2, apdat_.resCom2_.seb[48], apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], 0);
						}
					}
					// Released slots show the service name, black when on and gray when off.
					// Unreleased slots hide the name behind question marks.
					if (flg2)
					{
						if (flg1)
						{
							g.SetColor(SC_WINDOW_BLACK);
						}
						else
						{
							g.SetColor(SC_WINDOW_GRAY);
						}
						g.DrawString(sv.name_, 45f, py);
					}
					else
					{
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("？？？？", 45f, py);
					}
					// Upkeep is drawn whenever the switch is on, even for an unreleased slot.
					// Outside Japanese, with sysSave_.ints[14] equal to 0, the value is multiplied
					// by ten first. Example: upkeep 3 is shown as 30.
					if (flg1)
					{
						if (!(Jp()))
						{
							if (apdat_.sysSave_.ints[14] == 0)
							{
								apdat_.DrawMoneyNumImage(g, 6, (long)(sv.upkeep_ * 10), 177, py + 1, 0, 20);
							}
							else
							{
								apdat_.DrawMoneyNumImage(g, 6, sv.upkeep_, 177, py + 1, 0, 20);
							}
						}
						else
						{
							apdat_.DrawMoneyNumImage(g, 6, sv.upkeep_, 177, py + 1, 0, 20);
						}
					}
					// A selected slot that is not yet released gets an extra marker image at the
					// left edge.
					if (i == select_ && !flg2)
					{
						g.DrawImage(apdat_.resCom_.img[132], 20f, py - 4);
					}
					py += 16;
					// The touch row begins at y 99, two pixels above the text, to match the
					// highlight at py - 2. The ID is 131072 | (scrollValue_*2 + i) because + binds
					// tighter than |. Example: scroll 0, slot 3 gives 131075.
					surface.GameView.AddTouch(g, 11, TYPE_SKILL_BUY_TOP, 99 + 16 * i, 170, 17, 131072 | scrollValue_ * 2 + i, TouchOption.Create(16).Margin(((i == 0)) ? (0) : (0), 0, 0, 0));
				}
				py = 188;
				// select_ indexes service_id directly here, outside the loop. It must be a valid
				// slot index even when it lies beyond num_serviceEquip.
				int tids = tenant.chip_tenant.service_id[select_];
				data_kasa.Service sv2 = apdat_.service[tids];
				bool flg2_ = false;
				// The same release bit as in the loop decides between the service's explanation
				// and the prompt text.
				if (BitUtil.Check(tenant.tenantData.slot_release, 1 << select_))
				{
					flg2_ = true;
				}
				g.SetColor(SC_WINDOW_BLACK);
				if (flg2_)
				{
					g.DrawString(sv2.explain_, 120f, py, 2);
				}
				else
				{
					g.DrawString("決定キーで習得に挑戦します", 120f, py, 2);
				}
			}
			else if (type_ == 48)
			{
				// Animates the effect of the newly introduced service_change. Phases are set by
				// comparing tempAnime_cnt with the thresholds in equipChange_animeTime[0..4].
				apdat_.DrawWindow(g, 222, 145, 0, "ｻｰﾋﾞｽ導入");
				apdat_.DrawBox(g, 17, TYPE_CLERK_INFO, 224, 189);
				int py = TYPE_EVENT_EXPAND;
				py = TYPE_EVENT_EXPAND;
				int width_ = font_.StringWidth(service_change.name_);
				int px2;
				// Centres the icon and the message around x 120. The icon is a 16x16 cell at
				// column 16*(kind_+1) of a sprite strip, and the text starts 19 px to the right of
				// it.
				px2 = 120 - (width_ >> 1) - TYPE_CUSTOMER_LIST;
				g.DrawImage(apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], px2, py - 2, 16 * (service_change.kind_ + 1), 0, 16, 16);
				px2 = px2 + 16 + 3;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(StringUtil.Replace(LT("<0>を導入しました。"), java.lang.JString.ValueOf((object)service_change.name_)), px2, py);
				int px3 = 88;
				int py3 = 93;
				// Shifts the tenant image according to size_yoko[0], using integer arithmetic, so
				// wider tenants start further left.
				px2 = TYPE_TENANT_ALL - TYPE_TENANT_ALL * tenant.size_yoko[0] / 2;
				g.DrawImage(apdat_.resCom_.img[tenant.chip_tenant.img_], px3 + px2, py3);
				px2 = TYPE_TENANT_BONUS;
				g.SetColor(SC_WINDOW_BLUE);
				px2 = TYPE_CLERK_INFO;
				// Three label sprites, frames 1, 3 and 5, head the quality, topic and stock rows
				// at y 132, 149 and 166.
				py = 132;
				apdat_.DrawSeb(g, px2, py, apdat_.resCom2_.seb[TYPE_SKILL_BUY_SECRET], apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER], 1);
				py += 17;
				apdat_.DrawSeb(g, px2 - 5, py, apdat_.resCom2_.seb[TYPE_SKILL_BUY_SECRET], apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER], 3);
				py += 17;
				apdat_.DrawSeb(g, px2, py, apdat_.resCom2_.seb[TYPE_SKILL_BUY_SECRET], apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER], 5);
				py = 132;
				int px = 132;
				// The left column shows the tenant's current totals until threshold [2]. Between
				// [2] and [3] it uses mode 3, with progress now_cnt of max_cnt and the target
				// value. After [3] it draws the target directly. The target is the base value,
				// read with GetX(false), plus the service's increment, passed through ClampMax
				// with 999. Example: thresholds 30 and 60 at count 45 give progress 15 of 30.
				if (tempAnime_cnt < equipChange_animeTime[2])
				{
					Draw_paramEffect(g, px, py, 0, tenant.tenantData.GetQuality(), null);
					Draw_paramEffect(g, px, py + 17, 0, tenant.tenantData.GetTopic(), null);
					Draw_paramEffect(g, px, py + TYPE_TENANT_LVUP, 0, tenant.tenantData.GetStock_max(), null);
				}
				else if (tempAnime_cnt < equipChange_animeTime[3])
				{
					int now_cnt = tempAnime_cnt - equipChange_animeTime[2];
					int max_cnt = equipChange_animeTime[3] - equipChange_animeTime[2];
					Draw_paramEffect(g, px, py, 3, tenant.tenantData.GetQuality(), new int[] { now_cnt, max_cnt, main.AppData.ClampMax(tenant.tenantData.GetQuality(false) + service_change.quality_, 999) });
					Draw_paramEffect(g, px, py + 17, 3, tenant.tenantData.GetTopic(), new int[] { now_cnt, max_cnt, main.AppData.ClampMax(tenant.tenantData.GetTopic(false) + service_change.topic_, 999) });
					Draw_paramEffect(g, px, py + TYPE_TENANT_LVUP, 3, tenant.tenantData.GetStock_max(), new int[] { now_cnt, max_cnt, main.AppData.ClampMax(tenant.tenantData.GetStock_max(false) + service_change.stockMax_, 999) });
				}
				else
				{
					Draw_paramEffect(g, px, py, 0, main.AppData.ClampMax(tenant.tenantData.GetQuality(false) + service_change.quality_, 999), null);
					Draw_paramEffect(g, px, py + 17, 0, main.AppData.ClampMax(tenant.tenantData.GetTopic(false) + service_change.topic_, 999), null);
					Draw_paramEffect(g, px, py + TYPE_TENANT_LVUP, 0, main.AppData.ClampMax(tenant.tenantData.GetStock_max(false) + service_change.stockMax_, 999), null);
				}
				py = 132;
				px2 = 170;
				// The right column shows the service's own increments. Nothing is drawn before
				// threshold [0]. After [1] the increments sit still at y 132.
				if (tempAnime_cnt < equipChange_animeTime[0])
				{
				}
				else if (tempAnime_cnt < equipChange_animeTime[1])
				{
					// tempAnime_jampObj.py is fixed-point and is divided by 10000. Example: 50000
					// places the row at 140 - 5 = 135. In the second half of the phase, any y
					// below 132 on screen is snapped back to 132.
					int py2 = 140 - tempAnime_jampObj.py / 10000;
					if (tempAnime_cnt - equipChange_animeTime[0] > (equipChange_animeTime[1] - equipChange_animeTime[0]) / 2 && py2 > 132)
					{
						py2 = 132;
					}
					Draw_paramEffect(g, px2, py2, 2, service_change.quality_, new int[] { py + 10 }, true, 21);
					Draw_paramEffect(g, px2, py2 + 17, 2, service_change.topic_, new int[] { py + 10 + 17 }, true, 21);
					Draw_paramEffect(g, px2, py2 + TYPE_TENANT_LVUP, 2, service_change.stockMax_, new int[] { py + 10 + TYPE_TENANT_LVUP }, true, 21);
				}
				else if (tempAnime_cnt < equipChange_animeTime[2])
				{
					Draw_paramEffect(g, px2, py, 0, service_change.quality_, null, true, 21);
					Draw_paramEffect(g, px2, py + 17, 0, service_change.topic_, null, true, 21);
					Draw_paramEffect(g, px2, py + TYPE_TENANT_LVUP, 0, service_change.stockMax_, null, true, 21);
				}
				else if (tempAnime_cnt < equipChange_animeTime[3])
				{
					Draw_paramEffect(g, px2, py, 0, service_change.quality_, null, true, 21);
					Draw_paramEffect(g, px2, py + 17, 0, service_change.topic_, null, true, 21);
					Draw_paramEffect(g, px2, py + TYPE_TENANT_LVUP, 0, service_change.stockMax_, null, true, 21);
				}
				else
				{
					Draw_paramEffect(g, px2, py, 0, service_change.quality_, null, true, 21);
					Draw_paramEffect(g, px2, py + 17, 0, service_change.topic_, null, true, 21);
					Draw_paramEffect(g, px2, py + TYPE_TENANT_LVUP, 0, service_change.stockMax_, null, true, 21);
				}
				// After threshold [4] a prompt sprite blinks. frame_ % 40 > 20 makes it visible
				// for 19 of every 40 frames.
				if (tempAnime_cnt >= equipChange_animeTime[4])
				{
					if (frame_ % 40 > 20)
					{
						apdat_.DrawSeb(g, 211, 181, apdat_.resCom2_.seb[TYPE_DEPART_POLICY_RANKUP], apdat_.resCom2_.img[TYPE_SERVICE_ONOFF], 0);
					}
				}
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_SERVICE_DEVELOP)
			{
				// Shows a progress bar while a new service is being developed, then the success or
				// failure result from p_data.flg_serviceDevelopSccess.
				apdat_.DrawWindow(g, 222, 155, 0, "ｻｰﾋﾞｽ導入");
				apdat_.DrawBox(g, 17, TYPE_EVENT_PROJECT_BUSINESS, 224, 195);
				int py = TYPE_EVENT_EXPAND;
				// The shop header repeats the floor, level and shop-number formatting of the
				// service list branch.
				py = TYPE_CLERK_INFO;
				g.SetColor(SC_WINDOW_BLACK);
				string floorStr = string.Empty;
				if (tenant.floor >= 5)
				{
					floorStr = string.Empty + (tenant.floor - 5 + 1);
				}
				else
				{
					floorStr = "B" + (5 - tenant.floor);
				}
				g.DrawString(floorStr + "F", 29f, py);
				g.DrawString(string.Empty + tenant.chip_tenant.name_, 53f, py);
				g.DrawImage(apdat_.resCom2_.img[17], 143f, py - 1);
				apdat_.DrawNumImage(g, 6, tenant.tenantData.tenant_lv + 1, 160, py, 0, 17);
				g.DrawString(LF(",+8"), StringUtil.Replace(LT("<0>号店"), string.Empty + (tenant.tenantData.number_shop + 1)), 215f, py, 4);
				py = 86;
				g.DrawImage(apdat_.resEvent_.img[7], 30f, py);
				int px3 = 88;
				int py3 = 109;
				int px2 = TYPE_TENANT_ALL - TYPE_TENANT_ALL * tenant.size_yoko[0] / 2;
				g.DrawImage(apdat_.resCom_.img[tenant.chip_tenant.img_], px3 + px2, py3);
				py = 151;
				g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_INCOME], 69f, py, 0, 0, 102, 10);
				// The progress value comes from RateConvert over tempAnime_cnt, with input range 0
				// to serviceDevelop_animeTime[0]-1 and output range 0 to 100. It is used as the
				// fill width inside the 102-px bar frame, drawn one pixel in.
				int ratevalue_ = GameUtil.RateConvert(tempAnime_cnt, 0, serviceDevelop_animeTime[0] - 1, 0, 100, true);
				g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_INCOME], 70f, py + 1, 1, 10, ratevalue_, 8);
				py = 173;
				// Timeline: before [1] a "developing" line. Between [1] and [2] blank. Until [3] a
				// short success or failure word. Until [4] blank. From [4] on, the full result
				// line.
				if (tempAnime_cnt < serviceDevelop_animeTime[1])
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("新サービスを開発中...", 120f, py, 2);
				}
				else if (tempAnime_cnt < serviceDevelop_animeTime[2])
				{
				}
				else if (tempAnime_cnt < serviceDevelop_animeTime[3])
				{
					g.SetColor(SC_WINDOW_BLACK);
					if (p_data.flg_serviceDevelopSccess)
					{
						g.DrawString("成功", 120f, py, 2);
					}
					else
					{
						g.DrawString("失敗…", 120f, py, 2);
					}
				}
				else if (tempAnime_cnt < serviceDevelop_animeTime[4])
				{
				}
				else
				{
					g.SetColor(SC_WINDOW_BLACK);
					if (p_data.flg_serviceDevelopSccess)
					{
						// The result line is centred from the summed width of the 18-px icon slot,
						// the service name, 12 px and TYPE_TENANT_INFO_2.
						px2 = 120 - (18 + font_.StringWidth(service_change.name_) + 12 + TYPE_TENANT_INFO_2) / 2;
						g.DrawImage(apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], px2, py - 2, 16 * (service_change.kind_ + 1), 0, 16, 16);
						px2 += 18;
						g.DrawString(service_change.name_, px2, py);
						px2 += font_.StringWidth(service_change.name_) + TYPE_DEPART_POLICY_RANKUP;
						// The trailing word is placed at a fixed x that differs by language, not
						// at the computed px2.
						if (Jp())
						{
							g.DrawString("習得!", 150f, py);
						}
						else
						{
							g.DrawString("added!", 160f, py);
						}
					}
					else
					{
						g.DrawString("失敗…", 120f, py, 2);
					}
					// The last element of serviceDevelop_animeTime, not index 4, starts the
					// blinking prompt. It matches [4] only when the array has exactly five
					// entries.
					if (tempAnime_cnt >= serviceDevelop_animeTime[serviceDevelop_animeTime.Length - 1])
					{
						if (frame_ % 40 > 20)
						{
							apdat_.DrawSeb(g, 212, 186, apdat_.resCom2_.seb[TYPE_DEPART_POLICY_RANKUP], apdat_.resCom2_.img[TYPE_SERVICE_ONOFF], 0);
						}
					}
				}
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_CUSTOMER_LIST)
			{
				// The title appends "page/3". page_ is zero-based, and three pages are assumed for
				// both the heading and the footer labels.
				string J_title = Language.TranslateText("お客リスト", true);
				apdat_.DrawWindow(g, 222, 206, 0, J_title + " " + (page_ + 1) + "/" + 3);
				apdat_.DrawBox(g, 17, TYPE_CUSTOMER_REGULAR_INFO_DEPART, 224, 203);
				int py = 0;
				py = 40;
				g.SetColor(SC_WINDOW_BLACK);
				if (page_ == 0)
				{
					g.DrawString("滞在中一覧", 120f, py, 2);
				}
				else if (page_ == 1)
				{
					g.DrawString("全地域お客数一覧", 120f, py, 2);
				}
				else if (page_ == 2)
				{
					g.DrawString("常連一覧", 120f, py, 2);
				}
				py = TYPE_AREA_TOP;
				data_kasa.Customer cusPara = null;
				// The grid has eight cells, two columns by four rows. The list index is
				// scrollValue_*2 + i, so scrollValue_ counts rows. Example: scroll 2, cell 5 gives
				// index 9, in column 1, row 2. Indices past customer_v.Size() become empty cells.
				for (int i = 0; i < 8; i++)
				{
					int px2 = i % 2;
					int py3 = i / 2;
					int idx_ = scrollValue_ * 2 + i;
					if (idx_ < customer_v.Size())
					{
						cusPara = (data_kasa.Customer)(customer_v.ElementAt(idx_));
					}
					else
					{
						cusPara = null;
					}
					g.SetColor(Graphics.GetColorOfRGB(206, 208, 232));
					g.DrawRect(20 + px2 * 100, py + py3 * TYPE_SKILL_ALL, 99f, 35f);
					// Colours for the left strip: empty, selected, then by regular_info 0 or 1.
					// Any other regular_info value keeps the outline colour set just above.
					if (cusPara == null)
					{
						g.SetColor(Graphics.GetColorOfRGB(177, 226, 244));
					}
					else if (select_ == scrollValue_ * 2 + i)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 149, 87));
					}
					else if (cusPara.regular_info == 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(110, 141, 152));
					}
					else if (cusPara.regular_info == 1)
					{
						g.SetColor(Graphics.GetColorOfRGB(177, 226, 244));
					}
					g.FillRect(20 + px2 * 100 + 2, py + py3 * TYPE_SKILL_ALL + 2, 18f, 33f);
					if (cusPara != null)
					{
						int pa = 0;
						if (select_ == scrollValue_ * 2 + i)
						{
							// The selected customer's sprite cycles frames 0 to 3, changing every
							// 3 frames. Example: frame_ 17 gives 5/3 = 1.
							int pm = (frame_ % 12) / 3;
							apdat_.DrawSeb(g, 20 + px2 * 100 + 3 + 7, py + py3 * TYPE_SKILL_ALL + 6 + 23, apdat_.resHuman_.seb[pa], apdat_.resHuman_.img[cusPara.imgId_], pm);
							if (cusPara.regular_info == 1)
							{
								g.DrawImage(apdat_.resCom2_.img[TYPE_CLERK_INFO], 20 + px2 * 100 + 3 + 7 - 8 + 7 * pa, py + py3 * TYPE_SKILL_ALL + 6 + 23 - TYPE_DEPART_POLICY_RANKUP);
							}
						}
						else
						{
							apdat_.DrawSeb(g, 20 + px2 * 100 + 3 + 7, py + py3 * TYPE_SKILL_ALL + 6 + 23, apdat_.resHuman_.seb[pa], apdat_.resHuman_.img[cusPara.imgId_], 0);
							if (cusPara.regular_info == 1)
							{
								g.DrawImage(apdat_.resCom2_.img[TYPE_CLERK_INFO], 20 + px2 * 100 + 3 + 7 - 8 + 7 * pa, py + py3 * TYPE_SKILL_ALL + 6 + 23 - TYPE_DEPART_POLICY_RANKUP);
							}
						}
						// A touch region is added only for filled cells. The ID is 131072 | index,
						// and the first cell gets a 10-px left margin.
						surface.GameView.AddTouch(g, 2, 20 + px2 * 100, py + py3 * TYPE_SKILL_ALL, 99, TYPE_TENANT_BONUS, 131072 | scrollValue_ * 2 + i, TouchOption.Create(16).Margin(((i == 0)) ? (10) : (0), 0, 0, 0));
					}
					if (select_ == scrollValue_ * 2 + i)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 217, 194));
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(240, 242, 251));
					}
					g.FillRect(20 + px2 * 100 + 2 + 18, py + py3 * TYPE_SKILL_ALL + 2, 79f, 33f);
					if (select_ == scrollValue_ * 2 + i)
					{
						apdat_.resCom2_.seb[0].Draw(g, px2 * 100 + 111, py + py3 * TYPE_SKILL_ALL + 10, apdat_.resCom2_.img, -1);
					}
					// This uses the same index check as the fetch, so cusPara is non-null here.
					// Only regulars (regular_info 1) show a name; others show just their number.
					if (idx_ < customer_v.Size())
					{
						g.SetColor(SC_WINDOW_GRAY);
						g.DrawString("No," + cusPara.id_, 20 + px2 * 100 + 23, py + py3 * TYPE_SKILL_ALL + 4);
						if (cusPara.regular_info == 1)
						{
							g.DrawString(cusPara.name_, 20 + px2 * 100 + 23, py + py3 * TYPE_SKILL_ALL + 20);
						}
					}
					if (cusPara != null && cusPara.flg_inRivalDepart)
					{
						g.DrawImage(apdat_.resCom2_.img[106], 20 + px2 * 100 + TYPE_DEPART_POLICY_RANKUP, py + py3 * TYPE_SKILL_ALL + 11);
					}
				}
				// Scrollbar on a 148-px track. ps is the last row index, from (Size+1)/2 rows, and
				// is raised to at least pt-1 = 3 so that four visible rows never exceed the total.
				// Example: 13 customers give 7 rows and ps 6. Thumb length is 4*148/7 = 84, and at
				// scroll 3 the top is po + 444/7 = po + 63.
				int pn = 224;
				int po = TYPE_CUSTOMER_ITIGEN_INFO_DEPART;
				int pp = 4;
				int pq = 148;
				int pr = scrollValue_;
				int ps = (customer_v.Size() + 1) / 2 - 1;
				int pt = 4;
				g.SetColor(Graphics.GetColorOfRGB(TYPE_CUSTOMER_REGULAR_INFO, 109, 163));
				g.FillRect(pn, po + 1, pp, pq - 2);
				if (ps < pt - 1) ps = pt - 1;
				if (ps < 0) ps = 0;
				int pu = po + pr * pq / (ps + 1);
				int pv = pt * pq / (ps + 1);
				if (pu + pv > po + pq) pv = pq - pu;
				// The scroll touch region is registered only when the computed thumb length is
				// positive. It passes the row count, the visible rows and the base ID.
				if (pv > 0)
				{
					surface.GameView.AddTouch(g, 14, pn - 3 + 3, po + 1, 4, po + pq - po - 2 + pt - 4, 262144, TouchOption.Create(new int[] { ps + 1, pt, 131072 }));
				}
				g.SetColor(Graphics.GetColorOfRGB(158, 163, 187));
				g.DrawLine(20f, py, 20f, 190f, 1f);
				g.DrawLine(120f, py, 120f, 190f, 1f);
				for (int i = 0; i < 4; i++)
				{
					g.DrawLine(20f, py + i * TYPE_SKILL_ALL, 219f, py + i * TYPE_SKILL_ALL, 1f);
				}
				// Logs the page number on every frame this branch draws.
				Log.Info("page : " + page_, null);
				py = 198 + 9;
				g.SetColor(SC_WINDOW_BLUE);
				if (page_ == 0)
				{
					g.DrawString(LF(",-30"), "滞在人数", 62f, py);
				}
				else if (page_ == 1)
				{
					g.DrawString(LF(",-30"), "全地域お客数", 62f, py);
				}
				else if (page_ == 2)
				{
					g.DrawString(LF(",-30"), "常連数 ", 62f, py);
				}
				g.DrawString(StringUtil.Replace(LT("<0>人"), string.Empty + (customer_v.Size())), 172f, py, 4);
				// The left and right page arrows bob outward by frame_ % 20 / 5, which gives 0 to
				// 3 px.
				surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, TYPE_DEPART_POLICY_EVENT_T, apdat_.resCom2_.seb[11], 3, 16);
				surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, TYPE_DEPART_POLICY_EVENT_T, apdat_.resCom2_.seb[11], 2, 18);
			}
			else if (type_ == TYPE_CUSTOMER_APART_LIST)
			{
				// Uses the same two-column grid and scrollbar as the customer list. Here a touch
				// region is added for every cell, including empty ones, and the footer shows the
				// area's num_regular instead of the list size.
				apdat_.DrawWindow(g, 222, 189, 0, "利用者一覧");
				apdat_.DrawBox(g, 17, TYPE_SKILL_GET, 224, 194);
				int py = TYPE_SERVICE_ONOFF;
				data_kasa.Customer cusPara = null;
				for (int i = 0; i < 8; i++)
				{
					int px2 = i % 2;
					int py3 = i / 2;
					int idx_ = scrollValue_ * 2 + i;
					if (idx_ < customer_v.Size())
					{
						cusPara = (data_kasa.Customer)(customer_v.ElementAt(idx_));
					}
					else
					{
						cusPara = null;
					}
					g.SetColor(Graphics.GetColorOfRGB(206, 208, 232));
					g.DrawRect(20 + px2 * 100, py + py3 * TYPE_SKILL_ALL, 99f, 35f);
					if (cusPara == null)
					{
						g.SetColor(Graphics.GetColorOfRGB(177, 226, 244));
					}
					else if (select_ == scrollValue_ * 2 + i)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 149, 87));
					}
					else if (cusPara.regular_info == 0)
					{
						g.SetColor(Graphics.GetColorOfRGB(110, 141, 152));
					}
					else if (cusPara.regular_info == 1)
					{
						g.SetColor(Graphics.GetColorOfRGB(177, 226, 244));
					}
					g.FillRect(20 + px2 * 100 + 2, py + py3 * TYPE_SKILL_ALL + 2, 18f, 33f);
					if (cusPara != null)
					{
						int pa = 0;
						if (select_ == scrollValue_ * 2 + i)
						{
							int pm = (frame_ % 12) / 3;
							apdat_.DrawSeb(g, 20 + px2 * 100 + 3 + 7, py + py3 * TYPE_SKILL_ALL + 6 + 23, apdat_.resHuman_.seb[pa], apdat_.resHuman_.img[cusPara.imgId_], pm);
							if (cusPara.regular_info == 1)
							{
								g.DrawImage(apdat_.resCom2_.img[TYPE_CLERK_INFO], 20 + px2 * 100 + 3 + 7 - 8 + 7 * pa, py + py3 * TYPE_SKILL_ALL + 6 + 23 - TYPE_DEPART_POLICY_RANKUP);
							}
						}
						else
						{
							apdat_.DrawSeb(g, 20 + px2 * 100 + 3 + 7, py + py3 * TYPE_SKILL_ALL + 6 + 23, apdat_.resHuman_.seb[pa], apdat_.resHuman_.img[cusPara.imgId_], 0);
							if (cusPara.regular_info == 1)
							{
								g.DrawImage(apdat_.resCom2_.img[TYPE_CLERK_INFO], 20 + px2 * 100 + 3 + 7 - 8 + 7 * pa, py + py3 * TYPE_SKILL_ALL + 6 + 23 - TYPE_DEPART_POLICY_RANKUP);
							}
						}
					}
					if (select_ == scrollValue_ * 2 + i)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 217, 194));
					}
					else
					{
						g.SetColor(Graphics.GetColorOfRGB(240, 242, 251));
					}
					g.FillRect(20 + px2 * 100 + 2 + 18, py + py3 * TYPE_SKILL_ALL + 2, 79f, 33f);
					if (select_ == scrollValue_ * 2 + i)
					{
						apdat_.resCom2_.seb[0].Draw(g, px2 * 100 + 111, py + py3 * TYPE_SKILL_ALL + 10, apdat_.resCom2_.img, -1);
					}
					if (idx_ < customer_v.Size())
					{
						g.SetColor(SC_WINDOW_GRAY);
						g.DrawString("No," + cusPara.id_, 20 + px2 * 100 + 23, py + py3 * TYPE_SKILL_ALL + 4);
						if (cusPara.regular_info == 1)
						{
							g.DrawString(cusPara.name_, 20 + px2 * 100 + 23, py + py3 * TYPE_SKILL_ALL + 20);
						}
					}
					if (cusPara != null && cusPara.flg_inRivalDepart)
					{
						g.DrawImage(apdat_.resCom2_.img[106], 20 + px2 * 100 + TYPE_DEPART_POLICY_RANKUP, py + py3 * TYPE_SKILL_ALL + 11);
					}
					surface.GameView.AddTouch(g, 2, 20 + px2 * 100, py + py3 * TYPE_SKILL_ALL, 99, TYPE_TENANT_BONUS, 131072 | scrollValue_ * 2 + i, TouchOption.Create(16).Margin(((i == 0)) ? (10) : (0), 0, 0, 0));
				}
				int pn = 224;
				int po = TYPE_CUSTOMER_ITIGEN_INFO_DEPART;
				int pp = 4;
				int pq = 148;
				int pr = scrollValue_;
				int ps = (customer_v.Size() + 1) / 2 - 1;
				int pt = 4;
				g.SetColor(Graphics.GetColorOfRGB(TYPE_CUSTOMER_REGULAR_INFO, 109, 163));
				g.FillRect(pn, po + 1, pp, pq - 2);
				if (ps < pt - 1) ps = pt - 1;
				if (ps < 0) ps = 0;
				int pu = po + pr * pq / (ps + 1);
				int pv = pt * pq / (ps + 1);
				if (pu + pv > po + pq) pv = pq - pu;
				if (pv > 0)
				{
					surface.GameView.AddTouch(g, 14, pn - 3 + 3, po + 1, 4, po + pq - po - 2 + pt - 4, 262144, TouchOption.Create(new int[] { ps + 1, pt, 131072 }));
				}
				g.SetColor(Graphics.GetColorOfRGB(158, 163, 187));
				g.DrawLine(20f, py, 20f, 190f, 1f);
				g.DrawLine(120f, py, 120f, 190f, 1f);
				for (int i = 0; i < 4; i++)
				{
					g.DrawLine(20f, py + i * TYPE_SKILL_ALL, 219f, py + i * TYPE_SKILL_ALL, 1f);
				}
				py = 198;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(LF(",-80"), "常連数 ", 138f, py);
				g.DrawString(StringUtil.Replace(LT("<0>人"), string.Empty + (apart_area.num_regular)), 209f, py, 4);
			}
			else if (type_ == TYPE_CUSTOMER_REGULAR_INFO || type_ == TYPE_CUSTOMER_REGULAR_INFO_DEPART)
			{
				// Detail window for customer_select: number, name, job_, its top three hobby_
				// kinds looked up in KIND_NAME, home area looked up by apartArea_id_, and visit
				// count. hobby_ needs at least three entries.
				apdat_.DrawWindow(g, 222, 151, 0, "常連情報");
				apdat_.DrawBox(g, 17, TYPE_AREA_RIVAL_INFO, 224, 175);
				int py = TYPE_AREA_CONST_SELECT;
				py += 10;
				g.SetColor(SC_WINDOW_GRAY);
				g.DrawString("No," + customer_select.id_, 140f, py);
				py += 16;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(string.Empty + customer_select.name_, 140f, py);
				py += 16;
				g.SetColor(SC_WINDOW_GRAY);
				g.DrawString("好きな系統", 39f, py);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(string.Empty + customer_select.job_, 140f, py);
				py += 17;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("1位", 27f, py);
				g.SetColor(SC_WINDOW_BLACK);
				data_kasa.ApartArea aa2 = apdat_.apart_area[customer_select.apartArea_id_];
				g.DrawString(LF("11,-20"), " " + aa2.name_, 122f, py + 7);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(data_kasa.TenantData.KIND_NAME[customer_select.hobby_[0]], 51f, py);
				g.DrawString(LF("11,+5"), "在住", 212f, py + 7, 4);
				py += 16;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("2位", 27f, py);
				g.DrawString("来店数", 122f, py + 9);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(data_kasa.TenantData.KIND_NAME[customer_select.hobby_[1]], 51f, py);
				g.DrawString(StringUtil.Replace(LT("<0>回"), string.Empty + (customer_select.num_comeDepart)), 212f, py + 9, 4);
				py += 16;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("3位", 27f, py);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(data_kasa.TenantData.KIND_NAME[customer_select.hobby_[2]], 51f, py);
				g.DrawImage(apdat_.resHuman_.img[customer_select.imgId_], 61f, 75f, 0, 0, 14, 23);
				g.DrawImage(apdat_.resCom2_.img[TYPE_CLERK_INFO], 60f, 74f);
				py = 178;
				// The plain variant has one close button, with ID 131072. The DEPART variant has
				// two commands with IDs 131072 and 131073, and select_ 0 or 1 picks which one is
				// highlighted.
				if (type_ == TYPE_CUSTOMER_REGULAR_INFO)
				{
					int next = TYPE_CUSTOMER_LIST;
					g.SetColor(SC_WINDOW_SELECT);
					g.FillRect(120 - (next >> 1), py, next, 17f);
					string J_command = "閉じる";
					int[] rects = DrawCommand(g, J_command, 120, py + 3, 2, false, 1, true);
					surface.GameView.AddTouch(g, 2, rects[0], rects[1], rects[2], rects[3], 131072, TouchOption.Create(2));
				}
				else if (type_ == TYPE_CUSTOMER_REGULAR_INFO_DEPART)
				{
					if (select_ == 0)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(53f, py - 2, 60f, 16f);
						apdat_.resCom2_.seb[0].Draw(g, 118f, py + 5, apdat_.resCom2_.img, -1);
					}
					string J_command = "追跡する";
					int[] rects = DrawCommand(g, J_command, TYPE_TWITTED, py, 2, false, 1, true);
					surface.GameView.AddTouch(g, 2, rects[0], rects[1], rects[2], rects[3], 131072, TouchOption.Create(2));
					if (select_ == 1)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(133f, py - 2, 60f, 16f);
						apdat_.resCom2_.seb[0].Draw(g, 198f, py + 5, apdat_.resCom2_.img, -1);
					}
					J_command = "話を聞く";
					rects = DrawCommand(g, J_command, 163, py, 2, false, 1, true);
					surface.GameView.AddTouch(g, 2, rects[0], rects[1], rects[2], rects[3], 131073, TouchOption.Create(2));
				}
			}
			else if (type_ == TYPE_CUSTOMER_ITIGEN_INFO || type_ == TYPE_CUSTOMER_ITIGEN_INFO_DEPART)
			{
				// Detail window for a one-time customer, with a centred hint line giving the visit
				// count at which the customer becomes a regular.
				apdat_.DrawWindow(g, 222, 151, 0, "一見情報");
				apdat_.DrawBox(g, 17, TYPE_AREA_RIVAL_INFO, 224, 175);
				apdat_.DrawBox2(g, TYPE_DEPART_POLICY_RANKUP, 91, 219, 140, 0);
				int py = TYPE_EVENT_NEWREGULAR;
				int px = 0;
				int value_ = 0;
				value_ = customer_select.toRegular_numCome[0];
				// Width = hint text + 8 px per digit of the count + 14 + TYPE_ADVERTISE. Example:
				// a count of 12 has two digits and adds 16 px. px then starts at 120 minus half of
				// that.
				int fullWidth_ = GetStringLength(g, customer_select.toRegular_hintParam) + java.lang.StringEx.Length(java.lang.JString.ValueOf(value_)) * 8 + 14 + TYPE_ADVERTISE;
				px = 120 - (fullWidth_ >> 1);
				g.SetColor(SC_WINDOW_GRAY);
				g.DrawString(LF("11,+3"), customer_select.toRegular_hintParam, px, py - 1);
				px += GetStringLength(g, customer_select.toRegular_hintParam) + 7;
				apdat_.DrawNumImage(g, 6, value_, px, py, 0, 17);
				px += java.lang.StringEx.Length(java.lang.JString.ValueOf(value_)) * 8 + 7;
				g.DrawString(LF("11,-3"), "で常連に変化", px, py - 1);
				textLay_.Draw(g, 32f, 101f);
				g.DrawImage(apdat_.resHuman_.img[customer_select.imgId_], 161f, 141f, 0, 0, 14, 23);
				g.DrawString(customer_select.job_, 65f, 150f);
				apdat_.resCom2_.seb[16].DrawFrame(g, 159f, 137f, apdat_.resCom2_.img, 4, -1);
				string J_command = "閉じる";
				if (type_ == TYPE_CUSTOMER_ITIGEN_INFO_DEPART)
				{
					J_command = "追跡する";
				}
				py = 178;
				// The button width is 6 px per byte of the label, as returned by
				// StringEx.GetBytes, plus 14. The DEPART variant only changes the label text.
				int next = java.lang.StringEx.GetBytes(J_command).Length * 6 + 14;
				g.SetColor(SC_WINDOW_SELECT);
				g.FillRect(120 - (next >> 1), py, next, 17f);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(J_command, 120f, py + 3, 2);
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_AREA_TOP)
			{
				Draw_areaTop(g);
			}
			else if (type_ == TYPE_AREA_TOP2)
			{
				// Any exception thrown by Draw_areaTop2 is caught and discarded, so the frame
				// continues with whatever had already been drawn.
				try
				{
					Draw_areaTop2(g);
				}
				catch (Exception)
				{
				}
			}
			else if (type_ == TYPE_AREA_ATTRACT)
			{
				// Writes apart_area from value1_ on every draw. The text below and any later
				// reader of apart_area see this area.
				apart_area = apdat_.apart_area[value1_];

				apdat_.DrawWindow(g, 222, 151, 0, "施設を誘致");
				apdat_.DrawBox(g, 17, TYPE_AREA_RIVAL_INFO, 224, 175);
				int py = 141;
				// The clip height comes from RateConvert over frame_, so the two message lines are
				// revealed progressively from the top.
				int px = GameUtil.RateConvert(frame_, 5, TYPE_CUSTOMER_LIST, 0, TYPE_SPFLOOR_DICTIONARY_TBUY, true);
				g.SetClip(0f, py, 240f, px);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(apart_area.name_, 120f, py, 2);
				py += 16;
				g.DrawString("を誘致しました。", 120f, py, 2);
				g.ClearClip();
				// The close button is drawn only from frame 60 on. No touch region is added for it
				// here.
				if (frame_ >= 60)
				{
					py = 176;
					g.SetColor(SC_WINDOW_SELECT);
					g.FillRect(93f, py, 54f, 17f);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("閉じる", 120f, py + 3, 2);
				}
				Draw_miniC(g, 0, TYPE_SERVICE_INTRODUCE);
				Draw_miniC(g, 1, TYPE_AREA_RIVAL_INFO);
				Draw_miniC(g, 2, 175);
				Draw_miniC(g, 3, 195);
				g.DrawImage(apdat_.resArea_.img[0], 94f, 70f, 0, 8, TYPE_CUSTOMER_REGULAR_INFO, TYPE_CLERK_SELECT_INFO);
			}
			else if (type_ == TYPE_AREA_INVEST_INFO)
			{
			}
			else if (type_ == 60)
			{
				// Shows a fixed confirmation message for the extra investment, with no button or
				// touch region.
				apdat_.DrawWindow(g, 221, 99, 0, "追加投資");
				apdat_.DrawBox(g, 18, 90, 224, 149);
				int py = 114;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("500万追加で投資しました。", 120f, py, 2);
			}
			else
			{
				// Every type_ not matched above is drawn by _draw9.
				_draw9(g);
			}
		}
	}
}

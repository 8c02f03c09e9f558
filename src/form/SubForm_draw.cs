/*
 * Draws several SubForm panels onto a Graphics, and type_ picks which one: a tenant's skill-equip
 * slot list, an animated before/after comparison of its parameters after an equip change, a shop
 * top menu, a scrollable tenant purchase list, a special-floor purchase list, a fixed
 * skill-obtained notice and a service-introduction dialog. _draw7 draws two of these types itself
 * and passes every other type to _draw2. _draw2 in turn passes types it does not handle, apart
 * from TYPE_SKILL_SELL and 40, on to _draw8. The methods read shared form state such as type_,
 * select_, scrollValue_, tenant, tempAnime_cnt and frame_. Some of them also write it: _draw2
 * resets the scroll on value_reset, may lower select_ and sets huwatype_. Touch regions are
 * registered through GameView.AddTouch while drawing, so they are rebuilt on every draw.
 */
using data_kasa;
using java.lang;
using java.util;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using surface;
using kairo.unity;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Handles TYPE_SKILL_EQUIP and TYPE_SKILL_EQUIPCHANGE and delegates every other type to
		/// _draw2; err_line is set after whichever path ran.
		/// </summary>
		private void _draw7(Graphics g)
		{
			if (type_ == TYPE_SKILL_EQUIP)
			{
				apdat_.DrawWindow(g, 222, 170, 0, "ｽｷﾙ装備");
				apdat_.DrawBox(g, 17, TYPE_EVENT_NEWCUSTOMER, 224, 168);
				TenantData tenantData = tenant.tenantData;
				int num = TYPE_AREA_INVEST_INFO;
				g.SetColor(SC_WINDOW_BLACK);
				string str = "";
				// Floor indices 5 and up count upward from 1F: floor 5 gives "1F" and floor 7
				// gives "3F". Lower indices get a B prefix: floor 4 gives "B1F" and floor 2 gives
				// "B3F".
				if (tenant.floor >= 5)
				{
					str = JString.ValueOf(tenant.floor - 5 + 1);
				}
				else
				{
					str = "B" + JString.ValueOf(5 - tenant.floor);
				}
				g.DrawString(str + "F", 29f, num);
				g.DrawString(string.Concat(tenant.chip_tenant.name_), 53f, num);
				g.DrawImage(apdat_.resCom2_.img[17], 143f, (num - 1));
				apdat_.DrawNumImage(g, 6, tenantData.tenant_lv + 1, 160, num, 0, 17);
				g.DrawString(StringUtil.Replace(MyFormBase.LT("<0>号店"), JString.ValueOf(tenant.tenantData.number_shop + 1)), 215f, num, 4);
				int num2 = TYPE_TWITTED;
				// Slots are laid out in columns of five. i / 5 adds 100 px per column and i % 5
				// adds 16 px per row, so slot 7 lands in column 1 (+100) at row 2 (+32).
				for (int i = 0; i < tenantData.num_serviceEquip; i++)
				{
					// A service_id of -1 marks an empty slot and draws the icon cell at source x
					// 0. A filled slot uses source x 16 * (kind_ + 1), so kind_ 2 reads from x 48.
					if (tenantData.service_id[i] == -1)
					{
						g.DrawImage(apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], TYPE_DEPART_POLICY_RANKUP + i / 5 * 100, (num2 + i % 5 * 16 - 2), 0, 0, 16, 16);
					}
					else
					{
						g.DrawImage(apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], TYPE_DEPART_POLICY_RANKUP + i / 5 * 100, (num2 + i % 5 * 16 - 2), 16 * (apdat_.service[tenantData.service_id[i]].kind_ + 1), 0, 16, 16);
					}
					if (i == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(40 + i / 5 * 100, (num2 + i % 5 * 16 - 2), 80, 17);
					}
					if (tenantData.service_id[i] == -1)
					{
						g.SetColor(SC_WINDOW_GRAY);
						g.DrawString("装備無し", TYPE_SKILL_GET + i / 5 * 100, (num2 + i % 5 * 16));
					}
					else
					{
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(apdat_.service[tenantData.service_id[i]].name_, TYPE_SKILL_GET + i / 5 * 100, (num2 + i % 5 * 16));
					}
				}
				// The cursor uses the same column and row arithmetic as the slots, so it follows
				// select_ across both columns.
				apdat_.resCom2_.seb[0].Draw(g, 122 + select_ / 5 * 100, (num2 + 6 + select_ % 5 * 16), apdat_.resCom2_.img, -1);
				// num2 is reused as the y of the detail area under the list.
				num2 = 172;
				// A filled selected slot shows the service's explanation and its quality, topic
				// and stock values. An empty slot inside the equip count shows a prompt to press
				// the confirm key.
				if (tenantData.service_id[select_] != -1)
				{
					int num3 = tenantData.service_id[select_];
					Service service = apdat_.service[num3];
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(service.explain_, 120f, num2, 2);
					num2 += 17;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("品質", 14f, num2);
					g.DrawString("話題", 85f, num2);
					g.DrawString("在庫", 156f, num2);
					g.SetColor(SC_WINDOW_BLACK);
					Draw_equipParam(g, TYPE_EVENT_EXPAND, num2 + 1, service.quality_);
					Draw_equipParam(g, 144, num2 + 1, service.topic_);
					Draw_equipParam(g, 227, num2 + 1, service.stockMax_);
				}
				else if (tenantData.service_id[select_] == -1 && select_ < tenantData.num_serviceEquip)
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("決定ｷｰで装備を追加します。", 120f, num2, 2);
				}
			}
			else if (type_ == TYPE_SKILL_EQUIPCHANGE)
			{
				apdat_.DrawWindow(g, 222, 145, 0, "装備変更");
				apdat_.DrawBox(g, 17, TYPE_CLERK_INFO, 224, 189);
				int num4 = TYPE_EVENT_EXPAND;
				Service service2 = service_change;
				Service service3 = serviceSelect_equip;
				// The four entries of itemSub are used below as the changes to quality, topic,
				// stock max and upkeep, in that order.
				int[] itemSub = GetItemSub(service2, service3);
				// Centres the icon + name + suffix line on x 120. Its width is a 19 px icon
				// advance, 6 px per name byte, a 9 px gap and 60 px for the suffix. An 8-byte name
				// gives 19+48+9+60 = 136, so drawing starts at x 52.
				int num5 = 19 + StringEx.GetBytes(service2.name_).Length * 6 + 9 + 60;
				int num6 = 120 - num5 / 2;
				g.DrawImage(apdat_.resCom2_.img[TYPE_DEPART_POLICY_RANKUP], num6, num4, 16 * (service2.kind_ + 1), 0, 16, 16);
				num6 += 19;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(service2.name_, num6, num4 + 3);
				num6 += StringEx.GetBytes(service2.name_).Length * 6 + 9;
				g.DrawString("を装備した", num6, num4 + 3);
				int num7 = 88;
				int num8 = 93;
				// The tenant image is clipped to 64x32 and shifted by an offset that depends on
				// size_yoko[0]; ClearClip must follow, or later drawing stays clipped.
				g.SetClip(num7, num8, 64, 32);
				num6 = TYPE_TENANT_ALL - TYPE_TENANT_ALL * tenant.size_yoko[0] / 2;
				g.DrawImage(apdat_.resCom_.img[tenant.chip_tenant.img_], num7 + num6, num8);
				g.ClearClip();
				num6 = TYPE_TENANT_BONUS;
				num4 = 130;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("品質", num6, num4, 2);
				g.DrawString("話題", num6, num4 + 18, 2);
				g.DrawString("在庫", num6 + 101, num4, 2);
				g.DrawString("維持費", num6 + 101, num4 + 18, 2);
				num4 = 130;
				int num9 = num6 + 12 + 3 + TYPE_DEPART_POLICY_RANKUP;
				int num10 = num6 + 101 + 18 + 3 + TYPE_DEPART_POLICY_RANKUP;
				// The base values animate in three phases against equipChange_animeTime[2] and
				// [3]. Before [2] they show the current values. Between [2] and [3], mode 3
				// receives elapsed time, phase length and target, where the target is GetX(false)
				// plus the itemSub change, passed through ClampMax with 999. After [3] the target
				// alone is shown.
				if (tempAnime_cnt < equipChange_animeTime[2])
				{
					Draw_paramEffect(g, num9, num4, 0, tenant.tenantData.GetQuality(), null);
					Draw_paramEffect(g, num9, num4 + 18, 0, tenant.tenantData.GetTopic(), null);
					Draw_paramEffect(g, num10, num4, 0, tenant.tenantData.GetStock_max(), null);
					Draw_paramEffect(g, num10, num4 + 18, 0, tenant.tenantData.GetUpkeep(), null);
				}
				else if (tempAnime_cnt < equipChange_animeTime[3])
				{
					// Progress inside the phase: with times 30 and 60 and a counter of 45, num11
					// is 15 out of num12 = 30.
					int num11 = tempAnime_cnt - equipChange_animeTime[2];
					int num12 = equipChange_animeTime[3] - equipChange_animeTime[2];
					Draw_paramEffect(g, num9, num4, 3, tenant.tenantData.GetQuality(), new int[]{num11, num12, AppData.ClampMax(tenant.tenantData.GetQuality(false) + itemSub[0], 999)});
					Draw_paramEffect(g, num9, num4 + 18, 3, tenant.tenantData.GetTopic(), new int[]{num11, num12, AppData.ClampMax(tenant.tenantData.GetTopic(false) + itemSub[1], 999)});
					Draw_paramEffect(g, num10, num4, 3, tenant.tenantData.GetStock_max(), new int[]{num11, num12, AppData.ClampMax(tenant.tenantData.GetStock_max(false) + itemSub[2], 999)});
					Draw_paramEffect(g, num10, num4 + 18, 3, tenant.tenantData.GetUpkeep(), new int[]{num11, num12, AppData.ClampMax(tenant.tenantData.GetUpkeep(false) + itemSub[3], 999)});
				}
				else
				{
					Draw_paramEffect(g, num9, num4, 0, AppData.ClampMax(tenant.tenantData.GetQuality(false) + itemSub[0], 999), null);
					Draw_paramEffect(g, num9, num4 + 18, 0, AppData.ClampMax(tenant.tenantData.GetTopic(false) + itemSub[1], 999), null);
					Draw_paramEffect(g, num10, num4, 0, AppData.ClampMax(tenant.tenantData.GetStock_max(false) + itemSub[2], 999), null);
					Draw_paramEffect(g, num10, num4 + 18, 0, AppData.ClampMax(tenant.tenantData.GetUpkeep(false) + itemSub[3], 999), null);
				}
				num4 = 130;
				// The change column sits 3 + TYPE_DEPART_POLICY_RANKUP px further right than the
				// value column for each of the two column pairs.
				int num13 = num6 + 12 + 3 + TYPE_DEPART_POLICY_RANKUP + 3 + TYPE_DEPART_POLICY_RANKUP;
				int num14 = num6 + 101 + 18 + 3 + TYPE_DEPART_POLICY_RANKUP + 3 + TYPE_DEPART_POLICY_RANKUP;
				// Nothing is drawn for the changes before equipChange_animeTime[0]. From [0] to
				// [1] they move with tempAnime_jampObj; the later phases draw them fixed at row y
				// 130.
				if (tempAnime_cnt < equipChange_animeTime[0])
				{
				}
				else if (tempAnime_cnt < equipChange_animeTime[1])
				{
					// The y comes from the jump object's py scaled down by 10000. Once more than
					// half the phase has passed, y is capped at 130 so the value settles no lower
					// than its row.
					int num15 = 138 - tempAnime_jampObj.py / 10000;
					if (tempAnime_cnt - equipChange_animeTime[0] > (equipChange_animeTime[1] - equipChange_animeTime[0]) / 2 && num15 > 130)
					{
						num15 = 130;
					}
					Draw_paramEffect(g, num13, num15, 2, itemSub[0], new int[]{num4 + 10}, true, 21);
					Draw_paramEffect(g, num13, num15 + 18, 2, itemSub[1], new int[]{num4 + 10 + 18}, true, 21);
					Draw_paramEffect(g, num14, num15, 2, itemSub[2], new int[]{num4 + 10}, true, 21);
					Draw_paramEffect(g, num14, num15 + 18, 2, itemSub[3], new int[]{num4 + 10 + 18}, true, 21);
				}
				else if (tempAnime_cnt < equipChange_animeTime[2])
				{
					Draw_paramEffect(g, num13, num4, 0, itemSub[0], null, true, 21);
					Draw_paramEffect(g, num13, num4 + 18, 0, itemSub[1], null, true, 21);
					Draw_paramEffect(g, num14, num4, 0, itemSub[2], null, true, 21);
					Draw_paramEffect(g, num14, num4 + 18, 0, itemSub[3], null, true, 21);
				}
				else if (tempAnime_cnt < equipChange_animeTime[3])
				{
					Draw_paramEffect(g, num13, num4, 0, itemSub[0], null, true, 21);
					Draw_paramEffect(g, num13, num4 + 18, 0, itemSub[1], null, true, 21);
					Draw_paramEffect(g, num14, num4, 0, itemSub[2], null, true, 21);
					Draw_paramEffect(g, num14, num4 + 18, 0, itemSub[3], null, true, 21);
				}
				else
				{
					Draw_paramEffect(g, num13, num4, 0, itemSub[0], null, true, 21);
					Draw_paramEffect(g, num13, num4 + 18, 0, itemSub[1], null, true, 21);
					Draw_paramEffect(g, num14, num4, 0, itemSub[2], null, true, 21);
					Draw_paramEffect(g, num14, num4 + 18, 0, itemSub[3], null, true, 21);
				}
				// After equipChange_animeTime[4] the prompt sprite blinks: frame_ % 40 > 20 holds
				// for 19 of every 40 frames (21 to 39).
				if (tempAnime_cnt >= equipChange_animeTime[4] && frame_ % 40 > 20)
				{
					apdat_.DrawSeb(g, 211, 181, apdat_.resCom2_.seb[TYPE_DEPART_POLICY_RANKUP], apdat_.resCom2_.img[TYPE_SERVICE_ONOFF], 0);
				}
			}
			else
			{
				_draw2(g);
			}
			err_line = 299;
		}
		/// <summary>
		/// Handles the shop panels, the skill notice and the service-introduction dialog. The font
		/// is read once here, and only the introduction text centring uses it.
		/// </summary>
		private void _draw2(Graphics g)
		{
			Font font = g.GetFont(null);
			if (type_ == TYPE_SKILL_BUY_TOP)
			{
				apdat_.DrawWindow(g, 210, 151, 0, "ﾊﾟﾝﾌﾟｷﾝ商会");
				apdat_.DrawBox(g, 20, 84, 222, 193);
				int num = TYPE_SKILL_EQUIP;
				num = TYPE_CLERK_INFO;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("パンプキン商会", 120f, num, 2);
				g.DrawImage(apdat_.resCom2_.img[101], 48f, (num - 3), 16, 0, 16, 19);
				num = 91;
				int num2 = 0;
				// Four menu rows are spaced TYPE_DEPART_POLICY_RANKUP px apart. The selected row
				// gets the highlight, black text and the cursor; the other rows get blue text.
				while (num2 < 4)
				{
					g.SetColor(Graphics.GetColorOfRGB(215, 205, 227));
					g.DrawRect(34f, (num + TYPE_DEPART_POLICY_RANKUP * num2), 176f, 22f);
					g.SetColor(Graphics.GetColorOfRGB(239, 232, 248));
					g.FillRect(35f, (num + 1 + TYPE_DEPART_POLICY_RANKUP * num2), 175f, 21f);
					if (num2 == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(70f, (num + 3 + TYPE_DEPART_POLICY_RANKUP * num2), 100f, 17f);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(SKILLBUYTOP_ELEMENTNAME[num2], 120f, (num + 6 + TYPE_DEPART_POLICY_RANKUP * num2), 2);
						apdat_.resCom2_.seb[0].Draw(g, 175f, (num + 11 + TYPE_DEPART_POLICY_RANKUP * num2), apdat_.resCom2_.img, -1);
					}
					else
					{
						g.SetColor(SC_WINDOW_BLUE);
						g.DrawString(SKILLBUYTOP_ELEMENTNAME[num2], 120f, (num + 6 + TYPE_DEPART_POLICY_RANKUP * num2), 2);
					}
					num2++;
				}
			}
			else if (type_ == 40)
			{
			}
			else if (type_ == TYPE_SKILL_BUY_TENANT)
			{
				apdat_.DrawWindow(g, 222, 200, 0, "ﾊﾟﾝﾌﾟｷﾝ商会");
				apdat_.DrawBox(g, 17, TYPE_CUSTOMER_ITIGEN_INFO, 224, 201);
				int x;
				int num3;
				int num4;
				string text = "";
				num3 = TYPE_SKILL_BUY_TENANT;
				g.SetColor(SC_WINDOW_BLACK);
				// The width is TYPE_SKILL_SELL plus 8 px per character of text. text is empty
				// here, so the "current" label, heart icon and count are centred on that width
				// alone.
				num4 = TYPE_SKILL_SELL + StringEx.Length(text) * 8;
				x = 120 - num4 / 2;
				g.DrawString(LF(",-20"), "現在", (float)x, (float)num3);
				x += TYPE_SPFLOOR_DICTIONARY;
				g.DrawImage(apdat_.resCom2_.img[14], x, (num3 - 2), 0, 0, 15, 15);
				x += 18;
				apdat_.DrawNumImage(g, 6, p_data.num_heart, x, num3 + 1);
				// value_reset is one-shot: the first draw after it is set returns the scroll and
				// selection to the top, then clears the flag.
				if (value_reset)
				{
					scrollValue_ = 0;
					select_ = 0;
					value_reset = false;
				}
				x = TYPE_TENANT_INFO_2;
				num3 = TYPE_AREA_ATTRACT;
				// Up to four rows are drawn, starting at model element scrollValue_. The loop
				// stops early when the model runs out, so a short list leaves blank rows.
				for (int i = 0; i < 4; i++)
				{
					int num5 = scrollValue_ + i;
					if (num5 >= model_v.Size())
					{
						break;
					}
					ChipModel chipModel = (ChipModel)model_v.ElementAt(num5);
					if (i == select_ - scrollValue_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(x + TYPE_AREA_BATTLE, num3 + TYPE_TENANT_BONUS * i, 83, 15);
					}
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(chipModel.name_, x + TYPE_AREA_BATTLE + 3, num3 + TYPE_TENANT_BONUS * i + 1);
					int size_yoko_ = chipModel.size_yoko_;
					// The image offset shrinks as size_yoko_ grows and is clamped at 0, so a wide
					// image starts at the left edge of the 64x32 clip pushed just below.
					int num6 = TYPE_TENANT_ALL - TYPE_TENANT_ALL * size_yoko_ / 2;
					if (num6 < 0)
					{
						num6 = 0;
					}
					int num7 = 0;
					g.ClipRect(x, num3 + TYPE_TENANT_BONUS * i, 64, 32, true);
					g.DrawImage(apdat_.resCom_.img[chipModel.img_], x + num6, num3 + num7 + TYPE_TENANT_BONUS * i);
					g.PopClip();
					// The size badge row is picked by source y 11 * (size_yoko_ - 1): size 1 reads
					// row 0 and size 3 reads y 22.
					g.DrawImage(apdat_.resCom2_.img[TYPE_DEPART_POLICY_EVENT_T], x - 4, num3 + 22 + TYPE_TENANT_BONUS * i, 0, 11 * (chipModel.size_yoko_ - 1), TYPE_DEPART_POLICY_RANKUP, 11);
					bool flag4 = false;
					// Tenants whose id_ appears in AppData.shareBlockTenantID show a share status
					// instead of a price. A nonzero sysSave_.ints[16] gives the acquired label;
					// zero gives the share prompt.
					for (int j = 0; j < AppData.shareBlockTenantID.Length; j++)
					{
						if (AppData.shareBlockTenantID[j] == chipModel.id_)
						{
							flag4 = true;
						}
					}
					if (flag4)
					{
						if (apdat_.sysSave_.ints[16] != 0)
						{
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString2(Language.Japanese() ? "[シェア済]" : "[ OK ]", x + 184 + 3, num3 + TYPE_TENANT_BONUS * i + 1, 4);
							if (Language.Japanese())
							{
								g.DrawString2("無料で購入できます。", x + TYPE_AREA_BATTLE + 3, num3 + TYPE_TENANT_BONUS * i + 18);
							}
							else
							{
								TextLayout.Draw(g, "You can get the shop for free.", x + TYPE_AREA_BATTLE + 3, num3 + TYPE_TENANT_BONUS * i + 18, 120, 16, SC_WINDOW_BLUE, 6, TYPE_TENANT_LVUP);
							}
						}
						else
						{
							g.SetColor(Graphics.GetColorOfRGB(255, 192, 128));
							g.DrawString2(Language.Japanese() ? "シェアするとGET!" : "Let's share to get it. ", x + TYPE_AREA_BATTLE + 3, num3 + TYPE_TENANT_BONUS * i + 18);
						}
					}
					else
					{
						g.DrawImage(apdat_.resCom2_.img[14], x + 148, num3 + 17 + TYPE_TENANT_BONUS * i, 0, 0, 15, 15);
						// The price number style depends on whether p_data.num_heart covers
						// buy_price_: style 6 when it does, TYPE_DEPART_POLICY_EVENT_T when it
						// does not.
						if (p_data.num_heart >= chipModel.buy_price_)
						{
							apdat_.DrawNumImage(g, 6, chipModel.buy_price_, x + 188, num3 + 19 + 1 + TYPE_TENANT_BONUS * i, 0, 4);
						}
						else
						{
							apdat_.DrawNumImage(g, TYPE_DEPART_POLICY_EVENT_T, chipModel.buy_price_, x + 188, num3 + 19 + 1 + TYPE_TENANT_BONUS * i, 0, 4);
						}
					}
					// Separator lines are drawn between rows only, so none is drawn after the
					// fourth visible row.
					if (i != 3)
					{
						g.SetColor(Graphics.GetColorOfRGB(185, 229, 245));
						g.DrawLine(18f, (num3 + TYPE_TENANT_BONUS * i + TYPE_TENANT_ALL + 1), 222f, (num3 + TYPE_TENANT_BONUS * i + TYPE_TENANT_ALL + 1), 1f);
					}
					huwatype_ = TYPE_SKILL_BUY_TENANT;
					// The touch id ORs 131072 (bit 17) with the absolute element index, so element
					// 5 registers as 131077 whatever the scroll position.
					GameView.AddTouch(g, 11, x + TYPE_AREA_CONST_SELECT, num3 + TYPE_TENANT_BONUS * i, 85, 16, 131072 | (scrollValue_ + i), TouchOption.Create(16).Margin(x + TYPE_SERVICE_INTRODUCE, 123 - num3 - TYPE_AREA_BATTLE + TYPE_SERVICE_INTRODUCE2, 1, 19));
				}
				int x2 = 225;
				int num11 = TYPE_AREA_TOP;
				// The scrollbar gets the scroll position, the last element index and four visible
				// rows.
				apdat_.DrawVerticalScroll2(g, x2, num11, 4, 144, scrollValue_, model_v.Size() - 1, 4);
				num3 = 204;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("どの店舗を導入しますか", 64f, num3);
				g.DrawImage(apdat_.resCom2_.img[102], 35f, (num3 - 3), 18, 0, 18, 18);
				// The cursor y comes from the selected row's position inside the visible window,
				// not its absolute index.
				int num12 = select_ - scrollValue_;
				apdat_.resCom2_.seb[0].Draw(g, 181f, (TYPE_AREA_BATTLE + num12 * TYPE_TENANT_BONUS), apdat_.resCom2_.img, -1);
			}
			else if (type_ == TYPE_SKILL_BUY_SECRET)
			{
				apdat_.DrawWindow(g, 222, 136, 0, "ﾊﾟﾝﾌﾟｷﾝ商会");
				apdat_.DrawBox(g, 17, 89, 224, 184);
				int num3 = TYPE_EVENT_NEWREGULAR;
				g.DrawImage(apdat_.resCom2_.img[102], 20f, (num3 - 5), 18, 0, 18, 19);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("名称", 56f, num3);
				g.DrawString("価格", 175f, num3);
				int y = 98;
				// The special-floor list shows up to five 16 px rows from y 98, taken from
				// service_v starting at scrollValue_.
				for (int i = 0; i < 5; i++)
				{
					int num13 = scrollValue_ + i;
					if (num13 >= service_v.Size())
					{
						break;
					}
					SpFloor spFloor = (SpFloor)service_v.ElementAt(num13);
					g.DrawImage(apdat_.resCom2_.img[TYPE_AREA_INVEST_INFO], 28f, (y + i * 16 - 2));
					if (i == select_ - scrollValue_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(44f, (y + i * 16 - 2), 175f, 16f);
					}
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(spFloor.name_, 50f, (y + i * 16));
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(MyFormBase.YEN("万", spFloor.buy_price_), 207f, (y + i * 16), 4);
					int num14 = 16;
					GameView.AddTouch(g, 11, TYPE_SKILL_GET, y + num14 * i - 2, 176, num14, 131072 | (scrollValue_ + i), TouchOption.Create(16).Margin(0, 0, 0, 0));
					// An out-of-range select_ is pulled back to the last element. This check sits
					// inside the loop, so it only runs when at least one row was drawn.
					if (select_ >= service_v.Size())
					{
						select_ = service_v.Size() - 1;
					}
				}
				int x3 = 225;
				int y2 = 91;
				int num16 = 5;
				// After both adjustments num17 equals service_v.Size() in every case. Above 5 and
				// below 5 take the size directly, and at exactly 5 the initial value already
				// matches.
				int num17 = num16;
				if (service_v.Size() > num17)
				{
					num17 = service_v.Size();
				}
				if (service_v.Size() < num16)
				{
					num17 = service_v.Size();
				}
				int num19 = 91;
				// Registers the scroll strip as touch type 12 with id 262144. Its height works out
				// to num19 - 1 = 90, and the options carry the total, the visible count 5 and
				// 131072.
				GameView.AddTouch(g, 12, x3 - 3 + 4, (y2 + 1), 2, (y2 + num19 - y2 - 2 + 5 - 4), 262144, TouchOption.Create(new int[] { num17, num16, 131072 }));
				int num21 = select_ - scrollValue_;
				apdat_.resCom2_.seb[0].Draw(g, 220f, (103 + num21 * 16), apdat_.resCom2_.img, -1);
			}
			else if (type_ != TYPE_SKILL_SELL)
			{
				// TYPE_SKILL_SELL falls through this whole branch and draws nothing.
				if (type_ == TYPE_SKILL_GET)
				{
					apdat_.DrawWindow(g, 222, 128, 0, "ｽｷﾙ入手");
					apdat_.DrawBox(g, 17, TYPE_EVENT_NEWREGULAR_BONUS, 224, 181);
					int num3 = 86;
					// The notice lists four fixed names, each with a count of 1, next to plain
					// coloured squares instead of icons.
					string[] array = new string[]
					{
						"J_POP有線放送",
						"店員の名札表示",
						"ｽﾎﾟｰﾂ根性教育",
						"夢見がちの心"
					};
					int[] array2 = new int[]
					{
						1,
						1,
						1,
						1
					};
					for (int i = 0; i < 4; i++)
					{
						g.SetColor(Graphics.GetColorOfRGB(TYPE_CUSTOMER_APART_LIST, 255, 112));
						g.FillRect(51f, (num3 + i * 16 - 2), 15f, 15f);
						g.SetColor(Graphics.GetColorOfRGB(0, TYPE_MONTH_RANKUP, 112));
						g.DrawRect(51f, (num3 + i * 16 - 2), 15f, 15f);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(array[i], 74f, (num3 + i * 16));
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(array2[i] + "個", 187f, (num3 + i * 16), 4);
					}
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("を手にいれました。", 120f, 164f, 2);
				}
				else if (type_ == TYPE_SERVICE_INTRODUCE || type_ == TYPE_SERVICE_INTRODUCE2)
				{
					apdat_.DrawWindow(g, 222, 155, 0, "ｻｰﾋﾞｽ導入");
					apdat_.DrawBox(g, 17, TYPE_EVENT_PROJECT_BUSINESS, 224, 177);
					apdat_.DrawBox2(g, 21, 85, 218, 137, 0);
					TenantData tenantData = tenant.tenantData;
					apdat_.resCom2_.seb[16].DrawFrame(g, 176f, 134f, apdat_.resCom2_.img, 4, -1);
					int num21 = TYPE_CLERK_INFO;
					g.SetColor(SC_WINDOW_BLACK);
					string text = "";
					// Same floor labelling as the skill-equip panel: index 5 gives "1F" and index
					// 4 gives "B1F".
					if (tenant.floor >= 5)
					{
						text = JString.ValueOf(tenant.floor - 5 + 1);
					}
					else
					{
						text = "B" + JString.ValueOf(5 - tenant.floor);
					}
					g.DrawString(text + "F", 29f, num21);
					g.DrawString(string.Concat(tenant.chip_tenant.name_), 53f, num21);
					g.DrawImage(apdat_.resCom2_.img[17], 143f, (num21 - 1));
					apdat_.DrawNumImage(g, 6, tenantData.tenant_lv + 1, 160, num21, 0, 17);
					g.DrawString(LF(",+8"), StringUtil.Replace(MyFormBase.LT("<0>号店"), JString.ValueOf(tenant.tenantData.number_shop + 1)), 215f, num21, 4);
					int num22 = 146;
					int num23 = 139;
					g.SetClip(num22, num23, 64, 32);
					int num24 = TYPE_TENANT_ALL - TYPE_TENANT_ALL * tenant.size_yoko[0] / 2;
					if (num24 < 0)
					{
						num24 = 0;
					}
					g.DrawImage(apdat_.resCom_.img[tenant.chip_tenant.img_], num22 + num24, num23);
					g.ClearClip();
					// Four single pixels in two colours are plotted beside the clipped tenant
					// image, just past offset TYPE_TENANT_INFO_BUILD.
					g.SetColor(Graphics.GetColorOfRGB(201, 204, 208));
					g.FillRect((num22 + TYPE_TENANT_INFO_BUILD), num23, 1, 1);
					g.SetColor(Graphics.GetColorOfRGB(245, 242, 225));
					g.FillRect((num22 + TYPE_TENANT_INFO_BUILD + 1), num23, 1, 1);
					g.SetColor(Graphics.GetColorOfRGB(201, 204, 208));
					g.FillRect((num22 + TYPE_TENANT_INFO_BUILD + 2), num23, 1, 1);
					g.SetColor(Graphics.GetColorOfRGB(201, 204, 208));
					g.FillRect((num22 + TYPE_TENANT_INFO_BUILD + 1), (num23 + 1), 1, 1);
					int num25 = 0;
					// The service comes from the tenant chip's service_id list.
					// TYPE_SERVICE_INTRODUCE indexes it by the tenant's slot_nowIndex, while
					// TYPE_SERVICE_INTRODUCE2 uses value1_.
					if (type_ == TYPE_SERVICE_INTRODUCE)
					{
						num25 = tenant.tenantData.slot_nowIndex;
					}
					else if (type_ == TYPE_SERVICE_INTRODUCE2)
					{
						num25 = value1_;
					}
					int num26 = tenant.chip_tenant.service_id[num25];
					Service service = apdat_.service[num26];
					num21 = 96;
					num21 += 8;
					g.SetColor(SC_WINDOW_BLACK);
					// Centres the line on x 120 using the name's pixel width plus 10 plus 96 for
					// the rest of the sentence. A 60 px name gives 166 and starts at x 37.
					int num27 = 120 - (font.StringWidth(service.name_) + 10 + 96) / 2;
					string text2 = StringUtil.Replace(MyFormBase.LT("<0>を導入したいです"), JString.ValueOf(service.name_));
					g.DrawString(text2, num27, num21);
					num21 = 141;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(LF("11,-15"), "難度", 36f, num21);
					string strServiceIntroduce = GetStrServiceIntroduce(service, tenant.tenantData);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(LF("11"), strServiceIntroduce, 102f, num21, 2);
					num21 += 18;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(LF("11,-15"), "費用", 36f, num21);
					g.SetColor(SC_WINDOW_BLACK);
					int challenge_cost_ = service.challenge_cost_;
					// TYPE_SERVICE_INTRODUCE shows a quarter of the cost using integer division:
					// 1000 becomes 250 and 10 becomes 2.
					if (type_ == TYPE_SERVICE_INTRODUCE)
					{
						challenge_cost_ /= 4;
					}
					g.DrawImage(apdat_.resCom2_.img[14], 78f, (num21 - 2), 0, 0, 15, 15);
					apdat_.DrawNumImage(g, 6, challenge_cost_, 111, num21 + 1, 0, 2);
					num21 = 165;
					// For non-Japanese text the number and the sprite swap sides so they fit the
					// layout.
					if (!MyFormBase.Jp())
					{
						apdat_.DrawNumImage(g, 6, tenant.tenantData.service_knowhow + 1, 212, num21, 0, 20);
						apdat_.DrawSeb(g, 180, num21, apdat_.resCom2_.seb[6], apdat_.resCom2_.img[5], 18);
					}
					else
					{
						apdat_.DrawNumImage(g, 6, tenant.tenantData.service_knowhow + 1, 198, num21, 0, 20);
						apdat_.DrawSeb(g, 200, num21, apdat_.resCom2_.seb[6], apdat_.resCom2_.img[5], 18);
					}
					num21 = 181;
					// select_ 0 highlights the first command and select_ 1 the second; any other
					// value highlights neither.
					if (select_ == 0)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(45f, (num21 - 2), 60f, 16f);
						apdat_.resCom2_.seb[0].Draw(g, 111f, (num21 + 5), apdat_.resCom2_.img, -1);
					}
					if (select_ == 1)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(141f, (num21 - 2), 48f, 16f);
						apdat_.resCom2_.seb[0].Draw(g, 195f, (num21 + 5), apdat_.resCom2_.img, -1);
					}
					int[] array3;
					string text3 = "導入する";
					// The four values DrawCommand returns are passed as the touch rectangle. Ids
					// 131072 and 131073 differ only in the low bit, which tells the two commands
					// apart.
					array3 = DrawCommand(g, text3, TYPE_EVENT_NEWREGULAR, num21, 2, false, 1, true);
					GameView.AddTouch(g, 2, array3[0], array3[1], array3[2], array3[3], 131072, TouchOption.Create(2));
					text3 = "見送る";
					array3 = DrawCommand(g, text3, 166, num21, 2, false, 1, true);
					GameView.AddTouch(g, 2, array3[0], array3[1], array3[2], array3[3], 131073, TouchOption.Create(2));
				}
				else
				{
					// Every remaining window type is drawn by _draw8.
					_draw8(g);
				}
			}
		}
	}
}

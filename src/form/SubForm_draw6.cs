using data_kasa;
using java.lang;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using surface;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Draws the facility list, the income list, a shop's level-up, its level-up bonus choice
		/// and the skill list; any other type_ goes on to _draw7.
		/// </summary>
		private void _draw6(Graphics g)
		{
			if (type_ == TYPE_TENANT_ALL)
			{
				// Left and right page through the column shown beside each shop (7 pages, as the
				// Update counts them); the rows are the shops by floor, 8 at a time.
				string[] columns = new string[] { "Lv", TenantData.PID_STR[TenantData.PID_QUALITY], TenantData.PID_STR[TenantData.PID_TOPIC],
					TenantData.PID_STR[TenantData.PID_INCOME], TenantData.PID_STR[TenantData.PID_UPKEEP], TenantData.PID_STR[TenantData.PID_STOCKMAX], "年間利益" };
				int rows = 8;
				int max = rows - 1;
				if (tenant_v.Size() - 1 > max)
				{
					max = tenant_v.Size() - 1;
				}
				apdat_.DrawWindow(g, 222, 206, 0, LT("施設一覧") + " " + (page_ + 1) + "/" + columns.Length);
				apdat_.DrawBox(g, 17, 51, 224, 196);
				GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, 25, apdat_.resCom2_.seb[11], 3, 16);
				GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, 25, apdat_.resCom2_.seb[11], 2, 18);
				int y = 37;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("ﾌﾛｱ", 22f, y);
				g.DrawString("店名", 54f, y);
				g.DrawString(columns[page_], 212f, y, 4);
				y = 57;
				for (int i = 0; i < rows; i++)
				{
					int idx = scrollValue_ + i;
					int ry = y + i * 17;
					if (idx == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(20f, (ry - 3), 194f, 16f);
					}
					if (idx >= tenant_v.Size())
					{
						continue;
					}
					TenantData data = (TenantData)tenant_v.ElementAt(idx);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(FloorStr(data.parent.floor), 22f, ry);
					g.DrawString(data.parent.chip_tenant.name_, 54f, ry);
					if (page_ == 0)
					{
						g.DrawImage(apdat_.resCom2_.img[17], 180f, (ry - 1));
						apdat_.DrawNumImage(g, 6, data.tenant_lv + 1, 212, ry, 0, 20);
					}
					else if (page_ == 1)
					{
						apdat_.DrawNumImage(g, 6, data.GetQuality(), 212, ry, 0, 20);
					}
					else if (page_ == 2)
					{
						g.DrawString(p_data.GetTopicStr(data.GetTopic()), 212f, ry, 4);
					}
					else if (page_ == 3)
					{
						g.DrawString(YEN("万", data.GetIncome()), 212f, ry, 4);
					}
					else if (page_ == 4)
					{
						g.SetColor(SC_WINDOW_RED);
						g.DrawString(YEN("万", data.GetUpkeep()), 212f, ry, 4);
					}
					else if (page_ == 5)
					{
						apdat_.DrawNumImage(g, 6, data.stock, 180, ry, 0, 20);
						apdat_.DrawSeb(g, 180, ry + 1, apdat_.resCom2_.seb[6], apdat_.resCom2_.img[5], 15);
						apdat_.DrawNumImage(g, 6, data.GetStock_max(), 212, ry, 0, 20);
					}
					else
					{
						int year = data.GetReportYear(0);
						g.SetColor(year >= 0 ? SC_WINDOW_BLACK : SC_WINDOW_RED);
						g.DrawString(YEN("万", year), 212f, ry, 4);
					}
					// A first tap selects the row, a second one decides it (the camera goes to the
					// shop).
					GameView.AddTouch(g, 11, 20, ry - 3, 194, 16, 131072 | idx, TouchOption.Create(16));
				}
				apdat_.resCom2_.seb[0].Draw(g, 218f, (y + 5 + (select_ - scrollValue_) * 17), apdat_.resCom2_.img, -1);
				apdat_.DrawVerticalScroll(g, 225, 54, 4, 138, scrollValue_, max, rows);
				GameView.AddTouch(g, 12, 225, 54, 4, 138, 262144, TouchOption.Create(new int[] { max + 1, rows, 131072 }));
				// The stairs, escalators and elevators that the list opening counted.
				y = 204;
				int[] stepIds = new int[] { Tenant.TENANT_ID_STAIRS1, Tenant.TENANT_ID_ESCALATOR, Tenant.TENANT_ID_ELEVATOR };
				int[] stepNums = new int[] { p_data.num_stair, p_data.num_escalator, p_data.num_elevator };
				int x = 22;
				Font font = LF("10");
				for (int i = 0; i < stepIds.Length; i++)
				{
					string name = apdat_.chipModels_K_[stepIds[i]].name_;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(font, name, x, y);
					x += font.StringWidth(name) + 4;
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(font, JString.ValueOf(stepNums[i]), x, y);
					x += 20;
				}
			}
			else if (type_ == TYPE_TENANT_INCOME)
			{
				// The store's ledgers (PlayerData.REPORT_*), totalled over this year on page 0
				// and last year on page 1: what came in and what went out. The profit line is
				// the benefit ledger, as the overview's 年間利益 reads it.
				string[] yearLabels = new string[] { "今年", "去年" };
				string[] ledgers = new string[] { "建築", "店舗", "店員", "投資", "その他" };
				int year = page_;
				apdat_.DrawWindow(g, 222, 170, 0, LT("収支一覧") + " " + (page_ + 1) + "/" + yearLabels.Length);
				apdat_.DrawBox(g, 17, 74, 224, 184);
				GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, 42, apdat_.resCom2_.seb[11], 3, 16);
				GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, 42, apdat_.resCom2_.seb[11], 2, 18);
				int y = 58;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(yearLabels[year], 24f, y);
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("収入", 146f, y, 4);
				g.DrawString("支出", 214f, y, 4);
				y = 80;
				for (int i = 0; i < ledgers.Length; i++)
				{
					int plus = 0;
					int minus = 0;
					for (int m = 0; m < 12; m++)
					{
						plus += p_data.player_income[year][i][m][0];
						minus += p_data.player_income[year][i][m][1];
					}
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(ledgers[i], 24f, y + i * 18);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(YEN("万", plus), 146f, y + i * 18, 4);
					g.SetColor(SC_WINDOW_RED);
					g.DrawString(YEN("万", minus), 214f, y + i * 18, 4);
				}
				int benefit = 0;
				for (int m = 0; m < 12; m++)
				{
					benefit += p_data.player_income[year][PlayerData.REPORT_BENEFIT][m][0]
						- p_data.player_income[year][PlayerData.REPORT_BENEFIT][m][1];
				}
				y = 190;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("年間利益", 81f, y);
				g.SetColor(benefit >= 0 ? SC_WINDOW_BLACK : SC_WINDOW_RED);
				g.DrawString(YEN("万", benefit), 214f, y, 4);
				apdat_.DrawVerticalScrollPage(g, 224, 70, 6, 119, page_, yearLabels.Length - 1, 1);
			}
			else if (type_ == TYPE_TENANT_LVUP)
			{
				// The shop has already gone up a level (Tenant_lvUp); the stats rise from the
				// previous level's by the level's share of the model's range, timed as the
				// equip change is (equipChange_animeTime, the jump between [0] and [1]).
				apdat_.DrawWindow(g, 222, 160, 0, "ﾚﾍﾞﾙｱｯﾌﾟ");
				apdat_.DrawBox(g, 17, 72, 224, 190);
				TenantData tenantData = tenant.tenantData;
				int y = 60;
				DrawTenantLine(g, y);
				int clipX = 88;
				int clipY = 78;
				g.SetClip(clipX, clipY, 64, 32);
				int ox = 32 - 32 * tenant.size_yoko[0] / 2;
				if (ox < 0)
				{
					ox = 0;
				}
				g.DrawImage(apdat_.resCom_.img[tenant.chip_tenant.img_], clipX + ox, clipY);
				g.ClearClip();
				y = 116;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(StringUtil.Replace(LT("Lv<0>になりました!"), JString.ValueOf(tenantData.tenant_lv + 1)), 120f, y, 2);
				// Quality, topic, income, upkeep, stock: the rise is the base at the new level
				// less the base at the one before.
				int[] pid = new int[] { TenantData.PID_QUALITY, TenantData.PID_TOPIC, TenantData.PID_INCOME, TenantData.PID_UPKEEP, TenantData.PID_STOCKMAX };
				int[] now = new int[] { tenantData.GetQuality(), tenantData.GetTopic(), tenantData.GetIncome(), tenantData.GetUpkeep(), tenantData.GetStock_max() };
				int[] newBase = GetTenantBaseParam(tenant.chip_tenant, tenantData.tenant_lv);
				int[] oldBase = GetTenantBaseParam(tenant.chip_tenant, tenantData.tenant_lv - 1);
				y = 136;
				for (int i = 0; i < pid.Length; i++)
				{
					int px = 22 + i / 3 * 101;
					int py = y + i % 3 * 17;
					int up = newBase[i] - oldBase[i];
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(TenantData.PID_STR[pid[i]], px, py);
					int vx = px + 62;
					if (tempAnime_cnt < equipChange_animeTime[2])
					{
						Draw_paramEffect(g, vx, py, 0, now[i] - up, null);
					}
					else if (tempAnime_cnt < equipChange_animeTime[3])
					{
						Draw_paramEffect(g, vx, py, 3, now[i] - up, new int[] { tempAnime_cnt - equipChange_animeTime[2], equipChange_animeTime[3] - equipChange_animeTime[2], now[i] });
					}
					else
					{
						Draw_paramEffect(g, vx, py, 0, now[i], null);
					}
					int dx = vx + 30;
					if (tempAnime_cnt < equipChange_animeTime[0])
					{
					}
					else if (tempAnime_cnt < equipChange_animeTime[1])
					{
						int jy = py + 8 - tempAnime_jampObj.py / 10000;
						if (tempAnime_cnt - equipChange_animeTime[0] > (equipChange_animeTime[1] - equipChange_animeTime[0]) / 2 && jy > py)
						{
							jy = py;
						}
						Draw_paramEffect(g, dx, jy, 2, up, new int[] { py + 10 }, true, 21);
					}
					else
					{
						Draw_paramEffect(g, dx, py, 0, up, null, true, 21);
					}
				}
				// The bonus points that this level gave, to be handed out next.
				int bonus = tenant.chip_tenant.GetLvUpBonus(tenantData.tenant_lv);
				if (bonus > 0 && tempAnime_cnt >= equipChange_animeTime[3])
				{
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(LT("ﾎﾞｰﾅｽﾎﾟｲﾝﾄ"), 123f, y + 34);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("+" + bonus, 214f, y + 34, 4);
				}
				if (tempAnime_cnt >= equipChange_animeTime[4] && frame_ % 40 > 20)
				{
					apdat_.DrawSeb(g, 211, 186, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
				}
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_BONUS)
			{
				// The points in temp_paramArray[5] go to the stats of TBONUS_ELEMENT_ID with left
				// and right on the selected row; the last row confirms.
				apdat_.DrawWindow(g, 222, 160, 0, "ﾎﾞｰﾅｽﾎﾟｲﾝﾄ");
				apdat_.DrawBox(g, 17, 72, 224, 190);
				TenantData tenantData = tenant.tenantData;
				int[] base_nextLvParam = GetTenantParamLv(tenantData, tenantData.tenant_lv);
				int y = 60;
				DrawTenantLine(g, y);
				y = 80;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(LT("残りﾎﾞｰﾅｽﾎﾟｲﾝﾄ"), 28f, y);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(JString.ValueOf(temp_paramArray[5]), 212f, y, 4);
				y = 104;
				for (int i = 0; i < TBONUS_ELEMENT_ID.Length; i++)
				{
					int id = TBONUS_ELEMENT_ID[i];
					int ry = y + i * 22;
					if (i == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(24f, (ry - 3), 192f, 17f);
					}
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(TenantData.PID_STR[id], 30f, ry);
					g.SetColor(SC_WINDOW_BLACK);
					apdat_.DrawNumImage(g, 6, base_nextLvParam[id], 110, ry, 0, 20);
					Draw_paramEffect(g, 150, ry, 0, temp_paramArray[id], null, true, 21);
					apdat_.DrawNumImage(g, 6, base_nextLvParam[id] + temp_paramArray[id], 206, ry, 0, 20);
					GameView.AddTouch(g, 11, 24, ry - 3, 192, 17, 131072 | i, TouchOption.Create(16));
					if (i == select_)
					{
						// Left and right give or take back a point on this row.
						GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, ry - 1, apdat_.resCom2_.seb[11], 3, 16);
						GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, ry - 1, apdat_.resCom2_.seb[11], 2, 18);
					}
				}
				int last = TBONUS_ELEMENT_ID.Length;
				int[] rect = DrawCommand(g, "決定", 120, 166, 2, select_ == last, 1, true);
				GameView.AddTouch(g, 11, rect[0], rect[1], rect[2], rect[3], 131072 | last, TouchOption.Create(16));
			}
			else if (type_ == TYPE_SKILL_ALL)
			{
				// The skills found so far, 6 rows at a time; only those held can be equipped.
				int rows = 6;
				int max = rows - 1;
				if (service_v.Size() - 1 > max)
				{
					max = service_v.Size() - 1;
				}
				apdat_.DrawWindow(g, 222, 170, 0, "ｽｷﾙ一覧");
				apdat_.DrawBox(g, 17, 68, 224, 182);
				int y = 55;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString("名称", 56f, y);
				g.DrawString("所持数", 212f, y, 4);
				y = 74;
				for (int i = 0; i < rows; i++)
				{
					int idx = scrollValue_ + i;
					int ry = y + i * 18;
					if (idx == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(40f, (ry - 2), 176f, 17f);
					}
					if (idx >= service_v.Size())
					{
						continue;
					}
					Service service = (Service)service_v.ElementAt(idx);
					int have = p_data.item_numHave[service.id_];
					g.DrawImage(apdat_.resCom2_.img[24], 22f, (ry - 1), 16 * (service.kind_ + 1), 0, 16, 16);
					g.SetColor(have > 0 ? SC_WINDOW_BLACK : SC_WINDOW_GRAY);
					g.DrawString(service.name_, 44f, ry + 1);
					g.DrawString(StringUtil.Replace(LT("<0>個"), JString.ValueOf(have)), 212f, ry + 1, 4);
					GameView.AddTouch(g, 11, 40, ry - 2, 176, 17, 131072 | idx, TouchOption.Create(16));
				}
				apdat_.resCom2_.seb[0].Draw(g, 218f, (y + 6 + (select_ - scrollValue_) * 18), apdat_.resCom2_.img, -1);
				apdat_.DrawVerticalScroll(g, 225, 71, 4, 108, scrollValue_, max, rows);
				GameView.AddTouch(g, 12, 225, 71, 4, 108, 262144, TouchOption.Create(new int[] { max + 1, rows, 131072 }));
				// What the selected skill adds to a shop.
				if (select_ < service_v.Size())
				{
					Service service = (Service)service_v.ElementAt(select_);
					y = 188;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("品質", 14f, y);
					g.DrawString("話題", 85f, y);
					g.DrawString("在庫", 156f, y);
					g.SetColor(SC_WINDOW_BLACK);
					Draw_equipParam(g, 73, y + 1, service.quality_);
					Draw_equipParam(g, 144, y + 1, service.topic_);
					Draw_equipParam(g, 227, y + 1, service.stockMax_);
				}
			}
			else
			{
				_draw7(g);
			}
		}

		/// <summary>The shop's floor, name, level and shop number in one line at y, as the tenant windows show them.</summary>
		private void DrawTenantLine(Graphics g, int y)
		{
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString(FloorStr(tenant.floor), 29f, y);
			g.DrawString(tenant.chip_tenant.name_, 53f, y);
			g.DrawImage(apdat_.resCom2_.img[17], 143f, (y - 1));
			apdat_.DrawNumImage(g, 6, tenant.tenantData.tenant_lv + 1, 160, y, 0, 17);
			g.DrawString(StringUtil.Replace(LT("<0>号店"), JString.ValueOf(tenant.tenantData.number_shop + 1)), 215f, y, 4);
		}

		/// <summary>Floor index 5 is 1F: 7 is 3F, 4 is B1F.</summary>
		private static string FloorStr(int floor)
		{
			if (floor >= 5)
			{
				return (floor - 5 + 1) + "F";
			}
			return "B" + (5 - floor) + "F";
		}
	}
}

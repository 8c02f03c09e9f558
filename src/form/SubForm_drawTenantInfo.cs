/*
 * Draws the tenant detail window for two of SubForm's view types and hands every other type to
 * _draw6. For TYPE_TENANT_INFO_2, page_ selects one of three layouts for the existing tenant: page
 * 0 is a summary, middle pages list bonuses through Draw_tenantBonusInfo, and the last page plots
 * monthly profit for year select_ with a cursor at month value1_. TYPE_TENANT_INFO_BUILD draws a
 * level-1 preview built from temp_model and GetTenantBaseParam instead of live tenant data.
 * Besides drawing, the method registers touch areas with surface.GameView.AddTouch and sets the
 * soft labels, so input handling depends on these calls running each frame.
 */
using java.lang;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
namespace form {
	using GameUtil = game_kasa.GameUtil;
	using Graphics = kairo.unity.ui.Graphics;
	using Image = kairo.unity.ui.Image;
	using AppData = main.AppData;
	using ChipModel = data_kasa.ChipModel;
	using TenantData = data_kasa.TenantData;
    public partial class SubForm : MyFormBase {
        // 詳細ビューをここに記述 //////////////////////
        void _draw5(Graphics g) {
            // TYPE_TENANT_INFO draws nothing here and does not fall through to _draw6.
            if (type_ == TYPE_TENANT_INFO) {
            } else if (type_ == TYPE_TENANT_INFO_2) { // テナント情報
				// Pages are one summary page, ceil(bonus count / 6) bonus pages and one graph
				// page; e.g. 7 bonuses give 6/6+1+2 = 4 pages, and because C# integer division
				// truncates toward zero, an empty list still gives (-1)/6+1+2 = 3 pages.
				int totalPage = (tBonusInfo_v.Size() - 1) / 6 + 1 + 2;
				// テナント情報
				apdat_.DrawWindow(g,222,190 -7,0,LT("ﾃﾅﾝﾄ情報")
					+ " "+(page_+1)+"/"+totalPage);
                apdat_.DrawBox(g,17,TYPE_CLERK_INFO,224,191);
				if (page_ == 0) apdat_.DrawBox2(g,20,116,221,156+17,0);

                TenantData tenant_data = tenant.tenantData;
				// <<>>と前後ページへ移行ボタン
				if (page_ == totalPage - 1) {
					// The two arrows registered with TYPE_TENANT_BONUS appear only on the graph
					// page; frame_%20/5 steps 0..3 every 20 frames and pushes each arrow outward,
					// making them pulse.
					surface.GameView.AddTouch(g,1,120 - ARROR_WIDTH - 6
						- frame_%20/5,TYPE_TENANT_BONUS,apdat_.resCom2_.seb[11],3,16);
					surface.GameView.AddTouch(g,1,120 + ARROR_WIDTH + 3
						+ frame_%20/5,TYPE_TENANT_BONUS,apdat_.resCom2_.seb[11],2,18);
				}
				if (page_ == 0) {
					SetSoftLabel("",AppData.softLabels_[3],null,null);
				}
				if (page_ == 1) {
					SetSoftLabel("",AppData.softLabels_[3],null,null);
				}
				// With 6 or fewer bonuses, totalPage is 3 and page 2 is the graph page, so this
				// label is not tied to bonus pages.
				if (page_ == 2) {
					SetSoftLabel(AppData.softLabels_[TYPE_SERVICE_DEVELOP],AppData.softLabels_[3],null,null);
				}
				int y_pos = 52;
				if (page_ == 0) {
					y_pos = 52;
					g.SetColor(SC_WINDOW_BLACK);
					string strFloor = "";
					// Floor indices of 5 and above are shown as ground floors and lower ones as
					// basements: floor 5 gives "1F", 7 gives "3F", 4 gives "B1" and 0 gives "B5".
					if (tenant.floor >= 5) {
						strFloor = "" + (tenant.floor - 5 + 1);
					} else {
						strFloor = "B" + (5 - tenant.floor);
					}
					g.DrawString(strFloor + "F",27+1,y_pos);
					g.DrawString(""+tenant.chip_tenant.name_,46+1,y_pos);
					g.DrawImage(apdat_.resCom2_.img[17],136+1,y_pos-1);
					// tenant_lv is stored from zero, so 1 is added for display; the shop number is
					// shown the same way.
					apdat_.DrawNumImage(g,6,tenant_data.tenant_lv + 1,153+1,y_pos,0,17);
					g.DrawString(LF(",+8"),StringUtil.Replace(LT("<0>号店"),
						JString.ValueOf(tenant.tenantData.number_shop + 1)),214,y_pos,4);
				} else if (page_ != 0 && page_ != totalPage - 1) {
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("ﾎﾞｰﾅｽ名",39,y_pos);
					g.DrawString("効果",159,y_pos);
				} else {
					g.SetColor(SC_WINDOW_BLACK);
					string[] yearLabels = new string[]{"今年","去年","2年前"};
					// select_ indexes this three-entry array, so it must stay within 0..2 on the
					// graph page.
					g.DrawString(LF(",-10"),yearLabels[select_],29,y_pos);
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("月間利益",81,y_pos);
					// Net profit for month value1_ of the selected year is income minus expense,
					// drawn red when negative.
					int val = tenant_data.report_month_plus[select_][value1_]
						- tenant_data.report_month_minus[select_][value1_];
					if (val >= 0) g.SetColor(SC_WINDOW_BLACK);
					else g.SetColor(SC_WINDOW_RED);
					g.DrawString(YEN("万",val),220,y_pos,4);
				}

                int x_pos = 0;
                if (page_ == 0) {
	                int clip_x = TYPE_TENANT_INCOME;
					int y_pos2 = TYPE_EVENT_DEPART_RANKUP;
	                g.SetClip(clip_x,y_pos2,64,32);
	                // The x offset depends on the tenant's width in size_yoko[0], and it is
	                // clamped at 0 so a wide tenant starts at the left edge of the 64x32 clip
	                // instead of before it.
	                x_pos = TYPE_TENANT_ALL - TYPE_TENANT_ALL * tenant.size_yoko[0]/2;
	                if (x_pos < 0) x_pos = 0;
	                g.DrawImage(apdat_.resCom_.img[tenant.chip_tenant.img_],clip_x+x_pos,y_pos2);
	                g.ClearClip();
	                // 左上　広推
	                x_pos = 64 * 2 + 1;
	                y_pos = 97;
	                g.SetColor(SC_WINDOW_BLUE);
	                apdat_.DrawSeb(g,
							x_pos, y_pos-9, apdat_.resCom2_.seb[TYPE_SKILL_BUY_SECRET],
							apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER], 2);
					// Outside Jp(), when sysSave_.ints[14] is 0, the income is multiplied by 10
					// before drawing, which also moves the number 8 pixels right; otherwise the
					// raw value is drawn. Upkeep below follows the same rule.
					if (!Jp()) {
						if (apdat_.sysSave_.ints[14] == 0) {
							apdat_.DrawMoneyNumImage(g,6,tenant_data.GetIncome()*10,x_pos+TYPE_AREA_TOP2+8,y_pos-9,0,20);
						} else {
							apdat_.DrawMoneyNumImage(g,6,tenant_data.GetIncome(),x_pos+TYPE_AREA_TOP2+8,y_pos-9,0,20);
						}
					} else {
						apdat_.DrawMoneyNumImage(g,6,tenant_data.GetIncome(),x_pos+TYPE_AREA_TOP2,y_pos-9,0,20);
					}
					// ChTenantBonus is checked with index 2 for income, 0 for quality, 4 for stock
					// and 3 for upkeep, and each hit draws the same seb[23] marker beside its
					// value.
					if (ChTenantBonus(tenant_data,2)) {
						apdat_.DrawSeb(g,x_pos+77,y_pos-9,apdat_.resCom2_.seb[23],apdat_.resCom2_.img[46],0);
					}
					// 左下　品質
					y_pos = 125;
	                g.SetColor(SC_WINDOW_BLUE);
	                apdat_.DrawSeb(g,29,y_pos+(2),apdat_.resCom2_.seb[42],
							apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER],1);
					apdat_.DrawNumImage(g,6,tenant_data.GetQuality(),94,y_pos+2,0,20);
					if (ChTenantBonus(tenant_data,0)) {
						apdat_.DrawSeb(g,96,y_pos+2,apdat_.resCom2_.seb[23],apdat_.resCom2_.img[46],0);
					}
	                // 右上(lsit客層
	                g.SetColor(SC_WINDOW_BLUE);
					apdat_.DrawSeb(g, 123,y_pos+(2), apdat_.resCom2_.seb[42], apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER],3);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(p_data.GetTopicStr(tenant_data.GetTopic()),123+64-1,(y_pos+1),2);
			        x_pos = 29;
			        y_pos = 160;
					apdat_.DrawSeb(g,x_pos,y_pos-9,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER],5);
					y_pos -= 11;
					// Current and maximum stock are drawn on one line at x+54 and x+85, with a
					// seb[6] separator placed between them.
					apdat_.DrawNumImage(g,6,tenant_data.stock,x_pos+54,y_pos,0,20);
					apdat_.DrawSeb(g,x_pos+54,y_pos+(1),apdat_.resCom2_.seb[6],apdat_.resCom2_.img[5],15);
					apdat_.DrawNumImage(g,6,tenant_data.GetStock_max(),x_pos+85,y_pos,0,20);
					if (ChTenantBonus(tenant_data,4)) {
						apdat_.DrawSeb(g,x_pos+87,y_pos,apdat_.resCom2_.seb[23],apdat_.resCom2_.img[46],0);
					}
					y_pos += 11;
					apdat_.DrawSeb(g,x_pos+TYPE_SPFLOOR_DICTIONARY-2,y_pos,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],8);
					// Stock is converted against the range 0..GetStock_max() into 0..60, and the
					// result is used as the source width of the 2-pixel-high gauge strip in
					// img[80].
					int stock_gau = GameUtil.RateConvert(tenant_data.stock,0,tenant_data.GetStock_max(),0,60,true);
					g.DrawImage(apdat_.resCom2_.img[80],x_pos+TYPE_SPFLOOR_DICTIONARY-2,y_pos,1,22,stock_gau,2);
	                // 右下　維持費
			        y_pos = 160;
					g.SetColor(SC_WINDOW_BLUE);
					apdat_.DrawSeb(g,123,y_pos-9,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER],4);
					if (!Jp()) {
						if (apdat_.sysSave_.ints[14] == 0) {
							apdat_.DrawMoneyNumImage(g,6,tenant_data.GetUpkeep()*10,191,y_pos-9,0,20);
						} else {
							apdat_.DrawMoneyNumImage(g,6,tenant_data.GetUpkeep(),191,y_pos-9,0,20);
						}
					} else {
						apdat_.DrawMoneyNumImage(g,6,tenant_data.GetUpkeep(),191,y_pos-9,0,20);
					}
					if (ChTenantBonus(tenant_data,3)) {
						apdat_.DrawSeb(g,211,y_pos-9,apdat_.resCom2_.seb[23],apdat_.resCom2_.img[46],0);
					}
					// Because the stored level starts at zero, the tenant is at the cap when
					// tenant_lv+1 equals LV_MAX; otherwise the remaining customer count toward the
					// next level is shown.
					if (tenant_data.tenant_lv+1 == TenantData.LV_MAX) {
						y_pos = 176;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("最大Lvです",120,y_pos,2);
					} else {
						// 人数
						int next_num = tenant.chip_tenant.GetNumNextLvUp(tenant_data.tenant_lv)
							- tenant_data.tenant_numCustomer;
						y_pos = 176;
						// The label before the count is drawn only in Jp(); the number is
						// right-aligned at x 118 in both cases.
						if (Jp()) {
							apdat_.DrawSeb(g,TYPE_ADVERTISE,y_pos,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER],6);
						}
			            g.SetColor(SC_WINDOW_BLACK);
						g.DrawString("" +next_num,120-2,y_pos-1,4);
						apdat_.DrawSeb(g,120,y_pos,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[TYPE_EVENT_PROJECT_WEATHER],7);
					}
				} else if (page_ != 0 && page_ != totalPage - 1) {
					Draw_tenantBonusInfo(g);
				} else {
					x_pos = 27;
					y_pos = 77;
					g.SetColor(Graphics.GetColorOfRGB(142,204,206));
					g.DrawRect(23,77,193,103);
					g.DrawLine(23,159,216,159,1);
					g.DrawImage(apdat_.resCom2_.img[23],24,160);
		            g.SetColor(Graphics.GetColorOfRGB(241,241,241));
		            g.FillRect(24,78,192,81);
		            // グラフ
					for (int ii=0;ii < tenant_data.report_benefit_month.Length;ii++) {
						tenant_data.report_benefit_month[ii] =
							tenant_data.report_month_plus[select_][ii]
								- tenant_data.report_month_minus[select_][ii];
					}
					// maxP is the largest absolute monthly value, so positive and negative bars
					// share one height scale.
					int maxP = 0;
					for (int ii=0;ii < tenant_data.report_benefit_month.Length;ii++) {
						if (maxP < JMath.Abs(tenant_data.report_benefit_month[ii]))
							maxP = JMath.Abs(tenant_data.report_benefit_month[ii]);
					}
		            int kind = 0;
		            int next = 0;
		            int kind_next = 0;
					Image graphImage = apdat_.resCom2_.img[22];
		            int graphH = graphImage.GetHeight();
		            g.SetColor(Graphics.GetColorOfRGB(34,93,170));
		            // Each month's bar is 9 pixels wide at a 16-pixel pitch and bottom-aligned at
		            // y_pos+2+graphH. kind picks source column 0 for profit and 9 for loss, and
		            // the touch id ORs the month into 0xE0000; month 3, for example, sits at x 75
		            // with id 0xE0003.
		            for (int ii=0;ii < tenant_data.report_benefit_month.Length;ii++) {
		                if (tenant_data.report_benefit_month[ii] >= 0) kind = 0;
		                else kind = 1;
						next = GameUtil.RateConvert(JMath.Abs(tenant_data.report_benefit_month[ii]),0,maxP,0,graphH,true);
						g.DrawImage(graphImage,x_pos+16*ii,y_pos+2+graphH-next,kind*9,0,9,next);
						g.FillRect(x_pos+16*ii+3,y_pos+2+graphH-next-1,3,3);
						surface.GameView.AddTouch(g,29,x_pos+16*ii,y_pos+2,16,graphH,0xE0000|ii);
					}
		            g.SetColor(Graphics.GetColorOfRGB(167,205,255));
		            // A line joins the top of each bar to the next, giving Length-1 segments that
		            // use the same height mapping as the bars.
		            for (int ii=0;ii < tenant_data.report_benefit_month.Length - 1;ii++) {
		                next = GameUtil.RateConvert(JMath.Abs(tenant_data.report_benefit_month[ii]),0,maxP,0,graphH,true);
		                kind_next = GameUtil.RateConvert(JMath.Abs(tenant_data.report_benefit_month[ii+1]),0,maxP,0,graphH,true);
						g.DrawLine(x_pos+3+16*ii,y_pos+2+graphH-next,x_pos+3+16*(ii+1),y_pos+2+graphH-kind_next,1);
		            }
					int cur_y = 70;
					g.SetColor(Graphics.GetColorOfRGB(255,255,0));
					// 7*(frame_%12)/12 bobs the cursor 0..6 pixels over 12 frames; its x of
					// 29+16*value1_ keeps it over the bar of the selected month.
					int frame = (7*(frame_%12)/12);
					g.DrawImage(apdat_.resCom2_.img[26],29+value1_*16,cur_y+frame);
				}
				y_pos = 194;
				if (page_ == 0) {
					string str = "ｻｰﾋﾞｽの導入";
					// DrawCommand returns the button's rectangle as x, y, width and height, and
					// that rectangle becomes the touch area for the service command.
					int[] sad = DrawCommand(g,str,120,y_pos+1,2,true,1,true);
					surface.GameView.AddTouch(g,2,sad[0],sad[1],sad[2],sad[3],
						0,TouchOption.Create(2));
				} else if (page_ == 0 || page_ == totalPage - 1) {
					// 年間利益
					if (tenant_data.GetReportYear(select_) >= 0) g.SetColor(SC_WINDOW_BLACK);
					else g.SetColor(SC_WINDOW_RED);
					g.DrawString("年間利益",81,y_pos);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(YEN("万",tenant_data.GetReportYear(select_)),219+1,y_pos,4);
				}
				int ystc2 = 226;
				int w2 = 119;
				// The scroll indicator gets the current page and totalPage-1 as the last page
				// index.
				apdat_.DrawVerticalScrollPage(g,ystc2-2,TYPE_SALE_RESULT,6,w2,page_,totalPage-1,1);
			} else if (type_ == TYPE_TENANT_INFO_BUILD) {
	            apdat_.DrawWindow(g,222,190 -7,0,"ﾃﾅﾝﾄ情報");
                apdat_.DrawBox(g,17,TYPE_CLERK_INFO,224,191);
				if (page_ == 0) apdat_.DrawBox2(g,20,116,221,156+17,0);
                int x_pos = 0;
				ChipModel cmodel = temp_model;
				// base_params supplies the displayed quality at index 0 and upkeep at index 3 for
				// a level-0 model.
				int[] base_params = this.GetTenantBaseParam(cmodel,0);
				int y_pos = 52;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(""+cmodel.name_,46+1,y_pos);
				g.DrawImage(apdat_.resCom2_.img[17],136+1,y_pos-1);
				// A preview always shows level 1.
				apdat_.DrawNumImage(g,6,1,153+1,y_pos,0,17);
				if (page_ == 0) {
	                int clip_x = TYPE_TENANT_INCOME;
	    			int y_pos2 = TYPE_EVENT_DEPART_RANKUP;
	                g.SetClip(clip_x,y_pos2,64,32);
	                x_pos = TYPE_TENANT_ALL - TYPE_TENANT_ALL * cmodel.size_yoko_/2;
	                if (x_pos < 0) x_pos = 0;
					y_pos = 0;
	                // Model id 0 uses a fixed image shifted down 8 pixels. Type 2 draws a sprite
	                // only for id 1 or 2, type 3 uses seb[1], and type 4 draws frame 1 of seb[4].
	                // For the sprite cases, param[4] and param[5] are used as width and height to
	                // center the sprite at x TYPE_TENANT_ALL and y 16 in the clip.
	                if (cmodel.id_ == 0) {
		                g.DrawImage(apdat_.resCom_.img[8],clip_x+x_pos,y_pos2+8);
	                } else {
	                	if (cmodel.type_ == 2) {
	                		int[] param = null;
	                		if (cmodel.id_ == 1) {
		                		param = apdat_.resCom_.seb[2].GetSprite(0,0);
				                x_pos = TYPE_TENANT_ALL - param[4]/2;
				                y_pos = 16 - param[5]/2;
								apdat_.resCom_.seb[2].DrawFrame(g,clip_x+x_pos,y_pos2+y_pos,
									apdat_.resCom_.img, 0, -1);
	                		}
	                		if (cmodel.id_ == 2) {
		                		param = apdat_.resCom_.seb[3].GetSprite(0,0);
				                x_pos = TYPE_TENANT_ALL - param[4]/2;
				                y_pos = 16 - param[5]/2;
								apdat_.resCom_.seb[3].DrawFrame(g,clip_x+x_pos,y_pos2+y_pos,
									apdat_.resCom_.img, 0, -1);
	                		}
	                	} else if (cmodel.type_ == 3) {
	                		int[] param = null;
	                		param = apdat_.resCom_.seb[1].GetSprite(0,0);
			                x_pos = TYPE_TENANT_ALL - param[4]/2;
			                y_pos = 16 - param[5]/2;
							apdat_.resCom_.seb[1].DrawFrame(g,clip_x+x_pos,y_pos2+y_pos,
								apdat_.resCom_.img, 0, -1);
	                	} else if (cmodel.type_ == 4) {
							apdat_.resCom_.seb[4].DrawFrame(g,clip_x+x_pos,y_pos2,
								apdat_.resCom_.img, 1, -1);
						} else g.DrawImage(apdat_.resCom_.img[cmodel.img_],clip_x+x_pos,y_pos2);
	                }
	                g.ClearClip();
	                // 左上　広推
	                x_pos = 64 * 2 + 1;
	                y_pos = 97;
	                g.SetColor(SC_WINDOW_BLUE);
	                apdat_.DrawSeb(g,x_pos,y_pos-9,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],2);
					if (!Jp()) {
						if (apdat_.sysSave_.ints[14] == 0) {
							// The preview income comes from income_[0] and follows the same rule
							// for multiplying by 10, with no bonus marker since no live tenant
							// data exists.
							apdat_.DrawMoneyNumImage(g,6,temp_model.income_[0]*10,x_pos+TYPE_AREA_TOP2,y_pos-9,0,20);
						} else {
							apdat_.DrawMoneyNumImage(g,6,temp_model.income_[0],x_pos+TYPE_AREA_TOP2,y_pos-9,0,20);
						}
					} else {
						apdat_.DrawMoneyNumImage(g,6,temp_model.income_[0],x_pos+TYPE_AREA_TOP2,y_pos-9,0,20);
					}
					// 左下　品質
					y_pos = 125;
	                g.SetColor(SC_WINDOW_BLUE);
	                apdat_.DrawSeb(g,29,y_pos+(2),apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],1);
	                apdat_.DrawNumImage(g,6,base_params[0],94,y_pos+2,0,20);
	                // 右上(lsit客層
                    g.SetColor(SC_WINDOW_BLUE);
					apdat_.DrawSeb(g,123,y_pos+(2),apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],3);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(p_data.GetTopicStr(temp_model.topic_[0]),123+64-1,(y_pos+1),2);
					x_pos = 29;
			        y_pos = 160;
					apdat_.DrawSeb(g,x_pos,y_pos-9,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],5);
					y_pos -= 11;
					apdat_.DrawNumImage(g,6,temp_model.stock_[0],x_pos+54,y_pos,0,20);
					apdat_.DrawSeb(g,x_pos+54,y_pos+(1),apdat_.resCom2_.seb[6],apdat_.resCom2_.img[5],15);
					// Current and maximum stock both show stock_[0], and the gauge below maps
					// stock_[0] against itself as the top of its range.
					apdat_.DrawNumImage(g,6,temp_model.stock_[0],x_pos+85,y_pos,0,20);
					y_pos += 11;
					apdat_.DrawSeb(g,x_pos+TYPE_SPFLOOR_DICTIONARY-2,y_pos,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],8);
					int stock_gau = GameUtil.RateConvert(temp_model.stock_[0],0,temp_model.stock_[0],0,60,true);
					g.DrawImage(apdat_.resCom2_.img[80],x_pos+TYPE_SPFLOOR_DICTIONARY-2,y_pos,1,22,stock_gau,2);
	                // 右下　維持費
			        y_pos = 160;
					g.SetColor(SC_WINDOW_BLUE);
					apdat_.DrawSeb(g,123,y_pos-9,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],4);
					if (!Jp()) {
						if (apdat_.sysSave_.ints[14] == 0) {
							apdat_.DrawMoneyNumImage(g,6,base_params[3]*10,191,y_pos-9,0,20);
						} else {
							apdat_.DrawMoneyNumImage(g,6,base_params[3],191,y_pos-9,0,20);
						}
					} else {
						apdat_.DrawMoneyNumImage(g,6,base_params[3],191,y_pos-9,0,20);
					}
					// Nothing is subtracted here, unlike the live view, because the preview has no
					// customer count.
					int next_num =  cmodel.GetNumNextLvUp(0);
					y_pos = 176;
					if (Jp()) {
						apdat_.DrawSeb(g,TYPE_ADVERTISE,y_pos,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],6);
					}
		            g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(JString.ValueOf(next_num),120-2,y_pos-1,4);
					apdat_.DrawSeb(g,120,y_pos,apdat_.resCom2_.seb[42],apdat_.resCom2_.img[80],7);
				}
			} else {
				// Every view type not handled above is drawn by _draw6.
				_draw6(g);
			}
		}
	}
}

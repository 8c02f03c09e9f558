/*
 * Draws several SubForm dialogs, chosen by type_: a two-way removal prompt (21), a three-page
 * overall information window (22), a notice that a chip can now be built (25) and a special floor
 * dictionary or purchase screen (27 and 28). Types 24 and 26 draw nothing here, and every other
 * type is passed on to _draw5. Each branch reads state set elsewhere (select_, page_, value1_,
 * p_data) and registers touch regions through GameView.AddTouch while drawing. frame_ drives the
 * blinking, bobbing and reveal effects. Page 2 of type 22 also writes the monthly profit array in
 * p_data while it draws.
 */
using game_kasa;
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using data_kasa;
using main;
using surface;
using kairo.unity.surface;
namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Renders one frame of the current dialog into g; the type_ checks run in order, and each
		/// handled type returns or finishes its branch before the final fallback to _draw5.
		/// </summary>
		private void _draw4(Graphics g)
		{
			// Removal prompt: two 64x32 boxes show the tenant chip (left) and the step chip
			// (right), with a blinking frame on the one chosen by select_.
			if (this.type_ == 21)
			{
				this.apdat_.DrawWindow(g, 210, 127, 0, "メッセージ");
				this.apdat_.DrawBox(g, 26, 92, 213, 177);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("どちらを撤去しますか", 120f, 78f, 2);
				// num and num2 are the top-left of the left box (41,125); num3/num4 give its 64x32
				// size, and num11/num12 give the touch area, which is enlarged to 71x38 in the
				// AddTouch call.
				int num = 41;
				int num2 = 125;
				int num3 = 64;
				int num4 = 32;
				int num11 = 64;
				int num12 = 32;
				g.SetColor(Graphics.GetColorOfRGB(187, 229, 242));
				g.FillRect((float)num, (float)num2, (float)num3, (float)num4);
				g.SetClip((float)num, (float)num2, (float)num3, (float)num4);
				ChipModel chip_tenant = SubForm.tenant.chip_tenant;
				// Centres chips by tile width: size_yoko_ 1 gives 32-16 = 16, 2 gives 0, and 3
				// gives -16, which the next check clamps to 0 so wide chips start at the box edge.
				int num9 = 32 - 32 * chip_tenant.size_yoko_ / 2;
				if (num9 < 0)
				{
					num9 = 0;
				}
				int num10 = 0;
				// An id_ of 0 draws the fixed image 8, shifted 8 px down, and ignores the type
				// branches.
				if (chip_tenant.id_ == 0)
				{
					g.DrawImage(this.apdat_.resCom_.img[8], (float)(num + num9), (float)(num2 + 8));
				}
				else if (chip_tenant.type_ == 2)
				{
					// For type 2 only ids 1 and 2 have sprites; any other id leaves the box empty
					// apart from its fill.
					if (chip_tenant.id_ == 1)
					{
						// Entries 4 and 5 of the sprite data act as width and height here: the
						// sprite is centred in the 64x32 box, so a 40-wide sprite gives an x
						// offset of 32-20 = 12.
						int[] sprite = this.apdat_.resCom_.seb[2].GetSprite(0, 0);
						num9 = 32 - sprite[4] / 2;
						num10 = 16 - sprite[5] / 2;
						this.apdat_.resCom_.seb[2].DrawFrame(g, (float)(num + num9), (float)(num2 + num10), this.apdat_.resCom_.img, 0);
					}
					if (chip_tenant.id_ == 2)
					{
						int[] sprite2 = this.apdat_.resCom_.seb[3].GetSprite(0, 0);
						num9 = 32 - sprite2[4] / 2;
						num10 = 16 - sprite2[5] / 2;
						this.apdat_.resCom_.seb[3].DrawFrame(g, (float)(num + num9), (float)(num2 + num10), this.apdat_.resCom_.img, 0);
					}
				}
				else if (chip_tenant.type_ == 3)
				{
					int[] sprite3 = this.apdat_.resCom_.seb[1].GetSprite(0, 0);
					num9 = 32 - sprite3[4] / 2;
					num10 = 16 - sprite3[5] / 2;
					this.apdat_.resCom_.seb[1].DrawFrame(g, (float)(num + num9), (float)(num2 + num10), this.apdat_.resCom_.img, 0);
				}
				else if (chip_tenant.type_ == 4)
				{
					// Type 4 uses frame 1 of sheet 4, keeps the size-based x offset and is drawn
					// at the box top without vertical centring.
					this.apdat_.resCom_.seb[4].DrawFrame(g, (float)(num + num9), (float)num2, this.apdat_.resCom_.img, 1);
				}
				else
				{
					g.DrawImage(this.apdat_.resCom_.img[chip_tenant.img_], (float)(num + num9), (float)num2);
				}
				// The touch rectangle starts 3 px left of and 2 px above the box; the two boxes
				// use ids 131072 and 131073, which differ by one.
				GameView.AddTouch(g, 11, 38, num2 - 2, num11 + 7, num12 + 6, 131072, TouchOption.Create(16).Margin(20, 20, 20, 20));
				// The clip is cleared before the name is drawn because the label sits 18 px above
				// the box, outside the clip rectangle.
				g.ClearClip();
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(SubForm.tenant.chip_tenant.name_, (float)(num + 32), (float)(num2 - 18), 2);
				num11 = 64;
				num12 = 32;
				// The right box moves to x 130, which is 89 px right of the left box; this is the
				// same step used by the select_ highlight below.
				num = 130;
				g.SetColor(Graphics.GetColorOfRGB(187, 229, 242));
				g.FillRect((float)num, (float)num2, (float)num3, (float)num4);
				g.SetClip((float)num, (float)num2, (float)num3, (float)num4);
				ChipModel chip_step = SubForm.tenant.chip_step;
				int num13 = 32 - 32 * chip_step.size_yoko_ / 2;
				num10 = 0;
				if (chip_step.id_ == 0)
				{
					g.DrawImage(this.apdat_.resCom_.img[8], (float)(num + num13), (float)(num2 + 8));
				}
				else if (chip_step.type_ == 2)
				{
					if (chip_step.id_ == 1)
					{
						int[] sprite4 = this.apdat_.resCom_.seb[2].GetSprite(0, 0);
						num13 = 32 - sprite4[4] / 2;
						num10 = 16 - sprite4[5] / 2;
						this.apdat_.resCom_.seb[2].DrawFrame(g, (float)(num + num13), (float)(num2 + num10), this.apdat_.resCom_.img, 0);
					}
					if (chip_step.id_ == 2)
					{
						int[] sprite5 = this.apdat_.resCom_.seb[3].GetSprite(0, 0);
						num13 = 32 - sprite5[4] / 2;
						num10 = 16 - sprite5[5] / 2;
						this.apdat_.resCom_.seb[3].DrawFrame(g, (float)(num + num13), (float)(num2 + num10), this.apdat_.resCom_.img, 0);
					}
				}
				else if (chip_step.type_ == 3)
				{
					int[] sprite6 = this.apdat_.resCom_.seb[1].GetSprite(0, 0);
					num13 = 32 - sprite6[4] / 2;
					num10 = 16 - sprite6[5] / 2;
					this.apdat_.resCom_.seb[1].DrawFrame(g, (float)(num + num13), (float)(num2 + num10), this.apdat_.resCom_.img, 0);
				}
				else if (chip_step.type_ == 4)
				{
					this.apdat_.resCom_.seb[4].DrawFrame(g, (float)(num + num13), (float)num2, this.apdat_.resCom_.img, 1);
				}
				else
				{
					g.DrawImage(this.apdat_.resCom_.img[chip_step.img_], (float)(num + num13), (float)num2);
				}
				GameView.AddTouch(g, 11, 127, num2 - 2, num11 + 7, num12 + 6, 131073, TouchOption.Create(16).Margin(20, 20, 20, 20));
				g.ClearClip();
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(SubForm.tenant.chip_step.name_, (float)(num + 32), (float)(num2 - 18), 2);
				// Blinks the highlight: frames 9 to 15 of every 16 use orange and frames 0 to 8
				// use the paler tone.
				if (this.frame_ % 16 > 8)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 178, 116));
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(244, 196, 164));
				}
				// select_ 0 frames x 41 and select_ 1 frames x 130, so select_ is expected to be 0
				// or 1 here.
				g.DrawRect((float)(41 + 89 * this.select_), (float)num2, (float)num3, (float)num4);
				// The cursor sprite sits at 98+89*select_, which is 57 px into the selected box,
				// and mid-height at num2+15.
				this.apdat_.resCom2_.seb[0].Draw(g, (float)(98 + 89 * this.select_), (float)(num2 + 15), this.apdat_.resCom2_.img, -1);
				return;
			}
			// Overall information window with three pages: page 0 shows summary figures, page 1
			// shows tenant kind balance and share, and page 2 shows the monthly profit chart.
			if (this.type_ == 22)
			{
				this.apdat_.DrawWindow(g, 222, 170, 0, "全体情報");
				this.apdat_.DrawBox(g, 17, 74, 224, 184);
				if (this.page_ == 0)
				{
					this.apdat_.DrawBox2(g, 80, 108, 221, 180, 0);
				}
				// Page 2 adds left/right arrow touches (ids 16 and 18); frame_%20/5 moves each
				// arrow 0 to 3 px outward in a loop.
				if (this.page_ == 2)
				{
					GameView.AddTouch(g, 1, 120 - SubForm.ARROR_WIDTH - 6 - this.frame_ % 20 / 5, 42, this.apdat_.resCom2_.seb[11], 3, 16);
					GameView.AddTouch(g, 1, 120 + SubForm.ARROR_WIDTH + 3 + this.frame_ % 20 / 5, 42, this.apdat_.resCom2_.seb[11], 2, 18);
				}
				int num14 = 59;
				if (this.page_ == 0)
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(this.apdat_.save_.strs[0], 33f, (float)num14);
					// Rating row with five slots: slots below depart_lv get an animated star and
					// the rest an empty 11x12 image, so depart_lv 3 shows three stars and two
					// blanks.
					for (int i = 0; i < 5; i++)
					{
						if (i < this.p_data.depart_lv)
						{
							DrawStar(g, 146 + 13 * i + 5, num14 + 5, this.frame_);
						}
						else
						{
							g.DrawImage(this.apdat_.resCom2_.img[18], (float)(146 + 13 * i), (float)(num14 - 1), 11, 0, 11, 12);
						}
					}
				}
				else if (this.page_ == 1)
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(SubForm.LF("10,,+1"), "店舗ﾊﾞﾗﾝｽ", 120f, (float)num14, 2);
				}
				else if (this.page_ == 2)
				{
					g.SetColor(SC_WINDOW_BLACK);
					string[] array = new string[]
					{
						"今年",
						"去年",
						"2年前"
					};
					// select_ picks the year label (this year, last year, two years ago), so it
					// must be 0 to 2; the same index selects the year in player_income.
					g.DrawString(SubForm.LF("10,,+1"), array[this.select_], 29f, (float)num14);
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,,+1"), "月間利益", 81f, (float)num14);
					// Month profit is entry 0 minus entry 1 of the selected year's group 5 for
					// month value1_; for example 120-150 = -30, which is drawn in red.
					int num15 = this.p_data.player_income[this.select_][5][this.value1_][0] - this.p_data.player_income[this.select_][5][this.value1_][1];
					if (num15 >= 0)
					{
						g.SetColor(SC_WINDOW_BLACK);
					}
					else
					{
						g.SetColor(SC_WINDOW_RED);
					}
					g.DrawString(SubForm.LF("10,,+1"), MyFormBase.YEN("万", (long)num15), 220f, (float)num14, 4);
				}
				if (this.page_ == 0)
				{
					// The building image steps with the rating, index 20 + depart_lv/2: levels 0
					// to 1 use 20, 2 to 3 use 21 and 4 to 5 use 22.
					Image image = this.apdat_.resArea_.img[20 + this.p_data.depart_lv / 2];
					// The image is centred horizontally on x 51 with its bottom edge on y 129,
					// whatever its size.
					g.DrawImage(image, (float)(51 - image.GetWidth() / 2), (float)(129 - image.GetHeight()));
					num14 = 86;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,,+1"), "全国ﾗﾝｸ", 88f, (float)num14);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(SubForm.LF("10,,+1"), StringUtil.Replace(MyFormBase.LT("<0>位"), main.AppData.CommaSeparate(this.p_data.now_departRank)), 215f, (float)num14, 4);
					num14 = 115;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,,+1"), "総合評判", 88f, (float)num14);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(SubForm.LF("10,,+1"), main.AppData.CommaSeparate(this.p_data.depart_topic), 202f, (float)num14, 4);
					num14 += 16;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,,+1"), "平均単価", 88f, (float)num14);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(SubForm.LF("10,,+1"), MyFormBase.YEN("万", (long)this.p_data.depart_averageIncome), 215f, (float)num14, 4);
					// This log runs on every frame page 0 is drawn.
					Log.Info("p_data.depart_averageIncome : " + this.p_data.depart_averageIncome, null);
					num14 += 16;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,,+1"), "地上", 25f, (float)num14);
					g.DrawString(SubForm.LF("10,,+1"), "全体維持費", 88f, (float)num14);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(SubForm.LF("10,,+1"), StringUtil.Replace(MyFormBase.LT("<0>階"), JString.ValueOf(PlayerData.now_FNum)), 75f, (float)num14, 4);
					g.SetColor(SC_WINDOW_RED);
					g.DrawString(SubForm.LF("10,,+1"), MyFormBase.YEN("万", (long)this.p_data.depart_upkeep), 215f, (float)num14, 4);
					// The next row steps 17 px instead of 16.
					num14 += 17;
					g.SetColor(SC_WINDOW_BLUE);
					// The basement floor label and count appear only when now_BFNum is positive;
					// the regular customer count is drawn in every case.
					if (PlayerData.now_BFNum > 0)
					{
						g.DrawString(SubForm.LF("10,,+1"), "地下", 25f, (float)num14);
					}
					g.DrawString(SubForm.LF("10,,+1"), "常連数 ", 88f, (float)num14);
					g.SetColor(SC_WINDOW_BLACK);
					if (PlayerData.now_BFNum > 0)
					{
						g.DrawString(SubForm.LF("10,,+1"), StringUtil.Replace(MyFormBase.LT("<0>階"), JString.ValueOf(PlayerData.now_BFNum)), 75f, (float)num14, 4);
					}
					g.DrawString(SubForm.LF("10,,+1"), StringUtil.Replace(MyFormBase.LT("<0>人"), JString.ValueOf(this.p_data.depart_numRegular)), 215f, (float)num14, 4);
					num14 = 188;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,,+1"), "月間最高売上", 22f, (float)num14);
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(SubForm.LF("10,,+1"), MyFormBase.YEN("万", (long)this.p_data.depart_topMonthIncome), 215f, (float)num14, 4);
					base.SetSoftLabel(string.Empty, AppData.softLabels_[3], null, null);
				}
				else if (this.page_ == 1)
				{
					// Two framed 86x51 panels at x 30 and 124; the vertical line at +35 separates
					// the labels from a dark 50-px bar area.
					num14 = 78;
					int num16 = 51;
					g.SetColor(Graphics.GetColorOfRGB(137, 159, 142));
					g.DrawRect(30f, (float)num14, 86f, (float)num16);
					g.DrawLine(65f, (float)num14, 65f, (float)(num14 + num16), 1f);
					g.DrawRect(124f, (float)num14, 86f, (float)num16);
					g.DrawLine(159f, (float)num14, 159f, (float)(num14 + num16), 1f);
					g.SetColor(Graphics.GetColorOfRGB(38, 78, 41));
					g.FillRect(66f, (float)(num14 + 1), 50f, (float)(num16 - 1));
					g.FillRect(160f, (float)(num14 + 1), 50f, (float)(num16 - 1));
					num14 = 82;
					// Lays kinds out three per column: j/3 picks the column, 94 px apart, and j%3
					// picks the row, 16 px apart; j 4 lands at x 131, y 98.
					for (int j = 0; j < TenantData.KIND_NAME.Length - 1; j++)
					{
						g.SetColor(SC_WINDOW_BLUE);
						g.DrawString(SubForm.LF("10,-3,+1"), TenantData.KIND_NAME[j], (float)(37 + 94 * (j / 3)), (float)(num14 + 16 * (j % 3)));
						// RateConvert is used to scale the 0 to 100 percentage to a bar of 0 to 50
						// px, the width of the dark area.
						int num17 = GameUtil.RateConvert(this.p_data.depart_kindParsent[j], 0, 100, 0, 50, true);
						g.DrawImage(this.apdat_.resCom2_.img[95], (float)(66 + 94 * (j / 3)), (float)(num14 + 16 * (j % 3) + 1), 0, 16, num17, 8);
					}
					string[] array2 = new string[]
					{
						"住宅街",
						"ｵﾌｨｽ街",
						"公園"
					};
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,-4,+1"), "ｼｪｱ率", 26f, 150f);
					num14 = 136;
					for (int k = 0; k < 3; k++)
					{
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(SubForm.LF("10,-13,+1"), array2[k], 67f, (float)num14);
						// When a rival is present, the bar and number show depart_share[k]; with
						// no rival, every area shows a full 75-px bar and the number 100.
						if (Rival.GetInstance().ChExistNow())
						{
							g.DrawImage(this.apdat_.resCom2_.img[95], 110f, (float)(num14 + 1), 0, 0, 77, 9);
							int num18 = GameUtil.RateConvert(this.p_data.depart_share[k], 0, 100, 0, 75, true);
							g.DrawImage(this.apdat_.resCom2_.img[95], 111f, (float)(num14 + 1 + 1), 1, 9, num18, 7);
							this.apdat_.DrawNumImage(g, 15, (long)this.p_data.depart_share[k], 209, num14, 0, 20);
							this.apdat_.resCom2_.seb[15].DrawFrame(g, 209f, (float)num14, this.apdat_.resCom2_.img, 10);
						}
						else
						{
							g.DrawImage(this.apdat_.resCom2_.img[95], 110f, (float)(num14 + 1), 0, 0, 77, 9);
							g.DrawImage(this.apdat_.resCom2_.img[95], 111f, (float)(num14 + 1 + 1), 1, 9, 75, 7);
							this.apdat_.DrawNumImage(g, 15, 100L, 209, num14, 0, 20);
							this.apdat_.resCom2_.seb[15].DrawFrame(g, 209f, (float)num14, this.apdat_.resCom2_.img, 10);
						}
						num14 += 16;
					}
					base.SetSoftLabel(string.Empty, AppData.softLabels_[3], null, null);
				}
				else if (this.page_ == 2)
				{
					// Chart origin: bars begin at x 27, one every 16 px, below the top edge at y
					// 77.
					int num19 = 27;
					num14 = 77;
					g.SetColor(Graphics.GetColorOfRGB(142, 204, 206));
					g.DrawRect(23f, 77f, 193f, 103f);
					g.DrawLine(23f, 159f, 216f, 159f, 1f);
					g.DrawImage(this.apdat_.resCom2_.img[23], 24f, 160f);
					g.SetColor(Graphics.GetColorOfRGB(241, 241, 241));
					g.FillRect(24f, 78f, 192f, 81f);
					int num20 = 0;
					// Recomputes each month's profit for the year select_ into
					// p_data.depart_benefit_month and sums it into num20, the yearly profit shown
					// at the bottom.
					for (int l = 0; l < this.p_data.depart_benefit_month.Length; l++)
					{
						this.p_data.depart_benefit_month[l] = this.p_data.player_income[this.select_][5][l][0] - this.p_data.player_income[this.select_][5][l][1];
						num20 += this.p_data.depart_benefit_month[l];
					}
					// num21 is the largest absolute monthly profit, used as the top of the scale
					// so the tallest bar fills the full image height.
					int num21 = 0;
					for (int m = 0; m < this.p_data.depart_benefit_month.Length; m++)
					{
						if (num21 < JMath.Abs(this.p_data.depart_benefit_month[m]))
						{
							num21 = JMath.Abs(this.p_data.depart_benefit_month[m]);
						}
					}
					int barFrame = 0;
					int num22 = 0;
					int num23 = 0;
					Image image2 = this.apdat_.resCom2_.img[22];
					int height = image2.GetHeight();
					g.SetColor(Graphics.GetColorOfRGB(34, 93, 170));
					base.SetSoftLabel(AppData.softLabels_[49], AppData.softLabels_[3], null, null);
					for (int n = 0; n < this.p_data.depart_benefit_month.Length; n++)
					{
						// Non-negative months use the first 9-px column of image 22 and losses use
						// the second; both grow upward by magnitude from the same baseline.
						if (this.p_data.depart_benefit_month[n] >= 0)
						{
							barFrame = 0;
						}
						else
						{
							barFrame = 1;
						}
						// With height 60, num21 200 and a month of -100, the bar is 30 px and its
						// top sits at 77+2+60-30 = 109.
						num22 = GameUtil.RateConvert(JMath.Abs(this.p_data.depart_benefit_month[n]), 0, num21, 0, height, true);
						g.DrawImage(image2, (float)(num19 + 16 * n), (float)(num14 + 2 + height - num22), barFrame * 9, 0, 9, num22);
						g.FillRect((float)(num19 + 16 * n + 3), (float)(num14 + 2 + height - num22 - 1), 3f, 3f);
						// Each month column is 16 px wide and full height; the month index n is
						// ORed into the low bits of the touch id.
						GameView.AddTouch(g, 29, num19 + 16 * n, num14 + 2, 16, height, 917504 | n);
					}
					g.SetColor(Graphics.GetColorOfRGB(167, 205, 255));
					// Joins the tops of neighbouring bars, so there is one segment fewer than
					// months, and the line follows magnitude, not sign.
					for (int num24 = 0; num24 < this.p_data.depart_benefit_month.Length - 1; num24++)
					{
						num22 = GameUtil.RateConvert(JMath.Abs(this.p_data.depart_benefit_month[num24]), 0, num21, 0, height, true);
						num23 = GameUtil.RateConvert(JMath.Abs(this.p_data.depart_benefit_month[num24 + 1]), 0, num21, 0, height, true);
						g.DrawLine((float)(num19 + 3 + 16 * num24), (float)(num14 + 2 + height - num22), (float)(num19 + 3 + 16 * (num24 + 1)), (float)(num14 + 2 + height - num23), 1f);
					}
					int num25 = 70;
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 0));
					// The month marker bobs 0 to 6 px over a 12-frame cycle above the month
					// value1_, the same month shown in the header.
					int num26 = 7 * (this.frame_ % 12) / 12;
					g.DrawImage(this.apdat_.resCom2_.img[26], (float)(29 + this.value1_ * 16), (float)(num25 + num26));
					num14 = 189;
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString(SubForm.LF("10,,+1"), "年間利益", 81f, (float)num14);
					g.SetColor(SC_WINDOW_BLACK);
					if (num20 >= 0)
					{
						g.SetColor(SC_WINDOW_BLACK);
					}
					else
					{
						g.SetColor(SC_WINDOW_RED);
					}
					g.DrawString(SubForm.LF("10,,+1"), MyFormBase.YEN("万", (long)num20), 220f, (float)num14, 4);
				}
				int num27 = 226;
				int num28 = 76;
				// The scroll indicator on the right is drawn for every page of this window.
				this.apdat_.DrawVerticalScrollPage2(g, num27, num28, 4, 107, this.page_, 2, 1);
				return;
			}
			if (this.type_ == 24)
			{
				return;
			}
			if (this.type_ == 25)
			{
				// Notice that a chip has become buildable; the chip comes from
				// chipModels_K_[value1_].
				this.apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				this.apdat_.DrawBox(g, 26, 52, 215, 202);
				int num29 = 61;
				g.DrawImage(this.apdat_.resEvent_.img[7], 30f, (float)num29);
				num29 += 24;
				ChipModel chipModel = this.apdat_.chipModels_K_[this.value1_];
				// Chips with id_ 3 or 4 are drawn as sprite sheets (frames 0 and 1 at x 92 and
				// 104); the others are centred on x 120 by tile width, so size 2 starts at 88.
				if (chipModel.id_ == 3)
				{
					this.apdat_.DrawSeb(g, 92, num29, this.apdat_.resCom_.seb[chipModel.seb_], this.apdat_.resCom_.img[chipModel.img_], 0);
				}
				else if (chipModel.id_ == 4)
				{
					this.apdat_.DrawSeb(g, 104, num29, this.apdat_.resCom_.seb[chipModel.seb_], this.apdat_.resCom_.img[chipModel.img_], 1);
				}
				else
				{
					g.DrawImage(this.apdat_.resCom_.img[chipModel.img_], (float)(120 - chipModel.size_yoko_ * 32 / 2), (float)num29);
				}
				this.Draw_miniC(g, 0, 45);
				this.Draw_miniC(g, 1, 65);
				this.Draw_miniC(g, 2, 175);
				this.Draw_miniC(g, 3, 195);
				num29 = 147;
				// The clip height grows with frame_, from 0 to 44 px, so the three text lines
				// below are revealed from the top down as the dialog ages.
				int num30 = GameUtil.RateConvert(this.frame_, 5, 40, 0, 44, true);
				g.SetClip(0f, (float)num29, 240f, (float)num30);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("新しく", 120f, (float)num29, 2);
				num29 += 16;
				// Width of the bracketed name line: 12 px for the opening bracket, the name and 24
				// px for the closing part, centred on 120.
				int num31 = 12 + this.GetStringLength(g, chipModel.name_) + 24;
				int num32 = 120 - num31 / 2;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("「", (float)num32, (float)num29);
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(chipModel.name_, (float)(num32 + 14), (float)num29);
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("」が", (float)(num32 + 16 + this.GetStringLength(g, chipModel.name_)), (float)num29);
				num29 += 16;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("建設可能になりました。", 120f, (float)num29, 2);
				// This flag is set on every frame this notice is drawn.
				SubForm.value_reset = true;
				g.ClearClip();
				GameView.AddTouch(2);
				return;
			}
			if (this.type_ == 26)
			{
				return;
			}
			// Special floor page: type 27 is the browsable dictionary with page arrows and a page
			// counter, and type 28 is a single page with a thank-you line.
			if (this.type_ == 27 || this.type_ == 28)
			{
				if (this.type_ == 27)
				{
					string text = Language.TranslateText("専門フロア辞典", true);
					// The title adds the 1-based page and the total, for example page_ 0 of 5
					// entries gives "1/5".
					this.apdat_.DrawWindow(g, 222, 170, 0, string.Concat(new object[]
					{
						text,
						" ",
						this.page_ + 1,
						"/",
						SubForm.spFloor_v.Size()
					}));
					this.apdat_.DrawBox(g, 17, 74, 224, 184);
					GameView.AddTouch(g, 1, 120 - SubForm.ARROR_WIDTH - 6 - this.frame_ % 20 / 5, 42, this.apdat_.resCom2_.seb[11], 3, 16);
					GameView.AddTouch(g, 1, 120 + SubForm.ARROR_WIDTH + 3 + this.frame_ % 20 / 5, 42, this.apdat_.resCom2_.seb[11], 2, 18);
				}
				else
				{
					string text2 = Language.TranslateText("専門フロア辞典", true);
					this.apdat_.DrawWindow(g, 222, 170, 0, text2);
					this.apdat_.DrawBox(g, 17, 74, 224, 184);
					GameView.AddTouch(2);
				}
				// page_ indexes spFloor_v, so it must stay below Size().
				SpFloor spFloor = (SpFloor)SubForm.spFloor_v.ElementAt(this.page_);
				int num37 = 59;
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(string.Empty + spFloor.name_, 52f, (float)num37);
				if (this.p_data.spFloor_numBuild[spFloor.id_])
				{
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("建設可能", 136f, (float)num37);
				}
				else
				{
					g.SetColor(SC_WINDOW_RED);
					g.DrawString("建設不可", 136f, (float)num37);
				}
				int num38 = 74;
				num38 += 11;
				g.SetColor(SC_WINDOW_BLUE);
				// Each of the three component names is blue once its chip has been found and gray
				// otherwise; the columns are centred at 54, 120 and 186.
				if (!this.p_data.chipModel_find[spFloor.spFloorId[0]])
				{
					g.SetColor(SC_WINDOW_GRAY);
				}
				g.DrawString(SubForm.LF("10"), string.Empty + this.apdat_.chipModels_K_[spFloor.spFloorId[0]].name_, 54f, (float)num38, 2);
				g.SetColor(SC_WINDOW_BLUE);
				if (!this.p_data.chipModel_find[spFloor.spFloorId[1]])
				{
					g.SetColor(SC_WINDOW_GRAY);
				}
				g.DrawString(SubForm.LF("10"), string.Empty + this.apdat_.chipModels_K_[spFloor.spFloorId[1]].name_, 120f, (float)num38, 2);
				g.SetColor(SC_WINDOW_BLUE);
				if (!this.p_data.chipModel_find[spFloor.spFloorId[2]])
				{
					g.SetColor(SC_WINDOW_GRAY);
				}
				g.DrawString(SubForm.LF("10"), string.Empty + this.apdat_.chipModels_K_[spFloor.spFloorId[2]].name_, 186f, (float)num38, 2);
				num38 += 24;
				int[] array3 = new int[]
				{
					54,
					120,
					186
				};
				ChipModel chipModel3 = null;
				// Each component is clipped to a 64x32 cell centred on its column; the x offset is
				// clamped to the cell's left edge, so at column 54 a 1-wide chip starts at 38 and
				// a 3-wide chip at 22.
				for (int num39 = 0; num39 < 3; num39++)
				{
					g.ClipRect((float)(array3[num39] - 32), (float)num38, 64f, 32f, true);
					chipModel3 = this.apdat_.chipModels_K_[spFloor.spFloorId[num39]];
					int num40 = array3[num39] - 32 * chipModel3.size_yoko_ / 2;
					if (num40 < array3[num39] - 32)
					{
						num40 = array3[num39] - 32;
					}
					g.DrawImage(this.apdat_.resCom_.img[chipModel3.img_], (float)num40, (float)num38);
					g.PopClip();
					// Found chips get a size badge from image 25 (row 11*(size_yoko_-1)); unfound
					// chips are dimmed by a translucent black rectangle capped at two tiles wide
					// (65 px), and the render mode is reset afterwards.
					if (this.p_data.chipModel_find[spFloor.spFloorId[num39]])
					{
						g.DrawImage(this.apdat_.resCom2_.img[25], (float)(num40 - 2), (float)(num38 + 22 + 6), 0, 11 * (chipModel3.size_yoko_ - 1), 24, 11);
					}
					else
					{
						g.SetRenderMode(1, 255, 135);
						g.SetColor(0, 0, 0);
						int num42 = chipModel3.size_yoko_;
						if (num42 >= 2)
						{
							num42 = 2;
						}
						g.FillRect((float)num40, (float)num38, (float)(32 * num42 + 1), 33f);
						g.SetRenderMode(0, 255, 255);
					}
				}
				// Collects up to two positive bonuses in the order quality, reputation, price;
				// with quality 0, topic 5 and income 3 it shows reputation +5 and price +3.
				string[] array4 = new string[2];
				int[] array5 = new int[2];
				int num43 = 0;
				if (spFloor.quality_ > 0 && num43 < 2)
				{
					array4[num43] = "品質";
					array5[num43] = spFloor.quality_;
					num43++;
				}
				if (spFloor.topic_ > 0 && num43 < 2)
				{
					array4[num43] = "評判";
					array5[num43] = spFloor.topic_;
					num43++;
				}
				if (spFloor.income_ > 0 && num43 < 2)
				{
					array4[num43] = "価格";
					array5[num43] = spFloor.income_;
					num43++;
				}
				num38 += 47;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(array4[0], 45f, (float)num38);
				if (num43 > 1)
				{
					g.DrawString(array4[1], 136f, (float)num38);
				}
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString("+" + array5[0], 100f, (float)num38, 4);
				if (num43 > 1)
				{
					g.DrawString("+" + array5[1], 191f, (float)num38, 4);
				}
				num38 = 188;
				// The dictionary reports whether this floor exists in the store, and the purchase
				// view shows a thank-you line instead.
				if (this.type_ == 27)
				{
					if (PlayerData.GetInstance().spFloor_numExist[spFloor.id_])
					{
						g.SetColor(SC_WINDOW_BLUE);
						g.DrawString("店内に存在します", 120f, (float)num38, 2);
					}
					else
					{
						g.SetColor(SC_WINDOW_RED);
						g.DrawString("店内に存在しません", 120f, (float)num38, 2);
					}
				}
				else
				{
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("お買い上げありがとうございます。", 120f, (float)num38, 2);
				}
			}
			else
			{
				// Every type not handled above is drawn by _draw5.
				this._draw5(g);
			}
		}
	}
}

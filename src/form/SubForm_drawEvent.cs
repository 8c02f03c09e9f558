/*
 * Draws the popup window chosen by type_: a sales rank-up, the advertising policy list, expansion
 * rights, a new customer, a new regular, a regular's bonus, or a weather or business project.
 * Rival events go to Draw_areaRivalInfo, and any type not matched here goes to _draw3. Each
 * animated branch reads a frame counter it never changes: tempAnime_cnt for the rank-up and frame_
 * for the rest. Text is revealed by a clip rectangle that grows with GameUtil.RateConvert and is
 * reset with ClearClip so later drawing is not cut off. The advertising list reads select_ and
 * registers one pair of touch areas per row, and most event branches end with
 * GameView.AddTouch(2).
 */
using UnityEngine;
using java.util;

using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.util;
using game_kasa;
using data_kasa;
using main;
using surface;

namespace form
{
	//===================================================================
	public partial class SubForm : MyFormBase
	{
		//================= draw10 ===================
		//業績結果によるランクアップ、広告宣伝、
		//イベント、拡張権利を獲得、イベント、新規カスタマー、新規常連客
		//================= draw10 ===================
		private void _draw10(kairo.unity.ui.Graphics g)
		{
			// The font in effect on entry; only the regular-bonus branch uses it, to measure the
			// width of a chip model's name for centering.
			kairo.unity.ui.Font font_bak = g.GetFont(null);
				
			// In the rank-up animation every timing comes from tempAnime_cnt, and its stages are
			// split by saleRankUp_animeTime[0..2].
			if (type_ == TYPE_SALE_RESULT_RANKUP)//業績結果によるランクアップ
			{
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, 52, 215, 202);
				
				g.DrawImage(apdat_.resEvent_.img[9], 30, 62);
				
				//ランクアップ表記
				int yy = 155;
				{
					g.SetColor(SC_WINDOW_BLACK);
					string buf = StringUtil.Replace(LT("<0>は"), apdat_.save_.strs[0]);
					g.DrawString(buf, 120, yy, 2);
				}
				yy += 20;
				{
					g.SetColor(SC_WINDOW_BLACK);
					string buf = StringUtil.Replace(LT("<0>つ星にランクアップ!"), java.lang.JString.ValueOf(p_data.depart_lv));
					g.DrawString(buf, 120, yy, 2);
				}
				
				//星表示
				{
					int cnt0 = 0;
					int cnt = tempAnime_cnt;//フレームカウント
					for (int i = 0; i < 5; i++)
					{
						// Draws at most five stars and never more than depart_lv, so a level of 3
						// shows stars 0 to 2.
						if(i >= p_data.depart_lv)break;
						
						// Each star starts five frames after the one before it, so star 2 has cnt
						// 0 when tempAnime_cnt is 10, and a star whose cnt is still negative is
						// skipped.
						cnt0 = 0 + i * 5;
						cnt = tempAnime_cnt - cnt0;
						if(cnt < 0)continue;
							
						int x = 94 + 13 * i;
						// The star's y is derived from its own cnt through RateConvert with the
						// ranges 0–45 and 64–82, and the stars are spaced 13 px apart from x 94.
						int netGP = GameUtil.RateConvert(cnt, 0, 45, 64, 82, true);
						// (cnt % 16) / 2 runs from 0 to 7, and the pairs below fold it into a
						// mirrored 0,2,3,4,4,3,2,0 cycle; for example cnt 5 gives 2, which maps to
						// frame 3.
						int starkind = (cnt % 16) / 2;
						if (starkind == 0 || starkind == 7) {
							starkind = 0;//顔
						}
						else if (starkind == 1 || starkind == 6) {
							starkind = 2;//ゆ・に
						}
						else if (starkind == 2 || starkind == 5) {
							starkind = 3;//輪郭
						}
						else if (starkind == 3 || starkind == 4) {
							starkind = 4;//星
						}
						
						//鳥の退避
						if (cnt >= 58 && cnt < 61) {
							// The 58–60 test must come before the cnt >= 45 test, because
							// otherwise those frames would fall into that case and get frame 0
							// instead of frame 5.
							starkind = 5;
						}
						//落下はじめ
						else if (cnt >= 45) {
							starkind = 0;
						}
						
						apdat_.DrawSeb(g, x, netGP, apdat_.resCom2_.seb[47], apdat_.resCom2_.img[18], starkind);
					}
				}
				
				//星の鳥
				{
					int x = 87;
					int y = 103;
					// The bird stage follows saleRankUp_animeTime: frame 0 alone before [0], frame
					// 0 with the overlay image before [1], and frame 1 with the overlay after
					// that.
					if (tempAnime_cnt < saleRankUp_animeTime[0]) {
						apdat_.DrawSeb(g, x, y, apdat_.resEvent_.seb[0], apdat_.resEvent_.img[8], 0);
					}				
					else if (tempAnime_cnt < saleRankUp_animeTime[1]) {
						apdat_.DrawSeb(g, x, y, apdat_.resEvent_.seb[0], apdat_.resEvent_.img[8], 0);
						g.DrawImage(apdat_.resEvent_.img[10], x - 15, y - 14);
					}
					else {
						apdat_.DrawSeb(g, x, y, apdat_.resEvent_.seb[0], apdat_.resEvent_.img[8], 1);
						g.DrawImage(apdat_.resEvent_.img[10], x - 15, y - 14);
					}
				}

				//回数と訪問アニメ
				if (tempAnime_cnt < saleRankUp_animeTime[2]) {
					int x = 141;
					int y = 131;
					apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[44], apdat_.resCom2_.img[100], 0);
					x = 170;
					y = 134;
					apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[45], apdat_.resCom2_.img[101], 0);
				}
				else {
					// (cnt + 5) % 16 / 8 alternates between 0 and 1 every 8 frames, and for
					// example cnt 3 gives 1, so start is 7 and the figure moves 1 px left.
					int setsubi = (tempAnime_cnt + 5) % 16 / 8;
					int start = 0 + setsubi * 7;
					//右左へ移動
					int x = 141;
					if (start == 7)x--;
					int y = 131;
					apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[44], apdat_.resCom2_.img[100], start);
					//ばってん顔
					{
						// tempAnime_cnt % 6 / 3 flips between 0 and 1 every 3 frames, so the
						// second figure alternates between frames 3 and 4.
						int realcnt = tempAnime_cnt % 6 / 3;
						int start2 = 3 + realcnt;
						x = 170;
						y = 134;
						apdat_.DrawSeb(g, x, y, apdat_.resCom2_.seb[45], apdat_.resCom2_.img[101], start2);
					}
				}
				
				//表記告知
				if (tempAnime_cnt >= saleRankUp_animeTime[2]) {
					// The prompt blinks after the animation ends: it shows when the remainder is
					// from 21 to 39, which is 19 of every 40 frames.
					if (tempAnime_cnt % 40 > 20) {
						apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
				
				// As in the other event branches, touch id 2 is registered once the window is
				// drawn.
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_ADVERTISE)//広告宣伝
			{
				int x = 120;
				
				{
					apdat_.DrawWindow(g, 222, 200, 0, "広告宣伝の方針");
					
					apdat_.DrawBox(g, 17, 54, 224, 205);
				}
				
				// maxV counts the entries whose unlock level in column 6 is no higher than
				// depart_lv, and only the first maxV rows are drawn and touchable.
				int maxV = 0;
				{
					for (int i = 0; i < PlayerData.ADVER_VALUE.Length; i++) {
						if (p_data.depart_lv < PlayerData.ADVER_VALUE[i][6]) {
						}
						else {
							maxV++;
						}
					}
				}
				
				//広告費合計表示
				int yy = 80 - 41;
				{
					g.SetColor(SC_WINDOW_BLUE);
					g.DrawString("合計広告費", 40, yy, 1);
					int hycnt = 0;
					// The total adds column 5 of every entry whose flg_adverUse is set, whether or
					// not that entry is within maxV.
					for (int i = 0; i < PlayerData.ADVER_VALUE.Length; i++) {
						if(p_data.flg_adverUse[i])
						{
							hycnt += PlayerData.ADVER_VALUE[i][5];
						}
					}
					g.DrawString(YEN("万円", hycnt), 201, yy, 4);
				}
				
				//表示
				for (int i = 0; i < maxV; i++)
				{
					int h = 6;
					// Rows sit 28 px apart starting at y 40, so row 1 is at 68; h is 6, so every
					// (h - 6) term adds nothing.
					yy = 81 - 41 + i * 28;
					
					//選択
					if(i == select_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(172, yy + 5 + (h - 6) + 8 + 11, 44, 17);
					}
					// Two touch areas, one on each side of the value, shift by (frame_ % 20) / 5,
					// which is 0 to 3 px, toward and away from the center; both carry the row
					// index OR-ed into 131072 and differ in their extend value and margins.
					GameView.AddTouch(g, 27, 151 - (frame_ % 20) / 5, yy + 5 + (h - 6) + 8, 60, 36, 131072 | i, kairo.unity.surface.TouchOption.Create(4).ExtendValues(65552).Margin(50, -10, 0, 0));
					GameView.AddTouch(g, 28, 203 + (frame_ % 20) / 5, yy + 5 + (h - 6) + 8, 60, 36, 131072 | i, kairo.unity.surface.TouchOption.Create(4).ExtendValues(65554).Margin(10, 50, 0, 0));
										
						//アイコン
						apdat_.DrawSeb(g, x - 97, yy + 24, apdat_.resCom2_.seb[49], apdat_.resCom2_.img[109], i);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(PlayerData.ADVER_NAME[i], x - 79, yy + 26);
						// Only the positions of the monthly label and the cost depend on the
						// language; the text drawn is the same.
						if(Jp())
						{
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString("月", x - 12, yy + 26);
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(LF("11"), YEN("万", PlayerData.ADVER_VALUE[i][5]), x + 42, yy + 26, 4);
						}
						else
						{
							g.SetColor(SC_WINDOW_BLUE);
							g.DrawString("月", x + 26, yy + 26);
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString(LF("11"), YEN("万", PlayerData.ADVER_VALUE[i][5]), x + 23, yy + 26, 4);
						}
						if(p_data.flg_adverUse[i])
						{
							g.SetColor(SC_WINDOW_BLACK);
							g.DrawString("する", x + 74, yy + 26, 2);
						}
						else
						{
							g.SetColor(SC_WINDOW_GRAY);
							g.DrawString("しない", x + 74, yy + 26, 2);
						}
				}
				
				//説明
				{
					// The explanation is drawn only when select_ is a shown row, so a selection at
					// or past maxV draws nothing here.
					if(select_ < maxV)
					{
						yy = 205;
						g.SetColor(SC_WINDOW_BLUE);
						g.DrawString(PlayerData.ADVER_EXPLAIN[select_], x, yy, 2);
					}
				}
			}
			else if (type_ == TYPE_EVENT_EXPAND)//イベント、拡張権利を獲得
			{
				int x = 120;
				
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, 52, 215, 202);
				
				g.DrawImage(apdat_.resEvent_.img[7], 30, 61);
				
				{
					int yy = 61;
					// value1_ 0, 1 and 2 pick icon frames 1, 2 and 3; any other value draws no
					// icon and leaves both text lines empty.
					if(value1_ == 0)
					{
						apdat_.DrawSeb(g, x - 12, yy + 20, apdat_.resCom2_.seb[37], apdat_.resCom2_.img[69], 1);
					}
					else if(value1_ == 1)
					{
						apdat_.DrawSeb(g, x - 12, yy + 20, apdat_.resCom2_.seb[37], apdat_.resCom2_.img[69], 2);
					}
					else if(value1_ == 2)
					{
						apdat_.DrawSeb(g, x - 12, yy + 20, apdat_.resCom2_.seb[37], apdat_.resCom2_.img[69], 3);
					}
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString("拡張権利", x + 0, 111, 2);
				}
				//説明
				Draw_miniC(g, 0, 45);
				Draw_miniC(g, 1, 65);
				Draw_miniC(g, 2, 175);
				Draw_miniC(g, 3, 195);
				{
					int yy = 91 + 56;
					// The clip height grows through RateConvert over frames 5 to 40 toward 44 px,
					// which reveals the two lines from the top down.
					int netRate = GameUtil.RateConvert(frame_, 5, 40, 0, 44, true);
					g.SetClip(0, yy, 240, netRate);
				
					string a = string.Empty;
					string b = string.Empty;
					yy += 16;
					
					if(value1_ == 0)
					{
						// The floor limit in the message depends on PlayerData.now_FNum: 8 floors
						// when it is 4 or less, and 12 otherwise.
						if (data_kasa.PlayerData.now_FNum <= 4)
						{
							a = "8階までの建築が";
						}
						else
						{
							a = "12階までの建築が";
						}
						b = "可能になりました!!";
					}
					else if(value1_ == 1)
					{
						a ="地下3階までの建築が";
						b = "可能になりました!!";
					}
					else if(value1_ == 2)
					{
						a = "横幅が広くなりました!!";
					}
					
					g.SetColor(SC_WINDOW_BLACK);
					// The one-line case is drawn at yy (163), and the two-line cases at 155 and
					// 173.
					if(value1_ == 2)
					{
						g.DrawString(a, x, yy, 2);
					}
					else
					{
						g.DrawString(a, x, yy - 8, 2);
						g.DrawString(b, x, yy - 8 + 12 + 6, 2);
					}
				
					g.ClearClip();
				}
				
				//表記告知
				if (frame_ >= 40) {
					if (frame_ % 40 > 20) {
						apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
				
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_EVENT_NEWCUSTOMER)//イベント、新規カスタマー
			{
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, 52, 215, 202);
				
				g.DrawImage(apdat_.resEvent_.img[0], 30, 61);
				
				//出現顧客
				int dx = 216;
				int dy = 118;
				int drawpx = dx;
				int drawpy = 0;
				// Customers wait in a row 17 px apart, starting at x 216, and each one slides 118
				// px left over eventComeCustomer_animeTime[1] frames.
				for (int i = 0; i < customer_v.Size(); i++) {
					int dd = 17;//距離
					drawpx = dx + i * dd;
					drawpy = 133;
					int netPX = GameUtil.RateConvert(frame_, 0, eventComeCustomer_animeTime[1], drawpx, drawpx - dy, true);
					// Later customers start further right, so once one is past x 226 the rest are
					// too, and the loop stops there.
					if (netPX > dx + 10)break;//描くのを止める
					Customer customer = (Customer)customer_v.ElementAt(i);
					// The walkers are clipped to the picture area, from x 77 to 210 and from y 64
					// to 143.
					g.SetClip(0 + 77, 0 + 64, 133, 143 - 64);
					// frame_ % 16 / 4 steps through walk frames 0 to 3, changing every 4 frames.
					int cnt = frame_ % 16;
					cnt /= 4;
					apdat_.DrawSeb(g, netPX, drawpy, apdat_.resHuman_.seb[0], apdat_.resHuman_.img[customer.imgId_], cnt);
					g.ClearClip();
					//疑問符
					if (i == 0 && frame_ > eventComeCustomer_animeTime[1]) {
						// Only the first customer gets the question mark, only after arriving, and
						// it bobs 1 px along with the walk frame.
						g.DrawImage(apdat_.resEvent_.img[1], netPX - 17, drawpy - 21 - 17 - 1 + (cnt % 2));
					}
				}
				
				//文章
				int y = 158;
				// The text clip opens up to 28 px over frames 5 to eventComeCustomer_animeTime[0],
				// and the prompt waits for animeTime[1].
				int netGP = GameUtil.RateConvert(frame_, 5, eventComeCustomer_animeTime[0], 0, 28, true);
				g.SetClip(0, y, 240, netGP);
				
				string a = string.Empty;
				string b = string.Empty;
				
				a = StringUtil.Replace(LT("<0>から新しい利用客が"), apart_area.name_);
				b = "来れるようになりました。";
				
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LF("10"), a, 120, y, 2);
				y += 16;
				g.DrawString(LF("10"), b, 120, y, 2);
				
				g.ClearClip();
					
				//表記告知
				if(frame_ >= eventComeCustomer_animeTime[1])
				{
					if (frame_ % 40 > 20)
					{
						apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
				
				GameView.AddTouch(2);
				
			}
			else if (type_ == TYPE_EVENT_NEWREGULAR)//イベント、新規常連客
			{
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, 52, 215, 202);
				
				g.DrawImage(apdat_.resCom2_.img[31], 30, 61);
				
				int yy = 131 - 13;
				//アニメーションしているキャラ
				int cnt = frame_ % 16;
				cnt /= 4;
				apdat_.DrawSeb(g, 120, yy, apdat_.resHuman_.seb[0], apdat_.resHuman_.img[customer_select.imgId_], cnt);
				
				//エレベーターの影
				g.DrawImage(apdat_.resCom2_.img[68], 112, yy - 24);
				
				//疑問符
				g.DrawImage(apdat_.resEvent_.img[6], 103, yy - 21 - 17 - 1 + (cnt % 2));
					
				//説明
				Draw_miniC(g, 0, 45);
				Draw_miniC(g, 1, 65);
				Draw_miniC(g, 2, 175);
				Draw_miniC(g, 3, 195);
				yy = 149;
				// The three lines are revealed by a clip that grows to 44 px over frames 5 to 60,
				// and the prompt below also waits until frame 60.
				int netGP = GameUtil.RateConvert(frame_, 5, 60, 0, 44, true);
				g.SetClip(0, yy, 240, netGP);
				
				string a = string.Empty;
				// In Japanese only, the honorific is added after the regular's name.
				if (Jp()) {
					a = "No." + customer_select.id_ + " " + customer_select.name_ + "さん";
				}
				else {
					a = "No." + customer_select.id_ + " " + customer_select.name_;
				}
				// regular_chipModelId indexes chipModels_K_ directly, and the model's name fills
				// the "satisfied with" line.
				ChipModel m_ = apdat_.chipModels_K_[customer_select.regular_chipModelId];
				
				g.SetColor(SC_WINDOW_BLACK);
				g.DrawString(LF("10"), a, 120, yy, 2);
				yy += 16;
				a = StringUtil.Replace(LT("<0>に満足して"), m_.name_);
				g.DrawString(LF("10"), a, 120, yy, 2);
				yy += 16;
				g.SetColor(SC_WINDOW_BLUE);
				g.DrawString(LF("10"), "ごひいきの常連になりました!!", 120, yy, 2);
				
				g.ClearClip();
				
				//表記告知
				if (frame_ >= 60) {
					if (frame_ % 40 > 20)
					{
						apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
				
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_EVENT_NEWREGULAR_BONUS)//イベント、新規常連客のボーナス
			{
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, 52, 215, 202);
				
				g.DrawImage(apdat_.resEvent_.img[7], 30, 60);
				
				//説明
				Draw_miniC(g, 0, 45);
				Draw_miniC(g, 1, 65);
				Draw_miniC(g, 2, 175);
				Draw_miniC(g, 3, 195);
				int yy = 149;
				{
					int netRate = GameUtil.RateConvert(frame_, 5, 60, 0, 44, true);
					g.SetClip(0, yy, 240, netRate);
	
					// regularBonus_id_ 1 to 6 choose both the message here and the picture drawn
					// after frame 30; any other value draws neither.
					if (customer_select.regularBonus_id_ == 1)
					{
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("<0>さんに"), customer_select.name_), 120, yy, 2);
						yy += 16;
						
						ChipModel m_ = apdat_.chipModels_K_[customer_select.regularBonus_param_];
						g.SetColor(SC_WINDOW_BLUE);
						// The blue name and the black particle are centered as one piece of width
						// name + 12; for example, a 60 px name starts at x 84 and the particle at
						// 144.
						g.DrawString(LF("11"), m_.name_, 120 - (font_bak.StringWidth(m_.name_) + 12) / 2, yy);
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), "を", 120 - (font_bak.StringWidth(m_.name_) + 12) / 2 + font_bak.StringWidth(m_.name_), yy);
						
						yy += 16;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), "紹介してもらいました。", 120, yy, 2);
					}
					else if (customer_select.regularBonus_id_ == 2)
					{
						// The two-line bonus messages start 8 px lower than the three-line one, so
						// they stay centered in the same clip.
						yy += 8;
						
						Customer c = apdat_.customer[customer_select.regularBonus_param_];
						
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("<0>さんが"), c.name_), 120, yy, 2);
						yy += 16;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), "お店に来るようになりました。", 120, yy, 2);
					}
					else if (customer_select.regularBonus_id_ == 3)
					{
						yy += 8;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("<0>さんから"), customer_select.name_), 120, yy, 2);
						yy += 16;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("ﾊｰﾄを <0> もらいました。"), java.lang.JString.ValueOf(customer_select.regularBonus_param_)), 120, yy, 2);
					}
					else if (customer_select.regularBonus_id_ == 4)
					{
						yy += 8;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("<0>さんから"), customer_select.name_), 120, yy, 2);
						yy += 16;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("人気を <0> もらいました。"), java.lang.JString.ValueOf(customer_select.regularBonus_param_)), 120, yy, 2);
					}
					else if (customer_select.regularBonus_id_ == 5)
					{
						yy += 8;
						Clerk c = apdat_.clerk[customer_select.regularBonus_param_];
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("<0>さんを"), c.name_), 120, yy, 2);
						yy += 16;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), "雇用できるようになりました。", 120, yy, 2);
					}
					else if (customer_select.regularBonus_id_ == 6)
					{
						yy += 8;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("<0>さんから"), customer_select.name_), 120, yy, 2);
						yy += 16;
						g.SetColor(SC_WINDOW_BLACK);
						g.DrawString(LF("11"), StringUtil.Replace(LT("<0> もらいました。"),YEN("万円", customer_select.regularBonus_param_)), 120, yy, 2);
					}
					
					g.ClearClip();
				}
				
				//絵
				if(frame_ > 30)
				{
					// Pictures appear only after frame 30 and are drawn outside the clip, so they
					// are not cut off by the text reveal.
					if (customer_select.regularBonus_id_ == 1)
					{
						yy = 84;
						ChipModel m_ = apdat_.chipModels_K_[customer_select.regularBonus_param_];
						// Models with id_ 3 and 4 are drawn as animation frames at fixed x; the
						// others are centered from their width in 32 px tiles, so size_yoko_ 2
						// starts at x 88.
						if (m_.id_ == 3)//信用（キャラが出る）
						{
							apdat_.DrawSeb(g, 92, yy, apdat_.resCom_.seb[m_.seb_], apdat_.resCom_.img[m_.img_], 0);
						}
						else if (m_.id_ == 4)//情報（でかい）
						{
							apdat_.DrawSeb(g, 104, yy, apdat_.resCom_.seb[m_.seb_], apdat_.resCom_.img[m_.img_], 1);
						}
						else
						{
							g.DrawImage(apdat_.resCom_.img[m_.img_], 120 - m_.size_yoko_ * 32 / 2, yy);
						}
					}
					else if (customer_select.regularBonus_id_ == 2)
					{
						yy = 116;
						Customer c = apdat_.customer[customer_select.regularBonus_param_];
						apdat_.DrawSeb(g, 120, yy, apdat_.resHuman_.seb[0], apdat_.resHuman_.img[c.imgId_], 0);
						g.DrawImage(apdat_.resEvent_.img[1], 102, yy - 21 - 17 - 1);
					}
					else if (customer_select.regularBonus_id_ == 3)
					{
						yy = 83;
						
						g.DrawImage(apdat_.resCom2_.img[14], 84, yy, 0, 0, 15, 15);
						
						apdat_.DrawNumImage(g, 6, customer_select.regularBonus_param_, 114, yy + 3, 0, 2);
						g.DrawImage(apdat_.resCom2_.img[97], 129, yy + 4);
					}
					else if (customer_select.regularBonus_id_ == 4)
					{
						yy = 83;
						
						g.DrawImage(apdat_.resCom2_.img[98], 81, yy + 1);
						
						apdat_.DrawNumImage(g, 6, customer_select.regularBonus_param_, 114, yy + 3, 0, 2);
						g.DrawImage(apdat_.resCom2_.img[97], 129, yy + 4);
					}
					else if (customer_select.regularBonus_id_ == 5)
					{
						yy = 116;
						Clerk c = apdat_.clerk[customer_select.regularBonus_param_];
						apdat_.DrawSeb(g, 120, yy, apdat_.resCom2_.seb[29], apdat_.resCom2_.img[c.imgId_], 0);
						g.DrawImage(apdat_.resCom2_.img[99], 97, yy - 40);
					}
					else if (customer_select.regularBonus_id_ == 6)
					{
						yy = 83;
						
						// In Japanese the number moves 8 px left and its trailing image 8 px
						// right.
						int bias = 0;
						if (Jp()) {
							bias = 8;
						}
						int money = customer_select.regularBonus_param_;
						if (Jp() == false) {
							// Outside Japanese, when system setting 14 is 0, the shown amount is
							// ten times the stored bonus; the stored value itself is not changed.
							if (AppData.GetInstance().sysSave_.ints[14] == 0) {//通貨単位ドル
								money = money * 10;
							}
						}
						apdat_.DrawMoneyNumImage(g, 6, money, 114 - bias, yy + 3, 0, 4);
						g.DrawImage(apdat_.resCom2_.img[97], 134 + bias, yy + 4);
					}
				}
				
				//テナント頭上（左）
				yy = 138;
				int kind;
				int setsubi;
				// After frame 20 the tenant figure switches to animation 11, frame 1, with an
				// extra image above it; before that it uses animation 0, frame 0.
				if (frame_ > 20) {
					kind = 1;
					setsubi = 11;
					g.DrawImage(apdat_.resCom2_.img[96], 148, yy - 38);
				}
				else {
					kind = 0;
					setsubi = 0;
				}
				apdat_.DrawSeb(g, 167, yy, apdat_.resHuman_.seb[setsubi], apdat_.resHuman_.img[customer_select.imgId_], kind);
				g.DrawImage(apdat_.resCom2_.img[68], 159, yy - 24);
				
				//表記告知
				if (frame_ >= 60) {
					if (frame_ % 40 > 20)
					{
						apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
				
				GameView.AddTouch(2);
			}
			else if (type_ == TYPE_EVENT_RIVALAPPEAR || type_ == TYPE_EVENT_RIVALESCAPE)//イベント、競合店現れる・出ていく
			{
				// Both rival events share one drawing routine, which also handles its own touch
				// setup if it has any.
				Draw_areaRivalInfo(g);
			}
			else if (type_ == TYPE_EVENT_DEPART_RANKUP)
			{
			}
			else if (type_ == TYPE_EVENT_PROJECT_WEATHER || type_ == TYPE_EVENT_PROJECT_BUSINESS)//イベント、天候プロジェクト・景気プロジェクト
			{
				apdat_.DrawWindow(g, 204, 176, 0, "イベント");
				apdat_.DrawBox(g, 26, 52, 215, 202);
				
				int yy = 61;
				g.DrawImage(apdat_.resEvent_.img[7], 30, yy);
				
				// The weather and business projects differ only in icon frame (4 or 5) and message
				// text.
				if (type_ == TYPE_EVENT_PROJECT_WEATHER)
				{
					apdat_.DrawSeb(g, 120 - 12, 61 + 20, apdat_.resCom2_.seb[37], apdat_.resCom2_.img[69], 4);
				}
				else if (type_ == TYPE_EVENT_PROJECT_BUSINESS)
				{
					apdat_.DrawSeb(g, 120 - 12, 61 + 20, apdat_.resCom2_.seb[37], apdat_.resCom2_.img[69], 5);
				}
				
				yy += 24;
				
				//説明
				g.SetColor(SC_WINDOW_BLACK);
				Draw_miniC(g, 0, 45);
				Draw_miniC(g, 1, 65);
				Draw_miniC(g, 2, 175);
				Draw_miniC(g, 3, 195);
				{
					// This reassignment replaces the earlier yy += 24, and the two lines land at
					// 153 and 173 inside a clip that grows over frames 5 to 40.
					yy = 91 + 56;
					int netRate = GameUtil.RateConvert(frame_, 5, 40, 0, 44, true);
					g.SetClip(0, yy, 240, netRate);
				
					string a = string.Empty;
					string b = string.Empty;
					yy += 16;
					
					if(type_ == TYPE_EVENT_PROJECT_WEATHER)
					{
						a = "悪天候でもお客さんが";
						b = "来やすくなりました!!";
					}
					else if(type_ == TYPE_EVENT_PROJECT_BUSINESS)
					{
						a = "お客さんが不景気に";
						b = "影響されにくくなりました!!";
					}
					
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(a, 120, yy - 10, 2);
					g.DrawString(b, 120, yy + 10, 2);
				
					g.ClearClip();
				}
				
				//表記告知
				if (frame_ >= 40) {
					if (frame_ % 40 > 20) {
						apdat_.DrawSeb(g, 203, 192, apdat_.resCom2_.seb[24], apdat_.resCom2_.img[47], 0);
					}
				}
				
				GameView.AddTouch(2);
			}
			else
			{
				// Any type not handled in this method is drawn by _draw3.
				_draw3(g);
			}
		}
	}
}

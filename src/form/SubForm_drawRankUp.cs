/*
 * Draws the rank-up window for sub-form type 82, lays out generic framed windows, and restores the
 * BGM volume when certain sub-form types finish. _draw3 reads the current rank (p_data.depart_lv),
 * the next rank's requirements (ranking_eva) and the per-condition achievement flags (flg_rup) to
 * build the screen. It also registers the command button as touch target 2. DrawWindow returns a
 * shared, reused coordinate array that callers read for layout.
 */
using kairo.unity;
using kairo.unity.ui;
using kairo.unity.util;
namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Draws only when type_ is 82; for any other type it draws nothing.
		/// </summary>
		private void _draw3(kairo.unity.ui.Graphics g)
		{
			if (this.type_ == 82)
			{
				this.apdat_.DrawWindow(g, 222, 204, 0, "ﾗﾝｸｱｯﾌﾟ");
				this.apdat_.DrawBox(g, 17, 55, 224, 198);
				int num = 39;
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				g.DrawString(this.apdat_.save_.strs[0], 33f, (float)num);
				// Shows five rank icons: the first depart_lv use the sprite cell at x 0 and the
				// rest the cell at x 11, so depart_lv 2 gives two icons of the first cell and
				// three of the second.
				for (int i = 0; i < 5; i++)
				{
					if (i < this.p_data.depart_lv)
					{
						g.DrawImage(this.apdat_.resCom2_.img[18], (float)(146 + 13 * i), (float)num, 0, 0, 11, 12);
					}
					else
					{
						g.DrawImage(this.apdat_.resCom2_.img[18], (float)(146 + 13 * i), (float)num, 11, 0, 11, 12);
					}
				}
				// At depart_lv 5 or above there is no next rank, so the conditions and button are
				// skipped. This also keeps the ranking_eva lookup below within indices 0 to 4.
				if (this.p_data.depart_lv >= 5)
				{
					return;
				}
				data_kasa.RankingEva rankingEva = this.apdat_.ranking_eva[this.p_data.depart_lv];
				num = 64;
				g.DrawImage(this.apdat_.resCom2_.img[100], 45f, (float)(num - 7), 16, 0, 16, 21);
				g.DrawImage(this.apdat_.resCom2_.img[101], 178f, (float)(num - 7), 0, 0, 16, 21);
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				g.DrawString("ランクアップ条件", 120f, (float)num, 2);
				// Each condition row moves down the screen (y 92, 119, 146, 173), and its
				// requirement is right-aligned at x 169. Its status at x 199 is black when the
				// matching flg_rup entry is set and red otherwise.
				num += 28;
				g.SetColor(form.SubForm.SC_WINDOW_BLUE);
				g.DrawString(LF("10"), "月間売上", 25f, (float)num);
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				g.DrawString(LF("10"), StringUtil.Replace(form.MyFormBase.LT("<0>以上"), java.lang.JString.ValueOf((object)form.MyFormBase.YEN("万円", (long)rankingEva.monthRankUp_term_income))), 169f, (float)num, 4);
				if (this.p_data.flg_rup[0])
				{
					g.SetColor(form.SubForm.SC_WINDOW_BLACK);
					g.DrawString(LF("10"), "達成", 199f, (float)num, 2);
				}
				else
				{
					g.SetColor(form.SubForm.SC_WINDOW_RED);
					g.DrawString(LF("10"), "未達成", 199f, (float)num, 2);
				}
				num += 27;
				g.SetColor(form.SubForm.SC_WINDOW_BLUE);
				g.DrawString(LF("10"), "店舗数", 25f, (float)num);
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				g.DrawString(LF("10"), StringUtil.Replace(form.MyFormBase.LT("<0>軒以上"), java.lang.JString.ValueOf((object)main.AppData.CommaSeparate(rankingEva.monthRankUp_term_tenantRootNum))), 169f, (float)num, 4);
				if (this.p_data.flg_rup[1])
				{
					g.SetColor(form.SubForm.SC_WINDOW_BLACK);
					g.DrawString(LF("10"), "達成", 199f, (float)num, 2);
				}
				else
				{
					g.SetColor(form.SubForm.SC_WINDOW_RED);
					g.DrawString(LF("10"), "未達成", 199f, (float)num, 2);
				}
				num += 27;
				g.SetColor(form.SubForm.SC_WINDOW_BLUE);
				g.DrawString(LF("10"), "常連数 ", 25f, (float)num);
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				g.DrawString(LF("10"), StringUtil.Replace(form.MyFormBase.LT("<0>人以上"), java.lang.JString.ValueOf((object)main.AppData.CommaSeparate(rankingEva.monthRankUp_term_regularNum))), 169f, (float)num, 4);
				if (this.p_data.flg_rup[2])
				{
					g.SetColor(form.SubForm.SC_WINDOW_BLACK);
					g.DrawString(LF("10"), "達成", 199f, (float)num, 2);
				}
				else
				{
					g.SetColor(form.SubForm.SC_WINDOW_RED);
					g.DrawString(LF("10"), "未達成", 199f, (float)num, 2);
				}
				// The fourth condition names a building: the chip model is looked up by the tenant
				// id stored in this rank's requirements.
				data_kasa.ChipModel chipModel = this.apdat_.chipModels_K_[rankingEva.monthRankUp_term_tenantId];
				num += 27;
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				g.DrawString(LF("10"), StringUtil.Replace(form.MyFormBase.LT("<0>を建設する"), java.lang.JString.ValueOf((object)chipModel.name_)), 90f, (float)num, 2);
				if (this.p_data.flg_rup[3])
				{
					g.SetColor(form.SubForm.SC_WINDOW_BLACK);
					g.DrawString(LF("10"), "達成", 199f, (float)num, 2);
				}
				else
				{
					g.SetColor(form.SubForm.SC_WINDOW_RED);
					g.DrawString(LF("10"), "未達成", 199f, (float)num, 2);
				}
				num = 204;
				g.SetColor(form.SubForm.SC_WINDOW_SELECT);
				// The highlight bar moves 18 pixels per select_ step from y 201.
				g.FillRect(82f, (float)(num - 3 + 18 * this.select_), 76f, 17f);
				this.apdat_.resCom2_.seb[0].Draw(g, 165f, (float)(num + 5 + 18 * this.select_), this.apdat_.resCom2_.img, -1);
				g.SetColor(form.SubForm.SC_WINDOW_BLACK);
				string text;
				// value1_ of 0 selects the apply label; any other value shows the close label.
				if (this.value1_ == 0)
				{
					text = "申請する";
				}
				else
				{
					text = "閉じる";
				}
				// DrawCommand's returned rectangle becomes the hit area for touch id 2.
				int[] array = this.DrawCommand(g, text, 120, num, 2, true, 1, true);
				surface.GameView.AddTouch(g, 2, array[0], array[1], array[2], array[3], 0, kairo.unity.surface.TouchOption.Create(2));
				return;
			}
		}
		/// <summary>
		/// Centres the window on 120,120 and fills drawWindow_tmp with the outer bounds (0 top, 1
		/// right, 2 bottom, 3 left) and inner bounds (4 to 7). The top is offset by 16 for the
		/// title. For width 200 and height 160: top 56, left 20, right 220, bottom 200. The array
		/// is allocated once and overwritten on each call, so a caller holding it sees later calls'
		/// values.
		/// </summary>
		internal override int[] DrawWindow(kairo.unity.ui.Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag)
		{
			if (this.drawWindow_tmp == null)
			{
				this.drawWindow_tmp = new int[8];
			}
			this.apdat_.DrawWindow(g, width, height, 0, title);
			this.drawWindow_tmp[0] = 120 - height / 2 + 16;
			this.drawWindow_tmp[3] = 120 - width / 2;
			this.drawWindow_tmp[1] = this.drawWindow_tmp[3] + width;
			this.drawWindow_tmp[2] = this.drawWindow_tmp[0] + height - 16;
			this.drawWindow_tmp[7] = this.drawWindow_tmp[3] + sideSpace;
			this.drawWindow_tmp[5] = this.drawWindow_tmp[1] - sideSpace;
			this.drawWindow_tmp[4] = this.drawWindow_tmp[0] + topSpace;
			this.drawWindow_tmp[6] = this.drawWindow_tmp[2] - bottomSpace;
			// The inner box is drawn only when flag passes BitUtil.Check with 4.
			if (kairo.unity.util.BitUtil.Check(flag, 4))
			{
				this.apdat_.DrawBox(g, this.drawWindow_tmp[7], this.drawWindow_tmp[4], this.drawWindow_tmp[5], this.drawWindow_tmp[6]);
			}
			return this.drawWindow_tmp;
		}
		public override bool Finish()
		{
			// These sub-form types reset the BGM volume through SetBgmVolume before the base
			// Finish runs.
			if (this.type_ == 9
				|| this.type_ == 25 
				|| this.type_ == 34 
				|| this.type_ == 71 
				|| this.type_ == 73 
				|| this.type_ == 74 
				|| this.type_ == 75)
			{
				this.apdat_.SetBgmVolume();
			}
			return base.Finish();
		}
		public override bool Resume()
		{
			return base.Resume();
		}
	}
}

/*
 * Draws one of several sub-form popup windows, chosen by comparing type_ against the form's type
 * constants: a five-round pre-battle table, rival info (delegated to Draw_areaRivalInfo), the
 * floor-manager assignment list, a clerk detail card, and the yearly sales-ranking result with a
 * rolling-digit animation. Any type_ not matched here is passed on to _draw10, so these draw
 * methods form a chain. The branches read shared form state (select_, frame_, tempAnime_cnt,
 * temp_flgSetClerk, clerk_v, p_data, apdat_) and do not change it. Several branches also register
 * touch regions with GameView.AddTouch, whose ids the input handling uses to map taps back to rows
 * or commands.
 */
using data_kasa;
using game_kasa;
using java.lang;
using java.util;
using main;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;
using UnityEngine;

namespace form {
    public partial class SubForm : MyFormBase {
        /// <summary>
        /// Only the first matching type_ branch runs. The empty invest-sale and
        /// level-up/construct-select branches draw nothing, and they still keep those types from
        /// reaching _draw10.
        /// </summary>
        private void _draw9(kairo.unity.ui.Graphics g)
        {
            if (type_ == TYPE_AREA_INVEST_SALE)
            {
            }
            else if (type_ == TYPE_AREA_LVUP || type_ == TYPE_AREA_CONST_SELECT)
            {
            }
            else if (type_ == TYPE_AREA_BATTLE)
            {
                // The battle panel is static: titles and targets are parallel literal arrays read
                // by the same index, so both must keep five entries to match the loop bound of 5.
                apdat_.DrawWindow(g, 222, 156, 0, "対決前準備");
                apdat_.DrawBox(g, 17, 85, 224, 176);
                int y = 66;
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("ｽｺﾔｶﾃﾞﾊﾟｰﾄ", 36f, (float)y);
                y = 94;
                string[] titles = new string[5] { "売上対決", "来客数対決", "ﾊｰﾄ所持数", "所持金対決", "特殊ｺﾏﾝﾄﾞ" };
                string[] targets = new string[5] { "10,000,000万", "50人", "50", "5,000,000,000万", "設定なし" };
                for (int i = 0; i < 5; i++)
                {
                    g.SetColor(SC_WINDOW_BLACK);
                    // Rows are 16 px apart, so round i=0 sits at y=94 and round i=4 at y=158. The
                    // label is i+1, which gives "1R" through "5R".
                    g.DrawString(i + 1 + "R", 26f, y + i * 16);
                    g.SetColor(SC_WINDOW_BLUE);
                    g.DrawString(titles[i], 44f, y + i * 16);
                    g.SetColor(SC_WINDOW_BLACK);
                    g.DrawString(targets[i], 164f, y + i * 16, 2);
                }
                y = 184;
                g.SetColor(SC_WINDOW_SELECT);
                g.FillRect(90f, y, 60f, 17f);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("準備完了", 120f, y + 3, 2);
            }
            else if (type_ == TYPE_AREA_RIVAL_INFO)
            {
                Draw_areaRivalInfo(g);
            }
            else if (type_ == TYPE_CLERK_MANAGER)
            {
                // Floor-manager list: four fixed row frames, then one row for each enabled floor
                // slot, then a detail strip for the clerk in the selected row.
                apdat_.DrawWindow(g, 222, 181, 0, "ﾌﾛｱﾏﾈｰｼﾞｬｰ設定");
                apdat_.DrawBox(g, 17, TYPE_CLERK_SELECT_INFO, 224, 174);

                int y = TYPE_CUSTOMER_REGULAR_INFO;
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("担当", 35f, y);
                g.DrawString("店員名", 134f, y);

                string[] floorNames = new string[4] { "9F ⇔ 12F", "5F ⇔  8F", "1F ⇔  4F", "B1F ⇔ B3F" };
                y = TYPE_EVENT_EXPAND;
                // This first pass draws only the cell frames and the shaded label column for all
                // four rows, whatever the flags hold. Labels and names are drawn over them by the
                // next loop.
                for (int i = 0; i < 4; i++)
                {
                    g.SetColor(Graphics.GetColorOfRGB(215, 205, 227));
                    g.DrawRect(22f, y + TYPE_DEPART_POLICY_RANKUP * i, 197f, 22f);
                    g.DrawLine(89f, y + 23 * i, 89f, y + TYPE_DEPART_POLICY_RANKUP * (i + 1) - 2, 1f);
                    g.SetColor(Graphics.GetColorOfRGB(239, 232, 248));
                    g.FillRect(23f, y + TYPE_DEPART_POLICY_RANKUP * i + 1, 66f, 21f);
                }
                // j walks temp_flgSetClerk separately from the row index i. Each row takes the
                // next slot whose flag is true, so disabled floors leave no gaps. Example: flags
                // {false,true,true,true} puts slots 1..3 in rows 0..2, and row 3 finds j at the
                // array length and is skipped.
                int j = 0;
                for (int i = 0; i < 4; i++)
                {
                    // The highlight and cursor are drawn before the slot search, so the selected
                    // row is highlighted even when no enabled slot is left for it.
                    if (i == select_)
                    {
                        g.SetColor(SC_WINDOW_SELECT);
                        g.FillRect(94f, y + TYPE_DEPART_POLICY_RANKUP * i + 4, 122f, 15f);
                        apdat_.resCom2_.seb[0].Draw(g, 220f, y + TYPE_DEPART_POLICY_RANKUP * i + 11, apdat_.resCom2_.img, -1);
                    }
                    for (; j < temp_flgSetClerk.Length && !temp_flgSetClerk[j]; j++)
                    {
                    }
                    if (j == temp_flgSetClerk.Length)
                    {
                        continue;
                    }
                    g.SetColor(Graphics.GetColorOfRGB(0, 0, 255));
                    // Slots 0..2 and slot 3 differ only in label x (31 vs 25). A slot index above
                    // 3 draws no floor label.
                    if (j < 3)
                    {
                        g.DrawString(floorNames[j], 31f, y + TYPE_DEPART_POLICY_RANKUP * i + 6);
                    }
                    if (j == 3)
                    {
                        g.DrawString(floorNames[j], 25f, y + TYPE_DEPART_POLICY_RANKUP * i + 6);
                    }
                    // A clerk_id of -1 means no clerk is assigned and "設定なし" is shown instead of a
                    // name. Both cases register the same touch id, 131072 | i, which carries the
                    // row index rather than the slot. Row 2, for example, reports 131074.
                    if (p_data.clerk_id[j] != -1)
                    {
                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString(apdat_.clerk[p_data.clerk_id[j]].name_, 155f, y + TYPE_DEPART_POLICY_RANKUP * i + 6, 2);
                        surface.GameView.AddTouch(g, 11, 92, y + TYPE_DEPART_POLICY_RANKUP * i + 3, 126, 17, 131072 | i, TouchOption.Create(16).Margin(i == 0 ? 0 : 0, 0, 6, 6));
                    }
                    else
                    {
                        g.SetColor(SC_WINDOW_GRAY);
                        g.DrawString("設定なし", 155f, y + TYPE_DEPART_POLICY_RANKUP * i + 6, 2);
                        surface.GameView.AddTouch(g, 11, 92, y + TYPE_DEPART_POLICY_RANKUP * i + 3, 126, 17, 131072 | i, TouchOption.Create(16).Margin(i == 0 ? 0 : 0, 0, 6, 6));
                    }
                    j++;
                }
                // j is recomputed as the number of leading false flags, which is the index of the
                // first enabled slot.
                j = 0;
                for (int i = 0; i < temp_flgSetClerk.Length; i++)
                {
                    if (temp_flgSetClerk[i])
                    {
                        break;
                    }
                    j++;
                }
                // The selected row maps to slot select_ + j. This matches the rows drawn above
                // when the enabled flags form one unbroken run. Example: flags
                // {false,true,true,true} with select_=1 gives slot 2. The length check keeps the
                // clerk_id index in range.
                if (select_ + j < p_data.clerk_id.Length)
                {
                    // -1 marks an empty slot, and for it no detail strip is drawn.
                    int clerkId = p_data.clerk_id[select_ + j];
                    if (clerkId != -1)
                    {
                        int infoY = 177;
                        Clerk clerk = apdat_.clerk[clerkId];
                        g.SetColor(SC_WINDOW_BLUE);
                        g.DrawString("気配り", 24f, infoY);
                        g.DrawString("察知力", 90f, infoY);
                        g.DrawString("月給 ", 155f, infoY);

                        g.SetColor(SC_WINDOW_BLACK);
                        g.DrawString(string.Empty + clerk.tender_, 78f, infoY, 4);
                        g.DrawString(string.Empty + clerk.sharp_, 144f, infoY, 4);
                        g.DrawString(LF(",+6"), YEN("万", clerk.salary_), 217f, infoY, 4);
                        infoY += 16;
                        g.DrawString(clerk.explain_, 120f, infoY, 2);
                    }
                }

            }
            else if (type_ == TYPE_CLERK_INFO || type_ == TYPE_CLERK_INFO_DEPART || type_ == TYPE_CLERK_SELECT_INFO)
            {
                // In select mode the title shows a 1-based page counter, so select_=0 with five
                // clerks reads "1/5". The arrows are drawn left and right of x=120 and pushed
                // outward by frame_ % 20 / 5, which steps 0..3 and then wraps every 20 frames.
                if (type_ == TYPE_CLERK_SELECT_INFO)
                {
                    apdat_.DrawWindow(g, 222, 150, 0, LT("店員情報") + " " + (select_ + 1) + "/" + clerk_v.Size());
                    apdat_.DrawBox(g, 17, 91, 224, 171);
                    surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, TYPE_CUSTOMER_REGULAR_INFO, apdat_.resCom2_.seb[11], 3, 16);
                    surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, TYPE_CUSTOMER_REGULAR_INFO, apdat_.resCom2_.seb[11], 2, 18);
                }
                else
                {
                    apdat_.DrawWindow(g, 222, 150, 0, "店員情報");
                    apdat_.DrawBox(g, 17, 91, 224, 171);
                }

                Clerk clerk;
                // Select mode takes the clerk at select_ from clerk_v. The other two modes show
                // SubForm's static clerk field.
                if (type_ == TYPE_CLERK_SELECT_INFO)
                {
                    clerk = (Clerk)clerk_v.ElementAt(select_);
                }
                else
                {
                    clerk = SubForm.clerk;
                }
                int y = TYPE_EVENT_EXPAND;
                int x = 84;
                g.DrawImage(apdat_.resCom2_.img[clerk.imgId_], x - TYPE_SKILL_EQUIPCHANGE, y - 6, 0, 21, 14, 21);
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(StringUtil.Replace(LT("<0>さん"), JString.ValueOf((object)clerk.name_)), x, y);
                y = 98;
                // The bonus line is centred by halving the combined width of the kind and value
                // strings and subtracting 10. Example: widths 60 and 40 give x = 120 - 50 - 10 =
                // 60. "品質" follows the kind string, and the value is placed a fixed
                // TYPE_TENANT_LVUP further on.
                string bonusKind = StringUtil.Replace(LT("<0>系店舗"), JString.ValueOf((object)LT(TenantData.KIND_NAME[clerk.bonus_tenantKind_])));
                string bonusParam = StringUtil.Replace(LT("<0>ｱｯﾌﾟ"), JString.ValueOf(clerk.bonus_param_));
                int stringLength = GetStringLength(g, bonusKind) + GetStringLength(g, bonusParam);
                x = 120 - stringLength / 2 - 10;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString(LF(",-5"), bonusKind, x, y);
                x += GetStringLength(g, bonusKind);
                g.DrawString("品質", x, y);
                x += TYPE_TENANT_LVUP;
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString(bonusParam, x, y);
                y += 19;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("気配り", 26f, y);
                g.DrawString("察知力", 130f, y);
                apdat_.DrawNumImage(g, 6, clerk.tender_, 96, y + 1, 0, 20);
                apdat_.DrawNumImage(g, 6, clerk.sharp_, 199, y + 1, 0, 20);
                y += 17;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString("契約金", 26f, y);
                g.DrawString(LF(",-4"), "月給", 130f, y);
                // Outside Japanese mode, when sysSave_.ints[14] is 0, the contract fee and the
                // salary are shown multiplied by 10, so a contract_ of 300 is drawn as 3000. In
                // every other case the raw value is drawn.
                if (!Jp())
                {
                    if (apdat_.sysSave_.ints[14] == 0)
                    {
                        apdat_.DrawMoneyNumImage(g, 6, clerk.contract_ * 10, 106, y + 1, 0, 20);
                    }
                    else
                    {
                        apdat_.DrawMoneyNumImage(g, 6, clerk.contract_, 106, y + 1, 0, 20);
                    }
                }
                else
                {
                    apdat_.DrawMoneyNumImage(g, 6, clerk.contract_, 106, y + 1, 0, 20);
                }
                if (!Jp())
                {
                    if (apdat_.sysSave_.ints[14] == 0)
                    {
                        apdat_.DrawMoneyNumImage(g, 6, clerk.salary_ * 10, 199, y + 1, 0, 20);
                    }
                    else
                    {
                        apdat_.DrawMoneyNumImage(g, 6, clerk.salary_, 199, y + 1, 0, 20);
                    }
                }
                else
                {
                    apdat_.DrawMoneyNumImage(g, 6, clerk.salary_, 199, y + 1, 0, 20);
                }
                y += 19;
                g.SetColor(SC_WINDOW_BLACK);
                // The divider is drawn 5 px above the explanation text, after the text itself.
                g.DrawString(clerk.explain_, 120f, y, 2);
                g.SetColor(Graphics.GetColorOfRGB(197, 227, 245));
                g.DrawLine(19f, y - 5, 221f, y - 5, 1f);
                // The bottom command depends on the mode: 解雇する for info, 雇用する for select, 追跡する for
                // depart. All three register touch id 0 with option 2 at the rectangle returned by
                // DrawCommand, so the input side has to tell them apart by type_.
                if (type_ == TYPE_CLERK_INFO)
                {
                    y = 174;
                    string command = "解雇する";
                    int[] rect = DrawCommand(g, command, 120, y + 3, 2, true, 1, true);
                    surface.GameView.AddTouch(g, 2, rect[0], rect[1], rect[2], rect[3], 0, TouchOption.Create(2));
                }
                else if (type_ == TYPE_CLERK_SELECT_INFO)
                {
                    y = 174;
                    string command = "雇用する";
                    int[] rect = DrawCommand(g, command, 120, y + 3, 2, true, 1, true);
                    surface.GameView.AddTouch(g, 2, rect[0], rect[1], rect[2], rect[3], 0, TouchOption.Create(2));
                }
                else if (type_ == TYPE_CLERK_INFO_DEPART)
                {
                    y = 174;
                    string command = "追跡する";
                    int[] rect = DrawCommand(g, command, 120, y + 3, 2, true, 1, true);
                    surface.GameView.AddTouch(g, 2, rect[0], rect[1], rect[2], rect[3], 0, TouchOption.Create(2));
                }
            }
            else if (type_ == TYPE_SALE_RESULT)
            {
                // The sales result window reveals its parts in stages timed by tempAnime_cnt
                // against the thresholds in saleResult_animeTime.
                apdat_.DrawWindow(g, 222, 162, 0, "結果発表");
                apdat_.DrawBox(g, 17, 60, 224, 182);

                int y = TYPE_EVENT_PROJECT_BUSINESS;
                g.DrawImage(apdat_.resCom2_.img[TYPE_TENANT_INFO_BUILD], 30f, y);
                g.SetColor(Graphics.GetColorOfRGB(TYPE_SKILL_BUY_TENANT, 15, 10));
                g.DrawRect(58f, 85f, 127f, 23f);
                g.SetColor(Graphics.GetColorOfRGB(169, 119, 86));
                g.DrawRect(59f, 86f, 125f, 21f);
                g.SetColor(Graphics.GetColorOfRGB(254, 249, 235));
                g.FillRect(60f, 87f, 124f, 20f);
                y = 66;
                g.SetColor(SC_WINDOW_BLACK);
                g.DrawString("今年の一番売上の高い建物", 120f, y, 2);

                //ランキング
                y = TYPE_EVENT_PROJECT_WEATHER;
                int offsetX = 0;
                if (!Jp())
                {
                    offsetX = 8;
                }
                y = 106 - 14;
                g.SetColor(SC_WINDOW_BLUE);
                g.DrawString(LF("11,-5"), "全国ﾗﾝｸ", 67f, y);
                // Before threshold [0] no rank digits are drawn. Between [0] and [1] the digits
                // roll. After [1] the full rank is drawn as one number.
                if (tempAnime_cnt < saleResult_animeTime[0])
                {
                }
                else if (tempAnime_cnt < saleResult_animeTime[1])
                {
                    int baseX = 159;
                    int digitWidth = 9;
                    // The rank is split into digits placed right to left at 9 px steps from x=159,
                    // and offsetX adds 8 px outside Japanese mode. For rank 1234 the digits are
                    // 1234/1000=1, /100%10=2, /10%10=3 and %10=4.
                    int digit = p_data.now_departRank / 1000;
                    // Each digit shows a random 0..9 until it settles. The thousands digit settles
                    // 60 counts before threshold [1], the hundreds 40, the tens 20, and the ones
                    // at [1]. Leading digits appear only when the rank reaches their place value,
                    // so rank 57 leaves the thousands and hundreds slots blank.
                    if (tempAnime_cnt < saleResult_animeTime[1] - 60)
                    {
                        apdat_.DrawNumImage(g, 9, GameUtil.Random(10), baseX - digitWidth * 3 + offsetX, y - 1, 0, 4);
                    }
                    else if (p_data.now_departRank >= 1000)
                    {
                        apdat_.DrawNumImage(g, 9, digit, baseX - digitWidth * 3 + offsetX, y - 1, 0, 4);
                    }
                    digit = p_data.now_departRank / 100 % 10;
                    if (tempAnime_cnt < saleResult_animeTime[1] - 40)
                    {
                        apdat_.DrawNumImage(g, 9, GameUtil.Random(10), baseX - digitWidth * 2 + offsetX, y - 1, 0, 4);
                    }
                    else if (p_data.now_departRank >= 100)
                    {
                        apdat_.DrawNumImage(g, 9, digit, baseX - digitWidth * 2 + offsetX, y - 1, 0, 4);
                    }
                    digit = p_data.now_departRank / 10 % 10;
                    if (tempAnime_cnt < saleResult_animeTime[1] - 20)
                    {
                        apdat_.DrawNumImage(g, 9, GameUtil.Random(10), baseX - digitWidth + offsetX, y - 1, 0, 4);
                    }
                    else if (p_data.now_departRank >= 10)
                    {
                        apdat_.DrawNumImage(g, 9, digit, baseX - digitWidth + offsetX, y - 1, 0, 4);
                    }
                    digit = p_data.now_departRank % 10;
                    if (tempAnime_cnt < saleResult_animeTime[1])
                    {
                        apdat_.DrawNumImage(g, 9, GameUtil.Random(10), baseX + offsetX, y - 1, 0, 4);
                    }
                    else
                    {
                        apdat_.DrawNumImage(g, 9, digit, baseX + offsetX, y - 1, 0, 4);
                    }
                }
                else
                {
                    // After the roll the whole rank is drawn in one call at the same base x. The
                    // argument before the 4 is 1 here instead of the 0 used for single digits.
                    apdat_.DrawNumImage(g, 9, p_data.now_departRank, 159 + offsetX, y - 1, 1, 4);
                }
                g.DrawString("位", 178f, y, 4);
                y += 19;

                //いえ形
                y = 114;
                // The building image is shifted left from x=120 by size_yoko_ * 16. A size_yoko_
                // of 3 gives x=72.
                g.DrawImage(apdat_.resCom_.img[tenant_data.parent.chip_tenant.img_], (float)(120 - tenant_data.parent.chip_tenant.size_yoko_ * 16), (float)y);
                y = 165;
                g.SetColor(SC_WINDOW_BLACK);
                // number_shop is stored 0-based and shown 1-based with 号店.
                g.DrawString(tenant_data.parent.chip_tenant.name_ + " " + StringUtil.Replace(LT("<0>号店"), JString.ValueOf(tenant_data.number_shop + 1)), 120f, y, 2);

                y = 157;
                // Until threshold [2] both figures keep their intro poses, 0 and 1.
                if (tempAnime_cnt < saleResult_animeTime[2])
                {
                    apdat_.DrawSeb(g, 194, y, apdat_.resCom2_.seb[TYPE_SERVICE_INTRODUCE], apdat_.resCom2_.img[101], 0);
                    apdat_.DrawSeb(g, 48, y, apdat_.resCom2_.seb[TYPE_SKILL_GET], apdat_.resCom2_.img[100], 1);
                    g.DrawImage(apdat_.resCom2_.img[103], 26f, (float)(y - TYPE_SKILL_BUY_TOP));
                }
                else
                {
                    // The level is clamped to the last ranking_eva entry so the table index stays
                    // in range. Example: with 5 entries and depart_lv 7, entry 4 is used.
                    int level = p_data.depart_lv;
                    if (level >= apdat_.ranking_eva.Length)
                    {
                        level = apdat_.ranking_eva.Length - 1;
                    }
                    int goal_older = apdat_.ranking_eva[level].goal_older;
                    // A larger rank number is a worse place. If the rank fell since last time,
                    // both figures take pose 2. If it did not fall but is still above goal_older,
                    // they keep the intro poses. Otherwise they alternate between poses 3 and 4:
                    // tempAnime_cnt % 6 / 3 gives 0,0,0,1,1,1, and adding 3 turns that into
                    // 3,3,3,4,4,4.
                    if (p_data.now_departRank > p_data.pri_departRank)
                    {
                        apdat_.DrawSeb(g, 194, y, apdat_.resCom2_.seb[TYPE_SERVICE_INTRODUCE], apdat_.resCom2_.img[101], 2);
                        apdat_.DrawSeb(g, 48, y, apdat_.resCom2_.seb[TYPE_SKILL_GET], apdat_.resCom2_.img[100], 2);
                    }
                    else if (p_data.now_departRank > goal_older)
                    {
                        apdat_.DrawSeb(g, 194, y, apdat_.resCom2_.seb[TYPE_SERVICE_INTRODUCE], apdat_.resCom2_.img[101], 0);
                        apdat_.DrawSeb(g, 48, y, apdat_.resCom2_.seb[TYPE_SKILL_GET], apdat_.resCom2_.img[100], 1);
                    }
                    else
                    {
                        int pose = tempAnime_cnt % 6 / 3 + 3;
                        apdat_.DrawSeb(g, 194, y, apdat_.resCom2_.seb[TYPE_SERVICE_INTRODUCE], apdat_.resCom2_.img[101], pose);
                        apdat_.DrawSeb(g, 48, y, apdat_.resCom2_.seb[TYPE_SKILL_GET], apdat_.resCom2_.img[100], pose);
                    }
                }

                // The prize line appears 8 counts after threshold [2]. Its amount comes from
                // GetDepartRankingPrice for the current rank and is formatted with YEN in 万円.
                if (tempAnime_cnt >= saleResult_animeTime[2] + 8)
                {
                    y = 185;
                    int departRankingPrice = p_data.GetDepartRankingPrice(p_data.now_departRank);
                    g.SetColor(SC_WINDOW_BLACK);
                    string prizeText = StringUtil.Replace(LT("賞金  <0>ｹﾞｯﾄ"), JString.ValueOf((object)YEN("万円", departRankingPrice)));
                    g.DrawString(prizeText, 120f, y, 2);
                }
                // This touch is registered on every draw of the result window, including during
                // the animation.
                surface.GameView.AddTouch(2);
            }
            else
            {
                // Every type_ not handled above is drawn by the next method in the chain.
                _draw10(g);
            }
        }
    }
}

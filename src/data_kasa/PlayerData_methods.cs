/*
 * Implements PlayerData's behaviour. It is a lazily created singleton that NewGame resets or
 * Deserialize fills, then the game loop drives it through Update each frame and through
 * Update_week, Update_month and Update_year at calendar boundaries. Popularity from sales,
 * advertising and events flows into Cal_departSalePoint. That method starts a fever lasting
 * FEVER_TIME updates once the total reaches GetFeverPoint(), and queues a popup through
 * Regist_departEfPUp. Update_business moves the economy each week toward a randomly chosen goal,
 * and the next month's weather is drawn from shifting weights. Income is booked into player_income
 * through AddReportMonthPlus and AddReportMonthMinus, and Serialize and Deserialize share one
 * field order.
 */
using kairo.unity.ui;
using kairo.unity.util;
using java.io;
using form;
using game_kasa;
using main;

namespace data_kasa
{
    public partial class PlayerData
    {
        /// <summary>
        /// Only the firework pool is built here. The per-game arrays stay null and the depart_efPup
        /// slots stay empty until NewGame or Deserialize runs, so frame and draw methods need one
        /// of those two to run first. AppData.GetInstance() must already be usable because it is
        /// read first.
        /// </summary>
        public PlayerData()
        {
            apdat_ = AppData.GetInstance();
            ef_firework = new game_kasa.EffectObj[MAX_EF_FIREWORK];
            for (int ii = 0; ii < ef_firework.Length; ii++)
            {
                ef_firework[ii] = new game_kasa.EffectObj();
            }
        }

        /// <summary>
        /// Lazy singleton: the first call constructs the object, and later calls return the same
        /// one. Deserialize also reaches the object this way when it recomputes department totals.
        /// </summary>
        public static PlayerData GetInstance()
        {
            if (instance == null)
            {
                instance = new PlayerData();
            }
            return instance;
        }

        /// <summary>
        /// 新規ゲーム用の初期化
        /// </summary>
        public void NewGame()
        {
            num_heart = 10;
            now_departRank = 1000;
            pri_departRank = 1000;
            // With the current fever statics, GetFeverPoint() is 20000, so a new game starts at
            // 10000 popularity, half way to the first fever.
            depart_popularPoint = GetFeverPoint() / 2;
            chipModel_haveNum = new int[apdat_.chipModels_K_.Length];
            chipModel_find = new bool[apdat_.chipModels_K_.Length];
            chipModel_store = new bool[apdat_.chipModels_K_.Length];
            chipModel_discoverRareItem = new bool[apdat_.chipModels_K_.Length];
            // A chip model counts as found when Check(1) is true or it starts with stock. Found
            // ids are appended to getModelOrder_v in table order, and null table entries are
            // skipped without touching any array.
            for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
            {
                ChipModel model = apdat_.chipModels_K_[ii];
                if (model == null) continue;
                if (model.Check(1) || model.haveNum_ > 0)
                {
                    chipModel_find[ii] = true;
                    getModelOrder_v.AddElement(new java.lang.JInteger(ii));
                }
                if (model.haveNum_ > 0)
                {
                    chipModel_haveNum[ii] = model.haveNum_;
                }
                // store_lv_ 0 marks a model as sold from the start and is recorded through
                // SetFlgStore. The floor loop below does the same with SetFlgSpFloor.
                if (model.store_lv_ == 0)
                {
                    SetFlgStore(ii);
                }
                chipModel_discoverRareItem[ii] = false;
            }
            item_numHave = new int[apdat_.service.Length];
            item_numFind = new bool[apdat_.service.Length];
            item_store = new bool[apdat_.service.Length];
            for (int ii = 0; ii < apdat_.service.Length; ii++)
            {
                if (apdat_.service[ii] == null) continue;
                if (apdat_.service[ii].Check(1))
                {
                    item_numFind[ii] = true;
                }
            }
            spFloor_numFind = new bool[apdat_.spFloor.Length];
            spFloor_numExist = new bool[apdat_.spFloor.Length];
            spFloor_numBuild = new bool[apdat_.spFloor.Length];
            spFloor_store = new bool[apdat_.spFloor.Length];
            for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
            {
                if (apdat_.spFloor[ii] == null) continue;
                if (apdat_.spFloor[ii].Check(1))
                {
                    spFloor_numFind[ii] = true;
                }
                if (apdat_.spFloor[ii].store_lv_ == 0)
                {
                    SetFlgSpFloor(ii);
                }
            }
            customer_find = new bool[apdat_.customer.Length];
            for (int ii = 0; ii < apdat_.customer.Length; ii++)
            {
                customer_find[ii] = false;
                // A customer whose flag_ has bit value 1 set is discovered at once; clerks get the
                // same test below.
                if (BitUtil.Check(apdat_.customer[ii].flag_, 1))
                {
                    DiscovertCustomer(apdat_.customer[ii]);
                }
            }
            clerk_find = new bool[apdat_.clerk.Length];
            for (int ii = 0; ii < apdat_.clerk.Length; ii++)
            {
                clerk_find[ii] = false;
                if (apdat_.clerk[ii] == null) continue;
                if (BitUtil.Check(apdat_.clerk[ii].flag_, 1))
                {
                    DiscoverClerk(apdat_.clerk[ii]);
                }
            }
            for (int ii = 0; ii < clerk_id.Length; ii++)
            {
                clerk_id[ii] = PlayerData.CLERK_ID_NONE;
            }
            now_weather = PlayerData.WEATHER_SUN;
            next_weather = now_weather;
            depart_lv = 0;
            // The economy starts at 50, with goal 50 and no drift. The first new goal is drawn on
            // the fourth Update_business call, because business_week is counted down before the
            // check.
            business_week = 4;
            business_value = 50;
            business_goalValue = 50;
            business_v = 0;
            // The popup slots are recreated for the new game, and depart_efPup_index keeps its
            // current value.
            depart_efPup = new game_kasa.JampObj[PlayerData.DEPART_EFPUP_NUM];
            depart_efPup_flgExist = new bool[PlayerData.DEPART_EFPUP_NUM];
            depart_efPup_cnt = new int[PlayerData.DEPART_EFPUP_NUM];
            for (int ii = 0; ii < PlayerData.DEPART_EFPUP_NUM; ii++)
            {
                depart_efPup[ii] = new game_kasa.JampObj();
            }
            // Sets the pumpkin rank-up bit and clears the clerk-change and advertising new-menu
            // marks. Other flag bits keep whatever value the object already held.
            flg_eventAct = BitUtil.On(flg_eventAct, PlayerData.EVENT_ACT_RANKUP_PUMPKIN);
            flg_newMark = BitUtil.Off(flg_newMark, PlayerData.NEWMARK_CHANGECLERK);
            flg_newMark = BitUtil.Off(flg_newMark, PlayerData.NEWMARK_ADVERTISE);
            nextRank_cnt = 0;
            flg_nextRankWatch = false;
        }

        public void SetTenantData(TenantData tenantData)
        {
            tenantData_v.AddElement(tenantData);
        }

        public void RemoveTenantData(TenantData tenantData)
        {
            tenantData_v.RemoveElement(tenantData);
        }

        /// <summary>
        /// 毎フレームの更新
        /// </summary>
        /// <param name="add"></param>
        public void Update(int add)
        {
            // Per-frame work: every tenant updates first, then the bonus jump timer, the fever
            // countdown and the rank-up nag run. add is used only by the nag countdown.
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                TenantData mem = (TenantData)tenantData_v.ElementAt(ii);
                mem.Update();
            }
            // Each completed jump advances tBonus_jampCnt through 0, 1, 2, 3, 4 and back to 0.
            if (tBonus_jamp.Update())
            {
                tBonus_jampCnt = (tBonus_jampCnt + 1) % 5;
            }
            // The fever ends after FEVER_TIME (1200) calls, whatever add is. Popularity is then
            // reset to GetInitDepartPopularPoint(), a message is shown, and BGM 3 replaces the
            // fever music that Cal_departSalePoint started.
            if (flg_fever == 1)
            {
                fever_cnt++;
                if (fever_cnt >= PlayerData.FEVER_TIME)
                {
                    flg_fever = 0;
                    fever_cnt = 0;
                    depart_popularPoint = GetInitDepartPopularPoint();
                    apdat_.frmTest_.Regist_topHelp("フィーバーが終了しました。", 15);
                    apdat_.PlayBgm(3);
                }
            }
            // The nag runs only after DepartRankUp has armed nextRank_cnt, only once per rank
            // (tracked by flg_nextRankWatch), and never at level 5. For example, with a countdown
            // of 18360 and add 1, talk 106 and form 82 appear after 18360 updates.
            if (!flg_nextRankWatch && nextRank_cnt > 0 && depart_lv != 5)
            {
                nextRank_cnt -= add;
                if (nextRank_cnt <= 0)
                {
                    flg_nextRankWatch = true;
                    nextRank_cnt = 0;
                    apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(106, null));
                    apdat_.frmTest_.Push(new form.SubForm(82, 1));
                }
            }
        }

        public void Update_ef()
        {
            // Advances every one of the fourteen firework slots, whether or not SetEf_fireWork or
            // SetEf_fireWork2 has set it up.
            for (int ii = 0; ii < ef_firework.Length; ii++)
            {
                ef_firework[ii].Update();
            }
        }

        public void Update_chEvent(int add)
        {
            // The rival appears once. When depart_lv first reaches 3, the EVENT_ACT_RIVALAPPEAR
            // bit is set before Rival.AppearFirst() runs. The bit is saved, so later calls and
            // reloaded games skip this step.
            if (depart_lv >= 3 && !BitUtil.Check(flg_eventAct, PlayerData.EVENT_ACT_RIVALAPPEAR))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, PlayerData.EVENT_ACT_RIVALAPPEAR);
                Rival.GetInstance().AppearFirst();
            }
        }

        /// <summary>
        /// 時間を進めた後に発生するイベントの確認
        /// </summary>
        /// <param name="add"></param>
        public void Update_chEventNext(int add)
        {
            // Looks ahead by add time units using local copies of the calendar slots: year in
            // save_.ints[1], month in [2], week in [3], and time within the week in [4]. The save
            // slots themselves are not changed here. A week is 10800 units, four weeks make a
            // month and twelve months make a year.
            int time = apdat_.save_.ints[4] + add;
            int year = apdat_.save_.ints[1];
            int month = apdat_.save_.ints[2];
            int week = apdat_.save_.ints[3];
            // Example: week 3, month 11, time 10000 and add 1000 give time 200, week 0, month 0
            // and the next year, with Update_monthPri called once for the month change.
            while (time >= 10800)
            {
                week++;
                time -= 10800;
                if (week >= 4)
                {
                    week = 0;
                    Update_monthPri();
                    month++;
                    if (month >= 12)
                    {
                        month = 0;
                        year++;
                    }
                }
            }
            // The ending fires once, in the first week of the fourth month of year 16 (indices 15,
            // 3 and 0). It queues talk 1 and form 15, copies discoveries into the system save
            // through CreateSecondGameParam, and sets save_.ints[12] and sysSave_.ints[11] to 1.
            if (year + 1 == 16 && month + 1 == 4 && week + 1 == 1 && !BitUtil.Check(flg_eventAct, PlayerData.EVENT_ACT_ENDING))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, PlayerData.EVENT_ACT_ENDING);
                apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(1, "15"));
                apdat_.frmTest_.Push(new form.SubForm(15));
                CreateSecondGameParam();
                apdat_.save_.ints[12] = 1;
                apdat_.sysSave_.ints[11] = 1;
            }
            // The closing message appears only on the step that crosses closing time, when the
            // stored time is still before it and the projected time is at or after it.
            if (!ChReturnHour() && ChReturnHour(week, time))
            {
                apdat_.frmTest_.Regist_topHelp("閉店時間になりました。", 1);
            }
        }

        public void Update_year()
        {
            // Year rollover: for every category and month, this year's plus and minus totals move
            // into the previous-year row and the current row is zeroed. After the call,
            // player_income[1] holds the finished year. Tenants then roll over their own yearly
            // data, and the yearly customer count restarts.
            for (int jj = 0; jj < player_income[0].Length; jj++)
            {
                for (int kk = 0; kk < player_income[0][jj].Length; kk++)
                {
                    player_income[1][jj][kk][0] = player_income[0][jj][kk][0];
                    player_income[1][jj][kk][1] = player_income[0][jj][kk][1];
                    player_income[0][jj][kk][0] = 0;
                    player_income[0][jj][kk][1] = 0;
                }
            }
            TenantData mem = null;
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                mem = (TenantData)tenantData_v.ElementAt(ii);
                mem.Update_year();
            }
            numCustomer_year = 0;
        }

        public void Update_monthPri()
        {
        }

        public void Update_month()
        {
            TenantData mem = null;
            // Month start: the pre-drawn weather takes effect first, so the rain or snow notice
            // and the first-rain talk refer to the new month. Tenants then update, upkeep and
            // salaries are paid, vehicles start, and rival customers are chosen again.
            SetNowWeather();
            if (now_weather == PlayerData.WEATHER_RAIN)
            {
                apdat_.frmTest_.Regist_topHelp(WEATHER_COMMENT_RAIN[GameUtil.Random(WEATHER_COMMENT_RAIN.Length)], 120);
            }
            else if (now_weather == PlayerData.WEATHER_SNOW)
            {
                apdat_.frmTest_.Regist_topHelp(WEATHER_COMMENT_SNOW[GameUtil.Random(WEATHER_COMMENT_SNOW.Length)], 120);
            }
            // Clears the customer count of the month in save_.ints[2] so that month can be counted
            // again.
            depart_month_numCostomer[apdat_.save_.ints[2]] = 0;
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                mem = (TenantData)tenantData_v.ElementAt(ii);
                mem.Update_month();
            }
            //維持費
            Tenant[][] tenant = game_kasa.Map.GetInstance().tenant;
            // Upkeep scans all 20 rows by HOUSENUM_MAX (30) columns of the map. Occupied cells
            // whose tenant chip has type_ 4, or whose step chip has type_ 2 or 3, pay upkeep_[0].
            // The amount is taken from money and booked as a tenant cost that also counts toward
            // profit.
            for (int ii = 0; ii < 20; ii++)
            {
                for (int jj = 0; jj < PlayerData.HOUSENUM_MAX; jj++)
                {
                    if (!tenant[ii][jj].flg_exist) continue;
                    if (tenant[ii][jj].chip_tenant != null && tenant[ii][jj].chip_tenant.type_ == 4)
                    {
                        AddReportMonthMinus(tenant[ii][jj].chip_tenant.upkeep_[0], PlayerData.REPORT_TENANT, true);
                        apdat_.SubMoney(tenant[ii][jj].chip_tenant.upkeep_[0]);
                    }
                    if (tenant[ii][jj].chip_step != null)
                    {
                        if (tenant[ii][jj].chip_step.type_ == 2 || tenant[ii][jj].chip_step.type_ == 3)
                        {
                            AddReportMonthMinus(tenant[ii][jj].chip_step.upkeep_[0], PlayerData.REPORT_TENANT, true);
                            apdat_.SubMoney(tenant[ii][jj].chip_step.upkeep_[0]);
                        }
                    }
                }
            }
            apdat_.frmTest_.Regist_topHelp("維持費を支払い在庫を補充しました", 60);
            //店長の給料
            for (int ii = 0; ii < clerk_id.Length; ii++)
            {
                // Each occupied clerk slot pays that clerk's salary_, booked under REPORT_CLERK
                // and counted toward profit.
                if (clerk_id[ii] == PlayerData.CLERK_ID_NONE) continue;
                apdat_.SubMoney(apdat_.clerk[clerk_id[ii]].salary_);
                AddReportMonthMinus(apdat_.clerk[clerk_id[ii]].salary_, PlayerData.REPORT_CLERK, true);
            }
            game_kasa.VehicleManager.GetInstance().Start_vehicle();
            // Chooses which customers spend this month at the rival store; see
            // SetCustomerInRivalDepart.
            SetCustomerInRivalDepart();
            int lastIncome;
            // Last month's tenant income. In the first month (slot 0) it comes from month 11 of
            // the previous-year row, and otherwise from the previous month of the current year.
            // The best value seen so far is kept in depart_topMonthIncome.
            if (apdat_.save_.ints[2] == 0)
            {
                lastIncome = player_income[1][1][11][0];
            }
            else
            {
                lastIncome = player_income[0][1][apdat_.save_.ints[2] - 1][0];
            }
            if (depart_topMonthIncome < lastIncome)
            {
                depart_topMonthIncome = lastIncome;
            }
        }

        public void Update_priMiddleWindow()
        {
            // Prepares the values the middle window shows ahead of the month change: the next
            // month's weather and a forecast of the economy.
            ChangeWeather();
            SetBusinessValue_middleWindow();
        }

        public void Update_week()
        {
            // Weekly order: the economy moves first, so the advertising step below reads the new
            // business_value. Tenants then update, the rival's week counter drops toward 0, and
            // the area shares are recalculated.
            Update_business();
            TenantData mem = null;
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                mem = (TenantData)tenantData_v.ElementAt(ii);
                mem.Update_week();
            }
            if (rival_cntWeek > 0)
            {
                rival_cntWeek--;
            }
            SetDepartSharePoint();
            //宣伝
            if (apdat_.save_.ints[3] + 1 == 2)
            {
                // Advertising runs in the second week of each month (week slot 1). Each kind
                // enabled in flg_adverUse adds its cost from column 5 of ADVER_VALUE and its
                // effect from the column chosen by the economy.
                int cost = 0;
                int effect = 0;
                // Column choice: business_value / 20 gives bands 0 to 4 (100 also lands in band
                // 4), and 4 − band reverses the order, so value 90 uses column 0 and value 10 uses
                // column 4. Example at 50, column 2: flyers plus net ads cost 10 + 45 = 55 and
                // give 400 + 450 = 850.
                int level = business_value / 20;
                if (level > 4)
                {
                    level = 4;
                }
                level = 4 - level;
                for (int ii = 0; ii < ADVER_VALUE.Length; ii++)
                {
                    if (flg_adverUse[ii])
                    {
                        cost += ADVER_VALUE[ii][5];
                        effect += ADVER_VALUE[ii][level];
                    }
                }
                // The cost is paid and booked under REPORT_ELSE without the profit mirror. The
                // message shows the effect rescaled from 0..GetFeverPoint() to a 0..100 percent. A
                // zero result shows the weak-effect line and a one-time hint instead.
                if (cost != 0)
                {
                    apdat_.SubMoney(cost);
                    AddReportMonthMinus(cost, PlayerData.REPORT_ELSE, false);
                    int percent = GameUtil.RateConvert(effect, 0, GetFeverPoint(), 0, 100, true);
                    if (percent == 0)
                    {
                        apdat_.frmTest_.Regist_topHelp("宣伝の効果が今一つです", 15);
                        if (!BitUtil.Check(flg_eventAct2, PlayerData.EVENT_ACT2_ADVER0))
                        {
                            flg_eventAct2 = BitUtil.On(flg_eventAct2, PlayerData.EVENT_ACT2_ADVER0);
                            apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(90, null));
                        }
                    }
                    else
                    {
                        string msg = kairo.unity.util.StringUtil.Replace(kairo.unity.util.Language.TranslateText("宣伝を実施しました。人気<0>ｱｯﾌﾟ", true), java.lang.JString.ValueOf(percent));
                        apdat_.frmTest_.Regist_topHelp(msg, 15);
                    }
                }
                // The raw effect, not the percent, goes to popularity as SALEPID_ADVERTISE, which
                // Cal_departSalePoint adds unchanged unless a fever is running.
                if (effect != 0)
                {
                    Cal_departSalePoint(PlayerData.SALEPID_ADVERTISE, effect);
                }
            }
        }

        /// <summary>
        /// ライバル店にいる顧客を決める
        /// </summary>
        public void SetCustomerInRivalDepart()
        {
            // Every customer's rival flag is cleared first, so when no rival exists, all customers
            // stay with the department.
            for (int ii = 0; ii < apdat_.customer.Length; ii++)
            {
                apdat_.customer[ii].flg_inRivalDepart = false;
            }
            if (!Rival.GetInstance().ChExistNow()) return;
            java.util.Vector area_customer_v = new java.util.Vector();
            ApartArea area = null;
            for (int ii = 0; ii < apdat_.apart_area.Length; ii++)
            {
                // Area 1 is skipped, and areas 0, 2 and 3 use depart_share[0], [1] and [2] through
                // share_id. Only discovered customers of the area are candidates.
                if (ii == 1) continue;
                area = apdat_.apart_area[ii];
                if (area_customer_v.Size() > 0)
                {
                    area_customer_v.RemoveAllElements();
                }
                for (int jj = 0; jj < apdat_.customer.Length; jj++)
                {
                    if (apdat_.customer[jj].apartArea_id_ != area.id_) continue;
                    if (!customer_find[jj]) continue;
                    area_customer_v.AddElement(apdat_.customer[jj]);
                }
                if (area_customer_v.Size() == 0) continue;
                // Each candidate stands for 100 / count percent of the area. Example: 5 candidates
                // give rate 20, and with a department share of 60 the rival holds 40, so 40 / 20 =
                // 2 customers go to the rival. More than 100 candidates make rate 0, and nobody is
                // sent.
                int rate = 100 / area_customer_v.Size();
                int share_id = ii;
                if (ii > 1)
                {
                    share_id--;
                }
                int num_rival = 0;
                if (rate != 0)
                {
                    num_rival = (100 - depart_share[share_id]) / rate;
                }
                int target = 0;
                int count = 0;
                for (int kk = 0; kk < num_rival; kk++)
                {
                    // Each pick draws a target from 0 to size − num_rival and marks the target-th
                    // customer who is not yet marked, skipping marked ones, so no customer is
                    // marked twice. With 5 candidates and 2 picks, the target ranges from 0 to 3
                    // on each pick.
                    target = GameUtil.Random(area_customer_v.Size() - num_rival + 1);
                    count = 0;
                    for (int ll = 0; ll < area_customer_v.Size(); ll++)
                    {
                        Customer customer = (Customer)area_customer_v.ElementAt(ll);
                        if (customer.flg_inRivalDepart) continue;
                        if (target == count)
                        {
                            customer.flg_inRivalDepart = true;
                            break;
                        }
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// 同じテナントで使われていない号店番号を返す
        /// </summary>
        /// <param name="purpose_tenantId"></param>
        /// <returns></returns>
        public int GetNumberShop(int purpose_tenantId)
        {
            // Returns the smallest shop number, starting at 0, that no department tenant with the
            // same chip tenant id uses. Example: used numbers 0, 1 and 3 give 2, and no tenant
            // with that id gives 0.
            java.util.Vector number_v = new java.util.Vector();
            TenantData mem = null;
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                mem = (TenantData)tenantData_v.ElementAt(ii);
                if (mem.parent.chip_tenant.id_ == purpose_tenantId)
                {
                    number_v.AddElement(new java.lang.JInteger(mem.number_shop));
                }
            }
            if (number_v.Size() == 0) return 0;
            int number = 0;
            bool flg_free = false;
            while (true)
            {
                flg_free = true;
                java.lang.JInteger used = null;
                for (int ii = 0; ii < number_v.Size(); ii++)
                {
                    used = (java.lang.JInteger)number_v.ElementAt(ii);
                    if (number == used.IntValue())
                    {
                        flg_free = false;
                        break;
                    }
                }
                if (flg_free) break;
                number++;
            }
            return number;
        }

        /// <summary>
        /// 来月の天候を決める
        /// </summary>
        private void ChangeWeather()
        {
            // Weighted draw over nowWeather_point: rand falls in [0, total), and the first kind
            // whose running sum exceeds it is chosen. With the starting weights 2500, 100 and 50,
            // sun covers rolls 0–2499, cloud 2500–2599 and rain 2600–2649.
            int rand = GameUtil.Random(nowWeather_point[0] + nowWeather_point[1] + nowWeather_point[2]);
            int total = 0;
            for (int ii = 0; ii < nowWeather_point.Length; ii++)
            {
                total += nowWeather_point[ii];
                if (rand < total)
                {
                    next_weather = ii;
                    break;
                }
            }
            // The weights then shift so repeats become rarer: drawing cloud from 2500, 100, 50
            // gives sun 2570, cloud 60 and rain 60. A weight that falls to 0 or below is set to 1,
            // so every kind stays possible.
            nowWeather_point[next_weather] += -NOWWEATHER_RATE[next_weather] * 2;
            nowWeather_point[(next_weather + 1) % 3] += NOWWEATHER_RATE[(next_weather + 1) % 3];
            nowWeather_point[(next_weather + 2) % 3] += NOWWEATHER_RATE[(next_weather + 2) % 3];
            if (nowWeather_point[next_weather] <= 0)
            {
                nowWeather_point[next_weather] = 1;
            }
            int next_month = (apdat_.save_.ints[2] + 1) % 12;
            // Rain drawn for a winter month (11, 0 and 1 in GetSeason) becomes snow on half the
            // rolls. The weight change above has already used the rain index.
            if (next_weather == PlayerData.WEATHER_RAIN && GetSeason(next_month) == PlayerData.SEASON_WINTER && GameUtil.Random(100) < 50)
            {
                next_weather = PlayerData.WEATHER_SNOW;
            }
            // During the first two years (year slot 0 or 1), rain and snow are replaced by cloud.
            if (apdat_.save_.ints[1] + 1 <= 2)
            {
                if (next_weather == PlayerData.WEATHER_RAIN || next_weather == PlayerData.WEATHER_SNOW)
                {
                    next_weather = PlayerData.WEATHER_CLOUD;
                }
            }
            apdat_.frmTest_.SetAllDraw();
        }

        public void SetNowWeather()
        {
            // Applies the weather drawn by ChangeWeather; the first rainy month shows talk 59
            // once.
            now_weather = next_weather;
            if (now_weather == PlayerData.WEATHER_RAIN && !BitUtil.Check(flg_eventAct, PlayerData.EVENT_ACT_INIT_RAIN))
            {
                flg_eventAct = BitUtil.On(flg_eventAct, PlayerData.EVENT_ACT_INIT_RAIN);
                apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(59, null));
            }
        }

        public void AddHeart(int value)
        {
            // The heart stock is capped at 9999, while the lifetime total still grows by the full
            // value. For example, 9995 plus 10 leaves 9999 hearts and adds 10 to getNum_heart.
            num_heart = AppData.ClampMax(num_heart + value, 9999);
            getNum_heart += value;
        }

        public void SubHeart(int value)
        {
            // Subtracts and floors the stock at 0; the lifetime total is not reduced.
            num_heart = AppData.ClampMin(num_heart - value, 0);
        }

        public TenantData GetTopTenantOfYear()
        {
            // Picks the tenant with the largest current-year report_month_plus summed over 12
            // months. Ties keep the earlier tenant, and if no sum exceeds 0 the first tenant is
            // returned. An empty list returns null.
            int max = 0;
            int index = 0;
            int x = 0;
            if (tenantData_v.Size() == 0)
            {
                return null;
            }
            for (int i = 0; i < tenantData_v.Size(); i++)
            {
                TenantData tdata = (TenantData)tenantData_v.ElementAt(i);
                x = 0;
                for (int ii = 0; ii < PlayerData.FLOORNUM_MAX; ii++)
                {
                    x += tdata.report_month_plus[0][ii];
                }
                if (x > max)
                {
                    max = x;
                    index = i;
                }
            }
            return (TenantData)tenantData_v.ElementAt(index);
        }

        public void DrawNumImage_commnma(Graphics g, long value, int dx, int dy)
        {
            int fxmax = 0;

            apdat_.DrawNumImageCoommnma(g, 6, value, dx + fxmax, dy, 0, 4);
        }

        public void DrawMoneyNumImage_commnma(Graphics g, long value, int dx, int dy)
        {
            int fxmax = 0;

            apdat_.DrawMoneyNumImageCoommnma(g, 6, value, dx + fxmax, dy, 0, 4);
        }

        public bool ChTenantExistDepart(int model_id)
        {
            // True as soon as any department tenant uses the chip tenant with this id.
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                TenantData temp_data = (TenantData)tenantData_v.ElementAt(ii);
                if (temp_data.parent.chip_tenant.id_ == model_id)
                {
                    return true;
                }
            }
            return false;
        }

        public string GetTopicStr(int topic_param)
        {
            // Topic bands: 0–29, 30–69, 70–99, 100–199 and 200–299 map to TOPIC_STR[0] through
            // [4]. Values of 300 and above, and any negative value, fall through to TOPIC_STR[5].
            if (topic_param >= 0 && topic_param < PlayerData.HOUSENUM_MAX)
                return TOPIC_STR[0];
            else if (topic_param >= PlayerData.HOUSENUM_MAX && topic_param < 70)
                return TOPIC_STR[1];
            else if (topic_param >= 70 && topic_param < 100)
                return TOPIC_STR[2];
            else if (topic_param >= 100 && topic_param < 200)
                return TOPIC_STR[3];
            else if (topic_param >= 200 && topic_param < 300)
                return TOPIC_STR[4];
            else
                return TOPIC_STR[5];
        }

        public void SetClearPoint()
        {
            //初儲金
            clear_point[CPOINT_ENDMONEY][0] = main.AppData.GetInstance().save_.lngs[0];
            // Each clear_point row holds the raw value and its score, which is the raw value times
            // its MULTI_ factor, truncated to long. Money comes from save_.lngs[0].
            clear_point[CPOINT_ENDMONEY][1] = (long)(clear_point[CPOINT_ENDMONEY][0] * MULTI_ENDMONEY);
            //常連市民
            form.SubForm.CreateCustomerList(2);
            // The regular count is the size of SubForm.customer_v after CreateCustomerList(2)
            // rebuilds that shared static list, so this call also replaces the list's contents.
            clear_point[CPOINT_NUMREGULAR][0] = form.SubForm.customer_v.Size();
            clear_point[CPOINT_NUMREGULAR][1] = (long)(clear_point[CPOINT_NUMREGULAR][0] * MULTI_NUMREGULAR);
            //お客さん
            clear_point[CPOINT_COMENUM][0] = numCustomer_allTime;
            clear_point[CPOINT_COMENUM][1] = (long)(clear_point[CPOINT_COMENUM][0] * MULTI_COMENUM);
            //HRT
            clear_point[CPOINT_GETHEARTNUM][0] = getNum_heart;
            clear_point[CPOINT_GETHEARTNUM][1] = (long)(clear_point[CPOINT_GETHEARTNUM][0] * MULTI_GETHEARTNUM);
            //チップ発見テナント
            int numtanten = 0;
            // Counts found chip models whose type_ is 0, 6, 7 or 8; each one is worth 1000 points.
            for (int ii = 0; ii < chipModel_find.Length; ii++)
            {
                if (apdat_.chipModels_K_[ii].type_ == 0
                    || apdat_.chipModels_K_[ii].type_ == 6
                    || apdat_.chipModels_K_[ii].type_ == 8
                    || apdat_.chipModels_K_[ii].type_ == 7)
                {
                    if (chipModel_find[ii])
                    {
                        numtanten++;
                    }
                }
            }
            clear_point[CPOINT_DISCOVER_TENANT][0] = numtanten;
            clear_point[CPOINT_DISCOVER_TENANT][1] = (long)(clear_point[CPOINT_DISCOVER_TENANT][0] * MULTI_DISCOVER_TENANT);
        }

        public void CreateSecondGameParam()
        {
            // Carries discoveries into the system save. sysSave_.bins[0] holds one boolean per
            // chip model and bins[1] one per special floor. Each is read in full, merged, and
            // rewritten with the same order and length, then SaveSystem stores it. An exception is
            // logged, and the rest of the merge is skipped.
            try {
                //チップ設計書のファイル参照
                bool[] mem_bool = new bool[apdat_.chipModels_K_.Length];
                ByteArrayInputStream bis = null;
                bis = new ByteArrayInputStream(apdat_.sysSave_.bins[0]);
                for (int ii = 0; ii < mem_bool.Length; ii++)
                {
                    mem_bool[ii] = StreamUtil.ReadBoolean(bis);
                }
                bis.Close();
                // Only found chip models with type_ 0 and category_ 1 are added. Flags already
                // true in the system save are kept, so the merge only ever adds.
                for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
                {
                    if (!chipModel_find[ii]) continue;
                    if (apdat_.chipModels_K_[ii].type_ == 0 &&
                        apdat_.chipModels_K_[ii].category_ == 1)
                    {
                        mem_bool[ii] = true;
                    }
                }
                ByteArrayOutputStream bos = null;
                bos = new ByteArrayOutputStream();
                for (int ii = 0; ii < mem_bool.Length; ii++)
                {
                    StreamUtil.WriteBoolean(bos, mem_bool[ii]);
                }
                apdat_.sysSave_.bins[0] = bos.ToByteArray();
                bos.Close();
                //出店予定地　設計図のファイル参照
                bool[] mem_bool2 = new bool[apdat_.spFloor.Length];
                ByteArrayInputStream bis2 = null;
                bis2 = new ByteArrayInputStream(apdat_.sysSave_.bins[1]);
                for (int ii = 0; ii < mem_bool2.Length; ii++)
                {
                    mem_bool2[ii] = StreamUtil.ReadBoolean(bis2);
                }
                bis2.Close();
                // Every found special floor is added in the same add-only way.
                for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
                {
                    if (!spFloor_numFind[ii]) continue;
                    mem_bool2[ii] = true;
                }
                ByteArrayOutputStream bos2 = null;
                bos2 = new ByteArrayOutputStream();
                for (int ii = 0; ii < mem_bool2.Length; ii++)
                {
                    StreamUtil.WriteBoolean(bos2, mem_bool2[ii]);
                }
                apdat_.sysSave_.bins[1] = bos2.ToByteArray();
                bos2.Close();
                apdat_.SaveSystem();
            } catch (System.Exception e)
            {
                kairo.unity.util.Log.Info(e);
            }
        }

        public void				CntCustomerAllTime() {
            // Counts every arriving customer. The 1st customer triggers talk 66 and the 1000th
            // triggers event 10, each guarded by its own flag bit.
            numCustomer_allTime++;
            if(numCustomer_allTime == 1 && !BitUtil.Check(flg_eventAct, PlayerData.EVENT_ACT_INIT_CUSTOMER)) {
                flg_eventAct	= BitUtil.On(flg_eventAct, PlayerData.EVENT_ACT_INIT_CUSTOMER);
                apdat_.frmTest_.Push( form.SubForm.MakeTalkForm(66, null) );
            }
            if(numCustomer_allTime == 1000 && !BitUtil.Check(flg_eventAct3, PlayerData.EVENT_ACT3_CUSTOMER1000)) {
                flg_eventAct3 = BitUtil.On(flg_eventAct3, PlayerData.EVENT_ACT3_CUSTOMER1000);
                AppData.GetInstance().ExecEvent(10, AppData.GetInstance().save_.strs[0]);
            }
        }

        public void				CntLostItem(TenantData t_data) {
            // On the tenth lost item, event 14 runs once with the name of the tenant where it
            // happened; later items are only counted.
            num_lostItem++;
            if(num_lostItem == 10 && !BitUtil.Check(flg_eventAct3, PlayerData.EVENT_ACT3_INIT_LOSTITEM)) {
                flg_eventAct3 = BitUtil.On(flg_eventAct3, PlayerData.EVENT_ACT3_INIT_LOSTITEM);
                AppData.GetInstance().ExecEvent(14, t_data.parent.chip_tenant.name_);
            }
        }

        /// <summary>
        /// stream.ToBytearrayで返す
        /// </summary>
        /// <param name="os"></param>
        public void Serialize(OutputStream os)
        {
            // The field order here is the save format: Deserialize reads the same fields in the
            // same order. Table-sized arrays use the current AppData table lengths and have no
            // length prefix, so a save can only be read back with tables of the same sizes.
            StreamUtil.WriteInt(os, now_HNNum);
            StreamUtil.WriteInt(os, now_BFNum);
            StreamUtil.WriteInt(os, now_FNum);

            //数で管理するもの
            StreamUtil.WriteInt(os, num_heart); //所有Heart
            StreamUtil.WriteInt(os, getNum_heart); //累計うまれたハート
            StreamUtil.WriteInt(os, now_departRank); //現在のデパートランキング
            StreamUtil.WriteInt(os, pri_departRank); //もとのデパートランキング
            for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
            {
                StreamUtil.WriteInt(os, chipModel_haveNum[ii]);
            }//素材かくとく状況,在庫数
            for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, chipModel_find[ii]);
            } //	発見されたチップ設計書
            for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, chipModel_store[ii]);
            } //一度発見されたチップ設計書 それに関係するお店があるならtrueに
            for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, chipModel_discoverRareItem[ii]);
            }
            StreamUtil.WriteInt(os, numCustomer_year); //年間来客数
            StreamUtil.WriteInt(os, numCustomer_allTime); //生涯来客数
            //ランクアップ条件 前回ｒａｎkUPしたかどうか
            for (int ii = 0; ii < flg_rup.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, flg_rup[ii]);
            }
            StreamUtil.WriteInt(os, depart_lv); //ａｒａｎｋ
            //ランキング
            StreamUtil.WriteInt(os, ranking_step); //すすんでいるランキング
            StreamUtil.WriteInt(os, depart_topMonthIncome); //月の最高利益
            for (int ii = 0; ii < PlayerData.FLOORNUM_MAX; ii++)
            {
                StreamUtil.WriteInt(os, depart_month_numCostomer[ii]);
            } //12月間の来客数
            // player_income is written as 2 years × 6 categories × 12 months, plus then minus, for
            // 288 ints in all.
            for (int ii = 0; ii < player_income.Length; ii++)
            {
                for (int jj = 0; jj < player_income[ii].Length; jj++)
                {
                    for (int aaa = 0; aaa < player_income[ii][jj].Length; aaa++)
                    {
                        StreamUtil.WriteInt(os, player_income[ii][jj][aaa][0]);
                        StreamUtil.WriteInt(os, player_income[ii][jj][aaa][1]);
                    }
                }
            }

            //デパート人気ｐｔ
            StreamUtil.WriteInt(os, depart_popularPoint);
            // Popularity, the fever count, kind points and area shares come next, followed by the
            // fever flag and the static frame counter, so a fever in progress resumes after a
            // load.
            StreamUtil.WriteInt(os, depart_feverNum);
            for (int ii = 0; ii < depart_kindPoint.Length; ii++)
            {
                StreamUtil.WriteInt(os, depart_kindPoint[ii]);
            }
            for (int ii = 0; ii < depart_kindParsent.Length; ii++)
            {
                StreamUtil.WriteInt(os, depart_kindParsent[ii]);
            }
            for (int ii = 0; ii < depart_share.Length; ii++)
            {
                StreamUtil.WriteInt(os, depart_share[ii]);
            }
            StreamUtil.WriteInt(os, flg_fever);
            StreamUtil.WriteInt(os, fever_cnt);
            //デパート人気pt

            //環境
            StreamUtil.WriteInt(os, business_value);
            StreamUtil.WriteInt(os, business_goalValue);
            StreamUtil.WriteInt(os, business_week);
            StreamUtil.WriteInt(os, business_v);
            StreamUtil.WriteInt(os, businessValue_middleWindow);

            for (int ii = 0; ii < apdat_.service.Length; ii++)
            {
                StreamUtil.WriteInt(os, item_numHave[ii]);
            }
            for (int ii = 0; ii < apdat_.service.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, item_numFind[ii]);
            }
            for (int ii = 0; ii < apdat_.service.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, item_store[ii]);
            }
            for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, spFloor_numFind[ii]);
            }
            for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, spFloor_numExist[ii]);
            }
            for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, spFloor_numBuild[ii]);
            }
            for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, spFloor_store[ii]);
            }
            for (int ii = 0; ii < apdat_.customer.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, customer_find[ii]);
            }
            for (int ii = 0; ii < apdat_.clerk.Length; ii++)
            {
                StreamUtil.WriteBoolean(os, clerk_find[ii]);
            }
            for (int ii = 0; ii < clerk_id.Length; ii++)
            {
                StreamUtil.WriteInt(os, clerk_id[ii]);
            }
            StreamUtil.WriteInt(os, now_weather);
            StreamUtil.WriteInt(os, next_weather);
            for (int ii = 0; ii < nowWeather_point.Length; ++ii)
            {
                StreamUtil.WriteInt(os, nowWeather_point[ii]);
            }
            StreamUtil.WriteBoolean(os, this.flg_middleWindow);
            StreamUtil.WriteInt(os, this.cnt_middleWindow);
            StreamUtil.WriteInt(os, this.mode_middleWindow);

            // getModelOrder_v is the only variable-length list. Its size is written first so that
            // Deserialize can read that count back before the ids.
            StreamUtil.WriteInt(os, this.getModelOrder_v.Size());
            for (int ii = 0; ii < getModelOrder_v.Size(); ++ii)
            {
                java.lang.JInteger mem = (java.lang.JInteger)getModelOrder_v.ElementAt(ii);
                StreamUtil.WriteInt(os, mem.IntValue());
            }

            // tBonus_jamp writes its own fields at this point; Deserialize calls its counterpart
            // at the matching point.
            tBonus_jamp.Serialize(os);
            StreamUtil.WriteInt(os, this.tBonus_jampCnt);

            StreamUtil.WriteInt(os, this.rival_cnt);
            StreamUtil.WriteInt(os, this.rival_cntWeek);
            StreamUtil.WriteInt(os, this.rival_mode);
            StreamUtil.WriteInt(os, this.rival_id);
            StreamUtil.WriteInt(os, this.flg_eventAct);
            StreamUtil.WriteInt(os, this.flg_eventAct2);
            StreamUtil.WriteInt(os, this.flg_eventAct3);
            StreamUtil.WriteInt(os, this.flg_game);
            StreamUtil.WriteInt(os, this.flg_newMark);

            for (int ii = 0; ii < flg_adverUse.Length; ++ii)
            {
                StreamUtil.WriteBoolean(os, flg_adverUse[ii]);
            }

            StreamUtil.WriteBoolean(os, this.flg_nextRankWatch);
            StreamUtil.WriteInt(os, this.nextRank_cnt);
        }

        /// <summary>
        /// データの復旧
        /// </summary>
        /// <param name="stream"></param>
        public void Deserialize(InputStream stream)
        {
            // Reads the fields in exactly the order Serialize wrote them. Table-sized arrays are
            // reallocated from the current AppData tables before reading, while fixed arrays such
            // as flg_rup and player_income are refilled in place. On an exception the error is
            // logged, and the fields read so far keep their new values.
            try
            {
                now_HNNum = StreamUtil.ReadInt(stream);
                now_BFNum = StreamUtil.ReadInt(stream);
                now_FNum = StreamUtil.ReadInt(stream);
                num_heart = StreamUtil.ReadInt(stream); //所有Heart
                getNum_heart = StreamUtil.ReadInt(stream);
                now_departRank = StreamUtil.ReadInt(stream); //現在のデパートランキング
                pri_departRank = StreamUtil.ReadInt(stream); //もとのデパートランキング
                chipModel_haveNum = new int[apdat_.chipModels_K_.Length];
                chipModel_find = new bool[apdat_.chipModels_K_.Length];
                chipModel_store = new bool[apdat_.chipModels_K_.Length];
                chipModel_discoverRareItem = new bool[apdat_.chipModels_K_.Length];
                for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
                {
                    chipModel_haveNum[ii] = StreamUtil.ReadInt(stream);
                } //素材かくとく状況,在庫数
                for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
                {
                    chipModel_find[ii] = StreamUtil.ReadBoolean(stream);
                } //	発見されたチップ設計書
                for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
                {
                    chipModel_store[ii] = StreamUtil.ReadBoolean(stream);
                } //一度発見されたチップ設計書 それに関係するお店があるならtrueに
                for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
                {
                    chipModel_discoverRareItem[ii] = StreamUtil.ReadBoolean(stream);
                }
                numCustomer_year = StreamUtil.ReadInt(stream); //年間来客数
                numCustomer_allTime = StreamUtil.ReadInt(stream); //生涯来客数
                //ランクアップ条件 前回ｒａｎkUPしたかどうか
                for (int ii = 0; ii < flg_rup.Length; ii++)
                {
                    flg_rup[ii] = StreamUtil.ReadBoolean(stream);
                }
                depart_lv = StreamUtil.ReadInt(stream); //ａｒａｎｋ
                //ランキング
                ranking_step = StreamUtil.ReadInt(stream); //すすんでいるランキング
                depart_topMonthIncome = StreamUtil.ReadInt(stream); //月の最高利益
                for (int ii = 0; ii < PlayerData.FLOORNUM_MAX; ii++)
                {
                    depart_month_numCostomer[ii] = StreamUtil.ReadInt(stream);
                }//12月間の来客数
                for (int ii = 0; ii < player_income.Length; ii++)
                {
                    for (int jj = 0; jj < player_income[ii].Length; jj++)
                    {
                        for (int aaa = 0; aaa < player_income[ii][jj].Length; aaa++)
                        {
                            player_income[ii][jj][aaa][0] = StreamUtil.ReadInt(stream);
                            player_income[ii][jj][aaa][1] = StreamUtil.ReadInt(stream);
                        }
                    }
                }

                //デパート人気ｐｔ
                depart_popularPoint = StreamUtil.ReadInt(stream);
                depart_feverNum = StreamUtil.ReadInt(stream);
                for (int ii = 0; ii < depart_kindPoint.Length; ii++)
                {
                    depart_kindPoint[ii] = StreamUtil.ReadInt(stream);
                }
                for (int ii = 0; ii < depart_kindParsent.Length; ii++)
                {
                    depart_kindParsent[ii] = StreamUtil.ReadInt(stream);
                }
                for (int ii = 0; ii < depart_share.Length; ii++)
                {
                    depart_share[ii] = StreamUtil.ReadInt(stream);
                }
                flg_fever = StreamUtil.ReadInt(stream);
                fever_cnt = StreamUtil.ReadInt(stream);
                //デパート人気pt

                //環境
                business_value = StreamUtil.ReadInt(stream);
                business_goalValue = StreamUtil.ReadInt(stream);
                business_week = StreamUtil.ReadInt(stream);
                business_v = StreamUtil.ReadInt(stream);
                businessValue_middleWindow = StreamUtil.ReadInt(stream);

                this.item_numHave = new int[apdat_.service.Length];
                this.item_numFind = new bool[apdat_.service.Length];
                this.item_store = new bool[apdat_.service.Length];
                for (int ii = 0; ii < apdat_.service.Length; ii++)
                {
                    this.item_numHave[ii] = StreamUtil.ReadInt(stream);
                }
                for (int ii = 0; ii < apdat_.service.Length; ii++)
                {
                    this.item_numFind[ii] = StreamUtil.ReadBoolean(stream);
                }
                for (int ii = 0; ii < apdat_.service.Length; ii++)
                {
                    this.item_store[ii] = StreamUtil.ReadBoolean(stream);
                }
                this.spFloor_numFind = new bool[apdat_.spFloor.Length];
                this.spFloor_numExist = new bool[apdat_.spFloor.Length];
                this.spFloor_numBuild = new bool[apdat_.spFloor.Length];
                this.spFloor_store = new bool[apdat_.spFloor.Length];
                for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
                {
                    this.spFloor_numFind[ii] = StreamUtil.ReadBoolean(stream);
                }
                for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
                {
                    this.spFloor_numExist[ii] = StreamUtil.ReadBoolean(stream);
                }
                for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
                {
                    this.spFloor_numBuild[ii] = StreamUtil.ReadBoolean(stream);
                }
                for (int ii = 0; ii < apdat_.spFloor.Length; ii++)
                {
                    this.spFloor_store[ii] = StreamUtil.ReadBoolean(stream);
                }
        
                this.customer_find = new bool[apdat_.customer.Length];
                for (int ii = 0; ii < apdat_.customer.Length; ii++)
                {
                    this.customer_find[ii] = StreamUtil.ReadBoolean(stream);
                }
                this.clerk_find = new bool[apdat_.clerk.Length];
                for (int ii = 0; ii < apdat_.clerk.Length; ii++)
                {
                    this.clerk_find[ii] = StreamUtil.ReadBoolean(stream);
                }
                for (int ii = 0; ii < clerk_id.Length; ii++)
                {
                    clerk_id[ii] = StreamUtil.ReadInt(stream);
                }
                now_weather = StreamUtil.ReadInt(stream);
                next_weather = StreamUtil.ReadInt(stream);
                // nowWeather_point is replaced by a new three-element array before reading.
                this.nowWeather_point = new int[3];
                for (int ii = 0; ii < nowWeather_point.Length; ++ii)
                {
                    nowWeather_point[ii] = StreamUtil.ReadInt(stream);
                }
                this.flg_middleWindow = StreamUtil.ReadBoolean(stream);
                this.cnt_middleWindow = StreamUtil.ReadInt(stream);
                this.mode_middleWindow = StreamUtil.ReadInt(stream);
                kairo.unity.util.Log.Info("flg_middleWindow = " + flg_middleWindow
                                     + ", cnt_middleWindow = " + cnt_middleWindow + ", mode_middleWindow = "
                                     + mode_middleWindow);

                // Reads the saved count, then that many ids, appending them to getModelOrder_v.
                for (
                    int ii = StreamUtil.ReadInt(stream), jj = 0;
                    jj < ii;
                    ++jj)
                {
                    this.getModelOrder_v.AddElement(new java.lang.JInteger(StreamUtil.ReadInt(stream)));
                }

                this.tBonus_jamp.Deserialize(stream);
                this.tBonus_jampCnt = StreamUtil.ReadInt(stream);

                this.rival_cnt = StreamUtil.ReadInt(stream);
                this.rival_cntWeek = StreamUtil.ReadInt(stream);
                this.rival_mode = StreamUtil.ReadInt(stream);
                this.rival_id = StreamUtil.ReadInt(stream);
                this.flg_eventAct = StreamUtil.ReadInt(stream);
                this.flg_eventAct2 = StreamUtil.ReadInt(stream);
                this.flg_eventAct3 = StreamUtil.ReadInt(stream);
                this.flg_game = StreamUtil.ReadInt(stream);
                this.flg_newMark = StreamUtil.ReadInt(stream);

                for (int ii = 0; ii < flg_adverUse.Length; ++ii)
                {
                    flg_adverUse[ii] = StreamUtil.ReadBoolean(stream);
                }

                this.flg_nextRankWatch = StreamUtil.ReadBoolean(stream);
                this.nextRank_cnt = StreamUtil.ReadInt(stream);

                // Once all fields are read, the camera limits are reset and SetDapartData
                // recomputes unsaved department totals such as depart_charm. The three popup slots
                // also get fresh JampObj objects.
                game_kasa.Camera.GetInstance().SetCameraLimitData();
                GetInstance().SetDapartData();
                for (int ii = 0; ii < 3; ii++)
                {
                    depart_efPup[ii] = new game_kasa.JampObj();
                }
            }
            catch (System.Exception e)
            {
                kairo.unity.util.Log.Info(e);
            }
        }

        /// <summary>
        /// 区画の進み具合に応じて特殊テナントを発見させる
        /// </summary>
        public void ChSpecialModel()
        {
            try
            {
                // Area 1's task_lv unlocks the special chip models at levels 2 (bus), 7 (station),
                // 9, 10 and 11 (heli). ChExistModel prevents discovering a model that is already
                // owned, placed or on the map. Any exception is ignored.
                ApartArea area = apdat_.apart_area[1];
                if (area.task_lv >= 2 && !ChExistModel(SP_TENANT_BUS))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_BUS]);
                }
                if (area.task_lv >= 7 && !ChExistModel(SP_TENANT_STATION))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_STATION]);
                }
                if (area.task_lv >= 9 && !ChExistModel(SP_TENANT_TENBOUDAI))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_TENBOUDAI]);
                }
                if (area.task_lv >= 10 && !ChExistModel(SP_TENANT_PURANETA))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_PURANETA]);
                }
                if (area.task_lv >= 11 && !ChExistModel(SP_TENANT_HELI))
                {
                    DiscoverTenant(apdat_.chipModels_K_[SP_TENANT_HELI]);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 入手済み・営業中・マップ上のいずれかに存在するか
        /// </summary>
        /// <param name="model_id"></param>
        /// <returns></returns>
        public bool ChExistModel(int model_id)
        {
            // A model counts as existing if it is in getModelOrder_v or used by a department
            // tenant. For bus, station and heli only, it also counts if any occupied map cell
            // holds it.
            if (getModelOrder_v.Size() > 0)
            {
                for (int ii = 0; ii < getModelOrder_v.Size(); ii++)
                {
                    java.lang.JInteger mem = (java.lang.JInteger)getModelOrder_v.ElementAt(ii);
                    if (model_id == mem.IntValue())
                    {
                        return true;
                    }
                }
            }
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(ii);
                if (t_data.parent.chip_tenant.id_ == model_id)
                {
                    return true;
                }
            }
            if (model_id == SP_TENANT_BUS || model_id == SP_TENANT_STATION || model_id == SP_TENANT_HELI)
            {
                Tenant[][] tenant = game_kasa.Map.GetInstance().tenant;
                for (int ii = 0; ii < 20; ii++)
                {
                    for (int jj = 0; jj < PlayerData.HOUSENUM_MAX; jj++)
                    {
                        if (!tenant[ii][jj].flg_exist) continue;
                        if (tenant[ii][jj].chip_tenant == null) continue;
                        if (tenant[ii][jj].chip_tenant.id_ == model_id)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void		CreateEquipBuildV() {
            // Clears the list and refills it with kind_ 5 chip models in table order.
            // GetEquipBuildModel indexes into this list, so this call must run before the first
            // lookup.
            if(equipBuild_v.Size() > 0) equipBuild_v.RemoveAllElements();
            for(int ii = 0; ii < apdat_.chipModels_K_.Length; ii++) {
                if(apdat_.chipModels_K_[ii].kind_ == 5) {
                    equipBuild_v.AddElement(apdat_.chipModels_K_[ii]);
                }
            }
        }

        public ChipModel	GetEquipBuildModel(int equipBuild_id) {
            return (ChipModel)equipBuild_v.ElementAt(equipBuild_id);		
        }
        public int			GetEquipBuildIndex(ChipModel model) {
            // Position of model in the kind 5 list. As DiscoverTenant's check shows, IndexOf
            // returns −1 for a missing entry.
            return equipBuild_v.IndexOf(model);		
        }
		
        public int	GetClerkIdFromFloor(int floor) {
            // Floors 5–8 use clerk slot 2, 9–12 slot 1, and 13–16 slot 0. Every other floor,
            // including 0–4 and 17 upward, uses slot 3.
            if(floor>=5&&floor<=8) return clerk_id[2];
            else if(floor>=9&&floor<=12) return clerk_id[1];
            else if(floor>=13&&floor<=16)return clerk_id[0];
            else return clerk_id[3];
        }

        /// <summary>
        /// テナント種類ごとの評価倍率を設定
        /// </summary>
        public void SetTenantKindRate()
        {
            // Counts chip models per kind_ 0 to 6 and stores 100 / count as each kind's weight, or
            // 0 for an empty kind. Example: 25 models of kind 3 give 4.0, so kinds with fewer
            // models weigh more per tenant. A kind_ outside 0–6 would throw an index exception.
            tenantKind_rate = new float[7];
            float[] kind_num = new float[7];
            for (int ii = 0; ii < apdat_.chipModels_K_.Length; ii++)
            {
                kind_num[apdat_.chipModels_K_[ii].kind_]++;
            }
            for (int ii = 0; ii < tenantKind_rate.Length; ii++)
            {
                if (kind_num[ii] != 0f)
                {
                    tenantKind_rate[ii] = 100f / kind_num[ii];
                }
                else
                {
                    tenantKind_rate[ii] = 0f;
                }
            }
        }

        /// <summary>
        /// テナント種類ごとのポイントと割合を算出
        /// </summary>
        public void SetTenantKindPoint()
        {
            // Both arrays are zeroed, then each department tenant adds (8 + tenant_lv) × its
            // kind's weight, truncated. Example: a level 2 tenant of weight 4.0 adds 40. Kind 6
            // tenants are ignored, and SetTenantKindRate must already have set tenantKind_rate.
            for (int ii = 0; ii < 7; ii++)
            {
                depart_kindPoint[ii] = 0;
                depart_kindParsent[ii] = 0;
            }
            int total = 0;
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(ii);
                int kind = t_data.parent.chip_tenant.kind_;
                if (kind == 6) continue;
                int point = 8 + t_data.tenant_lv;
                point = (int)(tenantKind_rate[kind] * point);
                depart_kindPoint[kind] += point;
                total += point;
            }
            for (int ii = 0; ii < depart_kindParsent.Length; ii++)
            {
                if (ii == 6) continue;
                if (total == 0)
                {
                    depart_kindParsent[ii] = 0;
                }
                else
                {
                    // Percent of the total, by integer division; with a total of 0 all percents
                    // are 0. Index 6 was zeroed above and is skipped here.
                    depart_kindParsent[ii] = depart_kindPoint[ii] * 100 / total;
                }
            }
        }

        //リザルトしようここから
        public int[] GetAreaEva() {
            // Scores areas 0, 2 and 3 for the share calculation. The summed kind points, rescaled
            // from 0..20000 to 0..1000, form the earning score.
            int[] eva = new int[4]; //earning,task_lv
            SetTenantKindPoint();
            int pp = 0;
            for(int ii = 0; ii < depart_kindPoint.Length; ii++) {
                pp += depart_kindPoint[ii];
            }
            int earn = game_kasa.GameUtil.RateConvert(pp, 0, 20000, 0, 1000, true);
            int eva_arang = game_kasa.GameUtil.RateConvert(apdat_.apart_area[0].task_lv, 0, apdat_.apart_area[0].task_data.Size(), 0, 1000, true);
            int eva_plaang = game_kasa.GameUtil.RateConvert(apdat_.apart_area[2].task_lv, 0, apdat_.apart_area[2].task_data.Size(), 0, 1000, true);
            int eva_endang = game_kasa.GameUtil.RateConvert(apdat_.apart_area[3].task_lv, 0, apdat_.apart_area[3].task_data.Size(), 0, 1000, true);
            // Each area score is 60 percent earning plus 40 percent area progress, where progress
            // is task_lv over the task count rescaled to 0..1000. Example: earning 500 and
            // progress 250 give (30000 + 10000) / 100 = 400.
            eva[0] = (int)((60 * earn + 40 * eva_arang) / 100);
            eva[1] =(int)((60 * earn + 40 * eva_plaang) / 100);
            eva[2] =(int)((60 * earn + 40 * eva_endang) / 100);
            // eva[3] rescales earning onto 22..67, and SetDepartSharePoint uses it as the
            // half-width of its comparison window.
            eva[3] = game_kasa.GameUtil.RateConvert(earn, 0, 1000, 22, 67, true);
            return eva;
        }

        public void		SetDepartSharePoint() {
            int[] eva = GetAreaEva(); //一番低いのでも２０％	一番高くて１００
            int upper = eva[3];
            Rival rival		= Rival.GetInstance();
            // Each rival score is its per-area eva_ plus strong_, plus the decline_ value shared
            // by all areas.
            int apa_eva		= rival.eva_[0] + rival.strong_[0] + rival.decline_;
            int pla_eva		= rival.eva_[1] + rival.strong_[1] + rival.decline_;
            int sta_eva		= rival.eva_[2] + rival.strong_[2] + rival.decline_;

            // The department score is placed in a window of rival score ± upper and rescaled onto
            // 20..100, so the department keeps at least 20 percent of each area. The rival's share
            // in rival_share[0] is the remainder.
            depart_share[0] = GameUtil.RateConvert(eva[0], apa_eva-upper, apa_eva+upper, 20, 100, true);
            depart_share[1] = GameUtil.RateConvert(eva[1], pla_eva-upper, pla_eva+upper, 20, 100, true);
            depart_share[2] = GameUtil.RateConvert(eva[2], sta_eva-upper, sta_eva+upper, 20, 100, true);
            rival.rival_share[0][0] = 100 - depart_share[0];
            rival.rival_share[0][1] = 100 - depart_share[1];
            rival.rival_share[0][2] = 100 - depart_share[2];
        }

        public bool[]	Ch_monthRankUp(int ch_year, int ch_month) {
            // At level 5 nothing is checked. Otherwise the thresholds come from
            // ranking_eva[depart_lv]. The checks are tenant income for the given year slot and
            // month, the number of department tenants, the number of regular customers, and
            // whether a tenant with the required chip id is present. Entries are only set to true
            // here, never cleared.
            if(depart_lv == 5) return flg_rup;
            RankingEva rank = apdat_.ranking_eva[depart_lv];
            //income
            int income =  player_income[ch_year][REPORT_TENANT][ch_month][0];
            if(income >= rank.monthRankUp_term_income) flg_rup[0] = true;

            if(tenantData_v.Size() >= rank.monthRankUp_term_tenantRootNum) flg_rup[1] = true;
            // CreateCustomerList(2) rebuilds SubForm.customer_v as a side effect before its size
            // is read.
            form.SubForm.CreateCustomerList(2);
            int regularNum = form.SubForm.customer_v.Size();
            if(regularNum >= rank.monthRankUp_term_regularNum) flg_rup[2] = true;
            for(int ii = 0; ii < tenantData_v.Size(); ii++) {
                TenantData t_data = (TenantData)tenantData_v.ElementAt(ii);
                if(rank.monthRankUp_term_tenantId == t_data.parent.chip_tenant.id_) {
                    flg_rup[3] = true;
                    break;
                }
            }
            // When RankingEva.FLG_MONTH_RANK_WIN is 1, every condition is forced to true. The
            // returned array is flg_rup itself, so any change the caller makes alters the stored
            // state.
            if(RankingEva.FLG_MONTH_RANK_WIN == 1) {
                for(int ii = 0; ii < flg_rup.Length; ii++)
                    flg_rup[ii] = true;
            }
            return flg_rup;
        }

        /**
                * デパートランクアップ処理
                * @param	form
                */
        public void		DepartRankUp(form.SubForm form) {
            // Raises the rank by one, capped at 5. It runs that level's event from eventData_
            // entries 2 to 6, passing the player name and level joined by a tab. Levels 1 to 4
            // also set the advertising new mark, and level 2 opens the SALE menu once.
            depart_lv++;
            if(depart_lv > 5) depart_lv = 5;
            if(depart_lv <= 4)
                flg_newMark = BitUtil.On(flg_newMark, PlayerData.NEWMARK_ADVERTISE);
            if(depart_lv == 1) {
                apdat_.ExecEvent(apdat_.eventData_[2].id_, apdat_.save_.strs[0]+"\t"+depart_lv, form);
            }
            if(depart_lv == 2) {
                apdat_.ExecEvent(apdat_.eventData_[3].id_, apdat_.save_.strs[0]+"\t"+depart_lv, form);
                if(!BitUtil.Check(flg_game, PlayerData.GAME_OPEN_SALE)) {
                    flg_game = BitUtil.On(flg_game, PlayerData.GAME_OPEN_SALE);
                    apdat_.frmTest_.Regist_topHelp("ﾒﾆｭｰ｢SALE開催｣が追加されました", 60);
                    flg_newMark = BitUtil.On(flg_newMark, PlayerData.NEWMARK_SALE);
                }
            }
            if(depart_lv == 3) {
                apdat_.ExecEvent(apdat_.eventData_[4].id_, apdat_.save_.strs[0]+"\t"+depart_lv, form);
            }
            if(depart_lv == 4) {
                apdat_.ExecEvent(apdat_.eventData_[5].id_, apdat_.save_.strs[0]+"\t"+depart_lv, form);
            }
            if(depart_lv == 5) {
                apdat_.ExecEvent(apdat_.eventData_[6].id_, apdat_.save_.strs[0]+"\t"+depart_lv, form);
            }

            // The parameter named form hides the form namespace, so the SubForm type is reached
            // with global::. Below the top level the nag is re-armed with NEXTRANKING_TIME, and at
            // level 5 it is disarmed.
            form.Push( new global::form.SubForm(71) );
            if(depart_lv < 5) {
                form.Push( global::form.SubForm.MakeTalkForm(25, apdat_.save_.strs[0]+"\t"+depart_lv) );
                flg_nextRankWatch = false;
                nextRank_cnt = PlayerData.NEXTRANKING_TIME;
            } else {
                form.Push( global::form.SubForm.MakeTalkForm(97, apdat_.save_.strs[0]) );
                flg_nextRankWatch = false;
                nextRank_cnt = 0;
            }
        }

        /**
         * デパートランクアップに必要な売上
         * 1位 = 1000本 ~ 1= 100本
         * @param	rank
         * @return
         */
        public int		GetDepartRankingPrice(int rank) {
            // The price rises by 500 for each full hundred places above 1000. Rank 1000 gives (0 +
            // 1) × 500 = 500, rank 450 gives (5 + 1) × 500 = 3000, and rank 1 gives (9 + 1) × 500
            // = 5000.
            int value = ((1000-rank)/100+1);
            value = value * 100 * 5;
            return value;
        }

        public void SetDapartData()
        {
            // Recomputes the department totals from all tenants. Charm, topic, serving, romance
            // and upkeep are sums, and averageIncome is the income sum divided by the tenant
            // count, or 0 when there are no tenants.
            depart_charm = 0;
            depart_topic = 0;
            depart_serving = 0;
            depart_romance = 0;
            depart_upkeep = 0;
            depart_averageIncome = 0;
            if (tenantData_v.Size() > 0)
            {
                TenantData mem = null;
                for (int ii = 0; ii < tenantData_v.Size(); ii++)
                {
                    mem = (TenantData)tenantData_v.ElementAt(ii);
                    depart_charm += mem.GetQuality();
                    depart_topic += mem.GetTopic();
                    depart_serving += mem.GetServing();
                    depart_romance += mem.GetRomance();
                    depart_upkeep += mem.GetUpkeep();
                    depart_averageIncome += mem.GetIncome();
                }
                depart_averageIncome = depart_averageIncome / tenantData_v.Size();
            }
            // Regulars are discovered customers of areas other than 1 whose regular_info is 1 and
            // whose appearApart_taskId_ is below the area's current task_lv.
            depart_numRegular = 0;
            for (int ii = 0; ii < apdat_.apart_area.Length; ii++)
            {
                if (ii == 1) continue;
                ApartArea aa = apdat_.apart_area[ii];
                for (int jj = 0; jj < apdat_.customer.Length; jj++)
                {
                    if (apdat_.customer[jj].apartArea_id_ != aa.id_) continue;
                    if (!customer_find[jj]) continue;
                    if (apdat_.customer[jj].appearApart_taskId_ >= aa.task_lv) continue;
                    if (apdat_.customer[jj].regular_info == 1)
                    {
                        depart_numRegular++;
                    }
                }
            }
        }

        public void				CalNumDepartObj() {
            // Stairs and escalators are counted once per object, at the cell whose coordinates
            // equal the object's body_x[1] and body_y[1]. Step type_ 2 is a stair, and any other
            // step type counts as an escalator.
            num_stair	= 0;
            num_escalator = 0;
            num_elevator = 0;
            Tenant[][] tenant		= game_kasa.Map.GetInstance().tenant;
            for(int ii = 0; ii < 20; ii++) {
                for(int jj = 0; jj < PlayerData.HOUSENUM_MAX; jj++) {
                    if(tenant[ii][jj].chip_step == null) continue;
                    if(tenant[ii][jj].body_x[1] == jj && tenant[ii][jj].body_y[1] == ii) {
                        if(tenant[ii][jj].chip_step.type_ == 2) num_stair++;
                        else num_escalator++;
                    }
                }
            }
            // Elevators (tenant type_ 4) are scanned column by column. After a hit, the extra ii++
            // skips the next row, so a two-row elevator block counts once.
            for(int jj = 0; jj < PlayerData.HOUSENUM_MAX; jj++) {
                for(int ii = 0; ii < 20; ii++) {
                    if(!tenant[ii][jj].flg_exist) continue;
                    if(tenant[ii][jj].chip_tenant == null) continue;
                    if(tenant[ii][jj].chip_tenant.type_ == 4) {
                        num_elevator++;
                        ii++;
                    }
                }
            }
        }

        /**
         * ステージの発見情報を更新
         * @param new_model
         */
        public void		DiscoverTenant(ChipModel new_model) {
            // Marks the model found and records its order. Category 0 is appended every time,
            // category 1 is put at the front only if missing, and any other category is put at the
            // front every time. IndexOf compares JInteger values here.
            if(!chipModel_find[new_model.id_]) chipModel_find[new_model.id_] = true;

            if(new_model.category_==0) getModelOrder_v.AddElement(new java.lang.JInteger(new_model.id_));
            else if(new_model.category_ == 1) {
                int index = getModelOrder_v.IndexOf(new java.lang.JInteger(new_model.id_));
                if(index == -1) getModelOrder_v.InsertElementAt(new java.lang.JInteger(new_model.id_), 0);
            } else getModelOrder_v.InsertElementAt(new java.lang.JInteger(new_model.id_), 0);
        }

        public void		LostTenant(ChipModel lost_model) {
            // Only category 2 models leave getModelOrder_v, and the found flag stays set.
            if(lost_model.category_ != 2) return;
            getModelOrder_v.RemoveElement(new java.lang.JInteger(lost_model.id_));
        }

        /// <summary>
        /// ステージに登場する顧客情報を更新
        /// </summary>
        /// <param name="new_customer"></param>
        public void		DiscovertCustomer(Customer new_customer) {
            // id_ is used directly as the array index, so it must fall within the customer table.
            customer_find[new_customer.id_] = true;
        }

        /// <summary>
        /// 店長の発見情報を更新
        /// </summary>
        /// <param name="new_clerk"></param>
        public void		DiscoverClerk(Clerk new_clerk) {
            clerk_find[new_clerk.id_] = true;
        }

        /// <summary>
        /// 月(0～11)から季節を返す
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public int GetSeason(int month)
        {
            //冬
            if (month == 11 || month == 0 || month == 1)
            {
                return SEASON_WINTER;
            }
            //春
            if (month == 2 || month == 3 || month == 4)
            {
                return SEASON_SPRING;
            }
            //夏
            if (month == 5 || month == 6 || month == 7)
            {
                return SEASON_SUMMER;
            }
            //秋
            if (month == 8 || month == 9 || month == 10)
            {
                return SEASON_AUTUMN;
            }
            // Months 0–11 are covered above; any other value is treated as spring.
            return SEASON_SPRING;
        }

        /// <summary>
        /// 景気を変動させる.
        /// </summary>
        public void Update_business()
        {
            // Applies the weekly step, then clamps by game age. The month count (year + 1) × 12 +
            // (month + 1) is 13 at the start. Below 52 (through the third month of year index 3)
            // the range is 41..79, and below 100 (through the third month of year index 7) it is
            // 21..79. After that it is 0..100. Hitting a bound stops the drift.
            business_value += business_v;
            int valueMin = 0, valueMax = 100;
            int month = (apdat_.save_.ints[1] + 1) * 12 + (apdat_.save_.ints[2] + 1);
            if (month < 52)
            {
                valueMin = 41;
                valueMax = 79;
            }
            else if (month < 100)
            {
                valueMin = 21;
                valueMax = 79;
            }
            if (business_value < valueMin)
            {
                business_value = valueMin; business_v = 0;
            }
            if (business_value > valueMax)
            {
                business_value = valueMax; business_v = 0;
            }
            business_week -= 1;
            if (business_week <= 0)
            {
                //revise
                int level = business_value / 20;
                if (level > 4)
                {
                    level = 4;
                }
                // When the weekly countdown runs out, business_revise changes by band: +15 in band
                // 0, +10 in band 1, −1 in band 3, −7 in band 4, and reset to 0 in band 2. It
                // builds up over successive choices, so a long slump keeps raising the odds of a
                // rise.
                if (level == 0)
                {
                    business_revise += 15;
                }
                else if (level == 1)
                {
                    business_revise += 10;
                }
                else if (level == 3)
                {
                    business_revise += -1;
                }
                else if (level == 4)
                {
                    business_revise += -7;
                }
                else
                {
                    business_revise = 0;
                }

                // The next goal is approached over 2 or 3 weeks.
                business_week = GameUtil.Random(2) + 2;
                // Example with revise 15: rand is 0–114 and the thresholds become 7, 19, 59, 99
                // and 115. A rise of one band (index 3) then covers 40 of 115 rolls instead of 25
                // of 100.
                int rand = GameUtil.Random(100 + business_revise);
                int index = 0;
                //rateのレンジで段階わけ
                for (int ii = 0; ii < BUSINESS_NEXTRANK_RATE.Length; ii++)
                {
                    int rate = BUSINESS_NEXTRANK_RATE[ii];
                    if (ii >= 3 && business_revise > 0)
                    {
                        rate += business_revise;
                    }
                    if (rand < rate)
                    {
                        index = ii;
                        break;
                    }
                }
                // The goal band starts from the current 20-wide band, moves by index − 2 bands,
                // and is clamped to 0..100. Example: value 50 sits in the 40–60 band, and index 3
                // moves it to 60–80, so the goal is GameUtil.Random(20) + 60. If clamping makes
                // both ends equal, that value is used.
                valueMin = business_value / 20 * 20;
                valueMax = valueMin + 20;
                index -= 2;
                valueMin += 20 * index;
                valueMax += 20 * index;
                if (valueMin < 0)
                {
                    valueMin = 0;
                }
                if (valueMin > 100)
                {
                    valueMin = 100;
                }
                if (valueMax < 0)
                {
                    valueMax = 0;
                }
                if (valueMax > 100)
                {
                    valueMax = 100;
                }
                if (valueMin == valueMax)
                {
                    business_goalValue = valueMin;
                }
                else
                {
                    business_goalValue = game_kasa.GameUtil.Random(valueMax - valueMin) + valueMin;
                }
                // Weekly step toward the goal, truncated toward zero: going from 50 to a goal of
                // 70 over 2 weeks gives 10 per week.
                business_v = (business_goalValue - business_value) / business_week;
            }
            //景気の通知
            if ((int)(business_value / 20) == 1 && !BitUtil.Check(flg_eventAct, PlayerData.EVENT_ACT_INIT_BADTIME))
            {
                // Band 1 (20–39) shows talk 58 the first time, and band 0 runs event 16 once.
                flg_eventAct = BitUtil.On(flg_eventAct, PlayerData.EVENT_ACT_INIT_BADTIME);
                apdat_.frmTest_.Push( form.SubForm.MakeTalkForm(58, null) );
            }
            if ((int)(business_value / 20) == 0 && !BitUtil.Check(flg_eventAct3, PlayerData.EVENT_ACT3_INIT_BADBUSINESS))
            {
                flg_eventAct3 = BitUtil.On(flg_eventAct3, PlayerData.EVENT_ACT3_INIT_BADBUSINESS);
                AppData.GetInstance().ExecEvent(16, AppData.GetInstance().save_.strs[0]);
            }

            // Music changes only when save_.ints[REPORT_APARTAREA], which is save_.ints[3], is 0
            // and no fever is running. Band 0 plays BGM 2, and any other band plays BGM 3.
            if (apdat_.save_.ints[PlayerData.REPORT_APARTAREA] == 0 && this.flg_fever == 0)
            {
                if ((int)business_value / 20 == 0)
                {
                    apdat_.PlayBgm(2);
                }
                else
                {
                    apdat_.PlayBgm(3);
                }
            }
        }

        public void SetBusinessValue_middleWindow()
        {
            // Forecast for the middle window: the current value plus one weekly step, clamped with
            // bounds for the next month. The month advances with % FLOORNUM_MAX (12). Year index 0
            // up to its tenth month uses 41..79, year index 1 up to its fourth month uses 21..79,
            // and otherwise 0..100. business_value itself is unchanged.
            businessValue_middleWindow = business_value;
            businessValue_middleWindow += business_v;
            int valueMin = 0, valueMax = 100;
            int yeahapart = apdat_.save_.ints[1];
            int mon = (apdat_.save_.ints[2] + 1) % FLOORNUM_MAX;
            if (mon == 0) yeahapart++;
            if (yeahapart + 1 == 1 && mon + 1 <= 10)
            {
                valueMin = 41;
                valueMax = 79;
            }
            else if (yeahapart + 1 == 2 && mon + 1 <= 4)
            {
                valueMin = 21;
                valueMax = 79;
            }
            if (businessValue_middleWindow < valueMin)
                businessValue_middleWindow = valueMin;
            if (businessValue_middleWindow > valueMax)
            {
                businessValue_middleWindow = valueMax;
            }
        }

        /// <summary>
        /// チップ設計書の店舗フラグを立てる
        /// </summary>
        /// <param name="chipModel_id"></param>
        public void SetFlgStore(int chipModel_id)
        {
            chipModel_store[chipModel_id] = true;
        }

        /// <summary>
        /// 出店場所でのテナント店を一度出した事があるか
        /// </summary>
        /// <param name="spFloor_id"></param>
        public void SetFlgSpFloor(int spFloor_id)
        {
            spFloor_store[spFloor_id] = true;
        }

        /// <summary>
        /// アイテムの店舗フラグを立てる
        /// </summary>
        /// <param name="item_id"></param>
        public void SetFlgItem(int item_id)
        {
            item_store[item_id] = true;
        }

        /// <summary>
        /// フィーバー増加量を算出（未定）
        /// </summary>
        /// <returns></returns>
        public int GetFeverPoint()
        {
            // INIT plus ADD per fever, capped at MAX; with 20000, 0 and 20000, every call returns
            // 20000. Popularity, advertising percentages and the popup scale are all measured
            // against this value.
            int point = DEPART_FEVERP_INIT + (DEPART_FEVERP_ADD * depart_feverNum);
            if (point > DEPART_FEVERP_MAX)
            {
                point = DEPART_FEVERP_MAX;
            }
            return point;
        }

        /// <summary>
        /// デパート人気ptを加算する
        /// 
        /// id 
        /// 0　サクラ建設誘致
        /// 1　取壊し条約
        /// 2　常連市民　　常連数
        /// 3　季節SALE
        /// 4　出店用硬貨発見　新規出店場所出現で最大
        /// 5　地域限質　指定住人の反映数
        /// 
        /// param1 : 個別条件を参照
        /// </summary>
        /// <param name="id"></param>
        /// <param name="param1"></param>
        public int Cal_departSalePoint(int id, int param1)
        {
            //フィーバー中は加算しない
            if(flg_fever == 1) {
                // While a fever runs, no popularity is added and no popup is queued; the caller
                // gets 0.
                return 0;
            }
            int pup = 0;
            //景気によるランク補正
            int rank = (100 - business_value) / 20;
            int season = GetSeason(apdat_.save_.ints[2]);
            int temp_value = 0;
            // Economy rank is (100 − business_value) / 20, capped at 4. Values 81–100 give column
            // 0, 61–80 column 1, and so on down to 0–20 for column 4, so most rows pay more in a
            // strong economy.
            if (rank > 4)
            {
                rank = 4;
            }
            // The ids follow the SALEPID_ constants. Example at business_value 50 (column 2): a
            // seasonal SALE in a sale month with a matching season gives 2000 + 500 = 2500.
            switch (id)
            {
                case 0:
                    // For id 0, param1 is compared with the current season, and SALE_ADD_SEASON
                    // (500) is added when they match.
                    pup = SALE_ADDVALUE[id][rank];
                    //param1に季節の情報が入っている場合
                    if (param1 == season)
                    {
                        pup += SALE_ADD_SEASON;
                    }
                    break;
                case 1:
                    pup = SALE_ADDVALUE[id][rank];
                    break;
                case 2:
                    pup = SALE_ADDVALUE[id][rank];
                    break;
                case 3:
                    pup = SALE_ADDVALUE[id][rank];
                    if (param1 == season)
                    {
                        pup += SALE_ADD_SEASON;
                    }
                    //SALE月じゃない
                    if (!Ch_saleMonth(apdat_.save_.ints[2]))
                    {
                        // Outside the eighth and twelfth months a SALE gives nothing, even with a
                        // season bonus.
                        pup = 0;
                    }
                    break;
                case 4:
                    // param1 == 1 adds SALE_ADD_SPFLOOR_NEW (700).
                    pup = SALE_ADDVALUE[id][rank];
                    if (param1 == 1)
                    {
                        pup += SALE_ADD_SPFLOOR_NEW;
                    }
                    break;
                case 5:
                    pup = SALE_ADDVALUE[id][rank];
                    break;
                case 6:
                    // The monthly showdown pays only in sale months: PARAM_SALE row 1 in the
                    // eighth month and row 2 in the twelfth.
                    int month = apdat_.save_.ints[2];
                    if (Ch_saleMonth(month))
                    {
                        int arr = 0;
                        if (month + 1 == 8)
                        {
                            arr = 1;
                        }
                        else if (month + 1 == FLOORNUM_MAX)
                        {
                            arr = 2;
                        }
                        pup = PARAM_SALE[arr][rank];
                    }
                    else
                    {
                        pup = 0;
                    }
                    break;
                //ゲーム中　ここから
                case 7:
                    // For ids 7, 8 and 10, param1 is a 0..100 value rescaled to
                    // 0..GetFeverPoint(); id 9 adds param1 unchanged.
                    temp_value = GameUtil.RateConvert(param1, 0, 100, 0, GetFeverPoint(), true);
                    pup = temp_value;
                    break;
                case 8:
                    temp_value = GameUtil.RateConvert(param1, 0, 100, 0, GetFeverPoint(), true);
                    pup = temp_value;
                    break;
                //ゲーム中ここまで
                case 9:
                    pup = param1;
                    break;
                case 10:
                    temp_value = GameUtil.RateConvert(param1, 0, 100, 0, GetFeverPoint(), true);
                    pup = temp_value;
                    break;

            }
            // Reaching the fever point clamps popularity there, starts the fever with its counter
            // at 0, redraws the screen and bottom bar, and plays BGM 4. The first fever shows talk
            // 60 and later ones show talk 64, while event 15 runs once. A negative total is raised
            // to 0.
            depart_popularPoint += pup;
            if (depart_popularPoint >= GetFeverPoint())
            {
                depart_popularPoint = GetFeverPoint();
                flg_fever = 1;
                fever_cnt = 0;
                apdat_.frmTest_.SetAllDraw();
                apdat_.frmTest_.SetBottomBarDraw();
                apdat_.PlayBgm(4);
                if (!BitUtil.Check(flg_eventAct, PlayerData.EVENT_ACT_INIT_FEVER))
                {
                    flg_eventAct = BitUtil.On(flg_eventAct, PlayerData.EVENT_ACT_INIT_FEVER);
                    apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(60, apdat_.save_.strs[0]));
                }
                else
                {
                    apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(64, null));
                }
                if (!BitUtil.Check(flg_eventAct3, PlayerData.EVENT_ACT3_INIT_FEVER))
                {
                    flg_eventAct3 = BitUtil.On(flg_eventAct3, PlayerData.EVENT_ACT3_INIT_FEVER);
                    AppData.GetInstance().ExecEvent(15, AppData.GetInstance().save_.strs[0]);
                }
            }
            else if (depart_popularPoint < 0)
            {
                depart_popularPoint = 0;
            }
            // The popup shows pup as added, even when clamping changed the stored total.
            this.Regist_departEfPUp(pup);
            return pup;
        }

        /// <summary>
        /// フィーバー終了後のデパート人気の初期値
        /// </summary>
        /// <returns></returns>
        public int GetInitDepartPopularPoint()
        {
            // Popularity after a fever. Topic per developed map area, (depart_topic × 100) / area
            // with an area of 0 treated as 1, is rescaled from 0..2000 onto 0..35. The second term
            // is computed from a literal 0. The sum is multiplied by 100, so a first term of 35
            // alone gives 3500.
            int mapDevelopment = game_kasa.Map.GetInstance().GetSetSpaceTenantArea();
            if (mapDevelopment == 0)
            {
                mapDevelopment = 1;
            }
            int temp_value_1 = GameUtil.RateConvert((depart_topic * 100) / mapDevelopment, 0, 2000, 0, 35, true);
            int temp_value_2 = GameUtil.RateConvert(0, 0, 5, 0, 15, true);
            return (temp_value_1 + temp_value_2) * 100;
        }

        /// <summary>
        /// エフェクトの演出用
        /// </summary>
        /// <param name="param"></param>
        public void Regist_departEfPUp(int param)
        {
            // The popup shows the amount as a percent of the fever point, keeping its sign, and an
            // amount that rescales to 0 shows nothing. The slot at depart_efPup_index is
            // overwritten even if its popup is still visible, and the index then moves on modulo
            // 3.
            int temp_value = GameUtil.RateConvert(java.lang.JMath.Abs(param), 0, GetFeverPoint(), 0, 100, true);
            if (temp_value == 0) return;
            if (param < 0)
            {
                temp_value *= -1;
            }
            depart_efPup_flgExist[depart_efPup_index] = true;
            depart_efPup_cnt[depart_efPup_index] = 0;
            depart_efPup_value[depart_efPup_index] = temp_value;
            // The jump uses distance DEPART_EFPUP_DIS and phase lengths taken from
            // DEPART_EFPUP_TIME: 9 − 5 = 4 and 5.
            depart_efPup[depart_efPup_index].SetInitData(0, DEPART_EFPUP_DIS, DEPART_EFPUP_TIME[1] - DEPART_EFPUP_TIME[0], DEPART_EFPUP_TIME[0]);//タイムスケール注意
            depart_efPup_index = (depart_efPup_index + 1) % PlayerData.DEPART_EFPUP_NUM;
        }

        /// <summary>
        /// エフェクトの更新
        /// </summary>
        public void Update_departEfPUp()
        {
            // Advances each live popup by one frame; a slot is freed when its count reaches
            // DEPART_EFPUP_TIME[3] (31).
            for (int ii = 0; ii < depart_efPup_flgExist.Length; ii++)
            {
                if (!depart_efPup_flgExist[ii]) continue;
                depart_efPup[ii].Update();
                depart_efPup_cnt[ii]++;
                if (depart_efPup_cnt[ii] >= DEPART_EFPUP_TIME[3])
                {
                    depart_efPup_flgExist[ii] = false;
                }
            }
        }

        private void Draw_departEfUpParam(Graphics g, int draw_value, int dx, int dy)
        {
            int temp_value = java.lang.JMath.Abs(draw_value);
            kairo.unity.util.Log.Info("temp_value : " + temp_value);
            if (draw_value >= 0)
            {
                // The sign image sits 18 pixels left of the number, or 8 more for values of 10 and
                // above. Positive values use sprite set 21 with digit style 21, and negative ones
                // use set 25 with style 25.
                int pdx = dx - 8 - 10;
                if (draw_value >= 10)
                {

                    pdx -= 8;
                }
                apdat_.DrawSeb(g, pdx, dy, apdat_.resCom2_.seb[21], apdat_.resCom2_.img[43], 10);
                apdat_.DrawNumImage(g, 21, string.Empty, temp_value, string.Empty, dx, dy, 0, 4);
            }
            else
            {
                int pdx = dx - 8 - 10;
                if (draw_value <= -10)
                {
                    pdx -= 8;
                }
                apdat_.DrawSeb(g, pdx, dy, apdat_.resCom2_.seb[25], apdat_.resCom2_.img[48], 11);
                apdat_.DrawNumImage(g, 25, string.Empty, temp_value, string.Empty, dx, dy, 0, 4);
            }
        }

        /// <summary>
        /// デパート人気で増える値のエフェクト描画
        /// </summary>
        /// <param name="g"></param>
        public void Draw_departEfPUp(Graphics g)
        {
            // Popups are anchored 7 pixels inside the right edge, less the side soft key width,
            // and 29 pixels above the bottom.
            int dx = MyFormBase.view_.GetGameWidth() - 7 - MyFormBase.view_.GetSideSoftWidth();
            int dy = MyFormBase.view_.GetGameHeight() - 29;
            int add_y = 2;
            for (int ii = 0; ii < depart_efPup_flgExist.Length; ii++)
            {
                if (!depart_efPup_flgExist[ii]) continue;
                // Phase by frame count: nothing is drawn before frame 5, and until frame 9 the
                // jump height py / 10000 is subtracted from the base line. Until frame 15 the same
                // applies but the popup never drops below the base line, and after that it sits on
                // the base line.
                if (depart_efPup_cnt[ii] < DEPART_EFPUP_TIME[0]) continue;
                if (depart_efPup_cnt[ii] < DEPART_EFPUP_TIME[1])
                {
                    Draw_departEfUpParam(g, depart_efPup_value[ii], dx, dy + add_y - (depart_efPup[ii].py / 10000));
                }
                else if (depart_efPup_cnt[ii] < DEPART_EFPUP_TIME[2])
                {
                    int ddy = dy + add_y - (depart_efPup[ii].py / 10000);
                    if (ddy > dy)
                    {
                        ddy = dy;
                    }
                    Draw_departEfUpParam(g, depart_efPup_value[ii], dx, ddy);
                }
                else
                {
                    Draw_departEfUpParam(g, depart_efPup_value[ii], dx, dy);
                }
            }
        }

        /// <summary>
        /// 花火の演出を描画
        /// </summary>
        /// <param name="g"></param>
        public void Draw_firework(Graphics g)
        {

            // While TestForm.mode_sale_hanabi is above 0, it is counted down once per draw and
            // mode_sale_now is set. The shift below then centres a 240-pixel-wide area in the game
            // width.
            if (TestForm.mode_sale_hanabi > 0)
            {
                TestForm.mode_sale_now = true;
                TestForm.mode_sale_hanabi--;
            }
            else
            {
                TestForm.mode_sale_now = false;
            }
            int dx = 0;
            //小コントにぶち抜くためにはずらしをかけないと
            if (TestForm.mode_sale_now)
            {
                dx = (MyFormBase.view_.GetGameWidth() - 240) / 2;
            }
            int temp_index;
            int rand = 0;
            for (int ii = 0; ii < ef_firework.Length; ii++)
            {
                // Slots that are not live, or are still waiting, are skipped. ef_id 0 and 2 draw
                // the burst, and 1 and 3 draw the rising charge. Ids 2 and 3 convert their
                // position from screen to camera coordinates, while 0 and 1 use it directly.
                if (!ef_firework[ii].flg_exist) continue;
                if (ef_firework[ii].wait > 0) continue;
                //花火
                if (ef_firework[ii].ef_id == 0 || ef_firework[ii].ef_id == 2)
                {
                    // The burst frame runs from 1 to 6 over the effect's time from 0 to END_TIME −
                    // 1.
                    temp_index = GameUtil.RateConvert(ef_firework[ii].time, 0, ef_firework[ii].END_TIME - 1, 1, 6, true);
                    if (ef_firework[ii].ef_id == 0)
                    {
                        apdat_.DrawSeb(g, ef_firework[ii].START_POS[0] + dx, ef_firework[ii].START_POS[1], apdat_.resCom2_.seb[39], apdat_.resCom2_.img[75], temp_index);
                    }
                    else if (ef_firework[ii].ef_id == 2)
                    {
                        int[] point = game_kasa.Camera.ConvertScreenToCamera(ef_firework[ii].START_POS);
                        apdat_.DrawSeb(g, point[0] + dx, point[1], apdat_.resCom2_.seb[39], apdat_.resCom2_.img[75], temp_index);
                    }
                }
                //花火の火薬
                else if (ef_firework[ii].ef_id == 1 || ef_firework[ii].ef_id == 3)
                {
                    temp_index = 0;
                    // The charge uses frame 0 with horizontal jitter. Half the rolls leave it in
                    // place, a quarter shift it 1 pixel right and a quarter 1 pixel left. Its
                    // height is pos[1] / 10000.
                    rand = GameUtil.Random(100);
                    if (rand < 50)
                    {
                        if ((rand % 2) == 0)
                        {
                            rand = 1;
                        }
                        else
                        {
                            rand = -1;
                        }
                    }
                    else
                    {
                        rand = 0;
                    }
                    if (ef_firework[ii].ef_id == 1)
                    {
                        apdat_.DrawSeb(g, ef_firework[ii].START_POS[0] + rand + dx, ef_firework[ii].START_POS[1] + (ef_firework[ii].pos[1] / 10000), apdat_.resCom2_.seb[39], apdat_.resCom2_.img[75], temp_index);
                    }
                    else if (ef_firework[ii].ef_id == 3)
                    {
                        int[] point = game_kasa.Camera.ConvertScreenToCamera(ef_firework[ii].START_POS);
                        apdat_.DrawSeb(g, point[0] + rand + dx, point[1] + (ef_firework[ii].pos[1] / 10000), apdat_.resCom2_.seb[39], apdat_.resCom2_.img[75], temp_index);
                    }
                }
            }
        }

        /// <summary>
        /// 花火の演出を設定
        /// </summary>
        /// <param name="screen_start_x"></param>
        /// <param name="screen_start_y"></param>
        /// <param name="dis_y"></param>
        /// <param name="wait"></param>
        public void SetEf_fireWork(int screen_start_x, int screen_start_y, int dis_y, int wait)
        {
            // Each call fills two consecutive slots of the 14-slot ring and advances the index
            // twice, so pairs stay aligned while only these two methods move the index. The first
            // slot gets wait + 3 and the second gets wait. −dis_y × 10000 is passed in the same
            // 10000 scale Draw_firework divides positions by.
            ef_firework[ef_firework_index].SetInitData(75, 2, 0, 0, 0, PlayerData.MAX_EF_FIREWORK, wait + 3, 0, screen_start_x, screen_start_y + dis_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;
            ef_firework[ef_firework_index].SetInitData(75, 3, 0, 0, -dis_y * 10000, wait, 0, 0, screen_start_x, screen_start_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;
        }

        /// <summary>
        /// 花火の演出を設定
        /// </summary>
        /// <param name="screen_start_x"></param>
        /// <param name="screen_start_y"></param>
        /// <param name="dis_y"></param>
        /// <param name="wait"></param>
        public void SetEf_fireWork2(int screen_start_x, int screen_start_y, int dis_y, int wait)
        {
            // Same pairing, but with second arguments 0 and 1 where SetEf_fireWork passes 2 and 3.
            // UP_TIME (22) is added to the first slot's wait and passed again for the second, and
            // dis_y × 10000 has the opposite sign from SetEf_fireWork.
            ef_firework[ef_firework_index].SetInitData(75, 0, 0, 0, 0, PlayerData.MAX_EF_FIREWORK, wait + this.UP_TIME, 0, screen_start_x, screen_start_y + dis_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;
            ef_firework[ef_firework_index].SetInitData(75, 1, 0, 0, dis_y * 10000, this.UP_TIME, wait, 0, screen_start_x, screen_start_y);
            ef_firework_index = (ef_firework_index + 1) % ef_firework.Length;
        }

        /// <summary>
        /// ライバル各処理更新
        /// </summary>
        public void Update_rival()
        {
        }

        /// <summary>
        /// テナントの売上と評価をランキング順位に直す
        /// </summary>
        /// <param name="t_data">テナントデータ</param>
        /// <returns>順位</returns>
        public int GetDepartRanking(TenantData t_data)
        {
            // Rates one tenant against the ranking_eva row for ranking_step, clamped to the last
            // row. Current-year income over 12 months, quality and topic (after ConvertGameEva)
            // are each rescaled to 0..100 between the row's bounds.
            int rank = 0;
            int point_income;
            int point_quality;
            int point_topic;
            int evaRank = ranking_step;
            if (evaRank > apdat_.ranking_eva.Length - 1)
            {
                evaRank = apdat_.ranking_eva.Length - 1;
            }
            RankingEva eva = apdat_.ranking_eva[evaRank];
            int income = 0;
            for (int ii = 0; ii < PlayerData.FLOORNUM_MAX; ii++)
            {
                income += t_data.report_month_plus[0][ii];
            }

            point_income = GameUtil.RateConvert(income, eva.eva_income_[0], eva.eva_income_[1], 0, 100, true);
            point_quality = GameUtil.RateConvert(GameUtil.ConvertGameEva(t_data.GetQuality()), eva.eva_quality[0], eva.eva_quality[1], 0, 100, true);
            point_topic = GameUtil.RateConvert(GameUtil.ConvertGameEva(t_data.GetTopic()), eva.eva_topic[0], eva.eva_topic[1], 0, 100, true);

            float curr_x = 0.6f;
            float now_x = 0.2f;
            float nex_x = 0.2f;
            // Weighted 60/20/20. The weights add up to 1, so the division leaves the weighted
            // average. Example: 80, 50 and 30 give 48 + 10 + 6 = 64.
            int valueHold = (int)((curr_x * point_income + now_x * point_quality + nex_x * point_topic) / (curr_x + now_x + nex_x));
            int value = 100;
            // At ranking_step 4 the scale top drops to 93, so a score of 93 already reaches
            // eva_older[1]. The score is then rescaled onto the rank range
            // eva_older[0]..eva_older[1].
            if (ranking_step == 4)
            {
                value = 93;
            }
            rank = GameUtil.RateConvert(valueHold, 0, value, eva.eva_older[0], eva.eva_older[1], true);
            // Setting RankingEva.FLG_RANKING_WIN to 1 forces the best end of the range.
            if (RankingEva.FLG_RANKING_WIN == 1)
            {
                rank = eva.eva_older[1];
            }
            return rank;
        }

        public bool ChReturnHour()
        {
            // Closing check on the stored time. The time within the week (save_.ints[4], 0..10800)
            // is rescaled to a percent, and the result is true once week and percent reach
            // RETURNHOUR's week × 100 + percent. Example: 325 means true from week slot 3 at 25
            // percent onward.
            int w = GameUtil.RateConvert(apdat_.save_.ints[4], 0, 10800, 0, 100, true);
            if (apdat_.save_.ints[3] < RETURNHOUR / 100 || (apdat_.save_.ints[3] == RETURNHOUR / 100 && w < RETURNHOUR % 100))
            {
                return false;
            }
            return true;
        }

        public bool ChReturnHour(int week, int time)
        {
            // Same test, run on a projected week and time such as Update_chEventNext supplies.
            int w = GameUtil.RateConvert(time, 0, 10800, 0, 100, true);
            if (week < RETURNHOUR / 100 || (week == RETURNHOUR / 100 && w < RETURNHOUR % 100))
            {
                return false;
            }
            return true;
        }

        public bool ChReturnHour_entrance()
        {
            // Same test against RETURNHOUR_ENTRANCE (260): true from week slot 2 at 60 percent
            // onward.
            int w = GameUtil.RateConvert(apdat_.save_.ints[4], 0, 10800, 0, 100, true);
            if (apdat_.save_.ints[3] < RETURNHOUR_ENTRANCE / 100 || (apdat_.save_.ints[3] == RETURNHOUR_ENTRANCE / 100 && w < RETURNHOUR_ENTRANCE % 100))
            {
                return false;
            }
            return true;
        }

        public void AddReportMonthPlus(int value, int mode, bool flg_benefit)
        {
            // Books value for the current month (save_.ints[2]) of the current-year row under the
            // given REPORT_ category, and again under REPORT_BENEFIT when flg_benefit is set.
            player_income[0][mode][apdat_.save_.ints[2]][0] += value;
            if (flg_benefit)
                player_income[0][PlayerData.REPORT_BENEFIT][apdat_.save_.ints[2]][0] += value;
        }

        public void AddReportMonthMinus(int value, int mode, bool flg_benefit)
        {
            // Minus side of the same booking; costs are added as positive amounts in slot 1.
            player_income[0][mode][apdat_.save_.ints[2]][1] += value;
            if (flg_benefit)
                player_income[0][PlayerData.REPORT_BENEFIT][apdat_.save_.ints[2]][1] += value;
        }

        /// <summary>
        /// 指定月にある利益を計算し返す.
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public int GetAllTenantIncome(int month)
        {
            // Sum of every department tenant's current-year report_month_plus for the month.
            int ret = 0;
            TenantData mem = null;
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                mem = (TenantData)tenantData_v.ElementAt(ii);
                ret += mem.report_month_plus[0][month];
            }
            return ret;
        }

        public int GetAllTenantIncome(int year_state, int month)
        {
            // Same sum, taken from the chosen year row of report_month_plus.
            int ret = 0;
            TenantData mem = null;
            for (int ii = 0; ii < tenantData_v.Size(); ii++)
            {
                mem = (TenantData)tenantData_v.ElementAt(ii);
                ret += mem.report_month_plus[year_state][month];
            }
            return ret;
        }

        /// <summary>
        /// 今の月がSALE月かどうか
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public bool Ch_saleMonth(int month)
        {
            // Month indices 7 and 11, the eighth and twelfth months (FLOORNUM_MAX being 12), are
            // sale months.
            if (month + 1 == 8 || month + 1 == FLOORNUM_MAX)
            {
                return true;
            }
            return false;
        }

    }
}

/*
 * Holds SubForm helpers for several screens. It sets up the apartment-project progress value,
 * rates how hard a service is to introduce, labels service slots, runs and draws the clear-point
 * tally, builds customer lists, draws the manual scroller, the star shine and the touch glow, and
 * handles touch input for some form types. The clear-point pair works as a unit: Update_clearPoint
 * advances clearPoint_mode and clearPoint_cnt once per frame, and Draw_clearPoint reads those same
 * fields to choose what to show. The customer lists live in static vectors, so every SubForm
 * shares them, and each rebuild clears them first.
 */
namespace form;

using game_kasa;
using main;
using surface;
using data_kasa;
using Config = cfg.MyConfig;
using kairo.unity.graph;
using kairo.unity.ui;
using kairo.unity.util;

public partial class SubForm : MyFormBase {

    /// <summary>
    /// Finds the first apartment area whose task_state is 1 and publishes its project progress
    /// through value1_ (0–100) and its name through text_. value1_ stays -1 when no area matches,
    /// and the touch layer reads it through key 917504.
    /// </summary>
    public void SetApartAreaProject_pp() {
        this.value1_ = -1;
        int num = -1;
        for (int i = 0; i < this.apdat_.apart_area.Length; i++) {
            if (this.apdat_.apart_area[i].task_state == 1) {
                num = i;
                break;
            }
        }
        if (num != -1) {
            ApartArea apartArea = this.apdat_.apart_area[num];
            // The current task is picked from task_data by task_index and cast to ApartProject2,
            // so any other task type there throws here.
            ApartProject2 apartProject = (ApartProject2)apartArea.task_data.ElementAt(apartArea.task_index);
            // Converts the project's develop_term_ from a 0–100 scale to a 0–43200 count. For
            // example, a term of 50 gives 21600, the full count a fresh task starts from.
            int num2 = GameUtil.RateConvert(apartProject.develop_term_, 0, 100, 0, 43200, false);
            // The source range runs from the full count down to 0, so the remaining count is
            // turned into elapsed progress: a full remaining count gives 0 and none remaining
            // gives 100.
            this.value1_ = GameUtil.RateConvert(apartArea.task_restCnt, num2, 0, 0, 100, true);
            this.text_ = apartProject.name_;
        }
    }


    /// <summary>
    /// Gives an introduction success rate in steps of 20, from 100 down to 0. Know-how is scaled
    /// over 0–15 and tenant level over 0..LV_MAX-1, both to 0–100. The two are averaged with equal
    /// weight, and the service's challenge_difficult_ is subtracted from that average.
    /// </summary>
    public int GetRateServiceIntroduce(Service service, TenantData t_data) {
        int num = GameUtil.RateConvert(t_data.service_knowhow, 0, 15, 0, 100, true);
        int num2 = GameUtil.RateConvert(t_data.tenant_lv, 0, TenantData.LV_MAX - 1, 0, 100, true);
        // Example: know-how scaled to 60 and level scaled to 40 give (3000+2000)/100 = 50. With a
        // difficulty of 55 the margin is -5, which falls in the -6 band and returns 60.
        int num3 = (num * 50 + num2 * 50) / 100 - service.challenge_difficult_;
        if (num3 >= 0) {
            return 100;
        }
        if (num3 >= -3) {
            return 80;
        }
        if (num3 >= -6) {
            return 60;
        }
        if (num3 >= -9) {
            return 40;
        }
        if (num3 >= -12) {
            return 20;
        }
        return 0;
    }


    /// <summary>
    /// Builds the same margin as GetRateServiceIntroduce but scales know-how over 0–30. The tier it
    /// picks can therefore differ from the rate for the same tenant. The margin bands map to
    /// indexes 0–5 into DIFFICULT_MESSAGE, so that array needs at least six entries.
    /// </summary>
    public string GetStrServiceIntroduce(Service service, TenantData t_data) {
        int num = GameUtil.RateConvert(t_data.service_knowhow, 0, 30, 0, 100, true);
        int num2 = GameUtil.RateConvert(t_data.tenant_lv, 0, TenantData.LV_MAX - 1, 0, 100, true);
        int num3 = (num * 50 + num2 * 50) / 100 - service.challenge_difficult_;
        int num4;
        if (num3 >= 0) {
            num4 = 0;
        }
        else if (num3 >= -3) {
            num4 = 1;
        }
        else if (num3 >= -6) {
            num4 = 2;
        }
        else if (num3 >= -9) {
            num4 = 3;
        }
        else if (num3 >= -12) {
            num4 = 4;
        }
        else {
            num4 = 5;
        }
        return DIFFICULT_MESSAGE[num4];
    }


    /// <summary>
    /// Sets the left soft label for service slot select_. Bit select_ of slot_release marks the
    /// slot as released. An unreleased slot gets label 0, and a released slot gets label 57 when
    /// its service is on or label 56 when it is off. The right label is kept as it is.
    /// </summary>
    public void SetSoftLabel_serviceOnOff(TenantData t_data, int select_) {
        if ((t_data.slot_release & 1 << select_) == 0) {
            base.SetSoftLabel(AppData.softLabels_[0], base.GetRightSoftLabel(), null, null);
        }
        else if (t_data.service_onOff[select_]) {
            base.SetSoftLabel(AppData.softLabels_[57], base.GetRightSoftLabel(), null, null);
        }
        else {
            base.SetSoftLabel(AppData.softLabels_[56], base.GetRightSoftLabel(), null, null);
        }
    }


    public void Update_clearPoint() {
        // Wraps the frame counter at int.MaxValue so the modulo-based blinking in Draw_clearPoint
        // never sees a negative value.
        this.frame_ = (this.frame_ + 1) % 2147483647;
        // Each mode lasts CLEARPOINT_ANIMETIME[mode] frames. The table must have an entry for
        // every mode reached, including 7.
        if (this.clearPoint_cnt < SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode]) {
            this.clearPoint_cnt++;

            // In debug builds, holding key state 64 jumps straight to the end of the current
            // animation. The equality check just below still runs, so points are still added.
            if (Config.DEBUG_CMD && this.canvas_.CheckKeyState(64)) {
                this.clearPoint_cnt = SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode];
            }

            // This equality holds only on the frame the counter reaches the animation length. Mode
            // 3 therefore adds each item's points exactly once, even though the mode then waits
            // for input.
            if (this.clearPoint_cnt == SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode]) {
                if (this.clearPoint_mode == 3) {
                    // clearPoint_index 0–4 selects one of the five tallied items. Element [1] of
                    // each clear_point row is the points awarded, and element [0] is the raw value
                    // shown in Draw_clearPoint.
                    if (this.clearPoint_index == 0) {
                        this.clearPoint_score += this.p_data.clear_point[0][1];
                    }
                    else if (this.clearPoint_index == 1) {
                        this.clearPoint_score += this.p_data.clear_point[1][1];
                    }
                    else if (this.clearPoint_index == 2) {
                        this.clearPoint_score += this.p_data.clear_point[2][1];
                    }
                    else if (this.clearPoint_index == 3) {
                        this.clearPoint_score += this.p_data.clear_point[3][1];
                    }
                    else if (this.clearPoint_index == 4) {
                        this.clearPoint_score += this.p_data.clear_point[4][1];
                    }
                }
            }
        }
        // Once the animation has finished, each mode either waits for the decide key (modes 0 and
        // 3) or moves on by itself. The flow is 0→1→2→3, then 3→5→1 for the next item, and after
        // the last item 3→4→6 on a new high score or 3→6 otherwise.
        if (this.clearPoint_cnt >= SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode]) {
            if (this.clearPoint_mode == 0) {
                if (this.canvas_.CheckKeyPulse(Canvas.KEY_DECIDE)) {
                    this.clearPoint_cnt = 0;
                    this.clearPoint_mode = 1;
                }
            }
            else if (this.clearPoint_mode == 1) {
                this.clearPoint_cnt = 0;
                this.clearPoint_mode = 2;
            }
            else if (this.clearPoint_mode == 2) {
                this.clearPoint_cnt = 0;
                this.clearPoint_mode = 3;
            }
            else if (this.clearPoint_mode == 3) {
                if (this.canvas_.CheckKeyPulse(Canvas.KEY_DECIDE)) {
                    this.clearPoint_cnt = 0;
                    this.clearPoint_index++;
                    this.clearPoint_mode = 5;
                    // CLEARPOINT_ELEMENT_MAX bounds the item count. The index already points past
                    // the item just scored, so reaching the maximum ends the tally.
                    if (this.clearPoint_index < this.CLEARPOINT_ELEMENT_MAX) {
                        this.clearPoint_mode = 5;
                    }
                    else if (this.clearPoint_score > this.clearPoint_highScore) {
                        this.clearPoint_mode = 4;
                    }
                    else {
                        this.clearPoint_mode = 6;
                    }
                }
            }
            else if (this.clearPoint_mode == 4) {
                this.clearPoint_cnt = 0;
                this.clearPoint_mode = 6;
            }
            else if (this.clearPoint_mode == 5) {
                this.clearPoint_cnt = 0;
                this.clearPoint_mode = 1;
            }
            else if (this.clearPoint_mode == 6) {
                // Closes the tally form and queues the result talk forms. Talk 2 is used with a
                // new high score and talk 3 otherwise, each given the comma-formatted score, and
                // talk 4 is pushed after either one.
                base.Pop();
                if (this.clearPoint_score > this.clearPoint_highScore) {
                    base.Push(MakeTalkForm(2, AppData.CommaSeparate(this.clearPoint_score)));
                    // A new high score is stored in the system save together with the current
                    // save's first string, and SaveSystem is then called to write it out.
                    this.apdat_.sysSave_.lngs[0] = this.clearPoint_score;
                    this.apdat_.sysSave_.strs[0] = this.apdat_.save_.strs[0];
                    this.apdat_.SaveSystem();
                }
                else {
                    base.Push(MakeTalkForm(3, AppData.CommaSeparate(this.clearPoint_score)));
                }
                base.Push(MakeTalkForm(4, null));
                this.clearPoint_cnt = 0;
                // Mode 7 has no branch in this method, so the tally stays idle after the forms are
                // pushed.
                this.clearPoint_mode = 7;
            }
        }
    }


    /// <summary>
    /// Draws the clear-point window for the current clearPoint_mode and clearPoint_cnt set by
    /// Update_clearPoint. Each mode's text starts at frame 15. For the two-line messages, the
    /// second line appears at the midpoint (CLEARPOINT_ANIMETIME[mode]+15)/2; with a length of 45
    /// that is frame 30. The current score and the high score are drawn on every frame.
    /// </summary>
    public void Draw_clearPoint(Graphics g) {
        kairo.unity.ui.Font font = g.GetFont(null);
        this.apdat_.DrawWindow(g, 222, 155, 0, "ｸﾘｱﾎﾟｲﾝﾄ発表");
        this.apdat_.DrawBox(g, 17, 81, 224, 177);
        int num = 93;
        g.DrawImage(this.apdat_.resCom2_.img[31], 30f, num);
        this.apdat_.DrawBox2(g, 21, 85, 218, 137, 0);
        
        this.apdat_.resCom2_.seb[16].DrawFrame(g, 176f, 134f, this.apdat_.resCom2_.img, 4, -1);
        num = 169;
        if (this.clearPoint_mode == 4) {
            // In mode 4 (new high score) the two side sprites alternate between frames 3 and 4
            // every three frames, because frame_ % 6 / 3 is 0 or 1.
            int num2 = this.frame_ % 6 / 3 + 3;
            this.apdat_.DrawSeb(g, 190, num, this.apdat_.resCom2_.seb[45], this.apdat_.resCom2_.img[101], num2);
            this.apdat_.DrawSeb(g, 51, num, this.apdat_.resCom2_.seb[44], this.apdat_.resCom2_.img[100], num2);
            g.DrawImage(this.apdat_.resEvent_.img[11], 56f, (float)(num - 37));
        }
        else {
            this.apdat_.DrawSeb(g, 190, num, this.apdat_.resCom2_.seb[45], this.apdat_.resCom2_.img[101], 0);
            this.apdat_.DrawSeb(g, 51, num, this.apdat_.resCom2_.seb[44], this.apdat_.resCom2_.img[100], 1);
        }
        if (this.clearPoint_mode == 0) {
            if (this.clearPoint_cnt >= 15) {
                num = 93;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("それではさっそく", 120f, (float)num, 2);
                if (this.clearPoint_cnt >= (SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode] + 15) / 2) {
                    num += 22;
                    g.DrawString("ｸﾘｱﾎﾟｲﾝﾄの計算に入ります。", 120f, (float)num, 2);
                }
            }
            // The blinking prompt is drawn only while the mode is waiting at the end of its
            // animation. frame_ % 40 > 20 makes it visible on 19 of every 40 frames.
            if (this.clearPoint_cnt == SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode] && this.frame_ % 40 > 20) {
                this.apdat_.DrawSeb(g, 213, 167, this.apdat_.resCom2_.seb[24], this.apdat_.resCom2_.img[47], 0);
            }
        }
        else if (this.clearPoint_mode == 1) {
            if (this.clearPoint_cnt >= 15) {
                num = 93;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                if (this.clearPoint_index == 0) {
                    g.DrawString("最終資金額は…", 120f, (float)num, 2);
                }
                else if (this.clearPoint_index == 1) {
                    g.DrawString("常連人数は…", 120f, (float)num, 2);
                }
                else if (this.clearPoint_index == 2) {
                    g.DrawString("総来客数は…", 120f, (float)num, 2);
                }
                else if (this.clearPoint_index == 3) {
                    g.DrawString("総ﾊｰﾄ取得数は…", 120f, (float)num, 2);
                }
                else if (this.clearPoint_index == 4) {
                    g.DrawString("店舗の発見数は…", 120f, (float)num, 2);
                }
                // Japanese text adds a unit after each count. Other languages add nothing, except
                // item 0, which always goes through YEN.
                if (MyFormBase.Jp()) {
                    if (this.clearPoint_cnt >= (SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode] + 15) / 2) {
                        num += 22;
                        if (this.clearPoint_index == 0) {
                            g.DrawString(MyFormBase.YEN("万円", this.p_data.clear_point[0][0]), 120f, (float)num, 2);
                        }
                        else if (this.clearPoint_index == 1) {
                            g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[1][0]) + "人", 120f, (float)num, 2);
                        }
                        else if (this.clearPoint_index == 2) {
                            g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[2][0]) + "人", 120f, (float)num, 2);
                        }
                        else if (this.clearPoint_index == 3) {
                            g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[3][0]) + "個", 120f, (float)num, 2);
                        }
                        else if (this.clearPoint_index == 4) {
                            g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[4][0]) + "店舗", 120f, (float)num, 2);
                        }
                    }
                } else if (this.clearPoint_cnt >= (SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode] + 15) / 2) {
                    num += 22;
                    if (this.clearPoint_index == 0) {
                        g.DrawString(MyFormBase.YEN("万円", this.p_data.clear_point[0][0]), 120f, (float)num, 2);
                    }
                    else if (this.clearPoint_index == 1) {
                        g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[1][0]) + string.Empty, 120f, (float)num, 2);
                    }
                    else if (this.clearPoint_index == 2) {
                        g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[2][0]) + string.Empty, 120f, (float)num, 2);
                    }
                    else if (this.clearPoint_index == 3) {
                        g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[3][0]) + string.Empty, 120f, (float)num, 2);
                    }
                    else if (this.clearPoint_index == 4) {
                        g.DrawString(AppData.CommaSeparate(this.p_data.clear_point[4][0]) + string.Empty, 120f, (float)num, 2);
                    }
                }
            }
        }
        else if (this.clearPoint_mode == 2) {
            if (this.clearPoint_cnt >= 15) {
                num = 105;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("ｸﾘｱﾎﾟｲﾝﾄに…", 120f, (float)num, 2);
            }
        }
        else if (this.clearPoint_mode == 3) {
            if (this.clearPoint_cnt >= 15) {
                string text = string.Empty;
                if (this.clearPoint_index == 0) {
                    text = AppData.CommaSeparate(this.p_data.clear_point[0][1]);
                }
                else if (this.clearPoint_index == 1) {
                    text = AppData.CommaSeparate(this.p_data.clear_point[1][1]);
                }
                else if (this.clearPoint_index == 2) {
                    text = AppData.CommaSeparate(this.p_data.clear_point[2][1]);
                }
                else if (this.clearPoint_index == 3) {
                    text = AppData.CommaSeparate(this.p_data.clear_point[3][1]);
                }
                else if (this.clearPoint_index == 4) {
                    text = AppData.CommaSeparate(this.p_data.clear_point[4][1]);
                }
                // The points and the fixed suffix are centred as one unit around x = 120, with 48
                // px allowed for the suffix. Example: a 40 px number starts at 120 - 88/2 = 76,
                // and the suffix then starts at 116.
                int num3 = 120 - (font.StringWidth(text) + 48) / 2;
                num = 105;
                g.SetColor(SubForm.SC_WINDOW_BLUE);
                g.DrawString(text, (float)num3, (float)num);
                num3 += font.StringWidth(text);
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("点追加!!", (float)num3, (float)num);
            }
            if (this.clearPoint_cnt == SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode] && this.frame_ % 40 > 20) {
                this.apdat_.DrawSeb(g, 213, 167, this.apdat_.resCom2_.seb[24], this.apdat_.resCom2_.img[47], 0);
            }
        }
        else if (this.clearPoint_mode == 5) {
            if (this.clearPoint_cnt >= 15) {
                num = 105;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("つづきまして…", 120f, (float)num, 2);
            }
        }
        else if (this.clearPoint_mode == 6) {
            if (this.clearPoint_cnt >= 15) {
                num = 93;
                g.SetColor(SubForm.SC_WINDOW_BLACK);
                g.DrawString("ｸﾘｱﾎﾟｲﾝﾄの計算は", 120f, (float)num, 2);
                if (this.clearPoint_cnt >= (SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode] + 15) / 2) {
                    num += 22;
                    g.DrawString("以上となります。", 120f, (float)num, 2);
                }
            }
            if (this.clearPoint_cnt == SubForm.CLEARPOINT_ANIMETIME[this.clearPoint_mode] && this.frame_ % 40 > 20) {
                this.apdat_.DrawSeb(g, 213, 167, this.apdat_.resCom2_.seb[24], this.apdat_.resCom2_.img[47], 0);
            }
        }
        num = 66;
        g.SetColor(SubForm.SC_WINDOW_BLACK);
        g.DrawString("現在ﾎﾟｲﾝﾄ:", 93f, (float)num, 4);
        if (MyFormBase.Jp()) {
            g.DrawString(AppData.CommaSeparate(this.clearPoint_score) + "点", 213f, (float)num, 4);
        }
        else {
            g.DrawString(AppData.CommaSeparate(this.clearPoint_score) + " pts", 213f, (float)num, 4);
        }
        num = 180;
        g.SetColor(SubForm.SC_WINDOW_BLUE);
        g.DrawString("ﾊｲｽｺｱ  :", 93f, (float)num, 4);
        if (MyFormBase.Jp()) {
            g.DrawString(AppData.CommaSeparate(this.clearPoint_highScore) + "点", 213f, (float)num, 4);
            return;
        }
        g.DrawString(AppData.CommaSeparate(this.clearPoint_highScore) + " pts", 213f, (float)num, 4);
    }


    /// <summary>
    /// Rebuilds the shared static customer_v for one of three views. Mode 0 holds customers
    /// currently flagged flg_inDepart. Mode 1 holds every customer marked found in
    /// PlayerData.customer_find, which is indexed in parallel with AppData.customer. Mode 2 holds
    /// found customers whose regular_info is 1. Any other mode leaves the list empty.
    /// </summary>
    public static void CreateCustomerList(int set_mode) {
        if (SubForm.customer_v.Size() > 0) {
            SubForm.customer_v.RemoveAllElements();
        }
        AppData instance = AppData.GetInstance();
        PlayerData instance2 = PlayerData.GetInstance();
        if (set_mode == 0) {
            for (int i = 0; i < instance.customer.Length; i++) {
                if (instance.customer[i].flg_inDepart) {
                    SubForm.customer_v.AddElement(instance.customer[i]);
                }
            }
        }
        else if (set_mode == 1) {
            for (int j = 0; j < instance.customer.Length; j++) {
                if (instance2.customer_find[j]) {
                    SubForm.customer_v.AddElement(instance.customer[j]);
                }
            }
        }
        else if (set_mode == 2) {
            for (int k = 0; k < instance.customer.Length; k++) {
                if (instance2.customer_find[k]) {
                    if (instance.customer[k].regular_info == 1) {
                        SubForm.customer_v.AddElement(instance.customer[k]);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns the index in HumanManager.human_k of the in-department human whose customer id is
    /// c_id, or -1 when there is none. The loop is bounded by the customer count, so human_k must
    /// have at least that many entries.
    /// </summary>
    public int GetHumanId(int c_id) {
        Human_K[] human_k = HumanManager.GetInstance().human_k;
        for (int i = 0; i < this.apdat_.customer.Length; i++) {
            if (human_k[i].c_data != null) {
                if (human_k[i].c_data.flg_inDepart) {
                    if (human_k[i].c_data.id_ == c_id) {
                        return i;
                    }
                }
            }
        }
        return -1;
    }


    /// <summary>
    /// Refills the shared nextCustomer_v with customers tied to this area's id. It keeps only those
    /// that appear at the area's current task_lv and that the player has not found yet.
    /// </summary>
    public void SetNextComeCustoemr(int area_number) {
        ApartArea apartArea = this.apdat_.apart_area[area_number];
        if (SubForm.nextCustomer_v.Size() > 0) {
            SubForm.nextCustomer_v.RemoveAllElements();
        }
        for (int i = 0; i < this.apdat_.customer.Length; i++) {
            if (apartArea.id_ == this.apdat_.customer[i].apartArea_id_) {
                if (apartArea.task_lv == this.apdat_.customer[i].appearApart_taskId_ && !this.p_data.customer_find[i]) {
                    SubForm.nextCustomer_v.AddElement(this.apdat_.customer[i]);
                }
            }
        }
    }


    public void Draw_manual(Graphics g) {
        // Maps the bus position over 0–25700 to a pixel scroll of 0–2080 inside a 160×47 clip
        // window starting at x = 40.
        int num = GameUtil.RateConvert(this.manual_bus_px, 0, 25700, 0, 2080, true);
        int num2 = 99;
        g.ClipRect(40f, (float)num2, 160f, 47f, true);
        int py = num2 + 34;
        // The background is 28 tiles 80 px wide, 2240 px in all. A tile's screen x is 80·i minus
        // the scroll plus 40, so the first tile sits at the left clip edge when the scroll is 0.
        for (int i = 0; i < 28; i++) {
            int num3 = 80 * i;
            int num4 = num3 - num + 120 - 80;
            if (num4 + 80 >= 40 || num4 <= 200) {
                g.DrawImage(this.apdat_.resArea_.img[0], num4, num2, 0, 22, 80, 47);
            }
        }
        int num5 = 0;

        // Each MANUAL_PERSON_POS row holds a start world x, a walk distance, an image index and a
        // sprite index. The person moves from start to start+distance as frame2_ runs 0–1199, and
        // is placed relative to the scroll around x = 120.
        for (int j = 0; j < SubForm.MANUAL_PERSON_POS.Length; j++) {
            int num3 = GameUtil.RateConvert(this.frame2_, 0, 1199, SubForm.MANUAL_PERSON_POS[j][0], SubForm.MANUAL_PERSON_POS[j][0] + SubForm.MANUAL_PERSON_POS[j][1], true);
            int num4 = num3 - num + 120;
            if (num4 >= 40 || num4 <= 200) {
                // Walk animation frames 0–3 change every 6 frames.
                num5 = this.frame2_ % 24 / 6;
                this.apdat_.DrawSeb(g, num4, py, this.apdat_.resHuman_.seb[SubForm.MANUAL_PERSON_POS[j][3]], this.apdat_.resHuman_.img[SubForm.MANUAL_PERSON_POS[j][2]], num5);
            }
        }
        // The bus and its riders bob 0 or 1 px every 6 frames. The bus image is drawn in two 10 px
        // slices so that only the top slice bobs while the bottom stays fixed.
        num5 = this.frame2_ % 12 / 6;
        this.apdat_.DrawSeb(g, 128, num2 + 29 + num5, this.apdat_.resHuman_.seb[1], this.apdat_.resHuman_.img[86], 0);
        this.apdat_.DrawSeb(g, 112, num2 + 29 + num5, this.apdat_.resHuman_.seb[1], this.apdat_.resHuman_.img[85], 0);
        g.DrawImage(this.apdat_.resCom2_.img[107], 100f, (float)(num2 + 22 + num5), 0, 0, 41, 10);
        g.DrawImage(this.apdat_.resCom2_.img[107], 100f, (float)(num2 + 32), 0, 10, 41, 10);
        // Restores the clip set by ClipRect above. Any early exit added between the two calls
        // would leave the clip in place.
        g.PopClip();
    }


    /// <summary>
    /// Draws star sprite 47 and then sweeps a shine band across it on a 66-frame cycle. Sprite part
    /// (0,0) supplies the image index [1], the source origin [2],[3], the source width [4] and the
    /// draw offset [6],[7]. Part (0,2) supplies the band height through element [5].
    /// </summary>
    public void DrawStar(Graphics g, int x, int y, int subform_frame) {
        int num = subform_frame % 66;
        this.apdat_.resCom2_.DrawSeb(g, (float)x, (float)y, 47, 0);
        int[] array = null;
        array = this.apdat_.resCom2_.seb[47].GetSprite(0, 2);
        int num2 = array[5];
        array = this.apdat_.resCom2_.seb[47].GetSprite(0, 0);
        // Two passes, each with start width, peak width, repeat count and alpha. The first is a
        // band 1→4 px wide drawn once at alpha 128. The second is 1→2 px drawn five times at full
        // alpha.
        int[][] array2 = new int[][]
        {
            new int[]
            {
                1,
                4,
                1,
                128
            },
            new int[]
            {
                1,
                2,
                5,
                255
            }
        };
        int num3 = 1;
        // The sweep position starts at -2, so the band enters from just before the sprite's left
        // edge.
        int num4 = num - 2;
        for (int i = 0; i < array2.Length; i++) {
            int[] array3 = array2[i];
            int num5 = num4 * num3;
            int num6 = 0;
            // The band widens over the first half of the sprite width and narrows over the second.
            // At exactly the midpoint both branches run, and the narrowing one wins.
            if (num5 <= array[4] / 2) {
                num6 = Graph.Easing(array3[0], array3[1], array[4] / 2, num5, 0);
            }
            if (num5 >= array[4] / 2) {
                num6 = Graph.Easing(array3[1], array3[0], array[4] / 2, num5 - array[4] / 2, 0);
            }
            int num7 = x + array[6] + num5 - num6 / 2;
            int num8 = y + array[7];
            int num9 = array[2] + num5 - num6 / 2;
            int num10 = array[3];
            int num11 = num6;
            int num12 = num2;
            // Clamps the band to the sprite's own source region. A band that starts before the
            // left edge is shifted and shortened, and one that passes the right edge is cut.
            // Nothing is drawn once the width drops to 0.
            if (num9 < array[2]) {
                int num13 = array[2] - num9;
                num9 += num13;
                num11 -= num13;
                num7 += num13;
            }
            if (num9 + num11 > array[2] + array[4]) {
                num11 = array[2] + array[4] - num9;
            }
            if (num11 > 0) {
                g.SetRenderMode(1, array3[3], 255);
                for (int j = 0; j < array3[2]; j++) {
                    g.DrawImage(this.apdat_.resCom2_.img[array[1]], (float)num7, (float)num8, num9, num10, num11, num12);
                }
                g.SetRenderMode(0, 255, 255);
            }
        }
    }


    public override int GetTouchValue(int type, int index) {
        // Only the upper 16 bits of the key choose the value. The lower 16 bits carry an index for
        // the base class. Keys 131072 and 851968 both map to select_.
        type &= -65536;
        switch (type) {
        case 131072:
            return this.select_;
        case 262144:
            return this.scrollValue_;
        case 327680:
            return SubForm.buildCategory_;
        case 786432:
            return this.page_;
        case 851968:
            return this.select_;
        case 917504:
            return this.value1_;
        default:
            return base.GetTouchValue(type, index);
        }
    }


    public override void SetTouchValue(int type, int value) {
        // This mirrors GetTouchValue key for key, so any new key must be added to both methods.
        type &= -65536;
        switch (type) {
        case 131072:
            this.select_ = value;
            return;
        case 262144:
            this.scrollValue_ = value;
            return;
        case 327680:
            SubForm.buildCategory_ = value;
            return;
        case 786432:
            this.page_ = value;
            return;
        case 851968:
            this.select_ = value;
            return;
        case 917504:
            this.value1_ = value;
            return;
        default:
            base.SetTouchValue(type, value);
            return;
        }
    }


    /// <summary>
    /// Handles touch input for three groups of form types. It returns false when the event is
    /// consumed here and true to let it pass on.
    /// </summary>
    public override bool OnTouchEvent(kairo.unity.surface.TouchEvent e) {
        kairo.unity.surface.TouchComponent component = e.component;
        int num;
        // Type 19 has three build categories. A category tab (id 3, key 327680 in the upper bits)
        // jumps by the difference between the tapped tab index and the current one. An arrow (id
        // 18, value 16 for left) steps by ±1.
        if (this.type_ == 19) {
            bool result = true;
            num = 0;
            switch (component.id) {
            case 3:
                if ((component.value & -65536) == 327680) {
                    if (e.type == 1 || e.type == 2) {
                        num = (component.value & 65535) - SubForm.buildCategory_;
                    }
                    result = false;
                }
                break;
            case 18:
                if (e.type == 5) {
                    TouchEffect touchEffect = MyFormBase.view_.AddEffect(0, component.paintX, component.paintY, (component.value != 16) ? 3 : 2, component);
                    if (component.value == 16) {
                        touchEffect.vx_ = -10f;
                        num = -1;
                    }
                    else {
                        touchEffect.vx_ = 10f;
                        num = 1;
                    }
                    result = false;
                }
                break;
            }
            if (num != 0) {
                // Adding 3 before the modulo keeps negative steps in range. For example, from
                // category 0 a step of -1 gives (0-1+3)%3 = 2, and a tab jump of -2 from 2 gives
                // 0.
                SubForm.buildCategory_ = (SubForm.buildCategory_ + num + 3) % 3;
                // The list shows two entries per row, so 5 entries give (5+1)/2-1 = 2 as the last
                // scroll row. Scroll and selection are reset so they cannot point past a shorter
                // list.
                this.scrollMaximum_ = (this.buildList_[SubForm.buildCategory_].Length + 1) / 2 - 1;
                this.scrollValue_ = 0;
                this.select_ = 0;
                // The first time category 2 is opened, the player event flag is set and talk 65 is
                // shown. The flag stops it from showing again.
                if (num != 0 && SubForm.buildCategory_ == 2 && !BitUtil.Check(this.p_data.flg_eventAct, PlayerData.EVENT_ACT_OPENMENU_SPECIAL)) {
                    this.p_data.flg_eventAct = BitUtil.On(this.p_data.flg_eventAct, PlayerData.EVENT_ACT_OPENMENU_SPECIAL);
                    base.Push(MakeTalkForm(65, null));
                }
                kairo.unity.surface.TouchComponent component2 = MyFormBase.view_.GetComponent(3, 327680 | SubForm.buildCategory_);
                if (component2 != null) {
                    MyFormBase.view_.AddEffect(1, component2.paintX, component2.paintY, -1, component2);
                }
            }
            return result;
        }
        // Types 50 and 51 cycle page_ through three pages. The page number is passed directly as
        // the CreateCustomerList mode, so pages 0–2 match its three list modes. The list is
        // rebuilt for any event on component 1, not only on page changes.
        if (this.type_ == 50 || this.type_ == 51) {
            bool result2 = true;
            if (component.id == 1) {
                if (e.type == 0) {
                    num = 3;
                    if (component.value == 16) {
                        // Adding num - 1 steps backwards without going negative: from page 0 this
                        // gives (0+2)%3 = 2.
                        this.page_ = (this.page_ + num - 1) % num;
                        result2 = false;
                    }
                    else if (component.value == 18) {
                        this.page_ = (this.page_ + 1) % num;
                        result2 = false;
                    }
                    if (!result2) {
                        // The arrow effect slides in the press direction: right at 10 and left at
                        // -10 for value 16.
                        TouchEffect touchEffect2 = MyFormBase.view_.AddEffect(0, component.paintX, component.paintY, (component.paintFrame == 3) ? 2 : 3, component);
                        touchEffect2.vx_ = 10f;
                        if (component.value == 16) {
                            touchEffect2.vx_ *= -1f;
                        }
                    }
                }
                SubForm.CreateCustomerList(this.page_);
                return false;
            }
            return result2;
        }
        // Types 22 and 30 toggle select_ between two choices with the same arrow handling, and
        // consume every event on component 1.
        if (this.type_ == 22 || this.type_ == 30) {
            bool result3 = true;
            if (component.id == 1) {
                if (e.type == 0) {
                    num = 2;
                    if (component.value == 16) {
                        this.select_ = (this.select_ + num - 1) % num;
                        result3 = false;
                    }
                    else if (component.value == 18) {
                        this.select_ = (this.select_ + 1) % num;
                        result3 = false;
                    }
                    if (!result3) {
                        TouchEffect touchEffect3 = MyFormBase.view_.AddEffect(0, component.paintX, component.paintY, (component.paintFrame == 3) ? 2 : 3, component);
                        touchEffect3.vx_ = 10f;
                        if (component.value == 16) {
                            touchEffect3.vx_ *= -1f;
                        }
                    }
                }
                return false;
            }
            return result3;
        }
        return true;
    }


    /// <summary>
    /// Draws a pulsing glow of five nested rectangles around a box. Its frame counter is static and
    /// advances on each call, so all callers share one pulse, and calling it more than once per
    /// frame speeds it up.
    /// </summary>
    public static void DrawHowaLight(Graphics g, int x, int y, int width, int height) {
        SubForm.touchHowaLightFrame_++;
        int num = 160;
        if (SubForm.touchHowaLightFrame_ > 0) {
            // Alpha eases from 160 to 0 over 16 frames. When it reaches 0 the counter restarts and
            // alpha goes back to 160.
            num = Graph.Easing(160, 0, 16, SubForm.touchHowaLightFrame_, 0);
            if (num <= 0) {
                num = 160;
                SubForm.touchHowaLightFrame_ = 0;
            }
        }
        // The glow spreads 1 px every two frames, giving 0–7 for frames 0–15. For example, at
        // frame 6 the spread is 3 and the outermost rectangle starts at x - 8.
        int num2 = 0;
        if (SubForm.touchHowaLightFrame_ >= 0 && SubForm.touchHowaLightFrame_ <= 1) {
            num2 = 0;
        }
        if (SubForm.touchHowaLightFrame_ >= 2 && SubForm.touchHowaLightFrame_ <= 3) {
            num2 = 1;
        }
        if (SubForm.touchHowaLightFrame_ >= 4 && SubForm.touchHowaLightFrame_ <= 5) {
            num2 = 2;
        }
        if (SubForm.touchHowaLightFrame_ >= 6 && SubForm.touchHowaLightFrame_ <= 7) {
            num2 = 3;
        }
        if (SubForm.touchHowaLightFrame_ >= 8 && SubForm.touchHowaLightFrame_ <= 9) {
            num2 = 4;
        }
        if (SubForm.touchHowaLightFrame_ >= 10 && SubForm.touchHowaLightFrame_ <= 11) {
            num2 = 5;
        }
        if (SubForm.touchHowaLightFrame_ >= 12 && SubForm.touchHowaLightFrame_ <= 13) {
            num2 = 6;
        }
        if (SubForm.touchHowaLightFrame_ >= 14 && SubForm.touchHowaLightFrame_ <= 15) {
            num2 = 7;
        }
        // The width and height grow by twice the spread so the rectangles expand evenly on both
        // sides.
        int num3 = num2 * 2;
        if (num > 0) {
            g.SetRenderMode(1, num);
            g.SetColor(Graphics.GetColorOfRGB(248, 193, 108));
            AppData.DrawRect3(g, x - 1 - num2, y - 1 - num2, width + 3 + num3, height + num3);
            AppData.DrawRect3(g, x - 2 - num2, y - 2 - num2, width + 5 + num3, height + 2 + num3);
            AppData.DrawRect3(g, x - 3 - num2, y - 3 - num2, width + 7 + num3, height + 4 + num3);
            AppData.DrawRect3(g, x - 4 - num2, y - 4 - num2, width + 9 + num3, height + 6 + num3);
            AppData.DrawRect3(g, x - 5 - num2, y - 5 - num2, width + 11 + num3, height + 8 + num3);
            g.SetRenderMode();
        }
    }


    /// <summary>
    /// Measures the string's width with the font currently set on g, so the result depends on which
    /// font is active.
    /// </summary>
    public int GetStringLength(Graphics g, string name) {
        kairo.unity.ui.Font font = g.GetFont(null);
        return font.StringWidth(name);
    }


    public void SetSelect(int no) {
        this.select_ = no;
    }


    public override int GetHashCode() {
        return base.GetHashCode();
    }
}

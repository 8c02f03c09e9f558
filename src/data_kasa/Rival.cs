/*
 * Runs one rival through a cycle of modes held in mode_: sleeping, counting down to appear,
 * existing, and counting down to leave. Update spends elapsed time on the countdown in rivalCnt_.
 * Update_month ages a three-row share history and a twelve-slot income history, and starts the
 * leaving countdown when the average share is low. Appear and Escape switch between the counting
 * modes, set up name, scores and income baseline, and push forms onto apdat_.frmTest_. Serialize
 * and Deserialize write and read the whole state in one fixed order.
 */
using System;
using java.io;

using kairo;
using kairo.unity;
using kairo.unity.form;
using kairo.unity.util;
using game_kasa;



namespace data_kasa
{
    /// <summary>
    /// One shared instance is used through GetInstance; its constructor caches the AppData and
    /// PlayerData singletons that the other methods read.
    /// </summary>
    public class Rival : BaseData
    {
        // *************************************************************
        // èŽŠã®íŽ
        // *************************************************************
        public const int MODE_SLEEP = 0;
        public const int MODE_NOTAPPEAR = 1;
        public const int MODE_EXIST = 2;
        /// <summary>
        /// NOTAPPEAR and TOESCAPE are the two modes in which Update counts rivalCnt_ down; EXIST
        /// and TOESCAPE both count as present for ChExistNow.
        /// </summary>
        public const int MODE_TOESCAPE = 3;


        // *************************************************************
        // keÜŠ
        // *************************************************************
        public main.AppData apdat_;
        public PlayerData p_data;
        /// <summary>
        /// Added to the old score before averaging with the area score in SetRivalParam, so each
        /// reappearance pushes the rival's scores upward.
        /// </summary>
        internal int RIVALEVA_GROW_POINT = 30;
	    public int mode_;
	    /// <summary>
	    /// Countdown shared by both waiting modes; Update lowers it by process_time, and
	    /// SetApeearCnt or the escape branch of Update_month refills it.
	    /// </summary>
	    public int rivalCnt_;
        public string name_;
        public int[] eva_ = new int[3];
        public int[] strong_ = new int[3];
        public int decline_;
        /// <summary>
        /// Three rows of three share values; after the shift in Update_month, row 0 is the current
        /// month and rows 1 and 2 are older months.
        /// </summary>
        public int[][] rival_share = java.util.JTool.MakeArray<int[][]>(new int[] {3,3});
        public int exist_month;
        public int base_incomeData;
        public int rival_departLv;
        /// <summary>
        /// Twelve months of rival income, newest at index 0, moved one slot older each month.
        /// </summary>
        public int[] rival_income = new int[12];
        /// <summary>
        /// DecideName joins one translated entry from the first list with one translated entry from
        /// the second.
        /// </summary>
        public static readonly string[][] base_name = {
                 new string[] {"ﾏｯﾊ", "ｷﾝｸﾞ", "ﾋﾟﾖ", "大江戸", "ｱﾆﾏﾙ", "ﾓﾘﾓﾄ", "ﾃﾞﾊﾟ", "ｺﾛｯｹ", "ﾀﾞｰｸ", "ﾄﾞｽｺｲ", "ﾊﾝﾏｰ", "ﾎﾞｽﾄﾝ", "ﾃﾞﾋﾞﾙ", "ﾄﾞｷﾄﾞｷ", "ﾌｰﾄﾞ", "ﾌｧﾐﾘｰ", "ｽｰﾊﾞｰ"}
               , new string[] {"ﾊﾟｰｸ", "ﾗﾝﾄﾞ", "ﾏｰﾄ", "ﾏｰｹｯﾄ", "ｽﾃｰｼｮﾝ", "帝国", "王国", "ｶｰﾆﾊﾞﾙ", "ﾗﾝﾃﾞﾌﾞｰ", "ﾁｬﾝﾋﾟｮﾝ", "ﾃﾞﾊﾟｰﾄ", "ﾃﾞﾝｼﾞｬｰ", "道場", "ｽｰﾌﾟﾚｯｸｽ", "ﾚﾝｼﾞｬｰ", "ﾊｳｽ"}
               };


        // *************************************************************
        // CXX^X
        // *************************************************************
        static Rival instance = null;

        public static Rival GetInstance()
        {
            if (instance == null)
            {
                instance = new Rival();
            }
            return instance;
        }



        // *************************************************************
        //XgAbv
        // *************************************************************
        public void NewGame()
        {
            name_ = string.Empty;
            // In sleep mode Update does nothing until AppearFirst switches to the appear
            // countdown.
            mode_ = MODE_SLEEP;
        }



        // *************************************************************
        // keÚ®ÊV
        // *************************************************************
        public void Update(int process_time)
        {

            switch (mode_)
            {
                case MODE_NOTAPPEAR:
                    // If the counter is already zero on entry, no transition fires and the mode
                    // stays as it is; the escape branch below behaves the same way.
                    if (rivalCnt_ > 0)
                    {
                        rivalCnt_ -= process_time;
                        // Overshoot below zero is clamped back to 0 before the transition, so a
                        // large process_time still triggers the change only once.
                        if (rivalCnt_ <= 0)
                        {
                            rivalCnt_ = 0;
                            Appear();
                        }
                    }
                    break;
                case MODE_EXIST:
                    break;
                case MODE_TOESCAPE:
                    if (rivalCnt_ > 0)
                    {
                        rivalCnt_ -= process_time;
                        if (rivalCnt_ <= 0)
                        {
                            rivalCnt_ = 0;
                            Escape();
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Does nothing unless the rival is in MODE_EXIST, so a rival that is already counting down
        /// to leave stops updating its history.
        /// </summary>
        public void Update_month()
        {
            if (mode_ == MODE_EXIST)
            {
                // Applies the area-based decline before this month's numbers are shifted.
                WeakStrongPoint();

                exist_month++;
                // Copies each row one slot older, starting from the end so no row is overwritten
                // before it is copied; row 0 is not cleared here, so rows 0 and 1 hold the same
                // values until something else writes row 0.
                for (int i = rival_share.Length - 1; i >= 1; i--)
                {
                    rival_share[i][0] = rival_share[i - 1][0];
                    rival_share[i][1] = rival_share[i - 1][1];
                    rival_share[i][2] = rival_share[i - 1][2];
                }
                for (int i = rival_income.Length - 1; i >= 1; i--)
                {
                    rival_income[i] = rival_income[i - 1];
                }
                // Recomputes only income slot 0, from share row 0, after the shift.
                SetIncomeParam();

                // *************************************************************
                // w=àlHeimÚ
                // *************************************************************
                int share_total = 0;
                // Averages only the months the rival has existed, capped at the three stored rows;
                // because exist_month was just incremented, share_cnt is at least 1 here.
                int share_cnt = exist_month;
                if (share_cnt > rival_share.Length)
                {
                    share_cnt = rival_share.Length;
                }
                for (int i = 0; i < share_cnt; i++)
                {
                    share_total += rival_share[i][0];
                    share_total += rival_share[i][1];
                    share_total += rival_share[i][2];
                }

                int share_aver = 0;
                if (share_cnt != 0)
                {
                    // Integer average over all counted values: one month with shares 10, 12 and 8
                    // gives 30 / 3 = 10, which is below 11 and starts the escape countdown.
                    share_aver = share_total / (share_cnt * 3);
                }

                if (share_aver < 11)
                {
                    mode_ = MODE_TOESCAPE;
                    // The escape delay is 10 plus Random(50), passed through RateConvert with
                    // source range 0–100 and target range 0–43200.
                    rivalCnt_ = GameUtil.RateConvert(10 + GameUtil.Random(50), 0, 100, 0, 43200, false);
                }
            }

        }
        /// <summary>
        /// True while the rival is present, including the countdown before it leaves.
        /// </summary>
        public bool ChExistNow()
        {
            if (mode_ == MODE_EXIST ||
                mode_ == MODE_TOESCAPE)
            {
                return true;
            }
            return false;
        }
        // *************************************************************
        // keJnPxğ˝
        // *************************************************************
        public void AppearFirst()
        {
            SetApeearCnt();
            // The countdown is set before the mode changes, so the first Update in the new mode
            // already sees a positive counter.
            mode_ = MODE_NOTAPPEAR;
        }
        /// <summary>
        /// Called from Update when the appear countdown runs out; SetIncomeParam runs last because
        /// it needs base_incomeData and the share data prepared just before it.
        /// </summary>
        public void Appear()
        {
            DecideName();
            SetRivalParam();

            // Clears the previous visit's income history, which the monthly shift would otherwise
            // carry on.
            for (int i = 0; i < rival_income.Length; i++)
            {
                rival_income[i] = 0;
            }
            // Passes save_.ints[2] minus one when that value is non-zero, and falls back to the
            // two-argument overload with fixed area and walk values when it is zero.
            if (apdat_.save_.ints[2] != 0)
            {
                base_incomeData = p_data.GetAllTenantIncome(apdat_.save_.ints[2] - 1);
            }
            else
            {
                base_incomeData = p_data.GetAllTenantIncome((int)PlayerData.PARTS_AREA.KOENJI, (int)PlayerData.PARTS_WALK.MORI);
            }
            // Keeps the income baseline at no less than 100, so the range in SetIncomeParam is at
            // least -25 to 100.
            if (base_incomeData < 100)
            {
                // 100~{
                base_incomeData = 100;
            }
            p_data.SetDepartSharePoint();
            SetIncomeParam();

            // *************************************************************
            // |XCg XŹĚHnĆØŠş³Ţé
            // *************************************************************
            int adjust_lv = (int)GameUtil.AddRand(p_data.depart_lv, -1, 1, 0, 5);
            // The rival's level is derived from the player's depart_lv through GameUtil.AddRand
            // with the arguments -1, 1, 0 and 5.
            rival_departLv = adjust_lv;

            //ĚŠĄ
            apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(12, null));
            //PA[ĆJeÌoÍŹ~
            apdat_.frmTest_.Push((new form.SubForm(77)));
            //ĚŠĄ
            apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(13, null));

            // exist_month restarts at 0, so the share average in Update_month counts only this
            // visit.
            mode_ = MODE_EXIST;
            exist_month = 0;
        }



        // *************************************************************
        // keŻŢî´ ĚŠĄ
        // *************************************************************
        public void Escape()
        {
            // ÉŻÞâ^oO
            mode_ = MODE_NOTAPPEAR;
            // Leaving starts a fresh appear countdown, so the rival later goes through Appear
            // again; eva_ is kept, so the next SetRivalParam blends it instead of starting over
            // from the area score.
            SetApeearCnt();

            string dialog_text = Language.TranslateText("<0>が撤退しました！", true);
            // The rival's name replaces the <0> placeholder in the translated message.
            dialog_text = StringUtil.Replace(dialog_text, java.lang.JString.ValueOf(name_));

            //bZ[W
            apdat_.frmTest_.Push(form.SubForm.MakeDialog(dialog_text));

            //ĚŠĄ
            apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(14, null));

            //PA[ĆJeÌoÍŹ~
            apdat_.frmTest_.Push((new form.SubForm(78)));

            //ĚŠĄ
            apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(15, null));
            // Resets flg_inRivalDepart on every customer when the rival leaves.
            for (int i = 0; i < apdat_.customer.Length; i++)
            {
                apdat_.customer[i].flg_inRivalDepart = false;
            }
        }



        public void SetApeearCnt()
        {
            // The appear delay is 900 plus Random(500), passed through RateConvert with the same
            // ranges as the escape delay, so it starts from a much larger base.
            rivalCnt_ = GameUtil.RateConvert(900 + GameUtil.Random(500), 0, 100, 0, 43200, false);
        }
        public void DecideName()
        {

            name_ = Language.TranslateText(base_name[0][GameUtil.Random(base_name[0].Length)], true);
            name_ += Language.TranslateText(base_name[1][GameUtil.Random(base_name[1].Length)], true);
        }



        // *************************************************************
        // ÔmÌ]¿â¨Ý
        // *************************************************************
        public void SetRivalParam()
        {
            int[] area_eva = p_data.GetAreaEva();
            // An eva_ score of 0 takes the area score as it is; otherwise the old score plus
            // RIVALEVA_GROW_POINT is averaged with the area score, e.g. old 40 and area 50 give
            // (40 + 30 + 50) / 2 = 60.
            for (int i = 0; i < eva_.Length; i++)
            {
                if (eva_[i] == 0)
                {
                    // =0Í©Ě]¿Ě
                    eva_[i] = area_eva[i];
                }
                else
                {
                    //]¿à¨Ý
                    eva_[i] = (eva_[i] + RIVALEVA_GROW_POINT + area_eva[i])/2;
                }
            }

            // save_.ints[1] times 12 plus save_.ints[2] is passed through RateConvert from 0–192
            // onto 0–100, and the result bounds the three strong_ values below.
            int grow_rate = GameUtil.RateConvert((apdat_.save_.ints[1] * 12) + apdat_.save_.ints[2], 0, 192, 0, 100);

            // Each strong_ value is an independent Random(100), rescaled from 0–99 with grow_rate
            // as the upper target.
            strong_[0] = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 0, (int)grow_rate);
            strong_[1] = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 0, (int)grow_rate);
            strong_[2] = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 0, (int)grow_rate);

            // decline_ restarts at 0 on each appearance; after that, only WeakStrongPoint lowers
            // it.
            decline_ = 0;

        }
        /// <summary>
        /// Current-month income is the sum of share row 0, passed through RateConvert from 0–150
        /// onto minus a quarter of base_incomeData up to base_incomeData; a baseline of 400 gives
        /// -100 to 400.
        /// </summary>
        public void SetIncomeParam()
        {
            //àvÝÓ
            rival_income[0] = GameUtil.RateConvert(rival_share[0][0] + rival_share[0][1] + rival_share[0][2], 0, 150, -(base_incomeData / 4), base_incomeData);
        }

        // *************************************************************
        // SĘĚź|õg£btŹ
        // *************************************************************
        public void WeakStrongPoint()
        {
            // Compares save_.ints[2] plus one with three area values; on a match decline_ drops by
            // 5 for each month the rival exists.
            if (apdat_.save_.ints[2] + 1 == (int)PlayerData.PARTS_AREA.ROPPONGI ||
                apdat_.save_.ints[2] + 1 == (int)PlayerData.PARTS_AREA.ASAKUSA ||
                apdat_.save_.ints[2] + 1 == (int)PlayerData.PARTS_AREA.AKIHABARA)
            {
                //íąü +av|¤gqª|®Ĺ
                decline_ -= 5;
            }
        }


	    /// <summary>
	    /// Writes the state in exactly the order Deserialize reads it; any field added or moved
	    /// here must be mirrored there, or saved streams will be read out of step.
	    /// </summary>
	    public void Serialize( java.io.OutputStream os)
	    {
		    int	i;
            kairo.unity.util.StreamUtil.WriteString(os, name_);
            kairo.unity.util.StreamUtil.WriteInt(os,mode_);
            kairo.unity.util.StreamUtil.WriteInt(os, rivalCnt_);
		    for(i = 0; i < eva_.Length; i++){
                kairo.unity.util.StreamUtil.WriteInt(os,eva_[i]);
            }
		    for(i = 0; i < strong_.Length; i++){
                kairo.unity.util.StreamUtil.WriteInt(os,strong_[i]);
            }
            kairo.unity.util.StreamUtil.WriteInt(os, decline_);
            // Writes the 3-by-3 share table row by row, three values per row.
            for (i = 0; i < rival_share.Length; i++)
            {
                kairo.unity.util.StreamUtil.WriteInt(os, rival_share[i][0]);
                kairo.unity.util.StreamUtil.WriteInt(os, rival_share[i][1]);
                kairo.unity.util.StreamUtil.WriteInt(os, rival_share[i][2]);
            }

            kairo.unity.util.StreamUtil.WriteInt(os, exist_month);
            kairo.unity.util.StreamUtil.WriteInt(os, base_incomeData);

            for (i = 0; i < rival_income.Length; i++)
            {
                kairo.unity.util.StreamUtil.WriteInt(os, rival_income[i]);
            }
            kairo.unity.util.StreamUtil.WriteInt(os, rival_departLv);
	    }

	    // *************************************************************
    	// o¤ł«üilĘĚˇÔ
	    // *************************************************************
	    public void Deserialize(java.io.InputStream stream)
	    {
		    // Reads back into the existing arrays, so their lengths must match the counts used by
		    // Serialize; the cached apdat_ and p_data are not part of the stream.
		    int	i;
            name_ = kairo.unity.util.StreamUtil.ReadString(stream);
            mode_ = kairo.unity.util.StreamUtil.ReadInt(stream);
            rivalCnt_ = kairo.unity.util.StreamUtil.ReadInt(stream);

		    for(i = 0; i < eva_.Length; i++){
                eva_[i] = kairo.unity.util.StreamUtil.ReadInt(stream);
            }
		    for(i = 0; i < strong_.Length; i++){
                strong_[i] = kairo.unity.util.StreamUtil.ReadInt(stream);
            }
            decline_ = kairo.unity.util.StreamUtil.ReadInt(stream);
            for (i = 0; i < rival_share.Length; i++)
            {
                rival_share[i][0] = kairo.unity.util.StreamUtil.ReadInt(stream);
                rival_share[i][1] = kairo.unity.util.StreamUtil.ReadInt(stream);
                rival_share[i][2] = kairo.unity.util.StreamUtil.ReadInt(stream);
            }

            exist_month = kairo.unity.util.StreamUtil.ReadInt(stream);
            base_incomeData = kairo.unity.util.StreamUtil.ReadInt(stream);

            for (i = 0; i < rival_income.Length; i++)
            {
                rival_income[i] = kairo.unity.util.StreamUtil.ReadInt(stream);
            }
            rival_departLv = kairo.unity.util.StreamUtil.ReadInt(stream);
	    }

        /// <summary>
        /// Fetches the AppData and PlayerData singletons, so both must be obtainable before the
        /// first GetInstance call.
        /// </summary>
        public Rival()
        {
            apdat_ = main.AppData.GetInstance();
            p_data = PlayerData.GetInstance();
        }
    }
}

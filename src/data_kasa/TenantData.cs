/*
 * Holds one tenant's stats and runs its timed behaviour in the shop building. SetParamData
 * rebuilds quality, topic, income, upkeep and stock_max from scratch each call. It starts from the
 * level-scaled model values, then adds the bonus array, floor, clerk and equipment bonuses and the
 * enabled items. Update drives the shutter open and close animation from the stock and the hour
 * check each frame. Update_week, Update_month and Update_year run the sale countdown, upkeep with
 * restocking, and the rollover of the monthly reports. Serialize and Deserialize must keep the
 * same field order, and Copy carries the saved fields to another instance while clearing the bonus
 * flags and occupancy.
 */
using System;
using java.lang;
using java.io;
using java.util;
using kairo.unity.form;
using kairo.unity.util;

using main;
using game_kasa;
using form;

namespace data_kasa {
    /*
	 * テナントに関する情報
	 * テナントのパラメータ、カウントダウンなど・・・
	 */
    public class TenantData {

        /// <summary>
        /// Level count: tenant_lv runs 0..LV_MAX-1, so with 10 the top level is 9, which both
        /// CntCustomer and Tenant_lvUp treat as the cap.
        /// </summary>
        public static int LV_MAX = 10;

        public AppData apdat_;

        public PlayerData p_data;

        public Tenant parent;

        public int tenant_lv;

        public int tenant_numCustomer;

        /// <summary>
        /// Indexed by the BONUSP_* constants. SetParamData adds only the quality, topic and
        /// stock-max entries to the stats, while Tenant_lvUp accumulates into the BONUSP_BONUS
        /// entry.
        /// </summary>
        public int[] tenant_bonusParam;


        /* パラメータ関保持参照 */
        public static readonly string[] PID_STR = new string[] { "品質", "評判", "価格", "維持費", "在庫", "ﾎﾞｰﾅｽ", "MAX" };
        public const int ITEM_MAX = 5;
        /// <summary>
        /// PID_* indices line up with the labels in PID_STR, so PID_STR[PID_MAX] is the trailing
        /// "MAX" label.
        /// </summary>
        public const int PID_QUALITY = 0;
        public const int PID_TOPIC = 1;
        public const int PID_INCOME = 2;
        public const int PID_UPKEEP = 3;
        public const int PID_STOCKMAX = 4;
        public const int PID_BONUS = 5;
        public const int PID_MAX = 6;//テナントパラメータ
        public const int BONUSP_QUALITY = 0;
        public const int BONUSP_TOPIC = 1;
        public const int BONUSP_INCOME = 2;
        public const int BONUSP_UPKEEP = 3;
        public const int BONUSP_STOCKMAX = 4;
        public const int BONUSP_BONUS = 5;
        public const int BONUSP_MAX = 6;//ボーナスパラメータ
        /// <summary>
        /// Release thresholds for slot_point, indexed by slot_nowIndex. For example, slot 0 becomes
        /// releasable at 100 points and slot 1 at 200.
        /// </summary>
        public static readonly int[] TORELEASE_VALUE = new int[] { 100, 200, 300, 400, 500 };

        /* パラメータ保持参照 */
        private int quality;     //品質
        private int serving;     //得意料理
        private int topic;       //話題性
        private int romance;     //恋愛ﾌﾗｸﾞ
        private int income;      //金銭
        private int upkeep;      //維持費
        private int stock_max;   //ｽﾄｯｸ最大量
        /// <summary>
        /// Current stock. SetParamData caps it at stock_max and at 999, and Update_month refills it
        /// to stock_max; a value of 0 makes Update try to close the shop.
        /// </summary>
        public int stock;       //現在ｽﾄｯｸ量

        /// <summary>
        /// Count of bonus sources that SetParamData applied in its last run. It is reset to 0 at
        /// the start of each rebuild.
        /// </summary>
        public int bonus_num;   //ﾎﾞｰﾅｽ適応数
        public int number_shop;  //店番号

        //取引記録
        public int[][]  report_month_plus = JTool.MakeArray<int[][]>(2,12);
        /// <summary>
        /// Both report arrays are indexed [year slot][month]. Slot 0 is the current year and slot 1
        /// is the year before, which Update_year shifts; the month index comes from
        /// apdat_.save_.ints[2].
        /// </summary>
        public int[][]  report_month_minus = JTool.MakeArray<int[][]>(2,12);

        /* 商品 */
        public int[] service_id;      //登録商品
        /// <summary>
        /// Per-slot switch. SetParamData only adds an item's stats when its slot is on and its id
        /// is not -1.
        /// </summary>
        public bool[] service_onOff = new bool[ITEM_MAX];   //商品ON/OFF
        /// <summary>
        /// Copied from the model's num_itemEquip on every SetParamData, so it bounds the item loop
        /// there and the slot checks in ChAllService and UpPoint_slotRelease.
        /// </summary>
        public int num_serviceEquip;        //登録数

        /* 展示場所信仰ボーナス */
        public int flg_spFloor;
        public enum FLG_SPFLOOR { OFF }
        
        /* 設備ボーナス（他のテナントからの）*/
        public int flg_equipBonus;
        public enum FLG_EQUIPBONUS { OFF }

        /* とりあえず２ステップのセール実装 */
        public int sale_point;		//１以上はセール中

        /* スロット解放機能 */
        public int slot_nowIndex;       // 0 <= nowIndex <= num_serviceEquip １つ解放したら +1される
        /// <summary>
        /// Bitmask in which bit i set means slot i is released. ChAllService reports true once bits
        /// 0..num_serviceEquip-1 are all set.
        /// </summary>
        public int slot_release;        // どのスロットが解放されているか
        /// <summary>
        /// Accumulates UPPOINT per call to UpPoint_slotRelease and is compared against
        /// TORELEASE_VALUE[slot_nowIndex]. Clik_slotRelease resets it to 0.
        /// </summary>
        public int slot_point;          // カウント用

        public int service_knowhow;     // 遅延係数 

        public static int FLG_SERVICE_DEVELOP = 0;

        //滞在候補
		public const int TENANTUSER_MAX = 7;
		public const int USER_NONE = -1;

		//ユーザー場所ポイント
		public const int GOALPOS_TENANTUSE_BUYITEM = 0;  //商品を買う
		public const int GOALPOS_TENANTUSE_PRIREGI = 1;  //下位レジ
		public const int GOALPOS_TENANTUSE_REGI = 2;     //レジ
		public const int GOALPOS_TENANTUSE_DINNER = 3;   //ディナー
		public const int GOALPOS_TENANTUSE_TOLET = 4;    //トイレ
		public const int GOALPOS_TENANTUSE_REST= 5;     //休憩スペース

        //テナントの救ポイント
        public static int[] MAXNUM_USERSPACE = new int[] { 1, 3, 5, 7, 7 };
        public static int[] NUM_USEPOINT = new int[] { 1, 2, 3, 4, 4 };
        public static int[] USEPOINT_LINE_LEFT = new int[] { 50, 50, 50, 50, 50 };
        public static int[] USEPOINT_LINE_RIGHT = new int[] { 80, 80, 80, 80, 80 };

        //表示しているテナントの利用人数
        public int[] tenantUseCustomerId = new int[TENANTUSER_MAX];
		//ユーザー場所
		public int[] userSpace = new int[TENANTUSER_MAX];
        public int tenantUseNum;

        /// <summary>
        /// Customer id at the register, or -1 for none. While it is not -1, Update will not close
        /// the shop.
        /// </summary>
        public  int regiUseCustomerId;

        /* 月利益報告用 */
        public int[] report_benefit_month = new int[12];

		//使用状度
		public const int TENANT_USESPACE_NONUSESPACE 	= 0		; //未使用スペース
		public const int TENANT_USESPACE_BUYITEM 		= 1		; //商品購入
		public const int TENANT_USESPACE_DINNER 		= 2		; //食事
		public const int TENANT_USESPACE_TOLET			= 3		; //トイレ
		public const int TENANT_USESPACE_REST			= 4		; //休憩
		public const int TENANT_USESPACE_PLAY			= 5		; //のんびり
		public const int TENANT_USESPACE_REFRESH		= 6		; //喫茶
		public const int TENANT_USESPACE_ADMIRE			= 7		; //見学
		
		//喫茶店でのタイムリミット
		public const int MAXTIME_GETITEM	= 22;
		
		//喫茶店でのタイムリミット
		public const int MAXTIME_TEATIME	= 56;

		//休憩スペースでのタイムリミット
		public const int MAXTIME_REST	= 35;

        public const int MAX_USERSPACE = 7;

        /* 登場する店のジャンル */
        public const int KIND_MEAL = 0;
        public const int KIND_DAILY = 1;
        public const int KIND_ELEC = 2;
        public const int KIND_BEAUTY = 3;
        public const int KIND_ENTERTAINMENT = 4;
        public const int KIND_EQUIPMENT = 5;
        public const int KIND_ELSE = 6;
        public const int KIND_NUM = 7;
        /// <summary>
        /// Display names indexed by the KIND_* constants, so the order of the two must match.
        /// </summary>
        public static readonly string[] KIND_NAME = new string[] { "食事", "日用", "電化", "美容", "娯楽", "設備", "その他" };

		//レベルアップ可能にするお客数
		public static int[][] TUSE_PARAM = new int[][] {
			new int[] {		1	, 	6	, 	1	,	4	},
			new int[] {		1	, 	6	, 	1	,	1	},
			new int[] {		1	, 	6	, 	1	,	4	},
			new int[] {		1	, 	6	, 	1	,	1	},
			new int[] {		1	, 	6	, 	1	,	4	}
		};
		public const int TENANT_COST_FLOOR_RATE = 50;
		public const int TENANTMOVE_COST = 50;

        /* カーテンの閉まるスピード */
        public int cnt_shutter;
        public static int SHUTTER_ANIME_TIME = 35;

        //ショップの陳列効果
        public static int[] FLOOR_BOUNUS_FLOOR = new int[] {50,30,10};
        /// <summary>
        /// Quality and topic bonus pair indexed directly by floor number (20 rows, floors 0..19).
        /// It is applied in SetParamData once per matching entry in the model's like_floor.
        /// </summary>
        public static int[][] FLOOR_BOUNUS_LIKE = new int[][] {
            new int[]{30,30},new int[]{30,30},new int[]{30,30},
            new int[]{20,20},new int[]{20,20},new int[]{10,10},
            new int[]{10,10},new int[]{10,10},new int[]{25,25},
            new int[]{25,25},new int[]{25,25},new int[]{40,40},
            new int[]{40,40},new int[]{40,40},new int[]{50,50},
            new int[]{50,50},new int[]{50,50},new int[]{50,50},
            new int[]{50,50},new int[]{50,50},
        };

        /* テナントの売れ残りに対するペナルティ　プロデベは警告段階なので変更されたときは差し替えられます*/
        public static int SALE_HEART_DECRE = 10;	//閉店するときの心持ち減少量
        /// <summary>
        /// Number of weeks PutSaleMark puts into sale_point, which Update_week counts down.
        /// </summary>
        public static int SALE_WEEK = 3;			//閉店するまでの期間
        public static int SALE_RATE = 20;		//在庫残ったものの割合

        /// <summary>
        /// Parameterless constructor: it leaves parent, apdat_, p_data, service_id and
        /// tenant_bonusParam null. Copy and Deserialize write into service_id and
        /// tenant_bonusParam, so an instance built this way needs those arrays before it is used as
        /// a target.
        /// </summary>
        public TenantData() { }

        /// <summary>
        /// The order matters: apdat_, parent and the arrays must be set before SetParamData, which
        /// reads parent.chip_tenant, apdat_.spFloor, service_id and tenant_bonusParam.
        /// </summary>
        public TenantData(Tenant tenant) {
            apdat_ = AppData.GetInstance();
            p_data = PlayerData.GetInstance();

            parent = tenant;

            //市場系
            this.number_shop = PlayerData.GetInstance().GetNumberShop(tenant.chip_tenant.id_);  //number_kind

            // All ITEM_MAX slots start empty as -1, which SetParamData skips.
            this.service_id = new int[ITEM_MAX];
            for(int i=0; i<this.service_id.Length; ++i) {
                this.service_id[i]  = -1 ;
            }

            // No register customer and every stay spot marked -1 (empty).
            this.regiUseCustomerId = -1;
            for(int i=0; i<this.userSpace.Length; ++i) {
                this.userSpace[i] = -1;
            }

            this.tenant_bonusParam = new int[BONUSP_MAX];

            // Computes the initial stats at level 0 with no bonus flags, so only the floor, clerk
            // and like-floor bonuses can apply yet.
            SetParamData();
        }

        /* テナント出現時のパラメータ構成初期化 */
        public void Build_initParam() {
            // Opens immediately with the shutter counter at SHUTTER_ANIME_TIME, the fully open
            // value Update uses, and fills stock to the stock_max computed by the last
            // SetParamData.
            parent.flg_business = true;
            parent.cnt_shutter = SHUTTER_ANIME_TIME;
            stock = stock_max;
        }

        /*
         * 更新
         */
        public void Update() {
            // Per-frame step. The hour check both forces a closing attempt while open and keeps a
            // closed shop from reopening.
            bool flg_time = PlayerData.GetInstance().ChReturnHour();

            if(parent.flg_business) {
                // An open shop tries to close once it is out of stock or the hour check fires. It
                // only closes after every customer has left.
                if(stock == 0 || flg_time) {
                    bool flg_human = false;

                    Human_K[] hk = HumanManager.GetInstance().human_k;
                    // Scans human slots 4..299 for an existing person with a nonzero
                    // inTenant_buyIndex whose address lies on this floor and inside this tenant's
                    // width. For example, with house_number 6 and width 3, address x values 6, 7
                    // and 8 count.
                    for(int i=4; i<300; ++i) {
                        if(hk[i].flg_exist == 0) continue;
                        if(hk[i].inTenant_buyIndex == 0) continue;
                        if(hk[i].address[0] >= parent.house_number && hk[i].address[0] < (parent.house_number + parent.size_yoko[0])
                        && hk[i].address[1] == parent.floor) {
                            flg_human = true;
                            break;
                        }
                    }

                    // Closing clears the waiting line to -1. The balloon counter is set to 60 when
                    // the hour check caused the close and to 0 otherwise.
                    if(regiUseCustomerId == -1 && !flg_human) {
                        parent.flg_business = false;
                        parent.cnt_shutterFukidashi = 0;
                        for(int i=0; i<parent.procession.Length; ++i) {
                            parent.procession[i] =  -1;
                        }

                        if(flg_time) {   //  22時については新規お客不許可であることを吹き出しで表示   
                            parent.cnt_shutterFukidashi = 60;
                        }

						// A close caused by running out of stock, not by the hour, is reported to
						// PlayerData as lost items.
						if (!flg_time && 
							stock == 0) //閉店で在庫が０だったら品すっ表示
						{
							// ロストアイテムチェック
							p_data.CntLostItem(this);
						}
                    }
                }
            } else {
                // A closed shop with stock outside the closing hour raises the shutter one step
                // per frame. Starting from 0 it takes 35 frames to reopen.
                if(stock > 0 && !flg_time) {
                    ++parent.cnt_shutter;
                    // Redraws at the first step of opening so the change is shown.
                    if(parent.cnt_shutter == 1) {   //  シャッター開け始めのときは、再描画
                        apdat_.frmTest_.SetAllDraw();
                    }
                    if(parent.cnt_shutter >= SHUTTER_ANIME_TIME) {  //一定の時間がくれば、シャッター固定、お店オープンさせます
                        parent.cnt_shutter = SHUTTER_ANIME_TIME;
                        parent.cnt_shutterFukidashi = 0;
                        parent.flg_business = true;
                    }
                } else {
                    // Otherwise the shutter is lowered toward 0, with a full redraw on the frame
                    // it reaches 0.
                    if(parent.cnt_shutter > 0) {
                        --parent.cnt_shutter;
                        if(parent.cnt_shutter == 0) {   // シャッター閉め終わりのときは、さいかい
                            apdat_.frmTest_.SetAllDraw();
                        }
                    }
                    if(parent.cnt_shutter == 0) {
                        // Counts frames while fully shut. The modulo wraps int.MaxValue-1 + 1 back
                        // to 0, so the counter never overflows into negatives.
                        parent.cnt_shutterFukidashi = (parent.cnt_shutterFukidashi + 1) % int.MaxValue;     //max
                    }
                }

            }
        }


        /*
		 * パラメータ構成作成
		 */
		public void SetParamData () {
			SetParamData(false,null);
		}
		/// <summary>
		/// Rebuilds every stat from scratch, so calling it repeatedly gives the same stats for the
		/// same inputs. When flg_efEquip is true, equipTenantData must be non-null, because its
		/// topic is compared to trigger the equipment effect.
		/// </summary>
		public void SetParamData (bool flg_efEquip, TenantData equipTenantData) {
            PlayerData p_data = PlayerData.GetInstance();

            this.bonus_num = 0;
            this.num_serviceEquip = parent.chip_tenant.num_itemEquip;
            // Base stats pass tenant_lv with the level range 0..LV_MAX-1 and the model's pair of
            // values for each stat to GameUtil.RateConvert.
            this.quality 	= GameUtil.RateConvert(tenant_lv, 0,LV_MAX-1, parent.chip_tenant.quality_[0],parent.chip_tenant.quality_[1], true);
            this.topic 		= GameUtil.RateConvert(tenant_lv, 0,LV_MAX-1, parent.chip_tenant.topic_[0]  ,parent.chip_tenant.topic_[1]  , true);
            this.income 	= GameUtil.RateConvert(tenant_lv, 0,LV_MAX-1, parent.chip_tenant.income_[0] ,parent.chip_tenant.income_[1] , true);
            this.upkeep 	= GameUtil.RateConvert(tenant_lv, 0,LV_MAX-1, parent.chip_tenant.upkeep_[0] ,parent.chip_tenant.upkeep_[1] , true);
            this.stock_max 	= GameUtil.RateConvert(tenant_lv, 0,LV_MAX-1, parent.chip_tenant.stock_[0]  ,parent.chip_tenant.stock_[1]  , true);

            // Only the quality, topic and stock-max entries of tenant_bonusParam are added here.
            // The income and upkeep entries are not.
            this.quality += tenant_bonusParam[BONUSP_QUALITY];
            this.topic += tenant_bonusParam[BONUSP_TOPIC];
            this.stock_max += tenant_bonusParam[BONUSP_STOCKMAX];

            //展示場所信仰ボーナスフラグを確認して、加算
            for(int i=0; i<apdat_.spFloor.Length; ++i) {
                // Only positive parts of a special-floor bonus are added, yet each set bit counts
                // toward bonus_num even if all three parts are zero.
                if((this.flg_spFloor & (1<<i)) != 0) {
                    if(apdat_.spFloor[i].quality_ > 0) this.quality += apdat_.spFloor[i].quality_;
                    if(apdat_.spFloor[i].topic_   > 0) this.topic   += apdat_.spFloor[i].topic_;
                    if(apdat_.spFloor[i].income_  > 0) this.income  += apdat_.spFloor[i].income_;
                    this.bonus_num += 1;
                }
            }

            //店員さんのボーナスフラグを確認して、加算
            int idc = p_data.GetClerkIdFromFloor(this.parent.floor);
            // The clerk assigned to this floor adds quality only when its bonus kind equals this
            // tenant's kind. An id of -1 means no clerk.
            if(idc != -1 && this.parent.chip_tenant.kind_ == apdat_.clerk[idc].bonus_tenantKind_) {
                this.quality += apdat_.clerk[idc].bonus_param_;
                this.bonus_num += 1;
            }

            //設備ボーナスフラグを確認して、加算
            if(this.flg_equipBonus != 0) {
                // For each set bit, finds the highest clamped topic among tenants on this floor
                // whose model id matches the equipment model. The starting value is 0, so no match
                // adds nothing.
                for(int i=0, length=p_data.equipBuild_v.Size(); i<length; ++i) {
                    if((this.flg_equipBonus & (1<<i)) != 0) {
                        ChipModel cm_equip = p_data.GetEquipBuildModel(i);

                        int t_topic = 0;
                        TenantData tenantData_tmp = null;
                        for(int j=0; j<p_data.tenantData_v.Size(); ++j) {
                            tenantData_tmp = (TenantData)p_data.tenantData_v.ElementAt(j);
                            if(tenantData_tmp.parent.floor != this.parent.floor) continue;
                            if(tenantData_tmp.parent.chip_tenant.id_ != cm_equip.id_) continue;
                            if(tenantData_tmp.GetTopic() > t_topic) t_topic = tenantData_tmp.GetTopic();
                        }
                        this.topic += t_topic;
                        this.bonus_num += 1;
                        // Plays the equipment-bonus effect at this tenant's screen position when
                        // the given tenant's topic equals the maximum found. A tie with another
                        // tenant also matches.
                        if(flg_efEquip && equipTenantData.GetTopic() == t_topic) {
                            Map.GetInstance().GetScreenPosFromAdress(this.parent.house_number,this.parent.floor,this.parent.ef_screenPos);
                            this.parent.ef_equipBonus.SetInitData(0,0,1,0,130000,15, 0,10
                                ,(int)this.parent.ef_screenPos.x,(int)this.parent.ef_screenPos.y);
                        }
                    }
                }
            }

            //出やすいフロアの補正
            for(int i=0; i<parent.chip_tenant.like_floor.Length; ++i) {
                // Each like_floor entry equal to the current floor adds the row for that floor, so
                // a repeated entry adds twice.
                if(this.parent.floor == this.parent.chip_tenant.like_floor[i]) {
                    this.quality += FLOOR_BOUNUS_LIKE[this.parent.floor][0];
                    this.topic += FLOOR_BOUNUS_LIKE[this.parent.floor][1];
                    this.bonus_num += 1;
                }
            }

            //フロア補正　評判が上がる
            if(this.parent.chip_tenant.kind_ != KIND_EQUIPMENT) {
                // Equipment tenants get no band bonus. For example, floor 10 adds 30 topic, floor
                // 2 adds 10, and floors 5..8 add nothing.
                if(this.parent.floor >= 14) {
                    this.topic += FLOOR_BOUNUS_FLOOR[0];
                    this.bonus_num += 1;
                } else
                if(this.parent.floor >= 9) {
                    this.topic += FLOOR_BOUNUS_FLOOR[1];
                    this.bonus_num += 1;
                } else
                if(this.parent.floor < 5) {
                    this.topic += FLOOR_BOUNUS_FLOOR[2];
                    this.bonus_num += 1;
                }
            }

            int id_item;
            // Adds the stats of each enabled item in slots 0..num_serviceEquip-1 and skips empty
            // (-1) slots.
            for(int i=0; i<this.num_serviceEquip; ++i) {
                id_item = service_id[i];
                if(id_item == -1) continue;
                if(!service_onOff[i]) continue;     //ONOFFはON

                //各パラメータに対して、品物のパラメータの足しあげ
                quality 	+= apdat_.service[id_item].quality_;
                topic 		+= apdat_.service[id_item].topic_;
                income 		+= apdat_.service[id_item].income_;
                upkeep 		+= apdat_.service[id_item].upkeep_;
                stock_max 	+= apdat_.service[id_item].stockMax_;
            }


            // Stock is capped after the rebuild so a lowered stock_max takes effect. There is no
            // lower bound.
            if(this.stock > this.stock_max) this.stock = this.stock_max;
            if(this.stock > 999) this.stock = 999;

            // The first tenant to reach 100 display quality, or 200 topic below, fires a one-time
            // event. The flag bit in flg_eventAct3 prevents repeats.
            if(this.GetQuality() >= 100 && !kairo.unity.util.BitUtil.Check(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_QUALITY100)) {
                p_data.flg_eventAct3 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_QUALITY100);
                AppData.GetInstance().ExecEvent(17, AppData.GetInstance().save_.strs[0] + "\t" + parent.chip_tenant.name_);          
            }
            if(this.GetTopic() >= 200 && !kairo.unity.util.BitUtil.Check(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_TOPIC200)) {
                p_data.flg_eventAct3 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_TOPIC200);
                AppData.GetInstance().ExecEvent(18, AppData.GetInstance().save_.strs[0] + "\t" + parent.chip_tenant.name_);          
            }
		}

        // 収入増加
        public void Proc_income(int in_income) {
            // Adds the sale to the current-year slot for this month, then to the player's report
            // and money.
            report_month_plus[0][apdat_.save_.ints[2]] += in_income;    //お金管理用  0:gain  1:pay
            p_data.AddReportMonthPlus(in_income,1,true);

            apdat_.AddMoney(in_income);     //現在収入追加

            // Reaching 500 and, below, 5000 in this month's income fires a one-time event each.
            // The check uses the running total after this sale.
            if(report_month_plus[0][apdat_.save_.ints[2]] >= 500 && !kairo.unity.util.BitUtil.Check(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_TICOME_500OVER)) {
                p_data.flg_eventAct3 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_TICOME_500OVER);

                string floor_tmp = string.Empty;
                int    floor_num = parent.floor;
                // Floor label: floor 5 and up maps to (floor-5)+1, so floor 5 is "1F" and floor 9
                // is "5F". Lower floors become basements: floor 4 is "B1F" and floor 0 is "B5F".
                if(floor_num >= 5) {
                    floor_tmp = ((floor_num - 5) + 1) + "F";
                } else {
                    floor_tmp = "B" + (-floor_num + 5 ) + "F";
                }
                AppData.GetInstance().ExecEvent(8, floor_tmp + " " + parent.chip_tenant.name_ + "\t" + MyFormBase.YEN("万円",(long)500));          
            }

            if(report_month_plus[0][apdat_.save_.ints[2]] >= 5000 && !kairo.unity.util.BitUtil.Check(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_TICOME_5000OVER)) {
                p_data.flg_eventAct3 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_TICOME_5000OVER);

                string floor_tmp = string.Empty;
                int    floor_num = parent.floor;
                if(floor_num >= 5) {
                    floor_tmp = ((floor_num - 5) + 1) + "F";
                } else {
                    floor_tmp = "B" + (-floor_num + 5 ) + "F";
                }
                AppData.GetInstance().ExecEvent(9, floor_tmp + " " + parent.chip_tenant.name_ + "\t" + MyFormBase.YEN("万円",(long)5000));          
            }
        }

        // 維持費払う
        public void Proc_upkeep() {
            int cost = 0;

            // Uses the display getter, so the charged and recorded upkeep is capped at 999 even if
            // the raw value is higher.
            report_month_minus[0][apdat_.save_.ints[2]] += GetUpkeep();
            cost += GetUpkeep();

            apdat_.SubMoney(cost);
            p_data.AddReportMonthMinus(cost,1,true);
        }

        /*
         * AppDataから毎週アップデート処理をされる
         */
        public void Update_week() {
            // Counts sale weeks down. When the count reaches 0 the stats are rebuilt.
            if(sale_point > 0) {	//セールポイントが１以上か？
                if (--sale_point == 0)	//セールポイントを１へらして０になったら
                {
                	SetParamData();		//もとに戻す
                }
            }
        }

        /*
         * AppDataから毎月アップデート処理をされる
         */
        public void Udate_monthPri() {
        }

        public void Update_month() {
            // Pays upkeep, then refills stock. A closed shop with stock then reopens through
            // Update outside the closing hour.
            Proc_upkeep();   //維持費払う
            stock = stock_max;  //月にまた付き増し増しって感じ
        }

        public void Update_year() {
            // Copies the current year into slot 1 first, then zeroes slot 0. Reversing the two
            // loops would lose the year being archived.
            for(int i=0; i<report_month_plus[0].Length; ++i) {
                this.report_month_plus[1][i] = this.report_month_plus[0][i];
                this.report_month_minus[1][i] = this.report_month_minus[0][i];
            }
            for(int i=0; i<report_month_plus[0].Length; ++i) {
                this.report_month_plus[0][i] = 0;
                this.report_month_minus[0][i] = 0;
            }
        }

        /* openしているテナント商品納期が終わり近日デッドストックになってしまうので
         * セールワード。(例えば新店を入照するときに)
         */
        public void PutSaleMark() {
            // Starts the SALE_WEEK countdown that Update_week consumes, and rebuilds the stats.
            sale_point = SALE_WEEK;
            SetParamData();
        }


        /// <summary>
        /// Net profit (income minus upkeep) summed over 12 months. year is the report slot, 0 for
        /// current and 1 for previous.
        /// </summary>
        public int GetReportYear(int year) {
            int rt = 0;
            for(int i=0; i<12; ++i) {
                rt += this.report_month_plus[year][i] - this.report_month_minus[year][i];
            }
            return rt;
        }


        /*
         * 接客するごとに　点数つけて＋５
         * n倍になったら吹き出し表示
         */
        private int UPPOINT = 5;

        public void UpPoint_slotRelease(Clerk clerk) {
            // Stops collecting once every equipped slot has been stepped through or all are
            // already released.
            if(slot_nowIndex >= num_serviceEquip) {
                return;
            }

            if(ChAllService(this)) {     // どのスロットが解放されているか
                return;
            }

            // Notifies only on the call that crosses the threshold. With threshold 100, going from
            // 95 to 100 fires, but 100 to 105 does not, because the previous total was already at
            // the threshold.
            slot_point += UPPOINT;
            // 解放ポイントを超えたら
            if(    slot_point >= TORELEASE_VALUE[slot_nowIndex]
               && ((slot_point - UPPOINT) < TORELEASE_VALUE[slot_nowIndex])) {
                apdat_.frmTest_.SetAllDraw();   // 羽根でるように

                // The first release ever in this save also pushes a one-time talk form naming the
                // floor and tenant.
                if(!kairo.unity.util.BitUtil.Check(p_data.flg_eventAct2,PlayerData.EVENT_ACT2_INIT_SDEVELOP)) {
                    p_data.flg_eventAct2 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct2,PlayerData.EVENT_ACT2_INIT_SDEVELOP);

                    string floor_tmp = string.Empty;
                    int    floor_num = parent.floor;
                    if(floor_num >= 5) {
                        floor_tmp = ((floor_num - 5) + 1) + "F";
                    } else {
                        floor_tmp = "B" + (-floor_num + 5 ) + "F";
                    }

                    apdat_.frmTest_.Push(
                        SubForm.MakeTalkForm(81,floor_tmp + "\t" + parent.chip_tenant.name_)
                    );
                }
            }

        }

        /* 外から確認 */
        public bool ChSlotRelease() {
            // Same guards as UpPoint_slotRelease. It then answers whether the points have reached
            // the current slot's threshold.
            if(slot_nowIndex >= num_serviceEquip) {
                return false;
            }

            if(ChAllService(this)) {     // どのスロットが解放されているか
                return false;
            }

            if(slot_point < TORELEASE_VALUE[slot_nowIndex]) {
                return false;
            }
            return true;
        }

        public void Clik_slotRelease() {
            // Points restart at 0 before the release form opens. The form is pushed and then given
            // this tenant.
            slot_point = 0;

            // 画面の作成
            SubForm f = new SubForm(45);
            apdat_.frmTest_.Push(f);
            f.SetTenant(this.parent);
        }

		/// <summary>
		/// Passed as the buffer argument to GetScreenPosFromAdress. As a field it is one instance
		/// reused across calls.
		/// </summary>
		private Vector3D cntCustomer_tmp1 = new Vector3D();
        public void CntCustomer(Tenant tenant) {
            // No counting at the top level: with LV_MAX 10, a tenant at level 9 returns here.
            if(this.tenant_lv + 1 == TenantData.LV_MAX) return;

            ChipModel model;
            model = tenant.chip_tenant;

            tenant_numCustomer += 1;

            int num_next = model.GetNumNextLvUp(this.tenant_lv);
            // Fires only when the count equals the model's target for the current level exactly.
            // Later customers at the same level pass it without notifying again.
            if(tenant_numCustomer == num_next) {//レベルアップ可能目標値になっていたら
                if(tenant.floor >= 5) {
                    string tmp = StringUtil.Replace(Language.TranslateText("<0> <1>がﾚﾍﾞﾙｱｯﾌﾟ可能です!", true),StringUtil.Replace(Language.TranslateText("<0>F", true),JString.ValueOf(tenant.floor-5+1)) + "\t" + model.name_);
                    
                    apdat_.frmTest_.Regist_topHelp(tmp);
                } else {
                    string tmp = StringUtil.Replace(Language.TranslateText("<0> <1>がﾚﾍﾞﾙｱｯﾌﾟ可能です!", true),StringUtil.Replace(Language.TranslateText("B<0>F", true),JString.ValueOf(-tenant.floor+5)) + "\t" + model.name_);
                    apdat_.frmTest_.Regist_topHelp(tmp);
                }

                // The first level-up notice in the save also pushes a one-time talk form.
                if(!kairo.unity.util.BitUtil.Check(p_data.flg_eventAct2,PlayerData.EVENT_ACT2_INIT_LVUP)) {
                    p_data.flg_eventAct2 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct2,PlayerData.EVENT_ACT2_INIT_LVUP);
                        apdat_.frmTest_.Push(
                            SubForm.MakeTalkForm(84,null)
                        );
                }

                TestForm.mode_hanabi_tenant = 80;   // 花火上げるために　限界まで
                Vector3D screen = Map.GetInstance().GetScreenPosFromAdress(tenant.house_number,tenant.floor,cntCustomer_tmp1);
                // Fireworks are centered using 16 pixels per unit of tenant width plus an 18-pixel
                // vertical offset.
                int screen_x = (int)screen.x + (tenant.size_yoko[0]*16);
                int screen_y = (int)screen.y + 18;
                int dir = 20;           //x
                int spp = 35;
				int[] wak = new int[]{0,-12,12};
                // Launches three fireworks at x offsets 0, -12 and +12, with last arguments 10, 22
                // and 34.
                for(int i=0; i<3; ++i) {
                    p_data.SetEf_fireWork(screen_x+wak[i],screen_y,spp,10+(i*12));
                }
            }

        }

        public void Tenant_lvUp(ChipModel model) {
            // The level is clamped at LV_MAX-1, and reaching it fires a one-time event.
            tenant_lv = AppData.ClampMax(tenant_lv + 1,LV_MAX-1);
            if(tenant_lv == LV_MAX - 1 && !kairo.unity.util.BitUtil.Check(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_LV10TENANT)) {
                p_data.flg_eventAct3 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct3,PlayerData.EVENT_ACT3_INIT_LV10TENANT);
                AppData.GetInstance().ExecEvent(20, AppData.GetInstance().save_.strs[0] + "\t" + parent.chip_tenant.name_);          
            }
            // Stats are rebuilt at the new level before the bonus is added. SetParamData does not
            // read the BONUSP_BONUS entry, so this order does not change the stats.
            SetParamData();

            int bonus = model.GetLvUpBonus(tenant_lv);
            tenant_bonusParam[TenantData.BONUSP_BONUS] += bonus;

            /* 表示するフォーム */
            SubForm f = new SubForm(34,model.id_);
            apdat_.frmTest_.Push(f);
            f.SetTenant(this.parent);
        }

        /* セーブデータ */
        public void Serialize(OutputStream os) {
            // The write order and types here must match Deserialize exactly. Values written as
            // short lose their upper bits outside -32768..32767.
            StreamUtil.WriteShort(os, (short) tenant_lv);
            StreamUtil.WriteInt(os, tenant_numCustomer);

            for (int i=0; i<BONUSP_MAX; ++i)
            {
            	StreamUtil.WriteShort(os, (short) tenant_bonusParam[i]);
            }

            // Raw stats are written, not the 999-capped display values.
            StreamUtil.WriteShort(os, (short) quality);
            StreamUtil.WriteShort(os, (short) serving);
            StreamUtil.WriteShort(os, (short) topic);
            StreamUtil.WriteShort(os, (short) romance);
            StreamUtil.WriteShort(os, (short) income);
            StreamUtil.WriteShort(os, (short) upkeep);
            StreamUtil.WriteShort(os, (short) stock_max);
            StreamUtil.WriteShort(os, (short) stock);
            StreamUtil.WriteShort(os, (short) bonus_num);
            // Report months are written month by month as a plus and minus int pair for both year
            // slots.
            for(int i=0; i<this.report_month_plus.Length; ++i) {
                for(int j=0; j<12; ++j) {
                    StreamUtil.WriteInt(os, report_month_plus[i][j]);
                    StreamUtil.WriteInt(os, report_month_minus[i][j]);
                }
            }
            StreamUtil.WriteShort(os, (short) number_shop);  //店番号
            for(int i=0; i<this.service_id.Length; ++i) {
                StreamUtil.WriteShort(os, (short) service_id[i]);  //各パラメータ
            }
            StreamUtil.WriteShort(os, (short) num_serviceEquip);  //各パラメータ

            for(int i=0; i<this.service_onOff.Length; ++i) {
                StreamUtil.WriteBoolean(os, service_onOff[i]);
            }

            // The bonus flag masks are stored as full ints.
            StreamUtil.WriteInt(os, flg_spFloor);  //信仰点
            StreamUtil.WriteInt(os, flg_equipBonus);  //設備依存点

            StreamUtil.WriteShort(os, (short) sale_point);  //セール

            StreamUtil.WriteShort(os, (short) slot_nowIndex);  //スロット数
            StreamUtil.WriteShort(os, (short) slot_release);  //解放されたスロット状態
            StreamUtil.WriteShort(os, (short) slot_point);  //カウント

            StreamUtil.WriteShort(os, (short) service_knowhow);  //カウント

            StreamUtil.WriteShort(os, (short) regiUseCustomerId);  //下位お客との対応数

            //滞在候補
            for(int i=0; i<userSpace.Length; ++i) {
                // Occupancy is saved. tenantUseCustomerId, tenantUseNum and report_benefit_month
                // are not part of the record.
                StreamUtil.WriteShort(os, (short) userSpace[i]);
            }
        }

        public void Deserialize(InputStream stream) {
            // Reads fields in Serialize's order into already allocated arrays. SetParamData is not
            // called, so the loaded stats remain until the next rebuild.
            tenant_lv = StreamUtil.ReadShort(stream);
            tenant_numCustomer = StreamUtil.ReadInt(stream);

            for (int i=0; i<BONUSP_MAX; ++i)
            {
            	tenant_bonusParam[i]= StreamUtil.ReadShort(stream);
            }
            
            quality = StreamUtil.ReadShort(stream);
            serving = StreamUtil.ReadShort(stream);
            topic = StreamUtil.ReadShort(stream);
            romance = StreamUtil.ReadShort(stream);
            income = StreamUtil.ReadShort(stream);
            upkeep = StreamUtil.ReadShort(stream);
            stock_max = StreamUtil.ReadShort(stream);
            stock = StreamUtil.ReadShort(stream);
            bonus_num = StreamUtil.ReadShort(stream);

            // Reads the plus and minus pair per month, matching the interleaved layout Serialize
            // writes.
            for(int i=0; i<this.report_month_plus.Length; ++i) {
                for(int j=0; j<12; ++j) {
                    report_month_plus[i][j] = StreamUtil.ReadInt(stream);
                    report_month_minus[i][j] = StreamUtil.ReadInt(stream);
                }
            }

            number_shop = StreamUtil.ReadShort(stream);  //店番号
            for(int i=0; i<this.service_id.Length; ++i) {
                service_id[i]= StreamUtil.ReadShort(stream);  //各パラメータ
            }
            num_serviceEquip = StreamUtil.ReadShort(stream);  //商品数

            /* 商品ON/OFF */
            for(int i=0; i<this.service_onOff.Length; ++i) {
                service_onOff[i] = StreamUtil.ReadBoolean(stream);
            }

            flg_spFloor = StreamUtil.ReadInt(stream);  //信仰点
            flg_equipBonus = StreamUtil.ReadInt(stream);  //設備依存点

            sale_point = StreamUtil.ReadShort(stream);  //セール

            slot_nowIndex = StreamUtil.ReadShort(stream);  //現在のスロット状態
            slot_release = StreamUtil.ReadShort(stream);  //解放されたスロット状態
            slot_point = StreamUtil.ReadShort(stream);  //カウント

            service_knowhow = StreamUtil.ReadShort(stream);  //カウント

            regiUseCustomerId = StreamUtil.ReadShort(stream);  //下位お客との対応数


            //滞在候補
            for(int i=0; i<userSpace.Length; ++i) {
                userSpace[i] = StreamUtil.ReadShort(stream);
            }
        }

        /// <summary>
        /// Copies the saved state element by element into dst's existing arrays, while dst keeps
        /// its own parent and app references.
        /// </summary>
        public static void Copy(TenantData src, TenantData dst) {
            //メンバを一つずつコピー
            dst.tenant_lv = src.tenant_lv;
            dst.tenant_numCustomer = src.tenant_numCustomer;

            for (int i=0; i<BONUSP_MAX; ++i)
            {
            	dst.tenant_bonusParam[i]= src.tenant_bonusParam[i];
            }
            
            dst.quality = src.quality;
            dst.serving = src.serving;
            dst.topic = src.topic;
            dst.romance = src.romance;
            dst.income = src.income;
            dst.upkeep = src.upkeep;
            dst.stock_max = src.stock_max;
            dst.stock = src.stock;
            dst.bonus_num = src.bonus_num;

            for(int i=0; i<dst.report_month_plus.Length; ++i) {
                for(int j=0; j<12; ++j) {
                    dst.report_month_plus[i][j] = src.report_month_plus[i][j];
                    dst.report_month_minus[i][j] = src.report_month_minus[i][j];
                }
            }
            dst.number_shop = src.number_shop;  //店番号
            for(int i=0; i<dst.service_id.Length; ++i) {
                dst.service_id[i] = src.service_id[i];  //各パラメータ
            }
            dst.num_serviceEquip = src.num_serviceEquip;  //商品数

            /* 商品ON/OFF */
            for(int i=0; i<dst.service_onOff.Length; ++i) {
                dst.service_onOff[i] = src.service_onOff[i];
            }

            // Unlike the other fields, the floor and equipment bonus masks are cleared, and the
            // register customer and stay spots are reset to -1 below.
            dst.flg_spFloor = 0;  // 信仰
            dst.flg_equipBonus = 0;  // 設備依存

            dst.sale_point = src.sale_point;  //セール

            dst.slot_nowIndex = src.slot_nowIndex;  //現在のスロット状態
            dst.slot_release = src.slot_release;  //解放されたスロット状態
            dst.slot_point = src.slot_point;  //カウント

            dst.service_knowhow = src.service_knowhow;     //カウント

            dst.regiUseCustomerId = -1;     // お客ID

            for(int i=0; i<dst.userSpace.Length; ++i) {
                dst.userSpace[i] = -1;
            }
        }

        /// <summary>
        /// Checks bits 0..num_serviceEquip-1 of the given instance's slot_release. With zero
        /// equipped slots the loop does not run and the result is true.
        /// </summary>
        public bool ChAllService(TenantData t_data) {
            for(int i=0; i<t_data.num_serviceEquip; ++i) {
                if(!kairo.unity.util.BitUtil.Check(t_data.slot_release,1<<i)) {
                    return false;
                }

            }
            return true;
        }
        public int GetQuality() {
            return GetQuality(true);
        }

        public int GetQuality(bool flg_disp) {
            // With flg_disp true the value is capped at 999 for display; false returns the raw
            // value. The other getters below follow the same rule.
            if(flg_disp && quality > 999) return 999;
            return quality;
        }
        public void SetQuality(int charm) {
            quality = charm;
        }
        public int GetIncome() {
            return GetIncome(true);
        }

        public int GetIncome(bool flg_disp) {
            if(flg_disp && income > 999) return 999;
            return income;
        }

        public void SetIncome(int income) {
            this.income = income;
        }
        public int GetRomance() {
            return GetRomance(true);
        }

        public int GetRomance(bool flg_disp) {
            if(flg_disp && romance > 999) return 999;
            return romance;
        }

        public void SetRomance(int romance) {
            this.romance = romance;
        }
        public int GetServing() {
            return GetServing(true);
        }

        public int GetServing(bool flg_disp) {
            if(flg_disp && serving > 999) return 999;
            return serving;
        }

        public void SetServing(int serving) {
            this.serving = serving;
        }
        public int GetStock_max() {
            return GetStock_max(true);
        }

        public int GetStock_max(bool flg_disp) {
            if(flg_disp && stock_max > 999) return 999;
            return stock_max;
        }

        public void SetStock_max(int stock_max) {
            this.stock_max = stock_max;
        }
        public int GetTopic() {
            return GetTopic(true);
        }

        public int GetTopic(bool flg_disp) {
            if(flg_disp && topic > 999) return 999;
            return topic;
        }

        public void SetTopic(int topic) {
            this.topic = topic;
        }
        public int GetUpkeep() {
            return GetUpkeep(true);
        }

        public int GetUpkeep(bool flg_disp) {
            if(flg_disp && upkeep > 999) return 999;
            return upkeep;
        }

        public void SetUpkeep(int upkeep) {
            this.upkeep = upkeep;
        }
    }
}

/*
 * Models one of four districts in the town simulation, with its investment projects and how often
 * customers appear there. An area is built from a tab-separated row; NewGame sets its starting
 * block images and timers, and SetTaskData hands each area its ordered list of ApartProject2
 * entries. Once a week, Update_week checks tenant conditions and unlocks the next project. Each
 * tick, Update counts down a running project, then applies its event and reveals customers when it
 * finishes. Proc_appearCnt spawns customers at an interval set by SetAppearRate. Shared state
 * lives in the AppData and PlayerData singletons and in the frmTest_ form queue.
 */
namespace data_kasa
{
	using kairo.unity.util;
	using game_kasa;
	using java.io;
	using main;
	using form;
	using java.util;
	using java.lang;

	public class ApartArea : BaseData {
		/// <summary>
		/// Indexed by the AREA_ID constants 0–3; entries go through Language.TranslateText before
		/// they are shown.
		/// </summary>
		public static string[] AREA_NAME = new string[] { "住宅街", "my_depart", "オフィス街", "公園" };
		
		public const int AREA_ID_HOUSE = 0;
		public const int AREA_ID_DEPART = 1;
		public const int AREA_ID_OFFICE = 2;
		public const int AREA_ID_PARK = 3;
		/// <summary>
		/// Project cycle: INIT at a new game, NONSELECT once Update_week unlocks a project, ACTING
		/// while Update counts it down, and CLEAR when it has finished.
		/// </summary>
		public const int TASK_STATE_INIT = -1;
		public const int TASK_STATE_NONSELECT = 0;
		public const int TASK_STATE_ACTING = 1;
		public const int TASK_STATE_CLEAR = 2;

    /// <summary>
    /// Compared against ApartProject2.event_id_ to choose what Update applies when a project
    /// completes.
    /// </summary>
    public const int EVENT_ID_ELSE = 0;
    public const int EVENT_ID_BUILD = 1;
    public const int EVENT_ID_WEATHER = 2;
    public const int EVENT_ID_BUSINESS = 3;
    public const int EVENT_ID_TENANT = 4;
    public const int EVENT_ID_EXPAND = 5;

    public AppData apdat_;
    public PlayerData p_data;

    public string name_;
    public string explain_;
    public Vector task_data;
    public int task_lv;
    public int task_index;
    public int task_state;
    public int task_restCnt;

    public int appear_cnt;
    public int appear_rate;
    public int step_rain; //お客出現時に影響する雨雲指標
    /// <summary>
    /// Raised by completed business projects; SetAppearRate converts 0–100 of it into a 100–150
    /// percent multiplier on business value.
    /// </summary>
    public int step_business;
    /** 現在このエリアにいるお客さんの数。UIパネルのようなものでの参照用。 */
    public int num_customer;
    /** 現在このエリアのマイデパート内部にいるお客さんの数。UIパネル参照用。 */
    public int num_regular;

    /// <summary>
    /// Intermediate values recomputed on every SetAppearRate call.
    /// </summary>
    public int appearRate_eva_departTopic;
    public int appearRate_eva_business;
    public int appearRate_eva_popular;
    public int appearRate_eva;
    public float appearRate_weatherMulti;
    public int[] base_appearRate_ = new int[2]; /* 低人気時の評価値と高人気時の評価値 */
    /// <summary>
    /// One image id per block. NewGame fills it with per-area values, and a completed
    /// EVENT_ID_BUILD project overwrites the entry at its block_id_.
    /// </summary>
    public int[] apart_img_id = new int[4];

		
		/// <summary>
		/// The singletons are cached before Load, and callers are expected to run NewGame or
		/// Deserialize afterwards.
		/// </summary>
		public ApartArea(int no, string src) {
			apdat_ = AppData.GetInstance();
			p_data = PlayerData.GetInstance();
			Load(no, src);
		}

    /// <summary>
    /// Reads at least six tab-separated fields: id, name, two base appear rates, explanation and
    /// flag. For example, "2\tX\t300\t120\tY\t0" gives id 2 and base_appearRate_ {300, 120}.
    /// </summary>
    public void Load(int no, string src) {
      int ptr = 0;
      string[] strs = StringUtil.Split(src, "\t");
      id_ = JInteger.ParseInt(strs[ptr++]);
      name_ = strs[ptr++];
      for (int i = 0; i < base_appearRate_.Length; ++i) {
        base_appearRate_[i] = JInteger.ParseInt(strs[ptr++]);
      }
      explain_ = strs[ptr++];
      flag_ = JInteger.ParseInt(strs[ptr++]);
    }

    /// <summary>
    /// The start count grows with the area id: area 2 starts at 290. Proc_appearCnt fires once the
    /// count reaches appear_rate, so a rate at or below the start value spawns on the very first
    /// tick.
    /// </summary>
    public void NewGame() {
      //入居開始ターン。230ターンスタートにつき、近隣エリア開拓によりimage_idが9999になるのを防ぐ予防措置。
      appear_cnt = 230 + id_ * 30;
      // Uses base_appearRate_, so Load must already have run.
      SetAppearRate();
			if (id_ == AREA_ID_HOUSE) {
				//全ブロック読みこみ命令をしておく
				for (int i = 0; i < apart_img_id.Length; ++i) {
					apart_img_id[i] = -3;
				}
				//スタート時点では住宅の1番目の区画だけは解放されている
				apart_img_id[0] = 5;
			} else if (id_ == AREA_ID_DEPART) {
				for (int i = 0; i < apart_img_id.Length; ++i) {
					apart_img_id[i] = -3;
				}
			} else if (id_ == AREA_ID_OFFICE) {
				for (int i = 0; i < apart_img_id.Length; ++i) {
					apart_img_id[i] = -1;
				}
				//何もないブロックに対する0がスタート時点で開放されている
				apart_img_id[0] = 16;	
			} else if (id_ == AREA_ID_PARK) {
				for (int i = 0; i < apart_img_id.Length; ++i) {
					apart_img_id[i] = -2;
				}
				//何もないブロックに対する0がスタート時点で開放されている
				apart_img_id[0] = 31;
			}

			//スタート時点での開拓、と言う事にしている
			if (id_ == AREA_ID_DEPART) {
				// For the depart area, this replaces the all -3 fill made above.
				apart_img_id[0] = -4;
				apart_img_id[1] = 0;
				apart_img_id[2] = -3;
				apart_img_id[3] = -3;
			}
			task_lv = 0;
			task_index = 0;
			// With INIT, Update_week can unlock project 0 without advancing task_index.
			task_state = TASK_STATE_INIT;
		}
		
		/// <summary>
		/// Only a running project is advanced. When the remaining count reaches zero, it is clamped
		/// to 0, a completion talk with the area and project names is queued, the project's event
		/// is applied, and customers tied to this task level are revealed. Finally task_lv is
		/// incremented.
		/// </summary>
		public void Update(int progress_time) {
      if (task_state == TASK_STATE_ACTING) {
        //お客さんが来たときに必要なイベント処理を全部これでやる
        task_restCnt -= progress_time;
        if (task_restCnt <= 0) {
					//計画が立ち上がった！（例：○○ができたので、であえるようになったよ！はここで施されているような所）
          task_restCnt = 0;

          task_state = TASK_STATE_CLEAR; //先にClearステータスに切り替えるのはEVENT_ID_ELSEでLogけろ処理が走るためでした。破滅的な処理である。。。
					// The finished project is the one at task_index, which Update_week chose.
					ApartProject2 work_project = (ApartProject2)task_data.ElementAt(task_index);
					apdat_.frmTest_.Push(SubForm.MakeTalkForm(49,
							Language.TranslateText(AREA_NAME[work_project.area_id_], true) +
							"\t" + work_project.name_));

          if (work_project.event_id_ == 0) {
					}
					else if (work_project.event_id_ == EVENT_ID_BUILD) {
						//block_is_anotherFlagを加算
						apart_img_id[work_project.block_id_] = work_project.event_param_;
					} else if (work_project.event_id_ == EVENT_ID_WEATHER) {
						SubForm sf_ = new SubForm(80, work_project.event_param_);
            AppData.GetInstance().frmTest_.Push(sf_);
            // Indexes apart_area by the project's area_id_; because SetTaskData groups projects by
            // area_id_, this is normally this same area.
            apdat_.apart_area[work_project.area_id_].step_rain += work_project.event_param_;
					} else if (work_project.event_id_ == EVENT_ID_BUSINESS) {
						SubForm sf_ = new SubForm(81, work_project.event_param_);
						AppData.GetInstance().frmTest_.Push(sf_);
            apdat_.apart_area[work_project.area_id_].step_business += work_project.event_param_;
					} else if (work_project.event_id_ == EVENT_ID_TENANT) {
						SubForm sf_ = new SubForm(25, work_project.event_param_);
						AppData.GetInstance().frmTest_.Push(sf_);
					} else if (work_project.event_id_ == EVENT_ID_EXPAND) {
						SubForm sf_ = new SubForm(73, work_project.event_param_);
						AppData.GetInstance().frmTest_.Push(sf_);
					}

          // SubForm.customer_v is a static list shared by all areas, so it is emptied before being
          // refilled.
          if (SubForm.customer_v.Size() > 0) {
						//このエリア用のお客さんリストの中身を削除
						SubForm.customer_v.RemoveAllElements();
					}
          //このエリアに出現させるお客さんの抽出処理。
          for (int i = 0; i < apdat_.customer.Length; ++i) {
            if (id_ != apdat_.customer[i].apartArea_id_) continue;
						// Matches on task_lv before the increment below: the first completion
						// (task_lv 0) reveals undiscovered customers of this area whose
						// appearApart_taskId_ is 0.
						if (task_lv == apdat_.customer[i].appearApart_taskId_ && !p_data.customer_find[i]) {
							p_data.DiscovertCustomer(apdat_.customer[i]);
              SubForm.customer_v.AddElement(apdat_.customer[i]);
						}
					}

          //ポップアップが列挙してあるformにお客さんのID通知
          if (SubForm.customer_v.Size() > 0) {
            // The popup is queued only if at least one customer was newly found.
            apdat_.frmTest_.Push(new SubForm(74, id_));
					}
          // task_lv therefore counts completed projects.
          task_state = TASK_STATE_CLEAR; task_lv++;
				}
			}
		}

		/// <summary>
		/// Runs only after a clear or at game start, so a project that is unlocked or running is
		/// never replaced here.
		/// </summary>
		public void Update_week() {
			if (task_state == TASK_STATE_CLEAR || task_state == TASK_STATE_INIT) {

        //debug用の条件
        if (id_ == AREA_ID_DEPART && p_data.depart_lv < 1) {
          return;
				}
        // Also waits while save_.ints[1] is 0 and save_.ints[2] is below 5.
        if (apdat_.save_.ints[1] + 1 == 1 && apdat_.save_.ints[2] + 1 < 6) {
					return;
				}
				
				//条件を全部満たしたら次の投資計画に
				if (task_index == task_data.Size() - 1) {
					return; //最後の投資計画をやり遂げたら終わり 
				}
				if (task_lv < task_data.Size()) {
					//項目を全部クリアしたら次の投資計画に
					bool isSolvedAll = true;
					// Conditions are read from task_data[task_lv], the first project not yet
					// completed. After project 3 clears, task_index is 3 and task_lv is 4, so
					// project 4 is checked and task_index then advances to 4.
					ApartProject2 work_project = (ApartProject2)task_data.ElementAt(task_lv);
					for (int i = 0; i < work_project.term_tenantId_.Length; ++i) {
						isSolvedAll = false;
						for (int j = 0; j < p_data.tenantData_v.Size(); ++j) {
							TenantData temp = (TenantData) p_data.tenantData_v.ElementAt(j);
							// A requirement is met when some owned tenant has the same chip id and
							// tenant_lv + 1 is at least the required level. For example, a
							// required level of 3 is met by a tenant_lv of 2. A project with no
							// requirements unlocks at once.
							if (temp.parent.chip_tenant.id_ == work_project.term_tenantId_[i]
							&& temp.tenant_lv + 1 >= work_project.term_tenantLv_[i]) {
								isSolvedAll = true;
								break;
							}
						}
						
						if(!isSolvedAll){
							break;
						}

					}

					if (isSolvedAll) {
						//ベースとなるデータを取得

            if (task_state == TASK_STATE_CLEAR) {
              //クリア判定後も同じdataのまま。この時点で次のDataをカレントのindexに進める
              task_index++;
            }

						// The project is now unlocked but not running; Update ignores it until
						// something else sets ACTING.
						task_state = TASK_STATE_NONSELECT;

						//あらかたのデータを取得
						ApartProject2 next_project = (ApartProject2)task_data.ElementAt(task_index);

						//トップ項目でエリア名を入れ込んだ[次の○○の開拓]
						string tempTopMsg = StringUtil.Replace(Language.TranslateText("<0>に投資計画を追加", true),
								Language.TranslateText(JString.ValueOf(AREA_NAME[next_project.area_id_]), true));
						apdat_.frmTest_.Regist_topHelp(tempTopMsg);
						// Bit 1 of flg_newMark is set on every unlock.
						p_data.flg_newMark = BitUtil.On(p_data.flg_newMark, 1);

						//はじめての投資解禁
						if (!BitUtil.Check(p_data.flg_game, PlayerData.GAME_OPEN_AREAAPART)) {
							// GAME_OPEN_AREAAPART is set only once, so the menu hint appears only
							// on the first unlock.
							p_data.flg_game = BitUtil.On(p_data.flg_game, PlayerData.GAME_OPEN_AREAAPART);
							//ヒント
							apdat_.frmTest_.Regist_topHelp("ﾒﾆｭｰ｢投資｣が追加されました", 60);
							p_data.flg_newMark = BitUtil.On(p_data.flg_newMark, 1);
						}

						//チュートリアル才能開花クエスト or 募集のみクエスト or お客さん解放
						//journey2テナント開花クエスト or or お客さん解放
						if (BitUtil.Check(next_project.flag_, ApartProject2.FLAG_PLEASE)) {
							Log.Info("■ApartArea.java update_week() next_project.img_id = " 
								+ next_project.c_id + ", apdat_.customer[Customer.ID_KAIRO].imgId_ = "
								+ apdat_.customer[Customer.ID_KAIRO].imgId_);
							if (next_project.c_id == Customer.ID_KAIRO) {
								SubForm sf = SubForm.MakeTalkForm(110, null);
								apdat_.frmTest_.Push(sf);
								sf.humanCharaIndex_ = next_project.c_id;
							} else if (next_project.c_id == Customer.ID_ABUFARA) {
								SubForm sf = SubForm.MakeTalkForm(111, null);
								apdat_.frmTest_.Push(sf);
								sf.humanCharaIndex_ = next_project.c_id;
							} else if (next_project.term_tenantId_.Length > 0
									 && next_project.term_tenantId_[0] != -1) {
								string str = apdat_.chipModels_K_[next_project.term_tenantId_[0]].name_ +
												"\t" + apdat_.save_.strs[0] +
												"\t" + Language.TranslateText(AREA_NAME[next_project.area_id_], true);
								SubForm sf = SubForm.MakeTalkForm(63, str);
								apdat_.frmTest_.Push(sf);
								sf.humanCharaIndex_ = next_project.c_id;
								
								// This flg_eventAct bit ensures the follow-up talk is queued only
								// once per save.
								if (!BitUtil.Check(p_data.flg_eventAct, 1048576)) {
									p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 1048576);
									apdat_.frmTest_.Push(SubForm.MakeTalkForm(69, null));
								}
							}
						} else if (next_project.event_id_ == EVENT_ID_TENANT) {
							//特殊ケース
							if (next_project.event_param_ == 3) {
								// Only event_param_ values 3, 4, 6, 7 and 8 have a special talk;
								// any other tenant event queues nothing here.
								apdat_.frmTest_.Push(SubForm.MakeTalkForm(99, apdat_.save_.strs[0]));
								
							} else if (next_project.event_param_ == 4) {
								apdat_.frmTest_.Push(SubForm.MakeTalkForm(100, apdat_.save_.strs[0]));
								
							} else if (next_project.event_param_ == 6) {
								apdat_.frmTest_.Push(SubForm.MakeTalkForm(98, apdat_.save_.strs[0]));
								
							} else if (next_project.event_param_ == 7) {
								apdat_.frmTest_.Push(SubForm.MakeTalkForm(108, apdat_.save_.strs[0]));
								
							} else if (next_project.event_param_ == 8) {
								apdat_.frmTest_.Push(SubForm.MakeTalkForm(109, apdat_.save_.strs[0]));
								
							}

						}


					}


				}

			}
		}
		
		/// <summary>
		/// Replaces every area's list, then appends each project to the list of its area_id_ in
		/// input order. That input order is the order of task_index and task_lv. An area_id_
		/// outside the array throws.
		/// </summary>
		public static void SetTaskData(ApartArea[] apart_area, ApartProject2[] in_task) {
      for (int i = 0; i < apart_area.Length; ++i) {
        apart_area[i].task_data = new Vector();
      }
      for (int j = 0; j < in_task.Length; ++j) {
        apart_area[in_task[j].area_id_].task_data.AddElement(in_task[j]);
			}
		}
		
		/// <summary>
		/// Called once per tick. When the count reaches appear_rate, it resets, recomputes the rate
		/// from current state and tries to spawn. Appear can still return null.
		/// </summary>
		public Human_K Proc_appearCnt() {
			appear_cnt++;
			
			//evaするようにね
			if (appear_cnt >= appear_rate) {
				appear_cnt = 0;
				SetAppearRate(); //step_businessを参照して次の出現周期を算出
				return Appear();
			}

			return null;
		}

    /// <summary>
    /// In fever mode the interval is fixed at base_appearRate_[1], and SetAppearRate is not called.
    /// </summary>
    public Human_K Proc_appearCntFeverVer() {
      appear_cnt++;

      //evaするようにね
      if (appear_cnt >= base_appearRate_[1]) {
        appear_cnt = 0;
        return Appear();
      }
      return null;
    }


    /// <summary>
    /// Static scratch list shared by every area and reused on each Appear call.
    /// </summary>
    private static Vector temp_customer_v = new Vector();
    public Human_K Appear() {
      // A Human_K is generated first; if no eligible customer is found afterwards, null is
      // returned and the generated Human_K is not used.
      Human_K temp = HumanManager.GetInstance().GenerateCustomer();
      if (temp != null) {
        if (temp_customer_v.Size() > 0) {
          temp_customer_v.RemoveAllElements();
        }
        //Clerk分はカットする
        AppData data = AppData.GetInstance();
        // Starts at CLERK_OFFSET and keeps only discovered customers of this area who are in
        // neither the player's department store nor the rival's.
        for (int i = Customer.CLERK_OFFSET; i < data.customer.Length; ++i) {
          if (data.customer[i].apartArea_id_ != id_) continue;
          if (data.customer[i].flg_inDepart) continue;
          if (data.customer[i].flg_inRivalDepart) continue;
          if (!p_data.customer_find[i]) continue;
          temp_customer_v.AddElement(data.customer[i]);
        }
        if (temp_customer_v.Size() == 0) {
          return null;
        }
        int index = GameUtil.Random(temp_customer_v.Size());
        temp.c_data = (Customer)temp_customer_v.ElementAt(index); //エリアに出現可能な物の中からランダムに抽出
        temp.c_data_id = temp.c_data.id_;
        temp.SetBaseData(); //画像などを上記で設定したc_dataから取得
        return temp;
      }
      return null;
    }
		
		/// <summary>
		/// Counts discovered customers of this area, not in the department store, starting from
		/// index 0. Unlike Appear, it does not skip the clerk range or check the rival flag.
		/// </summary>
		public int GetNowAppearNum() {
			int ret = 0;
			AppData data = AppData.GetInstance();
			for (int i = 0; i < data.customer.Length; ++i) {
				if (data.customer[i].apartArea_id_ != id_) continue;
				if (!p_data.customer_find[i]) continue;
				if (data.customer[i].flg_inDepart) continue;
				ret++;
			}
			return ret;
		}

    public void SetNumCustomer() {
      // Counts discovered customers of this area whether or not they are inside; those with
      // regular_info 1 are also counted in num_regular.
      num_customer = 0;
      num_regular = 0;
      for (int i = 0; i < apdat_.customer.Length; ++i) {
        if (apdat_.customer[i].apartArea_id_ != id_) continue;
        if (!p_data.customer_find[i]) continue;
        num_customer++;
        if (apdat_.customer[i].regular_info == 1) {
          num_regular++;
        }
      }
    }

    //現状、天候による変調に影響し続けられる。
    public void SetAppearRate() {
      // Weighted rating: the building score is half popularity plus half business, and the total
      // is 0.6 × topic plus 0.6 × building. With topic 50, popularity 40 and business 60, the
      // building score is 50 and the total is 60. Because the weights sum to 1.2, the total can
      // exceed 100.
      PlayerData player = PlayerData.GetInstance();

      //マイデパートとしてのトピック
      appearRate_eva_departTopic = GameUtil.RateConvert(player.depart_topic, 0, 10000, 0, 100, true); //トピック点数に対しての評価
         
      //このエリアとしての底力、商業思考
      int appearRate_eva_tatemono = 0;
      appearRate_eva_business = player.business_value;
      //賑わいじょうたい。100Maxで乗算。
      int multi = GameUtil.RateConvert(step_business, 0, 100, 100, 150, true);
      // Business value is scaled by a multiplier given the range 100–150, then divided by 100: a
      // value of 80 with multiplier 150 gives 120.
      appearRate_eva_business = appearRate_eva_business * multi / 100;
         
      //このエリアとしての人気度。
      appearRate_eva_popular = GameUtil.RateConvert(PlayerData.depart_popularPoint, 0, player.GetFeverPoint(), 0, 100, true);
         
      appearRate_eva_tatemono = (int)(0.50f * appearRate_eva_popular + 0.50f * appearRate_eva_business);

      //総合評価
      appearRate_eva = (int)(0.60f * (float)appearRate_eva_departTopic + 0.60f * (float)appearRate_eva_tatemono);
         
      // The total rating is converted from 0–100 onto the range from base_appearRate_[0] to
      // base_appearRate_[1].
      int eva_rateApper = GameUtil.RateConvert(appearRate_eva, 0, 100, base_appearRate_[0], base_appearRate_[1], true);

      appearRate_weatherMulti = 1f;
      // Weather codes 3, 2 and 1 each give their own multiplier ends for step_rain 0 and 100; any
      // other code leaves the multiplier at 1.
      if (player.now_weather == 3) {
        appearRate_weatherMulti = GameUtil.RateConvert((float)step_rain, 0f, 100f, 2.5f, 1.3f, true);
      } else if (player.now_weather == 2) {
        appearRate_weatherMulti = GameUtil.RateConvert((float)step_rain, 0f, 100f, 2f, 1.2f, true);
      } else if (player.now_weather == 1) {
        appearRate_weatherMulti = GameUtil.RateConvert((float)step_rain, 0f, 100f, 1.5f, 1.1f, true);
      }

      // The result is truncated toward zero: 200 × 1.5 gives 300. A larger appear_rate means
      // Proc_appearCnt waits longer between spawns.
      appear_rate = (int)(eva_rateApper * appearRate_weatherMulti);
    }
		
		/// <summary>
		/// Writes the four block ids, then eight ints. Deserialize reads them back in exactly this
		/// order, so both methods must change together. The task list and base rates are not
		/// stored; they come again from Load and SetTaskData.
		/// </summary>
		public void Serialize(OutputStream os) {
			for (int i = 0; i < apart_img_id.Length; ++i) {
				StreamUtil.WriteInt(os, apart_img_id[i]);
			}
			
			StreamUtil.WriteInt(os, task_lv);
			StreamUtil.WriteInt(os, task_index);
			StreamUtil.WriteInt(os, task_state);
			StreamUtil.WriteInt(os, task_restCnt);
			StreamUtil.WriteInt(os, appear_cnt);
			StreamUtil.WriteInt(os, appear_rate);
			StreamUtil.WriteInt(os, step_rain);
			StreamUtil.WriteInt(os, step_business);
		}

		public void Deserialize(InputStream stream) {
			for (int i = 0; i < apart_img_id.Length; ++i) {
				apart_img_id[i] = StreamUtil.ReadInt(stream);
			}

			task_lv = StreamUtil.ReadInt(stream);
			task_index = StreamUtil.ReadInt(stream);
			task_state = StreamUtil.ReadInt(stream);
			task_restCnt = StreamUtil.ReadInt(stream);
			appear_cnt = StreamUtil.ReadInt(stream);
			appear_rate = StreamUtil.ReadInt(stream);
			step_rain = StreamUtil.ReadInt(stream);
			step_business = StreamUtil.ReadInt(stream);
		}
	}

} // namespace data_kasa

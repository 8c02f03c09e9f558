/*
 * Sets up and draws one sub-form whose contents depend on the value of type_. Init caches the
 * shared singletons and sets the soft-key labels. It then branches on type_ to build menu entries,
 * fill lists from AppData tables filtered by PlayerData flags, prepare text layouts and jump
 * animations, and show one-time talk forms guarded by event bits. When a list comes out empty,
 * some branches pop this form and push a dialog or talk form in its place. Draw reads formMan_,
 * which Init assigns, moves the form toward the centre of screens larger than 240, and hands the
 * actual painting to _draw.
 */
using java.lang;
using java.util;
using Config = cfg.MyConfig;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data_kasa;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Returns true in the normal case. Branches that replace this form return the result of
		/// Push instead, right after Pop has removed this form.
		/// </summary>
		public override bool Init()
		{
			base.Init();
			err_method = "init()";
			// These singleton references are cached in fields because the later branches and Draw
			// read them many times.
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			p_data = PlayerData.GetInstance();
			canvas_.DecideKeyState();
			jingle_ = -1;
			frame_ = 0;
			// softLabels_[type_] holds a pair of label ids for the left and right soft keys, and
			// both are looked up in AppData.softLabels_.
			int startId = softLabels_[type_][0];
			int endId = softLabels_[type_][1];
			// When the config flag is set and this form is a menu, the left label is replaced by
			// id 19 whatever the table says.
			if (Config.TRIAL_VERSION && IsMenu()) {
				startId = 19;
			}
			SetSoftLabel(AppData.softLabels_[startId], AppData.softLabels_[endId],
					null, null);
			// Menus are assembled with AddMenu, and some entries appear only once the matching
			// PlayerData.flg_game bit is set. For type 3, entry 1 appears only with the area-apart
			// bit, so the menu has five or six entries.
			if (type_ == 3) {
				menus_ = null;
				AddMenu(0, 1);
				if (BitUtil.Check(p_data.flg_game, PlayerData.GAME_OPEN_AREAAPART)) {
					AddMenu(1, 1);
				}
				AddMenu(2, 1);
				AddMenu(3, 1);
				AddMenu(4, 1);
				AddMenu(5, 1);
				// This call runs after the menu entries are added, so it sees the complete list.
				SetApartAreaProject_pp();
			} else if (type_ == 5) {
				AddMenu(15, 1);
				if (BitUtil.Check(p_data.flg_game, PlayerData.GAME_OPEN_BUYTENANT)) {
					AddMenu(6, 1);
				}
				if (BitUtil.Check(p_data.flg_game, PlayerData.GAME_OPEN_CLERK)) {
					AddMenu(7, 1);
				}
				AddMenu(8, 1);
				if (BitUtil.Check(p_data.flg_game, PlayerData.GAME_OPEN_SALE)) {
					AddMenu(9, 1);
				}
			} else if (type_ == 6) {
				AddMenu(13, 1);
				AddMenu(14, 1);
			} else if (type_ == 7) {
				AddMenu(10, 1);
				AddMenu(13, 1);
				AddMenu(14, 1);
				AddMenu(11, 1);
				AddMenu(12, 1);
			} else if (type_ == 8) {
				AddMenu(16, 1);
				AddMenu(17, 1);
				AddMenu(18, 1);
				AddMenu(19, 1);
				AddMenu(20, 1);
			} else if (type_ == 11) {
				// The manual text for page_ is laid out with a narrower box and tighter spacing
				// when Jp() is true. Otherwise the box is 186 wide, with line space 8 and font
				// size 10.
				textLay_ = new TextLayout();
				if (Jp()) {
					textLay_.SetSize(146.0F, 124.0F);
					textLay_.SetLineSpace(6);
				} else {
					textLay_.SetSize(186.0F, 124.0F);
					textLay_.SetLineSpace(8);
					textLay_.SetFontSize(10);
				}
				textLay_.SetColor(Graphics.GetColorOfRGB(TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2, TYPE_TENANT_INFO_2));
				textLay_.SetText(apdat_.manualTexts_[page_]);
				textLay_.Flush();
			} else if (type_ == 12) {
				InitDialog("ゲームセーブ中", "");
			} else {
				if (type_ == 13) {
				} else if (type_ == 15) {
					// The stored high score is read before SetClearPoint runs, so it keeps the
					// earlier value for comparison on this screen.
					clearPoint_highScore = apdat_.GetHighScore();
					p_data.SetClearPoint();
				} else if (type_ == 9) {
					// Slots 0 and 3 get one start height and slots 1 and 2 get the other. The same
					// four-slot pattern recurs in several branches below.
					SetParam_miniC(0, MC_INIT_PY1, 80000, 10);
					SetParam_miniC(1, MC_INIT_PY1_2, 80000, 10);
					SetParam_miniC(2, MC_INIT_PY1_2, 80000, 10);
					SetParam_miniC(3, MC_INIT_PY1, 80000, 10);
				} else if (type_ == 18) {
					AddMenu(21, 1);
					AddMenu(22, 1);
					AddMenu(23, 1);
				}
			}
			// Builds buildList_, a table of models grouped by ticket category, with each entry
			// holding {owned count, model id}. Models 0, 1, 3 and 4 are added first in that fixed
			// order, provided they appear in getModelOrder_v. The remaining models follow in list
			// order. The category is clamped to at least 0 and used as an index, so it must be
			// below 3.
			if (type_ == 19) {
				Vector[] tempV = new Vector[3];
				for (int i = 0; i < tempV.Length; i++) {
					tempV[i] = new Vector();
				}
				// The inner loop breaks on the first match, so each of these ids is added at most
				// once even if getModelOrder_v repeats it.
				int[] lab = new int[] { 0, 1, 3, 4 };
				for (int k = 0; k < lab.Length; k++) {
					for (int i = 0; i < p_data.getModelOrder_v.Size(); ++i) {
						JInteger model_id = (JInteger) p_data.getModelOrder_v
								.ElementAt(i);
						if (lab[k] == model_id.IntValue()) {
							data_kasa.ChipModel ticket = apdat_.chipModels_K_[model_id
									.IntValue()];
							int role_id = AppData.ClampMin(ticket.category_, 0);
							tempV[role_id].AddElement(model_id);
							break;
						}
					}
				}
				// This second pass skips the four ids above so that they are not added twice.
				for (int i = 0; i < p_data.getModelOrder_v.Size(); ++i) {
					JInteger model_id = (JInteger) p_data.getModelOrder_v
							.ElementAt(i);
					if (model_id.IntValue() == lab[0] || model_id.IntValue() == lab[1]
							|| model_id.IntValue() == lab[2]
							|| model_id.IntValue() == lab[3])
						continue;
					data_kasa.ChipModel ticket = apdat_.chipModels_K_[model_id
							.IntValue()];
					int role_id = AppData.ClampMin(ticket.category_, 0);
					tempV[role_id].AddElement(model_id);
				}
				// Category 0 reserves two extra leading slots, so its real entries start at index
				// 2 and the other categories start at index 0.
				buildList_ = new int[3][][];
				for (int j = 0; j < tempV.Length; j++) {
					int num = 0;
					if (j == 0) {
						num = 2;
					}
					buildList_[j] = new int[tempV[j].Size() + num][];
					for (int l = 0; l < tempV[j].Size(); l++) {
						int id = ((JInteger) tempV[j].ElementAt(l)).IntValue();
						buildList_[j][l + num] = new int[] {
								p_data.chipModel_haveNum[id], id };
					}
				}
				// The first real category-0 entry moves to slot 0, and slots 1 and 2 become the
				// markers {-1} and {-2}. For example, with models 0 and 1 in category 0 the result
				// is [{n0,0},{-1},{-2},{n1,1}]. Category 0 must hold at least one model, or index
				// 2 does not exist.
				buildList_[0][0] = buildList_[0][2];
				buildList_[0][1] = new int[] { -1 };
				buildList_[0][2] = new int[] { -2 };
				buildCategory_ = 0;
			} else if (type_ == 21) {
				select_ = 1;
			} else if (type_ == 22) {
				value1_ = apdat_.save_.ints[2];
				p_data.SetDapartData();
				p_data.SetDepartSharePoint();
			} else {
				if (type_ == 23) {
				} else if (type_ == TYPE_DEPART_POLICY_RANKUP) {
				} else if (type_ == TYPE_DEPART_POLICY_EVENT_T) {
					SetParam_miniC(0, MC_INIT_PY1, 80000, 10);
					SetParam_miniC(1, MC_INIT_PY1_2, 80000, 10);
					SetParam_miniC(2, MC_INIT_PY1_2, 80000, 10);
					SetParam_miniC(3, MC_INIT_PY1, 80000, 10);
				} else {
					if (type_ == 26) {
					} else if (type_ == TYPE_SPFLOOR_DICTIONARY
							|| type_ == TYPE_SPFLOOR_DICTIONARY_TBUY) {
						// The vector is cleared first, because Init can run again on the same form
						// and would otherwise append duplicates.
						if (spFloor_v.Size() > 0) {
							spFloor_v.RemoveAllElements();
						}
						PlayerData pDate = PlayerData.GetInstance();
						// Only special floors whose spFloor_numFind flag is set are listed, in
						// index order.
						for (int i = 0; i < pDate.spFloor_numFind.Length; ++i) {
							if (!pDate.spFloor_numFind[i])
								continue;
							spFloor_v.AddElement(apdat_.spFloor[i]);
						}
						data_kasa.SpFloor.SetDepartSpFloorBuild();
						pDate.flg_newMark = BitUtil.Off(pDate.flg_newMark,
								TYPE_TENANT_ALL);
						// The introductory talk is pushed only for the plain dictionary type and
						// only the first time. The flg_eventAct2 bit is set before the push, so it
						// never repeats.
						if (type_ == TYPE_SPFLOOR_DICTIONARY
								&& !BitUtil.Check(pDate.flg_eventAct2,
										TYPE_AREA_BATTLE)) {
							pDate.flg_eventAct2 = BitUtil.On(pDate.flg_eventAct2,
									TYPE_AREA_BATTLE);
							Push(MakeTalkForm(87, null));
						}
					} else if (type_ == TYPE_TENANT_INFO) {
						value1_ = apdat_.save_.ints[2];
					} else if (type_ == TYPE_TENANT_INFO_2) {
						Init_tenantBonusInfo();
						value1_ = apdat_.save_.ints[2];
					} else if (type_ == TYPE_TENANT_INFO_BUILD) {
						temp_model = apdat_.chipModels_K_[value1_];
					} else if (type_ == TYPE_TENANT_ALL) {
						if (tenant_v.Size() > 0) {
							tenant_v.RemoveAllElements();
						}
						TenantData data = null;
						// Tenants are gathered floor by floor from 0 to 19, so the list is sorted
						// by floor. A tenant whose parent floor falls outside that range is left
						// out.
						for (int f = 0; f < 20; f++) {
							for (int j = 0; j < p_data.tenantData_v.Size(); j++) {
								data = (TenantData) p_data.tenantData_v
										.ElementAt(j);
								if (f == data.parent.floor) {
									tenant_v.AddElement(data);
								}
							}
						}
						// With no tenants, this form removes itself and a message dialog takes its
						// place. CalNumDepartObj is then skipped.
						if (tenant_v.Size() == 0) {
							Pop();
							return Push(MakeDialog("現在デパート内に\n施設は存在しません。"));
						}
						p_data.CalNumDepartObj();
					} else if (type_ == TYPE_TENANT_INCOME) {
					} else if (type_ == TYPE_TENANT_LVUP) {
						tempAnime_cnt = 0;
						temp_model = apdat_.chipModels_K_[value1_];
						// The jump animation's third argument is half the span between the two
						// equipChange_animeTime values. For example, times of 10 and 30 give 10.
						tempAnime_jampObj = new game_kasa.JampObj(0,
								120000,
								(equipChange_animeTime[1] - equipChange_animeTime[0]) / 2,
								0);
					} else if (type_ == TYPE_TENANT_BONUS) {
						temp_paramArray = new int[6];
						for (int i = 0; i < temp_paramArray.Length; i++) {
							temp_paramArray[i] = 0;
						}
						temp_model = apdat_.chipModels_K_[value1_];
						// Only slot 5 is seeded from the tenant's bonus parameters; the other five
						// slots start at zero.
						temp_paramArray[5] = tenant.tenantData.tenant_bonusParam[5];
					} else if (type_ == TYPE_SKILL_ALL) {
						if (service_v.Size() > 0) {
							service_v.RemoveAllElements();
						}
						for (int i = 0; i < p_data.item_numFind.Length; ++i) {
							if (p_data.item_numFind[i]) {
								service_v.AddElement(apdat_.service[i]);
							}
						}
					} else if (type_ == TYPE_SKILL_EQUIP) {
					} else if (type_ == TYPE_SKILL_EQUIPCHANGE) {
						tempAnime_cnt = 0;
						tempAnime_jampObj = new game_kasa.JampObj(0,
								120000,
								(equipChange_animeTime[1] - equipChange_animeTime[0]) / 2,
								0);
					} else if (type_ == TYPE_SKILL_BUY_TOP) {
					} else if (type_ == 40) {
						if (service_v.Size() > 0) {
							service_v.RemoveAllElements();
						}
						for (int i = 0; i < p_data.item_store.Length; ++i) {
							if (p_data.item_store[i]) {
								service_v.AddElement(apdat_.service[i]);
							}
						}
						if (service_v.Size() == 0) {
							Push(MakeDialog("販売できるものがありません"));
							Pop();
						}
					} else if (type_ == TYPE_SKILL_BUY_TENANT) {
						// Opening this list clears bit 2 of the new-item mark.
						p_data.flg_newMark = BitUtil.Off(p_data.flg_newMark,
								2);
						if (model_v.Size() > 0) {
							model_v.RemoveAllElements();
						}
						// A model is offered if it is not yet found and is either flagged in
						// store, or has a store level other than -1 that is at or below the
						// department level. For example, at depart_lv 3 an unfound model with
						// store_lv_ 2 is listed, while one with store_lv_ -1 is not.
						for (int i = 0; i < p_data.chipModel_store.Length; ++i) {
							if (p_data.chipModel_store[i]
									&& !p_data.chipModel_find[i]) {
								model_v.AddElement(apdat_.chipModels_K_[i]);
							} else if (apdat_.chipModels_K_[i].store_lv_ <= p_data.depart_lv
									&& apdat_.chipModels_K_[i].store_lv_ != -1
									&& !p_data.chipModel_find[i]) {
								model_v.AddElement(apdat_.chipModels_K_[i]);
							}
						}
						// At department level 5 an empty list pops this form and returns the
						// result of pushing talk 116. Below level 5, talk 11 is shown and the form
						// is popped instead.
						if (model_v.Size() == 0 && p_data.depart_lv == 5) {
							Pop();
							return Push(MakeTalkForm(116,
									null));
						}
						if (model_v.Size() == 0) {
							Push(MakeTalkForm(11, null));
							Pop();
						} else {
							// When value1_ is not 1, a talk form is shown. The bonus talk plays
							// the first time and sets its event bit; later visits show talk 9.
							if (value1_ != 1) {
								if (!BitUtil.Check(p_data.flg_eventAct,
										67108864)) {
									p_data.flg_eventAct = BitUtil
											.On(p_data.flg_eventAct,
													67108864);
									Push(MakeTalkForm(
											TYPE_EVENT_NEWREGULAR_BONUS, null));
								} else {
									Push(MakeTalkForm(9, null));
								}
							}
						}
					} else if (type_ == TYPE_SKILL_BUY_SECRET) {
						if (service_v.Size() > 0) {
							service_v.RemoveAllElements();
						}
						// Special floors pass the same store test as models above: flagged in
						// store, or at or below the department level with a store level other than
						// -1, and in both cases not yet found.
						for (int i = 0; i < apdat_.spFloor.Length; ++i) {
							if (p_data.spFloor_store[i]
									&& !p_data.spFloor_numFind[i]) {
								service_v.AddElement(apdat_.spFloor[i]);
							} else if (apdat_.spFloor[i].store_lv_ <= p_data.depart_lv
									&& apdat_.spFloor[i].store_lv_ != -1
									&& !p_data.spFloor_numFind[i]) {
								service_v.AddElement(apdat_.spFloor[i]);
							}
						}
						if (service_v.Size() == 0) {
							Pop();
						} else {
							Push(MakeTalkForm(6, null));
						}
					} else if (type_ == TYPE_SKILL_SELL) {
						if (service_v.Size() > 0) {
							service_v.RemoveAllElements();
						}
						// Lists every service with a positive held count. If none exists, the form
						// pops and shows a dialog.
						for (int i = 0; i < p_data.item_numHave.Length; ++i) {
							if (p_data.item_numHave[i] > 0) {
								service_v.AddElement(apdat_.service[i]);
							}
						}
						if (service_v.Size() == 0) {
							Pop();
							Push(MakeDialog("所持ｽｷﾙがありません"));
						}
					} else if (type_ == TYPE_SKILL_GET) {
					} else if (type_ == TYPE_SERVICE_INTRODUCE
							|| type_ == TYPE_SERVICE_INTRODUCE2) {
					} else if (type_ == TYPE_SERVICE_ONOFF) {
						SetSoftLabel_serviceOnOff(tenant.tenantData, 0);
					} else if (type_ == 48) {
						tempAnime_cnt = 0;
						tempAnime_jampObj = new game_kasa.JampObj(0,
								120000,
								(equipChange_animeTime[1] - equipChange_animeTime[0]) / 2,
								0);
						service_change = apdat_.service[value1_];
					} else if (type_ == TYPE_SERVICE_DEVELOP) {
						tempAnime_cnt = 0;
						service_change = apdat_.service[value1_];
						p_data.flg_serviceDevelopSccess = false;
						// The success flag is decided here, when the form opens. The roll must
						// fall below twice the introduce rate, so a rate of 30 gives a threshold
						// of 60.
						int rate = GetRateServiceIntroduce(service_change,
								tenant.tenantData);
						if (game_kasa.GameUtil.Random(100) < rate
								* 2) {
							p_data.flg_serviceDevelopSccess = true;
						}
						// When this static flag equals 1, development succeeds whatever the roll
						// was.
						if (data_kasa.TenantData.FLG_SERVICE_DEVELOP == 1) {
							p_data.flg_serviceDevelopSccess = true;
						}
					} else if (type_ == TYPE_CUSTOMER_LIST) {
						CreateCustomerList(0);
					} else if (type_ == TYPE_CUSTOMER_APART_LIST) {
						// Lists customers of the chosen area who are already found, in table
						// order.
						apart_area = apdat_.apart_area[value1_];
						if (customer_v.Size() > 0) {
							customer_v.RemoveAllElements();
						}
						for (int i = 0; i < apdat_.customer.Length; ++i) {
							if (apdat_.customer[i].apartArea_id_ != apart_area.id_)
								continue;
							if (!p_data.customer_find[i])
								continue;
							customer_v.AddElement(apdat_.customer[i]);
						}
					} else if (type_ == TYPE_CUSTOMER_REGULAR_INFO) {
						customer_select = apdat_.customer[value1_];
					} else if (type_ == TYPE_CUSTOMER_REGULAR_INFO_DEPART) {
						customer_select = apdat_.customer[value1_];
					} else if (type_ == TYPE_CUSTOMER_ITIGEN_INFO
							|| type_ == TYPE_CUSTOMER_ITIGEN_INFO_DEPART) {
						customer_select = apdat_.customer[value1_];
						// The hint is split on tab characters into pages, and textIdx_ tracks
						// which page the layout is showing, starting at the first.
						textAry_ = kairo.unity.util.StringUtil.Split(
								customer_select.toRegular_hint, "\t");
						textIdx_ = 0;
						textLay_ = new TextLayout();
						textLay_.SetSize(180, 60);
						textLay_.SetSpeed(3000);
						textLay_.SetColor(Graphics.GetColorOfRGB(TYPE_SKILL_EQUIP, TYPE_TENANT_BONUS, TYPE_CUSTOMER_ITIGEN_INFO));
						textLay_.SetLineSpace(6);
						textLay_.SetText(textAry_[textIdx_]);
					} else if (type_ == TYPE_AREA_TOP) {
						p_data.SetDapartData();
						// Each area must refresh its customer count before the counts are summed
						// into depart_userNum, or the total would use stale numbers.
						for (int i = 0; i < apdat_.apart_area.Length; ++i) {
							apdat_.apart_area[i].SetNumCustomer();
						}
						p_data.depart_userNum = 0;
						for (int i = 0; i < apdat_.apart_area.Length; ++i) {
							p_data.depart_userNum += apdat_.apart_area[i].num_customer;
						}
						SetAreaPosData();
						page_ = AREA_CAMERA_GOAL_INDEX;
						AREA_CAMERA_PX = AREAAPART_CX[AREA_CAMERA_GOAL_INDEX];
					} else if (type_ == TYPE_AREA_TOP2) {
						p_data.SetDapartData();
						for (int i = 0; i < apdat_.apart_area.Length; ++i) {
							apdat_.apart_area[i].SetNumCustomer();
						}
						SetAreaPosData();
						page_ = AREA_CAMERA_GOAL_INDEX;
						AREA_CAMERA_PX = AREAAPART_CX[AREA_CAMERA_GOAL_INDEX];
						AREA_CAMERA_PX = AREA_CX[AREA_CAMERA_GOAL_INDEX];
						AREA_CAMERA_CNT = 0;
						AREA_CAMERA_VX = 0;
						AREA_CAMERA_AX = 0;
						if (!BitUtil.Check(p_data.flg_eventAct,
								TYPE_AREA_BATTLE)) {
							p_data.flg_eventAct = BitUtil
									.On(p_data.flg_eventAct,
											TYPE_AREA_BATTLE);
							Push(MakeTalkForm(TYPE_CUSTOMER_ITIGEN_INFO, null));
						}
						SetNextComeCustoemr(page_);
						p_data.flg_newMark = BitUtil.Off(p_data.flg_newMark,
								1);
					} else if (type_ == TYPE_AREA_ATTRACT) {
						SetParam_miniC(0, MC_INIT_PY2, 80000, 10);
						SetParam_miniC(1, MC_INIT_PY2_2, 80000, 10);
						SetParam_miniC(2, MC_INIT_PY2_2, 80000, 10);
						SetParam_miniC(3, MC_INIT_PY2, 80000, 10);
					} else {
						if (type_ == TYPE_AREA_INVEST_INFO) {
						} else if (type_ == 60) {
						} else if (type_ == TYPE_AREA_INVEST_SALE) {
						} else if (type_ == TYPE_AREA_LVUP) {
							SetParam_miniC(0, MC_INIT_PY1, 80000, 10);
							SetParam_miniC(1, MC_INIT_PY1_2, 80000, 10);
							SetParam_miniC(2, MC_INIT_PY1_2, 80000, 10);
							SetParam_miniC(3, MC_INIT_PY1, 80000, 10);
						} else if (type_ == TYPE_AREA_CONST_SELECT) {
						} else if (type_ == TYPE_AREA_BATTLE) {
						} else if (type_ == TYPE_AREA_RIVAL_INFO) {
							p_data.SetDepartSharePoint();
						} else if (type_ == TYPE_CLERK_MANAGER) {
							// Copies the current clerk ids before any change, so the old
							// assignment is still available afterwards.
							for (int i = 0; i < p_data.temp_oldClerkId.Length; ++i) {
								p_data.temp_oldClerkId[i] = p_data.clerk_id[i];
							}
							for (int i = 0; i < temp_flgSetClerk.Length; ++i) {
								temp_flgSetClerk[i] = false;
							}
							// Clerk slots unlock by floor count. Slot 0 needs now_FNum of at least
							// 9, slot 1 at least 5, slot 2 is always open, and slot 3 needs a
							// basement floor. For example, now_FNum 6 with now_BFNum 0 opens slots
							// 1 and 2.
							if (data_kasa.PlayerData.now_FNum >= 9) {
								temp_flgSetClerk[0] = true;
							}
							if (data_kasa.PlayerData.now_FNum >= 5) {
								temp_flgSetClerk[1] = true;
							}
							temp_flgSetClerk[2] = true;
							if (data_kasa.PlayerData.now_BFNum >= 1) {
								temp_flgSetClerk[3] = true;
							}
							if (!BitUtil.Check(p_data.flg_eventAct,
									32768)) {
								p_data.flg_eventAct = BitUtil.On(
										p_data.flg_eventAct,
										32768);
								Push(MakeTalkForm(TYPE_AREA_LVUP, null));
							}
							p_data.flg_newMark = BitUtil.Off(p_data.flg_newMark,
									4);
						} else if (type_ == TYPE_CLERK_SELECT_INFO) {
							if (clerk_v.Size() > 0) {
								clerk_v.RemoveAllElements();
							}
							// A clerk is a candidate if already found or if the department level
							// has reached appear_lv_.
							for (int i = 0; i < apdat_.clerk.Length; ++i) {
								data_kasa.Clerk target = apdat_.clerk[i];
								if (!p_data.clerk_find[i]) {
									if (p_data.depart_lv < target.appear_lv_)
										continue;
								}
								// When the search runs to the end without a break, j equals the
								// length, meaning the clerk is not already assigned. Only then is
								// the clerk listed.
								int j = 0;
								for (j = 0; j < p_data.clerk_id.Length; ++j) {
									if (p_data.clerk_id[j] == apdat_.clerk[i].id_)
										break;
								}
								if (j != p_data.clerk_id.Length)
									continue;
								clerk_v.AddElement(apdat_.clerk[i]);
							}
							// With no candidates, the form pops itself and returns the result of
							// pushing the dialog. The event bit and the talk below are then
							// skipped.
							if (clerk_v.Size() == 0) {
								Pop();
								return Push(MakeDialog("雇える店員がいません。"));
							}
							p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct,
									PlayerData.EVENT_ACT_INIT_CLERK_SELECT);
							Push(MakeTalkForm(TYPE_EVENT_NEWREGULAR,
									clerk_v.Size().ToString()));
						} else {
							if (type_ == TYPE_CLERK_INFO
									|| type_ == TYPE_CLERK_INFO_DEPART) {
							} else if (type_ == TYPE_SALE_RESULT) {
								tempAnime_cnt = 0;
								int temp = 0;
								for (int i = 0; i < 12; ++i) {
									temp += tenant_data.report_month_plus[0][i];
								}
								// The current rank is saved as the previous rank before it is
								// recomputed, so the result screen can compare the two.
								p_data.pri_departRank = p_data.now_departRank;
								p_data.now_departRank = p_data
										.GetDepartRanking(tenant_data);
							} else if (type_ == TYPE_SALE_RESULT_RANKUP) {
								tempAnime_cnt = 0;
							} else if (type_ == TYPE_ADVERTISE) {
								if (!BitUtil.Check(p_data.flg_eventAct2,
										16)) {
									p_data.flg_eventAct2 = BitUtil.On(
											p_data.flg_eventAct2,
											16);
									Push(MakeTalkForm(85, null));
								}
								p_data.flg_newMark = BitUtil.Off(p_data.flg_newMark,
										8);
							} else if (type_ == TYPE_EVENT_EXPAND) {
								SetParam_miniC(0, MC_INIT_PY1, 80000, 10);
								SetParam_miniC(1, MC_INIT_PY1_2, 80000, 10);
								SetParam_miniC(2, MC_INIT_PY1_2, 80000, 10);
								SetParam_miniC(3, MC_INIT_PY1, 80000, 10);
							} else if (type_ == TYPE_EVENT_NEWCUSTOMER) {
								apart_area = apdat_.apart_area[value1_];
							} else if (type_ == TYPE_EVENT_NEWREGULAR) {
								customer_select = apdat_.customer[value1_];
								SetParam_miniC(0, MC_INIT_PY1, 80000, 10);
								SetParam_miniC(1, MC_INIT_PY1_2, 80000, 10);
								SetParam_miniC(2, MC_INIT_PY1_2, 80000, 10);
								SetParam_miniC(3, MC_INIT_PY1, 80000, 10);
							} else if (type_ == TYPE_EVENT_NEWREGULAR_BONUS) {
								customer_select = apdat_.customer[value1_];
								SetParam_miniC(0, MC_INIT_PY1, 80000, 10);
								SetParam_miniC(1, MC_INIT_PY1_2, 80000, 10);
								SetParam_miniC(2, MC_INIT_PY1_2, 80000, 10);
								SetParam_miniC(3, MC_INIT_PY1, 80000, 10);
							} else if (type_ == TYPE_EVENT_RIVALAPPEAR
									|| type_ == TYPE_EVENT_RIVALESCAPE) {
								// The area view opens on page 1 with the camera placed at that
								// page's x and its counter, speed and acceleration reset to zero.
								p_data.SetDepartSharePoint();
								SetAreaPosData();
								page_ = 1;
								AREA_CAMERA_PX = AREA_CX[page_];
								AREA_CAMERA_CNT = 0;
								AREA_CAMERA_VX = 0;
								AREA_CAMERA_AX = 0;
							} else {
								if (type_ == TYPE_EVENT_DEPART_RANKUP) {
								} else if (type_ == TYPE_EVENT_PROJECT_WEATHER
										|| type_ == TYPE_EVENT_PROJECT_BUSINESS) {
									SetParam_miniC(0, MC_INIT_PY1, 80000, 10);
									SetParam_miniC(1, MC_INIT_PY1_2, 80000, 10);
									SetParam_miniC(2, MC_INIT_PY1_2, 80000, 10);
									SetParam_miniC(3, MC_INIT_PY1, 80000, 10);
								} else if (type_ == TYPE_MONTH_RANKUP) {
									// This call receives 0 together with the saved value at index
									// 2, the same value other branches copy into value1_.
									p_data.Ch_monthRankUp(0,
											apdat_.save_.ints[2]);
								} else if (type_ == TYPE_TWITTED) {
									// A value1_ of 1 shows the capture prompt in the current
									// language. Otherwise Japanese gets a yes/no dialog, while
									// other languages skip the dialog entirely.
									if (value1_ == 1) {
										string mes = "画面を撮影してシェアでお店を\n入手できます。撮影しますか";
										if (!Language.Japanese()) {
											mes = "Let's Take a screenshot of the game and share it to your friends to get the special shops.";
										}
										dialog_ = MakeDialog(mes, BUTTONSTR_HAI_IIE,
												1);
									} else {
										if (Language.Japanese()) {
											dialog_ = MakeDialog(
													"あなたのデパートを\n友達に自慢しよう!",
													BUTTONSTR_HAI_IIE, 1);
										} else {
											// Non-Japanese play closes every sub-form, saves, and
											// enters capture mode with value1_. It sets value2_ to
											// 1 and returns before the dialog push below.
											apdat_.PopAllSubForms();
											apdat_.SaveGame(true);
											apdat_.frmTest_
													.CaptureMode(value1_);
											value2_ = 1;
											return true;
										}
									}
									// Both dialog paths above reach this push; the non-Japanese
									// capture path returned earlier.
									Push(dialog_);
								}
							}
						}
					}
				}
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			int px = x_;
			int py = y_;
			// The layout assumes a 240-pixel area. Only larger views are offset, and menus never
			// are.
			if (view_.GetGameWidth() > 240
					|| view_.GetGameHeight() > 240) {
				FormBase fb0 = formMan_.GetForm(0);
				int topId = fb0.GetId();
				if (IsMenu()) {
				} else {
					// When the bottom form's id is 1 and the view is taller than 240, the form
					// only moves down 40 and is not centred.
					if (topId == 1 && view_.GetGameHeight() > 240) {
						py += 40;
					} else if (type_ == 10) {
						// Centres the 240 area. For example, a 320x480 view moves the form 40
						// right and 120 down.
						px += (view_.GetGameWidth() - 240) / 2;
						py += (view_.GetGameHeight() - 240) / 2;
						// If a 235-pixel-high form would reach the bottom edge, py is recomputed
						// as half of the height minus 238. For a height of 400 that gives 81 and
						// ignores y_.
						if (py + 235 >= view_.GetGameHeight()) {
							py = (view_.GetGameHeight() - 238)
									/ 2;
						}
					} else {
						px += (view_.GetGameWidth() - 240) / 2;
						py += (view_.GetGameHeight() - 240) / 2;
					}
				}
			}
			FormBase nowform = formMan_.GetTopForm();
			g.SetOrigin(px, py);
			// The finally block restores the origin to 0,0 even if _draw throws, so later drawing
			// is not shifted.
			try {
				_draw(g);
			} finally {
				g.SetOrigin(0, 0);
				// Within 500 ms of touchInvalidTime_, the view's touch components are cleared on
				// every frame. A value of 0 disables this.
				if (touchInvalidTime_ != 0L
						&& JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500L) {
					surface.GameView.GetInstance().ClearTouchComponent();
				}
			}
		}
	}
}

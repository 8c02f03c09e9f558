/*
 * Runs one frame of input handling for a sub-form, picking one branch by type_ and leaving every
 * other type untouched. Each branch reads cursor keys with CheckKeyRepeat, reads confirm with
 * CheckKeyPulse (or the debug menu key) and reads soft labels through apdat_. It then moves
 * select_, scrollValue_, page_ or the frame counters, and changes player data in p_data and game
 * data in apdat_. Screens form a stack: this.Push or fm.Push opens a dialog, talk form or child
 * SubForm, and Pop or fm.Pop closes one. Several branches store a pushed dialog in dialog_ and
 * read its result_ at the top of a later call, so the push must happen first and the check must
 * follow on a later frame. The method returns true unless a branch returns the result of a Push or
 * Pop.
 */
using game_kasa;
using System;
using java.lang;
using java.io;
using java.util;
using UnityEngine;
using Camera = game_kasa.Camera;

using data_kasa;
using kairo.unity.util;
using kairo.unity.form;
using Config = cfg.MyConfig;
using main;
using surface;
using kairo.unity;

namespace form {
	public partial class SubForm : MyFormBase {
		
		//############################################################//
		//[Method]サブフォームアップデート作成（アプリ依存ver）
		//############################################################//
		private bool Update2() {
			// Fetched once per call. Branches that close this screen with fm.Pop() go through this
			// singleton, while others call this.Pop().
			FormManager fm = FormManager.GetInstance();
			// Tenant purchase list. model_v holds ChipModel items, select_ is the cursor index,
			// and scrollValue_ is the top row of a four-row window.
			if (type_ == TYPE_SKILL_BUY_TENANT) {
				//----------------------------
				// 定数
				//----------------------------
				//[変]表示数
				int list_size = 3;
				// list_size is the highest index the cursor may reach, never below 3, so the
				// cursor spans four rows even when fewer items exist. For example, 6 items give 5
				// and 2 items keep 3. Rows without an item are skipped by the select_ <
				// model_v.Size() checks below.
				int disp_num = 4;
				if (model_v.Size ()-1 > list_size) {
					list_size = model_v.Size ()-1;
				}
				
				//----------------------------
				// 入力処理
				//----------------------------
				
				//---上へ
				if (canvas_.CheckKeyRepeat(BUTTON_UP)) {
					// No bound check here; a value of -1 is wrapped by the end-of-list block
					// further down.
					select_ --;
				}
				//---下へ
				if (canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
					select_ ++;
					
				}
				//---右へ
				if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)) {
					// scroll_max is the highest top row that still fills the window; list_size 9
					// with disp_num 4 gives 6.
					int scroll_max = list_size - (disp_num - 1);
					select_ += disp_num;
					scrollValue_ += disp_num;
					// Paging jumps both values by 4, and this loop then pulls them back together
					// so the cursor keeps its offset inside the window. With list_size 9, select_
					// 5 and scroll 3: the jump gives 9 and 7, and one pass of the loop gives 8 and
					// 6.
					while (scrollValue_ > scroll_max) {
						select_ --;
						scrollValue_ --;
					}
					
				}
				//---左へ
				if (canvas_.CheckKeyRepeat(BUTTON_LEFT)) {
					select_ -= disp_num;
					scrollValue_ -= disp_num;
					// Mirror of the right page: with select_ 2 and scroll 1, the jump gives -2 and
					// -3, and three passes of the loop restore 1 and 0.
					while (scrollValue_ < 0){
						select_ ++;
						scrollValue_ ++;
					}
				}
				//---上下端
				if (select_ == -1) {
					// Wrapping up from row 0 lands on the last index. list_size % list_size is 0,
					// so scroll becomes 0 here, and the visibility check below then raises it to
					// list_size - 3.
					select_ = list_size;
					scrollValue_ = select_%list_size;
				}
				else if (select_ == list_size+1) {
					// Moving down past the last index wraps to the first row and resets the window
					// to the top.
					scrollValue_ = 0;
					select_ = 0;
				}
				int true_index = select_;
                // Keeps the cursor inside the window: if the cursor is below it, the window is
                // bottom-aligned; if above, it is top-aligned. For example, select_ 7 with scroll
                // 2 is at or past 6, so scroll becomes 4.
                if (true_index >= scrollValue_ + disp_num){
					scrollValue_ = true_index - (disp_num - 1);
				}
				if (true_index < scrollValue_) {
					scrollValue_ = true_index;
				}
				
				//---決定ボタン
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) { //買い物！
					//見つかってないかﾁｪｯｸ
					if (select_ < model_v.Size()) {
						// The cast relies on every element of model_v being a ChipModel.
						data_kasa.ChipModel chip_model = (data_kasa.ChipModel)model_v.ElementAt(select_);
						
						//すでに共同店舗を購入しているかチェック
						bool is_shareBlock = false;
                        // Scans the whole table without breaking out early; the flag ends true if
                        // any entry matches the item id.
                        for (int i = 0; i < AppData.shareBlockTenantID.Length; i++) {
						    if (AppData.shareBlockTenantID[i] == chip_model.id_) {
						        is_shareBlock = true;
							}
						}
						//購入した場合
						if (is_shareBlock) { //共同店舗なら進行度で変更
							// While save slot ints[16] is 0, the branch only pushes share window 1
							// and returns. The item stays listed and no hearts are spent.
							if (apdat_.sysSave_.ints[16] == 0) { //ゲーム開始初日は購入不可
								return this.Push(MakeShareWindow(1));
							}
							else {
								// A shared tenant is bought without spending hearts: the event
								// form for the item id is pushed and the item leaves the list.
								SubForm new_sub = new SubForm(TYPE_DEPART_POLICY_EVENT_T, chip_model.id_);
								this.Push(new_sub);
								// After removal, select_ can equal the new size; the select_ <
								// model_v.Size() guard then ignores confirm until the cursor
								// moves.
								model_v.RemoveElement(chip_model);       //リストから商品削除
								
								//終了判定---------
								if (model_v.Size () == 0) {
									// The last item was bought: talk 10 is pushed, and Pop's
									// result closes this list.
									this.Push(MakeTalkForm(10)); //終了
									return Pop();
								}
							}
						}
						else if (p_data.num_heart >= chip_model.buy_price_) {
							SubForm new_sub = new SubForm(TYPE_DEPART_POLICY_EVENT_T, chip_model.id_);
							this.Push(new_sub);
							
							// Hearts are deducted in the same frame, after the event form is
							// pushed.
							p_data.SubHeart(chip_model.buy_price_);
							
							model_v.RemoveElement(chip_model);       //リストから商品削除
							
							//終了判定---------
							if (model_v.Size () == 0) {
								this.Push(MakeTalkForm(10)); //終了
								return Pop();
							}
						}
						else {
							// Not enough hearts: a dialog is pushed and nothing else changes.
							return this.Push(MakeDialog("ハートが足りません"));
						}
					}
				}
				
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) { //もどる
					// This list closes first, and the one-time talk below is pushed afterwards.
					fm.Pop();
					
					//情報提供
					if (!BitUtil.Check(p_data.flg_eventAct, 0x0100)) {
						// Bit 0x0100 of flg_eventAct is set before the talk is pushed, so this
						// talk appears only once. Bit 0x02 of flg_newMark is also turned on.
						p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 0x0100);
						this.Push(MakeTalkForm(TYPE_AREA_TOP));
						p_data.flg_newMark = BitUtil.On(p_data.flg_newMark, 0x02);
					}
				}
				//---詳細ボタンキー
				else if (apdat_.IsPushSoftLabel(TYPE_CUSTOMER_REGULAR_INFO)) {
					//見つかってないかﾁｪｯｸ
					if (select_ < model_v.Size()) {
						// Opens the detail form for the item id. The list and the hearts are left
						// unchanged.
						data_kasa.ChipModel chip_model = (data_kasa.ChipModel)model_v.ElementAt(select_);
						
						//----詳細閲覧へ
						return this.Push(new SubForm(TYPE_TENANT_INFO_BUILD,chip_model.id_)); 
					}
				}
			}	
			else if (type_ == TYPE_SKILL_BUY_SECRET) {
                // Secret purchase list. buy_limit is the height of the five-row window.
                int buy_limit = 5;
                //チェック結果
				if (dialog_ != null) {
					// dialog_ is the yes/no dialog pushed by cancel below. Result 0 sets the flag,
					// pushes talk 7 and closes the list; any other result clears dialog_ so it is
					// not read again on the next frame.
					int result = dialog_.result_;
					if (result == 0) {
						//フラグON
						this.p_data.flg_newMark = BitUtil.On(this.p_data.flg_newMark, TYPE_TENANT_ALL);
						this.Push(MakeTalkForm(7));
						return this.Pop();
					}
					// Clearing dialog_ lets the list take input again on this same frame.
					this.dialog_ = null;
				}

				//----------------------------
				// 定数
				//----------------------------
				//[変]表示数
                int list_size = buy_limit-1; 
				// The two checks together always leave list_size equal to service_v.Size()-1: 8
				// items give 7, 3 items give 2, and 5 items keep 4.
				if ((service_v.Size ()-1 > (buy_limit-1))) {
					list_size = service_v.Size ()-1;
				}
				if ((service_v.Size()-1 < (buy_limit-1))) {
					list_size = service_v.Size()-1;
				}
				
				//----------------------------
				// 入力処理
				//----------------------------
				
				//---上へ
				if (canvas_.CheckKeyRepeat(BUTTON_UP)) {
					select_ --;
				}
				//---下へ
				if (canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
					select_ ++;
				}
				// Writes the cursor and the bound to the log on every frame.
				Log.Info(" select : " + select_,null);
				Log.Info(" max : " + list_size,null);
				//---上下端
				if (select_ == -1) {
					// Unlike the other lists, only select_ is set here; the visibility check below
					// moves the window to the bottom.
					select_ = list_size;
				}
				else if (select_ == list_size+1) {
					scrollValue_ = 0;
					select_ = 0;
				}
				int true_index2 = select_;
				// Same window clamp with five rows: select_ 6 with scroll 0 gives scroll 2.
				if (true_index2 >= scrollValue_ + buy_limit) {
					scrollValue_ = true_index2 - (buy_limit - 1);
				}
				if (true_index2 < scrollValue_) {
					scrollValue_ = true_index2;
				}
				
				//---決定ボタン
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) { //買い物！
					//見つかってないかﾁｪｯｸ
					if (select_ < service_v.Size()) {
						// The cast relies on every element of service_v being a SpFloor.
						SpFloor sp_floor = (SpFloor)service_v.ElementAt(select_);
						//お金あるかチェック
						if (apdat_.save_.lngs[0] >= sp_floor.buy_price_) {
							// The cursor returns to row 0 before the item is removed. Since
							// scrollValue_ is not reset, the clamp on the next frame pulls the
							// window back to the top.
							select_ = 0;
							// Four forms are pushed in this order: a purchase dialog with the
							// floor name, talk 92, the floor dictionary form for the floor id, and
							// talk 93.
							string str = StringUtil.Replace(LT("<0>を購入しました!"),java.lang.JString.ValueOf(sp_floor.name_));
							this.Push(MakeDialog(str));

							this.Push(MakeTalkForm(92, sp_floor.name_));
							//フロアを開放
							SubForm new_sub = new SubForm(TYPE_SPFLOOR_DICTIONARY_TBUY, sp_floor.id_);
							this.Push(new_sub);
							this.Push(MakeTalkForm(93));


							// value1_ counts purchases made while this list is open; the check
							// below ends the visit after two.
							value1_ ++;
							// Marks the floor as found, takes its price from money, and records
							// the amount in report category 4.
							p_data.spFloor_numFind[sp_floor.id_] = true;
							apdat_.SubMoney(sp_floor.buy_price_);
							p_data.AddReportMonthMinus(sp_floor.buy_price_, 4, false);
							// Removal comes after the bookkeeping, so the emptiness test below
							// sees the new size.
							service_v.RemoveElement(sp_floor);       //リストから商品削除
							
							//終了判定---------
							if (service_v.Size () == 0) {
								this.Push(MakeTalkForm(10)); //終了
								return Pop();
							}
							//２回取引後
							if (value1_ >= 2) {
								// After the second purchase, talk 8 and talk 7 are pushed and the
								// list closes.
								this.Push(MakeTalkForm(8));
								this.Push(MakeTalkForm(7));
								return Pop();
							}
							
							
						}
						else {
							// Not enough money: a dialog is pushed and nothing else changes.
							return this.Push(MakeDialog("お金が足りません"));
						}
					}	
				}
				
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					//フラグON
					dialog_ = MakeDialog("取引を終了しますか", BUTTONSTR_HAI_IIE);
					// The dialog is kept in dialog_ so the block at the top of this branch reads
					// its answer on a later frame.
					return this.Push(dialog_);
				}
			}
			else if (type_ == TYPE_SKILL_SELL) {
				//----------------------------
				// 定数
				//----------------------------
				//[変]表示数
				int disp_num = 6;
				// Sell list with a six-row window. list_size is at least 5 and grows to the last
				// item index.
				int list_size = disp_num - 1;
				if (service_v.Size ()-1 > list_size) {
					list_size = service_v.Size ()-1;
				}
				
				//----------------------------
				// 入力処理
				//----------------------------
				
				//---上へ
				if (canvas_.CheckKeyRepeat(BUTTON_UP)) {
					select_ --;
				}
				//---下へ
				if (canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
					select_ ++;
				}
				//---右へ
				if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)) {
					// Same paging as the tenant list: the jump is 6 rows, pulled back until the
					// window fits within list_size.
					int scroll_max = list_size - (disp_num - 1);
					select_ += disp_num;
					scrollValue_ += disp_num;
					while (scrollValue_ > scroll_max) {
						select_ --;
						scrollValue_ --;
					}
				}
				//---左へ
				if (canvas_.CheckKeyRepeat(BUTTON_LEFT)) {
					select_ -= disp_num;
					scrollValue_ -= disp_num;
					while (scrollValue_ < 0){
						select_ ++;
						scrollValue_ ++;
					}
				}
				//---上下端
				if (select_ == -1) {
					select_ = list_size;
					// list_size is at least 5, so the modulo is 0; the clamp below then moves the
					// window to the bottom.
					scrollValue_ = select_%list_size;
				}
				else if (select_ == list_size+1) {
					scrollValue_ = 0;
					select_ = 0;
				}
				int true_index3 = select_;
				// Keeps the cursor within the six visible rows.
				if (true_index3 >= scrollValue_ + disp_num) {
					scrollValue_ = true_index3 - (disp_num - 1);
				}
				if (true_index3 < scrollValue_) {
					scrollValue_ = true_index3;
				}
				
				//---売却ボタン
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) { 
					//見つかってないかﾁｪｯｸ
					if (((select_ < service_v.Size())) && ((select_ < service_v.Size()))) {
						// The cast relies on every element of service_v being a Service.
						Service service = (Service)service_v.ElementAt(select_);
						//ダイアログ
						string str = StringUtil.Replace(LT("<0>を売却しました"),java.lang.JString.ValueOf(service.name_));
						// The sale dialog is pushed before the count changes.
						this.Push(MakeDialog(str));
						//処理
						p_data.item_numHave[service.id_] --;
						// The owned count drops by one, and the entry leaves the list only when
						// the count reaches 0 or less. An item owned twice therefore stays listed
						// after one sale.
						if (p_data.item_numHave[service.id_] <= 0) {
							service_v.RemoveElement(service);       //リストから商品削除
							//終了判定---------
							if (service_v.Size () == 0) {
								// No item is left: a dialog is pushed and the list closes.
								this.Push(MakeDialog("所持ｽｷﾙがありません"));
								//終了---------
								return Pop();
							}
						}
					}	
				}
				
				//---詳細ボタンキー
				else if (apdat_.IsPushSoftLabel(TYPE_CUSTOMER_APART_LIST)) {
					//見つかってないかﾁｪｯｸ
					if (select_ < service_v.Size()) {
						Service service = (Service)service_v.ElementAt(select_);
						// The explanation dialog is pushed through fm rather than this.
						return fm.Push(MakeDialog(service.explain_));
					}
				}

				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			else if (type_ == TYPE_SKILL_GET) {


				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm and cancel both close this screen.
					fm.Pop();
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			else if (type_ == TYPE_SERVICE_INTRODUCE || type_ == TYPE_SERVICE_INTRODUCE2) {
				//---左へ
				if (canvas_.CheckKeyRepeat(BUTTON_LEFT)) {
					// select_ flips between 0 and 1; both keys do the same, so this assumes
					// select_ starts at 0 or 1.
					select_ = 1 - select_;
				}
				//---右へ
				if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)) {
					select_ = 1 - select_;
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Runs on every confirm, whichever choice is taken.
					apdat_.frmTest_.SetAllDraw();

					//開発する
					if (select_ == 0) {
						// The service id comes from the tenant slot list. The first type uses the
						// tenant's slot_nowIndex, and the second type uses value1_ as the slot
						// index.
						int want_id;
						if (type_ == TYPE_SERVICE_INTRODUCE) {
							want_id = tenant.chip_tenant.service_id[tenant.tenantData.slot_nowIndex];
						}
						else {
							//通常商品容量満杯時
							want_id = tenant.chip_tenant.service_id[this.value1_];
						}
						
						// challenge_cost_ of the chosen service is the base heart cost.
						Service service = apdat_.service[want_id];
						int cost = service.challenge_cost_;
						if (type_ == TYPE_SERVICE_INTRODUCE) {
							// The first type pays a quarter with integer division, so 150 becomes
							// 37.
							cost = (cost/4);
						}
						//ハート残数が足りているかﾁｪｯｸ
						if (((p_data.num_heart - cost) >= 0)) {
							//ﾊｰﾄの残数更新
							fm.Pop();
							p_data.SubHeart(cost);
							return this.Push(new SubForm(TYPE_SERVICE_DEVELOP,want_id));
						}
						//ハート足りない
						else {
							// Not enough hearts: a dialog is pushed and this screen stays open.
							return this.Push(MakeDialog("ﾊｰﾄが足りません"));
						}
					}
					//何もしない
					else {
						fm.Pop();
					}
					
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
				// Called on every frame this type is active, whatever input arrived.
				GameView.AddTouch (2);
			}
			else if (type_ == TYPE_SERVICE_ONOFF) {
 				// Saved so a cursor change can be detected after the keys are read.
 				int old_select = select_;
				// tenant_size is the number of equipped services. The modulo wrap needs it to be
				// non-zero, so input is skipped when it is 0.
				int tenant_size = tenant.tenantData.num_serviceEquip;//バー切り替え数
				if (tenant_size != 0) {//0除外
					//バー切り替え
					if (canvas_.CheckKeyRepeat(BUTTON_UP)) {
						// Adding tenant_size keeps the value non-negative before the modulo:
						// select_ 0 with size 3 gives (−1+3)%3 = 2.
						select_ = (((select_ - 1) + tenant_size) % tenant_size);
					}
					if (canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
						select_ = ((select_ + 1) % tenant_size);
					}

					//セレクトが変わった場合
					if (old_select != select_) {
						// The soft labels are rebuilt whenever the highlighted slot changes.
						this.SetSoftLabel_serviceOnOff(tenant.tenantData, select_);
					}
					//セレクトが同じだが、ファンクションキーが変わる場合(「準備中」から「おすすめ」へ変更時に起こる)
					else {
						// Slot n is released when bit 1<<n of slot_release is set; slot 2 tests
						// mask 4. The labels are rebuilt only when the slot is released and the
						// left label still equals softLabels_[0].
						if (BitUtil.Check(tenant.tenantData.slot_release, 1 << select_)) { //プレイヤーがすでに開発済みかチェック
							if (this.GetLeftSoftLabel().Equals(AppData.softLabels_[0])) {
								this.SetSoftLabel_serviceOnOff(tenant.tenantData, select_);
							}
						}
					}
				}
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm does something only on a slot that is not released: it opens the
					// introduce form with the slot index.
					if (BitUtil.Check(tenant.tenantData.slot_release, 1 << select_) == false) { //プレイヤーがまだ開発していない場合
						SubForm new_sub = new SubForm(TYPE_SERVICE_INTRODUCE2, select_);
						this.Push(new_sub);
					}
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
				//---入れ替えボタン
				else if (apdat_.IsPushSoftLabel(TYPE_AREA_TOP)) {
					if (BitUtil.Check(tenant.tenantData.slot_release, 1 << select_) == true) { //プレイヤーが開発済みにだけ切り替え可
						// Switches the slot on, refreshes the labels, and opens form type 48,
						// which writes the service into the slot after its animation.
						tenant.tenantData.service_onOff[this.select_] = true;
						this.SetSoftLabel_serviceOnOff(tenant.tenantData, select_);
						
						return this.Push(new SubForm(48,tenant.tenantData.service_id[select_]));
					}
				}
				//---削除ボタン
				else if (apdat_.IsPushSoftLabel(TYPE_AREA_TOP2)) {
					if (BitUtil.Check(tenant.tenantData.slot_release, 1 << select_) == true) { //プレイヤーが開発済みにだけ切り替え可
						// Switches a released slot off, then calls SetParamData after the flag
						// change, as type 48 also does after writing slot data.
						tenant.tenantData.service_onOff[this.select_] = false;
						this.SetSoftLabel_serviceOnOff(tenant.tenantData, select_);
						tenant.tenantData.SetParamData();
					}
				}
				
				
			}

			else if (type_ == 48) {
				// The counter wraps before it can overflow: at int.MaxValue−1, adding one and
				// taking the modulo gives 0.
				frame_ ++;
				tempAnime_cnt = (tempAnime_cnt + 1)%(int.MaxValue);
				if (tempAnime_cnt < equipChange_animeTime[0]) {
					
				}
				else if (tempAnime_cnt < equipChange_animeTime[1]) {
					// The jump object is updated only while the counter lies between animation
					// marks 0 and 1.
					tempAnime_jampObj.Update();
				}
				
				//---もどる---
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					//アニメ中
					if (tempAnime_cnt < equipChange_animeTime[4]) {
						// The first confirm during the animation jumps to mark 4; a later confirm
						// goes on to apply the service.
						tempAnime_cnt = equipChange_animeTime[4];
					} 
					//アニメ終了
					else {
						// Finds the slot whose chip_tenant service id equals value1_. If none
						// matches, nowOn_index stays 0.
						int nowOn_id = value1_;
						int nowOn_index = 0;
						for (int i = 0; i< tenant.tenantData.service_id.Length; i++) {
							if (tenant.chip_tenant.service_id[i] == nowOn_id) {
								nowOn_index = i;
								break;
							}
						}
						
						// Writes the id into the slot, switches it on, and calls SetParamData
						// before closing.
						tenant.tenantData.service_id[nowOn_index] = nowOn_id;
						tenant.tenantData.service_onOff[nowOn_index] = true;
						tenant.tenantData.SetParamData();
						
						this.Pop();
					}
				}
			}
			
			else if (type_ == TYPE_SERVICE_DEVELOP) {
				frame_ ++;
				tempAnime_cnt = (tempAnime_cnt + 1)%(int.MaxValue);
				// On failure, the counter jumps from mark 3 to the last mark, which skips the rest
				// of the animation.
				if (!p_data.flg_serviceDevelopSccess && tempAnime_cnt ==  serviceDevelop_animeTime[3]) {
					tempAnime_cnt = serviceDevelop_animeTime[(serviceDevelop_animeTime.Length - 1)];
				}
				// On success, a sound plays when the counter reaches mark 2; another plays when
				// the form closes.
				if (p_data.flg_serviceDevelopSccess && tempAnime_cnt == serviceDevelop_animeTime[2]) {
					apdat_.PlaySe(9);
				}
				//---もどる---
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					//アニメ中
					if (tempAnime_cnt < serviceDevelop_animeTime[(serviceDevelop_animeTime.Length - 1)]) {

					}
					//アニメ終了
					else {
						// The screen closes first. service_knowhow grows on both success and
						// failure.
						this.Pop();
						
						int want_id = value1_;
						tenant.tenantData.service_knowhow ++;
						//成功時だけ
						if (p_data.flg_serviceDevelopSccess) {
							apdat_.PlaySe(9);
							//新しいもののない(スロットでない)場合
							int slot_index = 0;
						    for (int i = 0; i < tenant.chip_tenant.service_id.Length; i++) {
						        if (want_id == tenant.chip_tenant.service_id[i]) {
						            slot_index = i;
						            break;
						        }
						    }
							tenant.tenantData.slot_release = BitUtil.On(tenant.tenantData.slot_release,(1 << slot_index));
							//準備中から再スタートさせる
							for (int i = 0; i < tenant.chip_tenant.service_id.Length; i++) {
						        if (!BitUtil.Check(tenant.tenantData.slot_release, 1 << i)) {
						            tenant.tenantData.slot_nowIndex = i;
						            break;
						        }
								else {
									if (i == (tenant.chip_tenant.service_id.Length - 1)) {
										tenant.tenantData.slot_nowIndex = tenant.chip_tenant.service_id.Length-1;
										break;
									}
								}
							}
							
							// Form type 48 then writes the developed service into its slot.
							SubForm new_sub = new SubForm(48,want_id);
						    this.Push(new_sub);

							//情報提供
							if (!BitUtil.Check(p_data.flg_eventAct, 0x1000000)) {
								p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 0x1000000);
								this.Push(MakeTalkForm(TYPE_EVENT_EXPAND));
							}

							return true;
						}
						//失敗時だけ
						else {
							//情報提供
							if (!BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_INIT_FALSE_SERVICE)) {
								p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_INIT_FALSE_SERVICE);
								this.Push(MakeTalkForm(TYPE_MONTH_RANKUP));
							}
						}
					}
				}
			}
			//客リストフォーム
			else if (type_ == TYPE_CUSTOMER_LIST) {
				// dialog_ holds a depart detail form pushed below. Those forms set result_ 0 when
				// they close on their first choice, and this list then closes as well; any other
				// result only clears dialog_.
				if (dialog_ != null) {
					if (dialog_.result_ == 0) {
						this.dialog_ = null;
						return Pop();
					}
					this.dialog_ = null;
				}
				
				//----------------------------
				// 定数
				//----------------------------
				this.frame_ = (frame_+ 1)%(int.MaxValue);
				//[処理]
				int page_push_index = 0;
				// now_cnt is the highest index in a two-column grid. It is at least 7 (four rows),
				// is raised to the last customer index, and is made odd so the last row has both
				// columns. For example, 10 customers give 9, and 11 give 10 and then 11.
				int now_cnt = 7;
				if (customer_v.Size ()-1 > now_cnt) {
					now_cnt = customer_v.Size ()-1;
				}
				if (now_cnt%2 == 0) {
					now_cnt ++;
				}
				
				//----------------------------
				// 入力処理
				//----------------------------
				
				//---上へ
				if (((select_ - 2) >= 0) && canvas_.CheckKeyRepeat(BUTTON_UP)) {
					select_ -= 2;
				}
				//---下へ
				if (((select_ + 2) <= now_cnt) && canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
					select_ += 2;
					
				}
				//---左へ
				if (canvas_.CheckKeyRepeat(BUTTON_LEFT)) {
					// In the right column, left moves to the left column; in the left column, it
					// asks for the previous page instead.
					if (select_ % 2 == 1) {
						select_ --;
					}	
					else {
						page_push_index = -1;
					}
				}
				//---右へ
				if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)) {
					// In the left column, right moves to the right column; in the right column, it
					// asks for the next page.
					if (select_%2 == 0) {
						select_ ++;
					}
					else {
						page_push_index = 1;
					}
				}
				
				int disp_num = 4;
				// The grid row is select_/2; index 9 is row 4, and with scroll 0 the window moves
				// to 1.
				int true_index = (select_)/2;
                if (true_index >= scrollValue_ + disp_num) {
					scrollValue_ = true_index - (disp_num - 1);
				}
				if (true_index < scrollValue_) {
					scrollValue_ = true_index;
				}
				
				//---ボタンで無理やりメニューチェンジ---
				if (page_push_index != 0) {
					// A page change resets the cursor and the window. Adding 3 keeps the cycle
					// over pages 0 to 2 non-negative: page 0 moving left goes to page 2.
					// customer_v is then rebuilt for the new page.
					select_ = 0;
					scrollValue_ = 0;

					page_ = (page_ + page_push_index + 3) % 3;

					CreateCustomerList(page_);
				}
				
				//---もどる---
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Indices past the list, such as empty grid cells, ignore confirm.
					if (select_ < customer_v.Size()) {
						data_kasa.Customer customer = (data_kasa.Customer)customer_v.ElementAt(select_);
						
						//売上ランキング画面なら
						if (page_ == 0) {
							// On page 0 the customer is looked up as a human. If found, the depart
							// variant is opened with human_id and kept in dialog_ so its result is
							// read at the top of this branch.
							int human_id = GetHumanId(customer.id_);
							if(human_id != -1){
								// Only regular_info values 1 and 0 open a form; any other value
								// does nothing.
								if (customer.regular_info == 1) {
									dialog_ = new SubForm(TYPE_CUSTOMER_REGULAR_INFO_DEPART, customer.id_);
									dialog_.human_id = human_id;
									return this.Push(dialog_);
								}
								else if (customer.regular_info == 0) {
									dialog_ = new SubForm(TYPE_CUSTOMER_ITIGEN_INFO_DEPART, customer.id_);
									dialog_.human_id = human_id;
									return this.Push(dialog_);
								}
							}
							else{
								if (customer.regular_info == 1) {
									return this.Push(new SubForm(TYPE_CUSTOMER_REGULAR_INFO, customer.id_));
								}
								else if (customer.regular_info == 0) {
									return this.Push(new SubForm(TYPE_CUSTOMER_ITIGEN_INFO, customer.id_));	
								}
							}
						}
						//他のリストなら
						else {
							// Other pages always open the plain detail forms, which never close
							// this list.
							if (customer.regular_info == 1) {
								return this.Push(new SubForm(TYPE_CUSTOMER_REGULAR_INFO, customer.id_));
							}
							else if (customer.regular_info == 0) {
								return this.Push(new SubForm(TYPE_CUSTOMER_ITIGEN_INFO, customer.id_));	
							}
						}
					}
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					// Cancel closes the list.
					fm.Pop();
				}
			}
			
			//地域別客リストフォーム
			else if (type_ == TYPE_CUSTOMER_APART_LIST) {
				//----------------------------
				// 定数
				//----------------------------
				this.frame_ = (frame_+ 1)%(int.MaxValue);
				//[処理]
				int now_cnt = 7;
				// Same odd-bounded two-column grid as the customer list.
				if (customer_v.Size ()-1 > now_cnt) {
					now_cnt = customer_v.Size ()-1;
				}
				if (now_cnt%2 == 0) {
					now_cnt ++;
				}
				
				//----------------------------
				// 入力処理
				//----------------------------
				
				//---上へ
				if (((select_ - 2) >= 0) && canvas_.CheckKeyRepeat(BUTTON_UP)) {
					select_ -= 2;
				}
				//---下へ
				if (((select_ + 2) <= now_cnt) && canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
					select_ += 2;
					
				}
				//---左へ
				if (canvas_.CheckKeyRepeat(BUTTON_LEFT)) {
					// Here left and right only swap columns within the row, for example 4 and 5,
					// and never change page.
					if (select_ % 2 == 1) {
						select_ --;
					}	
					else {
						select_ ++;
					}
				}
				//---右へ
				if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)) {
					if (select_ % 2 == 0) {
						select_ ++;
					}
					else {
						select_ --;
					}
				}
				
				int disp_num = 4;
				// The same four-row window clamp as the customer list.
				int true_index = (select_)/2;
                if (true_index >= scrollValue_ + disp_num) {
					scrollValue_ = true_index - (disp_num - 1);
				}
				if (true_index < scrollValue_) {
					scrollValue_ = true_index;
				}

				//---もどる---
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					if (select_ < customer_v.Size()) {
						// The chosen customer is kept in the customer_select field. Any
						// regular_info other than 1 opens the one-time detail.
						customer_select = (data_kasa.Customer)customer_v.ElementAt(select_);
						
						if (customer_select.regular_info == 1) {
							return this.Push(new SubForm(TYPE_CUSTOMER_REGULAR_INFO, customer_select.id_));
						}
						else {
							return this.Push(new SubForm(TYPE_CUSTOMER_ITIGEN_INFO, customer_select.id_));	
						}
					}
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			
			
			//常連詳細フォーム
			else if (type_ == TYPE_CUSTOMER_REGULAR_INFO) {
				//---もどる---
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm and cancel both close this screen.
					fm.Pop();
				}
				//---キャンセル---
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			
			//常連部活詳細フォーム
			else if (type_ == TYPE_CUSTOMER_REGULAR_INFO_DEPART) {
				//---左へ
				if (canvas_.CheckKeyRepeat(BUTTON_LEFT)) {
					// Two choices, toggled by either horizontal key.
					select_ = 1 - select_;
				}
				//---右へ
				if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)) {
					select_ = 1 - select_;
				}
				
				//---もどる---
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					if (select_ == 0) {
						// result_ 0 tells the parent list to close too. The camera scopes onto
						// human_id before this form closes.
						result_ = 0;
						
						Camera camera_ = Camera.GetInstance();
						camera_.SetScopeMode(human_id);
						fm.Pop();
					}
					else {
						//話す
						int index = customer_select.regular_commentId[GameUtil.Random(customer_select.regular_commentId.Length)];
						string talk_str	 = apdat_.customer_comment[index].comment_;
						this.Push(MakeTalkForm(customer_select.id_, talk_str, null));
					}
				}
				//---キャンセルボタン---
				else if (apdat_.IsPushSoftLabel(3)) {
					// result_ -1 keeps the parent list open.
					result_ = -1;
					fm.Pop();
				}
			}
			
			
			//イチゲン客詳細
			else if (type_	== TYPE_CUSTOMER_ITIGEN_INFO || type_ == TYPE_CUSTOMER_ITIGEN_INFO_DEPART) {
				//----------------------------
				//改ぺージ
				//----------------------------
				textLay_.Frame();
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Result 0 closes the parent list. Only the depart variant moves the camera
					// scope before closing.
					result_ = 0;
					if (type_ == TYPE_CUSTOMER_ITIGEN_INFO_DEPART) {
						Camera camera_ = Camera.GetInstance();
						camera_.SetScopeMode(human_id);
					}
					fm.Pop();
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					// result_ -1 keeps the parent list open.
					result_ = -1;
					fm.Pop();
				}
			}
			
			//予算管理サブフォーム-----------
			else if (type_ == TYPE_AREA_TOP) {
			}
			//予算管理投資サブフォーム-----------
			else if (type_ == TYPE_AREA_TOP2) {
				
				// err_line records how far this branch got in the frame; it reaches 199 only if no
				// return happened earlier.
				err_line = 100;
				//----------------------------
				// フレーム描画
				//----------------------------
				frame2_ = (frame2_ + 1) % (int.MaxValue);
				
				//---評価じに行われる処理条件
				data_kasa.ApartProject2 proj = (data_kasa.ApartProject2)apdat_.apart_area[page_].task_data.ElementAt(apdat_.apart_area[page_].task_index);
				
				err_line = 101;
				//----------------------------
				//チェック()
				//----------------------------
				err_line = 102;
				// dialog_ is the yes/no dialog pushed by the develop confirm below. proj is read
				// every frame, so the cost charged is that of the current task of area page_.
				if (dialog_ != null) {
					err_line = 103;
					//結果ﾁｪｯｸ
					if (dialog_.result_ == 0) {
						//開始する
						apdat_.SubMoney(proj.cost_);
						// The cost is taken from money and recorded in report category 3.
						p_data.AddReportMonthMinus(proj.cost_, 3, false);


						//予算画面に戻る
						this.Pop();
						//メッセージ画面のWindow式へ
						this.Push(MakeTalkForm(48, proj.name_));
						
						// develop_term_ is mapped from the range 0 to 100 onto 0 to 60*60*12
						// (43200) by GameUtil.RateConvert and stored as the remaining count.
						apdat_.apart_area[page_].task_state = 1;//進行中
						apdat_.apart_area[page_].task_restCnt = GameUtil.RateConvert(proj.develop_term_, 0, 100, 0, 60*60*12, false);
						string str = StringUtil.Replace(LT("<0>の開発をｽﾀｰﾄしました。"),java.lang.JString.ValueOf(proj.name_));
						// A start notice is registered in the top help with the value 15.
						apdat_.frmTest_.Regist_topHelp(str, 15);
						dialog_ = null;
						// The dialog is cleared and the frame ends here, after the budget screen
						// was popped and the talk pushed.
						return true;
					}
					else {
						// Any other answer just forgets the dialog.
						dialog_ = null;
					}
				}


				err_line = 104;
				err_line = 105;
				//親カーソルSelect
				if (value1_ == 0) {
					// In area mode (value1_ 0), the area changes only while AREA_CAMERA_CNT is 0.
					// page_ is clamped to 0 to 3 without wrapping.
					if (AREA_CAMERA_CNT == 0) {
						int last_select =page_;
						if (canvas_.CheckKeyRepeat(BUTTON_LEFT)){
							page_ = AppData.ClampMin(page_ - 1,0);
						}
						if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)){
							page_ = AppData.ClampMax(page_ + 1, 3);
						}
						// The next arriving customers are refreshed only when the area actually
						// changed.
						if (last_select != page_) {
							//到来客更新
							SetNextComeCustoemr(page_);
						}
					}
				}
				//子カーソルSelect
				else if (value1_ == 1) {
					//---上へ
					if (canvas_.CheckKeyRepeat(BUTTON_UP)) {
						// In item mode (value1_ 1), up and down toggle between developing (0) and
						// the list (1).
						select_ = 1 - select_;
					}
					//---下へ
					if (canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
						select_ = 1 - select_;
					}
				}
				
				err_line = 106;
				//カメラ制御
				if (page_ != AREA_CAMERA_GOAL_INDEX) {
					// A new camera goal is registered only when page_ differs from the stored
					// goal, and the camera advances every frame.
					Regist_areaCamera();
					AREA_CAMERA_GOAL_INDEX = page_;
				}
				Update_areaCamera();
				
				//----------------------------
				// ボタン入力処理
				//----------------------------
				err_line = 107;
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					err_line = 108;
					
					//---親カーソル時"もどる"
					if (value1_ == 0 && AREA_CAMERA_CNT == 0) {
						value1_ = 1;
					}
					//---子カーソル"開発する"
					else if (value1_ == 1) {
						err_line = 109;
						if (select_ == 0) {
							//すでに開発中かチェック
							int doing_project_index = -1;
						    for (int i = 0; i < apdat_.apart_area.Length; i++) {
						        if (((apdat_.apart_area[i].task_state == 1))) {
						            doing_project_index = i;
						            break;
						        }
							}
							
							//-ｴﾗｰ
							if (((apdat_.apart_area[page_].task_state == 2)) || (apdat_.apart_area[page_].task_state == -1)) {
								return this.Push(MakeDialog("新しい開発計画はありません。"));
							}
							//-すでに開発中
							else if (doing_project_index != -1) {
								data_kasa.ApartProject2 do_proj = (data_kasa.ApartProject2)apdat_.apart_area[doing_project_index].task_data.ElementAt(apdat_.apart_area[doing_project_index].task_index);
								//表示地域と同じかで、文書変更
								if (doing_project_index == page_) {
									return this.Push(MakeTalkForm(TYPE_SERVICE_ONOFF, do_proj.name_));
								}
								else {
									return this.Push(MakeTalkForm(TYPE_SERVICE_INTRODUCE2, apdat_.apart_area[doing_project_index].name_ + "\t" + do_proj.name_));
								}
							}
							//-開発確認
							else if (apdat_.save_.lngs[0] >= proj.cost_) {
								string str = StringUtil.Replace(LT("<0>の開発を行います<br>費用 <1>"),proj.name_ + "\t" + YEN("万円", proj.cost_));
								dialog_ = MakeDialog(str, BUTTONSTR_HAI_IIE);
								return this.Push(dialog_);
							}
							//-お金が足りない
							else {
								// Not enough money: a dialog is pushed and nothing else changes.
								return this.Push(MakeDialog("資金が足りません"));
							}
						}
						//---リスト閲覧へ
						else if (select_ == 1) {
							//ライバル地域なら
							if(page_ == 1){
								// Page 1 opens the rival info only when a rival currently exists;
								// otherwise confirm does nothing.
								if(data_kasa.Rival.GetInstance().ChExistNow()){
									return this.Push(new SubForm(TYPE_AREA_RIVAL_INFO));
								}
							}
							else{
								// Other pages open the area customer list for that page.
								return this.Push(new SubForm(TYPE_CUSTOMER_APART_LIST, page_)); 
							}
						}
						err_line = 110;
					}
				}
				//キャンセルレイヤー
				else if (apdat_.IsPushSoftLabel(3)) {
					// Cancel in item mode goes back to area mode; in area mode it closes the
					// screen.
					if (value1_ == 0) {
						fm.Pop();
					}
					else if (value1_ == 1) {
						value1_ = 0;
					}
				}
				err_line = 111;
				err_line = 199;
			}
			
			//商談中---------------
			else if (type_ == TYPE_AREA_ATTRACT) {
				//---フレーム加算	
				frame_ ++;

				//---customer Update
				for (int i = 0; i < 4; i++) {
					// Advances the four mini customers on every frame.
					this.Update_miniC (i);
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm is ignored for the first 60 frames.
					if (frame_ >= (60)) {
						fm.Pop();
					}
				}
			}
			
			//投資結果-------------
			else if (type_ == TYPE_AREA_INVEST_INFO) {
				
			}
			
			//投資結果-------------
			else if (type_ == 60) {
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm and cancel both close this screen.
					fm.Pop();
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			
			//投資結果-------------
			else if (type_ == TYPE_AREA_INVEST_SALE) {
				
			}
			
			//昇格処理-------------
			else if (type_ == TYPE_AREA_LVUP) {
				//---フレーム加算	
				frame_ ++;

				//---customer Update
				for (int i = 0; i < 4; i++) {
					this.Update_miniC (i);
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					if (frame_ >= (60)) {
						fm.Pop();
					}
				}
			}
			
			//投資結果-------------
			else if (type_ == TYPE_AREA_CONST_SELECT) {
				
			}
			
			//商談完了結果-------------
			else if (type_ == TYPE_AREA_BATTLE) {
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					fm.Pop();
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			//対戦相手情報
			else if (type_ == TYPE_AREA_RIVAL_INFO) {
				frame_ ++;
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					fm.Pop();
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			
			

			
			


			//店員管理画面
			else if (type_ == TYPE_CLERK_MANAGER) {
				//＞＞セットされた店員総数
				int clerkHaveNum = 0;
				// Counts the clerk slots marked in temp_flgSetClerk.
				for (int i = 0; i  < temp_flgSetClerk.Length; i ++) {
					if (temp_flgSetClerk[i]) { clerkHaveNum ++; }
				}

				//---上へ
				if (canvas_.CheckKeyRepeat(BUTTON_UP)) {
					// Four rows that wrap. Because of the else, down is ignored on a frame where
					// up repeats.
					select_ = ((select_ - 1 + 4) % 4);
				}
				//---下へ
				else if (canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
					select_ = ((select_ + 1) % 4);
				}

				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					//＞インデックス取得
					int diffNum = 0; //セットしていない店員のIndex値をスキップ
					// diffNum counts the unset slots before the first set one and is added to the
					// row. With flags [F,T,T,F] and select_ 1, diffNum is 1 and the index is 2.
					// Gaps after the first set slot are not skipped.
					for (int i = 0; i  < temp_flgSetClerk.Length; i ++) {
						if (temp_flgSetClerk[i] == true) {
						   break;
						}
						diffNum ++;
					}
					int choiseIndex = (select_ + diffNum);
					
					//＞セットしている店員なら
					if (select_ < clerkHaveNum) {
						//＞配置情報表示へ
						if (p_data.clerk_id[choiseIndex] == -1) {
							// An empty clerk_id (-1) opens the hire screen for that slot;
							// otherwise the clerk is stored in the clerk field and its info screen
							// opens.
							return this.Push(new SubForm(TYPE_CLERK_SELECT_INFO, choiseIndex));
						}
				        //＞経験値獲得表示へ
						else {
					        clerk = apdat_.clerk[p_data.clerk_id[choiseIndex]];
					        return this.Push(new SubForm(TYPE_CLERK_INFO, choiseIndex));
						}
					}
					//＞追加店員なら
					else {
						//フラグON
						this.p_data.flg_eventAct = BitUtil.On(this.p_data.flg_eventAct, 0x080000);
						this.Push(MakeTalkForm(TYPE_CLERK_INFO));//追加店員説明
					}
				}
				//---キャンセルボタン--- 
				else if (apdat_.IsPushSoftLabel(3)) {
					// After closing, if no slot in clerk_id holds a clerk and the no-clerk flag is
					// clear, the flag is set and a talk is pushed through frmTest_.
					fm.Pop();

					//店員が一人もいないかチェック
					bool is_clerkSet = false;
					for (int i = 0; i < p_data.clerk_id.Length; i++) {
						if (p_data.clerk_id[i] != -1) {
							is_clerkSet = true;
							break;
						}
					}
					//フラグON
					if (!is_clerkSet && !BitUtil.Check(p_data.flg_eventAct, PlayerData.EVENT_ACT_NOCLERK)) {
						p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, PlayerData.EVENT_ACT_NOCLERK);
						//情報提供
						apdat_.frmTest_.Push(MakeTalkForm(TYPE_SALE_RESULT_RANKUP));
					}
				}
			}

			
			

			//店員売却結果画面
			else if (type_ == TYPE_SALE_RESULT) {
				// The counter drives the result animation and wraps before it can overflow.
				tempAnime_cnt = (tempAnime_cnt + 1)%(int.MaxValue);
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Until the last animation mark, confirm does nothing unless the debug menu
					// key is held, which jumps to the end.
					if (tempAnime_cnt < saleResult_animeTime[saleResult_animeTime.Length-1]) {
						
						if (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU)) {
							tempAnime_cnt = saleResult_animeTime[saleResult_animeTime.Length-1];
						}
					}
					else {
						// The screen closes first. A positive ranking reward is then added to
						// money and recorded in report category 4.
						fm.Pop();
						
                        int gold = p_data.GetDepartRankingPrice(p_data.now_departRank);
                        if (gold > 0) {
                            apdat_.AddMoney(gold);
							p_data.AddReportMonthPlus(gold, 4, false);
                        }
						//メッセージ文字列
						string gold_str = "";
						gold_str = YEN("万円",gold);
						//メッセージ表示
						if (!BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_INIT_RANKING)) {
							p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_INIT_RANKING);
							this.Push(MakeTalkForm(115, p_data.now_departRank +"\t"+ gold_str));
						}
						else {
							this.Push(MakeTalkForm(114, p_data.now_departRank +"\t"+ gold_str));
						}
						
						

						//《限界ランキングに到達したら客増加》
						int beforRank = p_data.ranking_step;
						// beforRank is clamped to the last index of ranking_eva; with 5 entries
						// and a step of 7 it becomes 4.
						if (beforRank > (apdat_.ranking_eva.Length - 1)) {
							beforRank = (apdat_.ranking_eva.Length - 1);
						}
						int goal_older = apdat_.ranking_eva[beforRank].goal_older;
						
						//１位なら
						if (p_data.now_departRank == 1 && !BitUtil.Check(p_data.flg_eventAct3, PlayerData.EVENT_ACT3_RANKING1)) {
							p_data.flg_eventAct3 = BitUtil.On(p_data.flg_eventAct3, PlayerData.EVENT_ACT3_RANKING1);
							apdat_.ExecEvent(TYPE_TENANT_INFO,apdat_.save_.strs[0]);

							p_data.DiscoverTenant(apdat_.chipModels_K_[85]);
						}

						//前より同か高い && 最高より低いならﾗﾝｸｱｯﾌﾟを畏怖させる
						if ((p_data.now_departRank <= goal_older) && (p_data.now_departRank > p_data.pri_departRank)) {
							//ランキングステップを進行
							p_data.ranking_step ++;
							//最大なら
							if (p_data.ranking_step > apdat_.ranking_eva.Length-1) {
    	                        p_data.ranking_step = (apdat_.ranking_eva.Length - 1); //最大値以上
							}
						}
						//同じならﾗﾝｸｱｯﾌﾟ
						else if (p_data.now_departRank <= goal_older) {
							//ランキングステップを進行
							p_data.ranking_step ++;
							//最大なら
							if (p_data.ranking_step > apdat_.ranking_eva.Length-1) {
    	                        p_data.ranking_step = (apdat_.ranking_eva.Length - 1); //最大値以上
							}
						}
					}
				}
			}
			
			
			//ランクアップ演出---------------
			else if (type_ == TYPE_SALE_RESULT_RANKUP) {
				// The sounds are tied to counter values 0, 3 and the last mark, and the counter is
				// incremented after these checks.
				if (tempAnime_cnt == 0) {
					apdat_.PriPlaySe_downBgmVolume(8);
				}
				if (tempAnime_cnt == 3) {
					apdat_.PlaySe(8); //RankUP
				}
				if (tempAnime_cnt == saleRankUp_animeTime[saleRankUp_animeTime.Length-1]) {
					apdat_.SetBgmVolume();
				}
				tempAnime_cnt = (tempAnime_cnt + 1)%(int.MaxValue);
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					//アニメ終了
					if (tempAnime_cnt >= saleRankUp_animeTime[saleRankUp_animeTime.Length-1]) {
						fm.Pop();
						//RankUpごとのﾄﾋﾟｯｸ
						for (int i  = 0; i < p_data.chipModel_store.Length; i ++) {
					        //見つけてなければ通知
					        if ((apdat_.chipModels_K_[i].store_lv_ == p_data.depart_lv) && !p_data.chipModel_find[i]) {
								//提供
				             	apdat_.frmTest_.Regist_topHelp("購入できる店舗が増えました", 60);
								p_data.flg_newMark = BitUtil.On(p_data.flg_newMark, 0x02);
								break;
							}
						}
						// Every unfound clerk whose appear level equals the department level is
						// discovered; the notice is shown once if any was found.
						bool is_create_huma = false;
				        for (int i = 0; i  < apdat_.clerk.Length; i ++) {
					        //見つけてなければ通知
							if (p_data.clerk_find[i]) continue;
							//昇進レベルか
					        if (p_data.depart_lv != apdat_.clerk[i].appear_lv_) continue;
					        //※こちらを採用
					        p_data.DiscoverClerk(apdat_.clerk[i]);

							is_create_huma = true;
						}
						if (is_create_huma) {
							apdat_.frmTest_.Regist_topHelp("雇える店員の候補が増えました", 120);
						}
						
						//イベントの昇格フラグ削除
						p_data.flg_eventAct = BitUtil.Off(p_data.flg_eventAct, 0x4000000);
						for (int i = 0; i < p_data.flg_rup.Length; i++) {
							p_data.flg_rup [i] = false;
						}
					}
				}
			}

			//広告処理画面
			else if (type_ == TYPE_ADVERTISE) {
				//---フレーム加算	
				frame_ = (frame_ + 1)%(int.MaxValue);
				
				//---使用可能広告ﾁｪｯｸ
				int use_advNumb = 0;
				// Counts the advertisement rows whose column 6 is at most the department level;
				// the cursor wraps over that count.
				for (int i = 0; i < PlayerData.ADVER_VALUE.Length; i ++) {
					if (p_data.depart_lv >= PlayerData.ADVER_VALUE[i][6]) {
						use_advNumb ++;
					}
				}
				
				//---上へ
				if (canvas_.CheckKeyRepeat(BUTTON_UP)) {
					select_ = ((select_ - 1 + use_advNumb) % use_advNumb);
				}
				
				//---下へ
				if (canvas_.CheckKeyRepeat(BUTTON_DOWN)) {
					select_ = ((select_ + 1) % use_advNumb);
				}
				
				//---URepeat決定操作
				if ((canvas_.CheckKeyRepeat(BUTTON_LEFT) || canvas_.CheckKeyRepeat(BUTTON_RIGHT) || canvas_.CheckKeyPulse(BUTTON_PUSH))) {
					//ここだけ直接使用
					if (p_data.flg_adverUse[select_]) {
						p_data.flg_adverUse[select_] = false;
					}
					else {
						p_data.flg_adverUse[select_] = true;
					}
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
				}
				else if (apdat_.IsPushSoftLabel(3)) {
					// Cancel closes the screen.
					fm.Pop();
				}
			}
			
			//------------------------
			// 店員席決定画面
			//------------------------
			else if (type_ == TYPE_CLERK_SELECT_INFO) {
				// The cursor wraps over the candidate clerks in clerk_v.
				frame_ = (frame_ + 1)%(int.MaxValue);
				//---左へ
				if (canvas_.CheckKeyRepeat(BUTTON_LEFT)) {
					select_ = ((select_ - 1 + clerk_v.Size()) % clerk_v.Size());
				}
				//---右へ
				if (canvas_.CheckKeyRepeat(BUTTON_RIGHT)) {
					select_ = ((select_ + 1) % clerk_v.Size());
				}

				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
                    Clerk clerk = (Clerk)clerk_v.ElementAt(select_);
					// Hiring needs money of at least contract_. The amount is deducted, recorded
					// in report category 2, and the clerk is placed in slot value1_.
					if (apdat_.save_.lngs[0] >= clerk.contract_) {
						//---雇用してインスタンスを置く
						apdat_.SubMoney(clerk.contract_);
            				p_data.AddReportMonthMinus(clerk.contract_, 2, false);

                        HumanManager.GetInstance().SetClerkData(this.value1_, clerk);
                        fm.Pop();
						
						string str = StringUtil.Replace(LT("<0>さんを<br>雇用しました!"), java.lang.JString.ValueOf(clerk.name_));
                        this.Push(MakeDialog(str));
						
                        if (clerk.talkId_employ_ != -1) {
                            this.Push(MakeTalkForm(clerk.talkId_employ_));
                        }
                        else {
                            // Without its own hire talk, one of the talks from 26 onward is chosen
                            // through GameUtil.Random(5), and humanCharaIndex_ is set to the clerk
                            // id plus 1000.
                            int index = GameUtil.Random(5);
                            SubForm talk = MakeTalkForm(26 + index);
                            this.Push(talk);
                            talk.humanCharaIndex_ = clerk.id_ + 1000;
                        }
					}
                    else {
						return this.Push(MakeDialog("お金が足りません"));
					}
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			//------------------------
			// 店員解雇画面
			//------------------------
			else if (type_ == TYPE_CLERK_INFO) {
				frame_ = (frame_ + 1)%(int.MaxValue);
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
                    // The clerk is looked up before clerk_id is cleared, because clearing the slot
                    // first would lose the lookup needed for the goodbye talk.
                    Clerk c = apdat_.clerk[p_data.clerk_id[this.value1_]];
                    //---解雇してインスタンスを消す
                    this.p_data.clerk_id[this.value1_] = -1;
                    // The human instance in slot value1_ is hidden by setting flg_exist to 0.
                    HumanManager.GetInstance().human_k[this.value1_].flg_exist = 0;
                    fm.Pop();

                    if (c.talkId_sack_ != -1) {
                        this.Push(MakeTalkForm(c.talkId_sack_));
                    }
                    else {
                        int index = GameUtil.Random(5);
                        // Without its own goodbye talk, the talk id is TYPE_SKILL_ALL plus
                        // GameUtil.Random(5), shown with the clerk id plus 1000.
                        SubForm talk = MakeTalkForm(TYPE_SKILL_ALL + index);
                        this.Push(talk);
                        talk.humanCharaIndex_ = c.id_ + 1000;
                    }
                }
				//---キャンセルボタン--- 
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			else if (type_ == TYPE_CLERK_INFO_DEPART) {
				frame_ = (frame_ + 1)%(int.MaxValue);
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm moves the camera scope to human_id and closes the screen; cancel
					// only closes it.
					Camera camera_ = Camera.GetInstance();
					camera_.SetScopeMode(human_id);
					fm.Pop();
				}
				//---キャンセルボタン--- 
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}

			//エリア変更画面
			else if (type_ == TYPE_EVENT_EXPAND) {
				// frame_ is checked before it is incremented, so these sounds fire at frames 0 and
				// 3 and the volume returns at frame 40.
				if (frame_ == 0) {
					//SE
					apdat_.PriPlaySe_downBgmVolume(7);
				}
				if (frame_ == 3) {
					//SE
					apdat_.PlaySe(7);
				}
				if (frame_ == 40) {
					//SE
					apdat_.SetBgmVolume();
				}
				frame_ ++;
				
				//customer Update
				for (int i = 0; i < 4; i++) {
					this.Update_miniC (i);
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm acts only from frame 40 on. value1_ picks which static PlayerData
					// counter grows.
					if (frame_ >= (40)) {
						if (value1_ == 0) {
							//boon要素追加
							PlayerData.now_FNum += 4;
							//売上ランキングアンロック
							if (!BitUtil.Check(p_data.flg_game, PlayerData.GAME_OPEN_CLERK)) {
								p_data.flg_game = BitUtil.On(p_data.flg_game, PlayerData.GAME_OPEN_CLERK);
								apdat_.frmTest_.Regist_topHelp("ﾒﾆｭｰ｢店員変更｣が追加されました", 60);
								p_data.flg_newMark = BitUtil.On(p_data.flg_newMark, 0x04);
								this.Push(MakeTalkForm(125));
							}
						}
						else if (value1_ == 1) {											
							//貝要素追加
							PlayerData.now_BFNum += 3;
							//追加客
							if (!BitUtil.Check(p_data.flg_eventAct, 0x1000000)) {
								p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 0x1000000);
								this.Push(MakeTalkForm(TYPE_EVENT_NEWCUSTOMER));
							}
							
							
						}
						else if (value1_ == 2) {
							
							//魚要素追加
							for(int i=0;i<4;i++){
								// Four passes add 2 each, 8 in total, and the entrance is rebuilt
								// with each running value: starting at 10, it is called with 12,
								// 14, 16 and 18.
								PlayerData.now_HNNum += 2;
								Map.GetInstance().SetInitDepartEntrance(data_kasa.PlayerData.now_HNNum);
							}
						}
						
						
						// The camera limits are recomputed after any expansion, before closing.
						Camera.GetInstance().SetCameraLimitData();
						return Pop();
					}
				}
			}

			//客数増加演出---------------
			else if (type_ == TYPE_EVENT_NEWCUSTOMER) {
				if (frame_ == 0) {
					//SE
					apdat_.PriPlaySe_downBgmVolume(7);
				}
				if (frame_ == 3) {
					//SE
					apdat_.PlaySe(7);
				}
				// The volume returns at animation mark 1. Confirm before that jumps frame_ to the
				// mark, so this line runs on the next frame.
				if (frame_ == eventComeCustomer_animeTime[1]) {
					//SE
					apdat_.SetBgmVolume();
				}
				frame_ ++;
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					if (frame_ < (eventComeCustomer_animeTime[1])) {
						frame_ = eventComeCustomer_animeTime[1];
					}
					else if (frame_ >= (eventComeCustomer_animeTime[1])) {
						fm.Pop();
					}
				}
				//---キャンセルボタン--- 
				else if (apdat_.IsPushSoftLabel(3)) {
					// Cancel restores the volume itself, because closing early skips the mark
					// where it would be restored.
					apdat_.SetBgmVolume();
					fm.Pop();
				}
			}
			//常連客獲得演出-------------
			else if (type_== TYPE_EVENT_NEWREGULAR) {
				if (frame_ == 0) {
					//SE
					apdat_.PriPlaySe_downBgmVolume(7);
				}
				if (frame_ == 3) {
					//SE
					apdat_.PlaySe(7);
				}
				if (frame_ == 60) {
					//SE
					apdat_.SetBgmVolume();
				}
				frame_ ++;
				
				//customer Update
				for (int i = 0; i < 4; i++) {
					this.Update_miniC (i);
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// The first confirm before frame 60 skips to 60; a later confirm closes the
					// screen.
					if (frame_ < (60)) {
						frame_ = 60;
					}
					else if (frame_ >= (60)) {
						fm.Pop();
						
						// Bonus id 0 does nothing. Ids 1, 2, 3 and 6 push their own one-time talk,
						// and every non-zero id opens the bonus form.
						if (customer_select.regularBonus_id_ != 0) {
							if (customer_select.regularBonus_id_ == 1) { //他部活情報獲得
								//情報提供
								if (!BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_TENANT)) {
									p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_TENANT);
									SubForm new_sub = MakeTalkForm(123);
									this.Push(new_sub);
									new_sub.humanCharaIndex_ = customer_select.id_;
								}
      						}
							else if (customer_select.regularBonus_id_ == 2) { //客情報獲得
								//情報提供
								if (!BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_FREND)) {
									p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_FREND);
									// The customer talk is pushed only when value2_ is a valid
									// index into chipModels_K_.
									if (value2_ >= 0 && (value2_ < apdat_.chipModels_K_.Length)) {
										SubForm new_sub = MakeTalkForm(120, apdat_.save_.strs[0]);
										this.Push(new_sub);
										new_sub.humanCharaIndex_ = customer_select.id_;
									}
								}
							}
							else if (customer_select.regularBonus_id_ == 3) { //ハート獲得
								//情報提供
								if (!BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_HEART)) {
									p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_HEART);
									SubForm new_sub = MakeTalkForm(122);
									this.Push(new_sub);
									new_sub.humanCharaIndex_ = customer_select.id_;
								}
							}
							else if (customer_select.regularBonus_id_ == 6) { //追加売上
								//情報提供
								if (!BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_MONEY)) {
									p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_RBONUS_MONEY);
									SubForm new_sub = MakeTalkForm(121);
									this.Push(new_sub);
									new_sub.humanCharaIndex_ = customer_select.id_;
								}
							}

							// The bonus form receives value1_ and applies the bonus when it
							// closes.
							SubForm effect = new SubForm(TYPE_EVENT_NEWREGULAR_BONUS, value1_);
							return this.Push(effect);
						}
					}
				}
				//---キャンセルボタン--- 
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			else if (type_ == TYPE_EVENT_NEWREGULAR_BONUS) {
				//SE
				if (frame_ == 0) {
						// The sound plays on frame 0, before the counter advances.
						apdat_.PlaySe(9); //獲得SE
				}
				frame_ ++;
				
				//customer Update
				for (int i = 0; i < 4; i++) {
					this.Update_miniC (i);
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// The first confirm before frame 60 skips to 60; the bonus is applied on a
					// later confirm.
					if (frame_ < (60)) {
						frame_ = 60;
					}
					else if (frame_ >= (60)) {
						//新規客獲得演出
						if (customer_select.regularBonus_id_ == 1) { //他部活情報獲得
							// regularBonus_param_ is used as an index for ids 1, 2 and 5, and as
							// an amount for ids 3, 4 and 6.
							p_data.DiscoverTenant(apdat_.chipModels_K_[customer_select.regularBonus_param_]);
      					}
						else if (customer_select.regularBonus_id_ == 2) { //客情報獲得
							p_data.DiscovertCustomer(apdat_.customer[customer_select.regularBonus_param_]);
						}
						else if (customer_select.regularBonus_id_ == 3) { //ハート獲得
							p_data.AddHeart(customer_select.regularBonus_param_);
						}
						else if (customer_select.regularBonus_id_ == 4) { //店売上ｱｯﾌﾟ
							p_data.Cal_departSalePoint(7, customer_select.regularBonus_param_);
						}
						else if (customer_select.regularBonus_id_ == 5) { //追加店員
							p_data.DiscoverClerk(apdat_.clerk[customer_select.regularBonus_param_]);
						}
						else if (customer_select.regularBonus_id_ == 6) { //追加売上
							// Money bonuses are also recorded in report category 4.
							apdat_.AddMoney(customer_select.regularBonus_param_);
							p_data.AddReportMonthPlus(customer_select.regularBonus_param_, 4, false);
						}
						
						fm.Pop();

						//情報提供
						if (!BitUtil.Check(p_data.flg_eventAct, 0x4000)) {
							// One-time talk, guarded by bit 0x4000 of flg_eventAct.
							p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, 0x4000);
							this.Push(MakeTalkForm(TYPE_AREA_INVEST_SALE));
						}
						

						if (customer_select.regularBonus_id_ == 2) { //客情報獲得
							//情報提供
							if (customer_select.regularBonus_param_ == data_kasa.Customer.ID_TINPANG) {
								this.Push(MakeTalkForm(113));
							}
							else if (customer_select.regularBonus_param_ == data_kasa.Customer.ID_SOFUKO) {
								this.Push(MakeTalkForm(112));
							}
						}
					}
				}
			}
			
			//ライバル到来演出------------
			else if ((type_ == TYPE_EVENT_RIVALAPPEAR || type_ == TYPE_EVENT_RIVALESCAPE) ) {
				// frame2_ advances each frame, and confirm and cancel both close the screen.
				frame2_ ++;
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					fm.Pop();
				}
				//---キャンセルボタン--- 
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			//ランキング編集演出---------------
			else if (type_ == TYPE_EVENT_DEPART_RANKUP) {
			}
			
			//商談編集演出---------------
			else if (type_ == TYPE_EVENT_PROJECT_WEATHER) {
				//---フレーム加算	
				frame_ ++;

				//---customer Update
				for (int i = 0; i < 4; i++) {
					this.Update_miniC (i);
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					// Confirm is ignored for the first 40 frames.
					if (frame_ >= (40)) {
						fm.Pop();
					}
				}
			}
			//商談編集演出---------------
			else if (type_ == TYPE_EVENT_PROJECT_BUSINESS) {
				//---フレーム加算	
				frame_ ++;

				//---customer Update
				for (int i = 0; i < 4; i++) {
					this.Update_miniC (i);
				}
				
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					if (frame_ >= (40)) {
						fm.Pop();
					}
				}
			}
			
			//月末ランク確定
			else if (type_ == TYPE_MONTH_RANKUP) {
				//---もどる--- 
				if (canvas_.CheckKeyPulse(BUTTON_PUSH) || (Config.DEBUG_CMD && canvas_.CheckKeyState(BUTTON_MENU))) {
					fm.Pop();
					
					//確定
					if (value1_ == 0) {
						// num starts at 4 and loses one for each false flg_rup entry. All true
						// runs the rank-up, exactly one false gives talk 124, and anything else
						// gives talk 101.
						bool isComp = true;
						int num = 4;
						for (int i = 0; i  < p_data.flg_rup.Length; i ++) {
							if(!p_data.flg_rup[i]){
								num--;
								isComp = false;
							}
						}
						
						if (isComp) {
							//情報表示
	    					p_data.DepartRankUp(this);
						}
						else if(num == 3){
							//情報提供
							this.Push(MakeTalkForm(124));
						}
						else{
							//情報提供
							this.Push(MakeTalkForm(101));
						}
					}
					//突然の裏切り
					else if(value1_ == 1){
						//情報提供
						return this.Push(MakeTalkForm(105));
					}
				}
				//---キャンセルボタン
				else if (apdat_.IsPushSoftLabel(3)) {
					fm.Pop();
				}
			}
			else if(type_ == TYPE_TWITTED) {
				if (dialog_ != null) {
					
					// The result is read and dialog_ cleared, so the answer is handled once. Yes
					// closes every sub-form, saves, starts capture mode with value1_, and arms
					// value2_.
					int result = dialog_.result_;
					dialog_ = null;
					
					//キャプチャ
					if (result == 0) {
						//終了
						apdat_.PopAllSubForms();
						apdat_.SaveGame(true);
						apdat_.frmTest_.CaptureMode(value1_);
						value2_ = 1;//URLオープンを許可
						return true;
					}
					//キャンセル
					else {
						// Any other answer closes this form.
						Pop();
					}
				}
				
				//URLオープンを許可
				if (value2_ > 0) {
					// value2_ stays 1 for one call; on the next call it is reset to 0 and the
					// frame ends here.
					value2_ = 0;
					return true;
				}
			}
			// All other paths end the frame with true.
			return true;
		}
		
	}
}

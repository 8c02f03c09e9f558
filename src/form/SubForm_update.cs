/*
 * Runs one frame of a SubForm, the popup whose behaviour depends on type_. Its kinds include
 * menus, talk text, event and level-up screens, settings, saving, scrolling lists, and shop and
 * equipment screens. Each call first drops key states where more than one direction is held, waits
 * out any wait_ delay, plays a queued jingle and steps two shared effect objects. It then runs one
 * branch of an if/else chain for the current type_, and types not handled here go to Update2.
 * Branches talk through the form stack: a child form is pushed and kept in dialog_, and on a later
 * frame its result_ is read and dialog_ is cleared. Fields such as select_, page_, scrollValue_,
 * frame_ and value1_ keep their values between frames.
 */
using game_kasa;
using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.util;
using surface;
using java.lang;
using Config = cfg.MyConfig;
using data_kasa;

namespace form {
	public partial class SubForm : MyFormBase {
		/// <summary>
		/// Returns the value of the last stack call it made (Push, Pop, RemoveAllMenuForms and so
		/// on), false in one dialog case, or true when the frame ends normally.
		/// </summary>
		public override bool Update()
		{
			base.Update();
		
			err_method="update()";
			
			// Counts how many of the four direction keys are held. With two or more held, the key
			// buffer is cleared, so a diagonal press does not move the cursor on two axes in the
			// same frame.
			int key_extra_count=0;
			if(canvas_.CheckKeyState(Canvas.KEY_SELECT_U))
			{
				key_extra_count++;
			}
			if(canvas_.CheckKeyState(Canvas.KEY_SELECT_D))
			{
				key_extra_count++;
			}
			if(canvas_.CheckKeyState(Canvas.KEY_SELECT_L))
			{
				key_extra_count++;
			}
			if(canvas_.CheckKeyState(Canvas.KEY_SELECT_R))
			{
				key_extra_count++;
			}
			if(key_extra_count>1)
				canvas_.ClearKeyBuffer();

			FormManager gFormMan = FormManager.GetInstance();
		    untilActiveHide_ = false;

			// While wait_ is above zero, each frame only redraws every form and counts down. With
			// wait_=2, the first frame draws and leaves 1, then returns. The next frame draws,
			// reaches 0 and goes on to the rest of the update.
			if(wait_>0)
			{
				formMan_.DrawAllForms();
				wait_--;
				if(wait_>0)
					return true;
			}
			// Wraps the counter to 0 when it reaches int.MaxValue, so it stays non-negative.
			loopCounter_ = (loopCounter_+1)%int.MaxValue;
			
			// A queued jingle is played once. It is reset to -1 straight after, so it does not
			// repeat on the next frame.
			if(jingle_!=-1)
			{
				apdat_.PlayJingle(jingle_);
			}
			jingle_=-1;
			
			// Both entries of seb are stepped every frame, whatever the type.
			apdat_.resCom2_.seb[0].Frame();
			apdat_.resCom2_.seb[1].Frame();

			// Horizontal choice row. R and L move through selectButtons_ with wrap-around, for
			// example 0 going left with 3 buttons gives (0-1+3)%3 = 2. Decide copies the choice
			// into result_ and closes the form.
			if(type_==1 || type_==17 || type_==2)
			{
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;  
				}
				else if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					result_ = select_;
					gFormMan.Pop();

					// For type 17, the first button also opens the site URL in a browser after the
					// form is popped.
					if(type_ == 17 && result_==0)
					{
						Canvas.OpenBrowser(main.AppData.SITE_URL);
					}
				}
				else if(apdat_.IsPushSoftLabel(3))
				{
					gFormMan.Pop();
				}
			}

			else if(type_ == 3)
			{
                frame2_ = (frame2_ + 1) % int.MaxValue;
				if(dialog_!=null)
				{
					int dres = dialog_.result_;
					dialog_ = null;
					if(dres==-1)
					{
						return apdat_.RemoveAllMenuForms();
					}
				}
				
				// Horizontal offset used to place submenus 5, 7 and 8 beside this menu.
				int mover_y = TYPE_AREA_INVEST_INFO;
				
				// FrameMenu returns null until an item is chosen. When an item is chosen, it
				// returns an array whose first element is the menu id.
				int[] res = FrameMenu();
				
				if(res!=null)
				{
					int res_menu = res[0];
					if(res_menu==0)
					{
						// Before the build menu (type 19) opens, the first visit also pushes a
						// one-time talk form. The EVENT_ACT_INIT_BUILD bit is set so the talk is
						// not shown again.
						p_data.ChSpecialModel();
						
						if(!BitUtil.Check(p_data.flg_eventAct, PlayerData.EVENT_ACT_INIT_BUILD))
						{
							p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, PlayerData.EVENT_ACT_INIT_BUILD);
							base.Push(MakeTalkForm(TYPE_CUSTOMER_LIST, null));
						}
						
						base.Push(new SubForm(19));
					}
					else if(res_menu==1)
					{
						base.Push(new SubForm(TYPE_AREA_TOP2));
					}
					else if(res_menu==2)
					{
						// Submenus open beside the chosen row, 22 pixels per row. With select_=2
						// the child sits at y_+44.
						return base.Push(new SubForm(5, x_+mover_y, y_+22*select_));
					}
					else if(res_menu==3)
					{
						return base.Push(new SubForm(7, x_+mover_y, y_+22*select_));
					}
					else if(res_menu==4)
					{
						return base.Push(new SubForm(8, x_+mover_y, y_+22*select_));
					}
					else if(res_menu==5)
					{
						return base.Push(MakeShareWindow(0));
					}
					
					// Ids 0 and 1 push their form and then still reach this call. Ids not matched
					// above only close the menus.
					return apdat_.RemoveAllMenuForms();
				}
				
				// Soft label 7 opens the save form (type 12) directly from the top menu.
				if(apdat_.IsPushSoftLabel(7))
				{
					return base.Push(new SubForm(12));
				}
			}
			else if(type_ == 4)
			{
				// When the confirmation dialog answers 0, this form is popped. Either way the
				// frame ends here with false, and the menu is not run on that frame.
				if(dialog_!=null)
				{
					if(dialog_.result_==0)
					{
						base.Pop();
					}
					dialog_ = null;
					return false;
				}

				int[] res = FrameMenu();
				
				if(res!=null)
				{
					// Any menu choice just closes all menu forms.
					return apdat_.RemoveAllMenuForms();
				}
			}

			else if(type_ == 5)
			{
				int[] res = FrameMenu();
				
				if(res!=null)
				{
					int res_menu = res[0];
					if(res_menu==1)
					{
						base.Push(new SubForm(TYPE_AREA_TOP));
					}
					else if(res_menu== 6)
					{
						base.Push(new SubForm(TYPE_SKILL_BUY_TENANT));
					}
					else if(res_menu== 15)
					{
						// Id 15 picks one of three results. At depart_lv 5 it shows talk 95. When
						// flg_nextRankWatch is set it shows the rank-up screen. Otherwise it shows
						// talk 107.
						if(p_data.depart_lv==5)
						{
							return base.Push(MakeTalkForm(95, null));
						}
						else if(p_data.flg_nextRankWatch)
						{
							return base.Push(new SubForm(TYPE_MONTH_RANKUP, 0));
						}
						else
						{
							return base.Push(MakeTalkForm(107, null));
						}
					}
					else if(res_menu==7)
					{
						base.Push(new SubForm(TYPE_CLERK_MANAGER));
					}
					else if(res_menu==8)
					{
						base.Push(new SubForm(TYPE_ADVERTISE));
					}
					else if(res_menu==9)
					{
						// Id 9 switches the current form to frmTest_ in state 5 with no tenant
						// rect (-1). On the first use it pushes a one-time talk onto frmTest_, not
						// onto this stack. It clears bit 4 of flg_newMark and returns true, so
						// RemoveAllMenuForms is not reached.
						apdat_.frmTest_.ChangeState(5);
						apdat_.frmTest_.SetPutTenantRect(-1);
						formMan_.ChangeCurrentForm(apdat_.frmTest_);
						
						if(!BitUtil.Check(p_data.flg_eventAct,PlayerData.EVENT_ACT_INIT_SALE))
						{
							p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct,PlayerData.EVENT_ACT_INIT_SALE);
							apdat_.frmTest_.Push(MakeTalkForm(TYPE_CLERK_SELECT_INFO, null));
						}
						
						p_data.flg_newMark = BitUtil.Off(p_data.flg_newMark,1<<4);
						
						return true;
					}

					return apdat_.RemoveAllMenuForms();
				}
			}
			else if(type_ == 6)
			{
				// Ids 13 and 14 open the tenant list or customer list, and any choice then closes
				// all menus.
				int[] res = FrameMenu();
				
				if(res!=null)
				{
					int res_menu = res[0];
					if(res_menu==13)
					{
						base.Push(new SubForm(TYPE_TENANT_ALL));
					}
					else if(res_menu==14)
					{
						base.Push(new SubForm(TYPE_CUSTOMER_LIST));
					}
					return apdat_.RemoveAllMenuForms();
				}
			}
			else if(type_ == 7)
			{
				// Ids 10 to 14 each open their list or dictionary screen before all menus are
				// closed.
				int[] res = FrameMenu();
				
				if(res!=null)
				{
					int res_menu = res[0];
					if(res_menu==10)
					{
						base.Push(new SubForm(22));
					}
					else if(res_menu==11)
					{
						base.Push(new SubForm(TYPE_TENANT_INCOME));
					}
					else if(res_menu==12)
					{
						base.Push(new SubForm(TYPE_SPFLOOR_DICTIONARY));
					}
					else if(res_menu==13)
					{
						base.Push(new SubForm(TYPE_TENANT_ALL));
					}
					else if(res_menu==14)
					{
						base.Push(new SubForm(TYPE_CUSTOMER_LIST));
					}

					return apdat_.RemoveAllMenuForms();
				}
			}
			else if(type_== 8)//システムメニュー
			{
				// Handles the answer from a dialog pushed from this menu. A yes (0) on dialog 99
				// opens the site URL. A yes on any other dialog, such as the quit dialog from id
				// 20, removes every form.
				if(dialog_!=null)
				{
					if(dialog_.result_==0)
					{
						if(dialog_.dialogId_ == 99)
						{
							dialog_ = null;
							Canvas.OpenBrowser(main.AppData.SITE_URL);
						}
						else
						{
							return formMan_.RemoveAllForms();
						}
					}
					dialog_ = null;
				}
				int[] res = FrameMenu();
				
				if(res!=null)
				{
					int res_menu = res[0];
					if(res_menu==16)
					{
						base.Push(new SubForm(12));
					}
					else if(res_menu==17)
					{
						base.Push( new SubForm(10));
					}
					else if(res_menu==18)
					{
						base.Push(new SubForm(11));
					}
					else if(res_menu==19)
					{
						// In trial builds the ranking is replaced by a talk form, and RankForm is
						// not created.
						if(Config.TRIAL_VERSION)
						{
							return base.Push(MakeTalkForm(-1, "ハイスコアは<br>正式版でご利用頂けます!!", null));
						}
						base.Push(new RankForm());
					}
					else if(res_menu == 20)
					{
						// The quit dialog is kept in dialog_ so the dialog_ check above can act on
						// its answer on a later frame.
						dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
						return base.Push(dialog_);
					}
					return apdat_.RemoveAllMenuForms();
					
				}
				
				// Soft label 19 opens Config.URL_SITE, which is a different constant from the
				// main.AppData.SITE_URL used above.
				if(apdat_.IsPushSoftLabel(19))//ホームページ
				{
					Canvas.OpenBrowser(Config.URL_SITE);
					return true;
				}
			}
			else if(type_ == 18)
			{
				// Three-way choice stored in result_ (0, 1 or 2) for the caller. Choices 1 and 2
				// first ask for confirmation. A yes pops with result_ already set. A no clears
				// dialog_, and the form stays open with result_ left at 1 or 2.
				if(dialog_!=null)
				{
					if(dialog_.result_==0)
					{
						return base.Pop();
					}
					dialog_ = null;
				}
				int[] res = FrameMenu();
				
				if(res!=null)
				{
					int res_menu = res[0];
					if(res_menu==21)
					{
						result_ = 0;
						return base.Pop();
					}
					else if(res_menu==22)
					{
						result_ = 1;
						dialog_ = MakeDialog(LT("今のセーブデータに<br>上書きされます"), BUTTONSTR_HAI_IIE, 1);
						return base.Push(dialog_);
					}
					else if(res_menu==23)
					{
						result_  = 2;
						dialog_ = MakeDialog(LT("今のセーブデータは<br>消えてしまいます"), BUTTONSTR_HAI_IIE, 1);
						return base.Push(dialog_);
					}
				}
			}


			else if(type_== 0)
			{
				// Talk text. textLay_ reveals text over frames. Decide while text is still
				// appearing calls Flush to show it all at once. Decide after IsEnd moves to the
				// next page in textAry_.
				textLay_.Frame();
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					if(textLay_.IsEnd())
					{
						textIdx_++;
						if(textIdx_<textAry_.Length)
						{
							textLay_.SetText(textAry_[textIdx_]);
						}
						else
						{
							// After the last page, nextIndex_ -1 closes the talk. Any other value
							// chains into main.AppData.talks_[nextIndex_].
							if(nextIndex_==-1)
							{
								return base.Pop();
							}
							else
							{
								// A talk entry is tab separated. Field 1 is the next index and
								// fields 2 onward are pages, while field 0 is skipped. For
								// "a\t5\tP\tQ" the next index becomes 5 and the pages are {P, Q}.
								// talkArg_ replacement happens before the split.
								string tmpstr = main.AppData.talks_[nextIndex_];
								if(talkArg_!=null)
								{
									tmpstr=StringUtil.Replace(tmpstr, talkArg_);
								}
								string[] tmpAry = StringUtil.Split(tmpstr, "\t");
								
								nextIndex_ = JInteger.ParseInt(tmpAry[1]);
								
								textAry_ = new string[tmpAry.Length-2];
								JSystem.Arraycopy(tmpAry,2, textAry_, 0, tmpAry.Length-2);
								textIdx_=0;
								
								textLay_.SetText(textAry_[textIdx_]);
							}
						}
					}
					else
					{
						textLay_.Flush();
					}
				}
				
				// Called at the end of each frame for both talk and event screens.
				GameView.AddTouch(2);
			}
			
			else if(type_== 9)
			{
				// Event screen. page_ is set to 0 at the start of every frame. eventIds_[0] picks
				// the sound and whether the four mini characters animate.
				page_ = 0;
				int page_type = eventIds_[0];
				
				// Sound timeline: frame 0 lowers the BGM and plays SE 7, frame 3 plays SE 7 or 0,
				// and frame 60 restores the BGM volume. The checks run before frame_++, so each
				// happens on one frame only.
				if(frame_==0)
				{
					apdat_.PriPlaySe_downBgmVolume(7);
				}
				if(frame_==3)
				{
					if(page_type==0)
					{
						apdat_.PlaySe(7);
					}
					else
					{
						apdat_.PlaySe(0);
					}
				}
				if(frame_==60)
				{
					apdat_.SetBgmVolume();
				}
				frame_++;
				
				if(page_type==0)
				{
					for(int i=0;i<4;i++)
					{
						Update_miniC(i);
					}
				}

				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					// Decide before frame 60 jumps to 60. frame_ is set after this frame's
					// increment, so the next frame sees frame_==60 and restores the BGM volume. A
					// later decide moves to the next event id or closes the form.
					if(frame_ < 60)
					{
						frame_ = 60;
					}
					else if(frame_ >= 60)
					{
						page_++;
						if(page_<eventIds_.Length)
						{
							// If SetEvent throws, the error is logged only when Config.PRINT is
							// set, and the form closes.
							try
							{
								SetEvent(page_);
							}
							catch(System.Exception e)
							{
								if(Config.PRINT)
								{
									Log.Info(e);
								}
								return base.Pop();
							}
						}
						else
						{	
							return base.Pop();
						}
					}
				}
				else if(apdat_.IsPushSoftLabel(3))
				{
					// Skipping with soft label 3 restores the BGM volume itself, because the
					// frame-60 restore will not run.
					apdat_.SetBgmVolume();
					gFormMan.Pop();
				}
				
				GameView.AddTouch(2);
			}
			
			
			else if(type_==10)
			{
				// Settings screen. U and D pick a row and wrap over CONFIG_NAMES. L and R change
				// that row's value.
				frame_ = (frame_ + 1) % 20;

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
					select_ = (select_ - 1  + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
					select_ = (select_ + 1) % CONFIG_NAMES.Length;
				
				// Stored values are converted to display values. Rows marked in
				// CONFIG_VALUE_REVERSE are stored inverted, and (v+1)%2 swaps 0 and 1. For
				// orientation, a stored -1 shows as 0 and any other value shows as 1.
				int v = GetTouchValue(CONFIG_VALUES[select_], 0);
				if(CONFIG_VALUE_REVERSE[select_])
				{
					v = (v+1)%2;
				}
				
				if(select_ == CONFIG_ORIENTATION)
				{
					if(v==-1)v=0;
					else
					{
						v =1;
					}
				}
				
				int v_cheak=v;
				// The speed row can only be changed when sysSave_.ints[11] is non-zero. All other
				// rows can always be changed.
				if(select_!=CONFIG_SPEED || apdat_.sysSave_.ints[11]!=0)
				{
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
						v = (v - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
					
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
						v = (v + 1) % CONFIG_VALUE_MAX[select_];
				}
				
				// Only a changed value is written back, after undoing the display conversion. An
				// inverted row is flipped again. For orientation, 0 is stored as -1 and 1 is
				// stored as the current app orientation.
				if(v_cheak != v)
				{
					if(CONFIG_VALUE_REVERSE[select_])
					{
						v = (v+1)%2;
					}
					
					if(select_ == CONFIG_ORIENTATION)
					{
						if(v==0)
						{
							v = -1;
						} else {
							v = app_.GetOrientation();
						}
					}
					
					SetTouchValue(CONFIG_VALUES[select_], v);
				}
				
				
				if(apdat_.IsPushSoftLabel(3))//戻る
				{
					// Leaving saves the system settings. A failure is only logged, and the form
					// closes either way.
					try{
						apdat_.SaveSystem();
					} catch(System.Exception e){
						if(Config.PRINT)
							Log.Info(e);
					}
					return base.Pop();
				}
			
			}
			else if(type_==11)
			{
				// Manual screen. frame2_ cycles through MANUAL_TIME. manual_bus_px moves 21 per
				// frame, and on passing MANUAL_DIS it is wrapped back by MANUAL_DIS and frame2_
				// restarts at 0.
				frame_ = (frame_ + 1) % int.MaxValue;
                frame2_ = (frame2_ + 1) % MANUAL_TIME;

                manual_bus_px += 21;
                if (manual_bus_px > MANUAL_DIS)
                {
                    frame2_ = 0;
                    manual_bus_px -= MANUAL_DIS;
                }
                int old_page = page_;
                // Decide or R moves to the next manual page and L to the previous one, wrapping
                // over manualTexts_.
                if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
                    page_=(page_+1)%apdat_.manualTexts_.Length;

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
					page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;

				// A new page's text is flushed at once instead of being revealed gradually.
				if(old_page != page_)
				{
					textLay_.SetText(apdat_.manualTexts_[page_]);
					textLay_.Flush();					
				}
				
				if(apdat_.IsPushSoftLabel(3, 1048576))//戻る
					return base.Pop();
			}
			else if(type_==12)
			{
				// Save screen. State 0 only moves to 1, so the save runs on the second update.
				// State 1 saves and stores a success or failure text in text_. Back is accepted
				// only in state 2.
				if(saveState_ == 0)
				{
					saveState_ =1;
				}
				else if(saveState_ == 1)
				{
					try{
						// Two calls are made: SaveGame() and SaveGame(true). An exception in
						// either one leads to the failure text.
						apdat_.SaveGame();
						apdat_.SaveGame(true);
						text_ = "ゲームセーブ完了";
						
					}catch(System.Exception e){
						if(Config.PRINT)
							Log.Info(e);
						text_ = "セーブに失敗しました";
					}
					saveState_ = 2;
				}
				else if(saveState_ == 2 && apdat_.IsPushSoftLabel(3, 1048576))//戻る
				{
					return base.Pop();
				}
			}
			
			else if(type_== 13)
			{
				// Paged display. L and R wrap over pagesNum_. Decide moves forward and closes the
				// form after the last page. Soft label 3 closes it at once.
				frame_ = (frame_ + 1) % 20;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
					page_ = (page_ - 1 + pagesNum_) % pagesNum_;
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
					page_ = (page_ + 1 + pagesNum_) % pagesNum_;
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					page_++;
					
					if(page_>=pagesNum_)
					{
						return base.Pop();
					}
				}
				if(apdat_.IsPushSoftLabel(3))//飛ばす
				{
					return base.Pop();
				}
			}
			else if(type_==14)
			{
				// Timed form: value1_ is a frame countdown, and the form closes once it is 0 or
				// below.
				value1_--;
				if(value1_<=0)
				{
					return base.Pop();
				}
				
			}
			else if(type_==15)
			{
				Update_clearPoint();
			}

			else if(type_ == 19)
			{
				// Build menu. The forms behind it are drawn every frame. Input is ignored until
				// frame_ reaches 3, and frame_ is not advanced in this branch.
				formMan_.DrawAllForms();
				
				int start_frame = 3;
				if(frame_ >= start_frame)
				{
					// max is the last cursor index and is never below 4. So a category with fewer
					// than five entries still has five cursor rows, and decide below checks
					// select_ against the real list length.
					int max = 4;
					if(buildList_[buildCategory_].Length-1 > max)
					{
						max = buildList_[buildCategory_].Length-1;
					}
					
					int category_move = 0;
					
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
					{
						select_--;
					}
					
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
					{
						select_++;
					}
					
					// Cursor wrap. Going up from 0 jumps to max, and scrollValue_ becomes max%max
					// = 0 before the window clamp below moves it. Going down past max returns to
					// the top.
					if(select_ == -1)
					{
						select_ = max;
						scrollValue_ = select_ % max;
					}
					else if(select_ == max+1)
					{
						select_ = 0;
						scrollValue_ = 0;
					}
					
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
					{
						category_move = -1;
					}
					
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
					{
						category_move = 1;
					}
					
					if(category_move != 0)
					{
						// Cycles the category through 0 to 2. From 0 with L: (0-1+3)%3 = 2. A
						// change resets the cursor and scroll. The first visit to category 2
						// pushes a one-time talk.
						buildCategory_ = (buildCategory_ + category_move + 3) % 3;
						scrollMaximum_ = buildList_[buildCategory_].Length-1;
						scrollValue_ = 0;
						select_ = 0;
						
						if(buildCategory_ == 2 && !BitUtil.Check(p_data.flg_eventAct, PlayerData.EVENT_ACT_OPENMENU_SPECIAL))
						{
							p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, PlayerData.EVENT_ACT_OPENMENU_SPECIAL);
							base.Push(MakeTalkForm(TYPE_AREA_RIVAL_INFO, null));
						}
					}
					
					// Keeps the cursor inside a 5-row window starting at scrollValue_. With curs=7
					// and scrollValue_=2, 7 >= 2+5, so scrollValue_ becomes 7-4 = 3.
					int lim = 5;
					int curs = select_;
					
					if(curs >= scrollValue_ + lim)
					{
						scrollValue_ = curs - (lim - 1);
					}
					if(curs < scrollValue_)
					{
						scrollValue_ = curs;
					}
					
					if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) && select_ < buildList_[buildCategory_].Length)
					{
						int[] entry = buildList_[buildCategory_][select_];
						
						// Entry kinds: -1 enters destruct mode, -2 enters tenant-move mode, and
						// any other kind builds the chip model entry[1]. Control passes to
						// frmTest_ only when its mode method returns true.
						if(entry[0] == -1)
						{
							if(apdat_.frmTest_.DestructMode())
							{
								return formMan_.ChangeCurrentForm(apdat_.frmTest_);
							}
						}
						else if(entry[0] == -2)
						{
							int move_cost = TYPE_CUSTOMER_LIST;
							// The move cost is compared with save_.lngs[0]. The same field is
							// compared with build costs below.
							if(move_cost > apdat_.save_.lngs[0])
							{
								return base.Push(MakeDialog("資金が足りません"));
							}
							
							if(apdat_.frmTest_.TenantMoveMode())
							{
								formMan_.ChangeCurrentForm(apdat_.frmTest_);
								
								if(!BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_CHANGE_T))
								{
									p_data.flg_eventAct2 = BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_CHANGE_T);
									SubForm talk = MakeTalkForm(126, null);
									apdat_.frmTest_.Push(talk);
								}
							}
						}
						else
						{
							ChipModel model = apdat_.chipModels_K_[entry[1]];
							int cost = model.build_cost_;
							// A cost of 0 or less never blocks building, whatever the funds.
							if(cost > 0 && cost > apdat_.save_.lngs[0])
							{
								return base.Push(MakeDialog("資金が足りません"));
							}
							
							if(apdat_.frmTest_.BuildMode(entry[1]))
							{
								// Before leaving, the chosen model's rect is set on frmTest_, its
								// build effect wait is reset and the camera is put in mode 5 with
								// no target.
								apdat_.frmTest_.SetPutTenantRect(model.id_);
								apdat_.frmTest_.buildEffectWait_ = 0;
								formMan_.ChangeCurrentForm(apdat_.frmTest_);
								
								Camera camera = Camera.GetInstance();
								camera.camera_mode = 5;
								camera.scope_obj = null;
								
								// One-time tutorial talks, each guarded by its own flg_eventAct
								// bit. They are pushed onto frmTest_, which is now the current
								// form.
								if(model.category_ == 0 && model.kind_ == 5)
								{
									if(!BitUtil.Check(p_data.flg_eventAct, PlayerData.EVENT_ACT_INIT_BUILDEQUIP))
									{
										p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, PlayerData.EVENT_ACT_INIT_BUILDEQUIP);
										apdat_.frmTest_.Push(MakeTalkForm(TYPE_CUSTOMER_REGULAR_INFO, null));
									}
								}
								else if(model.category_ == 0 && (model.type_ == 2 || model.type_ == 3))
								{
									if(!BitUtil.Check(p_data.flg_eventAct, PlayerData.EVENT_ACT_INIT_BUILDSTEP))
									{
										p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, PlayerData.EVENT_ACT_INIT_BUILDSTEP);
										apdat_.frmTest_.Push(MakeTalkForm(TYPE_CUSTOMER_APART_LIST, null));
									}
								}
								else if(model.category_ == 2 && !BitUtil.Check(p_data.flg_eventAct, TYPE_TENANT_ALL))
								{
									p_data.flg_eventAct = BitUtil.On(p_data.flg_eventAct, TYPE_TENANT_ALL);
									apdat_.frmTest_.Push(MakeTalkForm(TYPE_CUSTOMER_REGULAR_INFO_DEPART, null));
								}
								
								return true;
							}
						}
					}
				}
				
				if(apdat_.IsPushSoftLabel(3))//戻る
				{
					return base.Pop();
				}
				
				// A soft label on a real model entry (not -1 or -2) opens that model's build info,
				// but only when its type_ is 0.
				if(apdat_.IsPushSoftLabel(TYPE_CUSTOMER_REGULAR_INFO) && select_ < buildList_[buildCategory_].Length)
				{
					int[] entry = buildList_[buildCategory_][select_];
					if(entry[0] != -1 && entry[0] != -2)
					{
						ChipModel model = apdat_.chipModels_K_[entry[1]];
						if(model.type_ == 0)
						{
							return base.Push(new SubForm(TYPE_TENANT_INFO_BUILD, model.id_));
						}
					}
				}
			}
			else if(type_ == 20)
			{
			}
			else if(type_ == 21)
			{
				// Two-choice toggle. L and R both flip select_ between 0 and 1. Decide copies it
				// to result_ and closes the form, while back closes without setting result_.
				frame_ = (frame_ + 1) % int.MaxValue;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					select_ = 1-select_;
					
				}
				else if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					select_ = 1-select_;
					
				}
				else if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					result_ = select_;
					gFormMan.Pop();
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == 22)
			{
				// Three vertical pages. Changing page resets select_. Only on page 2 do L and R
				// step value1_ through 0 to 11.
				int old_page = page_;

				frame_++;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					page_ = (page_ - 1  + 3) % 3;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					page_ = (page_ + 1) % 3;
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U) || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_ = 0;
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L) && page_ == 2)
				{
					value1_--;
					// When value1_ wraps past either end, select_ flips between 0 and 1. For
					// example, L at 0 gives 11 and flips select_.
					if(value1_<0)
					{
						value1_=11;
						select_ = (select_ + 1) % 2;
					}
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R) && page_ == 2)
				{
					value1_++;
					if(value1_>11)
					{
						value1_=0;
						select_ = (select_ - 1  + 2) % 2;
					}
				}
				
				if(apdat_.IsPushSoftLabel(TYPE_SERVICE_DEVELOP))
				{
					select_ = (select_ + 1) % 2;
				}
				
				// Entering page 2 puts the TYPE_SERVICE_DEVELOP label on the left and keeps the
				// right one. Leaving it restores both labels from softLabels_[type_].
				if(old_page != page_)
				{
					if(page_ == 2)
					{
						base.SetSoftLabel(main.AppData.softLabels_[TYPE_SERVICE_DEVELOP], base.GetRightSoftLabel(), null, null);
					}
					else
					{
						int left_label = softLabels_[type_][0];
						int right_label = softLabels_[type_][1];
						base.SetSoftLabel(main.AppData.softLabels_[left_label], main.AppData.softLabels_[right_label], null, null);
					}
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					gFormMan.Pop();
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == 23 || type_ == TYPE_DEPART_POLICY_RANKUP)
			{
			}
			else if(type_==TYPE_DEPART_POLICY_EVENT_T)
			{
				if(frame_==0)
				{
					apdat_.PriPlaySe_downBgmVolume(1);
				}
				if(frame_==3)
				{
					apdat_.PlaySe(1);
				}
				if(frame_==40)
				{
					apdat_.SetBgmVolume();
				}
				frame_++;
				
				for(int i=0;i<4;i++)
				{
					Update_miniC(i);
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					if(frame_ < 40)
					{
						frame_ = 40;
					}
					else if(frame_ >= 40)
					{
						p_data.DiscoverTenant(apdat_.chipModels_K_[value1_]);
						
						gFormMan.Pop();
					}
				}
			}
			else if(type_== 26)
			{
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					gFormMan.Pop();
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_== TYPE_SPFLOOR_DICTIONARY || type_ == TYPE_SPFLOOR_DICTIONARY_TBUY)
			{
				// Special floor dictionary. The plain type browses all entries with L and R. The
				// TBUY type ignores L and R and shows the entry whose id_ equals value1_, falling
				// back to index 0 when none matches.
				frame_ = (frame_ + 1) % int.MaxValue;
				
				if(type_== TYPE_SPFLOOR_DICTIONARY)
				{
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
						page_ = (page_+1)%spFloor_v.Size();
					
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
						page_ = (page_-1+spFloor_v.Size())%spFloor_v.Size();
				}
				else
				{
					int i_idx=0;
					for(int i=0;i<spFloor_v.Size();i++)
					{
						SpFloor tmpspf = (SpFloor)spFloor_v.ElementAt(i);
						if(tmpspf.id_==value1_)
						{
							i_idx = i;
							break;
						}
					}
					page_ = i_idx;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					gFormMan.Pop();
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == TYPE_TENANT_INFO)
			{
				// Like type 22, except select_ cycles over 3 values and L and R work on every
				// page.
				int old_page = page_;

				frame_++;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					page_ = (page_ - 1  + 3) % 3;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					page_ = (page_ + 1) % 3;
				}
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U) || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_ = 0;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					value1_--;
					if(value1_<0)
					{
						value1_=11;
						select_ = (select_ + 1) % 3;
					}
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					value1_++;
					if(value1_>11)
					{
						value1_=0;
						select_ = (select_ - 1  + 3) % 3;
					}
				}
				
				if(apdat_.IsPushSoftLabel(TYPE_SERVICE_DEVELOP))
				{
					select_ = (select_ + 1) % 3;
				}
				
				if(old_page != page_)
				{
					if(page_ == 2)
					{
						base.SetSoftLabel(main.AppData.softLabels_[TYPE_SERVICE_DEVELOP], base.GetRightSoftLabel(), null, null);
					}
					else
					{
						int left_label = softLabels_[type_][0];
						int right_label = softLabels_[type_][1];
						base.SetSoftLabel(main.AppData.softLabels_[left_label], main.AppData.softLabels_[right_label], null, null);
					}
				}

				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					// Decide on pages 0 and 1 opens equipping for the tenant, or shows a dialog if
					// it has no service slots. Decide on page 2 does nothing.
					if(page_ != 2)
					{
						if(tenant.tenantData.num_serviceEquip==0)
						{
							SubForm sform = MakeDialog("装備できません");
							return base.Push(sform);
						}

						SubForm tmpsf = new SubForm(TYPE_SKILL_EQUIP);
						return base.Push(tmpsf);
					}
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == TYPE_TENANT_INFO_2)
			{
				// Bonus entries are shown 6 per page, plus 2 extra pages. With 7 entries:
				// (7-1)/6+1+2 = 4 pages. With 0 entries, integer division gives -1/6 = 0, so there
				// are 3 pages. The last page takes the role of page 2 in type 22.
				int max_page = (tBonusInfo_v.Size()-1) / 6 + 1 + 2;
				
				int old_page = page_;
				
				frame_++;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					page_ = (page_ - 1  + max_page) % max_page;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					page_ = (page_ + 1) % max_page;
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U) || canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_ = 0;
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L) && page_ == max_page-1)
				{
					value1_--;
					if(value1_<0)
					{
						value1_=11;
						select_ = (select_ + 1) % 2;
					}
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R) && page_ == max_page-1)
				{
					value1_++;
					if(value1_>11)
					{
						value1_=0;
						select_ = (select_ - 1  + 2) % 2;
					}
				}
				
				if(apdat_.IsPushSoftLabel(TYPE_SERVICE_DEVELOP))
				{
					select_ = (select_ + 1) % 2;
				}
				
				if(old_page != page_)
				{
					if(page_ == max_page-1)
					{
						base.SetSoftLabel(main.AppData.softLabels_[TYPE_SERVICE_DEVELOP], base.GetRightSoftLabel(), null, null);
					}
					else
					{
						int left_label = softLabels_[type_][0];
						int right_label = softLabels_[type_][1];
						base.SetSoftLabel(main.AppData.softLabels_[left_label], main.AppData.softLabels_[right_label], null, null);
					}
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					// Only decide on page 0 does anything: it opens the service on/off screen if
					// the tenant has service slots.
					if(page_ == 0)
					{
						if(tenant.tenantData.num_serviceEquip==0)
						{
							SubForm sform = MakeDialog("サービスを導入できません");
							return base.Push(sform);
						}
						
						SubForm tmpsf = new SubForm(TYPE_SERVICE_ONOFF);
						return base.Push(tmpsf);
					}
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == TYPE_TENANT_INFO_BUILD)
			{
				frame_++;

				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					gFormMan.Pop();
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == TYPE_TENANT_ALL)
			{
				// Tenant list with 8 visible rows. max is at least 7, so the cursor can sit on
				// empty padding rows. L and R cycle page_ through 7 values.
				frame_ = (frame_ + 1) % int.MaxValue;
				
				int limitValue = 8;
				int max = limitValue-1;
				if((tenant_v.Size()-1) > max)
				{
					max = tenant_v.Size()-1;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					select_--;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_++;
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					page_ = (page_-1 + 7)%7;
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					page_ = (page_+1)%7;
				}
				// Moving up from the top sets the cursor to max. The window clamp below then
				// settles scrollValue_ from the new cursor.
				if(select_ == -1)
				{
					scrollValue_ = select_ % max;
					select_ = max;
				}
				else if(select_ == max+1)
				{
					scrollValue_ = 0;
					select_ = 0;
				}
				
				int lim = limitValue;
				int curs = select_;
				
				if(curs >= scrollValue_ + lim)
				{
					scrollValue_ = curs - (lim - 1);
				}
				if(curs < scrollValue_)
				{
					scrollValue_ = curs;
				}
				
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					if(select_ < tenant_v.Size())
					{
						TenantData tmpTenant = (TenantData)tenant_v.ElementAt(select_);
						
						// The camera focuses on the tenant's screen position from its house number
						// and floor (update_tmp1 is passed in too). The position is moved right by
						// 16 per unit of size_yoko[0] and down by 32, and the form then closes.
						Vector3D tmp_Vec = Map.GetInstance().GetScreenPosFromAdress(tmpTenant.parent.house_number,tmpTenant.parent.floor,update_tmp1);
						
						tmp_Vec.x=tmp_Vec.x+16*tmpTenant.parent.size_yoko[0];
						tmp_Vec.y=tmp_Vec.y+32f;
						Camera.GetInstance().SetAutoFocusMode(tmp_Vec);
						
						gFormMan.Pop();
					}
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == TYPE_TENANT_INCOME)
			{
				// Two pages, switched with L and R and wrapping.
				frame_ = (frame_ + 1) % int.MaxValue;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
					page_ = (page_-1+2)%2;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
					page_ = (page_+1)%2;
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					gFormMan.Pop();
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == TYPE_TENANT_LVUP)
			{
				// Level-up animation. SE timing runs from frame_, while BGM restore and skipping
				// run from tempAnime_cnt against equipChange_animeTime.
				TenantData gmyTen = tenant.tenantData;
				
				if(frame_==0)
				{
					apdat_.PriPlaySe_downBgmVolume(1);
				}
				if(frame_==3)
				{
					apdat_.PlaySe(1);
				}
				
				if(tempAnime_cnt == equipChange_animeTime[5-1])
				{
					apdat_.SetBgmVolume();
				}
				
				frame_++;
				tempAnime_cnt = (++tempAnime_cnt) % int.MaxValue;
				
				// The jump object is only animated between times [0] and [1].
				if(tempAnime_cnt >= equipChange_animeTime[1-1] && tempAnime_cnt < equipChange_animeTime[2-1])
				{
					tempAnime_jampObj.Update();
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					// The first decide jumps the counter to the end time [4]. The next one closes
					// the form, and if the tenant has unspent bonus points (index 5) it opens the
					// bonus screen for the same model.
					if(tempAnime_cnt < equipChange_animeTime[5-1])
					{
						tempAnime_cnt = equipChange_animeTime[5-1];
					}
					else
					{
						gFormMan.Pop();
						
						if(gmyTen.tenant_bonusParam[5]>0)
						{
							SubForm bonus_select = new SubForm(TYPE_TENANT_BONUS, temp_model.id_);
							return base.Push(bonus_select);
						}
					}
				}
			}
			else if(type_ == TYPE_TENANT_BONUS)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				
				// Bonus point allocation. temp_paramArray holds the pending changes, and index 5
				// is the pool of unspent points. The bottom row (foot_num-1) is the confirm row.
				TenantData gmyTen = tenant.tenantData;
				
				if(dialog_!=null)
				{
					// The "points left" dialog was answered yes. The allocation is committed just
					// as in the confirm path below, and the form closes.
					if(dialog_.result_==0)
					{
						
						// Indices 0, 1 and 4 are added to the tenant. Index 5 is replaced by the
						// points left over.
						gmyTen.tenant_bonusParam[0] += temp_paramArray[0];
						gmyTen.tenant_bonusParam[1] += temp_paramArray[1];
						gmyTen.tenant_bonusParam[4] += temp_paramArray[4];
						gmyTen.tenant_bonusParam[5] = temp_paramArray[5];
						
						// Every tenant built from the same model id has its parameters
						// recalculated, because bonusParam belongs to that model's shared data.
						for(int pti = 0;pti < p_data.tenantData_v.Size(); pti++)
						{
							TenantData pt =	(TenantData)p_data.tenantData_v.ElementAt(pti);
							
							if(pt.parent.chip_tenant.id_ != temp_model.id_)
								continue;
							
							pt.SetParamData();
						}
						
						dialog_ = null;
						return base.Pop();
					}
					dialog_ = null;
				}
				
				int[] base_nextLvParam = GetTenantParamLv(gmyTen, gmyTen.tenant_lv);
				int foot_num = TBONUS_ELEMENT_ID.Length+1;
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					select_ = (select_-1+foot_num)%foot_num;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_ = (select_+1)%foot_num;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L) && select_!=foot_num-1)
				{
					int tmpLvIdx = TBONUS_ELEMENT_ID[select_];
					
					// L moves one point from the selected element back to the pool, never below 0.
					if(temp_paramArray[tmpLvIdx]>0)
					{
						temp_paramArray[tmpLvIdx]--;
						temp_paramArray[5]++;
					}
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R) && select_!=foot_num-1)
				{
					int tmpLvIdx = TBONUS_ELEMENT_ID[select_];
					
					// R takes one point from the pool while base plus pending stays under 999.
					// From base 997 with 1 pending: 998 < 999, so pending becomes 2. The next
					// press sees 999 and stops.
					if(temp_paramArray[5]>0 && base_nextLvParam[tmpLvIdx]+temp_paramArray[tmpLvIdx]<999)
					{
						temp_paramArray[tmpLvIdx]++;
						temp_paramArray[5]--;
					}
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					
					// Decide on an element row only jumps to the confirm row. Decide on the
					// confirm row asks for confirmation if points remain, and otherwise commits at
					// once.
					if(select_!=foot_num-1)
					{
						select_ = foot_num-1;
					}
					else
					{
						if(temp_paramArray[5]>0)
						{
							dialog_ = MakeDialog("ﾎﾞｰﾅｽﾎﾟｲﾝﾄがまだありますが\nよろしいですか", BUTTONSTR_HAI_IIE);
							return base.Push(dialog_);
						}
						
						gmyTen.tenant_bonusParam[0] += temp_paramArray[0];
						gmyTen.tenant_bonusParam[1] += temp_paramArray[1];
						gmyTen.tenant_bonusParam[4] += temp_paramArray[4];
						gmyTen.tenant_bonusParam[5] = temp_paramArray[5];
						
						
						for(int pti = 0;pti < p_data.tenantData_v.Size(); pti++)
						{
							TenantData pt =	(TenantData)p_data.tenantData_v.ElementAt(pti);

							if(pt.parent.chip_tenant.id_ != temp_model.id_)
								continue;

							pt.SetParamData();
						}
						
						return base.Pop();
					}
				}
			}
			
			
			else if(type_==TYPE_SKILL_ALL)
			{
				// Service picker with 6 visible rows. max is at least 5. L and R page by 6 rows.
				int limitValue = 6;
				int max = limitValue-1;
				if((service_v.Size()-1) > max)
				{
					max = service_v.Size()-1;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					select_--;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_++;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					// mv is the largest scroll position. With max=13, mv=8, so from scroll 5 and
					// select 7, R gives 11 and 13, and the loop moves both back to 8 and 10. The
					// cursor keeps its place within the window.
					int mv = max - (limitValue-1);
					select_+=limitValue;
					scrollValue_+=limitValue;
					while(scrollValue_ > mv)
					{
						select_--;
						scrollValue_--;
					}
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					select_-=limitValue;
					scrollValue_-=limitValue;
					while(scrollValue_ < 0)
					{
						select_++;
						scrollValue_++;
					}
				}
				
				if(select_ == -1)
				{
					select_ = max;
					scrollValue_ = select_ % max;
				}
				else if(select_ == max+1)
				{
					scrollValue_ = 0;
					select_ = 0;
				}
				
				
				int curs = select_;
				if(curs >= scrollValue_ + limitValue)
				{
					scrollValue_ = curs - (limitValue - 1);
				}
				if(curs < scrollValue_)
				{
					scrollValue_ = curs;
				}
				
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					// Only services with a held count above 0 can be picked. The id goes to
					// result_, which the equip screen reads through its dialog_ check. This form
					// pops itself, stores the service in service_change and pushes the
					// equip-change animation.
					if(select_ < service_v.Size())
					{
						Service tmpService = (Service)service_v.ElementAt(select_);
						if(p_data.item_numHave[tmpService.id_]>0)
						{
							result_ = tmpService.id_;
							gFormMan.Pop();
							service_change = tmpService;
							SubForm tmpform = new SubForm(TYPE_SKILL_EQUIPCHANGE);
							base.Push(tmpform);
						}
					}
				}
				else if(apdat_.IsPushSoftLabel(TYPE_CUSTOMER_APART_LIST))
				{
					if(select_ < service_v.Size())
					{
						Service tmpService = (Service)service_v.ElementAt(select_);
						
						// This soft label shows the service's explain_ text in a dialog.
						return gFormMan.Push(MakeDialog(tmpService.explain_));
					}
					
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			
			else if(type_== TYPE_SKILL_EQUIP)
			{
				TenantData gmyTen = tenant.tenantData;
				
				// dialog_ is the service picker pushed below. A result other than -1 is a service
				// id: the old service in the slot goes back to item_numHave, one of the new one is
				// taken, and tenant and department data are recalculated.
				if(dialog_!=null)
				{
					int dialog_result = dialog_.result_;
					dialog_ = null;
					if(dialog_result != -1)
					{
						int new_service_id = dialog_result;
						
						int old_service_id = gmyTen.service_id[select_];
						if(old_service_id!=-1)
						{
							p_data.item_numHave[old_service_id]++;
						}
						
						gmyTen.service_id[select_]=-1;
						
						p_data.item_numHave[new_service_id]--;
						gmyTen.service_id[select_] = new_service_id;
						
						tenant.tenantData.SetParamData();
						
						p_data.SetDapartData();
					}
				}

				// Up to 10 slots in two columns of 5. U and D wrap inside a column. With
				// num_serviceEquip=8, U from 0 goes to 4, and U from 5 goes to 7.
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					select_=select_-1;
					if(select_==-1){
						select_ = gmyTen.num_serviceEquip-1;
						if(select_>=5)
						{
							select_=4;
						}
					}
					else if(select_==4)
					{
						select_=gmyTen.num_serviceEquip-1;
					}
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_=select_+1;
					// D past the last slot returns to the top of its column. With 8 slots, 7 goes
					// to 5 and 4 goes to 0.
					if (select_==gmyTen.num_serviceEquip)
					{
						if(select_-1<=4){
							select_=0;
						}else{
							select_=5;
						}
					}
					else if(select_==5)
					{
						select_=0;
					}
				}
				
				// L and R switch columns by adding or subtracting 5 mod 10, clamped to the last
				// slot. With 8 slots, R from 4 gives 9, which is clamped to 7.
				if(tenant.tenantData.num_serviceEquip > 5)
				{
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
					{
						select_=(select_-5+10)%10;
						if(select_>tenant.tenantData.num_serviceEquip-1)
						{
							select_=tenant.tenantData.num_serviceEquip-1;
						}
					}
					
					if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
					{
						select_=(select_+5)%10;
						if(select_>tenant.tenantData.num_serviceEquip-1)
						{
							select_=tenant.tenantData.num_serviceEquip-1;
						}
					}
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					// The slot's current service is stored in serviceSelect_equip, or null when
					// the slot is empty, before the picker opens.
					int tmp_service_id = gmyTen.service_id[select_];
					if(tmp_service_id == -1)
					{
						serviceSelect_equip = null;
					}else{
						serviceSelect_equip = apdat_.service[tmp_service_id];
					}
					
					dialog_ = new SubForm(TYPE_SKILL_ALL);
					return base.Push(dialog_);
				}
				
				if(apdat_.IsPushSoftLabel(TYPE_CUSTOMER_LIST))//外す
				{
					// This soft label empties the slot, returns its service to the held count and
					// recalculates.
					int tmp_service_id = gmyTen.service_id[select_];
					if(tmp_service_id!=-1)
					{
						p_data.item_numHave[tmp_service_id]++;
					}
					
					gmyTen.service_id[select_]=-1;

					tenant.tenantData.SetParamData();
					
					p_data.SetDapartData();
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else if(type_ == TYPE_SKILL_EQUIPCHANGE)
			{
					// Equip-change animation, with the same timing and two-step skip as the
					// level-up screen.
					frame_++;
					tempAnime_cnt = (++tempAnime_cnt) % int.MaxValue;
					
					if(tempAnime_cnt >= equipChange_animeTime[1-1] && tempAnime_cnt < equipChange_animeTime[2-1])
					{
						tempAnime_jampObj.Update();
					}
					
					if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
					{
						if(tempAnime_cnt < equipChange_animeTime[5-1])
						{
							tempAnime_cnt  = equipChange_animeTime[5-1];
						}
						else
						{
							base.Pop();
						}
					}
			}
			else if(type_== TYPE_SKILL_BUY_TOP)
			{
				// Shop top with 4 rows. Rows 0 to 2 open buy, sell and a further buy screen. Row 3
				// asks whether to quit, and a yes (0) closes the shop.
				int max = 4;
				
				if(dialog_!=null)
				{
					int dialogr = dialog_.result_;
					if(dialogr==0)
					{
						return gFormMan.Pop();
					}
					dialog_ = null;
				}

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
					select_ = (select_ - 1  + max) % max;

				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
					select_ = (select_ + 1) % max;
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					if(select_ == 0)
					{
						return base.Push(new SubForm(40));
					}
					else if(select_ == 1)
					{
						return base.Push(new SubForm(TYPE_SKILL_SELL));
					}
					else if(select_ == 2)
					{
						return base.Push(new SubForm(TYPE_SKILL_BUY_SECRET));
					}
					else if(select_ == 3)
					{
						dialog_ = MakeDialog("取引を終了しますか",  BUTTONSTR_HAI_IIE);
						return base.Push(dialog_);
					}

				}
			}
			
			else if(type_ == 40)
			{
				// Buy list with the same paging and scroll rules as TYPE_SKILL_ALL.
				int limitValue = 6;
				int max = limitValue-1;
				if((service_v.Size()-1) > max)
				{
					max = service_v.Size()-1;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_U))
				{
					select_--;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_D))
				{
					select_++;
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_R))
				{
					int mv = max - (limitValue-1);
					select_+=limitValue;
					scrollValue_+=limitValue;
					while(scrollValue_ > mv)
					{
						select_--;
						scrollValue_--;
					}
				}
				
				if(canvas_.CheckKeyRepeat(Canvas.KEY_SELECT_L))
				{
					select_-=limitValue;
					scrollValue_-=limitValue;
					while(scrollValue_ < 0)
					{
						select_++;
						scrollValue_++;
					}
				}
				if(select_ == -1)
				{
					select_ = max;
					scrollValue_ = select_ % max;
				}
				else if(select_ == max+1)
				{
					scrollValue_ = 0;
					select_ = 0;
				}
				int curs = select_;
				if(curs >= scrollValue_ + limitValue)
				{
					scrollValue_ = curs - (limitValue - 1);
				}
				if(curs < scrollValue_)
				{
					scrollValue_ = curs;
				}
				
				if(canvas_.CheckKeyPulse(Canvas.KEY_DECIDE) || (Config.DEBUG_CMD && canvas_.CheckKeyState(TYPE_AREA_BATTLE)))
				{
					if(select_ < service_v.Size())
					{
						Service tmpService = (Service)service_v.ElementAt(select_);
						// Money is checked and then taken here. The count is capped at 99, and the
						// cap is checked before the toast is pushed.
						if(apdat_.save_.lngs[0] >= tmpService.buy_price_)
						{
							if(p_data.item_numHave[tmpService.id_] >= 99)
							{
								return base.Push(MakeDialog("それ以上は購入できません"));
							}
							
							// The purchase toast is pushed before the count and funds change, so
							// these updates still happen on this frame.
							string toastStr = StringUtil.Replace(LT("<0>を購入しました!"),JString.ValueOf(tmpService.name_));
							base.Push(MakeDialog(toastStr));

							// The count rises by one, clamped to 99. The price is subtracted
							// through SubMoney, and the service is marked found.
							p_data.item_numHave[tmpService.id_] = main.AppData.ClampMax(p_data.item_numHave[tmpService.id_] + 1, 99);
							apdat_.SubMoney(tmpService.buy_price_);
							p_data.item_numFind[tmpService.id_] = true;
						}
						else
						{
							return base.Push(MakeDialog("お金が足りません"));
						}
					}
				}
				else if(apdat_.IsPushSoftLabel(3))//戻る
				{
					gFormMan.Pop();
				}
			}
			else
			{
				// Any type_ not handled above is updated by Update2, and its result is returned.
				return Update2();
			}
			return true;
		}
	}
}

/*
 * Runs one frame of a pushed sub-form. It first advances shared counters, plays any queued jingle
 * and animates two sound-effect entries, then branches on type_ to a per-screen handler. Each
 * handler reads key pulses, key repeats or soft labels, updates select_, page_, scrollValue_ or
 * the value fields, and pushes child forms or dialogs or pops itself. A child dialog is kept in
 * dialog_, and its result_ is read on a later frame, so most handlers deal with dialog_ before
 * reading new input. The bool from Push, Pop or the form-manager helpers is returned directly;
 * branches that neither return nor match reach UpdateOtherScreens.
 */
using java.lang;
using java.io;
using java.util;
using bririlin.common.cfg;
using bririlin.common.util;
using bririlin.unity.animation;
using bririlin.unity.file;
using bririlin.unity.form;
using bririlin.unity.graph;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using city;
using game;
using data;
namespace form {	
	/// <summary>
	/// Screen type chosen by type_; UpdateScreen handles the menu, dialog, talk, event, settings,
	/// manual, save, score and catalogue screens and falls through to UpdateOtherScreens for any
	/// type it does not match, and after any branch that does not return early.
	/// </summary>
	public partial class SubForm : MyFormBase {
		/// <summary>
		/// The result is whatever Push, Pop or form-manager call ends the chosen branch. A branch
		/// with no early return falls through to UpdateOtherScreens, so that method can also run in
		/// the same frame.
		/// </summary>
		private bool UpdateScreen() {
			FormManager formMan = FormManager.GetInstance();
			// The modulo wraps the counter to 0 before it can overflow: at int.MaxValue - 1,
			// adding 1 gives int.MaxValue, and int.MaxValue % int.MaxValue is 0.
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			// A jingle_ of -1 means nothing is queued. Resetting it afterwards means a queued
			// jingle plays on exactly one frame.
			if(jingle_ != - 1) {
				apdat_.PlayJingle(jingle_);
			}
			jingle_ = - 1;
			apdat_.resCom_.seb[0].Frame();
			apdat_.resCom_.seb[1].Frame();
			// Types 1 and 12 are plain selection lists. Any leftover dialog_ is dropped without
			// reading its result.
			if(type_ == 1 || type_ == 12) {
				if(dialog_ != null) {
					dialog_ = null;
				}
				if(canvas_.CheckKeyRepeat(262144)) {
					// Selection wraps: with 3 buttons, select_ 2 becomes 0.
					select_ = (select_ + 1) % selectButtons_.Length;
				} else if(canvas_.CheckKeyRepeat(65536)) {
					// Adding Length before the modulo keeps the result non-negative: select_ 0
					// with 3 buttons gives (0 - 1 + 3) % 3 = 2.
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				} else if(canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// result_ holds the chosen index after the pop. When Config.DEBUG_CMD is set,
					// key state 64 also selects.
					result_ = select_;
					formMan.Pop();
					// Type 12 opens the site in a browser only when the first button (index 0) is
					// chosen, after the form has been popped.
					if(type_ == 12 && result_ == 0) {
						Canvas.OpenBrowser(GameDefines.URL_SITE);
					}
				} else if(apdat_.IsPushSoftLabel(3)) {
					formMan.Pop();
				}
			} else if(type_ == 2) {
				// Type 2 is the top menu. A returned dialog result of -1 closes every menu form.
				if(dialog_ != null) {
					int dialogResult = dialog_.result_;
					dialog_ = null;
					if(dialogResult == - 1) {
						return apdat_.RemoveAllMenuForms();
					}
				}
				// Child menus open to the right of this one, at x_ + 64 and 22 pixels per row:
				// select_ 2 puts the child at y_ + 45.
				int width = 64;
				// FrameMenu returns null until an entry is chosen; menu[0] is the chosen entry's
				// id.
				int[] menu = FrameMenu();
				if(menu != null) {
					int menuId = menu[0];
					if(menuId == 10) {
						// Event 40 runs only the first time this entry is chosen.
						if(!apdat_.CheckAlreadyEvent(40)) {
							apdat_.ExecEvent(40, null, null);
						}
						Push(new SubForm(15));
					} else if(menuId == 24) {
						return Push(new SubForm(TYPE_ITEM_MENU, x_ + width, y_ + 22 * select_ + 1));
					} else if(menuId == 22) {
						Vector ary = apdat_.GetInvestList();
						// With no investment plans, this menu is popped and a dialog is pushed
						// instead of the list form.
						if(ary.Size() == 0) {
							Pop();
							return Push(MakeDialog(LT("投資計画が\nありません")));
						} else {
							SubForm sb = new SubForm(TYPE_INVEST_LIST);
							sb.ary1_ = ary;
							Push(sb);
						}
					} else if(menuId == 11) {
						return Push(new SubForm(14, x_ + width, y_ + 22 * select_ + 1));
					} else if(menuId == 12) {
						return Push(new SubForm(3, x_ + width, y_ + 22 * select_ + 1));
					} else if(menuId == 0) {
						return Push(new SubForm(4, x_ + width, y_ + 22 * select_ + 1));
					}
					// Ids 10 and 22 (when the list is not empty) fall through here after their
					// push, as do unmatched ids.
					return apdat_.RemoveAllMenuForms();
				} else if(apdat_.IsPushSoftLabel(7)) {
					return Push(new SubForm(8));
				}
			} else if(type_ == TYPE_ITEM_MENU) {
				// In this submenu a dialog result of 0 pops the menu. Returning false skips input
				// handling for that frame.
				if(dialog_ != null) {
					if(dialog_.result_ == 0x00) {
						Pop();
					}
					dialog_ = null;
					return false;
				}
				int[] menu = FrameMenu();
				if(menu != null) {
					int menuId = menu[0];
					if(menuId == 15) {
						Vector itemList = apdat_.GetItemListMenu();
						// An empty item list runs event 28 instead of opening the list form.
						if(itemList.Size() == 0x00) {
							apdat_.ExecEvent(28, null, null);
							return true;
						} else {
							SubForm sb = new SubForm(18);
							// The Vector of items is converted to an int array for the type 18
							// form.
							sb.list1_ = apdat_.IntegerVectorToIntAry(itemList);
							Push(sb);
						}
					} else if(menuId == 20) {
						Push(new SubForm(TYPE_CREATE_ITEM_LIST));
					} else if(menuId == 16) {
						Push(new SubForm(TYPE_PURCHASE_LICENSE_LIST));
					} else if(menuId == 26) {
						Push(new SubForm(TYPE_TOKUSANHIN_LIST));
					}
					return apdat_.RemoveAllMenuForms();
				}
			} else if(type_ == 14) {
				if(dialog_ != null) {
					if(dialog_.result_ == 0x00) {
						Pop();
					}
					dialog_ = null;
					return false;
				}
				int[] menu = FrameMenu();
				if(menu != null) {
					int menuId = menu[0];
					if(menuId == 18) {
						// While contestOperation_ is set, event 138 runs instead of opening the
						// contest list.
						if(apdat_.contestOperation_ != null) {
							apdat_.ExecEvent(138, null, null);
							return true;
						} else {
							Push(new SubForm(TYPE_CONTEST_LIST));
						}
					} else if(menuId == 25) {
						Push(new SubForm(TYPE_IMPROVEMENT_CROP_LIST));
					} else if(menuId == 19) {
						// Only non-null requests with state_ 1 are counted. If there are none, a
						// dialog is shown and the list form is not opened.
						int cnt = 0x00;
						for(int i = 0; i < apdat_.requestData_.Length; i++) {
							if(apdat_.requestData_[i] == null) continue;
							if(apdat_.requestData_[i].state_ != 1) continue;
							cnt++;
						}
						if(cnt == 0x00) {
							return Push(MakeDialog(LT("依頼がありません")));
						}
						Push(new SubForm(TYPE_REQUEST_LIST));
					}
					return apdat_.RemoveAllMenuForms();
				}
			} else if(type_ == 3) {
				if(dialog_ != null) {
					if(dialog_.result_ == 0x00) {
						Pop();
					}
					dialog_ = null;
					return false;
				}
				int[] menu = FrameMenu();
				if(menu != null) {
					int menuId = menu[0];
					if(menuId == 13) {
						Push(new SubForm(16));
					} else if(menuId == 23) {
						Push(new SubForm(19));
					} else if(menuId == 14) {
						Push(new SubForm(TYPE_RESIDENT_LIST));
					} else if(menuId == 21) {
						// If the index in save slot 21 has reached the
						// last bible entry, a dialog is shown instead of the form.
						if(apdat_.save_.ints[21] >= apdat_.bibleData_.Length - 1) {
							return Push(MakeDialog(LT("バイブルがありません")));
						}
						Push(new SubForm(60));
					} else if(menuId == 17) {
						SubForm sb = new SubForm(TYPE_COMBINATION_DETAIL);
						sb.value1_ = - 1;
						Push(sb);
					}
					return apdat_.RemoveAllMenuForms();
				}
			} else if(type_ == 4) {
				// Type 4 is the system menu.
				if(dialog_ != null) {
					if(dialog_.result_ == 0x00) {
						// Result 0 is "yes": dialog 99 opens the site, dialog 100
						// goes back to title without saving, and any other dialog (the quit
						// prompt) removes every form.
						if(dialog_.dialogId_ == 99) {
							dialog_ = null;
							Canvas.OpenBrowser(GameDefines.URL_SITE);
						} else if(dialog_.dialogId_ == 100) {
							dialog_ = null;
							return formMan_.ChangeCurrentForm(apdat_.frmTitle_, false);
						} else {
							return formMan_.RemoveAllForms();
						}
					}
					// Any other dialog result only clears dialog_, and menu handling continues in
					// the same frame.
					dialog_ = null;
				}
				int[] menu = FrameMenu();
				if(menu != null) {
					int menuId = menu[0];
					if(menuId == 1) {
						Push(new SubForm(8));
					} else if(menuId == 2) {
						Push(new SubForm(6));
					} else if(menuId == 3) {
						Push(new SubForm(7));
					} else if(menuId == 4) {
						// In a trial build, a talk form replaces the high-score RankForm.
						if(Config.TRIAL_VERSION) {
							return Push(MakeTalkForm(0, "ハイスコアは<br>正式版でご利用頂けます!!", null));
						} else {
							Push(new RankForm());	
						}
					} else if(menuId == 5) {
						// When B_NeedCallSDKQuit is set, the SDK quit call replaces the quit
						// confirmation dialog.
						if(GameDefines.B_NeedCallSDKQuit) {
							TalkingDataGA.DoSDKCallQuit();
							return true;
						} else {
							dialog_ = MakeDialog(LT("ゲームを終了します"), BUTTONSTR_HAI_IIE, 1);
							return Push(dialog_);
						}
					} else if(menuId == 9) {
						dialog_ = MakeDialog(En() ? "Return to the title screen without saving?" : "ゲームを保存せず\nタイトルへ戻りますか？", BUTTONSTR_HAI_IIE, 1);
						// Tagging the dialog with dialogId_ 100 lets the yes-branch above tell it
						// apart from the quit prompt.
						dialog_.dialogId_ = 100;
						return Push(dialog_);
					}
					return apdat_.RemoveAllMenuForms();
				} else if(apdat_.IsPushSoftLabel(11)) {
					Canvas.OpenBrowser(GameDefines.URL_SITE);
					return true;
				}
			} else if(type_ == 13) {
				// Type 13 restarts BGM 1 whenever sound slot 0 reports state 3.
				if(apdat_.resSound_.sound[0].GetState() == 0x3) {
					apdat_.PlayBgm(0x01);
				}
				if(dialog_ != null) {
					// A yes answer pops this form with result_ already set by the menu choice
					// below: 1 for entry 7, 2 for entry 8.
					if(dialog_.result_ == 0x00) {
						return Pop();
					}
					dialog_ = null;
				}
				int[] menu = FrameMenu();
				if(menu != null) {
					int menuId = menu[0];
					// Entry 6 pops at once with result_ 0 and no confirmation.
					if(menuId == 6) {
						result_ = 0x00;
						return Pop();
					}
					if(menuId == 7) {
						result_ = 0x01;
						dialog_ = MakeDialog(LT("今のセーブデータに\n上書きされます"), BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					} else if(menuId == 8) {
						result_ = 0x02;
						dialog_ = MakeDialog(LT("今のセーブデータは\n消えてしまいます"), BUTTONSTR_HAI_IIE, 1);
						return Push(dialog_);
					}
				}
			} else if(type_ == 0) {
				// Type 0 is the talk window. textLay_ advances every frame.
				textLay_.Frame();
				apdat_.resCom_.seb[0x08].Frame();
				if(canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// A press while the text is still running flushes it (see the else below). A
					// press after it ends advances to the next page.
					if(textLay_.IsEnd()) {
						textIdx_++;
						if(textIdx_ < textAry_.Length) {
							textLay_.SetText(textAry_[textIdx_]);
						} else {
							// A nextIndex_ of -1 ends the talk chain.
							if(nextIndex_ == -1) {
								return Pop();
							} else {
								string talk = AppData.talks_[nextIndex_];
								// talkArg_ is substituted before splitting, so the replacement
								// applies to every field.
								if(talkArg_ != null) {
									talk = StringUtil.Replace(talk, talkArg_);
								}
								// Each talk entry is tab-separated: field 0 is the character
								// index, field 1 is the next talk index, and the rest are pages.
								// For example, "3\t-1\tA\tB" gives character 3, no follow-up, and
								// the pages A and B.
								string[] text = StringUtil.Split(talk, "\t");
								int charaIndex = JInteger.ParseInt(text[0x00]);
								// A character index of -1 falls back to save_.ints[8]. If that is
								// also -1, index 0 is used.
								if(charaIndex == - 1) {
									charaIndex = apdat_.save_.ints[0x08];
								}
								if(charaIndex == - 1) {
									charaIndex = 0x00;
								}
								humanCharaIndex_ = charaIndex;
								nextIndex_ = JInteger.ParseInt(text[0x01]);
								textAry_ = new string[text.Length - 0x02];
								JSystem.Arraycopy(text, 0x02, textAry_, 0x00, text.Length - 0x02);
								textIdx_ = 0x00;
								textLay_.SetText(textAry_[textIdx_]);
							}
						}
					} else {
						textLay_.Flush();
					}
				}
			} else if(type_ == 5) {
				// Type 5 shows event pages. Input is ignored until frame_ reaches 17; this branch
				// never advances frame_, and the debug key jumps it straight to 17.
				if(Config.DEBUG_CMD && canvas_.CheckKeyState(64)) {
					frame_ = 17;
				}
				if(frame_ >= 17) {
					apdat_.resCom_.seb[0x08].Frame();
					if(canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
						page_++;
						if(page_ < eventIds_.Length) {
							// If SetEvent throws, the form pops. The exception is logged only when
							// Config.PRINT is set.
							try {
								SetEvent(page_);
							} catch(System.Exception e) {
								if(Config.PRINT) {
									Log.Info(e);
								}
								return Pop();
							}
						} else {
							return Pop();
						}
					}
				}
			} else if(type_ == 6) {
				// Type 6 is the settings screen. frame_ cycles through 0 to 19.
				frame_ = (frame_ + 1) % 20;
				if(canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ - 1 + CONFIG_NAMES.Length) % CONFIG_NAMES.Length;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % CONFIG_NAMES.Length;
				}
				// The stored value is read with a default of 0. Entries marked reversed are
				// flipped between 0 and 1, so the display index is the inverse of the stored
				// value.
				int value = GetTouchValue(CONFIG_VALUES[select_], 0x00);
				if(CONFIG_VALUE_REVERSE[select_])
					value = (value + 1) % 2;
				// For orientation, a stored -1 becomes display index 0 and any other stored value
				// becomes 1.
				if(select_ == CONFIG_ORIENTATION) {
					if(value == - 1) {
						value = 0x00;
					} else {
						value = 0x01;
					}
				}
				// currentValue keeps the displayed index so that a change can be detected below.
				int currentValue = value;
				// The speed entry can be changed only while sysSave_.ints[11] is non-zero.
				if(select_ != CONFIG_SPEED || apdat_.sysSave_.ints[0x0b] != 0x00) {
					if(canvas_.CheckKeyRepeat(65536)) {
						// The value wraps within CONFIG_VALUE_MAX: with a maximum of 3, 0 becomes
						// 2.
						value = (value - 1 + CONFIG_VALUE_MAX[select_]) % CONFIG_VALUE_MAX[select_];
					}
					if(canvas_.CheckKeyRepeat(262144)) {
						value = (value + 1) % CONFIG_VALUE_MAX[select_];
					}
				}
				if(currentValue != value) {
					// The inverse mapping is applied before storing. Reversed entries are flipped
					// back; orientation index 0 is stored as -1, and index 1 is stored as
					// app_.GetOrientation().
					if(CONFIG_VALUE_REVERSE[select_])
						value = (value + 1) % 2;
					if(select_ == CONFIG_ORIENTATION) {
						if(value == 0x00) {
							value = - 1;
						} else {
							value = app_.GetOrientation();
						}
					}
					SetTouchValue(CONFIG_VALUES[select_], value);
				}
				// Soft label 3 saves the system data. If saving throws, the error is logged and
				// the form still pops.
				if(apdat_.IsPushSoftLabel(3)) {
					try {
						apdat_.SaveSystem();
					} catch(System.Exception e) {
						if(Config.PRINT) {
							Log.Info(e);
						}
					}
					return Pop();
				}
			} else if(type_ == 7) {
				// Type 7 is the manual. frame2_ counts upward and wraps before overflow.
				frame_ = (frame_ + 1) % 20;
				frame2_ = (frame2_ + 1) % int.MaxValue;
				int tmpPage = page_;
				// Moving forward past the last page wraps back to page 0.
				if(canvas_.CheckKeyPulse(1048576) || canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1) % apdat_.manualTexts_.Length;
				}
				if(canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + apdat_.manualTexts_.Length) % apdat_.manualTexts_.Length;
				}
				// The text is reset only when the page changed, then flushed so the whole page
				// shows at once.
				if(tmpPage != page_) {
					textLay_.SetText(apdat_.manualTexts_[page_]);
					textLay_.Flush();
				}
				if(apdat_.IsPushSoftLabel(0x03, 1048576)) {
					return Pop();
				}
				// ary1_ must hold at least three Human objects. hu1 stays still, while hu2 and hu3
				// move left by 3 each frame and jump from below 20 back to 220.
				Human hu1 = (Human) ary1_.ElementAt(0x00);
				Human hu2 = (Human) ary1_.ElementAt(0x01);
				Human hu3 = (Human) ary1_.ElementAt(0x02);
				hu2.x_ -= 3f;
				if(hu2.x_ < 20) {
					hu2.x_ = 220;
				}
				// The 60-to-64 window is wider than the step of 3, so hu2 cannot skip past it.
				// Passing through the window clears value2_.
				if(value2_ == 1 && hu2.x_ >= 60 && hu2.x_ <= 64) {
					value2_ = 0x00;
				}
				hu2.frame_ = (hu2.frame_ + 1) % int.MaxValue;
				hu3.x_ -= 3f;
				if(hu3.x_ < 20) {
					hu3.x_ = 220;
					value1_ = 1;
				}
				// After a wrap (value1_ 1), hu3 passing 22 to 26 pixels left of hu1 increments
				// value3_. Every odd count sets value2_: counts 1 and 3 set it, count 2 does not.
				if(value1_ == 1 && hu3.x_ >= hu1.x_ - 26 && hu3.x_ <= hu1.x_ - 22) {
					value1_ = 0x00;
					value3_++;
					if(value3_ % 2 == 1) {
						value2_ = 1;
					}
				}
				hu3.frame_ = (hu3.frame_ + 1) % int.MaxValue;
			} else if(type_ == 8) {
				// Type 8 saves the game. State 0 moves to 1, so one frame passes before SaveGame
				// runs on the next frame.
				if(saveState_ == 0x00) {
					saveState_ = 0x01;
				} else if(saveState_ == 0x01) {
					try {
						apdat_.SaveGame();
						text_ = LT("ゲームセーブ完了");
					} catch(System.Exception e) {
						if(Config.PRINT) {
							Log.Info(e);
						}
						// The failure text adds apdat_.saveLine_ and the exception text.
						text_ = LT("セーブに失敗しました") + "【" + apdat_.saveLine_ + "】" + e.ToString();
					}
					// State 2 is reached whether or not the save succeeded. The screen then waits
					// for soft label 3 or key 1048576.
					saveState_ = 0x02;
				} else if(saveState_ == 0x02) {
					if(apdat_.IsPushSoftLabel(0x03, 1048576)) {
						return Pop();
					}
				}
			} else if(type_ == 9) {
				// Type 9 is a paged viewer with pagesNum_ pages.
				frame_ = (frame_ + 1) % 20;
				if(canvas_.CheckKeyRepeat(65536)) {
					page_ = (page_ - 1 + pagesNum_) % pagesNum_;
				}
				if(canvas_.CheckKeyRepeat(262144)) {
					page_ = (page_ + 1 + pagesNum_) % pagesNum_;
				}
				if(canvas_.CheckKeyPulse(1048576) || (Config.DEBUG_CMD && canvas_.CheckKeyState(64))) {
					// A press advances one page, and pressing past the last page pops the form
					// instead of wrapping.
					page_++;
					if(page_ >= pagesNum_) {
						return Pop();
					}
				}
				if(apdat_.IsPushSoftLabel(3)) {
					return Pop();
				}
			} else if(type_ == 10) {
				// Type 10 is a timed form. value1_ is the frames left: a starting value of 30 pops
				// on the 30th update.
				value1_--;
				if(value1_ <= 0x00) {
					return Pop();
				}
			} else if(type_ == 11) {
				// Type 11 is the final score screen. The score is the sum of element 2 of every
				// long[] in ary1_.
				long score = 0x00;
				for(int i = 0x00; i < ary1_.Size(); i++) {
					long[] data = (long[]) ary1_.ElementAt(i);
					score += data[0x02];
				}
				int step = 1;
				frame_ = (frame_ + 1) % int.MaxValue;
				// Nothing happens for the first 20 frames. After that, the list scrolls one row
				// per frame until Size() - 4: with 10 rows, it scrolls during frames 20 to 26 and
				// stops at 6. Only after that is input read.
				if(frame_ < 20) {
				} else if(frame_ - 20 <= ary1_.Size() * step - 0x04) {
					scrollValue_ = (frame_ - 20) / step;
					if(scrollValue_ > ary1_.Size() - 0x04) {
						scrollValue_ = ary1_.Size() - 0x04;
					}
				} else {
					if(canvas_.CheckKeyPulse(1048576)) {
						// Event 403 is used unless the score is strictly above the stored high
						// score. In that case the high score and the name in save_.strs[0] are
						// copied into sysSave_, and event 402 is used.
						value1_ = 403;
						if(apdat_.GetHighScore() < score) {
							apdat_.SetHighScore(score);
							apdat_.sysSave_.strs[0x00] = apdat_.save_.strs[0x00];
							value1_ = 402;
						}
						Property sysSave = apdat_.sysSave_;
						ByteArrayOutputStream os = new ByteArrayOutputStream();
						// bins[0] holds short pairs of stock index and scaled stock. A positive
						// stock that scales to 0 is written as 1.
						for(int i = 0x00; i < apdat_.stock_.Length; i++) {
							StreamUtil.WriteShort(os, (short) i);
							int sv = apdat_.stock_[i] * 25 / POINT_DIV_QUANTITY;
							if(apdat_.stock_[i] > 0 && sv == 0) sv = 1;
							StreamUtil.WriteShort(os, (short) sv);
						}
						sysSave.bins[0x00] = os.ToByteArray();						
						os.Close();
						os = new ByteArrayOutputStream();
						// bins[1] lists models that pass Check(64), have company_ -1 or type_ 19,
						// are not type_ 16, and have no crop. The count written is the held count
						// plus the size of the buildable list on the map.
						for(int index = 0x00 ; index < apdat_.chipModels_.Length; index++) {
							if(apdat_.chipModels_[index] == null) continue;
							if(!apdat_.chipModels_[index].Check(64))
								continue;
							if(apdat_.chipModels_[index].company_ != -1 && apdat_.chipModels_[index].type_ != 19)
								continue;
							if(apdat_.chipModels_[index].type_ == 16)
								continue;
							if(apdat_.chipModels_[index].crop_ != -1)
								continue;
							int haveCnt = apdat_.haveChipModels_[index];
							haveCnt += apdat_.map_.GetEnableBuildingList(apdat_.chipModels_[index]).Size();
							StreamUtil.WriteShort(os, (short) apdat_.chipModels_[index].id_);
							StreamUtil.WriteShort(os, (short) haveCnt);
						}
						sysSave.bins[0x01] = os.ToByteArray();
						os.Close();
						
						os = new ByteArrayOutputStream();
						// bins[2] pairs each non-null model id with its chipItemIndex_.
						for(int index = 0x00 ; index < apdat_.chipModels_.Length; index++) {
							if(apdat_.chipModels_[index] == null) continue;
							StreamUtil.WriteShort(os, (short) apdat_.chipModels_[index].id_);
							StreamUtil.WriteShort(os, (short) apdat_.chipModels_[index].chipItemIndex_);
						}
						sysSave.bins[0x02] = os.ToByteArray();
						os.Close();
						
						os = new ByteArrayOutputStream();
						// bins[9] holds one int per factory element, scaled by 10 /
						// POINT_DIV_QUANTITY, with the same minimum-of-1 rule for positive values.
						for(int i = 0x00; i < apdat_.factory_.elements_.Length; i++) {
							int sv = apdat_.factory_.elements_[i] * 10 / POINT_DIV_QUANTITY;
							if(apdat_.factory_.elements_[i] > 0 && sv == 0) sv = 1;
							StreamUtil.WriteInt(os, sv);
						}
						sysSave.bins[0x09] = os.ToByteArray();
						os.Close();
						
						os = new ByteArrayOutputStream();
						// bins[4] lists the indexes of items whose createOk_ is set. bins[6] lists
						// the indexes of combinations with state_ 1.
						for(int i = 0x00; i < apdat_.itemData_.Length; i++) {
							if(apdat_.itemData_[i] == null) continue;
							if(!apdat_.itemData_[i].createOk_) continue;
							StreamUtil.WriteShort(os, (short) i);
						}
						sysSave.bins[0x04] = os.ToByteArray();
						os.Close();

						os = new ByteArrayOutputStream();
						for(int i = 0x00; i < apdat_.combinations_.Length; i++) {
							if(apdat_.combinations_[i] == null) continue;
							if(apdat_.combinations_[i].state_ != 1) continue;
							StreamUtil.WriteShort(os, (short) i);
						}
						sysSave.bins[0x06] = os.ToByteArray();
						os.Close();

						os = new ByteArrayOutputStream();
						for(int i = 0x00; i < apdat_.combinations_.Length; i++) {
							if(apdat_.combinations_[i] == null) continue;
							if(apdat_.combinations_[i].state_ != 1) continue;
							StreamUtil.WriteShort(os, (short) i);
						}
						sysSave.bins[0x06] = os.ToByteArray();
						os.Close();

						os = new ByteArrayOutputStream();
						// The count byte must come before the entries, so the first pass only
						// counts type 0 humans whose character passes Check(2). The second pass
						// writes id, equipment 0 and equipment 1 for those same humans.
						int cnt = 0x00;
						for(int i = 0x00; i < apdat_.humans_.Size(); i++) {
							Human hu = (Human) apdat_.humans_.ElementAt(i);
							if(hu.type_ != 0)
								continue;
							data.Character ca = hu.GetCharacter();
							if(ca.Check(2)) {
								cnt++;
							}
						}
						StreamUtil.WriteByte(os, (sbyte) cnt);
						for(int i = 0x00; i < apdat_.humans_.Size(); i++) {
							Human hu = (Human) apdat_.humans_.ElementAt(i);
							if(hu.type_ != 0)
								continue;
							data.Character ca = hu.GetCharacter();
							if(ca.Check(2)) {
								StreamUtil.WriteShort(os, (short) ca.id_);
								StreamUtil.WriteShort(os, (short) hu.equipment_[0x00]);
								StreamUtil.WriteShort(os, (short) hu.equipment_[0x01]);
							}
						}
						sysSave.bins[0x07] = os.ToByteArray();
						os.Close();
						
						os = new ByteArrayOutputStream();
						// bins[8] starts with the crop array length as a byte. Each non-null crop
						// then writes its id and six up values divided by 10: an upPrice_ of 125
						// is stored as 12.
						StreamUtil.WriteByte(os, (sbyte) apdat_.cropData_.Length);
						for(int i = 0x00; i < apdat_.cropData_.Length; i++) {
							if(apdat_.cropData_[i] == null) continue;
							CropData crop = apdat_.cropData_[i];
							StreamUtil.WriteShort(os, (short) crop.id_);
							StreamUtil.WriteShort(os, (short) (crop.upPrice_ / 10));
							StreamUtil.WriteShort(os, (short) (crop.upQuantity_ / 10));
							StreamUtil.WriteShort(os, (short) (crop.upTaste0_ / 10));
							StreamUtil.WriteShort(os, (short) (crop.upTaste1_ / 10));
							StreamUtil.WriteShort(os, (short) (crop.upTaste2_ / 10));
							StreamUtil.WriteShort(os, (short) (crop.upTaste3_ / 10));
						}
						sysSave.bins[0x08] = os.ToByteArray();
						os.Close();
						// sysSave_.ints[12] takes save_.ints[17]. The system data is then saved
						// before the result event runs.
						sysSave.ints[0x0c] = apdat_.save_.ints[0x11];
						apdat_.SaveSystem();
						// The event argument is the player name, a tab, then the comma-separated
						// score.
						apdat_.ExecEvent(value1_, apdat_.save_.strs[0x00] + "\t" + AppData.CommaSeparate(score), null);
						return Pop();
					} else if(canvas_.CheckKeyRepeat(131072)) {
						// Manual scrolling is clamped between 0 and Size() - 4.
						if(ary1_.Size() > 0x00) {
							scrollValue_--;
							if(scrollValue_ < 0x00) {
								scrollValue_ = 0x00;
							}
						}
					} else if(canvas_.CheckKeyRepeat(524288)) {
						if(ary1_.Size() > 0x00) {
							scrollValue_++;
							if(scrollValue_ > ary1_.Size() - 0x04) {
								scrollValue_ = ary1_.Size() - 0x04;
							}
						}
					}
				}
			} else if(type_ == 15) {
				// Type 15 is the build list, shown as two columns: an even select_ is the left
				// column, an odd one is the right, and select_ / 2 is the row.
				formMan_.DrawAllForms();
				int step = 3;
				// Input waits until frame_ reaches 3; this branch never advances frame_.
				if(frame_ >= step) {
					int moveCategory = 0x00;
					// maxCategory is the last selectable index. It is at least 5 and is raised to
					// an odd number so both columns have the same rows: 9 entries give 8, which
					// becomes 9.
					int maxCategory = 5;
					if(buildList_[buildCategory_].Length - 1 > maxCategory) {
						maxCategory = buildList_[buildCategory_].Length - 1;
					}
					if(maxCategory % 2 == 0x00) {
						maxCategory++;
					}
					// Moving up from the top row wraps to the bottom row in the same column. With
					// maxCategory 7, select_ 1 goes to 7, and select_ 0 goes to 7, then 6 to keep
					// the left column.
					if(canvas_.CheckKeyRepeat(131072)) {
						if(select_ - 0x02 >= 0x00) {
							select_ -= 0x02;
						} else {
							int tmp = select_ % 2;
							select_ = maxCategory;
							if(select_ % 2 != tmp) {
								select_ = AppData.ClampMin(select_ - 0x01, 0x00);
							}
						}
					} else if(canvas_.CheckKeyRepeat(524288)) {
						// Moving down from the bottom row wraps to the top in the same column.
						// With maxCategory 7, select_ 6 goes to 0, and select_ 7 goes to 0, then
						// 1.
						if(select_ + 0x02 <= maxCategory) {
							select_ += 0x02;
						} else {
							int tmp = select_ % 2;
							select_ = 0x00;
							if(select_ % 2 != tmp) {
								select_ = AppData.ClampMax(select_ + 0x01, maxCategory);
							}
						}
					} else if(canvas_.CheckKeyRepeat(65536)) {
						// Horizontal keys move between the columns. Pressing outward from an edge
						// column switches category instead.
						if(select_ % 2 == 0x01) {
							select_--;
						} else {
							moveCategory = - 1;
						}
					} else if(canvas_.CheckKeyRepeat(262144)) {
						if(select_ % 2 == 0x00) {
							select_++;
						} else {
							moveCategory = 0x01;
						}
					}
					if(moveCategory != 0x00) {
						int maxCategory2 = 3;
						// The three categories cycle: category 0 moved by -1 becomes 2. Arriving
						// from the right lands on the right column (select_ 1). scrollMaximum_ is
						// the row count minus 1: 7 entries give 3.
						buildCategory_ = (buildCategory_ + moveCategory + maxCategory2) % maxCategory2;
						scrollMaximum_ = (buildList_[buildCategory_].Length + 1) / 0x02 - 0x01;
						scrollValue_ = 0x00;
						select_ = 0x00;
						if(moveCategory == - 1) {
							select_++;
						}
					}
					// Soft label 12 is offered only when the entry exists, is a real model
					// (build[0] is 0 or more), and the model passes Check(32). The same test gates
					// the info form below.
					if(select_ < buildList_[buildCategory_].Length && buildList_[buildCategory_][select_][0x00] >= 0x00 && apdat_.chipModels_[buildList_[buildCategory_][select_][0x01]].Check(32)) {
						SetSoftLabel(AppData.softLabels_[0x0c], AppData.softLabels_[configData_[type_][0x01]], null, null);
					} else {
						SetSoftLabel(AppData.softLabels_[configData_[type_][0x00]], AppData.softLabels_[configData_[type_][0x01]], null, null);
					}
					// Keeps the selected row within a 3-row window: with scrollValue_ 1, row 4
					// moves scrollValue_ to 2.
					int view = 0x03;
					int mainSelect = select_ / 0x02;
					if(mainSelect >= scrollValue_ + view) {
						scrollValue_ = mainSelect - (view - 0x01);
					}
					if(mainSelect < scrollValue_) {
						scrollValue_ = mainSelect;
					}
					if(canvas_.CheckKeyPulse(1048576)) {
						if(select_ < buildList_[buildCategory_].Length) {
							int[] build = buildList_[buildCategory_][select_];
							// A build[0] of -1 or -2 is a command entry rather than a model: -1
							// switches the game form to destruct mode, -2 to chip mode.
							if(build[0x00] == -1) {
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
								apdat_.frmGame_.DestructMode();
								return true;
							} else if(build[0x00] == -2) {
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
								apdat_.frmGame_.ChangeChipMode();
								return true;
							}
							ChipModel mo = apdat_.chipModels_[build[0x01]];
							int price = mo.price_;
							// Models that pass Check(64) need a held count above zero. Otherwise,
							// event 98 runs for Check(2097152) models, event 99 runs for company
							// models, and the rest get a dialog. Other models are blocked only
							// when their positive price exceeds save_.lngs[0].
							if(mo.Check(64) && apdat_.haveChipModels_[mo.id_] <= 0) {
								if(mo.Check(2097152)) {
									apdat_.ExecEvent(98, null, null);
									return true;
								} else {
									if(mo.company_ != -1) {
										apdat_.ExecEvent(99, null, null);
										return true;
									}
									return Push(MakeDialog(LT("数が足りません\n既存の設置物を撤去して下さい")));
								}
							} else if(price > 0 && price > apdat_.save_.lngs[0x00]) {
								return Push(MakeDialog(LT("資金が足りません")));
							}
							// The build state is reset before BuildMode, so the new build starts
							// unrotated.
							apdat_.frmGame_.buildEffectWait_ = 0x00;				
							formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							apdat_.frmGame_.buildRotate_ = 0x00;
							apdat_.frmGame_.BuildMode(build[0x01]);
							
							if(mo.type_ == 21 && !apdat_.CheckAlreadyEvent(95)) {
								apdat_.ExecEvent(95, null, null);
							}
							// Each tip is shown once. Bits 65536 and 131072 of save_.ints[6]
							// record whether it has been shown, for game-form states 1 and 6.
							if(apdat_.frmGame_.state_ == 1 && !BitUtil.Check(apdat_.save_.ints[6], 65536)) {
								Push(MakeTalkForm(0, LT("画面をスクロールしながら建てる場所を選びます。建物をタッチしながら動かせば細かい調整もできます。"), string.Empty));
								apdat_.save_.ints[6] |= 65536;
							} else if(apdat_.frmGame_.state_ == 6 && !BitUtil.Check(apdat_.save_.ints[6], 131072)) {
								Push(MakeTalkForm(0, LT("これから道を敷きます!!<br>敷き始めたい場所をタッチで決めると、そのままドラッグで道を伸ばせます。"), string.Empty));
								apdat_.save_.ints[6] |= 131072;
							}
							return true;
						}
					} else if(apdat_.IsPushSoftLabel(12)) {
						// Category 1 opens crop info for the model's crop_ instead of building
						// info.
						if(buildCategory_ != 0x01) {
							if(select_ < buildList_[buildCategory_].Length && buildList_[buildCategory_][select_][0x00] >= 0x00 && apdat_.chipModels_[buildList_[buildCategory_][select_][0x01]].Check(32)) {
								SubForm sb = new SubForm(TYPE_BUILD_INFO);
								sb.chipModel_ = apdat_.chipModels_[buildList_[buildCategory_][select_][0x01]];
								return Push(sb);
							}
						} else {
							int[] build = buildList_[buildCategory_][select_];
							ChipModel mo = apdat_.chipModels_[build[0x01]];
							SubForm sb = new SubForm(TYPE_CROP_INFO);
							sb.crop_ = apdat_.cropData_[mo.crop_];
							Vector ary = new Vector();
							ary.AddElement(apdat_.cropData_[mo.crop_]);
							sb.ary1_ = ary;
							return Push(sb);
						}
					}
				}
				if(apdat_.IsPushSoftLabel(3)) {
					// On close, new_ is cleared on models with state_ 1, without Check(2), that
					// have a non-zero modelTable_ entry on the map.
					for(int i = 0x00; i < apdat_.chipModels_.Length; i++) {
						if(apdat_.chipModels_[i] == null)
							continue;
						if(apdat_.chipModels_[i].state_ != 1)
							continue;
						if(apdat_.chipModels_[i].Check(2))
							continue;
						if(apdat_.chipModels_[i].new_ && apdat_.map_.modelTable_[apdat_.chipModels_[i].id_] != 0) {
							apdat_.chipModels_[i].new_ = false;
						}
					}
					return Pop();
				}
			} else if(type_ == TYPE_BUILD_INFO) {
				// Any dialog result other than -1 pops this info form, including the result of a
				// TYPE_EMPLOY form stored in dialog_.
				if(dialog_ != null) {
					int dialogResult = dialog_.result_;
					dialog_ = null;
					if(dialogResult != - 1) {
						return Pop();
					}
				}
				frame_ = (frame_ + 1) % 20;
				Building building = null;
				if(mapchip_ != null) {
					building = mapchip_.GetBuilding();
				}
				// Type 16 buildings on a map chip have their own controls. When a resident lives
				// there, select_ toggles between two choices.
				if(mapchip_ != null && building != null && chipModel_.type_ == 16) {
					if(building.GetHomeResident() != null) {
						int max = 0x02;						
						if(canvas_.CheckKeyRepeat(65536)) {
							select_ = (select_ - 1 + max) % max;
						} else if(canvas_.CheckKeyRepeat(262144)) {
							select_ = (select_ + 1 + max) % max;
						}
					}
					if(canvas_.CheckKeyPulse(0x100000)) {
						if(building.GetHomeResident() != null) {
							// Choice 0 starts a catch of the resident. Choice 1 moves the
							// building, unless it is the building currently under improvement.
							if(select_ == 0x00) {
								apdat_.frmGame_.StartCatch(building.GetHomeResident());
							} else {
								if(apdat_.improvement_ != null && building == apdat_.improvement_.building_) {
									return Push(MakeDialog(LT("品種改良中のため\n移動できません")));
								}
								apdat_.frmGame_.ChangeChipMode(building.GetMapChip(), building.GetModelId());
							}
							return Pop();
						}
						if(building.IsConstructing()) {
							return Pop();
						} else {
							// Check(268435456) selects the robot employ list over the character
							// list. If the chosen list is empty, a dialog is shown.
							if(chipModel_.Check(268435456)) {
								if(apdat_.GetEmployRobotList().Size() > 0x00) {
									dialog_ = new SubForm(TYPE_EMPLOY);
									dialog_.mapchip_ = mapchip_;
									return Push(dialog_);	
								}
								return Push(MakeDialog(LT("雇用できる人がいません。")));
							} else {
								if(apdat_.GetEmployCharacterList().Size() > 0x00) {
									dialog_ = new SubForm(TYPE_EMPLOY);
									dialog_.mapchip_ = mapchip_;
									return Push(dialog_);
								}
								return Push(MakeDialog(LT("雇用できる人がいません。")));
							}
						}
					} else if(apdat_.IsPushSoftLabel(0x03)) {
						return Pop();
					}
				} else {
					// max bounds scrollValue_. It is 2, rises to 3 for Check(32768) models with
					// chip items, and drops to 1 without a map chip, without Check(32768), or
					// while the building is under construction.
					int max = 2;
					if(chipModel_.Check(32768) && chipModel_.chipItems_.Length > 0) {
						max = 3;
					}
					if(mapchip_ == null || !chipModel_.Check(32768)) {
						max = 1;
					}
					if(building != null && building.IsConstructing()) {
						max = 1;
					}
					if(canvas_.CheckKeyRepeat(131072)) {
						scrollValue_ = (scrollValue_ - 1 + max) % max;
					} else if(canvas_.CheckKeyRepeat(524288)) {
						scrollValue_ = (scrollValue_ + 1 + max) % max;
					} else if(canvas_.CheckKeyRepeat(65536)) {
						// For type 19 buildings, both horizontal keys toggle bit 4 of
						// building.flag_.
						if(building != null && chipModel_.type_ == 19) {
							if(BitUtil.Check(building.flag_, 4)) {
								building.flag_ = BitUtil.Off(building.flag_, 4);
							} else {
								building.flag_ = BitUtil.On(building.flag_, 4);
							}
						}
					} else if(canvas_.CheckKeyRepeat(262144)) {
						if(building != null && chipModel_.type_ == 19) {
							if(BitUtil.Check(building.flag_, 4)) {
								building.flag_ = BitUtil.Off(building.flag_, 4);
							} else {
								building.flag_ = BitUtil.On(building.flag_, 4);
							}
						}
					}
					if(canvas_.CheckKeyPulse(1048576)) {
						if(building == null) {
							return Pop();
						}
						if(building != null && building.IsConstructing()) {
							return Pop();
						}
						if(building != null && chipModel_.type_ == 19) {
							
						} else {
							// On row 0 with a pending request, this form is popped and the request
							// list opens. select_ points at the last active request whose company_
							// matches the map chip's model.
							if(building != null && apdat_.ExistRequest(building) && scrollValue_ == 0) {
								Pop();
								SubForm sb = new SubForm(TYPE_REQUEST_INFO);
								Vector ary = new Vector();
								int newIndex = 0x00;
								for(int i = 0x00; i < apdat_.requestData_.Length; i++) {
									if(apdat_.requestData_[i] == null) continue;
									if(apdat_.requestData_[i].state_ != 1) continue;
									ary.AddElement(apdat_.requestData_[i]);
									if(apdat_.requestData_[i].company_ == mapchip_.GetModel().company_) {
										newIndex = ary.IndexOf(apdat_.requestData_[i]);
									}
								}
								sb.select_ = newIndex;
								sb.ary1_ = ary;
								return Push(sb);
							} else if(max > 2 && chipModel_.chipItemIndex_ >= chipModel_.chipItems_.Length) {
								return Pop();
							} else if(chipModel_.Check(32768)) {
								// Development needs bit 16 of save_.ints[6] and a chipItemIndex_
								// still below the chip item count.
								if(!BitUtil.Check(apdat_.save_.ints[6], 16)) {
									return Push(MakeDialog(LT("現在開発できません。")));
								}
								if(chipModel_.chipItemIndex_ >= chipModel_.chipItems_.Length) {
									return Push(MakeDialog(LT("開発できる特産品が\nありません。")));
								}
								SubForm sb = new SubForm(TYPE_USE_ELEMENT_CHIPMODEL_INFO);
								sb.chipModel_ = chipModel_;
								Push(sb);
							} else {
								return Pop();
							}
						}
					} else if(apdat_.IsPushSoftLabel(3)) {
						return Pop();
					}
				}
			}
			// Reached by any type not matched above and by branches that did not return.
			return UpdateOtherScreens();
		}
	}
}

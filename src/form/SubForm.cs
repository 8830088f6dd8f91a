/*
 * SubForm is one form class whose behaviour is picked by the type id given to its constructor. The
 * constructor sets up that type's state, such as the manual walkers, the saving text or the build
 * catalogue. Each frame, Update sets the soft labels from configData_ and then runs UpdateScreen,
 * while Draw counts frames and runs DrawScreen. Menu types go through FrameMenu and DrawMenu over
 * MENUS and MENU_NAMES. List types have a TITLES entry, and Entries rebuilds their rows for both
 * UpdateOtherScreens and DrawOtherScreens, so the cursor and the drawing always index the same
 * list.
 */
using java.util;
using bririlin.unity.animation;
using bririlin.unity.ui;
using main;
using city;
using game;
using data;
namespace form {
	/// <summary>The fields, constants and set-up of SubForm, and the screens that UpdateScreen and DrawScreen hand on.</summary>
	public partial class SubForm : MyFormBase {
		/// <summary>
		/// Type ids double as indexes into configData_, MENUS and TITLES, which all have 65 slots.
		/// Update reads configData_[type_] with no bounds check, so a type must stay below 65.
		/// </summary>
		public const int TYPE_BUILD_INFO = 20, TYPE_PURCHASE_LICENSE_LIST = 21, TYPE_REQUEST_LIST = 24, TYPE_COMBINATION_DETAIL = 28;
		public const int TYPE_RESIDENT_LIST = 29, TYPE_EMPLOY = 32, TYPE_TOKUSANHIN_LIST = 35, TYPE_INVEST_LIST = 36;
		public const int TYPE_CREATE_ITEM_LIST = 37, TYPE_REQUEST_INFO = 39, TYPE_CROP_INFO = 42, TYPE_ITEM_MENU = 43;
		public const int TYPE_CONTEST_LIST = 44, TYPE_IMPROVEMENT_CROP_LIST = 46, TYPE_USE_ELEMENT_CHIPMODEL_INFO = 56;
		public const int POINT_DIV_QUANTITY = 100;
		/// <summary>
		/// Row indexes into the parallel five-entry arrays CONFIG_NAMES, CONFIG_VALUE_NAMES,
		/// CONFIG_VALUES, CONFIG_VALUE_REVERSE and CONFIG_VALUE_MAX.
		/// </summary>
		public const int CONFIG_QUALITY = 0, CONFIG_SPEED = 1, CONFIG_BGM = 2, CONFIG_SE = 3, CONFIG_ORIENTATION = 4;
		public static readonly string[] CONFIG_NAMES = { "画質", "速度", "BGM", "SE", "画面回転" };
		public static readonly string[][] CONFIG_VALUE_NAMES = {
			new string[] { "速度優先", "画質優先" }, new string[] { "高速", "普通" },
			new string[] { "0", "5" }, new string[] { "0", "5" }, new string[] { "自動", "固定" } };
		/// <summary>Ids of the settings' values in the system save's ints.</summary>
		public static readonly int[] CONFIG_VALUES = { 1, 2, 3, 4, 5 };
		public static readonly bool[] CONFIG_VALUE_REVERSE = { false, true, false, false, false };
		public static readonly int[] CONFIG_VALUE_MAX = { 2, 2, 6, 6, 2 };
		/// <summary>Per type: left soft label, right soft label, y offset of the catalogue footer.</summary>
		public static readonly int[][] configData_ = new int[65][];
		/// <summary>
		/// Indexed by the ids stored in MENUS; for example, the first id of MENUS[2] is 10, which
		/// selects entry 10 here, and DrawMenu passes it through LT.
		/// </summary>
		static readonly string[] MENU_NAMES = { "システム", "セーブ", "設定", "遊び方", "ハイスコア", "ゲーム終了", "つづきから",
			"はじめから", "データ消去", "タイトルへ", "建設", "経営", "情報", "作物", "住人", "アイテム使用", "ライセンス購入",
			"組み合わせ", "コンテスト", "依頼", "アイテム作成", "バイブル", "投資", "施設", "アイテム", "品種改良", "特産品" };
		/// <summary>
		/// Only the six types that IsMenu accepts get a list here; every other slot stays null.
		/// </summary>
		static readonly int[][] MENUS = new int[65][];
		/// <summary>
		/// A non-null title marks the type as a list screen for UpdateOtherScreens and
		/// DrawOtherScreens.
		/// </summary>
		static readonly string[] TITLES = new string[65];
		static SubForm() {
			// Every type defaults to labels 0 and 3 with no footer offset.
			for(int i = 0; i < configData_.Length; i++) configData_[i] = new int[] { 0, 3, 0 };
			// Types 0, 5, 10 and 11 share one array instance, so writing into one of them changes
			// all four.
			configData_[0] = configData_[5] = configData_[10] = configData_[11] = new int[] { 0, 0, 0 };
			configData_[2] = new int[] { 7, 3, 0 };
			configData_[4] = new int[] { 11, 3, 0 };
			configData_[15] = new int[] { 12, 3, 0 };
			MENUS[2] = new int[] { 10, 24, 22, 11, 12, 0 };
			MENUS[TYPE_ITEM_MENU] = new int[] { 15, 20, 16, 26 };
			MENUS[14] = new int[] { 18, 25, 19 };
			MENUS[3] = new int[] { 13, 23, 14, 21, 17 };
			MENUS[4] = new int[] { 1, 2, 3, 4, 5, 9 };
			MENUS[13] = new int[] { 6, 7, 8 };
			TITLES[16] = "作物一覧"; TITLES[18] = "アイテム一覧"; TITLES[19] = "施設一覧"; TITLES[60] = "バイブル";
			TITLES[TYPE_EMPLOY] = "雇用"; TITLES[TYPE_INVEST_LIST] = "投資計画"; TITLES[TYPE_CREATE_ITEM_LIST] = "アイテム作成";
			TITLES[TYPE_PURCHASE_LICENSE_LIST] = "ライセンス購入"; TITLES[TYPE_TOKUSANHIN_LIST] = "特産品";
			TITLES[TYPE_CONTEST_LIST] = "コンテスト"; TITLES[TYPE_IMPROVEMENT_CROP_LIST] = "品種改良";
			TITLES[TYPE_REQUEST_LIST] = "依頼一覧"; TITLES[TYPE_REQUEST_INFO] = "依頼"; TITLES[TYPE_RESIDENT_LIST] = "住人一覧";
			TITLES[TYPE_COMBINATION_DETAIL] = "組み合わせ"; TITLES[TYPE_CROP_INFO] = "作物情報";
			TITLES[TYPE_USE_ELEMENT_CHIPMODEL_INFO] = "特産品開発";
		}

		/// <summary>
		/// The defaults 8 and 40 match the position the one-argument constructor passes on; a
		/// result_ of -1 means nothing was chosen.
		/// </summary>
		public int type_, result_ = -1, dialogId_, select_, x_ = 8, y_ = 40;
		public int value1_, value2_, value3_, frame_, frame2_, page_, pagesNum_ = 1, draw_, loopCounter_, jingle_ = -1, wait_;
		public int textIdx_, nextIndex_ = -1, humanCharaIndex_, saveState_, scrollValue_, scrollMaximum_, buildCategory_;
		public bool untilActiveHide_;
		public SubForm dialog_;
		public string text_ = string.Empty, talkArg_;
		public string[] selectButtons_ = { "OK" }, textAry_, eventTexts_;
		public int[] list1_, eventIds_, eventAnim_ = new int[1], menuIds_;
		public int[][][] buildList_;
		public Vector ary1_;
		public TextLayout textLay_ = new TextLayout();
		public Human human_;
		public ChipModel chipModel_;
		public MapChip mapchip_;
		public CropData crop_;
		public Resource[] resEvents_;

		public SubForm(int type) : this(type, 8, 40) { }
		public SubForm(int type, int x, int y) {
			type_ = type;
			x_ = x;
			y_ = y;
			// Holds a reference to the app data's array, not a copy.
			resEvents_ = apdat_.resEvents_;
			// Types of 65 and above fall back to slot 0, which is never filled, so their menuIds_
			// is null, just as for every non-menu type.
			menuIds_ = MENUS[type < MENUS.Length ? type : 0];
			// Three walkers stand at y 110 and x 120, 220 and 160, with body and face both equal
			// to their index.
			if(type == 7) {
				textLay_.SetText(apdat_.manualTexts_[0]);
				textLay_.Flush();
				eventIds_ = new int[] { 2 };
				ary1_ = new Vector();
				float[] xs = { 120, 220, 160 };
				for(int i = 0; i < 3; i++) {
					Human hu = new Human();
					hu.x_ = xs[i];
					hu.y_ = 110;
					hu.body_ = hu.face_ = i;
					ary1_.AddElement(hu);
				}
			} else if(type == 8) {
				text_ = LT("セーブ中");
			} else if(type == 15) {
				// Each category's list holds {count, model index} pairs. Category 0 starts with
				// two marker pairs, -1 and -2, that point at no model. Only non-null models with
				// state 1 in the matching category are added, and their count is the number on
				// hand when flag 64 is set, otherwise 0.
				buildList_ = new int[3][][];
				for(int c = 0; c < 3; c++) {
					Vector v = new Vector();
					if(c == 0) {
						v.AddElement(new int[] { -1, 0 });
						v.AddElement(new int[] { -2, 0 });
					}
					for(int i = 0; i < apdat_.chipModels_.Length; i++) {
						ChipModel mo = apdat_.chipModels_[i];
						if(mo == null || mo.state_ != 1 || mo.category_ != c) continue;
						v.AddElement(new int[] { mo.Check(64) ? apdat_.haveChipModels_[mo.id_] : 0, i });
					}
					// Copies the Vector into a fixed array so that indexes stay stable.
					buildList_[c] = new int[v.Size()][];
					for(int i = 0; i < v.Size(); i++) buildList_[c][i] = (int[]) v.ElementAt(i);
				}
			}
		}
		public override int GetId() { return 4; }
		public override bool Update() {
			// Labels are set again on every update, so a form that comes back to the top shows its
			// own labels again.
			SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
			return UpdateScreen();
		}
		public override void Draw(Graphics g) {
			// Only the form that Active() reports sets the labels while drawing.
			if(Active()) SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
			draw_++;
			DrawScreen(g);
		}
		public bool IsMenu() { return type_ == 2 || type_ == TYPE_ITEM_MENU || type_ == 14 || type_ == 3 || type_ == 4 || type_ == 13; }
		/// <summary>Talk pages and the index of the talk record that follows them (-1 ends).</summary>
		public void SetTalk(string[] pages, int next) {
			// The pages array must hold at least one page, because the first page is laid out at
			// once.
			textAry_ = pages;
			nextIndex_ = next;
			textIdx_ = 0;
			textLay_.SetText(textAry_[0]);
		}
		/// <summary>Starts the talk chain at record index of talks_, args replacing &lt;0&gt;, &lt;1&gt;, ...</summary>
		public void LoadTalk(int index, string arg) {
			// A talk record is split on tabs: field 0 is the character index, field 1 the next
			// record, and the rest are pages. For example, "3\t-1\tA\tB" gives character 3, pages
			// {A, B} and next -1.
			string talk = AppData.talks_[index];
			if(arg != null) talk = bririlin.unity.util.StringUtil.Replace(talk, arg);
			string[] text = talk.Split('\t');
			// A character index of -1 falls back to save int 8, and to 0 if that is also -1.
			humanCharaIndex_ = int.Parse(text[0]) != -1 ? int.Parse(text[0]) : apdat_.save_.ints[8] != -1 ? apdat_.save_.ints[8] : 0;
			talkArg_ = arg;
			SetTalk(text[2..], int.Parse(text[1]));
		}
		/// <summary>Moves the cursor with up and down; returns {menu id, index} on ok, pops on back.</summary>
		public int[] FrameMenu() {
			// 131072, 524288 and 1048576 are the up, down and ok bits, per the Harness constants.
			// Because of the else-if order, up wins when several keys are read in the same frame.
			if(canvas_.CheckKeyRepeat(131072)) {
				// Adding the length before the modulo keeps the index non-negative; with 6
				// entries, up from 0 gives (0 - 1 + 6) % 6 = 5.
				select_ = (select_ - 1 + menuIds_.Length) % menuIds_.Length;
			} else if(canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % menuIds_.Length;
			} else if(canvas_.CheckKeyPulse(1048576)) {
				return new int[] { menuIds_[select_], select_ };
			} else if(apdat_.IsPushSoftLabel(3)) {
				result_ = -1;
				Pop();
			}
			// Returns null on every frame without ok, including the back frame.
			return null;
		}
		public void DrawMenu(Graphics g, int mode) {
			// Mode 0 draws 64 px wide and any other mode 96. Rows are 22 px tall, so 6 entries
			// give a box 134 px high.
			int w = mode == 0 ? 64 : 96;
			apdat_.DrawBox(g, x_, y_, x_ + w, y_ + 22 * menuIds_.Length + 2);
			for(int i = 0; i < menuIds_.Length; i++) {
				if(i == select_) {
					g.SetColor(AppData.COLOR_SELECT);
					g.DrawString("▶", x_ + 2, y_ + 22 * i + 5);
				}
				g.SetColor(AppData.COLOR_BLACK);
				g.DrawString(LT(MENU_NAMES[menuIds_[i]]), x_ + 14, y_ + 22 * i + 5);
				// Each row gets a touch area whose code is the 131072 bit or'd with the row index.
				surface.GameView.AddTouch(g, 11, x_, y_ + 22 * i, w, 22, 131072 | i);
			}
		}
		/// <summary>Shows event page page: its picture restarts and the page waits 17 frames again.</summary>
		public void SetEvent(int page) {
			page_ = page;
			// A page whose picture is missing throws here, and UpdateScreen closes the form.
			Resource res = resEvents_[eventIds_[page]];
			frame_ = 0;
			eventAnim_ = new int[] { 0 };
		}
		public void DrawBuildBack(Graphics g, int x, int y, int w, int h, bool select) {
			g.SetColor(select ? AppData.COLOR_SELECT : AppData.COLOR_WHITE);
			g.FillRect(x, y, w, h);
		}
		/// <summary>The entries of a list screen: the objects that ok acts on, or the names to show.</summary>
		private Vector Entries() {
			// A set ary1_ overrides every type. The invest list has no branch below, so its
			// entries come only through ary1_.
			if(ary1_ != null) return ary1_;
			// Model flag 268435456 switches employment to the robot list.
			if(type_ == TYPE_EMPLOY) return mapchip_.GetModel().Check(268435456) ? apdat_.GetEmployRobotList() : apdat_.GetEmployCharacterList();
			Vector v = new Vector();
			if(type_ == 16 || type_ == TYPE_IMPROVEMENT_CROP_LIST) foreach(CropData c in apdat_.cropData_) v.AddElement(c.name_);
			// List type 18 needs list1_ to be set before this runs.
			if(type_ == 18) foreach(int i in list1_) v.AddElement(apdat_.itemData_[i].name_);
			for(int i = 0; type_ == 19 && i < apdat_.map_.buildings_.Size(); i++) v.AddElement(((Building) apdat_.map_.buildings_.ElementAt(i)).model_.name_);
			for(int i = 0; type_ == TYPE_RESIDENT_LIST && i < apdat_.humans_.Size(); i++) {
				Human hu = (Human) apdat_.humans_.ElementAt(i);
				if(hu.type_ == 0) v.AddElement(hu.GetName());
			}
			if(type_ == 60) foreach(BibleData b in apdat_.bibleData_) v.AddElement(b.name_);
			if(type_ == TYPE_COMBINATION_DETAIL) foreach(Combination c in apdat_.combinations_) if(c.state_ == 1) v.AddElement(c.name_);
			if(type_ == TYPE_CREATE_ITEM_LIST) foreach(ItemData it in apdat_.itemData_) if(it.createOk_) v.AddElement(it);
			// Lists only the first chipItemIndex_ items of each model, which is the count that
			// developing raises.
			if(type_ == TYPE_TOKUSANHIN_LIST) foreach(ChipModel mo in apdat_.chipModels_) for(int i = 0; i < mo.chipItemIndex_; i++) v.AddElement(apdat_.itemData_[mo.chipItems_[i]].name_);
			if(type_ == TYPE_REQUEST_LIST) foreach(RequestData rd in apdat_.requestData_) if(rd != null && rd.state_ == 1) v.AddElement(rd);
			return v;
		}
		/// <summary>The screens that UpdateScreen does not handle: up and down move over the entries, ok employs,
		/// invests, makes an item or develops, back closes.</summary>
		private bool UpdateOtherScreens() {
			// Types without a title do nothing and keep the form open.
			if(type_ >= TITLES.Length || TITLES[type_] == null) return true;
			Vector v = Entries();
			// The size check keeps the modulo away from zero on an empty list.
			if(canvas_.CheckKeyRepeat(131072) && v.Size() > 0) {
				select_ = (select_ - 1 + v.Size()) % v.Size();
			} else if(canvas_.CheckKeyRepeat(524288) && v.Size() > 0) {
				select_ = (select_ + 1) % v.Size();
			} else if(canvas_.CheckKeyPulse(1048576) && type_ == TYPE_EMPLOY) {
				apdat_.Employ(mapchip_.GetBuilding(), (Character) v.ElementAt(select_));
				// Leaves the chosen row in result_ for the form that opened this one.
				result_ = select_;
				return Pop();
			} else if(canvas_.CheckKeyPulse(1048576) && type_ == TYPE_INVEST_LIST) {
				InvestData inv = (InvestData) v.ElementAt(select_);
				inv.state_ = 2;
				// Starts the countdown of remaining weeks at the plan's full length.
				inv.restWeek_ = inv.week_;
				return Pop();
			} else if(canvas_.CheckKeyPulse(1048576) && type_ == TYPE_CREATE_ITEM_LIST) {
				((ItemData) v.ElementAt(select_)).num_++;
				return Pop();
			} else if(canvas_.CheckKeyPulse(1048576) && type_ == TYPE_USE_ELEMENT_CHIPMODEL_INFO) {
				// Raises the same count that Entries and the info page's n/m display read; for
				// example, a workshop goes from 0/1 to 1/1.
				chipModel_.chipItemIndex_++;
				return Pop();
			} else if(apdat_.IsPushSoftLabel(3)) {
				return Pop();
			}
			return true;
		}
		/// <summary>The number of pages of the building-info screen, as UpdateScreen counts them.</summary>
		private int BuildInfoPages(Building building) {
			// Flag 32768 with at least one chip item gives 3 pages, and without items 2. There is
			// a single page when there is no map chip, no flag, or the building is still under
			// construction.
			int max = chipModel_.Check(32768) && chipModel_.chipItems_.Length > 0 ? 3 : 2;
			if(mapchip_ == null || !chipModel_.Check(32768) || (building != null && building.IsConstructing())) max = 1;
			return max;
		}
		private void DrawOtherScreens(Graphics g) {
			if(type_ == TYPE_BUILD_INFO) {
				int[] wnd = DrawWindow(g, 210, 150, chipModel_.name_, 4, 4, 4, WNDFLAG_BOX);
				int x = wnd[WNDRET_BOX_LEFT] + 8, y = wnd[WNDRET_BOX_TOP] + 6;
				Building building = mapchip_ == null ? null : mapchip_.GetBuilding();
				g.SetColor(AppData.COLOR_BLACK);
				if(building != null && building.IsConstructing()) {
					g.DrawString(LT("建設中"), x, y);
				} else if(building != null && chipModel_.type_ == 16) {
					Human hu = building.GetHomeResident();
					if(hu == null) {
						g.DrawString(LT("空き家") + " " + LT("決定で雇用"), x, y);
					} else {
						g.DrawString(hu.GetName(), x, y);
						string[] cmds = { LT("捕まえる"), LT("移動") };
						for(int i = 0; i < cmds.Length; i++) {
							g.DrawString((select_ == i ? "▶" : string.Empty) + cmds[i], x + 70 * i, y + 20);
						}
					}
				} else {
					// scrollValue_ is the zero-based page, shown one-based.
					g.DrawString((scrollValue_ + 1) + "/" + BuildInfoPages(building), wnd[WNDRET_BOX_RIGHT] - 8, y, 4);
					if(scrollValue_ == 0) {
						g.DrawString(LT("価格") + " " + YEN(chipModel_.price_), x, y);
						if(building != null && chipModel_.type_ == 19) {
							// Bit 4 of the building's flag_ selects which running-state text is
							// shown.
							g.DrawString(bririlin.common.util.BitUtil.Check(building.flag_, 4) ? LT("稼働停止中") : LT("稼働中"), x, y + 20);
						} else if(building != null && apdat_.ExistRequest(building)) {
							g.DrawString(LT("依頼があります"), x, y + 20);
						}
					} else {
						g.DrawString(LT("特産品開発") + " " + chipModel_.chipItemIndex_ + "/" + chipModel_.chipItems_.Length, x, y);
					}
				}
			} else if(type_ < TITLES.Length && TITLES[type_] != null) {
				int[] wnd = DrawWindow(g, 210, 180, LT(TITLES[type_]), 4, 4, 4, WNDFLAG_BOX);
				int y = wnd[WNDRET_BOX_TOP] + 6;
				// When crop_ is set, only the crop name is drawn, and the loop condition below
				// skips the rows.
				if(crop_ != null) {
					g.DrawString(crop_.name_, wnd[WNDRET_BOX_LEFT] + 8, y);
				} else if(type_ == TYPE_USE_ELEMENT_CHIPMODEL_INFO) {
					g.DrawString(chipModel_.name_ + " " + chipModel_.chipItemIndex_ + "/" + chipModel_.chipItems_.Length, wnd[WNDRET_BOX_LEFT] + 8, y);
				}
				Vector v = Entries();
				for(int i = 0; i < v.Size() && crop_ == null; i++, y += 18) {
					object o = v.ElementAt(i);
					// The text of each entry is picked by its runtime type: a request shows its
					// company's name, an invest plan, character or item shows its name_, and
					// anything else is cast to string.
					string name = o is RequestData ? apdat_.companyData_[((RequestData) o).company_].name_ : o is InvestData ? ((InvestData) o).name_
						: o is Character ? ((Character) o).name_ : o is ItemData ? ((ItemData) o).name_ : (string) o;
					g.DrawString((i == select_ ? "▶" : string.Empty) + name, wnd[WNDRET_BOX_LEFT] + 8, y);
				}
			}
		}
	}
}

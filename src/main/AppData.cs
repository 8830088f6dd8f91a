/*
 * Holds everything the game runs on. A static constructor reads the tab-separated records of the
 * embedded game.txt once, and keeps the soft-key labels, talk texts and event records. NewGame
 * rebuilds the catalogue tables, the map and the starting values from those records. LoadGame and
 * SaveGame move the map and stock through Property files in one directory. ExecEvent queues events
 * that RunEvents turns into sub-forms after each frame's update, and PassWeek moves the economy
 * on.
 */
using System.Collections.Generic;
using System.IO;
using java.util;
using bririlin.unity.animation;
using bririlin.unity.file;
using bririlin.unity.form;
using bririlin.unity.sound;
using bririlin.unity.ui;
using city;
using data;
using form;
using game;
namespace main {
	/// <summary>The game's data: the new game from game.txt, the running game and its saves, and the shared drawing.</summary>
	public class AppData {
		/// <summary>
		/// Colours are 0xRRGGBB values.
		/// </summary>
		public const int COLOR_BLACK = 0x000000, COLOR_WHITE = 0xffffff, COLOR_SELECT = 0x9fbdff, COLOR_BLUE = 0x0000c8;
		public const int COLOR_RED = 0xc80000, COLOR_EVENT_RECT = 0x5454ff;
		public const string NUM_NIN = "人", NUM_HIKI = "匹", NUM_KO = "個", NUM_PERCENT = "%", NUM_YEN = "円";
		/// <summary>
		/// Both arrays are indexed by a record's second field, so a label number above 15 or a talk
		/// number above 63 throws while the type is being set up.
		/// </summary>
		public static string[] talks_ = new string[64];
		public static string[] softLabels_ = new string[16];
		/// <summary>
		/// Every record, split on tabs, in file order; NewGame reads it again on each call.
		/// </summary>
		static readonly List<string[]> records_ = new List<string[]>();
		static readonly Dictionary<int, string[]> events_ = new Dictionary<int, string[]>();

		/// <summary>
		/// save_ belongs to one game and is replaced by NewGame and LoadGame. sysSave_ lasts across
		/// games and holds the high score and the name it shows.
		/// </summary>
		public Property save_, sysSave_ = new Property();
		/// <summary>
		/// saveLine_ records how far SaveGame got; term_ (weeks in a term) and weekFrames_ (frames
		/// per week) come from the start record.
		/// </summary>
		public int saveLine_, term_, weekFrames_;
		public Map map_;
		public Vector humans_, enterRequests_;
		public Character[] characters_;
		public ChipModel[] chipModels_;
		public int[] haveChipModels_, stock_;
		public CropData[] cropData_;
		public CompanyData[] companyData_;
		public RequestData[] requestData_;
		public InvestData[] investData_;
		public ItemData[] itemData_;
		public Combination[] combinations_;
		public BibleData[] bibleData_;
		public EventLog[] eventLog_;
		public string[] manualTexts_;
		public Factory factory_;
		public Improvement improvement_;
		public object contestOperation_;
		public GameForm frmGame_;
		public TitleForm frmTitle_;
		public Resource resCom_ = new Resource(), resBody_ = new Resource();
		public Resource[] resEvents_ = { new Resource(), new Resource(), new Resource(), new Resource() };
		public SoundResource resSound_ = new SoundResource();
		readonly string dir_;
		/// <summary>
		/// Parallel lists: the argument for pending_[i] is pendingArgs_[i].
		/// </summary>
		readonly List<int> pending_ = new List<int>();
		readonly List<string> pendingArgs_ = new List<string>();

		static AppData() {
			using(StreamReader r = new StreamReader(typeof(AppData).Assembly.GetManifestResourceStream("game.txt"))) {
				string line;
				while((line = r.ReadLine()) != null) {
					// Blank lines and lines starting with # are skipped.
					if(line.Length == 0 || line[0] == '#') continue;
					string[] f = line.Split('\t');
					records_.Add(f);
					// A label record with no text gives an empty label.
					if(f[0] == "label") softLabels_[int.Parse(f[1])] = f.Length > 2 ? f[2] : string.Empty;
					// Fields from the third onward are joined again with tabs, so a talk text can
					// contain tabs.
					if(f[0] == "talk") talks_[int.Parse(f[1])] = string.Join("\t", f, 2, f.Length - 2);
					// A later event record with the same number replaces the earlier one.
					if(f[0] == "event") events_[int.Parse(f[1])] = f;
				}
			}
			// Unfilled labels become empty strings, so IsPushSoftLabel can read their length and
			// they never match.
			for(int i = 0; i < softLabels_.Length; i++) softLabels_[i] = softLabels_[i] ?? string.Empty;
		}
		/// <summary>Game data whose saves live in dir; the system save is read when there is one.</summary>
		public AppData(string dir) {
			dir_ = dir;
			// The system save is read only when it exists. NewGame runs at once, so the tables are
			// ready before the title menu is used.
			if(File.Exists(SysPath())) sysSave_.Load(SysPath());
			NewGame();
		}
		string SavePath() { return Path.Combine(dir_, "save.dat"); }
		string SysPath() { return Path.Combine(dir_, "system.dat"); }
		/// <summary>
		/// Ints turns "3,5,8" into {3, 5, 8} and an empty string into an empty array; any other
		/// non-number throws.
		/// </summary>
		static int[] Ints(string s) {
			if(s.Length == 0) return new int[0];
			string[] p = s.Split(',');
			int[] r = new int[p.Length];
			for(int i = 0; i < p.Length; i++) r[i] = int.Parse(p[i]);
			return r;
		}
		/// <summary>Sets up a new game from the records of game.txt.</summary>
		public void NewGame() {
			// One list per record kind, from model (0) to log (9).
			List<object>[] lists = new List<object>[10];
			for(int i = 0; i < lists.Length; i++) lists[i] = new List<object>();
			save_ = new Property();
			humans_ = new Vector();
			enterRequests_ = new Vector();
			factory_ = new Factory();
			improvement_ = null;
			contestOperation_ = null;
			List<string> manual = new List<string>();
			foreach(string[] f in records_) {
				int[] n = new int[f.Length];
				// TryParse leaves 0 where a field is not a number, so name fields give 0 in n;
				// n[0] stays 0. For "crop\t2\tRice", n is {0, 2, 0}.
				for(int i = 1; i < f.Length; i++) int.TryParse(f[i], out n[i]);
				switch(f[0]) {
				case "model":
					// A model record needs at least 13 fields; field 13, the starting stock, is
					// read in the second pass.
					lists[0].Add(new ChipModel { id_ = n[1], name_ = f[2], category_ = n[3], type_ = n[4], price_ = n[5], flag_ = n[6], crop_ = n[7], company_ = n[8], frame_ = n[9], popular_ = n[10], appeal_ = n[11], chipItems_ = Ints(f[12]) });
					break;
				case "crop": lists[1].Add(new CropData { id_ = n[1], name_ = f[2] }); break;
				case "chara": lists[2].Add(new Character { id_ = n[1], name_ = f[2], flag_ = n[3], talk_ = n[4], height_ = n[5] }); break;
				case "company": lists[3].Add(new CompanyData { id_ = n[1], name_ = f[2], chara_ = n[3] }); break;
				case "request": lists[4].Add(new RequestData { id_ = n[1], company_ = n[2], state_ = n[3], progress_ = n[4] }); break;
				case "invest": lists[5].Add(new InvestData { id_ = n[1], name_ = f[2], state_ = n[3], week_ = n[4], restWeek_ = n[5] }); break;
				case "item": lists[6].Add(new ItemData { id_ = n[1], name_ = f[2], num_ = n[3], createOk_ = n[4] != 0 }); break;
				case "combination": lists[7].Add(new Combination { name_ = f[1], state_ = n[2] }); break;
				case "bible": lists[8].Add(new BibleData { name_ = f[1] }); break;
				case "log": lists[9].Add(new EventLog { type_ = n[1], icon_ = n[2], name_ = f[3], value_ = n[4] }); break;
				case "manual": manual.Add(f[1]); break;
				// Money (lngs[0]), the player name (strs[0]), the term length and the week length
				// come from here. A later start record overrides an earlier one.
				case "start":
					save_.lngs[0] = n[1];
					save_.strs[0] = f[2];
					save_.ints[8] = n[3];
					term_ = n[4];
					weekFrames_ = n[5];
					save_.ints[6] = n[6];
					save_.ints[40] = n[7];
					save_.ints[41] = n[8];
					save_.ints[42] = n[9];
					break;
				}
			}
			chipModels_ = new ChipModel[lists[0].Count];
			// Models are stored by id_, so ids must run from 0 to count-1. An id out of range
			// throws, and a repeated id leaves a null slot.
			foreach(ChipModel mo in lists[0]) chipModels_[mo.id_] = mo;
			cropData_ = lists[1].ConvertAll(o => (CropData) o).ToArray();
			characters_ = lists[2].ConvertAll(o => (Character) o).ToArray();
			companyData_ = lists[3].ConvertAll(o => (CompanyData) o).ToArray();
			requestData_ = lists[4].ConvertAll(o => (RequestData) o).ToArray();
			investData_ = lists[5].ConvertAll(o => (InvestData) o).ToArray();
			itemData_ = lists[6].ConvertAll(o => (ItemData) o).ToArray();
			combinations_ = lists[7].ConvertAll(o => (Combination) o).ToArray();
			bibleData_ = lists[8].ConvertAll(o => (BibleData) o).ToArray();
			eventLog_ = lists[9].ConvertAll(o => (EventLog) o).ToArray();
			manualTexts_ = manual.ToArray();
			// One stock count per crop, indexed by a model's crop_ in PassWeek.
			stock_ = new int[cropData_.Length];
			haveChipModels_ = new int[chipModels_.Length];
			// A second pass, because Place needs chipModels_ and characters_ built first. Build
			// records must follow the map record, since they place on whichever map_ exists at
			// that point.
			foreach(string[] f in records_) {
				if(f[0] == "model") haveChipModels_[int.Parse(f[1])] = int.Parse(f[13]);
				if(f[0] == "map") map_ = new Map(int.Parse(f[1]), int.Parse(f[2]), chipModels_.Length);
				// Build fields are the chip, the model and the character, with -1 meaning nobody
				// lives there.
				if(f[0] == "build") Place(int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]));
			}
			foreach(RequestData rd in requestData_) {
				if(rd.state_ == 1) enterRequests_.AddElement(rd);
			}
		}
		/// <summary>Places model on chip, with the character chara living in it when chara is not -1.</summary>
		public Building Place(int chip, int model, int chara) {
			Building b = map_.Place(chipModels_[model], chip);
			if(chara != -1) Employ(b, characters_[chara]);
			return b;
		}
		/// <summary>Makes the character the resident of the building.</summary>
		public void Employ(Building b, Character chara) {
			// Links both ways: the building's resident_ is the human, and the human's home_ is the
			// building.
			Human hu = new Human { character_ = chara, home_ = b };
			b.resident_ = hu;
			humans_.AddElement(hu);
		}
		public bool HasSave() { return File.Exists(SavePath()); }
		/// <summary>Loads the save over a new game; false when there is none.</summary>
		public bool LoadGame() {
			// NewGame runs first to reset the tables. The loaded Property then replaces the start
			// record's values.
			NewGame();
			if(!HasSave()) return false;
			save_.Load(SavePath());
			// The map is rebuilt empty at the same size, so the build records' buildings are
			// dropped and only the saved ones are placed.
			map_ = new Map(map_.w_, map_.h_, chipModels_.Length);
			humans_ = new Vector();
			sbyte[] b = save_.bins[0];
			// Each save entry is three bytes: chip, model, character. The chip is read unsigned
			// and the other two signed, so bytes 200, 3, -1 put model 3 on chip 200 with nobody
			// living there. Trailing bytes short of a full three are ignored.
			for(int i = 0; i + 2 < b.Length; i += 3) Place((byte) b[i], b[i + 1], b[i + 2]);
			// bins[1] must be at least as long as haveChipModels_.
			for(int i = 0; i < haveChipModels_.Length; i++) haveChipModels_[i] = save_.bins[1][i];
			return true;
		}
		public void EraseGame() { File.Delete(SavePath()); }
		/// <summary>Writes the save; saveLine_ tells how far it got when it fails.</summary>
		public void SaveGame() {
			// saveLine_ is 1 while packing, 2 while writing and 3 when done.
			saveLine_ = 1;
			sbyte[] b = new sbyte[map_.buildings_.Size() * 3];
			for(int i = 0; i < map_.buildings_.Size(); i++) {
				Building bu = (Building) map_.buildings_.ElementAt(i);
				// Packs the same three-byte entries that LoadGame reads.
				b[i * 3] = (sbyte) bu.mapchip_.index_;
				b[i * 3 + 1] = (sbyte) bu.GetModelId();
				b[i * 3 + 2] = (sbyte) (bu.resident_ == null ? -1 : bu.resident_.character_.id_);
			}
			save_.bins[0] = b;
			save_.bins[1] = new sbyte[haveChipModels_.Length];
			for(int i = 0; i < haveChipModels_.Length; i++) save_.bins[1][i] = (sbyte) haveChipModels_[i];
			saveLine_ = 2;
			save_.Save(SavePath());
			saveLine_ = 3;
		}
		public void SaveSystem() { sysSave_.Save(SysPath()); }
		public long GetHighScore() { return sysSave_.lngs[0]; }
		public void SetHighScore(long score) { sysSave_.lngs[0] = score; }

		public bool IsTopForm(FormBase form) { return FormManager.GetInstance().GetTopForm() == form; }
		/// <summary>Removes every menu form from the stack and keeps the others.</summary>
		public bool RemoveAllMenuForms() {
			FormManager fm = FormManager.GetInstance();
			// The loop walks from the last index down, so removing a form does not move the ones
			// still to be visited.
			for(int i = fm.Count() - 1; i >= 0; i--) {
				if(fm.GetForm(i) is SubForm && ((SubForm) fm.GetForm(i)).IsMenu()) fm.Remove(fm.GetForm(i));
			}
			return true;
		}
		/// <summary>Whether the soft key that shows label id was pushed, or else key.</summary>
		public bool IsPushSoftLabel(int id, int key) { return IsPushSoftLabel(id) || GameApp.instance_.canvas_.CheckKeyPulse(key); }
		public bool IsPushSoftLabel(int id) {
			Canvas c = GameApp.instance_.canvas_;
			// Match by text: a key counts only while the current form shows this label on it. If
			// the right label is softLabels_[3], KEY_SOFT2 makes IsPushSoftLabel(3) true.
			if(softLabels_[id].Length == 0) return false;
			return (c.softLabel_[0] == softLabels_[id] && c.CheckKeyPulse(Canvas.KEY_SOFT1))
				|| (c.softLabel_[1] == softLabels_[id] && c.CheckKeyPulse(Canvas.KEY_SOFT2));
		}
		public void PlayBgm(int id) { resSound_.sound[0].Play(true); }
		public void PlayJingle(int id) { resSound_.sound[1].Play(false); }
		/// <summary>
		/// Done events are bits in bins[2]: event 13 is byte 1, bit 5. The 64 bytes cover ids 0 to
		/// 511.
		/// </summary>
		public bool CheckAlreadyEvent(int id) { return save_.bins[2] != null && (save_.bins[2][id / 8] & 1 << id % 8) != 0; }
		/// <summary>Runs event id once this frame's update is over, and marks it done.</summary>
		public void ExecEvent(int id, string arg, object opt) {
			// The bit is set when the event is queued, so CheckAlreadyEvent is true before its
			// form is even shown.
			if(save_.bins[2] == null) save_.bins[2] = new sbyte[64];
			save_.bins[2][id / 8] |= (sbyte) (1 << id % 8);
			pending_.Add(id);
			pendingArgs_.Add(arg);
		}
		/// <summary>Puts up the forms of the events run in this frame: a talk chain, an event picture, a letter or a site prompt.</summary>
		public void RunEvents() {
			// GameApp.Frame calls this after the top form's update and before drawing. The forms
			// are pushed in queue order, so the last one ends on top.
			for(int i = 0; i < pending_.Count; i++) {
				string[] ev;
				// An id with no event record is skipped but stays marked as done.
				if(!events_.TryGetValue(pending_[i], out ev)) continue;
				SubForm sb;
				// Field 2 chooses the kind. A talk takes a talk number; a picture takes a comma
				// list of ids plus texts; a letter takes a title and a body.
				if(ev[2] == "talk") {
					sb = new SubForm(0);
					sb.LoadTalk(int.Parse(ev[3]), pendingArgs_[i]);
				} else if(ev[2] == "pic") {
					sb = new SubForm(5);
					sb.eventIds_ = Ints(ev[3]);
					sb.eventTexts_ = new string[ev.Length - 4];
					System.Array.Copy(ev, 4, sb.eventTexts_, 0, sb.eventTexts_.Length);
					sb.SetEvent(0);
				} else if(ev[2] == "letter") {
					sb = new SubForm(9);
					sb.text_ = ev[3];
					sb.textLay_.SetText(ev[4]);
					sb.textLay_.Flush();
					// Six lines make a page, rounded up: 13 lines give (13 + 5) / 6 = 3 pages.
					sb.pagesNum_ = (sb.textLay_.GetLineNum() + 5) / 6;
				} else {
					sb = new SubForm(12);
					sb.text_ = ev[3];
					sb.selectButtons_ = MyFormBase.BUTTONSTR_HAI_IIE;
					sb.select_ = 1;
					// Any other kind becomes a yes/no dialog that starts on choice 1 and carries
					// the event id.
					sb.dialogId_ = pending_[i];
				}
				FormManager.GetInstance().Push(sb);
			}
			// Events that these forms queue in later updates are run in the frame in which they
			// are queued.
			pending_.Clear();
			pendingArgs_.Clear();
		}
		/// <summary>A week passes: fields are harvested and shipped, building, investments and the boom go on.</summary>
		public void PassWeek() {
			save_.ints[17]++;
			// Each block pays every week: lngs[0] and lngs[1] go up by 100, lngs[4] by 10, and its
			// crop's stock by 10. With 3 fields, money rises by 300.
			for(int i = 0; i < map_.blocks_.Size(); i++) {
				Block block = (Block) map_.blocks_.ElementAt(i);
				save_.lngs[4] += 10;
				save_.lngs[1] += 100;
				save_.lngs[0] += 100;
				stock_[block.crop_.crop_] += 10;
			}
			for(int i = 0; i < map_.buildings_.Size(); i++) {
				Building b = (Building) map_.buildings_.ElementAt(i);
				// A building stops counting as under construction when this reaches 0.
				if(b.constructWeek_ > 0) b.constructWeek_--;
			}
			foreach(InvestData inv in investData_) {
				// An investment under way counts down its weeks and turns to state 3 at 0.
				if(inv.state_ == 2 && --inv.restWeek_ <= 0) inv.state_ = 3;
			}
			// ints[41] counts down by one a week and stops at 0.
			if(save_.ints[41] > 0) save_.ints[41]--;
		}
		public Vector GetInvestList() {
			Vector v = new Vector();
			foreach(InvestData inv in investData_) {
				if(inv.state_ == 1) v.AddElement(inv);
			}
			return v;
		}
		/// <summary>The indexes of the items on hand.</summary>
		public Vector GetItemListMenu() {
			Vector v = new Vector();
			for(int i = 0; i < itemData_.Length; i++) {
				if(itemData_[i].num_ > 0) v.AddElement(i);
			}
			return v;
		}
		public int[] IntegerVectorToIntAry(Vector v) {
			int[] r = new int[v.Size()];
			// Each element must be a boxed int, as GetItemListMenu adds them.
			for(int i = 0; i < r.Length; i++) r[i] = (int) v.ElementAt(i);
			return r;
		}
		/// <summary>
		/// A character is offered if it has flag 1, its robot flag (4) matches the list asked for,
		/// and no current human is already that character.
		/// </summary>
		Vector Employable(bool robot) {
			Vector v = new Vector();
			foreach(Character c in characters_) {
				bool resident = false;
				for(int i = 0; i < humans_.Size(); i++) resident |= ((Human) humans_.ElementAt(i)).character_ == c;
				if(c.Check(1) && c.Check(4) == robot && !resident) v.AddElement(c);
			}
			return v;
		}
		public Vector GetEmployCharacterList() { return Employable(false); }
		public Vector GetEmployRobotList() { return Employable(true); }
		/// <summary>Whether the building's company has an open request.</summary>
		public bool ExistRequest(Building building) {
			foreach(RequestData rd in requestData_) {
				// Company -1 means the model has no company, so it never matches a request.
				if(rd.state_ == 1 && building.model_.company_ != -1 && rd.company_ == building.model_.company_) return true;
			}
			return false;
		}
		int SumBuildings(int what) {
			int sum = 0;
			for(int i = 0; i < map_.buildings_.Size(); i++) {
				ChipModel mo = ((Building) map_.buildings_.ElementAt(i)).model_;
				// what 0 sums area (width*height), 1 sums popularity, and any other value sums
				// appeal.
				sum += what == 0 ? mo.width_ * mo.height_ : what == 1 ? mo.popular_ : mo.appeal_;
			}
			return sum;
		}
		public int GetZentaiSpace() { return SumBuildings(0); }
		public int GetPopular() { return SumBuildings(1); }
		public int GetAppeal() { return SumBuildings(2); }
		int CountHumans(int type) {
			int n = 0;
			for(int i = 0; i < humans_.Size(); i++) {
				// Type 0 counts residents and type 5 counts insects.
				if(((Human) humans_.ElementAt(i)).type_ == type) n++;
			}
			return n;
		}
		public int GetResidentNum() { return CountHumans(0); }
		public int GetInsectNum() { return CountHumans(5); }

		public static int ClampMin(int v, int min) { return v < min ? min : v; }
		public static int ClampMax(int v, int max) { return v > max ? max : v; }
		/// <summary>
		/// The format "#,0" turns 1234567 into "1,234,567" and 0 into "0".
		/// </summary>
		public static string CommaSeparate(long v) { return v.ToString("#,0"); }
		/// <summary>The left and right of part index of count equal parts between left and right.</summary>
		public int[] GetEvenlyDivisionArea(int left, int right, int margin, int index, int count) {
			// Bounds of one equal part, shrunk by the margin on each side. With left 0, right 240,
			// margin 4, index 1 and count 3, the result is {84, 156}.
			return new int[] { left + (right - left) * index / count + margin, left + (right - left) * (index + 1) / count - margin };
		}
		// The art is placeholder: pictures draw nothing, numbers and names go through DrawString.
		public void DrawWindow(Graphics g, int w, int h, int flag, string title) { g.DrawString(title, 120, 120 - h / 2 + 4, 2); }
		/// <summary>
		/// Turns two corners into the position and size that DrawRect takes.
		/// </summary>
		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2) { g.DrawRect(x1, y1, x2 - x1, y2 - y1); }
		public static void FillRect(Graphics g, int x, int y, int w, int h, int c) { g.SetColor(c); g.FillRect(x, y, w, h); }
		public static void FillRect2(Graphics g, int x, int y, int w, int h, int c1, int c2) { FillRect(g, x, y, w, h, c2); }
		public static void FillRect3(Graphics g, int x, int y, int w, int h, int c1, int c2, int c3) { FillRect(g, x, y, w, h, c3); }
		public static void DrawGradation(Graphics g, int x, int y, int w, int h, int r1, int g1, int b1, int r2, int g2, int b2) { g.SetColor(r2, g2, b2); g.FillRect(x, y, w, h); }
		public void DrawGauge01(Graphics g, int x, int y, int value, int max, int mode) { }
		public void DrawNumImage(Graphics g, int font, int value, int x, int y) { g.DrawString(value, x, y, 0); }
		public void DrawNumImage(Graphics g, int font, int value, int x, int y, int a, int anchor) { g.DrawString(value, x, y, anchor); }
		public void DrawNumImage(Graphics g, int font, string text, int x, int y, int a, int anchor) { g.DrawString(text, x, y, anchor); }
		public void DrawNumImage(Graphics g, int font, string head, int value, string unit, int x, int y, int a, int anchor) { g.DrawString(head + value + unit, x, y, anchor); }
		public void DrawNumConnmaImage(Graphics g, int font, string head, long value, string unit, int x, int y, int a, int anchor) { g.DrawString(head + CommaSeparate(value) + unit, x, y, anchor); }
		public void DrawParamIconCrop(Graphics g, int x, int y, int icon) { }
		public void DrawCropIcon(Graphics g, int x, int y, CropData crop) { }
		public void DrawCharacter(Graphics g, int x, int y, int pose, int frame, int height, int body, int face) { }
		public void DrawCharacter(Graphics g, int x, int y, int pose, int frame, int height, int body, int face, int a, int b) { }
		public void DrawCommonCharacter(Graphics g, int x, int y, int pose, int chara) { }
		public void DrawChipModel(Graphics g, ChipModel model, int x, int y, bool shadow, int frame, int flag) { }
		public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int w, int flag) { }
		public Graphics BeginTempRender(Graphics g) { return g; }
		public Graphics EndTempRender(Graphics g, int h) { return g; }
	}
}

/*
 * Runs the farm screen as a state machine over state_. In state 0 the cursor steps through the
 * placed buildings: ok opens their info sub-form, the label-1 soft key opens sub-form 2, and a
 * week passes every weekFrames_ frames until the term ends. In every other state the cursor steps
 * over map chips, and ok applies that mode's action before the screen drops back to state 0. Draw
 * shows the week, the money and what the cursor points at.
 */
using bririlin.unity.ui;
using java.util;
using city;
using data;
using game;
using main;
namespace form {
	/// <summary>The farm screen. state_ 0 normal, 1 build, 2 demolish, 3 pick for re-placing, 4 move, 5 catch, 6 road.</summary>
	public class GameForm : MyFormBase {
		/// <summary>
		/// cursor_ is an index into buildings_ in state 0 and a chip index in every other state;
		/// frame_ counts only the updates run in state 0.
		/// </summary>
		public int state_, buildEffectWait_, buildRotate_, cursor_, frame_;
		int buildModel_;
		Building move_;
		Human catch_;
		public override int GetId() { return 2; }
		public void Reset() {
			state_ = cursor_ = frame_ = 0;
		}
		public void BuildMode(int modelId) {
			buildModel_ = modelId;
			// Models of type 1 are laid in road mode (6); every other model uses build mode (1).
			state_ = apdat_.chipModels_[modelId].type_ == 1 ? 6 : 1;
		}
		public void DestructMode() { state_ = 2; }
		public void ChangeChipMode() { state_ = 3; }
		/// <summary>
		/// Goes straight to move mode, holding the chip's building, with the cursor already on that
		/// chip.
		/// </summary>
		public void ChangeChipMode(MapChip mapchip, int modelId) {
			move_ = mapchip.GetBuilding();
			cursor_ = mapchip.index_;
			state_ = 4;
		}
		public void StartCatch(Human human) {
			catch_ = human;
			state_ = 5;
		}
		Building CursorBuilding() {
			// Outside state 0 this is whatever stands on the cursor's chip, or null for an empty
			// chip.
			if(state_ != 0) return apdat_.map_.chips_[cursor_].GetBuilding();
			Vector v = apdat_.map_.buildings_;
			// Takes the cursor modulo the count, so a cursor left over from a larger list still
			// points at a building. With 5 buildings and cursor 7, it picks index 2.
			return v.Size() == 0 ? null : (Building) v.ElementAt(cursor_ % v.Size());
		}
		public override bool Update() {
			Map map = apdat_.map_;
			// The labels are set before any key is checked, because IsPushSoftLabel matches keys
			// by the label text that is currently shown.
			SetLabels();
			if(state_ == 0) {
				int n = map.buildings_.Size();
				// The host sends 65536 for left and 262144 for right; both wrap, so left from 0
				// with 3 buildings gives 2.
				if(canvas_.CheckKeyRepeat(65536) && n > 0) cursor_ = (cursor_ - 1 + n) % n;
				if(canvas_.CheckKeyRepeat(262144) && n > 0) cursor_ = (cursor_ + 1) % n;
				if(canvas_.CheckKeyPulse(1048576) && CursorBuilding() != null) {
					SubForm sb = new SubForm(SubForm.TYPE_BUILD_INFO);
					sb.mapchip_ = CursorBuilding().GetMapChip();
					sb.chipModel_ = CursorBuilding().model_;
					return Push(sb);
				}
				if(apdat_.IsPushSoftLabel(1)) return Push(new SubForm(2));
				// Time runs only while this screen is on top and in state 0, because only the top
				// form is updated.
				if(++frame_ % apdat_.weekFrames_ == 0) {
					apdat_.PassWeek();
					// ints[17] is the week count raised by PassWeek. EndTerm sets ints[9] to 1, so
					// the term ends only once.
					if(apdat_.save_.ints[17] >= apdat_.term_ && apdat_.save_.ints[9] == 0) EndTerm();
				}
				return true;
			}
			// Every move wraps over the whole grid. Up (131072) from chip 2 on a 10-wide, 100-chip
			// map gives (2 - 10 + 100) % 100 = 92.
			int size = map.chips_.Length;
			if(canvas_.CheckKeyRepeat(65536)) cursor_ = (cursor_ - 1 + size) % size;
			if(canvas_.CheckKeyRepeat(262144)) cursor_ = (cursor_ + 1) % size;
			if(canvas_.CheckKeyRepeat(131072)) cursor_ = (cursor_ - map.w_ + size) % size;
			if(canvas_.CheckKeyRepeat(524288)) cursor_ = (cursor_ + map.w_) % size;
			Building b = CursorBuilding();
			if(canvas_.CheckKeyPulse(1048576)) {
				ChipModel mo = apdat_.chipModels_[buildModel_];
				// Build and road only work on an empty chip.
				if((state_ == 1 || state_ == 6) && b == null) {
					// The price comes out of lngs[0], the money shown in Draw. A model with flag
					// 64 also spends one from its stock in haveChipModels_.
					apdat_.save_.lngs[0] -= mo.price_;
					if(mo.Check(64)) apdat_.haveChipModels_[mo.id_]--;
					// A building starts with 2 weeks of construction; a road is finished at once.
					apdat_.Place(cursor_, mo.id_, -1).constructWeek_ = state_ == 1 ? 2 : 0;
				} else if(state_ == 2 && b != null) {
					// Demolishing gives back a stocked model and takes its resident off the list
					// of humans.
					if(b.model_.Check(64)) apdat_.haveChipModels_[b.model_.id_]++;
					if(b.resident_ != null) apdat_.humans_.RemoveElement(b.resident_);
					map.Remove(b);
				} else if(state_ == 3 && b != null) {
					// Returning here keeps the new state 4 and the cursor, so the destination is
					// picked starting from the chip that was taken.
					move_ = b;
					state_ = 4;
					return true;
				} else if(state_ == 4 && b == null) {
					map.Move(move_, cursor_);
				} else if(state_ == 5) {
					catch_.home_.resident_ = null;
					catch_.home_ = null;
				} else {
					return true;
				}
				state_ = 0;
				cursor_ = 0;
			} else if(apdat_.IsPushSoftLabel(3)) {
				state_ = 0;
				cursor_ = 0;
			}
			return true;
		}
		void SetLabels() {
			if(state_ == 0) {
				SetSoftLabel(AppData.softLabels_[1], string.Empty, null, null);
			} else {
				SetSoftLabel(string.Empty, AppData.softLabels_[3], null, null);
			}
		}
		/// <summary>The term is over: the score summary opens under a short wait.</summary>
		void EndTerm() {
			// ints[9] marks the term as over in the game save, and ints[11] is set in the system
			// save.
			apdat_.save_.ints[9] = 1;
			apdat_.sysSave_.ints[11] = 1;
			SubForm sb = new SubForm(11);
			sb.ary1_ = new Vector();
			sb.ary1_.AddElement(new long[] { 0, 0, apdat_.save_.lngs[1] });
			sb.ary1_.AddElement(new long[] { 1, 0, apdat_.save_.lngs[4] });
			// Each summary row is {kind, index, value}: kind 0 holds lngs[1], kind 1 holds
			// lngs[4], kind 2 holds one event-log value per entry, and kind 3 holds the money.
			for(int i = 0; i < apdat_.eventLog_.Length; i++) sb.ary1_.AddElement(new long[] { 2, i, apdat_.eventLog_[i].value_ });
			sb.ary1_.AddElement(new long[] { 3, 0, apdat_.save_.lngs[0] });
			Push(sb);
			// The wait form is pushed after the summary, so it is on top and runs its 30 first.
			SubForm wait = new SubForm(10);
			wait.value1_ = 30;
			Push(wait);
		}
		/// <summary>
		/// Indexed by state_; entry 0 is unused because state 0 draws the building name alone.
		/// </summary>
		static readonly string[] MODES = { "", "建設", "撤去", "配置換え", "移動", "捕獲", "道路" };
		public override void Draw(Graphics g) {
			// When this form is on top, the labels are set again during drawing, so they match its
			// state.
			if(Active()) SetLabels();
			g.SetColor(AppData.COLOR_BLACK);
			g.DrawString(LT("第") + (apdat_.save_.ints[17] + 1) + LT("週") + " " + YEN(apdat_.save_.lngs[0]), 4, 4);
			Building b = CursorBuilding();
			string on = b == null ? LT("空き地") : b.model_.name_;
			if(state_ == 0) {
				g.DrawString(on, 4, 24);
			} else {
				g.DrawString(LT(MODES[state_]) + (state_ == 1 || state_ == 6 ? ":" + apdat_.chipModels_[buildModel_].name_ : string.Empty)
					+ " [" + cursor_ + "] " + on, 4, 24);
			}
		}
	}
}

/*
 * Runs the title screen. Ok pushes the title menu and keeps a reference to it. When the title is
 * updated again, it reads the menu's result_: 2 erases the save, 0 loads the saved game or falls
 * back to a new one, and 1 always starts a new game.
 */
using bririlin.unity.ui;
using main;
namespace form {
	/// <summary>The title: ok opens the title menu, whose choice starts, loads or erases the game.</summary>
	public class TitleForm : MyFormBase {
		/// <summary>
		/// The menu is not null only between pushing it and reading its result.
		/// </summary>
		SubForm menu_;
		public override int GetId() { return 1; }
		public override bool Update() {
			SetSoftLabel(string.Empty, string.Empty, null, null);
			if(menu_ != null) {
				int result = menu_.result_;
				menu_ = null;
				if(result == 2) {
					apdat_.EraseGame();
				} else if(result == 0 || result == 1) {
					// Event 1 runs only when a new game starts, not when a saved one loads.
					if(result == 1 || !apdat_.LoadGame()) {
						apdat_.NewGame();
						apdat_.ExecEvent(1, null, null);
					}
					// Reset puts the farm screen back in state 0 before it replaces the title.
					apdat_.frmGame_.Reset();
					return formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
				}
			} else if(canvas_.CheckKeyPulse(1048576)) {
				menu_ = new SubForm(13, 72, 150);
				return Push(menu_);
			}
			return true;
		}
		public override void Draw(Graphics g) {
			g.SetColor(AppData.COLOR_BLACK);
			g.DrawString(bririlin.common.cfg.Config.TRIAL_VERSION ? LT("Lite版") : string.Empty, 120, 80, 2);
			if(Active()) SetSoftLabel(string.Empty, string.Empty, null, null);
			if(Active()) g.DrawString(LT("決定キーでスタート"), 120, 200, 2);
		}
	}
}

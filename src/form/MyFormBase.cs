/*
 * Gives every game form the running game's parts and the shared screen helpers. The constructor
 * copies the app data, form manager, canvas, view and pad from GameApp.instance_, so that instance
 * must exist before any form is built. MakeDialog and MakeTalkForm build SubForms of types 1 and
 * 0, DrawWindow and DrawCommand lay out centred windows and buttons, and the touch-value helpers
 * read and write system save ints.
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using main;
namespace form {
	/// <summary>Base of the game's forms: the running game's parts and the helpers the screens share.</summary>
	public abstract class MyFormBase : FormBase {
		/// <summary>
		/// Indices into the array that DrawWindow returns.
		/// </summary>
		public const int WNDRET_LEFT = 0, WNDRET_TOP = 1, WNDRET_RIGHT = 2, WNDRET_BOTTOM = 3;
		public const int WNDRET_BOX_LEFT = 4, WNDRET_BOX_TOP = 5, WNDRET_BOX_RIGHT = 6, WNDRET_BOX_BOTTOM = 7, WNDRET_BOX_WIDTH = 8;
		public const int WNDFLAG_BOX = 1;
		public static readonly string[] BUTTONSTR_HAI_IIE = { "はい", "いいえ" };
		public AppData apdat_;
		public FormManager formMan_;
		public Canvas canvas_;
		public surface.GameView view_;
		public surface.Pad pad_;
		public GameApp app_;

		protected MyFormBase() {
			app_ = GameApp.instance_;
			apdat_ = app_.apdat_;
			formMan_ = FormManager.GetInstance();
			canvas_ = app_.canvas_;
			view_ = app_.view_;
			pad_ = app_.pad_;
		}
		public static bool Jp() { return true; }
		public static bool En() { return !Jp(); }
		/// <summary>The text in the current language; the source text is Japanese.</summary>
		public static string LT(string text) { return text; }
		/// <summary>Font spec "size,dx,dy" for DrawString.</summary>
		public static string LF(string spec) { return spec; }
		public static string YEN(long value) { return AppData.CommaSeparate(value) + "円"; }
		public bool Push(FormBase form) { return formMan_.Push(form); }
		public bool Pop() { return formMan_.Pop(); }
		public bool Active() { return formMan_.GetTopForm() == this; }
		public SubForm MakeDialog(string text) { return MakeDialog(text, new string[] { "OK" }, 0); }
		public SubForm MakeDialog(string text, string[] buttons, int select) {
			// Type 1 is a choice list whose result_ becomes the picked index; select is the button
			// highlighted first, so 1 with BUTTONSTR_HAI_IIE starts on the second button.
			SubForm sb = new SubForm(1);
			sb.text_ = text;
			sb.selectButtons_ = buttons;
			sb.select_ = select;
			return sb;
		}
		public SubForm MakeTalkForm(int chara, string text, string arg) {
			SubForm sb = new SubForm(0);
			sb.humanCharaIndex_ = chara;
			// An empty or null arg is stored as null, so the text is shown without replacement.
			sb.talkArg_ = string.IsNullOrEmpty(arg) ? null : arg;
			sb.SetTalk(new string[] { sb.talkArg_ == null ? text : bririlin.unity.util.StringUtil.Replace(text, arg) }, -1);
			return sb;
		}
		/// <summary>
		/// Only the left and right labels are used; a and b are ignored, and null becomes an empty
		/// label.
		/// </summary>
		public void SetSoftLabel(string left, string right, string a, string b) {
			canvas_.softLabel_[0] = left ?? string.Empty;
			canvas_.softLabel_[1] = right ?? string.Empty;
		}
		/// <summary>Draws a centred window; returns its rectangle and its inner box (WNDRET_*).</summary>
		public int[] DrawWindow(Graphics g, int w, int h, string title, int boxLeft, int boxTop, int boxRight, int boxBottom, int flag) {
			// Centred on 120. Example from RankForm: 200 by 120 with margins 4, 4, 4 gives a
			// window of 20,60 to 220,180 and a box of 24,80 to 216,176, width 192.
			int left = 120 - w / 2, top = 120 - h / 2;
			apdat_.DrawWindow(g, w, h, 0, title);
			int[] r = { left, top, left + w, top + h, left + boxLeft, top + boxTop + 16, left + w - boxRight, top + h - boxBottom, 0 };
			r[WNDRET_BOX_WIDTH] = r[WNDRET_BOX_RIGHT] - r[WNDRET_BOX_LEFT];
			if(flag == WNDFLAG_BOX) apdat_.DrawBox(g, r[4], r[5], r[6], r[7]);
			return r;
		}
		public int[] DrawWindow(Graphics g, int w, int h, string title, int boxLeft, int boxTop, int boxRight, int flag) {
			// The bottom margin reuses boxTop.
			return DrawWindow(g, w, h, title, boxLeft, boxTop, boxRight, boxTop, flag);
		}
		public int GetBoxFooterY(int boxBottom) { return boxBottom + 8; }
		/// <summary>Draws a button; returns its x, y, w and h.</summary>
		public int[] DrawCommand(Graphics g, string text, int x, int y, int anchor, bool select, int margin, bool enable) {
			int w = g.GetFont(null).StringWidth(text) + margin * 2;
			g.DrawString(text, x, y, anchor);
			// The rectangle is centred on x at a fixed height of 18 whatever the anchor; select
			// and enable do not change it.
			return new int[] { x - w / 2, y - 2, w, 18 };
		}
		/// <summary>
		/// def is not used; the slot is read directly.
		/// </summary>
		public int GetTouchValue(int id, int def) { return apdat_.sysSave_.ints[id]; }
		public void SetTouchValue(int id, int value) { apdat_.sysSave_.ints[id] = value; }
		/// <summary>A touch value: the setting id in the high bits, the value in the low 16.</summary>
		public static int Tv(int id, int value) { return id << 16 | (value & 0xffff); }
	}
}

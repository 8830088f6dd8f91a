using bririlin.unity.ui;
namespace form {
	/// <summary>The high-score form: the best score and its player, closed by back or ok.</summary>
	public class RankForm : MyFormBase {
		public override int GetId() { return 5; }
		public override bool Update() {
			SetSoftLabel(string.Empty, main.AppData.softLabels_[3], null, null);
			if(apdat_.IsPushSoftLabel(3, 1048576)) return Pop();
			return true;
		}
		public override void Draw(Graphics g) {
			int[] wnd = DrawWindow(g, 200, 120, LT("ハイスコア"), 4, 4, 4, 0);
			g.DrawString(apdat_.sysSave_.strs[0] ?? string.Empty, 120, wnd[WNDRET_TOP] + 40, 2);
			g.DrawString(main.AppData.CommaSeparate(apdat_.GetHighScore()), 120, wnd[WNDRET_TOP] + 60, 2);
		}
	}
}

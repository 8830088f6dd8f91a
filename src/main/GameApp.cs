using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
namespace main {
	/// <summary>The start: the host makes one and calls Frame once a frame with the keys held.</summary>
	public class GameApp {
		public static GameApp instance_;
		public Canvas canvas_ = new Canvas();
		public surface.GameView view_ = new surface.GameView();
		public surface.Pad pad_ = new surface.Pad();
		public AppData apdat_;
		public int orientation_ = 1;
		/// <summary>Starts the game with its saves in saveDir and puts the title up.</summary>
		public GameApp(string saveDir) {
			instance_ = this;
			FormManager formMan = FormManager.GetInstance();
			formMan.RemoveAllForms();
			apdat_ = new AppData(saveDir);
			apdat_.frmTitle_ = new TitleForm();
			apdat_.frmGame_ = new GameForm();
			formMan.Push(apdat_.frmTitle_);
		}
		public int GetOrientation() { return orientation_; }
		/// <summary>One frame: the top form's update, the events it ran, then the drawing of the forms.
		/// False once no form is left.</summary>
		public bool Frame(int keys) {
			FormManager formMan = FormManager.GetInstance();
			canvas_.SetKeys(keys);
			if(formMan.GetTopForm() != null) formMan.GetTopForm().Update();
			apdat_.RunEvents();
			formMan.graphics_.texts_.Clear();
			surface.GameView.touches_.Clear();
			formMan.DrawAllForms();
			return formMan.GetTopForm() != null;
		}
		/// <summary>The text that the last frame drew.</summary>
		public List<string> GetTexts() { return FormManager.GetInstance().graphics_.texts_; }
	}
}

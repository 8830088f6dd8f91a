using System;
using System.IO;
using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using main;
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start class as the host does: one key a frame, then reads what was drawn.</summary>
public sealed class Harness : IDisposable {
	public const int LEFT = 65536, RIGHT = 262144, UP = 131072, DOWN = 524288, OK = 1048576;
	public const int SOFT1 = Canvas.KEY_SOFT1, SOFT2 = Canvas.KEY_SOFT2;
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid().ToString("N"));
	public GameApp App;
	public AppData Data { get { return App.apdat_; } }
	public SubForm Top { get { return FormManager.GetInstance().GetTopForm() as SubForm; } }
	public Harness() {
		Directory.CreateDirectory(Dir);
		Start();
	}
	/// <summary>Starts the program again, as the host does, on the same save folder.</summary>
	public void Start() {
		App = new GameApp(Dir);
		App.Frame(0);
	}
	/// <summary>One frame for each key; false once no form is left.</summary>
	public bool Key(params int[] keys) {
		bool running = true;
		foreach(int k in keys) running = App.Frame(k);
		return running;
	}
	public void Wait(int frames) { for(int i = 0; i < frames; i++) App.Frame(0); }
	public string Screen { get { return string.Join("\n", App.GetTexts()); } }
	public bool Shows(string text) { return App.GetTexts().Any(t => t.Contains(text)); }
	/// <summary>From the title into a new game (つづきから with no save), past the opening letter.</summary>
	public void NewGame() {
		Key(OK, OK);
		Wait(1);
		Key(OK, OK);
	}
	/// <summary>Opens the main menu with the soft key that shows メニュー.</summary>
	public void MainMenu() { Key(SOFT1); }
	public void Dispose() {
		try { Directory.Delete(Dir, true); } catch(IOException) { }
	}
}

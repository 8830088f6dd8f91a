// The host: the game engine's part, done by a console. Each line of standard input is one frame
// (left, right, up, down, ok, soft1, soft2, or "wait N" for N frames with no key); after each line
// the text that the frame drew is printed, then the url that it opened, if any, then the two
// soft-key labels.
using System;
using System.IO;
using bririlin.unity.ui;
using main;

string dir = Path.Combine(Environment.CurrentDirectory, "save");
Directory.CreateDirectory(dir);
GameApp app = new GameApp(dir);
string[] names = { "left", "right", "up", "down", "ok", "soft1", "soft2" };
int[] keys = { 65536, 262144, 131072, 524288, 1048576, Canvas.KEY_SOFT1, Canvas.KEY_SOFT2 };
bool running = app.Frame(0);
string line;
while(running && (line = Console.ReadLine()) != null) {
	string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if(w.Length == 0) continue;
	if(w[0] == "wait") {
		for(int i = int.Parse(w[1]); i > 0 && running; i--) running = app.Frame(0);
	} else {
		int k = Array.IndexOf(names, w[0]);
		running = app.Frame(k < 0 ? 0 : keys[k]);
	}
	Console.WriteLine("> " + line.Trim());
	foreach(string text in app.GetTexts()) Console.WriteLine(text);
	if(Canvas.lastUrl_ != null) Console.WriteLine("(browser: " + Canvas.lastUrl_ + ")");
	Canvas.lastUrl_ = null;
	Console.WriteLine("[" + app.canvas_.softLabel_[0] + " | " + app.canvas_.softLabel_[1] + "]");
}
Console.WriteLine(running ? "(end of input)" : "(no form left: quit)");

// Stand-in for the engine's renderer and device (bririlin.unity.ui): nothing is drawn; the text of
// every DrawString is recorded for the host to print, and the keys are set by the host each frame.
using System.Collections.Generic;
namespace bririlin.unity.ui {
	public class Font {
		public int StringWidth(string s) { return s == null ? 0 : s.Length * 12; }
	}
	public class Matrix {
		public static Matrix Scale(float sx, float sy, int x, int y) { return new Matrix(); }
	}
	public class Graphics {
		public readonly List<string> texts_ = new List<string>();
		private int color_, originX_, originY_;
		private int[] clip_;
		private static readonly Font font_ = new Font();
		public static int GetColorOfRGB(int r, int g, int b) { return (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
		public Font GetFont(object spec) { return font_; }
		public void SetColor(int c) { color_ = c; }
		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }
		public int GetOriginX() { return originX_; }
		public int GetOriginY() { return originY_; }
		public void SetOrigin(int x, int y) { originX_ = x; originY_ = y; }
		public void SetClip(int x, int y, int w, int h) { clip_ = new int[] { x, y, w, h }; }
		public void ClearClip() { clip_ = null; }
		public void SetRenderMode(int mode, int alpha, int value) { }
		public void PushMatrix(Matrix m) { }
		public void PopMatrix() { }
		public void BeginLocalCoordination(ref int x, ref int y) { }
		public void EndLocalCoordination() { }
		public void FillRect(int x, int y, int w, int h) { }
		public void DrawRect(int x, int y, int w, int h) { }
		public void DrawString(string text, int x, int y) { texts_.Add(text); }
		public void DrawString(string text, int x, int y, int anchor) { texts_.Add(text); }
		public void DrawString(int value, int x, int y, int anchor) { texts_.Add(value.ToString()); }
		public void DrawString(string spec, string text, int x, int y) { texts_.Add(text); }
		public void DrawString(string spec, string text, int x, int y, int anchor) { texts_.Add(text); }
		public void DrawString(string spec, string text, int x, int y, int anchor, int color) { texts_.Add(text); }
	}
	/// <summary>Text typed one character a frame; "&lt;br&gt;" and "\n" break lines of 18 pixels.</summary>
	public class TextLayout {
		public const int LINE_HEIGHT = 18;
		private string[] lines_ = new string[0];
		private int length_, shown_;
		public static string[] Lines(string text) {
			return (text ?? string.Empty).Replace("<br>", "\n").Split('\n');
		}
		public void SetText(string text) {
			lines_ = Lines(text);
			length_ = 0;
			foreach(string l in lines_) length_ += l.Length;
			shown_ = 0;
		}
		public void Frame() { if(shown_ < length_) shown_++; }
		public bool IsEnd() { return shown_ >= length_; }
		public void Flush() { shown_ = length_; }
		public int GetLineNum() { return lines_.Length; }
		public void Draw(Graphics g, int x, int y) { DrawLines(g, x, y, 0, lines_.Length); }
		/// <summary>Draws a page of 6 lines, from offset pixels down.</summary>
		public void Draw(Graphics g, int x, int y, int offset) { DrawLines(g, x, y, offset / LINE_HEIGHT, 6); }
		private void DrawLines(Graphics g, int x, int y, int first, int count) {
			int rest = shown_;
			for(int i = 0; i < lines_.Length && rest > 0; i++) {
				string l = lines_[i].Substring(0, System.Math.Min(rest, lines_[i].Length));
				rest -= lines_[i].Length;
				if(i >= first && i < first + count) g.DrawString(l, x, y + (i - first) * LINE_HEIGHT, 0);
			}
		}
		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int a, int b) {
			TextLayout t = new TextLayout();
			t.SetText(text);
			t.Flush();
			g.SetColor(color);
			t.Draw(g, x, y);
		}
	}
	/// <summary>The device's keys, set by the host for each frame, and its soft-key labels.</summary>
	public class Canvas {
		public const int KEY_SOFT1 = 1 << 21;
		public const int KEY_SOFT2 = 1 << 22;
		public static string lastUrl_;
		public readonly string[] softLabel_ = { string.Empty, string.Empty };
		private int keys_;
		public void SetKeys(int keys) { keys_ = keys; }
		public bool CheckKeyPulse(int key) { return (keys_ & key) != 0; }
		public bool CheckKeyRepeat(int key) { return (keys_ & key) != 0; }
		public bool CheckKeyState(int key) { return (keys_ & key) != 0; }
		public static void OpenBrowser(string url) { lastUrl_ = url; }
	}
}

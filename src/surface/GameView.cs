/*
 * Reports a fixed 240 by 320 game area with no side soft area, and records each AddTouch call in
 * one static list as an int array that starts with its kind. Pad only holds a mode.
 */
using System.Collections.Generic;
using bririlin.unity.animation;
using bririlin.unity.surface;
using bririlin.unity.ui;
namespace surface {
	/// <summary>The game's view: its size and the touch areas that the last frame drew.</summary>
	public class GameView {
		/// <summary>
		/// Entries hold the kind alone, the kind and a box, or the kind, a box and a value, so
		/// their lengths are 1, 5 or 6.
		/// </summary>
		public static readonly List<int[]> touches_ = new List<int[]>();
		public int GetGameWidth() { return 240; }
		public int GetGameHeight() { return 320; }
		public int GetSideSoftWidth() { return 0; }
		public static void AddTouch(int kind) { touches_.Add(new int[] { kind }); }
		public static void AddTouch(int kind, TouchOption o) { AddTouch(kind); }
		/// <summary>
		/// This is a full-width strip: x 0, y 0, width 240, height h, and no value.
		/// </summary>
		public static void AddTouch(int kind, int h, TouchOption o) { touches_.Add(new int[] { kind, 0, 0, 240, h }); }
		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value) { touches_.Add(new int[] { kind, x, y, w, h, value }); }
		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value, TouchOption o) { AddTouch(g, kind, x, y, w, h, value); }
		/// <summary>
		/// Records a fixed 16 by 16 box at x, y; seb and frame are not used.
		/// </summary>
		public static void AddTouch(Graphics g, int kind, int x, int y, Seb seb, int frame, int value) { touches_.Add(new int[] { kind, x, y, 16, 16, value }); }
		public static void AddTouch(Graphics g, int kind, int x, int y, Seb seb, int frame, int value, TouchOption o) { AddTouch(g, kind, x, y, seb, frame, value); }
	}
	/// <summary>The pad's mode: 0 keys, 2 zoomed touch.</summary>
	public class Pad {
		public int mode_;
		public int GetMode() { return mode_; }
	}
}

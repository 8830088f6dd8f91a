// Stand-ins for the engine's art, sound and touch layers: blank placeholder sprites and images,
// silent sounds and touch options that keep their values.
using bririlin.unity.ui;
namespace bririlin.unity.graph {
	public class Image { }
}
namespace bririlin.unity.animation {
	using bririlin.unity.graph;
	/// <summary>A blank sprite bank: one frame, 16 pixels square.</summary>
	public class Seb {
		public int frame_;
		public void Frame() { frame_ = (frame_ + 1) % GetMaxFrame(); }
		public int GetMaxFrame() { return 1; }
		public short[] GetBoundingRect(int frame) { return new short[] { 0, 0, 16, 16 }; }
		public void Draw(Graphics g, int x, int y, Image img, int flag) { }
		public void DrawFrame(Graphics g, int x, int y, Image img, int frame, int flag) { }
	}
	public class Resource {
		public Seb[] seb = new Seb[160];
		public Image img = new Image();
		public Resource() { for(int i = 0; i < seb.Length; i++) seb[i] = new Seb(); }
		public void DrawSeb(Graphics g, int x, int y, int seb, int frame) { }
	}
}
namespace bririlin.unity.sound {
	public class Sound {
		private int state_;
		public int GetState() { return state_; }
		public void Play(bool loop) { state_ = loop ? 1 : 2; }
	}
	public class SoundResource {
		public Sound[] sound = { new Sound(), new Sound(), new Sound() };
	}
}
namespace bririlin.unity.surface {
	public class TouchOption {
		public int flag_;
		public int[] values_, margin_;
		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create(int flag) { TouchOption o = new TouchOption(); o.flag_ = flag; return o; }
		public static TouchOption Create(int[] values) { TouchOption o = new TouchOption(); o.values_ = values; return o; }
		public static TouchOption Drag(int x, int y, int w, int h, int step, int flag) { return Create(new int[] { x, y, w, h, step, flag }); }
		public TouchOption Margin(int l, int t, int r, int b) { margin_ = new int[] { l, t, r, b }; return this; }
		public TouchOption ExtendValues(int v) { values_ = new int[] { v }; return this; }
		public TouchOption Flag(int f) { flag_ |= f; return this; }
	}
}

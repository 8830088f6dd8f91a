// Stand-in for the Java-style runtime (java.lang, java.util, java.io) the game was written against.
using System.Collections.Generic;
namespace java.lang {
	public static class JString {
		public static string ValueOf(long v) { return v.ToString(); }
	}
	public static class JInteger {
		/// <summary>
		/// Trims first, so " 42 " parses here, while Java's Integer.parseInt throws
		/// NumberFormatException on such spaces.
		/// </summary>
		public static int ParseInt(string s) { return int.Parse(s.Trim()); }
	}
	public static class JSystem {
		public static void Arraycopy(System.Array src, int srcPos, System.Array dst, int dstPos, int len) {
			System.Array.Copy(src, srcPos, dst, dstPos, len);
		}
	}
}
namespace java.util {
	public class Vector {
		private readonly List<object> list_ = new List<object>();
		public int Size() { return list_.Count; }
		public object ElementAt(int i) { return list_[i]; }
		public void AddElement(object o) { list_.Add(o); }
		public int IndexOf(object o) { return list_.IndexOf(o); }
		public bool RemoveElement(object o) { return list_.Remove(o); }
	}
}
namespace java.io {
	public class ByteArrayOutputStream {
		private readonly List<byte> bytes_ = new List<byte>();
		public void Write(int b) { bytes_.Add((byte) b); }
		public sbyte[] ToByteArray() { return (sbyte[]) (System.Array) bytes_.ToArray(); }
		public void Close() { }
	}
}

// Stand-in for the framework's save property file and stream helpers (bririlin.unity.file).
using System.IO;
using java.io;
namespace bririlin.unity.file {
	public class Property {
		public int[] ints = new int[64];
		public long[] lngs = new long[16];
		public string[] strs = new string[8];
		public sbyte[][] bins = new sbyte[16][];
		public void Save(string path) {
			using(BinaryWriter w = new BinaryWriter(File.Create(path))) {
				foreach(int v in ints) w.Write(v);
				foreach(long v in lngs) w.Write(v);
				foreach(string v in strs) w.Write(v ?? string.Empty);
				foreach(sbyte[] v in bins) {
					w.Write(v == null ? -1 : v.Length);
					if(v != null) w.Write((byte[]) (System.Array) v);
				}
			}
		}
		public void Load(string path) {
			using(BinaryReader r = new BinaryReader(File.OpenRead(path))) {
				for(int i = 0; i < ints.Length; i++) ints[i] = r.ReadInt32();
				for(int i = 0; i < lngs.Length; i++) lngs[i] = r.ReadInt64();
				for(int i = 0; i < strs.Length; i++) strs[i] = r.ReadString();
				for(int i = 0; i < bins.Length; i++) {
					int n = r.ReadInt32();
					bins[i] = n < 0 ? null : (sbyte[]) (System.Array) r.ReadBytes(n);
				}
			}
		}
	}
	public static class StreamUtil {
		public static void WriteByte(ByteArrayOutputStream os, sbyte v) { os.Write(v); }
		public static void WriteShort(ByteArrayOutputStream os, short v) { os.Write(v >> 8); os.Write(v); }
		public static void WriteInt(ByteArrayOutputStream os, int v) { WriteShort(os, (short) (v >> 16)); WriteShort(os, (short) v); }
	}
}

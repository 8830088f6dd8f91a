// Stand-in for the framework's string helpers (bririlin.unity.util).
namespace bririlin.unity.util {
	public static class StringUtil {
		/// <summary>Puts the tab-separated parts of args in place of &lt;0&gt;, &lt;1&gt;, ...</summary>
		public static string Replace(string text, string args) {
			string[] parts = args.Split('\t');
			for(int i = 0; i < parts.Length; i++) {
				text = text.Replace("<" + i + ">", parts[i]);
			}
			return text;
		}
		public static string Replace(string text, string from, string to) { return text.Replace(from, to ?? string.Empty); }
		public static string[] Split(string text, string sep) { return text.Split(sep); }
	}
}

// Stand-in for the bririlin.common framework part: build settings, bit helpers and the log.
namespace bririlin.common.cfg {
	public static class Config {
		public const bool DEBUG_CMD = false;
		public const bool PRINT = false;
		public const bool TRIAL_VERSION = true;
	}
}
namespace bririlin.common.util {
	public static class BitUtil {
		public static bool Check(int value, int bit) { return (value & bit) != 0; }
		public static int On(int value, int bit) { return value | bit; }
		public static int Off(int value, int bit) { return value & ~bit; }
	}
	public static class Log {
		public static void Info(object o) { System.Console.Error.WriteLine(o); }
	}
}

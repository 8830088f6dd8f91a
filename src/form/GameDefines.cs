/*
 * Fixed settings: a site address and two on/off switches.
 */
namespace form {
	public static class GameDefines {
		public const string URL_SITE = "http://localhost/";
		public const bool B_NeedCallSDKQuit = false;
		public const bool ADMOB_ENABLE = true;
	}
}

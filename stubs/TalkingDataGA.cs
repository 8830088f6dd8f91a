// Stand-in for the analytics SDK; its quit call ends nothing here.
public static class TalkingDataGA {
	public static void DoSDKCallQuit() { }
}

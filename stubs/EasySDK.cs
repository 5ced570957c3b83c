// Stand-in for the share SDK (EasySDK): there is no share service here, so a share prints its text.
public static class EasySDK {
	public static void CallShare(string text) => System.Console.WriteLine("share: " + text);
}

// Stand-in for the screen-recorder SDK, a device service: whether this device can record is a setting.
namespace aipai
{
	public static class RecNow
	{
		public static bool canRecord;
		public static bool toolbarEnabled, toolbarShown;

		public static bool IsEnable () { return canRecord; }
		public static void EnableToolbar () { toolbarEnabled = true; }
		public static void ShowToolbar () { toolbarShown = true; }
		public static void HideToolbar () { toolbarShown = false; }
		public static void DisableToolbar () { toolbarEnabled = false; }
	}
}

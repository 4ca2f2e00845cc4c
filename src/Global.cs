/*
 * Static game state shared by the scripts: level progress, stars per level as strings, settings
 * flags, and counts of lives and bsc, which start at 5 and 0. The static constructor fills the
 * shop's price table before any member is first used. jiami returns the lowercase hex MD5 of UTF-8
 * text. The blur calls switch each BlurEffect on active objects, and the banner calls go to the
 * Android activity.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class Global {

	public static int LevelNow = 1;
	public static int LevelUnlock = 1;
	public static Dictionary<string, string> stars = new Dictionary<string, string> ();

	public static bool isUI;
	public static bool MusicEff = true;
	public static bool SoundEff = true;
	public static bool isRec;
	public static bool isEN;
	public static bool isShowBan = true;

	public static AudioClip ADO_Click = new AudioClip ("ADO_Click");
	public static AudioClip ADO_menuCancel = new AudioClip ("ADO_menuCancel");
	public static Camera PazzleCam;
	public static string UUID = SystemInfo.deviceUniqueIdentifier;

	static Dictionary<ItemsEnum, int> items = new Dictionary<ItemsEnum, int> { { ItemsEnum.Life, 5 }, { ItemsEnum.bsc, 0 } };

	static Global () {
		int[] prices = { 5, 10, 15, 20 };
		foreach (shopItems it in System.Enum.GetValues (typeof (shopItems))) {
			// Prices cycle by enum position modulo 4: Coins250000, at position 2, costs "$15.00",
			// and Life3, at position 4, wraps back to "$5.00".
			shop.shopItemPriceLong[it.ToString ()] = "$" + prices[(int)it % 4] + ".00";
		}
	}

	public static string GetItems10 (ItemsEnum item) {
		return items[item].ToString ();
	}

	/// <summary>
	/// A negative count subtracts, which the tests use to set a total.
	/// </summary>
	public static void AddItemsCount (ItemsEnum item, int count) {
		items[item] += count;
	}

	public static string jiami (string txt) {
		return System.Convert.ToHexString (MD5.HashData (Encoding.UTF8.GetBytes (txt))).ToLower ();
	}

	public static void blurBg () {
		blur (true);
	}

	public static void blurBgCancen () {
		blur (false);
	}

	static void blur (bool on) {
		foreach (BlurEffect effect in Object.FindObjectsOfType (typeof (BlurEffect))) {
			effect.enabled = on;
		}
	}

	public static void CloseBanner () {
		activity ().Call ("CloseBanner");
	}

	public static void ShowBanner () {
		if (isShowBan) {
			activity ().Call ("ShowBanner");
		}
	}

	static AndroidJavaObject activity () {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject> ("currentActivity");
	}
}

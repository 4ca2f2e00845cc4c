/*
 * The tests drive the game through Host and Engine.Run, then check widget state, the calls
 * recorded for the Android activity and Umeng, and the Easy Save file. xUnit builds a new instance
 * for each test, so the constructor resets the save folder, the dialog, sound and banner flags,
 * the Android call log and the payment answer. Item counts, stars and levels carry over, so tests
 * either read counts before acting or set levels through the helpers. Host's scene setup puts the
 * time scale back to 1, so a paused stage does not slow the next test.
 */
using UnityEngine;
using Xunit;

// One test a job of the game, then the branches that the jobs rest on; they share the engine's state,
// so they run one after another in this one class.
public class JobTests
{
	/// <summary>
	/// The colour the pause menu's music and sound buttons take when switched off.
	/// </summary>
	static readonly Color dim = new Color (0.4f, 0.01f, 0.4f, 1);

	public JobTests () {
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "game-tests");
		// Deleting the folder means Saved sees only what this test wrote.
		if (Directory.Exists (Application.persistentDataPath)) Directory.Delete (Application.persistentDataPath, true);
		Global.isUI = false;
		Global.MusicEff = Global.SoundEff = Global.isShowBan = true;
		AndroidJavaObject.calls.Clear ();
		AndroidJavaObject.paid = false;
	}

	/// <summary>
	/// Reads Easy Save's tag=value lines from Global.png. Each tag ends in the hashed device id, so
	/// Saved("MusicEff") matches "MusicEff" + IndexGreatUUID.jiamistr + "=". A missing file or tag
	/// gives null.
	/// </summary>
	static string Saved (string tag) {
		string file = Path.Combine (Application.persistentDataPath, "Global.png");
		return !File.Exists (file) ? null : File.ReadLines (file).Where (l => l.StartsWith (tag + IndexGreatUUID.jiamistr + "=")).Select (l => l.Split ('=')[1]).FirstOrDefault ();
	}

	static bool Blurred () { return GameObject.Find ("UI Camera").GetComponent<BlurEffect> ().enabled; }

	static lvDian[] MapWithNodes (int unlocked, int count) {
		Global.LevelUnlock = Global.LevelNow = unlocked;
		// Passed levels get i % 3 + 1 stars: level 1 gets 2, level 2 gets 3 and level 3 gets 1.
		for (int i = 1; i < unlocked; i++) Global.stars["star" + i] = (i % 3 + 1).ToString ();
		Host.Map ();
		lvDian[] nodes = Enumerable.Range (1, count).Select (Host.Node).ToArray ();
		Engine.Run (0.1f);
		return nodes;
	}

	static topUI TopBar (int unlocked) {
		Global.LevelUnlock = unlocked;
		Host.Map ();
		topUI bar = Host.Load<topUI> ("topUI");
		Engine.Run (0.1f);
		return bar;
	}

	static shop OpenShop (int shopType) {
		topUI bar = TopBar (3);
		// Shop type 1 goes through buyCamps and opens on lives; any other value opens on coins.
		if (shopType == 1) bar.buyCamps (); else bar.buyCoins ();
		Engine.Run (0.5f);
		return GameObject.Find ("shop").GetComponent<shop> ();
	}

	static pausedUI Pause () {
		// A moves game; the menu gets half a second, 25 frames, to open.
		Host.Stage (true);
		pausedUI menu = Host.Load<pausedUI> ("pausedUI");
		Engine.Run (0.5f);
		return menu;
	}

	[Fact]
	public void LevelNodesShowLockedCurrentAndPassedWithTheirStars () {
		lvDian[] nodes = MapWithNodes (4, 5);
		for (int i = 0; i < 3; i++) {
			Assert.True (nodes[i].unlock.activeSelf && !nodes[i].now.activeSelf && !nodes[i].locked.activeSelf);
			Assert.Equal ((i + 1).ToString (), nodes[i].shuzi1.text);
			// The count matches what MapWithNodes stored: node 0 is level 1, so (0 + 1) % 3 + 1 =
			// 2 stars.
			Assert.Equal ((i + 1) % 3 + 1, nodes[i].unlock.transform.Cast<Transform> ().Count (t => t.gameObject.name == "mapStar(Clone)"));
		}
		Assert.True (nodes[3].now.activeSelf && !nodes[3].unlock.activeSelf);
		Assert.Equal ("4", nodes[3].shuzi2.text);
		Assert.Equal ((Color)new Color32 (255, 192, 91, 255), nodes[3].now.GetComponent<tk2dSprite> ().color);
		Assert.Equal (nodes[3].transform, nodes[3].neweff.transform.parent);
		Assert.True (nodes[4].locked.activeSelf && !nodes[4].now.activeSelf);
		Assert.False (nodes[4].GetComponent<tk2dButton> ().enabled);
	}

	[Fact]
	public void PressingALevelNodeOpensTheChooseArmyDialog () {
		lvDian[] nodes = MapWithNodes (3, 3);
		nodes[1].GetComponent<tk2dButton> ().Press ();
		Assert.Equal (2, Global.LevelNow);
		Assert.Equal (2, GameObject.Find ("ChooseArmyTit(Clone)").GetComponent<ChooseArmyTit> ().stageID);
		Assert.Equal (nodes[1].transform, nodes[1].neweff.transform.parent);
	}

	[Fact]
	public void APressDoesNothingUnderADialogAndAsksForLivesWhenNoneAreLeft () {
		tk2dButton button = MapWithNodes (1, 1)[0].GetComponent<tk2dButton> ();
		Global.isUI = true;
		button.Press ();
		Assert.Null (GameObject.Find ("ChooseArmyTit(Clone)"));
		Global.isUI = false;
		int lives = int.Parse (Global.GetItems10 (ItemsEnum.Life));
		// Lives drop to zero by adding their negative, and are restored right after the press so
		// later tests keep them; the dialog is already open by then.
		Global.AddItemsCount (ItemsEnum.Life, -lives);
		button.Press ();
		Global.AddItemsCount (ItemsEnum.Life, lives);
		Assert.NotNull (GameObject.Find ("NomoreCampsTit(Clone)"));
		Assert.Null (GameObject.Find ("ChooseArmyTit(Clone)"));
	}

	[Fact]
	public void TopBarShowsCoinsAndLivesWithinASecond () {
		topUI bar = TopBar (3);
		// Counts carry over from earlier tests, so the difference is added to land on exactly
		// 1234567, which is shown with thousands separators.
		Global.AddItemsCount (ItemsEnum.bsc, 1234567 - int.Parse (Global.GetItems10 (ItemsEnum.bsc)));
		Global.AddItemsCount (ItemsEnum.Life, 1);
		string lives = Global.GetItems10 (ItemsEnum.Life);
		Engine.Run (1);
		Assert.Equal ("1,234,567", bar.conisTxt.text);
		Assert.Equal (lives, bar.campTxt.text);
		Assert.False (TopBar (2).gameObject.activeSelf);
	}

	[Theory]
	[InlineData ("upgrade")]
	[InlineData ("index")]
	public void TopBarLoadsTheUpgradeScreenOrTheTitle (string scene) {
		topUI bar = TopBar (3);
		if (scene == "upgrade") bar.goUpdgrade (); else bar.backtoIndex ();
		Engine.Run (0.1f);
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void ShopOpensOnLivesOrOnCoins () {
		shop s = OpenShop (1);
		shopIT[] packs = { s.it1, s.it2, s.it3, s.it4 };
		Assert.Equal (new[] { "Life3", "Life8", "Life20", "Life50" }, packs.Select (p => p.ico.spriteName));
		// The labels differ from the sprite names for the two biggest packs: Life20 shows 14 and
		// Life50 shows 22.
		Assert.Equal (new[] { "3", "8", "14", "22" }, packs.Select (p => p.ItemLabel.text));
		// These match the table filled by Global's static constructor: the life packs sit at
		// positions 4 to 7, which wrap to 0 to 3.
		Assert.Equal (new[] { "$5.00", "$10.00", "$15.00", "$20.00" }, packs.Select (p => p.MoneyLabel.text));
		Assert.Equal (new[] { "", "Popular", "Hot", "Best deal" }, packs.Select (p => p.PObj.activeSelf ? p.PTxt.text : ""));
		Assert.True (s.it1.icoBg.activeSelf);
		// The shop's own camera sits at depth 1, while the scene's UICamera is disabled, the
		// banner closed and the background blurred.
		Assert.Equal (1, s.uic.GetComponent<Camera> ().depth);
		Assert.False (GameObject.Find ("UI Camera").GetComponent<UICamera> ().enabled);
		Assert.Contains ("CloseBanner()", AndroidJavaObject.calls);
		Assert.True (Blurred ());
		s = OpenShop (0);
		Assert.Equal (new[] { "20,000", "50,000", "100,000", "160,000" }, new[] { s.it1, s.it2, s.it3, s.it4 }.Select (p => p.ItemLabel.text));
		Assert.False (s.it1.icoBg.activeSelf);
	}

	[Fact]
	public void BuyingUnpaidShowsTheStoreMessageAndClosesTheShop () {
		shop s = OpenShop (0);
		string coins = Global.GetItems10 (ItemsEnum.bsc);
		s.it2.doBuyBrige ();
		// The arguments are joined by commas, and the label holds one of its own: the pack id 002,
		// "50,000 Coins", then the first ten characters of the device id's hash.
		Assert.Equal ("buy(002,50,000 Coins," + Global.jiami (Global.UUID).Substring (0, 10) + ")", AndroidJavaObject.calls.Last ());
		Assert.Equal ("Payment cancelled", s.tipsLable.text);
		// The shop is still there at 3.9 s and gone by 4.3 s after the answer.
		Engine.Run (3.9f);
		Assert.NotNull (GameObject.Find ("shop"));
		Engine.Run (0.4f);
		Assert.Null (GameObject.Find ("shop"));
		Assert.Equal (coins, Global.GetItems10 (ItemsEnum.bsc));
	}

	[Theory]
	[InlineData (0, 0, ItemsEnum.bsc, 20000, "Pay 5 AppStore 20000", null)]
	[InlineData (1, 3, ItemsEnum.Life, 22, "Pay 20 AppStore Life 22 4", "False")]
	public void BuyingPaidAddsThePackAndTurnsAdsOffButForTheSmallest (int shopType, int pack, ItemsEnum item, int count, string sale, string savedBan) {
		shop s = OpenShop (shopType);
		int before = int.Parse (Global.GetItems10 (item));
		// This is set only after the shop opens, and the constructor puts it back to false.
		AndroidJavaObject.paid = true;
		new[] { s.it1, s.it2, s.it3, s.it4 }[pack].doBuyBrige ();
		Assert.Equal (before + count, int.Parse (Global.GetItems10 (item)));
		Assert.Equal (sale, Umeng.GA.events.Last ());
		Assert.Equal ("Thank you!", s.tipsLable.text);
		Assert.Equal (savedBan == null, Global.isShowBan);
		Assert.Equal (savedBan, Saved ("isShowBan"));
		Engine.Run (4.3f);
		Assert.Null (GameObject.Find ("shop"));
	}

	[Fact]
	public void ClosingTheShopFreesTheUIButIsRefusedWhilePaying () {
		OpenShop (0).close ();
		Engine.Run (0.3f);
		Assert.Null (GameObject.Find ("shop"));
		Assert.True (GameObject.Find ("UI Camera").GetComponent<UICamera> ().enabled);
		Assert.False (Global.isUI);
		Assert.False (Blurred ());
		Assert.Equal ("ShowBanner()", AndroidJavaObject.calls.Last ());
		shop s = OpenShop (0);
		s.it1.doBuyBrige ();
		// After a buy, the shop stays to show its message, and a close made during that time is
		// refused.
		s.close ();
		Engine.Run (0.3f);
		Assert.NotNull (GameObject.Find ("shop"));
	}

	[Fact]
	public void PausingStopsTimeAndPlayResumes () {
		pausedUI menu = Pause ();
		Assert.Equal (Vector3.one, menu.container.transform.localScale);
		Assert.True (Blurred ());
		// Pausing sets a tiny but non-zero time scale and tells the activity Pause().
		Assert.Equal (0.00001f, Time.timeScale);
		Assert.Equal ("Pause()", AndroidJavaObject.calls.Last ());
		menu.PlayBtn ();
		Engine.Run (0.3f);
		Assert.Equal (1, Time.timeScale);
		Assert.True (menu == null);
		Assert.False (Blurred ());
	}

	[Fact]
	public void BackLeavesTheStageUnlessTheGameHasStarted () {
		pausedUI menu = Pause ();
		// With the game started, Back opens LostHeartTit and stays on the stage.
		JMFUtils.gm.startFlag = true;
		menu.Back ();
		Engine.Run (0.1f);
		Assert.NotNull (GameObject.Find ("LostHeartTit(Clone)"));
		Assert.Equal ("stage", Application.loadedLevelName);
		// A fresh Pause reloads the stage, so the new game manager has startFlag false.
		menu = Pause ();
		// This is taken before Back, because loading the map destroys the game manager.
		AudioSource music = JMFUtils.gm.audioScript.player;
		menu.Back ();
		Engine.Run (0.1f);
		Assert.Equal ("FailLevel " + Global.LevelNow, Umeng.GA.events.Last ());
		Assert.True (music.volume < 1);
		Assert.Equal ("map", Application.loadedLevelName);
		Assert.True (menu == null);
	}

	[Fact]
	public void MusicSwitchesOffAndOnAndIsSaved () {
		pausedUI menu = Pause ();
		AudioSource music = JMFUtils.gm.audioScript.player;
		menu.MusicBtn ();
		Engine.Run (1.5f);
		Assert.Equal (0, music.volume);
		Assert.Equal (dim, menu.musicb.color);
		Assert.Equal ("False", Saved ("MusicEff"));
		menu.MusicBtn ();
		Engine.Run (1.5f);
		Assert.Equal (1, music.volume);
		Assert.True (music.isPlaying && music.clip == JMFUtils.gm.audioScript.audioLib.bgm);
		Assert.Equal ("True", Saved ("MusicEff"));
	}

	[Fact]
	public void SoundSwitchesOnAndOffAndIsSaved () {
		// Set before Pause so the menu opens dimmed; SoundBtn then applies without any frames
		// being run.
		Global.SoundEff = false;
		pausedUI menu = Pause ();
		Assert.Equal (dim, menu.soundb.color);
		menu.SoundBtn ();
		Assert.Equal (Color.white, menu.soundb.color);
		Assert.Equal ("True", Saved ("SoundEff"));
		menu.SoundBtn ();
		Assert.Equal (dim, menu.soundb.color);
		Assert.Equal ("False", Saved ("SoundEff"));
	}

	[Fact]
	public void RecorderToolbarSwitchesOnlyWhereTheDeviceCanRecord () {
		aipai.RecNow.canRecord = true;
		Global.isRec = false;
		pausedUI menu = Pause ();
		menu.doRec ();
		Assert.True (aipai.RecNow.toolbarEnabled && aipai.RecNow.toolbarShown);
		Assert.Equal ("錄屏工具條已開啟", menu.rectxt.text);
		Assert.Equal ("True", Saved ("isRec"));
		menu.doRec ();
		Assert.False (aipai.RecNow.toolbarEnabled || aipai.RecNow.toolbarShown);
		Assert.Equal ("錄屏工具條已關閉", menu.rectxt.text);
		Assert.Equal ("False", Saved ("isRec"));
		// The label fades to transparent within 3.1 s, although time is still paused.
		Engine.Run (3.1f);
		Assert.Equal (0, menu.rectxt.color.a);
		aipai.RecNow.canRecord = false;
		menu.doRec ();
		Assert.Equal ("您的設備不支持錄屏", menu.rectxt.text);
		// isEN is set only around Pause, which runs the menu's first half second with it, and is
		// cleared at once so later tests see false.
		Global.isEN = true;
		menu = Pause ();
		Global.isEN = false;
		Assert.False (menu.RecBtn.gameObject.activeSelf);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void StageIntroShowsTheStageThenTheHintOfItsKind (bool moves) {
		Global.LevelNow = 7;
		shansuoZi intro = Host.Stage (moves);
		// The hint that should show follows the win condition Host set: pr for moves, biao for a
		// timer.
		SkeletonAnimation hint = moves ? intro.pr : intro.biao;
		Engine.Run (1.1f);
		Assert.Equal ("Stage 7", intro.wenzi.text);
		Assert.True (intro.wenzi.gameObject.activeSelf && hint.gameObject.activeSelf);
		Assert.False ((moves ? intro.biao : intro.pr).gameObject.activeSelf);
		Engine.Run (1);
		Assert.Equal (1, hint.skeleton.A);
		Assert.Contains (intro.wenzi.transform.Cast<Transform> (), t => t.gameObject.name == "wenzi(Clone)");
		Engine.Run (2.5f);
		Assert.Equal (0, hint.skeleton.A);
		Assert.Equal (0, intro.wenzi.color.a);
	}

	[Fact]
	public void NoMoreMovesNoticeFillsItsBarAndGoes () {
		Host.Stage (true);
		nomoremoves notice = Host.Load<nomoremoves> ("nomoremoves");
		// At 1.5 s the panel is at full scale and the bar about half full; by 3.1 s the bar is
		// full and the panel has shrunk to zero; by 4.1 s the notice is destroyed.
		Engine.Run (1.5f);
		Assert.Equal (Vector3.one, notice.contet.transform.localScale);
		Assert.InRange (notice.jindutiao.fillAmount, 0.4f, 0.6f);
		Engine.Run (1.6f);
		Assert.Equal (1, notice.jindutiao.fillAmount);
		Assert.Equal (Vector3.zero, notice.contet.transform.localScale);
		Engine.Run (1);
		Assert.True (notice == null);
	}
}

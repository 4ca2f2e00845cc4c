// The start: the host's part that Unity plays in the game. It builds the scenes and their prefabs,
// runs the frames, makes the presses, and prints what the game shows at each step.
using UnityEngine;

// 1. The player's progress, as a saved game sets it.
Global.LevelUnlock = Global.LevelNow = 4;
Global.stars["star1"] = "3";
Global.stars["star2"] = "1";
Global.stars["star3"] = "2";
Global.AddItemsCount (ItemsEnum.bsc, 1234567);

// 2. The map: the top bar and five level nodes.
Host.Map ();
topUI bar = Host.Load<topUI> ("topUI");
lvDian[] nodes = Enumerable.Range (1, 5).Select (Host.Node).ToArray ();
Engine.Run (0.1f);
foreach (lvDian n in nodes) {
	int stars = n.unlock.transform.Cast<Transform> ().Count (t => t.gameObject.name == "mapStar(Clone)");
	Console.WriteLine ("level " + n.thisID + ": " + (n.locked.activeSelf ? "locked" : n.now.activeSelf ? "now, " + n.shuzi1.text : "passed, " + n.shuzi1.text + ", " + stars + " stars"));
}
Console.WriteLine ("top bar: " + bar.conisTxt.text + " coins, " + bar.campTxt.text + " lives");

// 3. Enter level 4, then open the coin shop and buy its first pack.
nodes[3].GetComponent<tk2dButton> ().Press ();
Console.WriteLine ("pressed level 4: choose army for stage " + GameObject.Find ("ChooseArmyTit(Clone)").GetComponent<ChooseArmyTit> ().stageID);
bar.buyCoins ();
Engine.Run (0.5f);
shop coins = GameObject.Find ("shop").GetComponent<shop> ();
foreach (shopIT it in new[] { coins.it1, coins.it2, coins.it3, coins.it4 }) {
	Console.WriteLine ("shop: " + it.ItemLabel.text + " " + it.smallIoc.spriteName + " for " + it.MoneyLabel.text + (it.PObj.activeSelf ? " (" + it.PTxt.text + ")" : ""));
}
coins.it1.doBuyBrige ();
Console.WriteLine ("bought " + coins.it1.thisItem + ": " + coins.tipsLable.text);
Engine.Run (4.5f);
Console.WriteLine ("shop closed: " + (GameObject.Find ("shop") == null) + ", coins " + Global.GetItems10 (ItemsEnum.bsc));

// 4. The stage: its intro, then the pause menu.
shansuoZi intro = Host.Stage (true);
Engine.Run (1.2f);
Console.WriteLine ("intro: " + intro.wenzi.text + ", moves hint shown: " + intro.pr.gameObject.activeSelf);
Engine.Run (3.5f);
pausedUI menu = Host.Load<pausedUI> ("pausedUI");
Engine.Run (0.5f);
Console.WriteLine ("paused: time scale " + Time.timeScale + ", activity told " + AndroidJavaObject.calls.Last ());
menu.MusicBtn ();
Engine.Run (1.5f);
Console.WriteLine ("music off: volume " + JMFUtils.gm.audioScript.player.volume);
menu.PlayBtn ();
Engine.Run (0.5f);
Console.WriteLine ("play: time scale " + Time.timeScale + ", menu closed: " + (menu == null));
menu = Host.Load<pausedUI> ("pausedUI");
Engine.Run (0.5f);
menu.Back ();
Engine.Run (0.1f);
Console.WriteLine ("back: scene " + Application.loadedLevelName + " loaded");

public static class Host
{
	static GameObject effect;

	public static T Load<T> (string path) {
		return ((GameObject)Object.Instantiate (Resources.Load (path))).GetComponent<T> ();
	}

	// The map scene: the audio object, the UI camera and the new-level effect.
	public static void Map () {
		Scene ("map");
		Load<AudioSourceScript> ("AudioSourceScript");
		effect = new GameObject ("neweff");
	}

	// A level node as the map has it: its button, and the sprites of its parts.
	public static lvDian Node (int id) {
		lvDian node = Load<lvDian> ("lvDian");
		node.thisID = id;
		node.neweff = effect;
		node.gameObject.AddComponent<tk2dButton> ().messageName = "Onclick";
		node.now.AddComponent<tk2dSprite> ();
		node.unlock.AddComponent<tk2dSprite> ();
		new GameObject ("Sprite").AddComponent<tk2dSprite> ().transform.parent = node.unlock.transform;
		return node;
	}

	// The stage scene: the game manager with its win condition, and the stage intro.
	public static shansuoZi Stage (bool moves) {
		Scene ("stage");
		GameObject gm = (GameObject)Resources.Load ("GameManager");
		WinningConditions wc = gm.AddComponent<WinningConditions> ();
		wc.isMaxMovesGame = moves;
		wc.isTimerGame = !moves;
		Object.Instantiate (gm);
		return Load<shansuoZi> ("shansuoZi");
	}

	static void Scene (string name) {
		Application.LoadLevel (name);
		Time.timeScale = 1;
		GameObject cam = new GameObject ("UI Camera");
		cam.AddComponent<UICamera> ();
		cam.AddComponent<BlurEffect> ().enabled = false;
	}
}

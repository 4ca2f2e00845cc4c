/*
 * Runs the purchase dialog, which lists lives when shopType is 1 and coins for any other value.
 * Start disables every UICamera and puts uic one step above the highest depth found; closeDone
 * later re-enables the deepest remaining camera. doBuy turns an item into an ID and a display name
 * and calls the Android activity's "buy" method. dopayB passes the stored ID to deal only once per
 * purchase, and deal credits the goods, reports the payment to Umeng and closes the dialog four
 * seconds later. The static price dictionaries are read by shopIT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class shop : MonoBehaviour {

	public shopIT it1;
	public shopIT it2;
	public shopIT it3;
	public shopIT it4;

	public int shopType;

	public static Dictionary<string, string> shopItemPrice = new Dictionary<string, string>();
	public static Dictionary<string, string> shopItemPriceLong = new Dictionary<string, string>();

	public UICamera uic;
	public UICamera[] Array;
	private float max;
	private Camera uca;

	public UIWidget container;

	private bool ispaying;
	private string nowbuyItems;
	private bool isgot;
	public GameObject tips;
	public UILabel tipsLable;

	static Dictionary<string, int> ji;

	void Awake () {
		
		// Removes the "(Clone)" suffix that Instantiate adds, so the object's name matches the
		// prefab's.
		gameObject.name = gameObject.name.Replace ("(Clone)", string.Empty); 
		
		container.transform.localScale = new Vector3(0,0,0.01f);
	}

	void Start () {
	
		Array = (UICamera[])FindObjectsOfType(typeof(UICamera));
		foreach (UICamera obj in Array){
			// max starts at 0, so only positive depths raise it. Depths -1, 0 and 2 give uic a
			// depth of 3; if every depth is negative, uic gets 1.
			if(obj.GetComponent<Camera>().depth > max){
				max = obj.GetComponent<Camera>().depth;
			}
			
			obj.enabled = false;
		}
		
		// uic was also found and disabled in the loop, so it is enabled again here.
		uic.enabled = true;
		uca = uic.GetComponent <Camera>();
		
		uca.depth = max+1;

		LeanTween.scale (container.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack);
		
		Global.isUI = true;

		// topUI sets shopType right after Instantiate, and that is still before this Start runs.
		if (shopType == 1) {
			it1.thisItem = shopItems.Life3;
			it2.thisItem = shopItems.Life8;
			it3.thisItem = shopItems.Life20;
			it4.thisItem = shopItems.Life50;
		} else {
			it1.thisItem = shopItems.Coins20000;
			it2.thisItem = shopItems.Coins50000;
			it3.thisItem = shopItems.Coins250000;
			it4.thisItem = shopItems.Coins1200000;
		}

		Global.CloseBanner ();

		Global.blurBg ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void doBuy(shopItems buyItems){
		tips.SetActive (true);
		// While ispaying is set, further taps only show the tips panel.
		if (!ispaying) {
			isgot = false;
			
			tipsLable.text = Localization.Get("Loading");
			
			ispaying = true;
			
			string itemName = string.Empty;
			
			string itemID = string.Empty;
			
			switch (buyItems) {
			case shopItems.Coins20000:
				itemName = "20,000 " + Localization.Get("Coins");
				itemID = "001";
				break;
			case shopItems.Coins50000:
				itemName = "50,000 " + Localization.Get("Coins");
				itemID = "002";
				break;
			case shopItems.Coins250000:
				// Names follow the amounts deal grants, not the enum names: Coins250000 maps to ID
				// 003, which deal credits as 100,000.
				itemName = "100,000 " + Localization.Get("Coins");
				itemID = "003";
				break;
			case shopItems.Coins1200000:
				itemName = "160,000 " + Localization.Get("Coins");
				itemID = "004";
				break;
				
			case shopItems.Life3:
				itemName = "3 " + Localization.Get("Camp");
				itemID = "005";
				break;
			case shopItems.Life8:
				itemName = "8 " + Localization.Get("Camp");
				itemID = "006";
				break;
			case shopItems.Life20:
				itemName = "14 " + Localization.Get("Camp");
				itemID = "007";
				break;
			case shopItems.Life50:
				itemName = "22 " + Localization.Get("Camp");
				itemID = "008";
				break;
			}
			
			nowbuyItems = itemID;
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			// Substring(0, 10) throws if the string from jiami is shorter than ten characters.
			string ewid = Global.jiami (Global.UUID).Substring (0, 10);
			activity.Call("buy", itemID, itemName, ewid);
		}
		
	}
	
	public void dopayB(){
		// isgot keeps one purchase from being credited twice; only doBuy resets it when a new
		// purchase starts.
		if (!isgot) {
			isgot = true;
			deal (nowbuyItems);
		}
	}
	
	public void deal(string dealItems){
		switch (dealItems) {
		case "001":
			Global.AddItemsCount (ItemsEnum.bsc, 20000);
			Umeng.GA.Pay (5, Umeng.GA.PaySource.AppStore, 20000); 
			break;
		case "002":
			Global.AddItemsCount (ItemsEnum.bsc, 50000);
			Umeng.GA.Pay (10, Umeng.GA.PaySource.AppStore, 50000); 
			break;
		case "003":
			Global.AddItemsCount (ItemsEnum.bsc, 100000);
			Umeng.GA.Pay (15, Umeng.GA.PaySource.AppStore, 100000); 
			break;
		case "004":
			Global.AddItemsCount (ItemsEnum.bsc, 160000);
			Umeng.GA.Pay (20, Umeng.GA.PaySource.AppStore, 160000); 
			break;
			
		case "005":
			Global.AddItemsCount(ItemsEnum.Life, 3);
			Umeng.GA.Pay (5, Umeng.GA.PaySource.AppStore, ItemsEnum.Life.ToString() , 3, 4); 
			break;
		case "006":
			Global.AddItemsCount(ItemsEnum.Life, 8);
			Umeng.GA.Pay (10, Umeng.GA.PaySource.AppStore, ItemsEnum.Life.ToString() , 8, 4); 
			break;
		case "007":
			Global.AddItemsCount(ItemsEnum.Life, 14);
			Umeng.GA.Pay (15, Umeng.GA.PaySource.AppStore, ItemsEnum.Life.ToString() , 14, 4); 
			break;
		case "008":
			Global.AddItemsCount(ItemsEnum.Life, 22);
			Umeng.GA.Pay (20, Umeng.GA.PaySource.AppStore, ItemsEnum.Life.ToString() , 22, 4); 
			break;
		}
		
		NGUITools.PlaySound (AudioSourceScript.Audiolib.shopBuyItem);
		
		tipsLable.text = Localization.Get ("ThankYou");
		
		StartCoroutine ("payedClose");
		
		// Every ID except "001" clears and saves isShowBan, an unmatched ID included, since the
		// switch has no default.
		if(dealItems != "001" && Global.isShowBan){
			Global.isShowBan = false;
			ES2.Save(Global.isShowBan, "Global.png?tag=isShowBan" + IndexGreatUUID.jiamistr);
		}
	}
	
	void docancen(string txt){
		tipsLable.text = txt;
		
		StartCoroutine ("payedClose");
	}
	
	public void close(){
		// The dialog cannot be closed by hand while ispaying is set.
		if(!ispaying){
			NGUITools.PlaySound(Global.ADO_menuCancel);
			
			closeTit ();
		}
	}

	void closeTit(){
		
		LeanTween.scale(container.gameObject, new Vector3(0, 0, 1), 0.2f).setEase (LeanTweenType.easeInBack).setOnComplete (closeDone);
		
	}

	void closeDone() 
	{	
		Global.blurBgCancen ();
		container.gameObject.SetActive (false);
		// With uic at depth -1 and the strict comparison starting from -1 below, uic is never
		// picked. Entries destroyed since Start fail the null check and are skipped.
		uic.GetComponent<Camera> ().depth = -1;
		
		float max = -1;
		UICamera maxCam = null;
		foreach (UICamera obj in Array){
			if(obj != null){
				if(obj.gameObject.GetInstanceID () != gameObject.GetInstanceID () && max < obj.GetComponent<Camera>().depth){
					max = obj.GetComponent<Camera>().depth;
					maxCam = obj;
				}
			}
		}
		
		
		// If max is still -1, no other camera above depth -1 remained, so the game's
		// isGameUIZhanting flag is cleared.
		if(max == -1 && JMFUtils.gm != null){
			JMFUtils.gm.isGameUIZhanting = false;
		}
		
		if(maxCam != null){
			maxCam.enabled = true;
		}
		
		Global.isUI = false;
		
		// Start hid the banner, and it is shown again only when the loaded scene is "map".
		if (Application.loadedLevelName == "map") {
			Global.ShowBanner ();
		}
		
		Destroy(gameObject);
	}

	IEnumerator payedClose(){
		// Both deal and docancen close the dialog four seconds after showing their message.
		yield return new WaitForSeconds(4);
		closeTit ();
	}
}

/*
 * Fills in one shop tile for the item that shop.Start assigns to thisItem. Start takes the icon
 * sprite from the enum name, may add a hot, popular or best-deal badge, reads the price text from
 * shop.shopItemPriceLong under the enum name, and sets the amount label and small icon. doBuyBrige
 * forwards a tap to the owning shop's doBuy.
 */
using UnityEngine;

public class shopIT : MonoBehaviour {
	
	public shopItems thisItem;
	
	public UISprite ico;
	public UILabel ItemLabel;
	public UILabel MoneyLabel;
	public GameObject PObj;
	public UILabel PTxt;
	public UILabel noAds;
	public GameObject icoBg;
	public UISprite smallIoc;

	public shop sp;
	
	// Use this for initialization
	void Start () {
		
		ico.spriteName = thisItem.ToString ();
		PObj.SetActive (false);
		noAds.gameObject.SetActive(false);
		
		if(!Global.isShowBan){
			noAds.gameObject.SetActive(false);
		}
		
		
		// Each item matches at most one of these three checks, and Coins20000 and Life3 get no
		// badge.
		if (thisItem == shopItems.Coins50000 || thisItem == shopItems.Life20) {
			PObj.SetActive (true);
			PTxt.text = Localization.Get("hot");
		}
		
		if (thisItem == shopItems.Coins250000 || thisItem == shopItems.Life8) {
			PObj.SetActive (true);
			PTxt.text = Localization.Get("popular");
		}
		
		if (thisItem == shopItems.Coins1200000 || thisItem == shopItems.Life50) {
			PObj.SetActive (true);
			PTxt.text = Localization.Get("bestdeals");
		}
		
		// The dictionary indexer throws KeyNotFoundException if no price was stored under this
		// enum name.
		MoneyLabel.text = shop.shopItemPriceLong [thisItem.ToString ()];

		switch (thisItem) {
		// The shown amounts match what shop.deal credits for each ID, for example 100,000 for
		// Coins250000.
		case shopItems.Coins20000://1
			ItemLabel.text = "20,000";	
			smallIoc.spriteName = "CoinsIco";	
			icoBg.SetActive(false);		
			break;		
		case shopItems.Coins50000://2
			ItemLabel.text = "50,000";
			smallIoc.spriteName = "CoinsIco";
			icoBg.SetActive(false);
			break;
		case shopItems.Coins250000://3
			ItemLabel.text = "100,000";
			smallIoc.spriteName = "CoinsIco";
			icoBg.SetActive(false);
			break;
		case shopItems.Coins1200000://4
			ItemLabel.text = "160,000";
			smallIoc.spriteName = "CoinsIco";
			icoBg.SetActive(false);
			break;
		case shopItems.Life3://5
			ItemLabel.text = "3";
			smallIoc.spriteName = "campUITop";
			icoBg.SetActive(true);
			break;
		case shopItems.Life8://6
			ItemLabel.text = "8";
			smallIoc.spriteName = "campUITop";
			icoBg.SetActive(true);
			break;
		case shopItems.Life20://7
			ItemLabel.text = "14";
			smallIoc.spriteName = "campUITop";
			icoBg.SetActive(true);
			break;
		case shopItems.Life50://8
			ItemLabel.text = "22";
			smallIoc.spriteName = "campUITop";
			icoBg.SetActive(true);
			break;
		}

	}
    
    public void doBuyBrige() {
        NGUITools.PlaySound(Global.ADO_Click);
        sp.doBuy(thisItem);
    }
}

/*
 * Runs the top bar of the map screen. The bar hides itself while LevelUnlock is 2 or less;
 * otherwise it redraws coins and lives every second. uitopcam is handed to Global.PazzleCam in
 * both cases. The buttons load the upgrade or index scene through the loading prefab, or open the
 * shop with shopType 0 for coins and 1 for lives.
 */
using UnityEngine;
using System.Collections;

public class topUI : MonoBehaviour {	
	public UILabel conisTxt;
	public UILabel campTxt;
	public Camera uitopcam;
	
	void Start(){
		if(Global.LevelUnlock <= 2){
			gameObject.SetActive(false);
		}else{
			StartCoroutine("refresh");
		}
		
		Global.PazzleCam = uitopcam;
	}

	public void goUpdgrade(){
		NGUITools.PlaySound(Global.ADO_Click);
		loading.nextSense = "upgrade";
		Instantiate(Resources.Load("loading"));
	}
	
	IEnumerator refresh(){
		while(true){
			getDemAndLife();
			yield return new WaitForSeconds(1);
		}
	}

	public void getDemAndLife(){
		// Coins are parsed and printed with group separators, so "1234567" is shown as "1,234,567"
		// under an English culture; int.Parse throws on non-numeric text.
		conisTxt.text = int.Parse(Global.GetItems10(ItemsEnum.bsc)).ToString("#,##0");
		campTxt.text = Global.GetItems10(ItemsEnum.Life);
	}

	public void backtoIndex(){
		NGUITools.PlaySound(Global.ADO_Click);
		loading.nextSense = "index";
		Instantiate(Resources.Load("loading"));
	}

    public void buyCoins() {
		NGUITools.PlaySound(Global.ADO_Click);
		GameObject shopObj = (GameObject)Instantiate(Resources.Load("UI/shop"));	
		shopObj.GetComponent <shop>().shopType = 0;
    }

	public void buyCamps() {
		NGUITools.PlaySound(Global.ADO_Click);
		GameObject shopObj = (GameObject)Instantiate(Resources.Load("UI/shop"));	
		shopObj.GetComponent <shop>().shopType = 1;
	}
}

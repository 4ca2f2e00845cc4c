/*
 * Draws one level node on the map and handles taps on it. Start compares thisID with
 * Global.LevelNow and Global.LevelUnlock to show exactly one of the now, unlock or locked objects,
 * adds up to three stars for unlocked levels, and clones both number labels into recoloured,
 * offset copies. A tap checks the life count, moves the shared neweff marker here through gohere,
 * makes this level current and opens the ChooseArmyTit popup. That popup prefab is loaded only in
 * Start, so Onclick relies on Start having run.
 */
using UnityEngine;

public class lvDian : MonoBehaviour
{
	public GameObject unlock;
	public GameObject now;
	public GameObject locked;	
	public GameObject neweff;

	public int thisID;

	public tk2dTextMesh shuzi1;
	public tk2dTextMesh shuzi2;

	private tk2dButton tk2dbutton;
	private GameObject chooseArmyTitPrefab;

	void Start () { 
		chooseArmyTitPrefab = (GameObject)Resources.Load ("UI/ChooseArmyTit");

		tk2dbutton = GetComponent<tk2dButton> ();

		// The state chain is tested in order. With LevelUnlock 5, node 7 is locked, node 3 is
		// unlocked with stars, and node 5 shows now whether or not it is also LevelNow, through
		// this branch or the last one.
		if (Global.LevelNow == thisID && thisID == Global.LevelUnlock) {			
			now.SetActive (true); unlock.SetActive (false); locked.SetActive (false);
			shuzi1.text = thisID.ToString (); shuzi2.text = thisID.ToString ();
		} else if (thisID > Global.LevelUnlock) {
			now.SetActive (false); unlock.SetActive (false); locked.SetActive (true);
			// A locked node keeps no enabled tk2dButton.
			tk2dbutton.enabled = false;
		} else if (thisID < Global.LevelUnlock) {			
			now.SetActive (false); unlock.SetActive (true); locked.SetActive (false);
			shuzi1.text = thisID.ToString (); shuzi2.text = thisID.ToString ();

			tk2dSprite tk2dspUnlockSprite = unlock.transform.FindChild ("Sprite").GetComponent <tk2dSprite>();

			tk2dspUnlockSprite.color = new Color32(227,183,0,255);

			shuzi2.scale = new Vector3(0.26f,0.26f,1);

			// The star count is read as a string under the key "star" plus the ID, for example
			// "star3". "3" adds three stars, "2" the first two positions and "1" only the first;
			// any other value adds none.
			if(Global.stars["star"+thisID.ToString()] == "3"){
				GameObject starobj = (GameObject)Instantiate(Resources.Load("UI/mapStar"));
				starobj.transform.parent = unlock.transform;
				starobj.transform.localPosition = new Vector3(-0.358f,-0.256f,-0.02f);

				GameObject starobj1 = (GameObject)Instantiate(Resources.Load("UI/mapStar"));
				starobj1.transform.parent = unlock.transform;
				starobj1.transform.localPosition = new Vector3(-0.208f,-0.339f,-0.02f);

				GameObject starobj2 = (GameObject)Instantiate(Resources.Load("UI/mapStar"));
				starobj2.transform.parent = unlock.transform;
				starobj2.transform.localPosition = new Vector3(-0.039f,-0.402f,-0.02f);
			}

			if(Global.stars["star"+thisID.ToString()] == "2"){
				GameObject starobj = (GameObject)Instantiate(Resources.Load("UI/mapStar"));
				starobj.transform.parent = unlock.transform;
				starobj.transform.localPosition = new Vector3(-0.358f,-0.256f,-0.02f);
				
				GameObject starobj1 = (GameObject)Instantiate(Resources.Load("UI/mapStar"));
				starobj1.transform.parent = unlock.transform;
				starobj1.transform.localPosition = new Vector3(-0.208f,-0.339f,-0.02f);
			}

			if(Global.stars["star"+thisID.ToString()] == "1"){
				GameObject starobj = (GameObject)Instantiate(Resources.Load("UI/mapStar"));
				starobj.transform.parent = unlock.transform;
				starobj.transform.localPosition = new Vector3(-0.358f,-0.256f,-0.02f);
			}				
			
		} else if (thisID == Global.LevelUnlock) {
			now.SetActive (true); unlock.SetActive (false); locked.SetActive (false);
			shuzi1.text = thisID.ToString (); shuzi2.text = thisID.ToString ();
		}

		// This runs apart from the state chain, so an already unlocked node that is LevelNow also
		// gets the marker, the larger shuzi1 and the orange tint.
		if (thisID == Global.LevelNow) {
			gohere ();
			shuzi1.scale = new Vector3(0.32f,0.32f,1);
			shuzi1.transform.localPosition = new Vector3(0.03645611f,-0.2649765f,-0.2000021f);
			now.GetComponent <tk2dSprite>().color = new Color32(255,192,91,255);
				}

		shuzi2.color = Color.yellow;
		// Both copies are made after the text is set, so they show the same number; locked nodes
		// never set it and copy the prefab's text. Each copy is parented to its label so that it
		// follows the label.
		GameObject temp = Object.Instantiate(shuzi1.gameObject) as GameObject;
		temp.transform.parent = shuzi1.transform;
		temp.transform.localPosition = new Vector3 (0.038f, -0.037f, 0.02f);
		temp.GetComponent <tk2dTextMesh>().color = new Color32(24,24,24,255);

		GameObject temp1 = Object.Instantiate(shuzi2.gameObject) as GameObject;
		temp1.transform.parent = shuzi2.transform;
		temp1.transform.localPosition = new Vector3 (0.02433872f, -0.02264214f, 0.09999927f);
		temp1.GetComponent <tk2dTextMesh>().color = new Color32(249,119,0,255);
	}
	
	void gohere(){
		// neweff is reparented instead of copied, so the node that called gohere most recently
		// holds the marker.
		neweff.transform.parent = transform;
		neweff.transform.localPosition = new Vector3 (0, 0, 2.68f);
	}

	void Onclick(){
		// Taps are ignored while Global.isUI marks another panel as open.
		if (!Global.isUI) {

			// Lives are stored as a string, and int.Parse throws on non-numeric text. At zero or
			// fewer, the NomoreCampsTit popup appears and LevelNow stays unchanged.
			if(int.Parse(Global.GetItems10(ItemsEnum.Life)) <= 0){
				Instantiate(Resources.Load("UI/NomoreCampsTit"));
			    return;
			}
		
			NGUITools.PlaySound (Global.ADO_Click);
			gohere ();
			Global.LevelNow = thisID;
				GameObject tit = Instantiate(chooseArmyTitPrefab) as GameObject;		
				tit.GetComponent <ChooseArmyTit>().stageID = Global.LevelNow;
			
		} 
	}

}

/*
 * Plays the stage intro. One second after Start it shows "Stage N" and lifts it, flashes it four
 * times with copies that grow and fade, then drops the label and fades it out. For move-limited or
 * timed levels it slides the pr or biao skeleton across at the same time and fades it in and out.
 * doalpha1 fades whatever fadingText refers to, so each fade sets that field just before it starts
 * its tween.
 */
using UnityEngine;
using System.Collections;

public class shansuoZi : MonoBehaviour {

	public tk2dTextMesh wenzi;

	public SkeletonAnimation pr;

	public SkeletonAnimation biao;
	
	private tk2dTextMesh fadingText;

	// Use this for initialization
	void Start () {


		// Both skeletons start fully transparent and hidden until a fade coroutine raises their
		// alpha.
		pr.skeleton.A = 0;
		biao.skeleton.A = 0;

		wenzi.gameObject.SetActive (false);

		pr.gameObject.SetActive (false);
		biao.gameObject.SetActive (false);
		StartCoroutine("dostart");
	}

	IEnumerator dostart(){
		yield return new WaitForSeconds(1);

		wenzi.text = "Stage "+Global.LevelNow.ToString();

		LeanTween.moveLocalY(wenzi.gameObject,wenzi.transform.localPosition.y + 2,1).setEase(LeanTweenType.easeOutBack);

		iTween.ScaleFrom (wenzi.gameObject, Vector3.zero, 0.46f);
		wenzi.gameObject.SetActive (true);
		StartCoroutine("shansuo");

		// isMaxMovesGame is checked before isTimerGame; if neither is set, no skeleton is shown.
		if (JMFUtils.wc.isMaxMovesGame) {
			pr.gameObject.SetActive (true);
			LeanTween.moveLocalX(pr.gameObject,3.6f,3);
			StartCoroutine("prgo");
		} else if(JMFUtils.wc.isTimerGame) {
			biao.gameObject.SetActive (true);
			LeanTween.moveLocalX(biao.gameObject,3.6f,3);
			StartCoroutine("biaogo");
		}
	}

	IEnumerator biaogo(){
		
		// The icon fades in over one second and starts fading out at two seconds, so it is gone at
		// three seconds, when the three-second slide ends.
		iTween.ValueTo(gameObject, iTween.Hash("from",0f,"to",1f,"time",1f,"onupdate","biaoalph","EaseType","easeOutCubic"));
		yield return new WaitForSeconds(2);
		iTween.ValueTo(gameObject, iTween.Hash("from",1f,"to",0f,"time",1f,"onupdate","biaoalph","EaseType","easeOutCubic"));

	}
	
	void biaoalph(float val){		
		biao.skeleton.A = val;		
	}

	IEnumerator prgo(){
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0f,"to",1f,"time",1f,"onupdate","pralph","EaseType","easeOutCubic"));
		yield return new WaitForSeconds(2);
		iTween.ValueTo(gameObject, iTween.Hash("from",1f,"to",0f,"time",1f,"onupdate","pralph","EaseType","easeOutCubic"));
	
	}
	
	void pralph(float val){		
		pr.skeleton.A = val;		
	}
	
	IEnumerator shansuo(){
		yield return new WaitForSeconds(0.5f);
		doshansuo ();
		yield return new WaitForSeconds(0.5f);
		doshansuo ();
		yield return new WaitForSeconds(0.5f);
		doshansuo ();
		yield return new WaitForSeconds(0.5f);
		doshansuo ();
		yield return new WaitForSeconds(0.5f);

		LeanTween.moveLocalY(wenzi.gameObject,wenzi.transform.localPosition.y - 3,0.5f).setEase(LeanTweenType.easeInBack);
		
		// The last flash fade lasts 0.46 s and this point comes 0.5 s later, so retargeting
		// fadingText to the label does not cut a running fade short.
		fadingText = wenzi;
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1f, "to", 0f, "time",0.46f, "onupdate", "doalpha1", "EaseType", "easeOutCubic"));
	}

	void doshansuo(){
		if(wenzi.gameObject != null){
		GameObject tempwz = (GameObject)Object.Instantiate(wenzi.gameObject);
		tempwz.transform.parent = wenzi.transform;
		tempwz.transform.localPosition = new Vector3(0,0,0.1f);
		// Each copy doubles in size over 0.5 s while its alpha falls over 0.46 s, and it is
		// destroyed at 0.5 s.
		LeanTween.scale(tempwz,new Vector3(2,2,1),0.5f);
		
		fadingText = tempwz.GetComponent <tk2dTextMesh>();
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1f, "to", 0f, "time",0.46f, "onupdate", "doalpha1", "EaseType", "easeOutCubic"));
		
		Destroy (tempwz, 0.5f);
		}
	}
	
	void doalpha1(float val){		
		fadingText.color = new Color(fadingText.color.r,fadingText.color.g,fadingText.color.b,val);		
	}

}

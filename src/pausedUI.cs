/*
 * Runs the in-game pause menu. Start blurs the background, sets the static ispaused and tweens the
 * panel open; only when that tween completes does openDone nearly stop time. Start also calls the
 * Android activity's "Pause" method. The music, sound and record buttons each flip a Global flag,
 * retint their sprite and persist the flag with ES2. PlayBtn and Back close through closeTit,
 * which restores time before the closing tween; closeDone then removes the blur, clears ispaused
 * and destroys the menu.
 */
using UnityEngine;
using System.Collections;

public class pausedUI : MonoBehaviour {

	AndroidJavaObject activity;

	public UIWidget container;
	public UISprite musicb;
	public UISprite soundb;
	public UILabel rectxt;
	public UISprite RecBtn;
    
    public static bool ispaused = false;

	void Awake(){
		container.transform.localScale = new Vector3(0,0,0.01f);
	}

	// Use this for initialization
	void Start () {
		
		Global.blurBg ();

		ispaused = true;
        
		// The opening tween finishes first, and only then is Time.timeScale dropped to near zero.
		LeanTween.scale(container.gameObject,Vector3.one,0.2f).setEase(LeanTweenType.easeOutBack).setOnComplete(openDone);
		
		if(!Global.MusicEff){
			musicb.color = new Color(0.4f,0.01f,0.4f,1);
		}
		
		if(!Global.SoundEff){
			soundb.color = new Color(0.4f,0.01f,0.4f,1);
		}

		if (aipai.RecNow.IsEnable()) {

			if(Global.isRec){
				aipai.RecNow.EnableToolbar();
				aipai.RecNow.ShowToolbar();
			}else{
				aipai.RecNow.HideToolbar();
				aipai.RecNow.DisableToolbar();
			}
			
		} 

		if(Global.isEN){
			RecBtn.gameObject.SetActive(false);
		}else{
			StartCoroutine("getShowRec");
		}

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		activity.Call("Pause");
	}

	void openDone(){
		Time.timeScale = 0.00001f;
    }

	public void Back() {
		NGUITools.PlaySound(Global.ADO_menuCancel);
		
		// With JMFUtils.gm.startFlag set, Back only opens the LostHeartTit popup. Otherwise it
		// reports the level as failed, fades the music out over one second if it is on, loads the
		// map scene and closes the menu.
		if(JMFUtils.gm.startFlag){
			Instantiate(Resources.Load("UI/LostHeartTit"));
		}else{
			Umeng.GA.FailLevel(Global.LevelNow.ToString());
			
			if(Global.MusicEff){
				iTween.AudioTo(JMFUtils.gm.audioScript.player.gameObject, 0, 1, 1);
			}
			loading.nextSense = "map";
			Instantiate(Resources.Load("loading"));
			closeTit();
			Global.isUI = false;
		}
	}

	public void MusicBtn() {
		
		if (Global.MusicEff) {
			Global.MusicEff = false; 
			musicb.color = new Color(0.4f,0.01f,0.4f,1);
			// Turning music off fades the audio library object to zero at once. Turning it on puts
			// the bgm clip back on the player and restarts it.
			iTween.AudioTo(AudioSourceScript.Audiolib.gameObject, 0, 1, 0.00001f);
		} else {
			Global.MusicEff = true;			
			musicb.color = Color.white;
			JMFUtils.gm.audioScript.player.clip = JMFUtils.gm.audioScript.audioLib.bgm;
			JMFUtils.gm.audioScript.player.Play ();
			iTween.AudioTo(JMFUtils.gm.audioScript.player.gameObject, 1, 1, 0.00001f);
		}
		
		NGUITools.PlaySound(Global.ADO_Click);
		// The ES2 key joins a tag with IndexGreatUUID.jiamistr, the same way as the saves in
		// SoundBtn and doRec.
		ES2.Save(Global.MusicEff , "Global.png?tag=MusicEff" + IndexGreatUUID.jiamistr);
	}

	public void SoundBtn() {
		
        if (Global.SoundEff) {
					Global.SoundEff = false; 
					soundb.color = new Color(0.4f,0.01f,0.4f,1);
        } else {
					Global.SoundEff = true;			
					soundb.color = Color.white;         
        }
        
		NGUITools.PlaySound(Global.ADO_Click);
		ES2.Save(Global.SoundEff, "Global.png?tag=SoundEff" + IndexGreatUUID.jiamistr);
    }
    
    public void PlayBtn() {
		closeTit ();
    }

    private void closeTit() {
		// timeScale goes back to 1 before the shrink tween starts, so the tween and its closeDone
		// callback run at normal speed.
		Time.timeScale = 1;
	
        LeanTween.scale(container.gameObject, new Vector3(0, 0, 1), 0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(closeDone);
    }

    void closeDone() {

		Global.blurBgCancen ();

		ispaused = false;

        Destroy(gameObject);
    }

    public void doRec() {
		NGUITools.PlaySound(Global.ADO_Click);
		
        if (aipai.RecNow.IsEnable()) {

			if(Global.isRec){
				Global.isRec = false; 
				RecBtn.color = new Color(0.4f,0.01f,0.4f,1);
				recText ("錄屏工具條已關閉");
				aipai.RecNow.HideToolbar();
				aipai.RecNow.DisableToolbar();
			}else{				
				Global.isRec = true;			
				RecBtn.color = Color.white; 
				recText ("錄屏工具條已開啟");
				aipai.RecNow.EnableToolbar();
				aipai.RecNow.ShowToolbar();
			}
			
			// isRec is saved only when the device reports recording support; otherwise only the
			// message changes.
			ES2.Save(Global.isRec , "Global.png?tag=isRec" + IndexGreatUUID.jiamistr);
        } else {
           recText ("您的設備不支持錄屏");
        }
    }

	/// <summary>
	/// Each pass starts a fresh copy of itself after half a second, so RecBtn keeps following
	/// Global.isRec until the object is destroyed.
	/// </summary>
	IEnumerator getShowRec(){
		
		if(Global.isRec){
			RecBtn.color = Color.white; 
		}else{
			RecBtn.color = new Color(0.4f,0.01f,0.4f,1);
		}

		yield return new WaitForSeconds(0.5f);

		StartCoroutine("getShowRec");
	}

	public void recText(string txt){
		rectxt.text = txt;
		rectxt.color = Color.white;
		// Every message starts fully white and fades to transparent over three seconds.
		TweenAlpha.Begin(rectxt.gameObject,3,0);
	}
}

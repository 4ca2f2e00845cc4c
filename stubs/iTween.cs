// Stand-in for the iTween plug-in: a value, an audio source or a scale brought to its end over a time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float time, passed;
	Action<float> apply;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo (GameObject target, Hashtable args) {
		float from = Convert.ToSingle (args["from"]), to = Convert.ToSingle (args["to"]);
		string onupdate = (string)args["onupdate"];
		Launch (target, Convert.ToSingle (args["time"]), r => target.SendMessage (onupdate, Mathf.LerpUnclamped (from, to, r)));
	}

	public static void AudioTo (GameObject target, float volume, float pitch, float time) {
		AudioSource s = target.GetComponent<AudioSource> ();
		float v = s.volume, p = s.pitch;
		Launch (target, time, r => {
			s.volume = Mathf.LerpUnclamped (v, volume, r);
			s.pitch = Mathf.LerpUnclamped (p, pitch, r);
		});
	}

	public static void ScaleFrom (GameObject target, Vector3 scale, float time) {
		Vector3 to = target.transform.localScale;
		target.transform.localScale = scale;
		Launch (target, time, r => target.transform.localScale = Vector3.LerpUnclamped (scale, to, r));
	}

	/// <summary>
	/// Every tween here is linear and reads no ease or delay; iTween's default ease is easeOutExpo.
	/// </summary>
	static void Launch (GameObject target, float time, Action<float> apply) {
		iTween tween = target.AddComponent<iTween> ();
		tween.time = time;
		tween.apply = apply;
	}

	void Update () {
		passed += Time.deltaTime;
		float r = Math.Min (1, passed / time);
		apply (r);
		if (r >= 1) Destroy (this);
	}
}

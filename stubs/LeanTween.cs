// Stand-in for the LeanTween plug-in: scale and local moves, eased, ending on the target, then the completion.
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack, easeInBack }

public class LTDescr
{
	internal GameObject target;
	internal Action<float> apply;
	internal float time, passed;
	internal LeanTweenType ease;
	internal Action done;

	public LTDescr setEase (LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setOnComplete (Action onComplete) { done = onComplete; return this; }

	internal float Eased (float r) {
		const float c1 = 1.70158f, c3 = c1 + 1;
		if (r >= 1) return 1;
		if (ease == LeanTweenType.easeOutBack) return 1 + c3 * (r - 1) * (r - 1) * (r - 1) + c1 * (r - 1) * (r - 1);
		if (ease == LeanTweenType.easeInBack) return c3 * r * r * r - c1 * r * r;
		return r;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static List<LTDescr> tweens = new List<LTDescr> ();

	public static LTDescr scale (GameObject go, Vector3 to, float time) {
		Vector3 from = go.transform.localScale;
		return Add (go, time, r => go.transform.localScale = Vector3.LerpUnclamped (from, to, r));
	}

	public static LTDescr moveLocalX (GameObject go, float to, float time) {
		float from = go.transform.localPosition.x;
		return Add (go, time, r => go.transform.localPosition.x = Mathf.LerpUnclamped (from, to, r));
	}

	public static LTDescr moveLocalY (GameObject go, float to, float time) {
		float from = go.transform.localPosition.y;
		return Add (go, time, r => go.transform.localPosition.y = Mathf.LerpUnclamped (from, to, r));
	}

	static LTDescr Add (GameObject go, float time, Action<float> apply) {
		if (runner == null) runner = new GameObject ("~LeanTween").AddComponent<LeanTween> ();
		LTDescr d = new LTDescr { target = go, time = time, apply = apply };
		tweens.Add (d);
		return d;
	}

	void Update () {
		foreach (LTDescr d in tweens.ToArray ()) {
			if (d.target == null) {
				tweens.Remove (d);
				continue;
			}
			d.passed += Time.deltaTime;
			d.apply (d.Eased (d.passed / d.time));
			if (d.passed >= d.time) {
				tweens.Remove (d);
				d.done?.Invoke ();
			}
		}
	}
}

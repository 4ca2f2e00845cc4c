// Stand-in for the NGUI plug-in: the widgets, camera, sound, tween and localization that the scripts call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UILabel : UIWidget
{
	public string text;
}

[RequireComponent (typeof (Camera))]
public class UICamera : MonoBehaviour
{
}

public static class NGUITools
{
	// There is no sound device here: the clip last played is kept.
	public static AudioClip lastPlayed;

	public static void PlaySound (AudioClip clip) {
		if (clip != null) lastPlayed = clip;
	}
}

public class TweenAlpha : MonoBehaviour
{
	UIWidget widget;
	float from, to, duration, time;

	public static TweenAlpha Begin (GameObject go, float duration, float alpha) {
		TweenAlpha tw = go.GetComponent<TweenAlpha> () ?? go.AddComponent<TweenAlpha> ();
		tw.widget = go.GetComponent<UIWidget> ();
		tw.from = tw.widget.color.a;
		tw.to = alpha;
		tw.duration = duration;
		tw.time = 0;
		tw.enabled = true;
		return tw;
	}

	// NGUI's tweens ignore the time scale.
	void Update () {
		time += Time.unscaledDeltaTime;
		float r = Math.Min (1, time / duration);
		widget.color.a = Mathf.LerpUnclamped (from, to, r);
		if (r >= 1) enabled = false;
	}
}

// Reads the game's localization data, Localization.txt beside the build: a KEY,English table.
public static class Localization
{
	static Dictionary<string, string> table;

	public static string Get (string key) {
		if (table == null) {
			table = File.ReadLines (Path.Combine (AppContext.BaseDirectory, "Localization.txt")).Skip (1)
				.Select (l => l.Split (',', 2)).ToDictionary (p => p[0], p => p[1]);
		}
		return table.TryGetValue (key, out string value) ? value : key;
	}
}

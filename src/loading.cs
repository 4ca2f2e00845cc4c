/*
 * On its first frame, loads the scene named by the static nextSense.
 */
using UnityEngine;

public class loading : MonoBehaviour {

	public static string nextSense;

	void Start () {
		Application.LoadLevel (nextSense);
	}
}

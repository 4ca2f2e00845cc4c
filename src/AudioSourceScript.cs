/*
 * Carries the music AudioSource and two clips; Awake stores the most recently awoken instance in
 * the static Audiolib.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class AudioSourceScript : MonoBehaviour {

	public static AudioSourceScript Audiolib;

	public AudioSource player;
	public AudioSourceScript audioLib;

	public AudioClip shopBuyItem = new AudioClip ("shopBuyItem");
	public AudioClip bgm = new AudioClip ("bgm");

	void Awake () {
		Audiolib = this;
	}
}

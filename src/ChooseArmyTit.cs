/*
 * Holds only a public stage number; it has no behaviour.
 */
using UnityEngine;

public class ChooseArmyTit : MonoBehaviour {

	public int stageID;
}

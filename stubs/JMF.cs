// Stand-in for the JMF match-3 framework: its game manager and win conditions; the board is not rebuilt.
using UnityEngine;

public static class JMFUtils
{
	public static GameManager gm;
	public static WinningConditions wc;
}

public class GameManager : MonoBehaviour
{
	public bool startFlag;
	public AudioSourceScript audioScript;
	public bool isGameUIZhanting;

	void Awake () {
		JMFUtils.gm = this;
		JMFUtils.wc = GetComponent<WinningConditions> ();
	}
}

public class WinningConditions : MonoBehaviour
{
	public bool isMaxMovesGame;
	public bool isTimerGame;
}

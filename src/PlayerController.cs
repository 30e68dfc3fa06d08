using UnityEngine;

public class PlayerController : MonoBehaviour {

	public const string HIGH_SCORE_SAVE_NAME = "HighScore";

	public enum InGameState { Playing, Pause, GameOver }

	public static InGameState inGameState;

	// A run begins in play, so a replay or a new game from the menu starts with time running.
	void Start () {
		inGameState = InGameState.Playing;
		Time.timeScale = 1f;
	}
}

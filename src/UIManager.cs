/*
 * Drives the in-game panels from PlayerController's shared static state. Update notices the switch
 * to GameOver once and shows the game-over box after a delay, while Escape toggles between pause
 * and resume. Pausing stops time through Time.timeScale and shows a banner ad. A death counter
 * saved in PlayerPrefs shows a full-screen ad every few deaths instead of a banner.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public float delayBeforeShowGameOverBox = 1.3f;

	public GameObject pauseBox;
	public GameObject pauseButton;

	public GameObject gameoverBox;

	public GameObject scoreIcon;
	public GameObject scoreText;

	/// <summary>
	/// Latches the game-over handling so Invoke is scheduled only once per scene.
	/// </summary>
	bool IsGameOver;
	int deadTimes;
	public int maxDeadTimesToFullAd = 5;
	public string playerDeadTimesPref = "playerDeadTimes";

	// Use this for initialization
	void Start () {
		
		pauseBox.SetActive (false);
		gameoverBox.SetActive (false);

		IsGameOver = false;

		deadTimes = PlayerPrefs.GetInt (playerDeadTimesPref);
	}
	
	// Update is called once per frame
	void Update () {

		if (PlayerController.inGameState == PlayerController.InGameState.GameOver && 
			!IsGameOver) {
			IsGameOver = true;

			pauseButton.SetActive (false);

			Invoke ("GameOverMethod", delayBeforeShowGameOverBox);
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {

			if (PlayerController.inGameState == PlayerController.InGameState.Playing) {
				PauseGame ();
			} else if (PlayerController.inGameState == PlayerController.InGameState.Pause) {
				ResumeGame ();
			}

		}
	}

	void GameOverMethod(){
		
		gameoverBox.SetActive (true);

		scoreIcon.SetActive (false);
		scoreText.SetActive (false);

		// With maxDeadTimesToFullAd at 5, deaths 1 to 4 show a banner. The fifth death resets the
		// count to 0 and tries the full-screen ad, skipping it if none is loaded.
		deadTimes++;

		if (deadTimes >= maxDeadTimesToFullAd) {
			deadTimes = 0;

			AdmobManager.Instance.DestroyBanner ();

			if(AdmobManager.Instance.IsFullBannerLoaded ())
				AdmobManager.Instance.ShowFullBanner ();
		} else {
			AdmobManager.Instance.ShowBanner ();
		}
		PlayerPrefs.SetInt (playerDeadTimesPref, deadTimes);
	}

	public void PauseGame(){
		pauseBox.SetActive (true);
		pauseButton.SetActive (false);

		PlayerController.inGameState = PlayerController.InGameState.Pause;

		AdmobManager.Instance.ShowBanner ();

		Time.timeScale = 0f;
	}

	public void ReplayGame(){
		AdmobManager.Instance.DestroyBanner ();
		AdmobManager.Instance.DestroyFullBanner ();

		Application.LoadLevel ("Playing");
	}

	public void ResumeGame(){
		pauseBox.SetActive (false);
		pauseButton.SetActive (true);

		PlayerController.inGameState = PlayerController.InGameState.Playing;

		AdmobManager.Instance.HideBanner ();

		Time.timeScale = 1f;
	}

	public void UpdateScoreAndShowLeaderBoard(){
		GooglePlayServices.Instance.UpdateAndShowScoreBoard ();
	}

}

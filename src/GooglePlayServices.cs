/*
 * Keeps one persistent object that activates the Google Play Games platform and signs the player
 * in at startup. Later, on request, it reports the saved high score to a leaderboard and then
 * opens the leaderboard UI. Sign-in happens in Awake of the first instance, and reporting is
 * skipped whenever Social.localUser is not authenticated.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

using CodeStage.AntiCheat.ObscuredTypes;

public class GooglePlayServices : MonoBehaviour {

	const string leaderBoardId = "YOUR_LEADERBOARD_ID";

	#region Singleton
	static GooglePlayServices instance = null;

	public static GooglePlayServices Instance{ 
		get{ 
			return instance; 
		} 
	}

	void Awake(){
		// Any later copy, such as one from reloading the scene that holds it, is destroyed at
		// once, so only the first instance signs in.
		if(instance){
			DestroyImmediate(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(gameObject);

		LoginGooglePlayService ();
	}
	#endregion
	
	// Update is called once per frame
	void Update () {
	}

	public void UpdateAndShowScoreBoard(){
		if (Social.localUser.authenticated) {

			long currentHighScore = ObscuredPrefs.GetInt (PlayerController.HIGH_SCORE_SAVE_NAME);

			// The leaderboard opens only after the report succeeds, and the cast expects Play
			// Games to be the active social platform.
			Social.ReportScore (currentHighScore, leaderBoardId, (bool success) => {
				if (success) {
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderBoardId);
				} else {
					Debug.Log ("You are not login");
				}
			});
		}
	}

	void LoginGooglePlayService(){
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				Debug.Log ("Login success");
			} else {
				Debug.Log ("Login fail");
			}
		});
	}
}

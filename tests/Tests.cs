/*
 * Runs the example through Program.Main and Program.Step and checks what they print: log lines
 * from the frame, then the status line of active objects, volume, sound sprite, time scale and
 * game state. xUnit makes one instance per test, so each test gets its own temporary
 * persistentDataPath, and saved prefs and shared pictures stay apart. A test restarts with Run (),
 * which builds the main menu in one frame, then steps one line per Run; some tests write prefs
 * first to start from saved values.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Tests {

	string data = Directory.CreateTempSubdirectory ().FullName;
	StringWriter output = new ();

	string prefs { get { return File.ReadAllText (data + "/PlayerPrefs.txt"); } set { File.WriteAllText (data + "/PlayerPrefs.txt", value); } }

	// Gives what the start printed for a typed line, or on a new start.
	string Run (string line = null) {
		output.GetStringBuilder ().Clear ();
		Console.SetOut (output);
		if (line != null)
			Program.Step (line);
		else {
			// All objects go, even ones kept across scene loads, and the static volume is set back
			// to 1.
			GameObject.all.Clear ();
			AudioListener.volume = 1;
			Application.persistentDataPath = data;
			// Empty input makes Main stop after its first Step, the frame that builds the main
			// menu.
			Console.SetIn (new StringReader (""));
			Program.Main ();
		}
		return output.ToString ();
	}

	[Fact]
	public void MainMenuOpensWithTheBannerAndTheSoundOn () {
		Assert.Contains ("Banner shown\nGooglePlayServices SoundToggle UIManager_MainMenu ShareAndRateButton LoadingScreen | volume 1 | sound SoundOn |", Run ());
	}

	[Fact]
	public void SoundToggleIsSavedAndRestored () {
		Run ();
		Assert.Contains ("volume 0 | sound SoundOff", Run ("SoundControl"));
		Assert.Contains ("volume 0 | sound SoundOff", Run ());
		Assert.Contains ("volume 1 | sound SoundOn", Run ("SoundControl"));
		Assert.Equal ("SoundVolume=1\n", prefs);
	}

	[Fact]
	public void HelpShowsAndHides () {
		Run ();
		Assert.Contains ("HelpScreen", Run ("HelpPicture"));
		Assert.DoesNotContain ("HelpScreen", Run ("CancelHelp"));
	}

	[Fact]
	public void PlayShowsTheLoadingPanelAndReplacesTheMenu () {
		Run ();
		LoadingScreen loading = GameObject.all.Find (o => o.name == "LoadingScreen").GetComponent<LoadingScreen> ();
		// Called directly, with no frame run: the panel shows and the ads go at once, and the Run
		// ("") below runs the frame that loads Playing.
		loading.GoToNewScene ();
		Assert.True (loading.loadingScene.activeSelf);
		Assert.EndsWith ("Banner destroyed\nFull-screen ad destroyed\n", output.ToString ());
		// GooglePlayServices still comes first because it was kept through the load, while the
		// menu's other objects were removed.
		Assert.StartsWith ("GooglePlayServices Player UIManager", Run (""));
	}

	[Fact]
	public void RateOpensTheStorePage () {
		Run ();
		Assert.StartsWith ("OpenURL market://details?id=", Run ("RateThisGame"));
	}

	[Fact]
	public void ShareWritesTheScreenAndSendsIt () {
		Run ();
		string shared = Run ("SharingThisGame");
		string png = Assert.Single (Directory.GetFiles (data, "*.png"));
		Assert.Equal ("PNG", File.ReadAllText (png)[1..4]);
		Assert.Contains ("Uri.parse (file://" + png + ")", shared);
		Assert.Contains (".startActivity (", shared);
	}

	[Fact]
	public void PauseAndResumeByButtonAndBackKey () {
		Run ();
		Run ("GoToNewScene");
		foreach (string resume in new[] { "ResumeGame", "back" }) {
			// Each round pauses and resumes either by the buttons or by the back key.
			Assert.Matches ("^Banner shown\n.* UIManager PauseBox .* time scale 0 \\| Pause\n$", Run (resume == "back" ? "back" : "PauseGame"));
			Assert.Matches ("^Banner hidden\n.* UIManager PauseButton .* time scale 1 \\| Playing\n$", Run (resume));
		}
	}

	[Fact]
	public void GameOverShowsTheBoxLaterAndEachFifthTimeTheFullScreenAdUntilReplay () {
		// Three deaths are saved, so this test's first death is the fourth and shows no
		// full-screen ad; the second is the fifth, which shows it and sets the count back to 0.
		prefs = "playerDeadTimes=3";
		Run ();
		Run ("GoToNewScene");
		Assert.DoesNotContain ("PauseButton", Run ("die"));
		// "die" ran a 0.1 s frame and this adds 1.2 s, too early for the box; the next Run adds
		// 0.2 s more and the box shows.
		Assert.DoesNotContain ("GameOverBox", Run ("wait 1.1"));
		Assert.Matches ("^Banner shown\n.* UIManager GameOverBox LoadingScreen ", Run ("wait 0.1"));
		Assert.Matches ("^Banner destroyed\nFull-screen ad destroyed\n.* UIManager PauseButton ScoreIcon .* time scale 1 \\| Playing\n$", Run ("ReplayGame"));
		Run ("die");
		Assert.StartsWith ("Banner destroyed\nFull-screen ad shown\n", Run ("wait 2"));
		Assert.Equal ("playerDeadTimes=0\n", prefs);
	}

	[Fact]
	public void SignInOnceAndKeepTheFirstInstance () {
		Assert.StartsWith ("Login success\n", Run ());
		Run ("GoToNewScene");
		string home = Run ("GoToNewScene");
		Assert.DoesNotContain ("Login", home);
		Assert.Contains ("\nGooglePlayServices SoundToggle", home);
	}

	[Fact]
	public void LeaderboardShowsTheSavedHighScoreOnlyWhenSignedIn () {
		prefs = PlayerController.HIGH_SCORE_SAVE_NAME + "=42";
		Run ();
		Run ("GoToNewScene");
		Assert.StartsWith ("Leaderboard YOUR_LEADERBOARD_ID: best score 42\n", Run ("UpdateScoreAndShowLeaderBoard"));
		// A fresh platform is not authenticated until Authenticate runs, so the score is not
		// reported and no leaderboard is logged.
		GooglePlayGames.PlayGamesPlatform.Activate ();
		Assert.DoesNotContain ("Leaderboard", Run ("UpdateScoreAndShowLeaderBoard"));
	}
}

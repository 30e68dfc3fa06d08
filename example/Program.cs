// The start: it does the engine's part, building the scenes and running a frame for each typed line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Kept so Step can print the sound toggle's sprite; once a scene load removes the toggle's
	/// object, it tests false and "-" is printed instead.
	/// </summary>
	static Image soundIcon;

	public static void Main () {
		SceneManager.scenes["MainMenu"] = MainMenu;
		SceneManager.scenes["Playing"] = Playing;
		Application.LoadLevel ("MainMenu");
		// The loop starts with an empty line, which matches no method, so the first Step only runs
		// the frame in which MainMenu is built; it stops when ReadLine gives null at the end of
		// input.
		for (string line = ""; line != null; line = Console.ReadLine ())
			Step (line);
	}

	// Presses what the line names, runs a frame of 0.1 s and prints what shows.
	public static void Step (string line) {
		// Input.pressed counts for one frame only, since Frame clears it after Update; "wait 1.1"
		// runs a 1.1 s frame and then the usual 0.1 s one, 1.2 s in all; any other line calls the
		// public parameterless method of that name on every script of an active object that has
		// one.
		if (line == "back")
			Input.pressed = KeyCode.Escape;
		else if (line == "die")
			PlayerController.inGameState = PlayerController.InGameState.GameOver;
		else if (line.StartsWith ("wait "))
			MonoBehaviour.Frame (float.Parse (line.Substring (5)));
		else
			foreach (MonoBehaviour script in MonoBehaviour.Scripts ())
				script.GetType ().GetMethod (line, Type.EmptyTypes)?.Invoke (script, null);
		MonoBehaviour.Frame (0.1f);
		Console.WriteLine (string.Join (" ", GameObject.all.Where (o => o.activeSelf).Select (o => o.name))
			+ " | volume " + AudioListener.volume + " | sound " + (soundIcon ? soundIcon.overrideSprite?.name : "-")
			+ " | time scale " + Time.timeScale + " | " + PlayerController.inGameState);
	}

	/// <summary>
	/// AddComponent sends Awake at once, before the fields below are set, so the scripts can rely
	/// on those fields only from Start, which the loading frame sends at its end.
	/// </summary>
	public static void MainMenu () {
		new GameObject ("GooglePlayServices").AddComponent<GooglePlayServices> ();
		GameObject sound = new GameObject ("SoundToggle");
		soundIcon = sound.AddComponent<Image> ();
		sound.AddComponent<Toggle> ().image = soundIcon;
		UIManager_MainMenu menu = new GameObject ("UIManager_MainMenu").AddComponent<UIManager_MainMenu> ();
		menu.togSound = sound;
		menu.soundOn = new Sprite { name = "SoundOn" };
		menu.soundOff = new Sprite { name = "SoundOff" };
		menu.helpScreen = new GameObject ("HelpScreen");
		new GameObject ("ShareAndRateButton").AddComponent<ShareAndRateButton> ();
		// Each scene ends with a LoadingScreen aimed at the other scene, so moving to a new scene
		// switches between the menu and play.
		Loading ("Playing");
	}

	public static void Playing () {
		new GameObject ("Player").AddComponent<PlayerController> ();
		UIManager ui = new GameObject ("UIManager").AddComponent<UIManager> ();
		ui.pauseBox = new GameObject ("PauseBox");
		ui.pauseButton = new GameObject ("PauseButton");
		ui.gameoverBox = new GameObject ("GameOverBox");
		ui.scoreIcon = new GameObject ("ScoreIcon");
		ui.scoreText = new GameObject ("ScoreText");
		Loading ("MainMenu");
	}

	static void Loading (string sceneName) {
		LoadingScreen loading = new GameObject ("LoadingScreen").AddComponent<LoadingScreen> ();
		loading.loadingScene = new GameObject ("LoadingPanel");
		loading.sceneName = sceneName;
	}
}

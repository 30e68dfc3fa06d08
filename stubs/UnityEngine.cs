// Stand-in for the Unity engine: what src/ calls, and what the start needs to run frames and load scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine {

	public class Object {
		public string name;
		public GameObject gameObject;

		// An object tests false once it is destroyed.
		public static implicit operator bool (Object o) {
			return o != null && GameObject.all.Contains (o.gameObject);
		}

		public static void DestroyImmediate (GameObject o) {
			GameObject.all.Remove (o);
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which removes the object at the end of the
		/// frame.
		/// </summary>
		public static void Destroy (Object o) {
		}

		public static void DontDestroyOnLoad (GameObject o) {
			o.kept = true;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new ();
		public bool activeSelf { get; private set; } = true;
		internal bool kept;
		internal List<MonoBehaviour> scripts = new ();

		public GameObject (string name) {
			this.name = name;
			gameObject = this;
			all.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : MonoBehaviour, new () {
			T script = new T { gameObject = this };
			scripts.Add (script);
			script.Send ("Awake");
			return script;
		}

		public T GetComponent<T> () {
			return scripts.OfType<T> ().FirstOrDefault ();
		}
	}

	public class MonoBehaviour : Object {
		static float time;
		bool started;
		List<(string name, float time)> invokes = new ();
		List<IEnumerator> routines = new ();

		internal void Send (string message) {
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		public void Invoke (string methodName, float seconds) {
			invokes.Add ((methodName, time + seconds));
		}

		/// <summary>
		/// Every yielded value waits just one frame here, unlike Unity, where WaitForSeconds or an
		/// AsyncOperation holds the coroutine until it finishes; this StartCoroutine also returns
		/// nothing.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add (routine);
		}

		internal static List<MonoBehaviour> Scripts () {
			return GameObject.all.Where (o => o.activeSelf).SelectMany (o => o.scripts).ToList ();
		}

		// Update, the invokes due in scaled time and a coroutine step; then the scene asked for loads and new
		// scripts start.
		internal static void Frame (float seconds) {
			time += seconds * Time.timeScale;
			List<MonoBehaviour> scripts = Scripts ().FindAll (s => s.started);
			foreach (MonoBehaviour s in scripts)
				s.Send ("Update");
			foreach (MonoBehaviour s in scripts) {
				foreach (var i in s.invokes.FindAll (i => i.time <= time)) {
					s.invokes.Remove (i);
					s.Send (i.name);
				}
				s.routines.RemoveAll (r => !r.MoveNext ());
			}
			Input.pressed = KeyCode.None;
			string scene = Application.loading;
			if (scene != null) {
				Application.loading = null;
				GameObject.all.RemoveAll (o => !o.kept);
				SceneManagement.SceneManager.scenes[scene] ();
			}
			foreach (MonoBehaviour s in Scripts ().FindAll (s => !s.started)) {
				s.started = true;
				s.Send ("Start");
			}
		}
	}

	public class Sprite : Object {
	}

	public class AsyncOperation {
	}

	public class WaitForEndOfFrame {
	}

	public static class Application {
		public static string persistentDataPath = Directory.CreateDirectory (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "Program")).FullName;
		public static bool isEditor;
		internal static string loading;

		public static void OpenURL (string url) {
			Debug.Log ("OpenURL " + url);
		}

		public static void LoadLevel (string name) {
			loading = name;
		}

		public static AsyncOperation LoadLevelAsync (string name) {
			LoadLevel (name);
			return new AsyncOperation ();
		}
	}

	// Kept across runs in PlayerPrefs.txt, one key=value a line, in Application.persistentDataPath.
	public static class PlayerPrefs {
		static string file { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Load () {
			return File.Exists (file) ? File.ReadAllLines (file).ToDictionary (l => l.Split ('=')[0], l => l.Split ('=')[1]) : new ();
		}

		/// <summary>
		/// Rewrites the file on every set, where Unity keeps changes in memory until Save or quit.
		/// </summary>
		static void Set (string key, object value) {
			Dictionary<string, string> prefs = Load ();
			prefs[key] = value.ToString ();
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static bool HasKey (string key) {
			return Load ().ContainsKey (key);
		}

		public static int GetInt (string key) {
			return int.Parse (Load ().GetValueOrDefault (key, "0"));
		}

		public static float GetFloat (string key) {
			return float.Parse (Load ().GetValueOrDefault (key, "0"));
		}

		public static void SetInt (string key, int value) {
			Set (key, value);
		}

		public static void SetFloat (string key, float value) {
			Set (key, value);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static KeyCode pressed;

		public static bool GetKeyDown (KeyCode key) {
			return key == pressed;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 480 by 800, where Unity reports the real screen size.
		/// </summary>
		public const int width = 480, height = 800;
	}

	public struct Rect {
		/// <summary>
		/// The arguments are dropped, unlike Unity's Rect, which keeps them.
		/// </summary>
		public Rect (float x, float y, float width, float height) {
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		int width, height;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}

		// Nothing is drawn, so the screen reads black.
		public void ReadPixels (Rect source, int destX, int destY) {
		}

		public void Apply () {
		}

		public byte[] EncodeToPNG () {
			MemoryStream png = new MemoryStream ();
			new ImageWriter ().WritePng (new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray ();
		}
	}

	// The phone's Java classes: each call is written to the log.
	public class AndroidJavaObject {
		string name;

		public AndroidJavaObject (string className) {
			name = className;
		}

		/// <summary>
		/// Logs the call and returns its text instead of calling Java; the typed calls wrap that
		/// text in a new AndroidJavaObject named after it, so chained calls log as one growing
		/// dotted name.
		/// </summary>
		public string Call (string methodName, params object[] args) {
			string call = methodName + " (" + string.Join (", ", args) + ")";
			Debug.Log (name + "." + call);
			return call;
		}

		public T Call<T> (string methodName, params object[] args) {
			return GetStatic<T> (Call (methodName, args));
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			return Call<T> (methodName, args);
		}

		public T GetStatic<T> (string fieldName) {
			return (T)(typeof (T) == typeof (string) ? name + "." + fieldName : (object)new AndroidJavaObject (name + "." + fieldName));
		}

		public override string ToString () {
			return name;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {
		}
	}

	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active;

		public static SocialPlatforms.ISocialPlatform localUser { get { return Active; } }

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Active.ReportScore (score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
		void ReportScore (long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement {

	// The host registers here the function that builds each scene.
	public static class SceneManager {
		public static Dictionary<string, Action> scenes = new ();
	}
}

namespace UnityEngine.UI {

	public class Image : MonoBehaviour {
		public Sprite overrideSprite;
	}

	public class Toggle : MonoBehaviour {
		public Image image;
	}
}

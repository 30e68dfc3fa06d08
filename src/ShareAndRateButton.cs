/*
 * Provides two button handlers. One opens the store page for rating. The other captures the screen
 * to a PNG in persistent storage and, outside the editor, hands that file to Android through a
 * send intent.
 */
using UnityEngine;
using System.Collections;

using System.IO;

public class ShareAndRateButton : MonoBehaviour {

	const string APP_RATE_STORE = "market://details?id=com.pelbera.candyrun";

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RateThisGame(){
		Application.OpenURL (APP_RATE_STORE);
	}

	public void SharingThisGame(){
		StartCoroutine (ShareScreenshot ());
	}

	public IEnumerator ShareScreenshot() {
		// Pixels can only be read once rendering has finished, so the capture waits for the end of
		// the frame.
		yield return new WaitForEndOfFrame();
		Texture2D screenTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// The texture is freed as soon as its PNG bytes are taken, because nothing else uses it.
		Destroy (screenTexture);
		// A timestamp down to the second gives each capture its own file name, so two shares
		// within the same second write to the same file.
		string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);
		if(!Application.isEditor){
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);

			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType","image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity .Call ("startActivity", intentObject);
		}
	}
}

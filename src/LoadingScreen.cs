/*
 * Removes the ad banners, shows a loading overlay and loads the scene named in sceneName
 * asynchronously. The overlay starts hidden and stays up until the new scene replaces this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public GameObject loadingScene;
	public string sceneName;

	// Use this for initialization
	void Start () {
		loadingScene.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GoToNewScene(){
		AdmobManager.Instance.DestroyBanner ();
		AdmobManager.Instance.DestroyFullBanner ();

		loadingScene.SetActive (true);

		StartCoroutine (LoadLevelNow ());
	}

	public IEnumerator LoadLevelNow(){
		AsyncOperation async = Application.LoadLevelAsync (sceneName);
		yield return async;
	}
}

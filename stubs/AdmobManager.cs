// Stand-in for the AdMob ads plug-in: it reaches no network and logs what a player would see.
using UnityEngine;

public class AdmobManager {
	public static readonly AdmobManager Instance = new AdmobManager ();
	bool fullBannerLoaded = true;

	public void ShowBanner () {
		Debug.Log ("Banner shown");
	}

	public void HideBanner () {
		Debug.Log ("Banner hidden");
	}

	public void DestroyBanner () {
		Debug.Log ("Banner destroyed");
	}

	public bool IsFullBannerLoaded () {
		return fullBannerLoaded;
	}

	public void ShowFullBanner () {
		fullBannerLoaded = false;
		Debug.Log ("Full-screen ad shown");
	}

	// The next full-screen ad is loaded in its place.
	public void DestroyFullBanner () {
		fullBannerLoaded = true;
		Debug.Log ("Full-screen ad destroyed");
	}
}

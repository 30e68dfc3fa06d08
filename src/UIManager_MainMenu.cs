using UnityEngine;
using UnityEngine.UI;

public class UIManager_MainMenu : MonoBehaviour {

	public GameObject togSound;
	public Sprite soundOn;
	public Sprite soundOff;

	public GameObject helpScreen;

	const string GAME_SOUND_STATE = "SoundVolume";

	// Use this for initialization
	void Start () {
		AdmobManager.Instance.ShowBanner ();

		//เช็ค Sound สาาา
		if(PlayerPrefs.HasKey (GAME_SOUND_STATE))
			AudioListener.volume = PlayerPrefs.GetFloat (GAME_SOUND_STATE);

		// Any volume at or below 0 counts as muted. SoundControl only ever saves 0 or 1.
		if (AudioListener.volume <= 0) {
			togSound.GetComponent<Toggle> ().image.overrideSprite = soundOff;
		} else {
			togSound.GetComponent<Toggle> ().image.overrideSprite = soundOn;
		}

		// The help screen always starts hidden, whatever its state in the scene.
		helpScreen.SetActive (false);
	}

	void Update () {
	
	}

	/// <summary>
	/// This toggles between exactly 0 and 1. Any positive saved volume is treated as on, so the
	/// next press mutes it.
	/// </summary>
	public void SoundControl(){
		//	เช็ค AudioListender ว่า ได้ค่าเท่ากับ 0 หรือป่าว
		if (AudioListener.volume <= 0) {
			//เปลี่ยน icon Sound เป็นอันที่มีเสียง
			togSound.GetComponent<Toggle> ().image.overrideSprite = soundOn;
			//เปลี่ยน Volume เป็น 1 หรือ 100 % ให้เสียงดัง
			AudioListener.volume = 1;

			PlayerPrefs.SetFloat (GAME_SOUND_STATE, 1);

		} else {
			//ถ้า Volume ไม่เท่ากับ 0 จะ เปลี่ยน icon เป็นอันที่ปิด
			togSound.GetComponent<Toggle> ().image.overrideSprite = soundOff;
			//เปลี่ยน Volume เป็น 0 ให้เป็น mute
			AudioListener.volume = 0;

			PlayerPrefs.SetFloat (GAME_SOUND_STATE, 0);
		}
	}

	public void HelpPicture(){
		helpScreen.SetActive (true);
	}

	public void CancelHelp(){
		helpScreen.SetActive (false);
	}

}

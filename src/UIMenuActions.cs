/*
 * Handles the main menu: play, exit behind a confirmation dialog, and sound and music toggles that
 * mirror the game HUD and share GameController's static flags. AudioSources are picked by index: 0
 * click, 1 and 2 dialog open and close, 3 menu music. Each frame it polls
 * GameController.interstitial and shows it the first time it reports loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMenuActions : MonoBehaviour {

	public Toggle SoundButton;
	public Toggle MusicButton;
	public GameObject DialogExit;

	bool bStarted = false;
    bool bAdWasShowed = false;

	void Awake() {
		if (SoundButton != null) {
			SoundButton.isOn = !GameController.SOUND;
		}
		if (MusicButton != null) {
			MusicButton.isOn = !GameController.MUSIC;
		}
	}

	void Start() {
		bStarted = true;
		// The game scene can leave timeScale at 0 after a pause, the exit dialog or a super
		// weapon, and the value carries over the scene load.
		Time.timeScale = 1;
		if (GameController.MUSIC) {
			GetComponents<AudioSource> () [3].Play ();
		}
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			onClickExit ();
		}
        // bAdWasShowed limits this to one Show per menu load.
        if (!bAdWasShowed)
            if (GameController.interstitial != null && GameController.interstitial.IsLoaded())
            {
                GameController.interstitial.Show();
                bAdWasShowed = true;
            }
	}

	public void onClickPlay() {
		if (GameController.interstitial != null)
		{
			// The ad is destroyed and cleared before leaving so no later poll shows it.
			GameController.interstitial.Destroy();
			GameController.interstitial = null;
		}
		PlayClick();
		SceneManager.LoadScene("gamescene");
	}

	public void onClickExit() {
		if (GameController.interstitial != null)
		{
			GameController.interstitial.Destroy();
			GameController.interstitial = null;
		}
		PlayClick();
		PlayDialog (true);
		DialogExit.SetActive (true);
	}

	public void onClickSound() {
		if (!bStarted) {
			return;
		}
		PlayClick();
		GameController.SOUND = !GameController.SOUND;
	}

	public void onClickMusic() {
		if (!bStarted) {
			return;
		}
		PlayClick();
		GameController.MUSIC = !GameController.MUSIC;
		if (GameController.MUSIC && !GameController.DIALOG) {
			GetComponents<AudioSource> () [3].Play ();
		} else {
			GetComponents<AudioSource> () [3].Pause ();
		}
	}

	public void onAreYouSureOkBtn() {
		PlayClick();
		if (GameController.interstitial != null)
		{
			GameController.interstitial.Destroy();
			GameController.interstitial = null;
		}
		Application.Quit ();
	}

	public void onAreYouSureNoBtn() {
		PlayClick();
		PlayDialog (false);
		DialogExit.SetActive (false);
	}

	void PlayClick() {
		if (GameController.SOUND)
			GetComponents<AudioSource>() [0].Play ();
	}

	void PlayDialog(bool open) {
		if (GameController.SOUND) {
			if (open) {
				GetComponents<AudioSource> () [1].Play ();
			} else {
				GetComponents<AudioSource> () [2].Play ();
			}
		}
	}
}

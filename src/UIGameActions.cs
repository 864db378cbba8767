/*
 * Drives the in-game HUD: pause, the exit dialog, sound and music toggles, three shoot-mode
 * toggles, four super-weapon buttons and the game-over dialog. It shares state with other scripts
 * through GameController's static flags (PAUSE, DIALOG, GAMEOVER, SOUND, MUSIC), which handlers
 * check before acting, and it sets Time.timeScale directly. Sounds come from this object's
 * AudioSources by index: 0 click, 1 dialog open, 2 dialog close, 3 game over, 4 music. Player or
 * goal destruction shows the game-over dialog two seconds later, which saves the high score and
 * may request an interstitial for the menu to show.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIGameActions : MonoBehaviour {

	public Toggle Mode1;
	public Toggle Mode2;
	public Toggle Mode3;
	public GameObject Mode1Weapon;
	public GameObject Mode2Weapon;
	public GameObject Mode3Weapon;
	public GameObject SuperWeapon1;
	public GameObject SuperWeapon2;
	public GameObject SuperWeapon3;
	public GameObject SuperWeapon4;
    public GameObject Super1Target;
    public GameObject Super2Target;
    public GameObject Super3Target;
    public GameObject Super4Target;
	public GameObject TextPause;
	public GameObject DialogExit;
	public GameObject DialogGameOver;
	public Toggle PauseButton;
	public Toggle SoundButton;
	public Toggle MusicButton;
	public Button MenuButton;
	public Text NewHighScore;

	/// <summary>
	/// Stays false until Start, so toggle callbacks raised by the isOn assignments in Awake leave
	/// SOUND and MUSIC unchanged.
	/// </summary>
	bool bStarted = false;

	/// <summary>
	/// The sound and music toggles read on when the setting is off, hence the negation.
	/// </summary>
	void Awake() {
		if (SoundButton != null) {
			SoundButton.isOn = !GameController.SOUND;
		}
		if (MusicButton != null) {
			MusicButton.isOn = !GameController.MUSIC;
		}
	}

	void Start() {
		Mode1.isOn = true;
		bStarted = true;
		if (GameController.MUSIC) {
			GetComponents<AudioSource> () [4].Play ();
		}
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			onClickMenu ();
		}
	}

	/// <summary>
	/// Pausing sets timeScale to 0 and may show the pause label; the exit dialog passes showMessage
	/// false, so the label later tells onClickMenu whether the player had paused before opening it.
	/// </summary>
	public void SetPause(bool pause, bool showMessage = true) {
		if (pause) {
			Time.timeScale = 0;
			GameController.PAUSE = true;
			if (showMessage) {
				TextPause.SetActive (true);
			}
		} else {
			Time.timeScale = 1;
			GameController.PAUSE = false;
			if (TextPause.activeInHierarchy) {
				TextPause.SetActive (false);
			}
		}
		if (GameController.PAUSE) {
			if (GameController.MUSIC) {
				GetComponents<AudioSource> () [4].Pause ();
			}
		} else {
			// MusicButton.isOn true means muted, so music resumes only when that toggle is off and
			// MUSIC is set.
			if (!MusicButton.isOn && GameController.MUSIC) {
				GetComponents<AudioSource> () [4].Play ();
			}
		}
	}

	public void onClickPause() {
		if (GameController.DIALOG) {
			return;
		}
		if (GameController.GAMEOVER) {
			return;
		}
		SetPause(!GameController.PAUSE);
		PlayClick();
	}

	public void onClickMenu() {
		if (GameController.GAMEOVER) {
			return;
		}
		PlayClick();
		// close
		if (GameController.DIALOG) {
			DialogExit.SetActive (false);
			// Only an explicit pause shows the label, so its presence decides whether the game
			// stays paused after the dialog closes.
			if (!TextPause.activeInHierarchy) {
				SetPause (false);
			} else {
				SetPause (true);
			}
			GameController.DIALOG = false;
			PauseButton.interactable = true;
			PlayDialog (false);
		} else { // open
			DialogExit.SetActive (true);
			SetPause (true, false);
			GameController.DIALOG = true;
			PauseButton.interactable = false;
			PlayDialog (true);
		}
	}

	public void onAreYouSureOkBtn() {
		// Range(0, 2) on ints returns 0 or 1, so an interstitial is requested on about half of
		// exits; UIMenuActions shows it once loaded.
		if (UnityEngine.Random.Range (0, 2) == 0) {
			GameController.RequestInterstitial ();
		}
		GameController.Instance.SaveHiScore ();
		PlayClick();
		SceneManager.LoadScene("menu");
	}

	public void onAreYouSureNoBtn() {
		PlayClick();
		// DIALOG is still true here, so onClickMenu takes its close branch.
		onClickMenu ();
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
		if (GameController.MUSIC && !GameController.DIALOG && !GameController.PAUSE) {
			GetComponents<AudioSource> () [4].Play ();
		} else {
			GetComponents<AudioSource> () [4].Pause ();
		}
	}

	public void onGameOver() {
		DialogGameOver.SetActive (true);
		// Setting GAMEOVER and DIALOG makes onClickPause and onClickMenu, and so the Escape key,
		// ignore input from here on.
		GameController.GAMEOVER = true;
		GameController.DIALOG = true;
		PauseButton.interactable = false;
		MenuButton.interactable = false;
		GameController.Instance.SaveHiScore ();
		if (GameController.Instance.isNewHiScore ()) {
			NewHighScore.enabled = true;
		}
		PlayGameOver();
		if (UnityEngine.Random.Range (0, 2) == 0)
			GameController.RequestInterstitial ();
	}

	public void onGameOverOkBtn() {
		PlayClick();
		SceneManager.LoadScene("menu");
	}

	public void OnMode1() {
		// Neither other mode is on, so this toggle was just switched off; it is turned back on and
		// nothing else changes.
		if (!Mode2.isOn && !Mode3.isOn) {
			Mode1.isOn = true;
			return;
		}
		Mode2.isOn = false;
		Mode3.isOn = false;
		PlayerController.PlayerInstance.SetShootMode (PlayerController.SHOOTMODE.MODE1);
		Mode1Weapon.SetActive (true);
		Mode2Weapon.SetActive (false);
		Mode3Weapon.SetActive (false);
	}

	public void OnMode2() {
		if (!Mode1.isOn && !Mode3.isOn) {
			Mode2.isOn = true;
			return;
		}
		Mode1.isOn = false;
		Mode3.isOn = false;
		PlayerController.PlayerInstance.SetShootMode (PlayerController.SHOOTMODE.MODE2);
		Mode1Weapon.SetActive (false);
		Mode2Weapon.SetActive (true);
		Mode3Weapon.SetActive (false);
	}

	public void OnMode3() {
		if (!Mode1.isOn && !Mode2.isOn) {
			Mode3.isOn = true;
			return;
		}
		Mode1.isOn = false;
		Mode2.isOn = false;
		PlayerController.PlayerInstance.SetShootMode (PlayerController.SHOOTMODE.MODE3);
		Mode1Weapon.SetActive (false);
		Mode2Weapon.SetActive (false);
		Mode3Weapon.SetActive (true);
	}

	public void OnSuperWeapon1() {
		// Disabled buttons are ignored; otherwise a target spawns at the button, one ammo is spent
		// and time freezes with timeScale 0.
		if (!SuperWeapon1.GetComponent<Button>().interactable) {
			return;
		}
		Instantiate (Super1Target, SuperWeapon1.transform.position, SuperWeapon1.transform.rotation);
		GameController.Instance.IncAmmo_SW1(-1);
		Time.timeScale = 0;
	}

	public void OnSuperWeapon2() {
		if (!SuperWeapon2.GetComponent<Button>().interactable) {
			return;
		}
		Instantiate (Super2Target, SuperWeapon2.transform.position, SuperWeapon2.transform.rotation);
		GameController.Instance.IncAmmo_SW2(-1);
		Time.timeScale = 0;
	}

	public void OnSuperWeapon3() {
		if (!SuperWeapon3.GetComponent<Button>().interactable) {
			return;
		}
		Instantiate (Super3Target, SuperWeapon3.transform.position, SuperWeapon3.transform.rotation);
		GameController.Instance.IncAmmo_SW3(-1);
		Time.timeScale = 0;
	}

	public void OnSuperWeapon4() {
		if (!SuperWeapon4.GetComponent<Button>().interactable) {
			return;
		}
		Instantiate (Super4Target, SuperWeapon4.transform.position, SuperWeapon4.transform.rotation);
		GameController.Instance.IncAmmo_SW4(-1);
		Time.timeScale = 0;
	}

    public void PlayerDestroyed() {
        // Invoke finds OnPlayerDeath by name after two seconds of scaled time, so renaming that
        // method breaks this without a compile error, and the delay does not run while timeScale
        // is 0.
        Invoke("OnPlayerDeath", 2);
    }

    public void GoalDestroyed() {
        Invoke("OnGoalDeath", 2);
    }

    void OnPlayerDeath() {
		onGameOver ();
	}

	void OnGoalDeath() {
		onGameOver ();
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

	void PlayGameOver () {
		if (GameController.SOUND)
			GetComponents<AudioSource>() [3].Play ();
	}
}

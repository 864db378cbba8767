/*
 * Drives the menu scene through the Play helpers and checks the settings toggles, the exit dialog,
 * and the interstitial kept in GameController's statics. The tests also cover how these carry into
 * the game scene. Printed audio lines are counted from Play.Out.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test per menu job.</summary>
public class MenuTests {

	[Fact]
	public void MenuOpensWithTimeRunningAndTogglesShowingTheInverseOfTheSettings() {
		Time.timeScale = 0;
		// With sound on and music off, each toggle must show the inverse of its setting, and no
		// music may start.
		Load("menu", sound: true, music: false);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<Toggle>("Sound").isOn);
		Assert.True(Get<Toggle>("Music").isOn);
		Assert.True(GameController.SOUND);
		Assert.False(GameController.MUSIC);
		Assert.Equal(0, Printed("music: Play"));
		Load("menu");
		Assert.Equal(1, Printed("AudioSource music: Play"));
	}

	[Fact]
	public void PlayDestroysThePendingInterstitialAndLoadsTheGame() {
		Load("menu");
		GameController.RequestInterstitial();
		var ad = GameController.interstitial;
		Host.Click("Play");
		Assert.Null(GameController.interstitial);
		// Leaving for the game must destroy the pending interstitial without showing it.
		Assert.False(ad.IsLoaded());
		Assert.Equal(0, Printed("Interstitial shown"));
		Assert.Equal(1, Printed("AudioSource click: Play"));
		Assert.Equal("gamescene", Host.scene);
		Assert.NotNull(GameController.Instance);
	}

	[Fact]
	public void ExitOpensTheDialogNoClosesItOkQuits() {
		Load("menu");
		GameController.RequestInterstitial();
		Host.Key(KeyCode.Escape);
		Assert.True(Shown("DialogExit"));
		// Escape in the menu also drops the pending interstitial.
		Assert.Null(GameController.interstitial);
		Assert.Equal(1, Printed("click: Play"));
		Assert.Equal(1, Printed("dialog open: Play"));
		Host.Click("ExitNo");
		Assert.False(Shown("DialogExit"));
		Assert.Equal(1, Printed("dialog close: Play"));
		Host.Click("Exit");
		Assert.True(Shown("DialogExit"));
		Assert.False(Host.quit);
		Host.Click("ExitOk");
		Assert.True(Host.quit);
	}

	[Fact]
	public void SoundAndMusicTogglesFlipTheSettingsAcrossScenes() {
		Load("menu");
		Host.Click("Music");
		Assert.False(GameController.MUSIC);
		Assert.Equal(1, Printed("music: Pause"));
		Host.Click("Sound");
		Assert.False(GameController.SOUND);
		Clear();
		Host.Click("Play");
		Assert.Equal(0, Printed("click: Play"));
		Assert.Equal(0, Printed("music: Play"));
		// Both settings are now off, so both game toggles show on, the inverse of the settings.
		Assert.True(Get<Toggle>("Sound").isOn);
		Assert.True(Get<Toggle>("Music").isOn);
		Host.Click("Music");
		Assert.True(GameController.MUSIC);
		// The fifth AudioSource on UI is the music source these checks read.
		Assert.True(GameObject.Find("UI").GetComponents<AudioSource>()[4].isPlaying);
		Host.Key(KeyCode.Escape);
		Host.Click("Music");
		Host.Click("Music");
		Assert.True(GameController.MUSIC);
		// With the exit dialog open, turning music off and on again leaves the setting on but the
		// source silent.
		Assert.False(GameObject.Find("UI").GetComponents<AudioSource>()[4].isPlaying);
	}

	[Fact]
	public void LeavingTheGameRequestsAnInterstitialOneTimeInTwoAndTheMenuShowsItOnce() {
		int requested = 0;
		for (int i = 0; i < 40; i++) {
			Load("gamescene");
			if (i % 2 == 0) {
				Host.Key(KeyCode.Escape);
				Host.Click("ExitOk");
			} else {
				GameObject.Find("Player").SendMessage("ApplyDamage", 100f);
				Host.Run(2.2f);
				Host.Click("GameOverOk");
			}
			Host.Run(0.5f);
			Assert.Equal("menu", Host.scene);
			bool loaded = GameController.interstitial != null;
			requested += loaded ? 1 : 0;
			Assert.Equal(loaded ? 1 : 0, Printed("Interstitial shown"));
		}
		// Over 40 exits, alternating between ExitOk and game over, about half should request an
		// interstitial. 5 to 35 allows for chance, and each loaded interstitial must be shown
		// exactly once.
		Assert.InRange(requested, 5, 35);
	}
}

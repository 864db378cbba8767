/*
 * Checks the rules beneath the jobs: counter caps, disabled super weapons, the end of the
 * difficulty ramp, base damage stages, dialog and pause interplay, and high-score saving. It also
 * covers the oil slick's restore and which touches the game ignores. Each test loads the game
 * scene, then pushes a state directly through GameController methods or SendMessage.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests {

	[Fact]
	public void CountersStopAt999AndAnEmptySuperWeaponIsDisabledUntilAPickupRefillsIt() {
		Load("gamescene");
		// Adding 5000 stops the counter at 999.
		Game.IncAmmo_W2(5000);
		Assert.Equal("999", Get<Text>("Text_W2").text);
		// Taking 2 from the 2 starting charges leaves none. The button is disabled, and a click
		// places no bomb and keeps time running.
		Game.IncAmmo_SW1(-2);
		Assert.False(Get<Button>("SW1").interactable);
		Host.Click("SW1");
		Assert.Null(GameObject.Find("Bomb"));
		Assert.Equal(1, Time.timeScale);
		Game.IncAmmo_SW1(1);
		Assert.True(Get<Button>("SW1").interactable);
		Host.Click("SW1");
		Assert.NotNull(GameObject.Find("Bomb"));
	}

	[Fact]
	public void TheDifficultyRampStopsOnceTheLevelIsUnderHalf() {
		Load("gamescene");
		var gc = Game;
		// IncDiff is called directly until the level falls below 0.5. After that, 20 seconds of
		// play must not change it.
		while (Private(gc, "Level") >= 0.5f) {
			gc.IncDiff();
		}
		float last = Private(gc, "Level");
		Host.Run(20);
		Assert.Equal(last, Private(gc, "Level"));
	}

	[Fact]
	public void TheBaseTakesOnlyItsDeepestStageAndDecaysWithSixExplosionsAtOneOrLess() {
		Load("gamescene");
		var goal = GameObject.Find("Goal");
		// 450 damage must remove only Goal5 and set the base's alpha to 0.6, not apply each
		// earlier stage.
		goal.SendMessage("ApplyDamage", 450f);
		Host.Run(0.05f);
		Assert.Equal(new[] { true, true, true, true, false }, new[] { "Goal1", "Goal2", "Goal3", "Goal4", "Goal5" }.Select(Shown));
		Assert.Equal(0.6f, Get<SpriteRenderer>("Base").color.a);
		// The total of 999.5 leaves 0.5 energy. That is at or under one, so Goal4 goes, the alpha
		// drops to 0, and six destruction effects appear while the base stays.
		goal.SendMessage("ApplyDamage", 549.5f);
		Host.Run(1);
		Assert.Null(GameObject.Find("Goal4"));
		Assert.Equal(0, Get<SpriteRenderer>("Base").color.a);
		Assert.Equal(6, Host.Objects.Count(g => g.name == "FXTotalDestruction"));
		Assert.NotNull(GameObject.Find("Goal"));
	}

	[Fact]
	public void ClosingTheExitDialogKeepsOnlyAPauseMadeBeforeIt() {
		Load("gamescene");
		Host.Click("Pause");
		Host.Key(KeyCode.Escape);
		// Opening and closing the dialog after a pause must leave the game paused.
		Host.Key(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("TextPause"));
		Assert.True(GameController.PAUSE);
	}

	[Fact]
	public void PauseAndMenuAreIgnoredUnderADialogAndAfterGameOver() {
		Load("gamescene");
		Host.Click("Menu");
		Host.Click("Pause");
		Assert.False(Shown("TextPause"));
		Assert.True(Shown("DialogExit"));
		Host.Click("ExitNo");
		GameObject.Find("Player").SendMessage("ApplyDamage", 100f);
		Host.Run(2.2f);
		// After game over, Escape and Pause must open nothing.
		Host.Key(KeyCode.Escape);
		Host.Click("Pause");
		Assert.False(Shown("TextPause") || Shown("DialogExit") || Get<Toggle>("Pause").interactable);
		Assert.True(Shown("DialogGameOver"));
	}

	[Fact]
	public void TheHighScoreIsSavedAndAnnouncedOnlyWhenBeaten() {
		File.Delete("PlayerPrefs.txt");
		// The stored 5000 beats the 4000 scored, so it must stay and no new high score may be
		// announced.
		PlayerPrefs.SetInt("highscore", 5000);
		Load("gamescene");
		Game.IncScore(4000);
		GameObject.Find("Player").SendMessage("ApplyDamage", 100f);
		Host.Run(2.2f);
		Assert.True(Shown("DialogGameOver"));
		Assert.Equal(5000, PlayerPrefs.GetInt("highscore"));
		Assert.False(Get<Text>("NewHighScore").enabled);
	}

	[Fact]
	public void LeavingTheGameBringsNoGameOver() {
		Load("gamescene");
		Host.Key(KeyCode.Escape);
		Host.Click("ExitOk");
		Host.Run(3);
		Assert.Equal(0, Printed("GAME OVER"));
		Assert.False(GameController.GAMEOVER);
	}

	[Fact]
	public void TheOilSlickRestoresTheEnemiesStillInsideWhenItEnds() {
		Load("gamescene");
		Host.Click("SW3");
		Host.Click("Pause");
		Host.Click("Pause");
		var oil = GameObject.Find("Oil");
		// The slick is checked again 8.8 seconds after time resumes. An enemy placed in it then
		// must get OldSpeed back once the slick is gone, 0.3 seconds later.
		Host.Run(8.8f);
		var e = Enemy();
		var speed = e.GetComponent<EnemySpeedController>();
		e.transform.position = oil.transform.position;
		Host.Run(0.3f);
		Assert.True(oil == null);
		float x = e.transform.position.x;
		Host.Run(1);
		Assert.Equal(x - speed.OldSpeed, e.transform.position.x, 0.02f);
	}

	[Fact]
	public void TouchesNearTheButtonsOrWhilePausedAreIgnoredAndTheTripleShotWaitsThenFiresVolleys() {
		Load("gamescene");
		var player = GameObject.Find("Player").transform;
		// A touch at x 760 and touches at heights 30 and 460 must neither move the ship nor fire.
		Host.Touch(760, 300);
		Host.Touch(100, 30);
		Host.Touch(100, 460);
		Host.Release();
		Assert.Equal(0, player.position.y);
		Assert.Empty(Tagged("PlayerShoot"));
		Host.Click("Pause");
		Host.Touch(100, 300);
		Host.Release();
		Assert.Equal(0, player.position.y);
		Host.Click("Pause");
		Host.Touch(100, 400);
		Host.Run(0.1f);
		Host.Release();
		Host.Touch(100, 400);
		// Two touches 0.1 seconds apart give one shot each.
		Assert.Equal(2, Tagged("PlayerShoot").Length);
		Host.Release();
		Host.Click("Mode2");
		Host.Touch(100, 400);
		Host.Run(0.45f);
		Assert.Equal(2, Tagged("PlayerShoot").Length);
		Host.Run(0.2f);
		int volleys = Tagged("PlayerShoot").Length - 2;
		Assert.True(volleys > 0 && volleys % 3 == 0);
		// The shots counted as volleys come in multiples of three, and Text_W2 drops by one per
		// shot from 100.
		Assert.Equal((100 - volleys).ToString(), Get<Text>("Text_W2").text);
		Host.Release();
	}
}

/*
 * Drives the game scene through the Play helpers and asserts what each gameplay job leaves
 * visible: texts, toggles, positions, printed audio lines, and private timing fields read by
 * reflection. Each test starts with Load, which resets the shared statics and runs one frame. It
 * then advances time with Host.Run or Host.Frame and gives input with Host.Touch, Host.Click and
 * Host.Key. Printed lines are counted from Play.Out, so Clear is called wherever only output after
 * a step should count.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test per game job.</summary>
public class GameTests {

	[Fact]
	public void GameOpensWithStateClearedAndEveryTextWritten() {
		// Deleting the prefs file before setting the score makes 1234 the only stored high score,
		// so HighScore must read 00001234.
		File.Delete("PlayerPrefs.txt");
		PlayerPrefs.SetInt("highscore", 1234);
		// The static flags and the time scale are dirtied first, so the assertions prove that
		// opening the scene resets them.
		GameController.PAUSE = GameController.DIALOG = GameController.GAMEOVER = true;
		Time.timeScale = 0;
		Load("gamescene");
		Assert.False(GameController.PAUSE || GameController.DIALOG || GameController.GAMEOVER);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { "00000000", "00001234", "100", "10", "2", "2", "2", "2" },
			new[] { "Score", "HighScore", "Text_W2", "Text_W3", "Text_SW1", "Text_SW2", "Text_SW3", "Text_SW4" }.Select(n => Get<Text>(n).text));
		Assert.True(Get<Toggle>("Mode1").isOn);
		Assert.Equal(PlayerController.SHOOTMODE.MODE1, PlayerController.PlayerInstance.ShootMode);
		// Load clears the output just before its single frame, so this line must have been printed
		// during that frame.
		Assert.Equal(1, Printed("music: Play"));
	}

	[Fact]
	public void EveryIntervalTheLevelShrinksAndReachesBothGenerators() {
		Load("gamescene");
		var gc = Game;
		// Load's one frame already leaves one 0.95 step applied to the starting 3, giving 2.85.
		Assert.Equal(3 * 0.95f, Private(gc, "Level"), 0.0001f);
		Host.Run(8.6f);
		// The 8.6 seconds must bring exactly one more step, 3 × 0.95 × 0.95 = 2.7075. The enemy
		// generator's create timer takes this value, and the pickup generator's rate is one step
		// further at 2.572125.
		float level = 3 * 0.95f * 0.95f;
		Assert.Equal(level, Private(gc, "Level"), 0.0001f);
		Assert.Equal(level, Private(gc.GetComponent<EnemyGenerator>(), "timer_Create"), 0.0001f);
		Assert.Equal(level * 0.95f, Private(gc.GetComponent<PickupGenerator>(), "GenerationRate"), 0.0001f);
	}

	[Fact]
	public void EnemiesEnterAtTheRightOnAnEdgeAndMoveLeft() {
		Load("gamescene");
		var e = Enemy();
		// An entering enemy is expected at x ≈ 8.333 × 0.8 = 6.666 and at y = +5 or −5, named
		// Enemy1 through Enemy34.
		Assert.Equal(8.333f * 0.8f, e.transform.position.x, 0.02f);
		Assert.Equal(5, System.Math.Abs(e.transform.position.y), 0.001f);
		Assert.Matches("^Enemy([1-9]|[12][0-9]|3[0-4])$", e.name);
		Host.Run(1);
		// After one second the enemy must have moved left by OldSpeed, so OldSpeed is in units per
		// second.
		Assert.Equal(8.333f * 0.8f - e.GetComponent<EnemySpeedController>().OldSpeed, e.transform.position.x, 0.02f);
	}

	[Fact]
	public void PickupsAppearAheadOfThePlayerAndAShotCollectsThem() {
		Load("gamescene");
		GameObject p = null;
		while (p == null) {
			Host.Frame();
			p = Host.Objects.FirstOrDefault(g => g.GetComponent<PickupController>() != null);
		}
		// x must lie between −4.5 (1.5 right of the ship's −6) and 7.833, and y within ±1.5.
		Assert.InRange(p.transform.position.x, -6 + 1.5f, 8.333f - 0.5f);
		Assert.InRange(p.transform.position.y, -1.5f, 1.5f);
		var pickup = p.GetComponent<PickupController>();
		// The counter is looked up by reflection as the public field Ammo_ plus the pickup's
		// Pickup value, so the two names must match.
		var counter = typeof(GameController).GetField("Ammo_" + pickup.Pickup);
		int before = (int)counter.GetValue(Game);
		// PixelY turns the pickup's world height into a screen y, aiming the shot at its row. For
		// example, height 0 gives half of Screen.height.
		Host.Touch(100, PixelY(p.transform.position.y));
		Host.Release();
		// The shot gets up to 90 frames to reach the pickup, and the loop ends early once the
		// pickup compares equal to null.
		for (int i = 0; i < 90 && p != null; i++) {
			Host.Frame();
		}
		Assert.True(p == null);
		Assert.Equal(before + pickup.IncrementBy, (int)counter.GetValue(Game));
		Assert.Empty(Tagged("PlayerShoot"));
		Assert.NotNull(GameObject.Find("CollectedFX"));
	}

	[Fact]
	public void ATouchMovesTheShipToItsHeightAndFiresTheSelectedWeapon() {
		Load("gamescene");
		// By PixelY's formula on a 480-pixel-high screen, pixel 400 is world y 10/3: (10/3 ÷ 5 +
		// 1) ÷ 2 × 480 = 400.
		Host.Touch(100, 400);
		var player = GameObject.Find("Player");
		Assert.Equal(-6, player.transform.position.x);
		Assert.Equal(10 / 3f, player.transform.position.y, 0.001f);
		Assert.Single(Tagged("PlayerShoot"));
		Assert.True(Shown("FX"));
		Host.Run(0.6f);
		// Holding the touch for 0.6 seconds adds two shots to the first, three in all.
		Assert.Equal(3, Tagged("PlayerShoot").Length);
		Host.Release();
		Host.Click("Mode3");
		Host.Touch(100, 400);
		// With Mode3 held for 0.4 seconds, one of its 10 charges is spent.
		Host.Run(0.4f);
		Assert.Equal("9", Get<Text>("Text_W3").text);
		Host.Release();
		Host.Run(0.2f);
		Assert.False(Shown("FX"));
	}

	[Fact]
	public void WeaponTogglesAreExclusiveAndAnEmptyWeaponFallsBackToTheFirst() {
		Load("gamescene");
		Host.Click("Mode2");
		// Selecting Mode2 turns the other two toggles off and shows only its Fast marker.
		Assert.Equal(new[] { false, true, false }, new[] { "Mode1", "Mode2", "Mode3" }.Select(n => Get<Toggle>(n).isOn));
		Assert.Equal(PlayerController.SHOOTMODE.MODE2, PlayerController.PlayerInstance.ShootMode);
		Assert.True(Shown("Fast") && !Shown("Single") && !Shown("Cannon"));
		Host.Click("Mode2");
		Assert.True(Get<Toggle>("Mode2").isOn);
		Host.Click("Mode3");
		Host.Touch(100, 400);
		// Holding for 5.5 seconds drains all 10 Mode3 charges. At zero its toggle is disabled and
		// selection falls back to Mode1.
		Host.Run(5.5f);
		Host.Release();
		Assert.Equal("0", Get<Text>("Text_W3").text);
		Assert.False(Get<Toggle>("Mode3").interactable);
		Assert.True(Get<Toggle>("Mode1").isOn && !Get<Toggle>("Mode3").isOn);
		Assert.Equal(PlayerController.SHOOTMODE.MODE1, PlayerController.PlayerInstance.ShootMode);
		Assert.True(Shown("Single") && !Shown("Cannon"));
		Game.IncAmmo_W3(5);
		Assert.True(Get<Toggle>("Mode3").interactable);
	}

	[Fact]
	public void PauseStopsTimeShowsTheTextAndPausesTheMusic() {
		Load("gamescene");
		Host.Click("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("TextPause"));
		Assert.Equal(1, Printed("music: Pause"));
		Host.Click("Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("TextPause"));
		// Printed counts substrings, so 2 covers the play from Load's frame plus the one on
		// unpausing.
		Assert.Equal(2, Printed("music: Play"));
	}

	[Fact]
	public void TheExitDialogPausesWithoutTheTextAndExitOkGoesToTheMenu() {
		File.Delete("PlayerPrefs.txt");
		Load("gamescene");
		Host.Key(KeyCode.Escape);
		Assert.True(Shown("DialogExit"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("TextPause"));
		// While the dialog is open, time stops without the pause text and the Pause toggle is
		// disabled.
		Assert.False(Get<Toggle>("Pause").interactable);
		Host.Click("ExitNo");
		Assert.False(Shown("DialogExit"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<Toggle>("Pause").interactable);
		// The Menu button opens the same dialog, and Escape closes it again.
		Host.Click("Menu");
		Host.Key(KeyCode.Escape);
		Assert.False(Shown("DialogExit"));
		Game.IncScore(300);
		Host.Click("Menu");
		Host.Click("ExitOk");
		Assert.Equal("menu", Host.scene);
		Assert.Equal(300, PlayerPrefs.GetInt("highscore"));
	}

	[Fact]
	public void ASuperWeaponPutsItsTargetAtTheButtonSpendsAChargeAndStopsTime() {
		Load("gamescene");
		Host.Click("SW2");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("1", Get<Text>("Text_SW2").text);
		var mine = GameObject.Find("Mine");
		Assert.Equal(GameObject.Find("SW2").transform.position.y, mine.transform.position.y);
		// The second press spends the last of the 2 charges, which leaves the button disabled.
		Host.Click("SW2");
		Assert.False(Get<Button>("SW2").interactable);
		// Pausing and unpausing brings the time scale back to 1 after a placement.
		Host.Click("Pause");
		Host.Click("Pause");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheBombsExplosionsGoOffInTurnAndHitEachEnemyOnce() {
		Load("gamescene");
		// Energy 1000 keeps the enemy alive, so each hit can be read off its energy.
		var e = Enemy(1000);
		Host.Click("SW1");
		e.transform.position = GameObject.Find("Explosion1").transform.position;
		Clear();
		Host.Click("Pause");
		Host.Click("Pause");
		Host.Run(0.2f);
		// One 100-point hit leaves 900. After 0.2 seconds only one of the four explosions is
		// showing.
		Assert.Equal(900, e.GetComponent<EnergyController>().Energy);
		Assert.Equal(1, Printed("AudioSource explosion"));
		Assert.Equal(1, Explosions.Count(Shown));
		Host.Run(0.6f);
		Assert.Equal(4, Explosions.Count(Shown));
		Assert.Equal(4, Printed("AudioSource explosion"));
	}

	static readonly string[] Explosions = { "Explosion1", "Explosion2", "Explosion3", "Explosion4" };

	[Fact]
	public void AnEnemyTouchingTheMineSetsOffItsExplosion() {
		Load("gamescene");
		var e = Enemy(1000);
		Host.Click("SW2");
		// The enemy is put on the mine before time restarts, so the mine goes off in the frames
		// that follow unpausing.
		e.transform.position = GameObject.Find("Mine").transform.position;
		Clear();
		Host.Click("Pause");
		Host.Click("Pause");
		Assert.Null(GameObject.Find("Mine"));
		Assert.NotNull(GameObject.Find("MineExplosion"));
		Assert.Equal(2, Printed("AudioSource explosion"));
		Assert.Equal(900, e.GetComponent<EnergyController>().Energy);
	}

	[Fact]
	public void TheOilSlickSlowsEnemiesInsideFadesAndGoes() {
		Load("gamescene");
		var e = Enemy();
		var speed = e.GetComponent<EnemySpeedController>();
		Host.Click("SW3");
		var oil = GameObject.Find("Oil");
		e.transform.position = oil.transform.position;
		Host.Click("Pause");
		Host.Click("Pause");
		float x = e.transform.position.x;
		Host.Run(1);
		Assert.Equal(x - speed.NewSpeed, e.transform.position.x, 0.02f);
		// The enemy is moved to the origin, outside the slick, and one frame is stepped before its
		// speed is measured again.
		e.transform.position = new Vector3(0, 0, 0);
		Host.Frame();
		x = e.transform.position.x;
		Host.Run(1);
		Assert.Equal(x - speed.OldSpeed, e.transform.position.x, 0.02f);
		Host.Run(5);
		// About seven seconds after unpausing, the slick's alpha should be 1 − 0.25 × 2 = 0.5,
		// within 0.05.
		Assert.Equal(1 - 0.25f * 2, oil.GetComponent<SpriteRenderer>().color.a, 0.05f);
		Host.Run(2.1f);
		Assert.True(oil == null);
	}

	[Fact]
	public void ApplyDamageLowersEnergyAndAtZeroAnEnemyScoresAndGoes() {
		Load("gamescene");
		var player = GameObject.Find("Player");
		// Energy 100 drops to 70, and the bar's x scale follows as 70 / 100 = 0.7.
		player.SendMessage("ApplyDamage", 30f);
		Assert.Equal(70, player.GetComponent<EnergyController>().Energy);
		Assert.Equal(0.7f, GameObject.Find("EnergyBar").transform.localScale.x, 0.0001f);
		var e = Enemy();
		int points = e.GetComponent<Score>().ScoreValue;
		e.SendMessage("ApplyDamage", 100f);
		e.SendMessage("ApplyDamage", 100f);
		Host.Run(0.05f);
		Assert.True(e == null);
		// The score text is 8 digits with zero padding; for example, 150 points show as 00000150.
		Assert.Equal(points.ToString("00000000"), Get<Text>("Score").text);
		var goal = GameObject.Find("Goal");
		goal.SendMessage("ApplyDamage", 1000f);
		// The destroyed base must still exist 0.7 seconds later and be gone by 0.8 seconds.
		Host.Run(0.7f);
		Assert.False(goal == null);
		Host.Run(0.1f);
		Assert.True(goal == null);
	}

	[Fact]
	public void TheBaseLosesABarrierPieceAndFadesAtEachThreshold() {
		Load("gamescene");
		var goal = GameObject.Find("Goal");
		var baseSprite = Get<SpriteRenderer>("Base");
		goal.SendMessage("ApplyDamage", 60f);
		Host.Run(0.05f);
		Assert.Null(GameObject.Find("Goal1"));
		Assert.Equal(0.95f, baseSprite.color.a);
		// The remaining 940 brings the damage to 1000. The base goes within 2 seconds, and the
		// game-over dialog follows within the next second.
		goal.SendMessage("ApplyDamage", 940f);
		Host.Run(2);
		Assert.Null(GameObject.Find("Goal"));
		Assert.False(Shown("DialogGameOver"));
		Host.Run(1);
		Assert.True(Shown("DialogGameOver"));
	}

	[Fact]
	public void ThePlayerDestroyedAtZeroEnergyBringsGameOverTwoSecondsLater() {
		Load("gamescene");
		GameObject.Find("Player").SendMessage("ApplyDamage", 100f);
		Host.Run(1.9f);
		Assert.Null(GameObject.Find("Player"));
		Assert.False(Shown("DialogGameOver"));
		// The dialog must appear between 1.9 and 2.1 seconds after the player's death.
		Host.Run(0.2f);
		Assert.True(Shown("DialogGameOver"));
	}

	[Fact]
	public void GameOverShowsItsDialogSavesTheHighScoreAndStopsThePlay() {
		File.Delete("PlayerPrefs.txt");
		Load("gamescene");
		Game.IncScore(500);
		GameObject.Find("Goal").SendMessage("ApplyDamage", 1000f);
		Host.Run(3);
		Assert.True(Shown("DialogGameOver"));
		Assert.False(Get<Toggle>("Pause").interactable || Get<Button>("Menu").interactable);
		Assert.Equal(500, PlayerPrefs.GetInt("highscore"));
		Assert.True(Get<Text>("NewHighScore").enabled);
		Assert.Equal(1, Printed("game over: Play"));
		Host.Touch(100, 400);
		Host.Run(5);
		Host.Release();
		Assert.Equal(0, GameObject.Find("Player").transform.position.y);
		// Newly entered enemies stand near x 6.67, so no enemy may be found right of x 5.
		Assert.DoesNotContain(Tagged("Enemy"), g => g.transform.position.x > 5);
		Host.Click("GameOverOk");
		Assert.Equal("menu", Host.scene);
	}

	[Fact]
	public void ShotsAndEnemiesLeavingTheViewAreRemoved() {
		Load("gamescene");
		var e = Enemy();
		e.transform.position = new Vector3(-8.8f, 0, 0);
		// Pixel 240 is half of a 480-pixel-high screen, which is world height 0.
		Host.Touch(100, 240);
		Host.Release();
		Assert.NotEmpty(Tagged("PlayerShoot"));
		Host.Run(1.5f);
		Assert.Empty(Tagged("PlayerShoot"));
		Assert.True(e == null);
	}

	[Fact]
	public void TheBaseIsPlacedAtTheLeftEdgeVerticallyCentred() {
		Load("gamescene");
		var p = GameObject.Find("Goal").transform.position;
		// −8.333 is the left edge, mirroring the 8.333 right edge used for enemy entry.
		Assert.Equal(-8.333f, p.x, 0.001f);
		Assert.Equal(0, p.y);
	}
}

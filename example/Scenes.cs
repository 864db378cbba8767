/*
 * Builds the "menu" and "gamescene" scenes as registered builder delegates and plays them from
 * console commands, printing a status line after each command. Main queues "menu", and the first
 * Host.Frame swaps it in. After that, each command runs one or more frames through Host before
 * Status reads the live objects. The builders wire components through direct fields and through
 * Set, which finds fields by names built from numbers, so those names must exist as public fields.
 * Objects made with Prefab leave the scene and are only copied by Instantiate.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part, as Unity's player and the scene files would do it: builds the scenes "menu" and "gamescene"
/// in code with blank art, then plays them from typed commands and prints what the screen would show.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Enemies sit on layer 8; OilController and the explosions get it as the mask 1 &lt;&lt; 8 =
	/// 256, which OverlapCircleAll tests against 1 &lt;&lt; g.layer.
	/// </summary>
	public const int EnemyLayer = 8;

	const string Usage = "commands: click NAME | touch X Y | release | key escape | wait SECONDS";

	public static void Register() {
		Host.Register("menu", BuildMenu);
		Host.Register("gamescene", BuildGame);
	}

	static void Main() {
		// The invariant culture makes Time.timeScale and the "0.00" numbers print with a dot
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Register();
		SceneManager.LoadScene("menu");
		// LoadScene only sets Host.pending; this frame runs Swap, which builds the menu. Without
		// it, Status would find no "UI" object.
		Host.Frame();
		Console.WriteLine(Usage);
		Console.WriteLine(Status());
		string line;
		// Stops when Application.Quit has set Host.quit or when input ends.
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Holds the words after the command as numbers, with NaN for any that fail to parse;
			// "touch 400 x" gives [400, NaN] and is refused.
			var n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
			if (w.Length == 2 && w[0] == "click") {
				// An unknown or inactive name clicks nothing but still runs a frame.
				Host.Click(w[1]);
			} else if (w.Length == 3 && w[0] == "touch" && !n.Any(float.IsNaN)) {
				Host.Touch(n[0], n[1]);
			} else if (w.Length == 1 && w[0] == "release") {
				Host.Release();
			} else if (w.Length == 2 && w[0] == "key" && w[1] == "escape") {
				Host.Key(KeyCode.Escape);
			} else if (w.Length == 2 && w[0] == "wait" && n[0] >= 0) {
				// Run rounds seconds × 60 with at least one frame: "wait 0.5" runs 30 frames, and
				// "wait 0" runs 1.
				Host.Run(n[0]);
			} else {
				Console.WriteLine(Usage);
				// An unrecognised command runs no frame and prints no status.
				continue;
			}
			if (!Host.quit) {
				Console.WriteLine(Status());
			}
		}
	}

	/// <summary>
	/// One line: scene, time scale, texts, weapon, what is shown, what is on screen, player, goal, music.
	/// </summary>
	public static string Status() {
		string s = "[" + Host.scene + "] timeScale " + Time.timeScale;
		// The game fields are read only when Instance is not null; the menu scene builds no
		// GameController.
		var gc = GameController.Instance;
		if (gc != null) {
			var ui = gc.UIGameAction.GetComponent<UIGameActions>();
			s += " | score " + gc.ScoreText.text + " high " + gc.HiScoreText.text + " | W2 " + gc.Text_W2.text + " W3 " + gc.Text_W3.text
				+ " SW " + gc.Text_SW1.text + " " + gc.Text_SW2.text + " " + gc.Text_SW3.text + " " + gc.Text_SW4.text
				+ " | weapon " + (ui.Mode1.isOn ? 1 : ui.Mode2.isOn ? 2 : 3);
		}
		// Find sees only active objects, so dialogs switched off with SetActive(false) are not
		// listed.
		var shown = new[] { "TextPause", "DialogExit", "DialogGameOver" }.Where(d => GameObject.Find(d) != null).ToList();
		// NewHighScore stays active with its Text disabled, so its enabled flag is checked; ==
		// true also covers a missing object.
		if (GameObject.Find("NewHighScore")?.GetComponent<Text>().enabled == true) {
			shown.Add("NewHighScore");
		}
		s += " | shown: " + (shown.Count > 0 ? string.Join(" ", shown) : "-");
		if (gc != null) {
			// Objects holds only active scene objects, so the prefabs are not counted; only their
			// copies are.
			var objects = Host.Objects.ToList();
			var pickups = objects.Select(g => g.GetComponent<PickupController>()).Where(p => p != null).ToList();
			s += " | enemies " + objects.Count(g => g.CompareTag("Enemy")) + " pickups " + pickups.Count
				+ string.Concat(pickups.Select(p => " (" + p.Pickup + " y " + p.transform.position.y.ToString("0.00") + ")"))
				+ " shots " + objects.Count(g => g.CompareTag("PlayerShoot"));
			var player = GameObject.Find("Player");
			var goal = GameObject.Find("Goal");
			s += player != null ? " | player y " + player.transform.position.y.ToString("0.00") + " energy " + player.GetComponent<EnergyController>().Energy : " | player gone";
			s += goal != null ? " | goal energy " + goal.GetComponent<EnergyController>().Energy : " | goal gone";
		}
		// In both builders Sounds adds "music" last, so the last AudioSource on UI is the music.
		return s + " | music " + (GameObject.Find("UI").GetComponents<AudioSource>().Last().isPlaying ? "playing" : "off");
	}

	static void BuildMenu() {
		var ui = Make("UI");
		Sounds(ui, "click", "dialog open", "dialog close", "music");
		var menu = ui.AddComponent<UIMenuActions>();
		menu.SoundButton = MakeToggle("Sound", ui, menu.onClickSound);
		menu.MusicButton = MakeToggle("Music", ui, menu.onClickMusic);
		MakeButton("Play", ui, menu.onClickPlay);
		MakeButton("Exit", ui, menu.onClickExit);
		menu.DialogExit = Make("DialogExit", ui);
		MakeButton("ExitOk", menu.DialogExit, menu.onAreYouSureOkBtn);
		MakeButton("ExitNo", menu.DialogExit, menu.onAreYouSureNoBtn);
		// Swap awakes only active objects, so the dialog's behaviours wake when SetActive(true)
		// later runs outside building.
		menu.DialogExit.SetActive(false);
	}

	static void BuildGame() {
		var ui = Make("UI");
		Sounds(ui, "click", "dialog open", "dialog close", "game over", "music");
		var act = ui.AddComponent<UIGameActions>();
		var control = Make("GameController");
		var gc = control.AddComponent<GameController>();
		var enemies = control.AddComponent<EnemyGenerator>();
		var pickups = control.AddComponent<PickupGenerator>();
		Sounds(control, "explosion 1", "explosion 2", "explosion 3", "explosion 4", "explosion 5");
		gc.UIGameAction = ui;
		gc.ScoreText = Label("Score", ui);
		gc.HiScoreText = Label("HighScore", ui);
		foreach (var n in new[] { "W2", "W3", "SW1", "SW2", "SW3", "SW4" }) {
			// Fills Text_W2 through Text_SW4 by reflection; a name with no matching public field
			// makes GetField return null and throws.
			Set(gc, "Text_" + n, Label("Text_" + n, ui));
		}

		// Mode1 starts on, matching the only weapon left active after the fire controllers are
		// built.
		act.Mode1 = MakeToggle("Mode1", ui, act.OnMode1, true);
		act.Mode2 = MakeToggle("Mode2", ui, act.OnMode2);
		act.Mode3 = MakeToggle("Mode3", ui, act.OnMode3);
		gc.Btn_W1 = act.Mode1.gameObject;
		gc.Btn_W2 = act.Mode2.gameObject;
		gc.Btn_W3 = act.Mode3.gameObject;
		act.PauseButton = MakeToggle("Pause", ui, act.onClickPause);
		act.SoundButton = MakeToggle("Sound", ui, act.onClickSound);
		act.MusicButton = MakeToggle("Music", ui, act.onClickMusic);
		act.MenuButton = MakeButton("Menu", ui, act.onClickMenu);
		for (int i = 1; i <= 4; i++) {
			// Binds OnSuperWeapon1..4 by name and stacks the buttons at x 7.8 with y = 5 − 2i: 3,
			// 1, −1, −3.
			var sw = MakeButton("SW" + i, ui, (Action)Delegate.CreateDelegate(typeof(Action), act, "OnSuperWeapon" + i), 7.8f, 5 - 2 * i).gameObject;
			Set(act, "SuperWeapon" + i, sw);
			Set(gc, "Btn_SW" + i, sw);
		}
		act.Super1Target = Bomb("Bomb");
		act.Super2Target = Prefab("Mine", 0.5f);
		act.Super2Target.AddComponent<MineController>().Explosion = Blast(Prefab("MineExplosion"));
		act.Super3Target = Prefab("Oil", 0.8f);
		act.Super3Target.AddComponent<OilController>().EnemyLayer = 1 << EnemyLayer;
		act.Super4Target = Bomb("Bomb2");
		act.TextPause = Label("TextPause", ui).gameObject;
		act.TextPause.SetActive(false);
		act.DialogExit = Make("DialogExit", ui);
		MakeButton("ExitOk", act.DialogExit, act.onAreYouSureOkBtn);
		MakeButton("ExitNo", act.DialogExit, act.onAreYouSureNoBtn);
		act.DialogExit.SetActive(false);
		act.DialogGameOver = Make("DialogGameOver", ui);
		MakeButton("GameOverOk", act.DialogGameOver, act.onGameOverOkBtn);
		act.DialogGameOver.SetActive(false);
		act.NewHighScore = Label("NewHighScore", ui);
		act.NewHighScore.enabled = false;

		var player = Make("Player", null, -6, 0);
		var pc = player.AddComponent<PlayerController>();
		Energy(player, 100, true);
		player.AddComponent<Collider2D>().radius = 0.5f;
		var shot = Prefab("Shot", 0.2f);
		shot.tag = "PlayerShoot";
		shot.AddComponent<OuterLimitsController>();
		// Physics2D.Step moves the copies 12 / 60 = 0.2 units a frame at timeScale 1.
		shot.AddComponent<Rigidbody2D>().velocity = new Vector2(12, 0);
		// The chained assignment gives one weapon object to three fields.
		pc.PlayerSingle = pc.SimpleFire = act.Mode1Weapon = Weapon("Single", player, shot, FireController.SHOOTTYPE.SIMPLE, 1, 0.25f);
		pc.PlayerFast = pc.RapidFire = act.Mode2Weapon = Weapon("Fast", player, shot, FireController.SHOOTTYPE.SIMPLETRIPLE, 3, 0.1f);
		pc.PlayerCannon = pc.CannonFire = act.Mode3Weapon = Weapon("Cannon", player, shot, FireController.SHOOTTYPE.CANNON, 1, 0.5f);
		pc.PlayerFast.SetActive(false);
		pc.PlayerCannon.SetActive(false);
		pickups.Player = player;

		var goal = Make("Goal");
		goal.tag = "Goal";
		goal.AddComponent<Test>();
		var gl = goal.AddComponent<GoalController>();
		Energy(goal, 1000, true);
		gl.Base = Make("Base", goal);
		gl.Base.AddComponent<SpriteRenderer>();
		// Runs to 6 for the six Exp points, while the pieces stop at Goal5. Pieces sit 0.5 right
		// at y 2 down to −2, and the Exp points sit 0.2 right at y 2.5 down to −2.5.
		for (int i = 1; i <= 6; i++) {
			if (i <= 5) {
				var piece = Make("Goal" + i, goal, 0.5f, 3 - i);
				piece.AddComponent<SpriteRenderer>();
				piece.AddComponent<Destruction>().enabled = false;
				Set(gl, "Goal" + i, piece);
			}
			Set(gl, "Exp" + i, Make("Exp" + i, goal, 0.2f, 3.5f - i).transform);
		}
		gl.FXTotalDestruction = Prefab("FXTotalDestruction");
		gl.FXTotalDestruction.AddComponent<ParticleSystem>();

		var collected = Prefab("CollectedFX");
		collected.AddComponent<ParticleSystem>();
		int[] increments = { 50, 5, 1, 1, 1, 1 };
		for (int i = 1; i <= 6; i++) {
			var p = Prefab("Pickup" + i, 0.4f).AddComponent<PickupController>();
			// Pickup i takes enum value i − 1, with the increment at the same index: Pickup1 gets
			// value 0 and 50.
			p.Pickup = (PickupController.PICKUP)(i - 1);
			p.IncrementBy = increments[i - 1];
			p.CollectedFX = collected;
			Set(pickups, "Pickup" + i, p.gameObject);
		}
		for (int i = 1; i <= 34; i++) {
			var e = Prefab("Enemy" + i, 0.5f);
			e.tag = "Enemy";
			e.layer = EnemyLayer;
			// i % 3 gives 150, 200 or 100 for energy and score; i = 4 gives 150. Speed 1 + 0.25 ×
			// (i % 5) gives 2 for i = 4, which slows to about 0.67.
			Energy(e, 100 + 50 * (i % 3), false);
			e.AddComponent<Score>().ScoreValue = 100 + 50 * (i % 3);
			var speed = e.AddComponent<EnemySpeedController>();
			speed.OldSpeed = 1 + 0.25f * (i % 5);
			speed.NewSpeed = speed.OldSpeed / 3;
			e.AddComponent<OuterLimitsController>();
			Set(enemies, "Enemy" + i, e);
		}
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		// The constructor has added g to the roots; the parent setter moves it, and x, y become an
		// offset from the parent's position.
		g.transform.position = (parent != null ? parent.transform.position : Vector3.zero) + new Vector3(x, y, 0);
		return g;
	}

	/// <summary>A prefab with blank art, and a collider where radius is given.</summary>
	static GameObject Prefab(string name, float radius = 0) {
		// Host.Prefab drops it from the roots, so it is never updated or found. Its children come
		// along when it is copied.
		var g = Host.Prefab(Make(name));
		g.AddComponent<SpriteRenderer>();
		if (radius > 0) {
			g.AddComponent<Collider2D>().radius = radius;
		}
		return g;
	}

	static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

	static void Sounds(GameObject g, params string[] clips) {
		foreach (var clip in clips) {
			// One AudioSource per clip, in argument order; Status relies on that order.
			g.AddComponent<AudioSource>().clip = clip;
		}
	}

	static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	static Toggle MakeToggle(string name, GameObject parent, Action handler, bool on = false) {
		var t = Make(name, parent).AddComponent<Toggle>();
		t.isOn = on;
		// The handler ignores the new value, so it must read the toggle itself.
		t.onValueChanged = value => handler();
		return t;
	}

	static Button MakeButton(string name, GameObject parent, Action handler, float x = 0, float y = 0) {
		var b = Make(name, parent, x, y).AddComponent<Button>();
		b.onClick = handler;
		return b;
	}

	/// <summary>Disabled Destruction, and an energy bar whose full value is the starting energy.</summary>
	static void Energy(GameObject g, float energy, bool bar) {
		var e = g.AddComponent<EnergyController>();
		e._Energy = energy;
		g.AddComponent<Destruction>().enabled = false;
		if (bar) {
			e.EnergyBarFront = Make("EnergyBar", g, 0, 0.8f);
			e.EnergyBarFront.AddComponent<SpriteRenderer>();
			// MaxValue equals the starting energy, so a full bar has x scale 1; a goal at 500 of
			// 1000 shows 0.5.
			e.EnergyBarFront.AddComponent<EnergyBarController>().MaxValue = energy;
		}
	}

	/// <summary>A weapon of the player: guns FireControllers sharing one FX, each with its own muzzle.</summary>
	static GameObject Weapon(string name, GameObject player, GameObject shot, FireController.SHOOTTYPE type, int guns, float fireRate) {
		var w = Make(name, player);
		var fx = Make("FX", w, 0.6f, 0);
		fx.AddComponent<ParticleSystem>();
		fx.SetActive(false);
		for (int i = 0; i < guns; i++) {
			var f = w.AddComponent<FireController>();
			f.ShootType = type;
			f.projectile = shot;
			f.FX = fx;
			f.FireRate = fireRate;
			f.StartIn = 0.5f;
			// guns / 2 is integer division: three guns sit at y −0.3, 0 and 0.3, and one gun sits
			// at 0.
			f.muzzle = Make("Muzzle" + i, w, 0.6f, (i - guns / 2) * 0.3f);
		}
		return w;
	}

	/// <summary>A bomb: SW1 with four inactive explosions spreading left of it.</summary>
	static GameObject Bomb(string name) {
		var bomb = Prefab(name);
		var sw = bomb.AddComponent<SW1>();
		for (int i = 1; i <= 4; i++) {
			// The explosions sit at x −1.5, −3, −4.5 and −6 from the bomb.
			var x = Blast(Make("Explosion" + i, bomb, -1.5f * i, 0));
			x.SetActive(false);
			Set(sw, "Explosion" + i, x);
		}
		return bomb;
	}

	static GameObject Blast(GameObject g) {
		var e = g.AddComponent<SW1Explosion>();
		e.EnemyLayer = 1 << EnemyLayer;
		e.DamageRadius = 1.5f;
		g.AddComponent<ParticleSystem>();
		return g;
	}
}

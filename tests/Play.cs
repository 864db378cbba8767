using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The game keeps statics, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scenes as the example builds them and reads what they show; what the stand-ins print lands in Out.
/// </summary>
static class Play {

	public static StringWriter Out = new StringWriter();

	public static GameController Game => GameController.Instance;

	public static void Load(string scene, bool sound = true, bool music = true) {
		Console.SetOut(Out);
		Host.Release();
		GameController.SOUND = sound;
		GameController.MUSIC = music;
		GameController.interstitial = null;
		Host.quit = false;
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Out.GetStringBuilder().Clear();
		Host.Frame();
	}

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static bool Shown(string name) => GameObject.Find(name) != null;

	public static int Printed(string line) => Out.ToString().Split(line).Length - 1;

	public static void Clear() => Out.GetStringBuilder().Clear();

	public static GameObject[] Tagged(string tag) => Host.Objects.Where(g => g.CompareTag(tag)).ToArray();

	/// <summary>Runs until an enemy is on screen and returns it, with its energy raised to energy.</summary>
	public static GameObject Enemy(float energy = 100) {
		while (Tagged("Enemy").Length == 0) {
			Host.Frame();
		}
		var e = Tagged("Enemy")[0];
		e.GetComponent<EnergyController>()._Energy = energy;
		return e;
	}

	/// <summary>A private float of a script, for what the screen does not show.</summary>
	public static float Private(object target, string field) => (float)target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);

	/// <summary>The pixel at a world height, for touch.</summary>
	public static float PixelY(float y) => (y / 5 + 1) / 2 * Screen.height;
}

// Stand-in for the Unity engine, written for this project: the host side that Unity's player would be.
// The example and the tests register scene builders, load scenes, step frames and feed input through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float time, rate;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<GameObject> destroying = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool building;
		internal static string pending;
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The scene loaded last.</summary>
		public static string scene;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		public static void Register(string name, Action builder) => builders[name] = builder;

		/// <summary>
		/// Takes a built object out of the scene: it is never updated nor found, only copied by Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject go) {
			roots.Remove(go);
			return go;
		}

		/// <summary>Every active object of the scene, parents before children.</summary>
		public static IEnumerable<GameObject> Objects => All().Where(g => g.activeInHierarchy);

		static List<GameObject> All() {
			var list = new List<GameObject>();
			foreach (var r in roots.ToList()) {
				Walk(r, list);
			}
			return list;
		}

		static void Walk(GameObject g, List<GameObject> list) {
			list.Add(g);
			foreach (var c in g.transform.children.ToList()) {
				Walk(c.gameObject, list);
			}
		}

		internal static void Call(MonoBehaviour m, string name, object value = null) {
			if (!methods.TryGetValue((m.GetType(), name), out var method)) {
				method = methods[(m.GetType(), name)] = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			method?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		/// <summary>
		/// Awake on the enabled behaviours of the active objects under go that have not had it.
		/// </summary>
		internal static void Awake(GameObject go) {
			var tree = new List<GameObject>();
			Walk(go, tree);
			foreach (var m in tree.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())) {
				if (m.enabled) {
					Wake(m);
				}
			}
		}

		static void Wake(MonoBehaviour m) {
			if (!m.awoken) {
				m.awoken = true;
				Call(m, "Awake");
			}
		}

		/// <summary>
		/// One frame of 1/60 s: a pending scene load, Start, Update, due invokes, physics, then destruction.
		/// </summary>
		public static void Frame() {
			if (pending != null) {
				Swap();
			}
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			var objects = Objects.ToList();
			var behaviours = objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
			foreach (var m in behaviours.Where(m => m.enabled && !m.started && Live(m))) {
				Wake(m);
				m.started = true;
				Call(m, "Start");
			}
			foreach (var m in behaviours.Where(m => m.enabled && m.started && Live(m))) {
				Call(m, "Update");
			}
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
				if (invokes.Contains(i) && !i.target.gameObject.destroyed) {
					if (i.rate > 0) {
						i.time += i.rate;
					} else {
						invokes.Remove(i);
					}
					Call(i.target, i.method);
				}
			}
			Physics2D.Step(objects);
			var dying = destroying.ToList();
			destroying.Clear();
			dying.ForEach(Kill);
			Input.EndFrame();
		}

		static bool Live(MonoBehaviour m) => !m.gameObject.destroyed && m.gameObject.activeInHierarchy;

		/// <summary>Frames of 1/60 s for that many seconds, one at the least.</summary>
		public static void Run(float seconds) {
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60)); i++) {
				Frame();
			}
		}

		/// <summary>Finger down or moved, at a pixel; held until Release. Runs one frame.</summary>
		public static void Touch(float x, float y) {
			Input.phase = !Input.touching ? TouchPhase.Began : Input.touch.x != x || Input.touch.y != y ? TouchPhase.Moved : TouchPhase.Stationary;
			Input.touching = true;
			Input.touch = new Vector2(x, y);
			Frame();
		}

		/// <summary>The frame after the release sees the touch Ended. Runs one frame.</summary>
		public static void Release() {
			if (Input.touching) {
				Input.phase = TouchPhase.Ended;
			}
			Frame();
		}

		/// <summary>The key is down for one frame. Runs that frame.</summary>
		public static void Key(KeyCode key) {
			Input.key = key;
			Frame();
		}

		/// <summary>
		/// Clicks the Button or Toggle on the active object of that name, if it is interactable: a toggle flips, a button
		/// fires onClick. Runs one frame.
		/// </summary>
		public static void Click(string name) {
			var go = GameObject.Find(name);
			var toggle = go?.GetComponent<UI.Toggle>();
			var button = go?.GetComponent<UI.Button>();
			if (toggle != null && toggle.interactable) {
				toggle.isOn = !toggle.isOn;
			}
			if (button != null && button.interactable) {
				button.onClick?.Invoke();
			}
			Frame();
		}

		static void Kill(GameObject g) {
			if (g.destroyed) {
				return;
			}
			var tree = new List<GameObject>();
			Walk(g, tree);
			foreach (var m in tree.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => m.awoken)) {
				Call(m, "OnDestroy");
			}
			tree.ForEach(o => o.destroyed = true);
			if (g.transform.parentTransform is null) {
				roots.Remove(g);
			} else {
				g.transform.parentTransform.children.Remove(g.transform);
			}
			invokes.RemoveAll(i => i.target.gameObject.destroyed);
		}

		/// <summary>
		/// Before the next frame: the current scene's objects are destroyed and the builder of the new one builds it.
		/// </summary>
		static void Swap() {
			foreach (var r in roots.ToList()) {
				Kill(r);
			}
			destroying.Clear();
			invokes.Clear();
			scene = pending;
			pending = null;
			building = true;
			builders[scene]();
			building = false;
			foreach (var r in roots.ToList()) {
				Awake(r);
			}
			Console.WriteLine("Scene \"" + scene + "\" loaded");
		}
	}
}

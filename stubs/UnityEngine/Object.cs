// Stand-in for the Unity engine, written for this project from how src/, the example and the tests call it:
// objects, components, copying and destroying. Not Unity's code; the frame loop is in Host.cs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		internal bool destroyed;

		internal virtual bool Gone => destroyed;

		static bool IsNull(Object o) => o is null || o.Gone;

		// A destroyed object compares equal to null, as the scripts expect.
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Copies original with its children into the scene; fields that point inside the original point at the copy's own parts.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (var part in map.Values.OfType<Component>()) {
				for (var t = part.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(part) is Object value && map.TryGetValue(value, out var own)) {
							f.SetValue(part, own);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Awake(copy);
			return copy;
		}

		static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
			c.transform.parent = parent;
			c.transform.local = o.transform.local;
			c.transform.rotation = o.transform.rotation;
			c.transform.localScale = o.transform.localScale;
			map[o] = c;
			map[o.transform] = c.transform;
			foreach (var part in o.components.Where(k => k is not Transform)) {
				var k = (Component)part.MemberwiseClone();
				k.gameObject = c;
				if (k is MonoBehaviour m) {
					m.awoken = m.started = false;
				}
				c.components.Add(k);
				map[part] = k;
			}
			foreach (var child in o.transform.children.ToList()) {
				Copy(child.gameObject, c.transform, map);
			}
			return c;
		}

		/// <summary>
		/// Destroys a game object at the end of the frame, with its children.
		/// </summary>
		public static void Destroy(Object obj) {
			Host.destroying.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {

		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.roots.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
			if (value && !Host.building) {
				Host.Awake(this);
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public bool CompareTag(string t) => tag == t;

		/// <summary>
		/// Calls the method on each MonoBehaviour of this object that has it; an object without a receiver is skipped.
		/// </summary>
		public void SendMessage(string method, object value) {
			foreach (var m in GetComponents<MonoBehaviour>()) {
				Host.Call(m, method, value);
			}
		}

		/// <summary>
		/// The active object of that name in the scene, or null.
		/// </summary>
		public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name);
	}

	public class Component : Object {

		public GameObject gameObject;

		internal override bool Gone => gameObject.Gone;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);

		public void SendMessageUpwards(string method, object value) {
			for (var t = transform; t != null; t = t.parentTransform) {
				t.gameObject.SendMessage(method, value);
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool awoken, started;

		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);

		public void InvokeRepeating(string method, float time, float repeatRate) {
			Host.invokes.Add(new Host.Invocation { target = this, method = method, time = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() => Host.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
	}

	/// <summary>
	/// Children keep their offset from the parent, so they move with it; rotation and scale are not composed.
	/// </summary>
	public class Transform : Component {

		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 local;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				if (parentTransform is null) {
					Host.roots.Remove(gameObject);
				} else {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value is null) {
					Host.roots.Add(gameObject);
				} else {
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Vector3 position {
			get => parentTransform is null ? local : parentTransform.position + local;
			set => local = parentTransform is null ? value : value - parentTransform.position;
		}
	}
}

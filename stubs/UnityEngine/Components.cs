// Stand-in for the Unity engine, written for this project from how src/ and the example call it: 2D physics,
// rendering, sound and particles, with nothing drawn nor heard. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>A circle around its object's position.</summary>
	public class Collider2D : Component {
		public float radius = 0.5f;

		internal bool Touches(Vector2 point, float r) {
			float dx = transform.position.x - point.x, dy = transform.position.y - point.y;
			return dx * dx + dy * dy <= (radius + r) * (radius + r);
		}
	}

	/// <summary>Its velocity moves its object each frame.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public static class Physics2D {

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>Colliders of active objects on a layer of layerMask that overlap the circle.</summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
			Host.Objects.Where(g => (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.Touches(point, radius)).ToArray();

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter2D and OnTriggerExit2D to both objects of each pair of colliders that
		/// starts or stops overlapping. Nothing is sent when one of them was destroyed.
		/// </summary>
		internal static void Step(List<GameObject> objects) {
			foreach (var body in objects.SelectMany(g => g.GetComponents<Rigidbody2D>())) {
				body.transform.position += body.velocity * Time.deltaTime;
			}
			var colliders = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (colliders[i].Touches(colliders[j].transform.position, colliders[j].radius)) {
						now.Add((colliders[i], colliders[j]));
						now.Add((colliders[j], colliders[i]));
					}
				}
			}
			foreach (var (a, b) in now.Where(p => !touching.Contains(p))) {
				a.SendMessage("OnTriggerEnter2D", b);
			}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null)) {
				a.SendMessage("OnTriggerExit2D", b);
			}
			touching = now;
		}
	}

	public class Renderer : Component {
		/// <summary>While its object is within the camera's view, edges included, grown by half a unit.</summary>
		public bool isVisible => Math.Abs(transform.position.x) <= Camera.main.halfWidth + 0.5f && Math.Abs(transform.position.y) <= Camera.main.orthographicSize + 0.5f;
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>Plays nothing: prints each Play and Pause with the name the scene gives it.</summary>
	public class AudioSource : Component {
		public string clip;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Console.WriteLine("AudioSource " + clip + ": Play");
		}

		public void Pause() {
			isPlaying = false;
			Console.WriteLine("AudioSource " + clip + ": Pause");
		}
	}

	/// <summary>Stops by itself a tenth of a second of scaled time after Play.</summary>
	public class ParticleSystem : Component {
		float playedAt = float.NegativeInfinity;

		public void Play() => playedAt = Time.time;
		public bool isStopped => Time.time >= playedAt + 0.1f;
	}
}

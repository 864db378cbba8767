// Stand-in for the Unity engine, written for this project from how src/ and the example call it: values, time,
// input, screen and camera, settings, logging and scene loading. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero => new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>Only carried from one transform to another: rotations are not applied.</summary>
	public struct Quaternion { }

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct LayerMask {
		int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	/// <summary>deltaTime is the frame's 1/60 s times timeScale; time adds up deltaTime.</summary>
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public static class Random {
		static System.Random dice = new System.Random();

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) => dice.Next(min, max);

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * dice.Next(1000001) / 1000000f;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>The one orthographic camera, size 5, centred on 0.</summary>
	public class Camera {
		public static Camera main = new Camera();
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		internal float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x / Screen.width * 2 - 1) * halfWidth, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum KeyCode { Escape }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>One finger, fed by Host.Touch and Host.Release; the mouse follows it.</summary>
	public static class Input {
		internal static bool touching;
		internal static Vector2 touch;
		internal static TouchPhase phase;
		internal static KeyCode? key;

		public static int touchCount => touching ? 1 : 0;
		public static Touch GetTouch(int index) => new Touch { position = touch, phase = phase };
		public static Vector3 mousePosition => touch;
		public static bool GetKeyDown(KeyCode k) => key == k;

		internal static void EndFrame() {
			key = null;
			touching = touching && phase != TouchPhase.Ended;
			phase = TouchPhase.Stationary;
		}
	}

	/// <summary>Kept in the file PlayerPrefs.txt in the working directory, written at once by SetInt.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		/// <summary>0 when the key was never set.</summary>
		public static int GetInt(string key) => Read().TryGetValue(key, out int v) ? v : 0;

		public static void SetInt(string key, int value) {
			var all = Read();
			all[key] = value;
			File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
		}

		/// <summary>Nothing left to write: SetInt already wrote.</summary>
		public static void Save() { }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application {
		public static void Quit() {
			Host.quit = true;
			Console.WriteLine("Application.Quit");
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>Loads before the next frame: see Host.</summary>
		public static void LoadScene(string name) => Host.pending = name;
	}
}

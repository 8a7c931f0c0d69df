// Stand-in for the Unity engine's small types and services (vectors, time, saved preferences, input,
// logging, audio), only with the members the game's scripts call, plus a few for the host (example/).
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	/// <summary>Only carried from one transform to another.</summary>
	public struct Quaternion {
	}

	public struct Rect {
		public float width, height;

		public Rect (float width, float height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
	}

	public enum KeyCode {
		Escape = 27
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class HideInInspector : System.Attribute {
	}

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>Seconds of scaled time in the current frame.</summary>
		public static float deltaTime;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			int value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		/// <summary>host</summary>
		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine (message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>The upper bound is left out.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}

		/// <summary>host: holds the key during the next frame.</summary>
		public static void Hold (KeyCode key) {
			held.Add (key);
		}
	}

	public static class Application {
		/// <summary>The scene is loaded anew at the end of the current frame, or before the next one.</summary>
		public static void LoadLevel (string name) {
			Engine.pendingScene = name;
		}

		public static void OpenURL (string url) {
			Debug.Log ("[url] " + url);
		}
	}

	/// <summary>Has no clip: a sound that does not loop ends with the frame.</summary>
	public class AudioSource : Component {
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		void Update () {
			isPlaying &= loop;
		}
	}
}

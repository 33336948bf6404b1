// A plain stand-in for the Unity engine: time, screen, input, saved preferences, resources and levels.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float realtimeSinceStartup;
		public static float timeSinceLevelLoad;
	}

	/// <summary>
	/// These are fixed at 800 by 480 and writable here, unlike Unity, where they are read-only and
	/// report the real window.
	/// </summary>
	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class QualitySettings {
		public static int antiAliasing;
		public static int maxQueuedFrames;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode {
		None,
		Escape
	}

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] current = new Touch[0];
		internal static KeyCode released;

		public static int touchCount {
			get { return current.Length; }
		}

		public static Touch[] touches {
			get { return (Touch[])current.Clone(); }
		}

		public static Touch GetTouch (int index) {
			return current[index];
		}

		public static bool GetKeyUp (KeyCode key) {
			return key != KeyCode.None && key == released;
		}
	}

	public static class PlayerPrefs {
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>(System.StringComparer.Ordinal);

		static T Get<T> (string key, T missing) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : missing;
		}

		public static int GetInt (string key) {
			return Get(key, 0);
		}

		public static float GetFloat (string key) {
			return Get(key, 0f);
		}

		public static string GetString (string key) {
			return Get(key, "");
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void SetFloat (string key, float value) {
			values[key] = value;
		}

		public static void SetString (string key, string value) {
			values[key] = value;
		}
	}

	public static class Resources {
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static Object Load (string path) {
			Object found;
			return registered.TryGetValue(path, out found) ? found : null;
		}
	}

	public static class Application {
		internal static object asked;
		internal static bool quit;

		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// This stub only records the request; in Unity the call starts loading the level.
		/// </summary>
		public static void LoadLevelAsync (string name) {
			asked = name;
		}

		public static void LoadLevelAsync (int index) {
			asked = index;
		}

		public static void Quit () {
			quit = true;
		}
	}
}

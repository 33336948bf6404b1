// A plain stand-in for the Unity engine: the player's side that Unity keeps to itself (scenes, frames,
// coroutines, level loads), opened for the host program and the tests.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Drives the stubbed engine in place of Unity's player loop, with scenes registered as builder
	/// actions. Each Frame advances time by a fixed thirtieth of a second scaled by timeScale,
	/// starts new scripts, steps physics, sends Update, resumes due coroutines, sends OnGUI, then
	/// loads any level asked for. Reset clears the scene, registries and prefs, along with the
	/// static fields of MonoBehaviour subclasses in MonoBehaviour's assembly.
	/// </summary>
	public static class Player {
		internal class Routine {
			public GameObject owner;
			public IEnumerator body;
			public double due;
			public int frame;
		}

		static List<string> sceneNames = new List<string>();
		static List<Action> builders = new List<Action>();
		static List<Routine> routines = new List<Routine>();
		static int frameCount;
		static double time, levelTime, realTime;
		public static List<string> events = new List<string>();
		public static List<string> draws = new List<string>();

		public static bool quit {
			get { return Application.quit; }
		}

		public static void Reset () {
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				gameObject.Leave();
			sceneNames.Clear();
			builders.Clear();
			routines.Clear();
			events.Clear();
			draws.Clear();
			Resources.registered.Clear();
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			time = levelTime = realTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0;
			Application.asked = null;
			Application.quit = false;
			foreach (Type type in typeof(MonoBehaviour).Assembly.GetTypes())
				if (type.IsSubclassOf(typeof(MonoBehaviour)))
					foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
						if (!field.IsLiteral)
							field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		}

		public static void AddScene (string name, Action builder) {
			sceneNames.Add(name);
			builders.Add(builder);
		}

		public static void AddResource (string path, Object resource) {
			GameObject prefab = resource as GameObject;
			if (prefab != null)
				prefab.Leave();
			Resources.registered[path] = resource;
		}

		public static void LoadLevel (object level) {
			int index = level is int ? (int)level : sceneNames.IndexOf((string)level);
			if (index < 0 || index >= sceneNames.Count) {
				events.Add("error level " + level + " is not in the build");
				return;
			}
			foreach (GameObject gameObject in GameObject.scene.ToArray())
				if (!gameObject.transform.root.gameObject.kept)
					gameObject.Leave();
			builders[index]();
			foreach (Component component in Object.FindObjectsOfType(typeof(Component)))
				component.Wake();
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			levelTime = Time.timeSinceLevelLoad = 0;
			events.Add("scene " + sceneNames[index]);
		}

		static List<MonoBehaviour> Scripts () {
			return new List<MonoBehaviour>((MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour)));
		}

		public static void Frame (Touch[] touches, KeyCode released) {
			frameCount++;
			Time.deltaTime = Time.timeScale / 30f;
			time += Time.timeScale / 30.0;
			levelTime += Time.timeScale / 30.0;
			realTime += 1 / 30.0;
			Time.timeSinceLevelLoad = (float)levelTime;
			Time.realtimeSinceStartup = (float)realTime;
			Input.current = touches;
			Input.released = released;
			foreach (MonoBehaviour script in Scripts())
				if (!script.started && script.gameObject.inScene) {
					script.started = true;
					script.Send("Start");
				}
			Physics.Step();
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.inScene)
					script.Send("Update");
			foreach (Routine routine in routines.ToArray())
				if (routine.frame < frameCount && time + 0.0001 >= routine.due) {
					routines.Remove(routine);
					Resume(routine);
				}
			draws.Clear();
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.inScene)
					script.Send("OnGUI");
			Input.current = new Touch[0];
			Input.released = KeyCode.None;
			if (Application.asked != null) {
				object level = Application.asked;
				Application.asked = null;
				LoadLevel(level);
			}
		}

		public static void Focus () {
			foreach (MonoBehaviour script in Scripts())
				script.Send("OnApplicationFocus", true);
		}

		internal static void Resume (Routine routine) {
			if (!routine.owner.inScene || !routine.body.MoveNext())
				return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.due = time + (wait == null ? 0 : wait.seconds);
			routine.frame = frameCount;
			routines.Add(routine);
		}

		public static List<GUIElement> Elements () {
			return new List<GUIElement>((GUIElement[])Object.FindObjectsOfType(typeof(GUIElement)));
		}

		public static SortedDictionary<string, object> Prefs () {
			return new SortedDictionary<string, object>(PlayerPrefs.values, StringComparer.Ordinal);
		}
	}
}

// Plays the host's part: loads the first scene, feeds touches and keys from the commands, runs frames, and
// prints what each command changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
	static readonly Touch[] none = new Touch[0];

	/// <summary>
	/// Handles one line at a time until input ends or the game quits; quit is checked before each
	/// read, so any lines after a quit stay unread.
	/// </summary>
	public static void Main () {
		Console.Write(Start());
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null)
			Console.Write(Command(line));
	}

	/// <summary>
	/// Registers the scenes after Reset, then loads the menu and runs one idle frame inside Run, so
	/// the first output is what that load logged and saved.
	/// </summary>
	public static string Start () {
		Player.Reset();
		Scenes.Register();
		return Run(() => {
			Player.LoadLevel("menu");
			Player.Frame(none, KeyCode.None);
		});
	}

	public static string Command (string line) {
		string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # print nothing; a number that will
		// not parse, an unknown command or too few numbers each become one error line instead of
		// stopping the program.
		if (words.Length == 0 || words[0].StartsWith("#"))
			return "";
		try {
			return Run(words);
		} catch (FormatException) {
			return "error cannot read: " + line + "\n";
		} catch (IndexOutOfRangeException) {
			return "error cannot read: " + line + "\n";
		}
	}

	static string Run (string[] words) {
		float[] numbers = new float[words.Length - 1];
		// Only 'tap' with one word after it skips parsing, because that word names an element:
		// 'tap gear' looks gear up, while 'tap 400 240' taps that point.
		if (words[0] != "tap" || words.Length != 2)
			for (int i = 1; i < words.Length; i++)
				numbers[i - 1] = float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (words[0]) {
		case "tap":
			Vector2 point = words.Length == 2 ? Centre(words[1]) : new Vector2(numbers[0], numbers[1]);
			if (float.IsNaN(point.x))
				return "error no " + words[1] + " on screen\n";
			return Run(() => Touches(new Vector2[] { point }, 0));
		case "drag":
			// Needs two or more x y pairs: 'drag 100 100 400 100' gives the points (100,100) and
			// (400,100), and an odd count is refused.
			if (numbers.Length < 4 || numbers.Length % 2 != 0)
				throw new FormatException();
			Vector2[] points = new Vector2[numbers.Length / 2];
			for (int i = 0; i < points.Length; i++)
				points[i] = new Vector2(numbers[i * 2], numbers[i * 2 + 1]);
			return Run(() => Touches(points, 0));
		case "hold":
			// 'hold x y seconds' keeps one finger still; 1.5 seconds gives Frames(1.5) = 45
			// stationary frames.
			return Run(() => Touches(new Vector2[] { new Vector2(numbers[0], numbers[1]) }, Frames(numbers[2])));
		case "escape":
			// The key counts as released for one frame, then 15 idle frames run so that what
			// follows from it shows in this command's output.
			return Run(() => {
				Player.Frame(none, KeyCode.Escape);
				Wait(15);
			});
		case "focus":
			return Run(() => {
				Player.Focus();
				Wait(15);
			});
		case "wait":
			return Run(() => Wait(Frames(numbers[0])));
		case "show":
			return Show();
		case "prefs":
			StringWriter prefs = new StringWriter();
			foreach (KeyValuePair<string, object> pair in Player.Prefs())
				prefs.WriteLine(pair.Key + " = " + Text(pair.Value));
			return prefs.ToString();
		}
		throw new FormatException();
	}

	/// <summary>
	/// Rounded to the nearest frame at 30 frames per second, so 0.5 gives 15.
	/// </summary>
	static int Frames (float seconds) {
		return (int)Math.Round(seconds * 30);
	}

	/// <summary>
	/// Clears the events and snapshots the preferences first, then prints the events in order, one
	/// line per key added or changed (e.g. 'money: 100 -&gt; 150' or 'car: (none) -&gt; charger'),
	/// and 'quit' if the game quit.
	/// </summary>
	static string Run (Action action) {
		SortedDictionary<string, object> before = Player.Prefs();
		Player.events.Clear();
		action();
		StringWriter output = new StringWriter();
		foreach (string happened in Player.events)
			output.WriteLine(happened);
		foreach (KeyValuePair<string, object> pair in Player.Prefs()) {
			object old;
			bool had = before.TryGetValue(pair.Key, out old);
			if (!had || !Equals(old, pair.Value))
				output.WriteLine(pair.Key + ": " + (had ? Text(old) : "(none)") + " -> " + Text(pair.Value));
		}
		if (Player.quit)
			output.WriteLine("quit");
		return output.ToString();
	}

	static string Text (object value) {
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static void Wait (int frames) {
		for (int i = 0; i < frames && !Player.quit; i++)
			Player.Frame(none, KeyCode.None);
	}

	static void Touch (TouchPhase phase, Vector2 position, Vector2 delta) {
		if (!Player.quit)
			Player.Frame(new Touch[] { new Touch { phase = phase, position = position, deltaPosition = delta } }, KeyCode.None);
	}

	// A finger goes down at the first point, moves to each next one over 15 frames and rests there 15 frames
	// (or, for a single point, stays for the given frames), then lifts.
	static void Touches (Vector2[] points, int stay) {
		Vector2 at = points[0];
		Touch(TouchPhase.Began, at, new Vector2());
		for (int k = 1; k < points.Length; k++) {
			// Each of the 15 moves covers a fifteenth of the way: from (100,100) to (400,100) the
			// step is (20,0).
			Vector2 step = new Vector2((points[k].x - at.x) / 15, (points[k].y - at.y) / 15);
			for (int i = 0; i < 15; i++) {
				at = new Vector2(at.x + step.x, at.y + step.y);
				Touch(TouchPhase.Moved, at, step);
			}
			at = points[k];
			for (int i = 0; i < 15; i++)
				Touch(TouchPhase.Stationary, at, new Vector2());
		}
		if (points.Length == 1)
			for (int i = 0; i < stay; i++)
				Touch(TouchPhase.Stationary, at, new Vector2());
		Touch(TouchPhase.Ended, at, new Vector2());
		Wait(15);
	}

	/// <summary>
	/// A zero-width rect, as every GUIText's is, must lie on the screen; a sized rect need only
	/// overlap it, so x -50 with width 100 counts.
	/// </summary>
	static bool OnScreen (Rect rect) {
		if (rect.width == 0)
			return rect.x >= 0 && rect.x < Screen.width && rect.y >= 0 && rect.y < Screen.height;
		return rect.x < Screen.width && rect.x + rect.width > 0 && rect.y < Screen.height && rect.y + rect.height > 0;
	}

	/// <summary>
	/// Finds the first on-screen GUITexture of that name and skips texts and off-screen copies: an
	/// inset of (20,20,100,50) gives (70,45), and NaN means nothing matched.
	/// </summary>
	static Vector2 Centre (string name) {
		foreach (GUIElement element in Player.Elements()) {
			Rect rect = element.GetScreenRect();
			if (element.name == name && element is GUITexture && OnScreen(rect))
				return new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
		}
		return new Vector2(float.NaN, float.NaN);
	}

	/// <summary>
	/// Textures print name, x, y, width, height and texture name; texts print name, x, y and the
	/// quoted text with \n for line breaks; the recorded draw calls follow.
	/// </summary>
	static string Show () {
		StringWriter output = new StringWriter();
		foreach (GUIElement element in Player.Elements()) {
			Rect rect = element.GetScreenRect();
			if (!OnScreen(rect))
				continue;
			GUITexture texture = element as GUITexture;
			if (texture != null)
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5}", element.name, Mathf.RoundToInt(rect.x), Mathf.RoundToInt(rect.y), Mathf.RoundToInt(rect.width), Mathf.RoundToInt(rect.height), texture.texture == null ? "none" : texture.texture.name));
			else
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} \"{3}\"", element.name, Mathf.RoundToInt(rect.x), Mathf.RoundToInt(rect.y), ((GUIText)element).text.Replace("\n", "\\n")));
		}
		foreach (string draw in Player.draws)
			output.WriteLine(draw);
		return output.ToString();
	}
}

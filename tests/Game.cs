using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the start command does: each test begins with a fresh start in the menu.
public abstract class Game {
	/// <summary>
	/// Every test restarts in the menu, which is why the tests share state and cannot run in
	/// parallel.
	/// </summary>
	protected Game () {
		Program.Start();
	}

	protected static string Do (params string[] commands) {
		string output = "";
		foreach (string command in commands)
			output += Program.Command(command);
		return output;
	}

	protected static string[] Lines (params string[] commands) {
		return Do(commands).Split('\n');
	}

	protected static T Script<T> () where T : MonoBehaviour {
		// Single throws unless exactly one instance exists.
		return (T)Object.FindObjectsOfType(typeof(T)).Single();
	}

	protected static int Money {
		get { return PlayerPrefs.GetInt("money"); }
	}

	protected const string ToAutoSelect = "drag 422 224 326 224 326 350";
	protected const string ToSettings = "drag 422 224 526 224 526 350";
}

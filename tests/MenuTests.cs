/*
 * Steers the menu's gear stick with drag commands: from neutral at 422 224 the stick moves along a
 * row and then along a column, and column ends lead to car select, settings or quit. The tests
 * also check the first-run defaults, the money text, a hidden gear sequence that adds money, the
 * settings toggles saved in PlayerPrefs, and button clicks and music that follow the sound and
 * music prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void FirstRunSavesTheDefaultsAndMakesTheSoundObjectOnce () {
		string prefs = Do("prefs");
		// These are values a fresh start must have written; the "prefs" command lists each saved
		// key as "key = value".
		foreach (string line in new string[] { "money = 5000", "open_levels = 1", "music = 1", "sound = 1", "dust = 1", "plants = 1", "antialiasing = 1", "speedometer = 1", "red_lights = 1", "opp_cam = 1", "damage = 1", "one_headlight = 0", "Rcharger = 0.403", "Bporshe = 0.965" })
			Assert.Contains(line + "\n", prefs);
		Assert.Contains("scene menu", Do(ToSettings, "tap back"));
		// After going to settings and back to the menu there is still exactly one
		// SoundDontDestroy, so returning to the menu does not make a second one.
		Assert.Single(Object.FindObjectsOfType(typeof(SoundDontDestroy)));
		Assert.DoesNotContain("first_run", Do(ToSettings, "tap back"));
	}

	[Fact]
	public void MoneyTextFollowsTheSavedMoneyWithinASecond () {
		Assert.Contains("money 680 450 \"5000\"", Do("show"));
		PlayerPrefs.SetInt("money", 1234);
		// The money text is refreshed on a timer, so the new value shows only after a wait.
		Assert.Contains("money 680 450 \"1234\"", Do("wait 1", "show"));
	}

	[Fact]
	public void GearStickOpensCarSelectSettingsAndQuits () {
		Assert.Equal("", Do("drag 422 224 326 224"));
		// A drag that stops in the middle row changes no scene, and after a second the stick is
		// drawn back at neutral, at 389 194.
		Assert.Contains("gear 389 194", Do("wait 1", "show"));
		Assert.Equal("scene auto_select\n", Do(ToAutoSelect));
		Assert.Equal("sound click1\nscene menu\n", Do("escape"));
		// Settings loads without a click; everything from the click that the escape plays onward
		// is cut off.
		Assert.Equal("scene settings\n", Do("drag 422 224 526 224 526 350", "escape").Split("sound")[0]);
		Assert.Equal("quit\n", Do("drag 422 224 100 224 100 350"));
		// A new start in the menu, where escape also quits.
		Program.Start();
		Assert.Equal("quit\n", Do("escape"));
	}

	/// <summary>
	/// MiddleDown leaves the stick at 326 111, and RightDown moves it from there through neutral to
	/// 526 100. The full code is MiddleDown, RightDown, a tap at its end, the settings position,
	/// back, MiddleDown, then the car-select position.
	/// </summary>
	const string MiddleDown = "drag 422 224 326 224 326 100", RightDown = "drag 326 111 326 224 526 224 526 100";

	[Fact]
	public void MoneyCodeAddsTwentyThousand () {
		string output = Do(MiddleDown, RightDown, "tap 526 111", "drag 526 111 526 350", "tap back", MiddleDown, "drag 326 111 326 350");
		Assert.Contains("scene auto_select\n", output);
		Assert.Contains("money: 5000 -> 25000\n", output);
	}

	[Fact]
	public void WrongStepOfTheMoneyCodeStartsItAgain () {
		// The extra tap after MiddleDown breaks the sequence, so no money is added, though the
		// last move still opens car select. After escape, the full sequence works again from its
		// start.
		string output = Do(MiddleDown, "tap 326 111", RightDown, "tap 526 111", "drag 526 111 526 350", "tap back", MiddleDown, "drag 326 111 326 350");
		Assert.Contains("scene auto_select\n", output);
		Assert.DoesNotContain("money:", output);
		output = Do("escape", MiddleDown, RightDown, "tap 526 111", "drag 526 111 526 350", "tap back", MiddleDown, "drag 326 111 326 350");
		Assert.Contains("money: 5000 -> 25000\n", output);
	}

	[Fact]
	public void GearLetGoInTheMiddleRowGoesBackToNeutral () {
		Assert.Equal("", Do("drag 422 224 526 224"));
		Do("wait 2");
		// Let go at 526 224, the stick slides back toward neutral at x 389.
		Assert.InRange(GameObject.Find("gear").GetComponent<GUITexture>().pixelInset.x, 389, 395);
	}
}

public class SettingsTests : Game {
	/// <summary>
	/// Each setting has one button per state: name_on is listed while the pref is 1 and name_off
	/// while it is 0.
	/// </summary>
	static readonly string[] names = { "one_headlight", "red_lights", "music", "sound", "dust", "plants", "antialiasing", "speedometer", "opp_cam", "damage" };

	[Fact]
	public void EachSettingFlipsAndStaysWhenLoadedAgain () {
		Do(ToSettings);
		foreach (string name in names) {
			int before = PlayerPrefs.GetInt(name);
			string pressed = name + (before == 1 ? "_on" : "_off"), other = name + (before == 1 ? "_off" : "_on");
			// A tap flips 1 to 0 or 0 to 1, prints the change and swaps the button for the other
			// one.
			Assert.Equal(name + ": " + before + " -> " + (1 - before) + "\n", Do("tap " + pressed));
			// The leading newline makes a name match only at the start of a listed line.
			Assert.Contains("\n" + other + " ", "\n" + Do("show"));
			Assert.DoesNotContain("\n" + pressed + " ", "\n" + Do("show"));
		}
		Assert.Equal("scene menu\n", Do("tap back"));
		Do(ToSettings);
		foreach (string name in names)
			Assert.Contains("\n" + name + (PlayerPrefs.GetInt(name) == 1 ? "_on " : "_off "), "\n" + Do("show"));
		// Every setting, sound included, is now the opposite of its default, so with sound at 0
		// this escape plays no click.
		Assert.Equal("scene menu\n", Do("escape"));
		// Tapping sound_off sets sound back to 1, so the next escape clicks.
		Do(ToSettings, "tap sound_off");
		Assert.Equal("sound click1\nscene menu\n", Do("escape"));
	}
}

public class SoundTests : Game {
	[Fact]
	public void ButtonsClickOnlyWhileSoundIsOn () {
		Do(ToAutoSelect, "tap 400 240");
		Assert.Equal("sound click1\nscene store\n", Do("tap store"));
		PlayerPrefs.SetInt("sound", 0);
		// With the sound pref at 0, the same buttons load their scenes silently.
		Assert.Equal("scene garage\n", Do("escape"));
		Assert.Equal("scene tracks\n", Do("tap start"));
	}

	[Fact]
	public void MusicIsMutedWhileOffAndMovesFromOneTrackToTheOther () {
		AudioSource music1 = GameObject.Find("music1").audio, music2 = GameObject.Find("music2").audio;
		Assert.True(music1.isPlaying && music2.isPlaying);
		// Starting both sources at 0.5 shows the fade direction: 20 s later music1 is nearly
		// silent and music2 nearly full, and 15 s after that the fade has turned back.
		music1.volume = music2.volume = 0.5f;
		Do("wait 20");
		Assert.False(music1.mute || music2.mute);
		Assert.True(music1.volume < 0.1f && music2.volume > 0.9f);
		Do("wait 15");
		Assert.True(music1.volume > 0.1f && music2.volume < 0.9f);
		PlayerPrefs.SetInt("music", 0);
		// Clearing the music pref mutes both sources within 0.1 s.
		Do("wait 0.1");
		Assert.True(music1.mute && music2.mute);
	}
}

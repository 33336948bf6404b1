/*
 * Checks two calculations directly, without driving a scene: carPerformance.Count, which turns a
 * car's four saved tuning levels into its speed, accelerate and brakes prefs, and FormatTime,
 * which writes seconds as minutes, seconds and hundredths.
 */
using UnityEngine;
using Xunit;

public class RulesTests {
	[Fact]
	public void TuningLevelsTurnIntoSpeedAccelerationAndBrakes () {
		Program.Start();
		for (int level = 0; level <= 5; level++) {
			foreach (string part in new string[] { "engine", "gearbox", "brakes", "tires" })
				PlayerPrefs.SetInt(part + "_levelbtr", level);
			carPerformance.Count("btr");
			Assert.Equal(7f * level, PlayerPrefs.GetFloat("speedbtr"), 3);
			Assert.Equal(1.1f * level, PlayerPrefs.GetFloat("acceleratebtr"), 3);
			Assert.Equal(1.1f * level, PlayerPrefs.GetFloat("brakesbtr"), 3);
		}
		PlayerPrefs.SetInt("engine_levelbtr", 3);
		PlayerPrefs.SetInt("gearbox_levelbtr", 2);
		PlayerPrefs.SetInt("brakes_levelbtr", 5);
		PlayerPrefs.SetInt("tires_levelbtr", 1);
		carPerformance.Count("btr");
		// 21 is 7 times the engine level of 3.
		Assert.Equal(21f, PlayerPrefs.GetFloat("speedbtr"));
		Assert.Equal(1.4f + 0.4f, PlayerPrefs.GetFloat("acceleratebtr"));
		Assert.Equal(3.5f + 0.4f, PlayerPrefs.GetFloat("brakesbtr"));
	}

	[Fact]
	public void TimesShowMinutesSecondsAndHundredthsZeroPadded () {
		// 75.5 s is 1 minute, 15 seconds and 50 hundredths; 12.0625 s gives 6.25 hundredths, shown
		// as 06.
		Assert.Equal("1:15:50", finish_level_and_stars.FormatTime(75.5f));
		Assert.Equal("0:12:06", finish_level_and_stars.FormatTime(12.0625f));
		Assert.Equal("0:03:25", finish_level_and_stars.FormatTime(3.25f));
		Assert.Equal("2:03:06", finish_level_and_stars.FormatTime(123.0625f));
	}
}

/*
 * StoreTests enter the store from the garage in their constructor and check three power-ups in
 * slots 0 to 2 (Gas, Speed, Brakes). Each buy costs 300 and adds one to the count; each upgrade
 * costs 500 times the level it reaches, up to level 10. TrackListTests enter the track list and
 * check which levels are open, their stars, paging by drag, and the scene each level loads.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Game {
	public StoreTests () {
		Do(ToAutoSelect, "tap 400 240", "tap store");
	}

	[Fact]
	public void PowerUpsAreBoughtAndUpgradedForMoney () {
		// The price shown for a slot is that of its next upgrade: 500 at level 0 and 1000 at level
		// 1.
		Assert.Contains("powerLevel_0 40 320 220 40 level_0\npowerCount_0 50 290 \"0\"\npowerPrice_0 170 290 \"500\"\n", Do("show"));
		Assert.Equal("sound purchase\nmoney: 5000 -> 4700\npowerGas: (none) -> 1\n", Do("tap powerBuy_0"));
		Assert.Contains("powerCount_0 50 290 \"1\"", Do("show"));
		Assert.Equal("sound purchase\nmoney: 4700 -> 4400\npowerSpeed: (none) -> 1\n", Do("tap powerBuy_1"));
		Assert.Equal("sound purchase\nmoney: 4400 -> 4100\npowerBrakes: (none) -> 1\n", Do("tap powerBuy_2"));
		Assert.Equal("sound purchase\nmoney: 4100 -> 3600\npowerGasLevel: (none) -> 1\n", Do("tap powerUpgrade_0"));
		Assert.Contains("powerLevel_0 40 320 220 40 level_1\npowerCount_0 50 290 \"1\"\npowerPrice_0 170 290 \"1000\"\n", Do("show"));
		// Back returns to the garage silently, while escape plays the click.
		Assert.Equal("scene garage\n", Do("tap back"));
		Do("tap store");
		Assert.Equal("sound click1\nscene garage\n", Do("escape"));
	}

	[Fact]
	public void NoSaleWithoutMoneyOrPastLevelTen () {
		PlayerPrefs.SetInt("money", 999);
		PlayerPrefs.SetInt("powerSpeedLevel", 1);
		// Going out and back in rebuilds the store from the changed prefs. 999 is one short of the
		// 1000 upgrade to level 2, and 299 is one short of a 300 buy.
		Do("escape", "tap store");
		Assert.Equal("", Do("tap powerUpgrade_1"));
		PlayerPrefs.SetInt("money", 299);
		Do("escape", "tap store");
		Assert.Equal("", Do("tap powerBuy_0"));
		PlayerPrefs.SetInt("money", 100000);
		PlayerPrefs.SetInt("powerBrakesLevel", 9);
		Do("escape", "tap store");
		Assert.Equal("sound purchase\nmoney: 100000 -> 95000\npowerBrakesLevel: 9 -> 10\n", Do("tap powerUpgrade_2"));
		// At level 10 the price reads TUNED, and another upgrade prints nothing.
		Assert.Contains("powerLevel_2 560 320 220 40 level_10\npowerCount_2 570 290 \"0\"\npowerPrice_2 690 290 \"TUNED\"\n", Do("show"));
		Assert.Equal("", Do("tap powerUpgrade_2"));
	}
}

public class TrackListTests : Game {
	public TrackListTests () {
		Do(ToAutoSelect, "tap 400 240", "tap start");
	}

	[Fact]
	public void OpenLevelsStartWithTheirStarsAndLockedOnesDoNot () {
		PlayerPrefs.SetInt("open_levels", 2);
		PlayerPrefs.SetInt("starsdesert_1", 3);
		Do("escape", "tap start");
		string shown = Do("show");
		// With open_levels at 2, levels 1 and 2 use their own textures, with stars from
		// starsdesert_1 and zero for level 2. Level 3 shows not_open, has no stars entry and does
		// nothing when tapped.
		Assert.Contains("level_1 60 320 100 80 level_1\nstars_1 60 290 100 25 stars_3\nlevel_2 200 320 100 80 level_2\nstars_2 200 290 100 25 stars_0\nlevel_3 340 320 100 80 not_open\nlevel_4 ", shown);
		Assert.Equal("", Do("tap level_3"));
		// Starting a level may also play the car's sound, which is removed before comparing.
		Assert.Equal("scene desert_2\n", Do("tap level_2").Replace("sound charger\n", ""));
		Do("escape", "tap exit");
		Assert.Equal("scene garage\n", Do("tap back"));
		Do("tap start");
		Assert.Equal("sound click1\nscene garage\n", Do("escape"));
	}

	[Fact]
	public void DragsTurnThePagesAndDoNotStartALevel () {
		PlayerPrefs.SetInt("open_levels", 30);
		Do("escape", "tap start");
		// A leftward drag turns to the second page, where level 16 takes the first slot, so a page
		// holds 15 levels; the drag itself starts nothing.
		Assert.Equal("", Do("drag 300 360 100 360", "wait 1"));
		Assert.Contains("level_16 60 320 100 80 level_16\n", Do("show"));
		Assert.DoesNotContain("level_1 ", Do("show"));
		Assert.Equal("scene town_8\n", Do("tap level_20").Replace("sound charger\n", ""));
		Do("escape", "tap exit", "drag 300 360 100 360", "wait 1");
		Assert.Equal("", Do("drag 100 360 300 360", "wait 1"));
		Assert.Contains("level_1 60 320 100 80 level_1\n", Do("show"));
	}

	[Fact]
	public void EachOpenLevelLoadsItsTrackInOrder () {
		PlayerPrefs.SetInt("open_levels", 30);
		for (int i = 0; i < 30; i++) {
			// Levels 16 to 30 are on the second page, which must be reached again after each
			// return.
			if (i >= 15)
				Do("drag 300 360 100 360", "wait 1");
			Assert.Equal("scene " + Scenes.tracks[i] + "\n", Do("tap level_" + (i + 1)).Replace("sound charger\n", ""));
			// Track i has build index i + 6.
			Assert.Equal(i, Application.loadedLevel - 6);
			Do("escape", "tap exit");
		}
	}
}

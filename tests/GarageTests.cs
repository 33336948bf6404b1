/*
 * Drives the car-select and garage scenes with the same text commands that player input becomes,
 * and checks the scene changes, sounds and PlayerPrefs changes that those commands print.
 * CarSelectTests scroll the camera between cars with drags, choose an owned car, or confirm a
 * purchase. GarageTests start in the garage with a chosen car and check body colour, the camera
 * pivot, tuning prices and the paint sliders. Each test gets a fresh start in the menu from Game,
 * then reaches its scene with ToAutoSelect and a tap in the middle of the screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarSelectTests : Game {
	/// <summary>
	/// Cars stand 10 units apart along x, so this value shows which car the camera has snapped to:
	/// about 0 for the first, 10 for the second and 20 for the third.
	/// </summary>
	static float CameraX {
		get { return GameObject.Find("Camera").transform.position.x; }
	}

	[Fact]
	public void DragScrollsBetweenCarsAndATapChoosesAnOwnedOne () {
		Do(ToAutoSelect);
		Transform charger = GameObject.Find("charger").transform;
		// A 300-pixel leftward drag moves the camera one car to the right, and "wait 1" gives the
		// snap time to finish before the camera is read.
		Do("drag 600 240 300 240", "wait 1");
		Assert.InRange(CameraX, 9.9f, 10.1f);
		Assert.True(charger.eulerAngles.y > 0);
		// The second car is not owned at the start, so tapping it only clicks and opens the
		// confirm dialog instead of loading the garage.
		Assert.Equal("sound click1\n", Do("tap 400 240"));
		Assert.Contains("confirm_true ", Do("show"));
		Assert.Equal("", Do("tap confirm_false"));
		Assert.DoesNotContain("confirm_true ", Do("show"));
		Do("drag 300 240 600 240", "wait 1");
		Assert.InRange(CameraX, -0.1f, 0.1f);
		string output = Do("tap 400 240");
		// The first car is owned from the start, so the tap loads the garage and saves it as
		// "car", printed as a change from no value.
		Assert.StartsWith("sound click1\nscene garage\n", output);
		Assert.Contains("\ncar: (none) -> charger\n", output);
		Assert.Equal("sound click1\nscene auto_select\n", Do("escape"));
		Assert.Equal("scene menu\n", Do("tap back"));
	}

	[Fact]
	public void SnapGoesToTheNextCarInTheDragsDirectionOnly () {
		// A short 20-pixel drag leaves the camera on the first car, and a rightward drag from the
		// first car has nowhere to go.
		Do(ToAutoSelect, "drag 600 240 580 240", "wait 1");
		Assert.InRange(CameraX, -0.1f, 0.1f);
		Do("drag 300 240 600 240", "wait 1");
		Assert.InRange(CameraX, -0.1f, 0.1f);
		// A long 600-pixel drag carries the camera two cars on, to x 20, while the 200-pixel drag
		// back moves it only one car, to 10.
		Do("drag 700 240 100 240", "wait 1");
		Assert.InRange(CameraX, 19.9f, 20.1f);
		Do("drag 300 240 500 240", "wait 1");
		Assert.InRange(CameraX, 9.9f, 10.1f);
	}

	[Fact]
	public void ConfirmTrueBuysTheCarWithEnoughMoney () {
		PlayerPrefs.SetInt("money", 30000);
		Do(ToAutoSelect, "drag 600 240 300 240", "tap 400 240");
		// The second car costs 25000: money falls from 30000 to 5000, its open_ flag is set and
		// its buy sign is removed.
		Assert.Equal("sound purchase\nmoney: 30000 -> 5000\nopen_lancer: (none) -> 1\n", Do("tap confirm_true"));
		Assert.Null(GameObject.Find("car_buy_lancer"));
		Assert.Contains("\ncar: (none) -> lancer\n", Do("tap 400 240"));
		Do("tap back");
		// Leaving the garage rebuilds car select from prefs: the bought car stays without its
		// sign, the third car still has one, and the camera opens on the chosen car at x 10.
		Assert.Null(GameObject.Find("car_buy_lancer"));
		Assert.NotNull(GameObject.Find("car_buy_camaro"));
		Assert.Equal(10, CameraX);
	}

	[Fact]
	public void TooLittleMoneyBuysNothingAndALockedCarIsNotChosen () {
		Do(ToAutoSelect, "drag 600 240 300 240", "tap 400 240");
		// With the default 5000 in money, confirming prints nothing and the sign stays.
		Assert.Equal("", Do("tap confirm_true"));
		Assert.NotNull(GameObject.Find("car_buy_lancer"));
		Assert.Equal("", Do("tap 480 240"));
	}
}

public class GarageTests : Game {
	static GUIText Text (string name) {
		return GameObject.Find(name).GetComponent<GUIText>();
	}

	static Material Body () {
		// Finds the garage clone named after the saved "car" and returns its one material named
		// body_color (Instance); Single throws if there is none or more than one.
		return GameObject.Find(PlayerPrefs.GetString("car") + "_garage(Clone)").renderer.materials.Single(m => m.name == "body_color (Instance)");
	}

	[Fact]
	public void GarageShowsTheCarInItsColourTurnsAndLeadsOn () {
		PlayerPrefs.SetString("car", "gallardo");
		PlayerPrefs.SetInt("open_gallardo", 1);
		Do(ToAutoSelect, "tap 400 240");
		Assert.Equal(0.318f, Body().color.g, 3);
		// The show command lists each GUI element as name, x, y, width, height and texture, so
		// this checks where the four bottom buttons are placed.
		Assert.Contains("start 56 10 112 56 start\nback 248 10 112 56 back\nstore 440 10 112 56 store\nmultiplayer 632 10 112 56 multiplayer\n", Do("show"));
		Transform pivot = GameObject.Find("camPivot").transform;
		float y = pivot.eulerAngles.y;
		Do("drag 400 100 500 470", "drag 400 100 400 470");
		Assert.NotEqual(y, pivot.eulerAngles.y);
		Assert.Equal(355, pivot.eulerAngles.z);
		Do("drag 400 470 400 100", "drag 400 470 400 100", "drag 400 470 400 100");
		Assert.Equal(290, pivot.eulerAngles.z);
		Assert.Equal("sound click1\nscene store\n", Do("tap store"));
		Assert.Equal("sound click1\nscene garage\n", Do("escape"));
		Assert.Equal("sound click1\nscene tracks\n", Do("tap start"));
		Do("escape");
		Assert.Equal("sound click1\nscene auto_select\n", Do("tap back"));
		Do("tap 400 240");
		// The multiplayer button clicks, then reports that its scene cannot be loaded.
		Assert.Equal("sound click1\nerror level multiplayer is not in the build\n", Do("tap multiplayer"));
	}

	[Fact]
	public void TuningSellsTheNextLevelAtTheCarsPrice () {
		PlayerPrefs.SetString("car", "lancer");
		PlayerPrefs.SetInt("open_lancer", 1);
		Do(ToAutoSelect, "tap 400 240", "tap upgrade_button");
		// Lancer engine tuning costs 600 per level being bought: 600 for level 1, 1200 for level 2
		// and 3000 for level 5. Each engine level adds 7 to the saved speed (0 -> 7, 7 -> 35).
		Assert.Equal("600", Text("engine_price").text);
		// Tapping a buy button only opens the confirm dialog and prints nothing; the purchase
		// happens on confirm_true.
		Assert.Equal("", Do("tap engine_buy"));
		Assert.Contains("confirm_true ", Do("show"));
		Assert.Equal("sound purchase\nengine_levellancer: 0 -> 1\nmoney: 5000 -> 4400\nspeedlancer: 0 -> 7\n", Do("tap confirm_true"));
		Assert.Equal("1200", Text("engine_price").text);
		Assert.Equal("", Do("tap tires_buy", "tap confirm_false"));
		Assert.DoesNotContain("confirm_true ", Do("show"));
		PlayerPrefs.SetInt("money", 500);
		// 500 is below the gearbox price, so confirming prints nothing.
		Assert.Equal("", Do("tap gearbox_buy", "tap confirm_true"));
		PlayerPrefs.SetInt("money", 9000);
		PlayerPrefs.SetInt("engine_levellancer", 4);
		Assert.Contains("engine_levellancer: 4 -> 5\nmoney: 9000 -> 6000\nspeedlancer: 7 -> 35\n", Do("tap engine_buy", "tap confirm_true"));
		// At level 5 the price reads TUNED, and the buy button no longer opens the dialog.
		Assert.Equal("TUNED", Text("engine_price").text);
		Assert.Equal("", Do("tap engine_buy", "tap 515 280"));
		Assert.DoesNotContain("confirm_true ", Do("show"));
		Do("tap upgrade_button");
		Assert.DoesNotContain("engine_buy ", Do("show"));
	}

	[Fact]
	public void PriceFactorGoesWithTheCar () {
		// One factor per entry of Scenes.cars, in the same order. Prices are the gearbox base of
		// 550 and the tires base of 250 times the factor, truncated by the int cast; for example,
		// 1.5 gives 825 and 375.
		float[] factors = { 1, 1.2f, 1.5f, 1.6f, 1.4f, 1.4f, 1, 1.5f };
		for (int i = 0; i < Scenes.cars.Length; i++) {
			PlayerPrefs.SetString("car", Scenes.cars[i]);
			// Loads the garage directly, without going through car select, and waits 0.1 s so the
			// price texts are filled.
			Player.LoadLevel("garage");
			Do("wait 0.1");
			Assert.Equal(((int)(550 * factors[i])).ToString(), Text("gearbox_price").text);
			Assert.Equal(((int)(250 * factors[i])).ToString(), Text("tires_price").text);
		}
	}

	[Fact]
	public void PaintSlidersRecolourTheCarAndColourIsBought () {
		Do(ToAutoSelect, "tap 400 240", "tap upgrade_button", "tap colorSlider");
		Assert.DoesNotContain("color_buy ", Do("show"));
		// A drag at x 676 moves the red handle along y, where 134 and 412 map to 0 and 1. Dropping
		// it at 300 gives (300-134)/(412-134) ≈ 0.597, saved as Rcharger in place of the default
		// 0.403. Moving a slider reveals color_buy; buying costs 250 (5000 -> 4750) and hides it
		// again.
		Do("drag 676 250 676 300");
		Assert.Contains("color_buy ", Do("show"));
		float red = (300 - 134f) / (412 - 134f);
		Assert.Equal(red, Body().color.r, 3);
		string output = Do("tap color_buy");
		Assert.StartsWith("sound purchase\nRcharger: 0.403 -> 0.59", output);
		Assert.EndsWith("money: 5000 -> 4750\n", output);
		Assert.DoesNotContain("color_buy ", Do("show"));
		PlayerPrefs.SetInt("money", 249);
		// 249 is one short of the 250 that the colour costs, so nothing is bought.
		Assert.Equal("", Do("drag 726 250 726 300", "tap color_buy"));
	}

	[Fact]
	public void PaintSlidersStayWithinThePanel () {
		// Dragging past either end leaves the handles at the limits 412 and 134, so red becomes 1
		// and green 0.
		Do(ToAutoSelect, "tap 400 240", "tap upgrade_button", "tap colorSlider", "drag 676 250 676 470", "drag 726 250 726 20");
		Assert.Equal(1, Body().color.r, 3);
		Assert.Equal(0, Body().color.g, 3);
		Assert.Contains("R 656 412 ", Do("show"));
		Assert.Contains("G 706 134 ", Do("show"));
	}
}

/*
 * Loads track scenes directly with the charger as "car", then drives them either with hold
 * commands lasting seconds of play or with Press, which runs one frame with a single touch.
 * Touches at the lower right work the gas and at the lower left the brake. The tests read back car
 * speed from the first wheel's rpm, along with lights, audio, pause state, power-up effects,
 * finish rewards, money earned and the speedometer draws.
 */
using UnityEngine;
using Xunit;

// The track scene, loaded as the track list loads it, with the car that PlayerPrefs "car" names.
public abstract class Track : Game {
	protected Track () {
		PlayerPrefs.SetString("car", "charger");
	}

	protected static CarDrive Load (string track = "desert_1") {
		Player.LoadLevel(track);
		// The short wait lets the loaded scene's scripts start before the single CarDrive is
		// looked up; Script throws if there is not exactly one.
		Do("wait 0.1");
		return Script<CarDrive>();
	}

	protected static Transform Car {
		get { return GameObject.Find("charger").transform; }
	}

	protected static float Speed {
		// rpm times 60 is turns per hour; times the circumference 2π·0.4 metres, that gives metres
		// per hour, and dividing by 1000 gives km/h. The value is negative while rolling backward.
		get { return 2 * 3.1415f * 0.4f * GameObject.Find("wheelCollider_0").GetComponent<WheelCollider>().rpm * 60 / 1000; }
	}

	protected static void Press (float x, float y, TouchPhase phase = TouchPhase.Stationary) {
		Player.Frame(new Touch[] { new Touch { phase = phase, position = new Vector2(x, y) } }, KeyCode.None);
	}

	/// <summary>
	/// A number of seconds is appended to these hold commands, as in Gas + "3".
	/// </summary>
	protected const string Gas = "hold 700 100 ", Brake = "hold 100 100 ";
}

public class DriveTests : Track {
	[Fact]
	public void GasBrakeAndLettingGoMoveTheCarAlongTheTrack () {
		CarDrive car = Load();
		Assert.Equal(4, QualitySettings.antiAliasing);
		Do(Gas + "3");
		Assert.True(Car.position.z > 15);
		Assert.InRange(Speed, 35, 52);
		Assert.True(car.dusts[0].emit);
		AudioSource engine = GameObject.Find("charger").audio;
		float pitch = engine.pitch;
		// Fifteen more frames with the gas held raise the engine pitch.
		for (int i = 0; i < 15; i++)
			Press(700, 100);
		Assert.True(engine.pitch > pitch);
		pitch = engine.pitch;
		Press(700, 100, TouchPhase.Ended);
		float coasting = Speed;
		Do("wait 1");
		Assert.True(engine.pitch < pitch - 0.1f);
		// Released for one second, the car loses between 10 and 17 of the speed it had.
		Assert.InRange(Speed, coasting - 17, coasting - 10);
		Press(100, 100);
		Assert.True(car.stop1.enabled && car.stop2.enabled);
		Press(100, 100, TouchPhase.Ended);
		// Holding the brake for 5 s from a slow roll drives the car backward at 10 to 21.
		Do(Brake + "5");
		Assert.InRange(Speed, -21, -10);
		Assert.False(car.stop1.enabled);
	}

	[Fact]
	public void TopRightTapTurnsTheHeadlightsOnAndOff () {
		CarDrive car = Load();
		Do("tap 600 350");
		Assert.True(car.light1.enabled && car.light2.enabled);
		Do("tap 600 350");
		Assert.False(car.light1.enabled || car.light2.enabled);
		PlayerPrefs.SetInt("one_headlight", 1);
		// Loading again applies the changed pref, so with one_headlight set only light1 turns on.
		car = Load();
		Do("tap 600 350");
		Assert.True(car.light1.enabled);
		Assert.False(car.light2.enabled);
	}

	[Fact]
	public void MudHoldsTheSpeedDownUntilTheCarLeavesIt () {
		CarDrive car = Load();
		PlayerPrefs.SetFloat("speedcharger", 7);
		car = Load();
		// 57 is 7 above the maxSpeed of 50 that PowerUpTests sees with no speed saved.
		Assert.Equal(57, car.maxSpeed);
		Do(Gas + "8");
		// The mud stretch caps maxSpeed at 10 while the car is in it; past z 92 the cap is gone.
		Assert.Equal(10, car.maxSpeed);
		Assert.InRange(Speed, 3, 13);
		Do(Gas + "10");
		Assert.True(Car.position.z > 92);
		Assert.Equal(57, car.maxSpeed);
		for (int i = 0; i < 120; i++)
			Press(700, 100);
		Assert.InRange(Speed, 55, 59);
	}

	[Fact]
	public void BarrelHitsAndSettingsTakeOutPlantsDustAndSmoothing () {
		Load();
		// Driving for 20 s on desert_1 hits a barrel; the reload below applies the three prefs
		// that were set to 0.
		Assert.Contains("sound hit\n", Do(Gas + "20"));
		Assert.NotNull(GameObject.Find("plants"));
		PlayerPrefs.SetInt("plants", 0);
		PlayerPrefs.SetInt("dust", 0);
		PlayerPrefs.SetInt("antialiasing", 0);
		CarDrive car = Load();
		Assert.Null(GameObject.Find("plants"));
		Assert.Equal(0, QualitySettings.antiAliasing);
		Do(Gas + "4");
		Assert.False(car.dusts[0].emit);
	}
}

public class PauseTests : Track {
	[Fact]
	public void PauseStopsTimeAndResumeGoesOn () {
		Load();
		Do(Gas + "2", "tap pause");
		Assert.Equal(0, Time.timeScale);
		string shown = "\n" + Do("show");
		foreach (string name in new string[] { "background", "resume", "restart", "exit", "turnOver" })
			Assert.Contains("\n" + name + " ", shown);
		float z = Car.position.z;
		string timer = GameObject.Find("timerPlayer").GetComponent<GUIText>().text;
		Do("wait 2");
		Assert.Equal(z, Car.position.z);
		Assert.Equal(timer, GameObject.Find("timerPlayer").GetComponent<GUIText>().text);
		Do("tap resume");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("\nresume ", Do("show"));
		Do("escape");
		// Escape toggles the pause on and off, and a focus event pauses without showing the pause
		// button.
		Assert.Equal(0, Time.timeScale);
		Do("escape");
		Assert.Equal(1, Time.timeScale);
		Do("focus");
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("\npause ", "\n" + Do("show"));
		// Restart reloads the level and sets time running again.
		Assert.Equal("scene desert_1\n", Do("tap restart").Replace("sound charger\n", ""));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("scene tracks\n", Do("escape", "tap exit").Replace("sound click1\n", ""));
	}

	[Fact]
	public void LettingGoOfTheGasWhilePausedLeavesNoThrottleOnResume () {
		Load();
		Press(700, 100, TouchPhase.Began);
		// The gas is still held when Escape pauses in this frame; it stays held through 30 paused
		// frames and is released before resuming, so the car must not start moving.
		Player.Frame(new Touch[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(700, 100) } }, KeyCode.Escape);
		for (int i = 0; i < 30; i++)
			Press(700, 100);
		Press(700, 100, TouchPhase.Ended);
		Do("escape");
		Assert.InRange(Speed, 0, 1);
	}

	[Fact]
	public void TurnOverCostsFiveHundredAndLiftsAndTurnsTheCar () {
		Load();
		Car.eulerAngles = new Vector3(0, 90, 180);
		// Turning over costs 500, unpauses, lifts the car to y 3.5 and zeroes its x and z angles
		// while keeping its heading of 90.
		Assert.Equal("sound purchase\nmoney: 5000 -> 4500\n", Do("tap pause", "tap turnOver"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(3.5f, Car.position.y);
		Assert.Equal(0, Car.eulerAngles.x);
		Assert.Equal(90, Car.eulerAngles.y);
		Assert.Equal(0, Car.eulerAngles.z);
		PlayerPrefs.SetInt("money", 499);
		// With 499 in money the button does nothing, and the game stays paused.
		Assert.Equal("", Do("tap pause", "tap turnOver"));
		Assert.Equal(0, Time.timeScale);
	}
}

public class PowerUpTests : Track {
	[Fact]
	public void PowerUpsLastTheirLevelPlusTwoSecondsOneAtATime () {
		PlayerPrefs.SetInt("powerGas", 2);
		PlayerPrefs.SetInt("powerGasLevel", 1);
		PlayerPrefs.SetInt("powerSpeed", 1);
		CarDrive car = Load();
		Assert.DoesNotContain("\npowerBrakes ", Do("show"));
		Assert.Equal("powerGas: 2 -> 1\n", Do("tap powerGas"));
		// Gas raises acceleration from 9 to 15 for its level 1 plus 2 seconds; tapping at 210 435
		// during that time prints nothing and changes nothing.
		Assert.Equal(15, car.acceleration);
		Assert.Equal("", Do("tap 210 435"));
		Assert.Equal(15, car.acceleration);
		Assert.Equal("sound powerup_ends\n", Do("wait 2.5"));
		Assert.Equal(9, car.acceleration);
		Assert.Equal("powerSpeed: 1 -> 0\n", Do("tap powerSpeed"));
		// Speed at level 0 lasts 2 s and raises maxSpeed from 50 to 80; once its count reaches 0,
		// the button is gone.
		Assert.Equal(80, car.maxSpeed);
		Do("wait 2");
		Assert.Equal(50, car.maxSpeed);
		Assert.DoesNotContain("\npowerSpeed ", Do("show"));
	}

	[Fact]
	public void BrakesPowerUpAddsSixToTheBrakes () {
		PlayerPrefs.SetInt("powerBrakes", 1);
		PlayerPrefs.SetFloat("brakescharger", 1.5f);
		CarDrive car = Load();
		Do("tap powerBrakes");
		// 19.5 is 6 above the 13.5 the car has once the power-up ends.
		Assert.Equal(19.5f, car.brakes);
		Do("wait 2");
		Assert.Equal(13.5f, car.brakes);
	}
}

public class FinishTests : Track {
	static GUIText Text (string name) {
		return GameObject.Find(name).GetComponent<GUIText>();
	}

	[Fact]
	public void FinishSavesStarsTimeOpensTheNextLevelAndPays () {
		Load();
		string output = Do(Gas + "35");
		// 35 s of gas finishes desert_1: the finish opens level 2, saves 3 stars and the time, and
		// pays 1150.
		Assert.StartsWith("sound hit\nsound won\n", output);
		Assert.Contains("open_levels: 1 -> 2\nstarsdesert_1: (none) -> 3\n", output);
		Assert.Contains("desert_1time: (none) -> 2", output);
		Assert.StartsWith("WON MONEY:   1150\nBEST TIME:   0:2", Text("bonus_text").text);
		Assert.Contains("\nrestart ", Do("show"));
		Assert.DoesNotContain("\npause ", Do("show"));
		Assert.Equal(60, GameObject.Find("ring").transform.eulerAngles.z);
		Assert.Equal("sound click1\nscene tracks\n", Do("escape"));
		Assert.Contains("stars_1 60 290 100 25 stars_3\nlevel_2 200 320 100 80 level_2\n", Do("show"));
	}

	[Fact]
	public void StarsFallAtEachThresholdThenFail () {
		Load();
		// timerStars shows the current star limit: 1:00:00 for three stars, then 1:05:00 and
		// 1:10:00 as each limit passes and a star is lost, and FAIL after the last.
		Do("tap 700 100", "wait 59");
		Assert.Equal("1:00:00", Text("timerStars").text);
		Do("wait 1");
		Assert.Equal("stars_2", GameObject.Find("starsPlayer").GetComponent<GUITexture>().texture.name);
		Assert.Equal("1:05:00", Text("timerStars").text);
		Do("wait 5");
		Assert.Equal("stars_1", GameObject.Find("starsPlayer").GetComponent<GUITexture>().texture.name);
		Assert.Equal("1:10:00", Text("timerStars").text);
		Do("wait 5");
		Assert.Equal("stars_0", GameObject.Find("starsPlayer").GetComponent<GUITexture>().texture.name);
		Assert.Equal("FAIL", Text("timerStars").text);
		Assert.StartsWith("1:10:", Text("timerPlayer").text);
	}

	[Fact]
	public void BestTimeAndStarsAreKeptOnlyIfBetterAndLevelsNeverClose () {
		PlayerPrefs.SetInt("open_levels", 10);
		PlayerPrefs.SetInt("starsmountains_1", 3);
		PlayerPrefs.SetFloat("mountains_1time", 20);
		Load("mountains_1");
		finish_level_and_stars finish = Script<finish_level_and_stars>();
		// With the star limit tightened, the run earns fewer stars and is slower than the saved
		// best of 20, so neither stars nor time are written, and open_levels is not raised from
		// 10.
		finish.starTime3 = 10;
		string output = Do(Gas + "35");
		Assert.Contains("money: 5000 -> ", output);
		Assert.DoesNotContain("open_levels", output);
		Assert.DoesNotContain("starsmountains_1", output);
		Assert.DoesNotContain("mountains_1time", output);
		Assert.StartsWith("WON MONEY:   1100\nBEST TIME:   0:20:00\nYOUR TIME:   0:2", Text("bonus_text").text);
		// A worse saved best of 40 is replaced by the new time, and the pay drops as the limits
		// are tightened further.
		PlayerPrefs.SetFloat("mountains_1time", 40);
		Load("mountains_1");
		Script<finish_level_and_stars>().starTime2 = 10;
		Script<finish_level_and_stars>().starTime3 = 5;
		Assert.Contains("mountains_1time: 40 -> 2", Do(Gas + "35"));
		Assert.StartsWith("WON MONEY:   1050\nBEST TIME:   0:2", Text("bonus_text").text);
	}
}

public class MoneyAndCameraTests : Track {
	[Fact]
	public void DrivingForwardEarnsMoneyAndBackingUpDoesNot () {
		Load();
		Do(Gas + "3");
		int metres = (int)Car.position.z;
		// About one unit of money is earned per 5 metres driven forward.
		Assert.InRange(Money - 5000, metres / 5 - 3, metres / 5 + 1);
		// Two brake holds drive the car back behind where it was, and further reversing earns
		// nothing.
		Do(Brake + "3", Brake + "3");
		Assert.True(Car.position.z < metres);
		int earned = Money;
		Do(Brake + "3");
		Assert.Equal(earned, Money);
	}

	[Fact]
	public void CameraFollowsAndPointersFollowTheSpeed () {
		Load();
		Do(Gas + "3");
		Assert.InRange(GameObject.Find("Camera").transform.position.z, Car.position.z - 1, Car.position.z);
		string[] draws = Player.draws.ToArray();
		// Two pointers are drawn per frame while driving. When paused, the first is drawn at y
		// 2900, and with the speedometer pref at 0 nothing is drawn.
		Assert.Equal(2, draws.Length);
		Assert.StartsWith("draw pointer 40 400 100 10 -1", draws[0]);
		Assert.NotEqual("-180", draws[0].Split(' ')[6]);
		Do("tap pause");
		Assert.StartsWith("draw pointer 40 2900 ", Player.draws[0]);
		PlayerPrefs.SetInt("speedometer", 0);
		Load();
		Assert.Empty(Player.draws);
		Assert.DoesNotContain("\nspeedometer ", Do("show"));
	}
}

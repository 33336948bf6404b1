// The scenes' objects, built in code as Unity would load them from the scene files, and the resources.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registers each scene's builder by name, plus the resources that scripts load; builders create
/// the objects directly, and all but Menu end with Link to fill script references by name.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Thirty track scenes in level order; the scene at index i is built as track i + 1.
	/// </summary>
	public static readonly string[] tracks = { "desert_1", "desert_2", "desert_3", "desert_4", "desert_5", "desert_6", "desert_7", "mountains_1", "mountains_2", "mountains_3", "mountains_4", "mountains_5", "town_1", "town_2", "town_3", "town_4", "town_5", "town_6", "town_7", "town_8", "town_9", "town_10", "village_1", "village_2", "village_3", "village_4", "village_5", "village_6", "village_7", "village_8" };
	public static readonly string[] cars = { "charger", "lancer", "camaro", "gallardo", "monster", "btr", "hummer", "porshe" };
	/// <summary>
	/// Each switch gets an _on and an _off button on the same spot.
	/// </summary>
	static readonly string[] switches = { "one_headlight", "red_lights", "music", "sound", "dust", "plants", "antialiasing", "speedometer", "opp_cam", "damage" };
	static readonly string[] parts = { "engine", "gearbox", "brakes", "tires" };

	public static void Register () {
		Player.AddScene("menu", Menu);
		Player.AddScene("auto_select", AutoSelect);
		Player.AddScene("garage", Garage);
		Player.AddScene("store", Store);
		Player.AddScene("settings", Settings);
		Player.AddScene("tracks", Tracks);
		for (int i = 0; i < tracks.Length; i++) {
			// A fresh copy per iteration, because all the lambdas would otherwise share the loop's
			// single i and see its final value when they run; with the copy, desert_1 builds track
			// 1.
			int number = i + 1;
			Player.AddScene(tracks[i], () => Track(number));
		}

		GameObject sound = new GameObject("sound");
		sound.AddComponent<SoundDontDestroy>();
		// One child per sample name, each with an AudioSource; only the names starting with music
		// play when woken.
		foreach (string name in Enum.GetNames(typeof(sample)))
			Make(name, 0, 0, 0, sound).AddComponent<AudioSource>().playOnAwake = name.StartsWith("music");
		Player.AddResource("sound", sound);
		// Both cover the whole screen.
		Player.AddResource("loading", Button("loading", 0, 0, Screen.width, Screen.height).gameObject);
		Player.AddResource("controls", Button("controls", 0, 0, Screen.width, Screen.height).gameObject);
		foreach (string car in cars) {
			GameObject model = new GameObject(car + "_garage");
			model.AddComponent<Renderer>().materials = new Material[] { new Material { name = "glass" }, new Material { name = "body_color (Instance)" } };
			// Loaded by path, e.g. Cars_garage/charger_garage; each model has a glass material and
			// a body colour material.
			Player.AddResource("Cars_garage/" + car + "_garage", model);
		}
		// Textures loaded by name or path, each a blank texture carrying that name.
		string[] textures = { "not_open", "stars_0", "stars_1", "stars_2", "stars_3", "0", "1", "2", "3", "4", "5", "pointer", "Buttons/pause_active", "Buttons/resume_active", "Buttons/restart_active", "Buttons/exit_active", "Buttons/turnover_active" };
		foreach (string texture in textures)
			Player.AddResource(texture, Blank(texture));
	}

	/// <summary>
	/// Only the name is set, and it is what show and the draw lines print.
	/// </summary>
	static Texture2D Blank (string name) {
		return new Texture2D { name = name };
	}

	/// <summary>
	/// x, y and z are relative to the parent, or world coordinates when there is none.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z, GameObject parent = null) {
		GameObject made = new GameObject(name);
		if (parent != null)
			made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	/// <summary>
	/// The transform stays at the origin, so the screen rect equals the inset: ('back', 20, 20,
	/// 100, 50) covers x 20 to 120 and y 20 to 70.
	/// </summary>
	static GUITexture Button (string name, float x, float y, float width, float height) {
		GUITexture element = new GameObject(name).AddComponent<GUITexture>();
		element.pixelInset = new Rect(x, y, width, height);
		element.texture = Blank(name);
		return element;
	}

	/// <summary>
	/// A text at a pixel offset; its rect is a point there.
	/// </summary>
	static GUIText Label (string name, float x, float y) {
		GUIText element = new GameObject(name).AddComponent<GUIText>();
		element.pixelOffset = new Vector2(x, y);
		return element;
	}

	/// <summary>
	/// Sets the transform's y, which the screen rect multiplies by the screen height: y -10 puts an
	/// element 4800 pixels below the screen, so show and tap skip it, and pause's inset y of -70
	/// with y 1 lands at 410.
	/// </summary>
	static T Place<T> (T element, float y) where T : Component {
		element.transform.position = new Vector3(0, y, 0);
		return element;
	}

	/// <summary>
	/// The scale sets the box size, and one Collider is added, either a trigger or solid.
	/// </summary>
	static Collider Box (GameObject made, float width, float height, float length, bool trigger) {
		made.transform.localScale = new Vector3(width, height, length);
		Collider box = made.AddComponent<Collider>();
		box.isTrigger = trigger;
		return box;
	}

	// Fills the scripts' public references as a scene file would: each GUI element and texture field by its name.
	static void Link () {
		foreach (MonoBehaviour script in (MonoBehaviour[])UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
			foreach (FieldInfo field in script.GetType().GetFields())
				if (field.GetValue(script) == null) {
					// Find returns the first object with the field's name, so when names repeat,
					// the earliest one made wins.
					GameObject named = GameObject.Find(field.Name);
					// A GUI element field takes the named object's component of its type, or null
					// if it has none; a Texture2D field gets a new blank texture named after the
					// field; other fields stay empty.
					if (typeof(GUIElement).IsAssignableFrom(field.FieldType) && named != null)
						field.SetValue(script, named.GetComponent(field.FieldType));
					else if (field.FieldType == typeof(Texture2D))
						field.SetValue(script, Blank(field.Name));
				}
	}

	static void Menu () {
		// Placed by share of the screen: 49% of 800 is 392 and 40.5% of 480 is 194.4. Menu does
		// not call Link, so its scripts keep any empty fields.
		Button("gear", Screen.width * 49 / 100f, Screen.height * 40.5f / 100, 60, 60).gameObject.AddComponent<menu>();
		Label("money", 680, 450).gameObject.AddComponent<money>();
	}

	static void Settings () {
		Button("back", 20, 20, 100, 50).gameObject.AddComponent<settings>();
		for (int i = 0; i < switches.Length; i++) {
			// Two columns 300 apart and rows 75 apart from the top: switch 0 sits at (150,380), 1
			// at (450,380), 2 at (150,305) and 9 at (450,80).
			float x = 150 + i % 2 * 300, y = 380 - i / 2 * 75;
			Button(switches[i] + "_on", x, y, 120, 50);
			Button(switches[i] + "_off", x, y, 120, 50);
		}
		Link();
	}

	static void AutoSelect () {
		GameObject camera = Make("Camera", 0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<Auto_select>();
		Button("back", 20, 400, 100, 50);
		// The confirm dialog starts off screen at y -10.
		Place(Button("confirm_back", 250, 110, 300, 60), -10);
		Place(Button("confirm_true", 250, 30, 120, 60), -10);
		Place(Button("confirm_false", 430, 30, 120, 60), -10);
		for (int i = 0; i < cars.Length; i++) {
			// Cars stand 10 apart along x; every car but the first also gets a buy box at z -5.
			Box(Make(cars[i], i * 10, 0, 0), 4, 2, 4, false).gameObject.AddComponent<carRotation>();
			if (i > 0)
				Box(Make("car_buy_" + cars[i], i * 10, 0, -5), 3, 1.5f, 0.5f, false);
		}
		Link();
	}

	static void Garage () {
		GameObject pivot = Make("camPivot", 0, 0, 0);
		pivot.transform.eulerAngles = new Vector3(0, 0, 320);
		pivot.AddComponent<garage>().camPivot = pivot;
		string[] buttons = { "start", "back", "store", "multiplayer" };
		for (int i = 0; i < buttons.Length; i++) {
			// Zero insets leave placement to Buttons_autosize; positionX runs 14, 38, 62 and 86
			// for start, back, store and multiplayer.
			Buttons_autosize size = Button(buttons[i], 0, 0, 0, 0).gameObject.AddComponent<Buttons_autosize>();
			size.buttonWidth = 14;
			size.deltaWidthHeight = 2;
			size.positionX = 14 + i * 24;
			size.positionY = 8;
			size.gameObject.AddComponent<sound>().soundToPlay = sample.click1;
		}

		upgrade_background back = Button("upgrade_back", 0, 0, 0, 0).gameObject.AddComponent<upgrade_background>();
		back.buttonWidth = 50;
		back.deltaWidthHeight = 1.25f;
		upgrade_slide slide = Button("upgrade_button", 0, 0, 0, 0).gameObject.AddComponent<upgrade_slide>();
		slide.buttonWidth = 6;
		slide.deltaWidthHeight = 0.5f;
		// Three entries per part, in the order now, next, buy: engine 0 to 2, gearbox 3 to 5,
		// brakes 6 to 8 and tires 9 to 11; prices holds one label per part.
		slide.buttons = new GUIElement[12];
		slide.prices = new GUIElement[4];
		for (int i = 0; i < parts.Length; i++) {
			// Rows 70 apart, at y 330, 260, 190 and 120.
			float y = 330 - i * 70;
			slide.buttons[i * 3] = Button(parts[i] + "_now", 20, y, 70, 50);
			slide.buttons[i * 3 + 1] = Button(parts[i] + "_next", 100, y, 70, 50);
			slide.buttons[i * 3 + 2] = Button(parts[i] + "_buy", 280, y, 100, 50);
			slide.prices[i] = Label(parts[i] + "_price", 180, y + 30);
		}
		// The position arrays match the button and price counts and start at zero.
		slide.positions_buttons = new float[12];
		slide.positions_prices = new float[4];
		Button("confirm_back", 470, 330, 200, 50).gameObject.AddComponent<upgrade>();
		Button("confirm_true", 470, 250, 90, 60);
		Button("confirm_false", 580, 250, 90, 60);

		colorChange paint = Button("colorBackground", 0, 0, 0, 0).gameObject.AddComponent<colorChange>();
		colorSlide tab = Button("colorSlider", 750, 200, 50, 80).gameObject.AddComponent<colorSlide>();
		// Seven controls: R, G and B, their three _line bars and color_buy; positionsGUI gets one
		// slot for each.
		tab.colorGUI = new GUITexture[] { Button("R", 800, 0, 40, 20), Button("G", 850, 0, 40, 20), Button("B", 900, 0, 40, 20), Button("R_line", 818, 134, 4, 299), Button("G_line", 868, 134, 4, 299), Button("B_line", 918, 134, 4, 299), Button("color_buy", 800, 75, 120, 40) };
		tab.positionsGUI = new float[tab.colorGUI.Length];
		Link();
		// These three assignments run after Link, so they copy whatever Link put in those fields.
		paint.colorSlide = tab.colorSlider;
		tab.background = paint.colorBackground;
		back.tuning = slide.upgrade_button;
	}

	static void Store () {
		store shop = Button("back", 20, 20, 100, 50).gameObject.AddComponent<store>();
		// Six parallel arrays, with one entry per power.
		shop.powersBack = new GUIElement[3];
		shop.powersBuy = new GUIElement[3];
		shop.powersUpgrade = new GUIElement[3];
		shop.powersCount = new GUIElement[3];
		shop.powersLevelMoneyUpgrade = new GUIElement[3];
		shop.powersLevelGUI = new GUIElement[3];
		for (int i = 0; i < 3; i++) {
			// Columns 260 apart, at x 40, 300 and 560.
			float x = 40 + i * 260;
			shop.powersBack[i] = Button("powerBack_" + i, x, 380, 220, 60);
			shop.powersLevelGUI[i] = Button("powerLevel_" + i, x, 320, 220, 40);
			shop.powersCount[i] = Label("powerCount_" + i, x + 10, 290);
			shop.powersLevelMoneyUpgrade[i] = Label("powerPrice_" + i, x + 130, 290);
			shop.powersBuy[i] = Button("powerBuy_" + i, x, 200, 100, 60);
			shop.powersUpgrade[i] = Button("powerUpgrade_" + i, x + 120, 200, 100, 60);
		}
		// Eleven textures, level_0 to level_10.
		shop.powerLevelTextures = new Texture2D[11];
		for (int i = 0; i <= 10; i++)
			shop.powerLevelTextures[i] = Blank("level_" + i);
		Link();
	}

	static void Tracks () {
		tracks list = Button("back", 680, 420, 100, 50).gameObject.AddComponent<tracks>();
		list.levels = new GUIElement[30];
		list.starsLevels = new GUIElement[30];
		list.scrollTouch = new Transform[60];
		for (int i = 0; i < 30; i++) {
			// Pages of 15: five columns 140 apart and three rows 120 apart, so level 16 sits where
			// level 1 does; each star strip goes 30 below its level.
			float x = 60 + i % 5 * 140, y = 320 - i % 15 / 5 * 120;
			list.levels[i] = Button("level_" + (i + 1), x, y, 100, 80);
			list.starsLevels[i] = Button("stars_" + (i + 1), x, y - 30, 100, 25);
			// scrollTouch holds the 30 level transforms first, then the 30 star transforms.
			list.scrollTouch[i] = list.levels[i].transform;
			list.scrollTouch[30 + i] = list.starsLevels[i].transform;
		}
		Link();
	}

	static void Track (int number) {
		// The car takes the name saved under car, or an empty name when none is saved.
		GameObject car = Make(PlayerPrefs.GetString("car"), 0, 0.5f, 0);
		Box(car, 2, 1, 4, false);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		CarDrive drive = car.AddComponent<CarDrive>();
		car.AddComponent<CarCamera>();
		car.AddComponent<money_count>();
		drive.wheelRadius = 0.4f;
		drive.wheelCollider = new WheelCollider[4];
		drive.wheelTransform = new Transform[4];
		drive.wheelRPM = new float[4];
		for (int i = 0; i < 4; i++) {
			// Even wheels go on the left (x -1) and odd ones on the right; wheels 0 and 1 are in
			// front (z 1.3), so wheel 3 sits at (1, 0, -1.3).
			float x = i % 2 == 0 ? -1 : 1, z = i < 2 ? 1.3f : -1.3f;
			drive.wheelCollider[i] = Make("wheelCollider_" + i, x, 0, z, car).AddComponent<WheelCollider>();
			drive.wheelTransform[i] = Make("wheel_" + i, x, 0, z, car).transform;
		}
		drive.CenterOfMass = Make("CenterOfMass", 0, -0.3f, 0, car).transform;
		drive.stop1 = Make("stop1", -0.8f, 0.2f, -2, car).AddComponent<Light>();
		drive.stop2 = Make("stop2", 0.8f, 0.2f, -2, car).AddComponent<Light>();
		drive.stop1.enabled = drive.stop2.enabled = false;
		drive.light1 = Make("light1", -0.8f, 0.2f, 2, car).AddComponent<Light>();
		drive.light2 = Make("light2", 0.8f, 0.2f, 2, car).AddComponent<Light>();
		drive.dusts = new ParticleEmitter[] { Make("dust1", -1, -0.4f, -1.3f, car).AddComponent<ParticleEmitter>(), Make("dust2", 1, -0.4f, -1.3f, car).AddComponent<ParticleEmitter>() };
		Make("Camera", 0, 3, -8).AddComponent<Camera>();

		// Background, resume, restart, exit, turnOver and starsLevel start off screen at y -10;
		// pause, at y 1, shows at (730, 410).
		Place(Button("background", 150, 320, 500, 140), -10);
		Place(Button("pause", 730, -70, 60, 60), 1);
		string[] buttons = { "resume", "restart", "exit", "turnOver" };
		for (int i = 0; i < buttons.Length; i++)
			Place(Button(buttons[i], 130 + i * 140, 250, 120, 60), -10);
		Place(Button("starsLevel", 340, 330, 120, 40), -10);
		Button("speedometer", 20, 330, 140, 140);
		Button("pointerSpeed", 40, 400, 100, 10);
		Button("pointerRPM", 40, 360, 100, 10);
		Button("powerGas", 180, 410, 60, 50);
		Button("powerSpeed", 250, 410, 60, 50);
		Button("powerBrakes", 320, 410, 60, 50);
		Button("starsPlayer", 560, 420, 100, 40);
		Label("timerPlayer", 420, 470);
		Label("timerStars", 420, 445);
		Label("bonus_text", 170, 440);

		// The course runs along z: a mud trigger at 70, a solid barrel at 120, a circle trigger
		// with its ring at 180 and a finish trigger at 250.
		Box(Make("mud", 0, 0.5f, 70), 10, 5, 40, true);
		Box(Make("barrel", 0, 0.5f, 120), 1, 1, 1, false);
		Box(Make("circle", 0, 0.5f, 180), 10, 5, 2, true).gameObject.AddComponent<circle>().rotatingObjects = new Transform[] { Make("ring", 0, 3, 180).transform };
		// open is the next track's number, so track 30 gives 31.
		Box(Make("finish", 0, 0.5f, 250), 10, 5, 2, true).gameObject.AddComponent<finish_level_and_stars>().open = number + 1;
		Make("plants", 5, 0, 30);
		string[] sounds = { "won", "hit", "wheels_hit" };
		foreach (string name in sounds)
			Make(name, 0, 0, 0).AddComponent<AudioSource>();
		Link();
	}
}

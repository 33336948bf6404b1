/*
 * Drives a touch-controlled car in a race scene and runs its in-race pause menu, timed power-ups,
 * lights, dust, engine sound and collision sounds. Start reads settings and per-car upgrades from
 * PlayerPrefs and looks up the HUD elements by name. Each frame, Update turns touches into a
 * signed throttle, sets wheel torques against speed limits and updates the visuals. Trigger
 * callbacks and PowerTimer coroutines change maxSpeed, acceleration and brakes while the race
 * runs. Menus are shown and hidden only by moving GUI elements vertically, and the exit button's y
 * value doubles as the paused-menu state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarDrive : MonoBehaviour
{
	private string carName;
	/// <summary>
	/// Speed limits captured after upgrades are applied, so leaving mud or ending a speed power-up
	/// can return to the car's upgraded values.
	/// </summary>
	private float maxSpeedFreeze, maxReverseSpeedFreeze;

	public float maxSpeed = 50, acceleration = 9;
	public float brakes = 12, deceleration = 8;
	public float maxReverseSpeed = 20, wheelRadius;
	private float speed;
	
	public WheelCollider[] wheelCollider;
	public Transform[] wheelTransform;
	public float[] wheelRPM;

	public Transform CenterOfMass;
	private int one_headlight, red_lights;
	public Light stop1, stop2, light1, light2;
	public ParticleEmitter[] dusts;

	/// <summary>
	/// not_pause gates throttle and light input from touches; isFinished stops the pause-on-focus
	/// path and makes Escape leave the race.
	/// </summary>
	private bool turnOnLight = false, not_pause = true, isFinished = false;
	
	private float scr_width, scr_height, gas = 0;
	public GUIElement pause_background, pause, resume, restart, exit, turnOver;

	/// <summary>
	/// For each power-up, the first flag marks that a timer was requested and the second that its
	/// bonus is currently applied, so a bonus is never added twice.
	/// </summary>
	private bool timerGas = false, timerGasEnabled = false;
	private float powerGasLevel;
	private GUIElement powerGas;
	private bool timerSpeed = false, timerSpeedEnabled = false;
	private float powerSpeedLevel;
	private GUIElement powerSpeed;
	private bool timerBrakes = false, timerBrakesEnabled = false;
	private float powerBrakesLevel;
	private GUIElement powerBrakes;

	private GUIText timerStars;
	private GUITexture starsPlayer, speedometer;

	/// <summary>
	/// Name of the button a touch began on; a button acts only when a touch ends over the same
	/// button.
	/// </summary>
	private string whatButtonIsTouched = "";

	private Texture2D pauseTexture, resumeTexture, restartTexture, exitTexture, turnOverTexture;
	public Texture2D pauseTextureActive, resumeTextureActive, restartTextureActive, exitTextureActive, turnOverTextureActive;

	private GameObject samples_arr;
	/// <summary>
	/// PlayerPrefs switches read once in Start, where 1 means on.
	/// </summary>
	private int musicIsOn, soundIsOn, dustIsOn, speedometer_on;

	/// <summary>
	/// Shows or hides a HUD element by moving only its y position: 0 to 1 is on screen, while
	/// values such as 10, 100 or -10 place it off screen.
	/// </summary>
	private static void SetPositionY(Component target, float y)
	{
		Vector3 position = target.transform.position;
		position.y = y;
		target.transform.position = position;
	}

	/// <summary>
	/// When called with true while racing and not finished, opens the pause menu with the same
	/// layout the pause button uses. Power-up buttons shift by +10 rather than to a fixed value, so
	/// a button Start already hid stays hidden when the menu closes.
	/// </summary>
	public void OnApplicationFocus(bool is_pause)
	{
		if (is_pause && not_pause && !isFinished) {
			Time.timeScale = 0;
			not_pause = false;
			if (PlayerPrefs.GetInt("sound") == 1) audio.mute = true;

			SetPositionY(pause, 11);
			SetPositionY(pause_background, 0);
			SetPositionY(resume, 0);
			SetPositionY(restart, 0);
			SetPositionY(exit, 0);
			SetPositionY(powerGas, powerGas.transform.position.y+10);
			SetPositionY(powerSpeed, powerSpeed.transform.position.y+10);
			SetPositionY(powerBrakes, powerBrakes.transform.position.y+10);
			SetPositionY(timerStars, 10);
			SetPositionY(starsPlayer, 10);
			SetPositionY(turnOver, 0);
			if (speedometer_on != 0) SetPositionY(speedometer, 10);
		}
	}

	public void OnTriggerEnter(Collider other)  
	{
		// Crossing the finish removes throttle, since gas is later multiplied by acceleration, and
		// adds 20 to the coasting brake torque so the car slows to a stop.
		if (!isFinished && other.name == "finish") {
			acceleration = 0;
			deceleration = deceleration+20;
			isFinished = true;
		} else if (other.name == "mud") {
			maxSpeed = 10;
			maxReverseSpeed = 10;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.name == "mud") {
			// Restores the limits saved in Start, adding the +30 bonus back if a speed power-up is
			// still running.
			maxSpeed = timerSpeedEnabled ? maxSpeedFreeze+30 : maxSpeedFreeze;
			maxReverseSpeed = maxReverseSpeedFreeze;
		}	
	}

	public void Start()
	{
		if (PlayerPrefs.GetInt("antialiasing") == 1) QualitySettings.antiAliasing = 4;
		else QualitySettings.antiAliasing = 0;
		QualitySettings.maxQueuedFrames = 0;

		// Moves the rigidbody's centre of mass to a marker object, which changes how easily the
		// car tips over.
		rigidbody.centerOfMass = CenterOfMass.localPosition;

		one_headlight = PlayerPrefs.GetInt("one_headlight");
		red_lights = PlayerPrefs.GetInt("red_lights");

		scr_width = Screen.width;
		scr_height = Screen.height;

		carName = PlayerPrefs.GetString("car");		
		// Per-car upgrades are stored under the base name followed by the car name; for example,
		// with car "X" and "speedX" = 10, maxSpeed becomes 60.
		maxSpeed = maxSpeed+PlayerPrefs.GetFloat("speed"+carName);
		acceleration = acceleration+PlayerPrefs.GetFloat("accelerate"+carName);
		brakes = brakes+PlayerPrefs.GetFloat("brakes"+carName);
		// These values must be taken after the upgrade lines above, or mud exit and power-up
		// expiry would fall back to values without upgrades.
		maxSpeedFreeze = maxSpeed;
		maxReverseSpeedFreeze = maxReverseSpeed;
		// Overwrites the inspector values with scene objects found by name, so the scene must
		// contain every one of these objects.
		pause_background = GameObject.Find("background").GetComponent(typeof(GUITexture)) as GUITexture;
		pause = GameObject.Find("pause").GetComponent(typeof(GUITexture)) as GUITexture;
		resume = GameObject.Find("resume").GetComponent(typeof(GUITexture)) as GUITexture;
		restart = GameObject.Find("restart").GetComponent(typeof(GUITexture)) as GUITexture;
		exit = GameObject.Find("exit").GetComponent(typeof(GUITexture)) as GUITexture;
		turnOver = GameObject.Find("turnOver").GetComponent(typeof(GUITexture)) as GUITexture;		
		speedometer = GameObject.Find("speedometer").GetComponent(typeof(GUITexture)) as GUITexture;

		powerGas = GameObject.Find("powerGas").GetComponent(typeof(GUITexture)) as GUITexture;
		powerSpeed = GameObject.Find("powerSpeed").GetComponent(typeof(GUITexture)) as GUITexture;
		powerBrakes = GameObject.Find("powerBrakes").GetComponent(typeof(GUITexture)) as GUITexture;
		// A power-up's duration in seconds is its stored level plus 2; for example, level 3 gives
		// 5 seconds.
		powerGasLevel = PlayerPrefs.GetInt("powerGasLevel")+2;
		powerSpeedLevel = PlayerPrefs.GetInt("powerSpeedLevel")+2;
		powerBrakesLevel = PlayerPrefs.GetInt("powerBrakesLevel")+2;
		// Hides a power-up button when none are owned; later menu moves shift it by ±10 relative
		// to this position, so it stays off screen.
		if (PlayerPrefs.GetInt("powerGas") == 0) SetPositionY(powerGas, powerGas.transform.position.y+10);
		if (PlayerPrefs.GetInt("powerSpeed") == 0) SetPositionY(powerSpeed, powerSpeed.transform.position.y+10);
		if (PlayerPrefs.GetInt("powerBrakes") == 0) SetPositionY(powerBrakes, powerBrakes.transform.position.y+10);

		timerStars = GameObject.Find("timerStars").GetComponent(typeof(GUIText)) as GUIText;
		starsPlayer = GameObject.Find("starsPlayer").GetComponent(typeof(GUITexture)) as GUITexture;

		// Keeps the normal button textures so they can be put back after a touch has swapped in
		// the active ones.
		pauseTexture = pause.guiTexture.texture as Texture2D;
		resumeTexture = resume.guiTexture.texture as Texture2D;
		restartTexture = restart.guiTexture.texture as Texture2D;
		exitTexture = exit.guiTexture.texture as Texture2D;
		turnOverTexture = turnOver.guiTexture.texture as Texture2D;
		pauseTextureActive = Resources.Load("Buttons/pause_active") as Texture2D;
		resumeTextureActive = Resources.Load("Buttons/resume_active") as Texture2D;
		restartTextureActive = Resources.Load("Buttons/restart_active") as Texture2D;
		exitTextureActive = Resources.Load("Buttons/exit_active") as Texture2D;
		turnOverTextureActive = Resources.Load("Buttons/turnover_active") as Texture2D;
		samples_arr = GameObject.Find("sound");
		// Menu music is silenced during the race and unmuted again when leaving to the tracks
		// scene.
		GameObject.Find("music1").audio.mute = true;
		GameObject.Find("music2").audio.mute = true;
		musicIsOn = PlayerPrefs.GetInt("music");
		soundIsOn = PlayerPrefs.GetInt("sound");
		dustIsOn = PlayerPrefs.GetInt("dust");
		speedometer_on = PlayerPrefs.GetInt("speedometer");

		if (speedometer_on == 0) SetPositionY(speedometer, 100);
		if (soundIsOn == 0) audio.mute = true;
		if (PlayerPrefs.GetInt("plants") == 0) Destroy(GameObject.Find("plants"));
	}
	
	public void Update() 
	{
		// Escape leaves the race when finished; otherwise it toggles the pause menu, and exit.y ==
		// 0 means the menu is open.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (soundIsOn == 1) {
				GameObject.Find("click1").audio.Stop();
				GameObject.Find("click1").audio.Play();
			}
			if (isFinished) {
				if (musicIsOn == 1) {
					GameObject.Find("music1").audio.mute = false;
					GameObject.Find("music2").audio.mute = false;
				}
				Time.timeScale = 1;
				// Every GUITexture is moved off screen so the old HUD doesn't show while the
				// loading object and the next scene appear.
				foreach (GUITexture item in FindObjectsOfType(typeof(GUITexture))) SetPositionY(item, 100);
				Instantiate(Resources.Load("loading"));
				Application.LoadLevelAsync("tracks");
			} else if (exit.transform.position.y == 0) {
				Time.timeScale = 1;
				not_pause = true;
				if (soundIsOn == 1) audio.mute = false;

				SetPositionY(pause, 1);
				SetPositionY(pause_background, -10);
				SetPositionY(resume, -10);
				SetPositionY(restart, -10);
				SetPositionY(exit, -10);
				SetPositionY(powerGas, powerGas.transform.position.y-10);
				SetPositionY(powerSpeed, powerSpeed.transform.position.y-10);
				SetPositionY(powerBrakes, powerBrakes.transform.position.y-10);
				SetPositionY(timerStars, 0);
				SetPositionY(starsPlayer, 0);
				SetPositionY(turnOver, -10);
				if (speedometer_on != 0) SetPositionY(speedometer, 0);
			} else if (exit.transform.position.y != 0) {
				Time.timeScale = 0;
				not_pause = false;
				if (soundIsOn == 1) audio.mute = true;

				SetPositionY(pause, 11);
				SetPositionY(pause_background, 0);
				SetPositionY(resume, 0);
				SetPositionY(restart, 0);
				SetPositionY(exit, 0);
				SetPositionY(powerGas, powerGas.transform.position.y+10);
				SetPositionY(powerSpeed, powerSpeed.transform.position.y+10);
				SetPositionY(powerBrakes, powerBrakes.transform.position.y+10);
				SetPositionY(timerStars, 10);
				SetPositionY(starsPlayer, 10);
				SetPositionY(turnOver, 0);
				if (speedometer_on != 0) SetPositionY(speedometer, 10);
			}
		}
		
		// Restarts the engine loop whenever it has stopped.
		if (!audio.isPlaying) audio.Play();
		// gas is rebuilt from the touches each frame; if several touches are held, the last one
		// processed decides the throttle.
		gas = 0;
		foreach (Touch touch in Input.touches) {
			Vector2 touchPos = touch.position;

			// On touch start, any button under the finger is marked and, for menu buttons, shown
			// with its active texture.
			if (touch.phase == TouchPhase.Began) 
			{
				if (turnOver.HitTest(touch.position)) {
					whatButtonIsTouched = "turnOver";
					turnOver.guiTexture.texture = turnOverTextureActive;
				}
				if (pause.HitTest(touch.position)) {
					whatButtonIsTouched = "pause";
					pause.guiTexture.texture = pauseTextureActive;
				}
				if (restart.HitTest(touch.position)) { 
					whatButtonIsTouched = "restart";
					restart.guiTexture.texture = restartTextureActive;
				}
				if (resume.HitTest(touch.position)) { 
					whatButtonIsTouched = "resume";
					resume.guiTexture.texture = resumeTextureActive;
				}
				if (exit.HitTest(touch.position)) { 
					whatButtonIsTouched = "exit";
					exit.guiTexture.texture = exitTextureActive;
				}
				if (powerGas.HitTest(touch.position)) whatButtonIsTouched = "powerGas";
				if (powerSpeed.HitTest(touch.position)) whatButtonIsTouched = "powerSpeed";
				if (powerBrakes.HitTest(touch.position)) whatButtonIsTouched = "powerBrakes";
			}
			// On touch end, a button acts only if the finger is still over it and it was the one
			// the touch began on.
			if (touch.phase == TouchPhase.Ended) 
			{
				if (pause.HitTest(touch.position) && whatButtonIsTouched == "pause") {
					Time.timeScale = 0;
					not_pause = false;
					if (soundIsOn == 1) audio.mute = true;
	
					SetPositionY(pause, 11);
					SetPositionY(pause_background, 0);
					SetPositionY(resume, 0);
					SetPositionY(restart, 0);
					SetPositionY(exit, 0);
					SetPositionY(powerGas, powerGas.transform.position.y+10);
					SetPositionY(powerSpeed, powerSpeed.transform.position.y+10);
					SetPositionY(powerBrakes, powerBrakes.transform.position.y+10);
					SetPositionY(timerStars, 10);
					SetPositionY(starsPlayer, 10);
					SetPositionY(turnOver, 0);
					if (speedometer_on != 0) SetPositionY(speedometer, 10);
				}

				// Turning the car over costs 500 money and needs at least that much; it closes the
				// menu, lifts the car 3 units and keeps only its heading, so pitch and roll become
				// zero.
				if (turnOver.HitTest(touch.position) && whatButtonIsTouched == "turnOver" && PlayerPrefs.GetInt("money") >= 500) {
					if (soundIsOn == 1) {
						GameObject.Find("purchase").audio.Stop();
						GameObject.Find("purchase").audio.Play();
					}
					Time.timeScale = 1;
					not_pause = true;
					if (soundIsOn == 1) audio.mute = false;

					SetPositionY(pause, 1);
					SetPositionY(pause_background, -10);
					SetPositionY(resume, -10);
					SetPositionY(restart, -10);
					SetPositionY(exit, -10);
					SetPositionY(powerGas, powerGas.transform.position.y-10);
					SetPositionY(powerSpeed, powerSpeed.transform.position.y-10);
					SetPositionY(powerBrakes, powerBrakes.transform.position.y-10);
					SetPositionY(timerStars, 0);
					SetPositionY(starsPlayer, 0);
					SetPositionY(turnOver, -10);
					if (speedometer_on != 0) SetPositionY(speedometer, 0);

					SetPositionY(this, transform.position.y+3);
					Quaternion rotation = transform.rotation;
					Vector3 euler = rotation.eulerAngles;
					euler.x = 0;
					euler.z = 0;
					rotation.eulerAngles = euler;
					transform.rotation = rotation;
					
					PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money")-500);
				} 

				if (resume.HitTest(touch.position) && whatButtonIsTouched == "resume") {
					Time.timeScale = 1;
					not_pause = true;
					if (soundIsOn == 1) audio.mute = false;

					SetPositionY(pause, 1);
					SetPositionY(pause_background, -10);
					SetPositionY(resume, -10);
					SetPositionY(restart, -10);
					SetPositionY(exit, -10);
					SetPositionY(powerGas, powerGas.transform.position.y-10);
					SetPositionY(powerSpeed, powerSpeed.transform.position.y-10);
					SetPositionY(powerBrakes, powerBrakes.transform.position.y-10);
					SetPositionY(timerStars, 0);
					SetPositionY(starsPlayer, 0);
					SetPositionY(turnOver, -10);
					if (speedometer_on != 0) SetPositionY(speedometer, 0);
				} 

				if (restart.HitTest(touch.position) && whatButtonIsTouched == "restart") { 
					Time.timeScale = 1;
					foreach (GUITexture item in FindObjectsOfType(typeof(GUITexture))) SetPositionY(item, 100);
					Instantiate(Resources.Load("controls"));
					// Reloads the current scene to restart the race, after spawning the "controls"
					// resource.
					Application.LoadLevelAsync(Application.loadedLevel);
				}

				if (exit.HitTest(touch.position) && whatButtonIsTouched == "exit") {
					if (musicIsOn == 1) {
						GameObject.Find("music1").audio.mute = false;
						GameObject.Find("music2").audio.mute = false;
					}
					Time.timeScale = 1;
					foreach (GUITexture item in FindObjectsOfType(typeof(GUITexture))) SetPositionY(item, 100);
					Instantiate(Resources.Load("loading"));
					Application.LoadLevelAsync("tracks");
				}

				// Spends one stored power-up and sets its flag before starting the coroutine,
				// because PowerTimer applies the bonus only when that flag is set. The !timerGas
				// check blocks a second use while one is running.
				if (!timerGas && PlayerPrefs.GetInt("powerGas") > 0 && powerGas.HitTest(touch.position) && whatButtonIsTouched == "powerGas") {
					PlayerPrefs.SetInt("powerGas", PlayerPrefs.GetInt("powerGas")-1);
					timerGas = true;
					StartCoroutine(PowerTimer(powerGasLevel, "gas"));
				}
				if (!timerSpeed && PlayerPrefs.GetInt("powerSpeed") > 0 && powerSpeed.HitTest(touch.position) && whatButtonIsTouched == "powerSpeed") {
					PlayerPrefs.SetInt("powerSpeed", PlayerPrefs.GetInt("powerSpeed")-1);
					timerSpeed = true;
					StartCoroutine(PowerTimer(powerSpeedLevel, "speed"));
				}
				if (!timerBrakes && PlayerPrefs.GetInt("powerBrakes") > 0 && powerBrakes.HitTest(touch.position) && whatButtonIsTouched == "powerBrakes") {
					PlayerPrefs.SetInt("powerBrakes", PlayerPrefs.GetInt("powerBrakes")-1);
					timerBrakes = true;
					StartCoroutine(PowerTimer(powerBrakesLevel, "brakes"));
				}

				// Whenever a button was marked, all menu textures go back to normal at touch end,
				// even if no action fired.
				if (whatButtonIsTouched != "") {
					whatButtonIsTouched = "";
					turnOver.guiTexture.texture = turnOverTexture;
					resume.guiTexture.texture = resumeTexture;
					restart.guiTexture.texture = restartTexture;
					exit.guiTexture.texture = exitTexture;
					pause.guiTexture.texture = pauseTexture;
				}
			}
			if (not_pause) {
				// A touch beginning in the top-right quarter toggles the headlights.
				if (touch.phase == TouchPhase.Began && touchPos.y > scr_height/2 && touchPos.x > scr_width/2) {
					turnOnLight = !turnOnLight; //Lights
				}

				// Bottom-left half is reverse (-1) and bottom-right half is forward (+1); the top
				// half gives no throttle.
				if (touchPos.y < scr_height/2) {
					if (touchPos.x < scr_width/2) gas = -1;
					if (touchPos.x > scr_width/2) gas = 1;
				} else gas = 0;
				
				if (touch.phase == TouchPhase.Ended) gas = 0;
			} 
		} //End touches
		
		// Scales direction into motor torque; for example, with acceleration 9 and no upgrade,
		// forward gives 9 and reverse gives -9. After the finish, acceleration is 0, so gas stays
		// 0.
		gas = gas*acceleration;
		
		// wheelRPM must have at least as many entries as wheelCollider.
		for (int i = 0; i < wheelCollider.Length; i++) wheelRPM[i] = wheelCollider[i].rpm;
		// Wheel circumference times rpm gives distance per minute; ×60/1000 gives km/h if
		// wheelRadius is in metres. For example, r = 0.4 and 300 rpm give about 45.2.
		speed = 2 * 3.1415f * wheelRadius * wheelRPM[0] * 60 / 1000;
		
		// Forward throttle drives the wheels up to maxSpeed, brakes above it, and brakes while the
		// car still rolls backwards, so pressing forward first stops a reversing car.
		if (gas > 0) {
			if (speed >= 0) {
				if (speed <= maxSpeed) foreach (WheelCollider wheel in wheelCollider) { wheel.motorTorque = gas; wheel.brakeTorque = 0; }
				else if (speed > maxSpeed) foreach (WheelCollider wheel in wheelCollider) { wheel.motorTorque = 0; wheel.brakeTorque = brakes; }
			} else if (speed < 0) foreach (WheelCollider wheel in wheelCollider) { wheel.motorTorque = 0; wheel.brakeTorque = brakes; }
		}

		// Mirror of the forward case, using maxReverseSpeed on the negated speed.
		if (gas < 0) {
			if (speed <= 0) {
				if (-speed <= maxReverseSpeed) foreach (WheelCollider wheel in wheelCollider) { wheel.motorTorque = gas; wheel.brakeTorque = 0; }
				else if (-speed > maxReverseSpeed) foreach (WheelCollider wheel in wheelCollider) { wheel.motorTorque = 0; wheel.brakeTorque = brakes; }
			} else if (speed > 0) foreach (WheelCollider wheel in wheelCollider) { wheel.motorTorque = 0; wheel.brakeTorque = brakes; }
		}

		// With no throttle, deceleration acts as rolling drag, and full brakes apply only while
		// speed exceeds a limit, as after entering mud.
		if (gas == 0) foreach (WheelCollider wheel in wheelCollider) { wheel.motorTorque = 0; wheel.brakeTorque = deceleration; if (speed > maxSpeed || -speed > maxReverseSpeed) wheel.brakeTorque = brakes; }
	
		WheelHit wheelHit;
		// Uses wheelCollider[i] for each wheel mesh, so wheelTransform must not be longer than
		// wheelCollider.
		for (int i = 0; i < wheelTransform.Length; i++) {
			if (wheelCollider[i].GetGroundHit(out wheelHit)) {
				// Spins the mesh by rpm/60 × 360 × deltaTime degrees; for example, 300 rpm at 0.02
				// s gives 36 degrees.
				wheelTransform[i].Rotate((wheelRPM[i] / 60) * 360 * Time.deltaTime, 0, 0);
				Vector3 groundedPosition = wheelTransform[i].localPosition;
				// Puts the mesh on the contact point, expressed in the collider's local space,
				// raised by the radius so the wheel sits on the ground.
				groundedPosition.y = wheelCollider[i].transform.InverseTransformPoint(wheelHit.point).y + wheelRadius;
				wheelTransform[i].localPosition = groundedPosition;
			} else {
				wheelTransform[i].Rotate((wheelRPM[i] / 60) * 360 * Time.deltaTime, 0, 0);
				Vector3 airPosition = wheelTransform[i].localPosition;
				// An airborne wheel hangs at full suspension extension.
				airPosition.y = -wheelCollider[i].suspensionDistance;
				wheelTransform[i].localPosition = airPosition;
			}
		}

		//Lights
		if (turnOnLight) {
			light1.enabled = true;
			// When one_headlight is set, only light1 turns on.
			if (one_headlight == 0) light2.enabled = true;
		} else { 
			light1.enabled = false;
			light2.enabled = false;
		}

		//Red lights
		if (red_lights == 1) {
			// Stop lights show when throttle opposes the front wheel's spin, meaning the car is
			// braking in either direction.
			if (wheelRPM[0] > 0 && gas < 0) {
				stop1.enabled = true;
				stop2.enabled = true;
			} else if (wheelRPM[0] < 0 && gas > 0) {
				stop1.enabled = true;
				stop2.enabled = true;
			} else {
				stop1.enabled = false;
				stop2.enabled = false;
			}
		}

		//Dust
		if (dustIsOn == 1) {
			if (wheelCollider[0].isGrounded) {
				// Dust emits only while the front wheel is grounded and speed is above 20 in
				// either direction.
				if (speed > 20 || speed < -20) foreach (ParticleEmitter particle in dusts) particle.emit = true;
				else foreach (ParticleEmitter particle in dusts) particle.emit = false;
			} else foreach (ParticleEmitter particle in dusts) particle.emit = false;
		}
	
		//Audio
		if (wheelCollider[0].isGrounded) {
			// Each Lerp with 0.04 moves pitch 4% toward its target per frame, so changes are
			// smooth.
			if (gas == 0) audio.pitch = Mathf.Lerp(audio.pitch,0.4F,0.04F);
			else if (speed >= 0 && gas > 0) {
				// Forward pitch rises through speed bands that each restart at 0.4, like gear
				// changes; for example, 40 km/h targets 0.4 + 10/25 = 0.8.
				if (speed <= 5) audio.pitch = Mathf.Lerp(audio.pitch,1.4f,0.04F);
				else if (speed <= 30) audio.pitch = Mathf.Lerp(audio.pitch,0.4F+((speed-5)/25),0.04F);
				else if (speed <= 60) audio.pitch = Mathf.Lerp(audio.pitch,0.4F+((speed-30)/25),0.04F);
				else if (speed <= 90) audio.pitch = Mathf.Lerp(audio.pitch,0.4F+((speed-60)/25),0.04F);
				else if (speed <= 120) audio.pitch = Mathf.Lerp(audio.pitch,0.4F+((speed-90)/25),0.04F);
				else if (speed > 120) audio.pitch = Mathf.Lerp(audio.pitch,0.4F+((speed-120)/25),0.04F);
			} else if (speed <= 0 && gas <= 0) audio.pitch = Mathf.Lerp(audio.pitch,0.4F-(speed/40),0.04F);
			else audio.pitch = Mathf.Lerp(audio.pitch,0.4F,0.04F);
		} else {
			// With the wheels off the ground, throttle revs the engine toward 1.6.
			if (gas != 0) audio.pitch = Mathf.Lerp(audio.pitch,1.6F,0.04F);
			else audio.pitch = Mathf.Lerp(audio.pitch,0.4F,0.04F);
		}
	}
	
	/// <summary>
	/// Applies a power-up bonus for time seconds, then removes it. WaitForSeconds follows
	/// Time.timeScale, so the timer stops while the game is paused. The button hides while the
	/// bonus is active and reappears at the end only if more are owned.
	/// </summary>
	public IEnumerator PowerTimer(float time, string power) 
	{
		if (power == "gas" && timerGas && !timerGasEnabled) {
			acceleration = acceleration+6;
			timerGasEnabled = true;
			SetPositionY(powerGas, powerGas.transform.position.y+10);

		} else if (power == "speed" && timerSpeed && !timerSpeedEnabled) {
			maxSpeed = maxSpeed+30;
			timerSpeedEnabled = true;
			SetPositionY(powerSpeed, powerSpeed.transform.position.y+10);
		} else if (power == "brakes" && timerBrakes && !timerBrakesEnabled) {
			brakes = brakes+6;
			timerBrakesEnabled = true;
			SetPositionY(powerBrakes, powerBrakes.transform.position.y+10);
		}

		yield return new WaitForSeconds(time);

		if (power == "gas" && timerGas && timerGasEnabled) {
			acceleration = acceleration-6;
			timerGasEnabled = false;
			timerGas = false;
			if (PlayerPrefs.GetInt("powerGas") > 0) SetPositionY(powerGas, powerGas.transform.position.y-10);
			if (soundIsOn == 1) {
				GameObject.Find("powerup_ends").audio.Stop();
				GameObject.Find("powerup_ends").audio.Play();
			}
		} else if (power == "speed" && timerSpeed && timerSpeedEnabled) {
			// Falls back to the saved limit if the bonus is still in effect; otherwise the car is
			// in mud, so the cap stays at 10. For example, with freeze 50, 80 becomes 50 and 10
			// stays 10.
			maxSpeed = maxSpeed > maxSpeedFreeze ? maxSpeedFreeze : 10;
			timerSpeedEnabled = false;
			timerSpeed = false;
			if (PlayerPrefs.GetInt("powerSpeed") > 0) SetPositionY(powerSpeed, powerSpeed.transform.position.y-10);
			if (soundIsOn == 1) {
				GameObject.Find("powerup_ends").audio.Stop();
				GameObject.Find("powerup_ends").audio.Play();
			}
		} else if (power == "brakes" && timerBrakes && timerBrakesEnabled) {
			brakes = brakes-6;
			timerBrakesEnabled = false;
			timerBrakes = false;
			if (PlayerPrefs.GetInt("powerBrakes") > 0) SetPositionY(powerBrakes, powerBrakes.transform.position.y-10);
			if (soundIsOn == 1) {
				GameObject.Find("powerup_ends").audio.Stop();
				GameObject.Find("powerup_ends").audio.Play();
			}
		}
	}
	
	public void OnCollisionEnter(Collision collision) 
	{
		if (soundIsOn == 1) {
			string obstacle = collision.collider.name;
			// Named props play "hit" and anything else plays "wheels_hit"; Stop before Play
			// restarts the sound on rapid repeated hits.
			if (obstacle == "barrel" || obstacle == "beer_crate" || obstacle == "crate" || obstacle == "oildrum" || obstacle == "traffic_cone") {
				GameObject.Find("hit").audio.Stop();
				GameObject.Find("hit").audio.Play();
			} else {
				GameObject.Find("wheels_hit").audio.Stop();
				GameObject.Find("wheels_hit").audio.Play();
			}
		}
	}
}

/*
 * Runs the garage screen: it spawns the model of the car named in the car preference, paints its
 * body with the stored colour, and lets a one-finger drag orbit the camera pivot with easing. Four
 * buttons highlight on touch and load a scene only when the same button is pressed and released;
 * before each load every GUI texture is moved off screen and a loading prefab spawned.
 * RefreshColor acts on the car made by Start, so Start must have run in the current scene.
 */
using UnityEngine;

public class garage : MonoBehaviour {
	public GameObject camPivot;
	public GUIElement start;
	public GUIElement back;
	public GUIElement store;
	
	private bool lookAround;
	/// <summary>
	/// Static so the static RefreshColor can reach the spawned model; reassigned on each Start.
	/// </summary>
	private static GameObject car;
	private int scrW;
	private float touchPosStartX;
	private float touchPosStartY;
	private float scrollZ;
	private float scrollY;
	/// <summary>
	/// Button under the touch that began; an action fires only if the release lands on the same
	/// button, and it is cleared on every release.
	/// </summary>
	private string whatButtonIsTouched = "";
	private Texture2D backTexture;
	public Texture2D backTextureActive;
	private Texture2D storeTexture;
	public Texture2D storeTextureActive;
	private Texture2D startTexture;
	public Texture2D startTextureActive;
	GameObject samples_arr;
	public GUIElement multiplayer;
	private Texture2D multiplayerTexture;
	public Texture2D multiplayerTextureActive;
	
	void Start () {
		Vector3 angles = camPivot.transform.eulerAngles;
		// Random.Range with integers excludes the maximum, so the starting yaw is 1 to 359
		// degrees.
		angles.y = Random.Range(1, 360);
		camPivot.transform.eulerAngles = angles;
		if (PlayerPrefs.GetInt ("antialiasing") == 1) {
			QualitySettings.antiAliasing = 4;
		} else {
			QualitySettings.antiAliasing = 0;
		}
		backTexture = (Texture2D) back.guiTexture.texture;
		storeTexture = (Texture2D) store.guiTexture.texture;
		startTexture = (Texture2D) start.guiTexture.texture;
		multiplayerTexture = (Texture2D) multiplayer.guiTexture.texture;
		string name = PlayerPrefs.GetString("car");
		car = (GameObject) Instantiate(Resources.Load ("Cars_garage/" + name + "_garage"));
		scrW = Screen.width;
		// Instanced materials get the suffix (Instance) in their names, hence this match; per-car
		// R, G, B preferences read 0 if never saved, giving black.
		foreach (Material mat in car.renderer.materials)
			if (mat.name == "body_color (Instance)") mat.color = new Color (PlayerPrefs.GetFloat ("R" + name), PlayerPrefs.GetFloat ("G" + name), PlayerPrefs.GetFloat ("B" + name), 1);
		samples_arr = GameObject.Find("sound"); 
	}
	
	public static void RefreshColor (float r, float g, float b) {
		foreach (Material mat in car.renderer.materials)
			if (mat.name == "body_color (Instance)") mat.color = new Color (r, g, b, 1);
	}
	
	static void HideAllTextures () {
		foreach(GUITexture texture in (GUITexture[])FindObjectsOfType(typeof(GUITexture))) {
			Vector3 position = texture.transform.position;
			position.y = 100;
			texture.transform.position = position;
		}
	}
	
	void Update () {
		
		if (Input.touchCount > 0){
			if (Input.GetTouch(0).phase == TouchPhase.Began){
				// Drag starts only between 15% and 75% of the width in integer pixels, e.g. 120 to
				// 600 on an 800-pixel screen; a touch there can also press a button.
				if (Input.GetTouch(0).position.x > scrW*15/100 && Input.GetTouch(0).position.x < scrW*75/100){
					lookAround = true;
					touchPosStartX = Input.GetTouch(0).position.x;
					touchPosStartY = Input.GetTouch(0).position.y;
				}
				if (back.HitTest (Input.GetTouch(0).position)){
					whatButtonIsTouched = "back";
					back.guiTexture.texture = backTextureActive;
				}
				if (start.HitTest (Input.GetTouch(0).position)){
					whatButtonIsTouched = "start";
					start.guiTexture.texture = startTextureActive;
				}
				if (store.HitTest (Input.GetTouch(0).position)){
					whatButtonIsTouched = "store";
					store.guiTexture.texture = storeTextureActive;
				}
				if (multiplayer.HitTest (Input.GetTouch(0).position)){
					whatButtonIsTouched = "multiplayer";
					multiplayer.guiTexture.texture = multiplayerTextureActive;
				}
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended){
				lookAround = false;
				if (back.HitTest (Input.GetTouch(0).position) && whatButtonIsTouched == "back"){
					HideAllTextures ();
					Instantiate (Resources.Load("loading"));
					Application.LoadLevelAsync("auto_select");
				}
				if (start.HitTest (Input.GetTouch(0).position) && whatButtonIsTouched == "start"){
					HideAllTextures ();
					Instantiate (Resources.Load("loading"));
					Application.LoadLevelAsync("tracks");
				}
				if (store.HitTest (Input.GetTouch(0).position) && whatButtonIsTouched == "store"){
					HideAllTextures ();
					Instantiate (Resources.Load("loading"));
					Application.LoadLevelAsync("store");
				}
				if (multiplayer.HitTest (Input.GetTouch(0).position) && whatButtonIsTouched == "multiplayer"){
					HideAllTextures ();
					Instantiate (Resources.Load("loading"));
					Application.LoadLevelAsync("multiplayer");
				}
				whatButtonIsTouched = "";
				back.guiTexture.texture = backTexture;
				start.guiTexture.texture = startTexture;
				store.guiTexture.texture = storeTexture;
				multiplayer.guiTexture.texture = multiplayerTexture;
			}
			if (lookAround)
			if (Input.GetTouch(0).phase == TouchPhase.Moved){
				// Speed is finger movement since the last frame divided by 20, so a 40-pixel swipe
				// right adds 2 degrees of yaw; the start point then moves so the next frame
				// measures only new movement.
				scrollZ = (Input.GetTouch(0).position.x - touchPosStartX)/20;
				scrollY = (Input.GetTouch(0).position.y - touchPosStartY)/20;
				touchPosStartX = Input.GetTouch(0).position.x;
				touchPosStartY = Input.GetTouch(0).position.y;
			}
		}
		
		// Speeds decay toward 0 every frame, so the orbit coasts after release.
		scrollZ = Mathf.Lerp (scrollZ, 0, 2*Time.deltaTime);
		scrollY = Mathf.Lerp (scrollY, 0, 2*Time.deltaTime);
		// Keeps pitch (z) between 290 and 355 degrees: scrollY is capped first so one step cannot
		// pass 355 and wrap past 360, then both bounds are applied to the read-back angles.
		if (camPivot.transform.eulerAngles.z + scrollY >= 355)
			scrollY = 355 - camPivot.transform.eulerAngles.z;
		camPivot.transform.Rotate(new Vector3(0, scrollZ, scrollY));
		Vector3 angles = camPivot.transform.eulerAngles;
		if (angles.z >= 355) {
			angles.z = 355;
			camPivot.transform.eulerAngles = angles;
		}
		angles = camPivot.transform.eulerAngles;
		if (angles.z <= 290) {
			angles.z = 290;
			camPivot.transform.eulerAngles = angles;
		}
		angles = camPivot.transform.eulerAngles;
		// Resets x to 0 after each rotation so only yaw and pitch remain.
		angles.x = 0;
		camPivot.transform.eulerAngles = angles;
		
		// Escape returns to auto_select with a click sound when sound is on, without any button
		// press.
		if (Input.GetKeyUp(KeyCode.Escape)){
			if (PlayerPrefs.GetInt("sound") == 1){
				GameObject.Find("click1").audio.Stop();
				GameObject.Find("click1").audio.Play();
			}
			HideAllTextures ();
			Instantiate (Resources.Load("loading"));
			Application.LoadLevelAsync("auto_select");
		}
	}
}

/*
 * Drives a car-selection screen from the camera this component sits on, with Update doing all the
 * work each frame. Dragging the first touch pans the camera along x within -2 to 72. When no
 * finger is down, the camera eases toward a slot at a multiple of 10 chosen when the last touch
 * ended. A release that barely moved the camera is a tap: it is raycast into the scene, and the
 * GUI buttons are checked against the button pressed at touch-begin. Tapping an unlocked car saves
 * it under the "car" pref and loads "garage". Tapping a locked car's buy object opens a
 * confirmation panel, which spends the "money" pref and sets "open_" plus the car name.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class Auto_select : MonoBehaviour
{
	/// <summary>
	/// Reused for the tap raycast in Update; hit is read only after Physics.Raycast returns true.
	/// </summary>
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Camera x when the current touch began. Used on release to tell a tap from a drag, and to
	/// measure the drag for snapping; then it is overwritten with the release position.
	/// </summary>
	private float cam_pos_x;
	private float touch_pos_x;
	public GUIElement back;
	/// <summary>
	/// True while a finger is down, so the easing in Update does not fight the drag.
	/// </summary>
	private bool tap;
	private float pos_now;
	/// <summary>
	/// Target x the camera eases toward when not touched. It holds 0 to 70 in steps of 10 after
	/// Start or a snapping release.
	/// </summary>
	private float scroll_to;
	public GUIElement confirm_back;
	public GUIElement confirm_true;
	public GUIElement confirm_false;
	/// <summary>
	/// Cost of the car shown in the confirmation panel, checked against the "money" pref when
	/// confirming.
	/// </summary>
	private int price;
	/// <summary>
	/// Car name awaiting purchase. It is joined into the "open_" and "car_buy_" keys, so it must
	/// match those suffixes exactly.
	/// </summary>
	private string confirm = string.Empty;
	/// <summary>
	/// Which GUI button got touch-begin; a button acts only if the release also lands on it.
	/// Cleared on every release.
	/// </summary>
	private string whatButtonIsTouched = string.Empty;
	/// <summary>
	/// These three hold the idle textures, cached in Start, so the active textures can be swapped
	/// back after a press.
	/// </summary>
	private Texture2D backTexture;
	public Texture2D backTextureActive;
	private Texture2D confirm_trueTexture;
	public Texture2D confirm_trueTextureActive;
	private Texture2D confirm_falseTexture;
	public Texture2D confirm_falseTextureActive;
	private GameObject samples_arr;
	/// <summary>
	/// Runs before Start: a saved "antialiasing" of 1 gives 4x MSAA, and any other value, including
	/// a missing key, turns it off.
	/// </summary>
	void  Awake()
	{
		if (PlayerPrefs.GetInt("antialiasing") == 1)
		{
			QualitySettings.antiAliasing = 4;
		}
		else
		{
			QualitySettings.antiAliasing = 0;
		}
	}
	
	void  Start()
	{
		// Cache the idle textures before any touch swaps them; each cast requires the assigned
		// texture to be a Texture2D.
		backTexture = (Texture2D)back.guiTexture.texture;
		confirm_trueTexture = (Texture2D)confirm_true.guiTexture.texture;
		confirm_falseTexture = (Texture2D)confirm_false.guiTexture.texture;
		// For every car whose "open_" pref is nonzero, the matching "car_buy_" object is
		// destroyed, so owned cars show no buy object.
		if (PlayerPrefs.GetInt("open_lancer") != 0)
		{
			UnityEngine.Object.Destroy(GameObject.Find("car_buy_lancer"));
		}
		if (PlayerPrefs.GetInt("open_camaro") != 0)
		{
			UnityEngine.Object.Destroy(GameObject.Find("car_buy_camaro"));
		}
		if (PlayerPrefs.GetInt("open_gallardo") != 0)
		{
			UnityEngine.Object.Destroy(GameObject.Find("car_buy_gallardo"));
		}
		if (PlayerPrefs.GetInt("open_monster") != 0)
		{
			UnityEngine.Object.Destroy(GameObject.Find("car_buy_monster"));
		}
		if (PlayerPrefs.GetInt("open_btr") != 0)
		{
			UnityEngine.Object.Destroy(GameObject.Find("car_buy_btr"));
		}
		if (PlayerPrefs.GetInt("open_hummer") != 0)
		{
			UnityEngine.Object.Destroy(GameObject.Find("car_buy_hummer"));
		}
		if (PlayerPrefs.GetInt("open_porshe") != 0)
		{
			UnityEngine.Object.Destroy(GameObject.Find("car_buy_porshe"));
		}
		// Puts the camera straight on the saved car's slot, lancer at 10 and each car 10 further,
		// with no easing. Any other value, such as "charger", leaves scroll_to at 0, so Update
		// eases the camera from its scene position to x = 0.
		string car = PlayerPrefs.GetString("car");
		if (car == "lancer")
		{
			scroll_to = 10;
			transform.position = new Vector3(scroll_to, transform.position.y, transform.position.z);
		}
		else if (car == "camaro")
		{
			scroll_to = 20;
			transform.position = new Vector3(scroll_to, transform.position.y, transform.position.z);
		}
		else if (car == "gallardo")
		{
			scroll_to = 30;
			transform.position = new Vector3(scroll_to, transform.position.y, transform.position.z);
		}
		else if (car == "monster")
		{
			scroll_to = 40;
			transform.position = new Vector3(scroll_to, transform.position.y, transform.position.z);
		}
		else if (car == "btr")
		{
			scroll_to = 50;
			transform.position = new Vector3(scroll_to, transform.position.y, transform.position.z);
		}
		else if (car == "hummer")
		{
			scroll_to = 60;
			transform.position = new Vector3(scroll_to, transform.position.y, transform.position.z);
		}
		else if (car == "porshe")
		{
			scroll_to = 70;
			transform.position = new Vector3(scroll_to, transform.position.y, transform.position.z);
		}
		samples_arr = GameObject.Find("sound");
	}
	
	void  Update()
	{
		// Only the first touch is handled; other fingers are ignored.
		if (Input.touchCount > 0)
		{
			// Remember where the touch began for the tap test, and highlight any button under the
			// finger. If buttons overlap, the last one tested wins.
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				cam_pos_x = transform.position.x;
				touch_pos_x = Input.GetTouch(0).position.x;
				tap = true;
				if (back.HitTest(Input.GetTouch(0).position))
				{
					whatButtonIsTouched = "back";
					back.guiTexture.texture = backTextureActive;
				}
				if (confirm_true.HitTest(Input.GetTouch(0).position))
				{
					whatButtonIsTouched = "confirm_true";
					confirm_true.guiTexture.texture = confirm_trueTextureActive;
				}
				if (confirm_false.HitTest(Input.GetTouch(0).position))
				{
					whatButtonIsTouched = "confirm_false";
					confirm_false.guiTexture.texture = confirm_falseTextureActive;
				}
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// Inside the range, the camera moves opposite to the finger at 0.03 units per
				// pixel: a 100 px swipe right moves it 3 units left. Once past either bound, a
				// move event only clamps it back.
				if (!(transform.position.x < -2) && !(transform.position.x > 72))
				{
					transform.position = new Vector3(transform.position.x - Input.GetTouch(0).deltaPosition.x * 0.03f, transform.position.y, transform.position.z);
				}
				else if (!(transform.position.x > -2))
				{
					transform.position = new Vector3(-2, transform.position.y, transform.position.z);
				}
				else if (!(transform.position.x < 72))
				{
					transform.position = new Vector3(72, transform.position.y, transform.position.z);
				}
			}
			// A tap means the camera ended within 0.2 units of where the touch began. Raycasts and
			// button actions happen only then, never after a real drag.
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if (!(transform.position.x < cam_pos_x - 0.2f))
				{
					if (!(transform.position.x > cam_pos_x + 0.2f))
					{
						ray = camera.ScreenPointToRay(Input.GetTouch(0).position);
						// Raycast reaches 50 units from the camera; misses skip straight to the
						// button checks.
						if (Physics.Raycast(ray, out hit, 50))
						{
							// "charger" is selectable without an "open_" check. Each selection
							// plays click1 if the "sound" pref is 1 and saves the car. It moves
							// every GUITexture to y = 100 to take it off-screen, spawns the
							// "loading" resource and starts loading "garage" asynchronously.
							if (hit.collider.name == "charger")
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "charger");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							else if (hit.collider.name == "lancer" && PlayerPrefs.GetInt("open_lancer") != 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "lancer");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							else if (hit.collider.name == "camaro" && PlayerPrefs.GetInt("open_camaro") != 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "camaro");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							else if (hit.collider.name == "gallardo" && PlayerPrefs.GetInt("open_gallardo") != 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "gallardo");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							else if (hit.collider.name == "monster" && PlayerPrefs.GetInt("open_monster") != 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "monster");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							else if (hit.collider.name == "btr" && PlayerPrefs.GetInt("open_btr") != 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "btr");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							else if (hit.collider.name == "hummer" && PlayerPrefs.GetInt("open_hummer") != 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "hummer");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							else if (hit.collider.name == "porshe" && PlayerPrefs.GetInt("open_porshe") != 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								PlayerPrefs.SetString("car", "porshe");
								foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
								{
									element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
								}
								UnityEngine.Object.Instantiate(Resources.Load("loading"));
								Application.LoadLevelAsync("garage");
							}
							// A separate chain from the selection one: a locked car's buy object
							// records the car and its price, e.g. lancer for 25000. It then lifts
							// the three panel parts to y = 0, bringing them on-screen.
							if (hit.collider.name == "car_buy_lancer" && PlayerPrefs.GetInt("open_lancer") == 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								confirm = "lancer";
								this.price = 25000;
								confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, 0, confirm_back.transform.position.z);
								confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, 0, confirm_true.transform.position.z);
								confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, 0, confirm_false.transform.position.z);
							}
							else if (hit.collider.name == "car_buy_camaro" && PlayerPrefs.GetInt("open_camaro") == 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								confirm = "camaro";
								this.price = 70000;
								confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, 0, confirm_back.transform.position.z);
								confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, 0, confirm_true.transform.position.z);
								confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, 0, confirm_false.transform.position.z);
							}
							else if (hit.collider.name == "car_buy_gallardo" && PlayerPrefs.GetInt("open_gallardo") == 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								confirm = "gallardo";
								this.price = 80000;
								confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, 0, confirm_back.transform.position.z);
								confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, 0, confirm_true.transform.position.z);
								confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, 0, confirm_false.transform.position.z);
							}
							else if (hit.collider.name == "car_buy_monster" && PlayerPrefs.GetInt("open_monster") == 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								confirm = "monster";
								this.price = 35000;
								confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, 0, confirm_back.transform.position.z);
								confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, 0, confirm_true.transform.position.z);
								confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, 0, confirm_false.transform.position.z);
							}
							else if (hit.collider.name == "car_buy_btr" && PlayerPrefs.GetInt("open_btr") == 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								confirm = "btr";
								this.price = 40000;
								confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, 0, confirm_back.transform.position.z);
								confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, 0, confirm_true.transform.position.z);
								confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, 0, confirm_false.transform.position.z);
							}
							else if (hit.collider.name == "car_buy_hummer" && PlayerPrefs.GetInt("open_hummer") == 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								confirm = "hummer";
								this.price = 20000;
								confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, 0, confirm_back.transform.position.z);
								confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, 0, confirm_true.transform.position.z);
								confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, 0, confirm_false.transform.position.z);
							}
							else if (hit.collider.name == "car_buy_porshe" && PlayerPrefs.GetInt("open_porshe") == 0)
							{
								if (PlayerPrefs.GetInt("sound") == 1)
								{
									GameObject.Find("click1").audio.Stop();
									GameObject.Find("click1").audio.Play();
								}
								confirm = "porshe";
								this.price = 75000;
								confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, 0, confirm_back.transform.position.z);
								confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, 0, confirm_true.transform.position.z);
								confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, 0, confirm_false.transform.position.z);
							}
						}
						// Back needs both press and release on the button, and returns to "menu"
						// with the same off-screen and loading steps as a car selection.
						if (back.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "back")
						{
							foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
							{
								element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
							}
							UnityEngine.Object.Instantiate(Resources.Load("loading"));
							Application.LoadLevelAsync("menu");
						}
						// A purchase goes through only if money minus price is at least 0. With
						// too little money nothing happens and the panel stays open. Example:
						// 30000 money buying lancer leaves 5000.
						if (confirm_true.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "confirm_true" && PlayerPrefs.GetInt("money") - this.price >= 0)
						{
							// Drop the panel to y = -10, hiding it, before saving the unlock.
							confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, -10, confirm_back.transform.position.z);
							confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, -10, confirm_true.transform.position.z);
							confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, -10, confirm_false.transform.position.z);
							if (PlayerPrefs.GetInt("sound") == 1)
							{
								GameObject.Find("purchase").audio.Stop();
								GameObject.Find("purchase").audio.Play();
							}
							PlayerPrefs.SetInt("open_" + confirm, 1);
							PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - this.price);
							// Removing the buy object exposes the car, which is now selectable
							// because its "open_" pref is 1.
							UnityEngine.Object.Destroy(GameObject.Find("car_buy_" + confirm));
						}
						// Cancel only hides the panel; confirm and price keep their values until
						// the next buy tap.
						if (confirm_false.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "confirm_false")
						{
							confirm_back.transform.position = new Vector3(confirm_back.transform.position.x, -10, confirm_back.transform.position.z);
							confirm_true.transform.position = new Vector3(confirm_true.transform.position.x, -10, confirm_true.transform.position.z);
							confirm_false.transform.position = new Vector3(confirm_false.transform.position.x, -10, confirm_false.transform.position.z);
						}
					}
				}
			}
			// Every release, tap or drag, clears the pressed button and restores the idle
			// textures.
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				whatButtonIsTouched = string.Empty;
				back.guiTexture.texture = backTexture;
				confirm_true.guiTexture.texture = confirm_trueTexture;
				confirm_false.guiTexture.texture = confirm_falseTexture;
			}
			// Chooses the slot to snap to. delta is how far the camera moved during this touch,
			// and cam_pos_x is then reset to the release position for the range tests below.
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				tap = false;
				float delta = transform.position.x - cam_pos_x;
				cam_pos_x = transform.position.x;
				// A move of more than 1 unit right snaps up to the next slot: release at 34 gives
				// 40, and anything past 60 gives 70. A right move ending at or below 0 matches no
				// branch and keeps the old target.
				if (!(delta <= 1))
				{
					if (!(cam_pos_x <= 60))
					{
						scroll_to = 70;
					}
					else if (!(cam_pos_x <= 50))
					{
						scroll_to = 60;
					}
					else if (!(cam_pos_x <= 40))
					{
						scroll_to = 50;
					}
					else if (!(cam_pos_x <= 30))
					{
						scroll_to = 40;
					}
					else if (!(cam_pos_x <= 20))
					{
						scroll_to = 30;
					}
					else if (!(cam_pos_x <= 10))
					{
						scroll_to = 20;
					}
					else if (!(cam_pos_x <= 0))
					{
						scroll_to = 10;
					}
				}
				// A move of more than 1 unit left snaps down: release at 34 gives 30, and below 10
				// gives 0. Ending at 70 or more keeps the old target. A move between -1 and 1
				// changes nothing, so the camera returns to its previous slot.
				if (!(delta >= -1))
				{
					if (!(cam_pos_x >= 10))
					{
						scroll_to = 0;
					}
					else if (!(cam_pos_x >= 20))
					{
						scroll_to = 10;
					}
					else if (!(cam_pos_x >= 30))
					{
						scroll_to = 20;
					}
					else if (!(cam_pos_x >= 40))
					{
						scroll_to = 30;
					}
					else if (!(cam_pos_x >= 50))
					{
						scroll_to = 40;
					}
					else if (!(cam_pos_x >= 60))
					{
						scroll_to = 50;
					}
					else if (!(cam_pos_x >= 70))
					{
						scroll_to = 60;
					}
				}
			}
		}
		// With no finger down, ease toward the target until within 0.1 units, then stop calling
		// Scrolling. This leaves a small gap, e.g. resting at 39.95 for a target of 40.
		if (!tap)
		{
			pos_now = transform.position.x;
			if (pos_now - scroll_to > 0.1f || !(pos_now - scroll_to >= -0.1f))
			{
				Scrolling(scroll_to);
			}
		}
		// Clamp every frame, since easing and Start's placement bypass the clamp used while
		// dragging.
		if (!(transform.position.x > -2))
		{
			transform.position = new Vector3(-2, transform.position.y, transform.position.z);
		}
		else if (!(transform.position.x < 72))
		{
			transform.position = new Vector3(72, transform.position.y, transform.position.z);
		}
		// Escape works even with no touch, and it plays the click before leaving for "menu", which
		// the on-screen back button does not.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (PlayerPrefs.GetInt("sound") == 1)
			{
				GameObject.Find("click1").audio.Stop();
				GameObject.Find("click1").audio.Play();
			}
			foreach (GUITexture element in (GUITexture[])UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
			{
				element.transform.position = new Vector3(element.transform.position.x, 100, element.transform.position.z);
			}
			UnityEngine.Object.Instantiate(Resources.Load("loading"));
			Application.LoadLevelAsync("menu");
		}
	}
	
	/// <summary>
	/// Covers 5 * deltaTime of the remaining distance each frame, slowing exponentially. At 60 fps
	/// that is about 8%, so from 34 toward 40 the first step goes to about 34.5. Mathf.Lerp clamps
	/// t at 1, so frames longer than 0.2 s jump straight to x.
	/// </summary>
	public virtual void  Scrolling(float x)
	{
		transform.position = new Vector3(Mathf.Lerp(transform.position.x, x, 5 * Time.deltaTime), transform.position.y, transform.position.z);
	}
}

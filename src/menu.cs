/*
 * Runs the main menu as a draggable knob (this object's GUITexture) that slides along a cross of
 * rails and triggers an action when released at an end. Start seeds default PlayerPrefs on first
 * launch and caches screen size. Each frame, Update drags the texture after touch 0, clamps it to
 * the rails and decides which axis is free. On release it picks a snap target, moves there
 * vertically, then horizontally. The target then selects quit, the vehicle-select scene, the
 * settings scene or a step of a hidden money sequence.
 */
using UnityEngine;

public class menu : MonoBehaviour {

	/// <summary>
	/// Progress through the hidden sequence of knob moves. Being static, it survives loading the
	/// settings scene and returning.
	/// </summary>
	static int money_cheat;
	private float screenWidth;
	private float screenHeight;

	/// <summary>
	/// scroll is true while the finger drags the knob; scrollX and scrollY say which axis the drag
	/// may move on.
	/// </summary>
	bool scroll;
	bool scrollX = true;
	bool scrollY;
	bool scrollGearX;
	bool scrollGearY;
	/// <summary>
	/// Pixel target the knob snaps to after release; scrollGearY and scrollGearX run that snap,
	/// vertical part first.
	/// </summary>
	float posGearX;
	float posGearY;
	
	float shiftCenterX;
	float shiftCenterY;	
	
	void Awake () {
		// Creates the "sound" object only if none is in the scene, and names it so that this Find
		// matches it on later visits to the menu.
		if (GameObject.Find("sound") == null)
		{
			Object soundObject = Instantiate (Resources.Load ("sound"));
			soundObject.name = "sound";
		}
	}
	
	void Start () 
	{
		
		// GetInt returns 0 for a missing key, so this block runs only on first launch and seeds
		// every default setting.
		if (PlayerPrefs.GetInt("first_run") == 0) 
		{	
			PlayerPrefs.SetInt("first_run", 1);
			PlayerPrefs.SetInt("money", 5000);
			PlayerPrefs.SetInt("open_levels", 1);
			PlayerPrefs.SetInt("one_headlight", 0);
			PlayerPrefs.SetInt("red_lights", 1);
			PlayerPrefs.SetInt("opp_cam", 1);
			PlayerPrefs.SetInt("music", 1);
			PlayerPrefs.SetInt("sound", 1);
			PlayerPrefs.SetInt("dust", 1);
			PlayerPrefs.SetInt("plants", 1);
			PlayerPrefs.SetInt("antialiasing", 1);
			PlayerPrefs.SetInt("speedometer", 1);
			PlayerPrefs.SetInt("damage", 1);
			
			// Default body colour per vehicle as red, green and blue in the 0–1 range.
			PlayerPrefs.SetFloat("Rcharger", 0.403f);
			PlayerPrefs.SetFloat("Gcharger", 0.403f);
			PlayerPrefs.SetFloat("Bcharger", 0.403f);
			
			PlayerPrefs.SetFloat("Rlancer", 0.43f);
			PlayerPrefs.SetFloat("Glancer", 0);
			PlayerPrefs.SetFloat("Blancer", 0);
			
			PlayerPrefs.SetFloat("Rcamaro", 0.808f);
			PlayerPrefs.SetFloat("Gcamaro", 0.592f);
			PlayerPrefs.SetFloat("Bcamaro", 0);
			
			PlayerPrefs.SetFloat("Rgallardo", 1);
			PlayerPrefs.SetFloat("Ggallardo", 0.318f);
			PlayerPrefs.SetFloat("Bgallardo", 0);
			
			PlayerPrefs.SetFloat("Rmonster", 0);
			PlayerPrefs.SetFloat("Gmonster", 0.392f);
			PlayerPrefs.SetFloat("Bmonster", 0);
			
			PlayerPrefs.SetFloat("Rbtr", 0.588f);
			PlayerPrefs.SetFloat("Gbtr", 0.588f);
			PlayerPrefs.SetFloat("Bbtr", 0.588f);
			
			PlayerPrefs.SetFloat("Rhummer", 0.761f);
			PlayerPrefs.SetFloat("Ghummer", 0.761f);
			PlayerPrefs.SetFloat("Bhummer", 0.761f);
			
			PlayerPrefs.SetFloat("Rporshe", 0.275f);
			PlayerPrefs.SetFloat("Gporshe", 0.404f);
			PlayerPrefs.SetFloat("Bporshe", 0.965f);
		}

		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// pixelInset x and y are the lower-left corner, so half the size is subtracted later to
		// keep the finger at the texture's centre.
		shiftCenterX = guiTexture.pixelInset.width/2;
		shiftCenterY = guiTexture.pixelInset.height/2;
		posGearX = screenWidth * 49/100;
		posGearY = screenHeight * 40.5f/100;
	}
	
	void Update () 
	{
		if (Input.touchCount > 0) {
			// A touch that begins on the knob starts a drag and cancels any snap still in
			// progress.
			if (Input.GetTouch (0).phase == TouchPhase.Began) 
				if (guiTexture.HitTest (Input.GetTouch (0).position)) {
					scroll = true;	
					scrollGearX = false;
					scrollGearY = false;
				}
			
			if (Input.GetTouch (0).phase == TouchPhase.Ended) { 
				scroll = false;
				scrollGearX = true;
				scrollGearY = true;
				
				// Screen y counts from the bottom. Past 45% the knob snaps to the upper end (65%),
				// below 35% to the lower end (17.5%), keeping its x; otherwise it returns to the
				// centre (49%, 40.5%).
				if (guiTexture.pixelInset.y > screenHeight * 45/100) {
					posGearX = guiTexture.pixelInset.x;
					posGearY = screenHeight * 65/100;
				}
				
				else if (guiTexture.pixelInset.y < screenHeight * 35/100) {
					posGearX = guiTexture.pixelInset.x;
					posGearY = screenHeight * 17.5f/100;
				}
				
				else {
					posGearX = screenWidth * 49/100;
					posGearY = screenHeight * 40.5f/100;
				}
			}
			
			if (scroll)
			{
				if (scrollX)
				{
					Rect pixelInset = guiTexture.pixelInset;
			        // Moves 20% of the gap per frame, for example x 100 toward 200 gives 120, so
			        // the knob trails the finger smoothly.
			        pixelInset.x = Mathf.Lerp (guiTexture.pixelInset.x, Input.GetTouch (0).position.x - shiftCenterX, 0.2f);
					guiTexture.pixelInset = pixelInset;
				}
				if (scrollY)
				{
					Rect pixelInset = guiTexture.pixelInset;
			        pixelInset.y = Mathf.Lerp (guiTexture.pixelInset.y, Input.GetTouch (0).position.y - shiftCenterY, 0.2f);
					guiTexture.pixelInset = pixelInset;
				}
			 }
		}
		
		// Keeps x within 17%–62% of the width: on a 1000-pixel screen, 170 to 620.
		if (guiTexture.pixelInset.x <= screenWidth * 17/100) {
			Rect pixelInset = guiTexture.pixelInset;
			pixelInset.x = screenWidth * 17/100;
			guiTexture.pixelInset = pixelInset;
		}
		
		else if (guiTexture.pixelInset.x >= screenWidth * 62/100) {
			Rect pixelInset = guiTexture.pixelInset;
			pixelInset.x = screenWidth * 62/100;
			guiTexture.pixelInset = pixelInset;
		}
		
		if (guiTexture.pixelInset.y <= screenHeight * 17/100) {
			Rect pixelInset = guiTexture.pixelInset;
			pixelInset.y = screenHeight * 17/100;
			guiTexture.pixelInset = pixelInset;
		}
		
		else if (guiTexture.pixelInset.y >= screenHeight * 65/100) {
			Rect pixelInset = guiTexture.pixelInset;
			pixelInset.y = screenHeight * 65/100;
			guiTexture.pixelInset = pixelInset;
		}
		
		
		// Vertical rails exist at x 36.5–37.5%, beyond 61% and below 18%. Elsewhere only
		// horizontal movement is allowed.
		if (guiTexture.pixelInset.x <= screenWidth * 37.5f/100 && guiTexture.pixelInset.x >= screenWidth * 36.5f/100)
		{
			// 37.5%  36.5%
			scrollY = true;
		}
		else if (guiTexture.pixelInset.x > screenWidth * 61/100)
		{
			scrollY = true;
		}
		else if (guiTexture.pixelInset.x < screenWidth * 18/100)
		{
			scrollY = true;
			
			// The left rail does not reach below 40%, so it only leads up from the row.
			if (guiTexture.pixelInset.y <= screenHeight * 40/100)
			{
				Rect pixelInset = guiTexture.pixelInset;
				pixelInset.y = screenHeight * 40/100;
				guiTexture.pixelInset = pixelInset;
			}
		}
		else 
		{
			scrollY = false;
		}
		
		// Off the vertical rails, y is pinned to the horizontal row between 40% and 41%.
		if (scrollX && !scrollY)
		{
			
			if (guiTexture.pixelInset.y <= screenHeight * 40/100)
			{
				Rect pixelInset = guiTexture.pixelInset;
				pixelInset.y = screenHeight * 40/100;
				guiTexture.pixelInset = pixelInset;
			}
			
			if (guiTexture.pixelInset.y >= screenHeight * 41/100)
			{
				Rect pixelInset = guiTexture.pixelInset;
				pixelInset.y = screenHeight * 41/100;
				guiTexture.pixelInset = pixelInset;
			}
		}
		
		// Horizontal movement is allowed only while the knob sits on the row, so it cannot leave a
		// vertical rail sideways.
		if (scrollY)
		{
			if (guiTexture.pixelInset.y <= screenHeight * 41/100 && guiTexture.pixelInset.y >= screenHeight * 40/100)
				scrollX = true;
			else
				scrollX = false;
		}
		else if (!scrollY)
			scrollX = true;
			
		// Moves y 5 pixels per frame until it is within 3 pixels of the target. Only then does the
		// horizontal part below run.
		if (scrollGearY)
		{
			if (guiTexture.pixelInset.y <= posGearY +3 && guiTexture.pixelInset.y >= posGearY -3) {
				scrollGearY = false;
			}
			else
			{
				Rect pixelInset = guiTexture.pixelInset;
				pixelInset.y = Mathf.MoveTowards (guiTexture.pixelInset.y, posGearY, 5);
				guiTexture.pixelInset = pixelInset;
			}
		}
		else if (scrollGearX)
		{
			// Once x is within 3 pixels of the target, scrollGearX is cleared, so the actions
			// below do not repeat on later frames.
			if (guiTexture.pixelInset.x <= posGearX +3 && guiTexture.pixelInset.x >= posGearX -3) {
				scrollGearX = false;
			
			}
			// Released on the left rail: the knob stays below 19% of the width, which quits the
			// application.
			if (posGearX < screenWidth * 19/100)
			{
				Application.Quit ();
			}
			else if (posGearX < screenWidth * 39/100 && posGearX > screenWidth * 35/100 && posGearY > screenHeight * 60/100)
			{
				int i = 0;
				// GUITexture positions are in viewport units (0–1), so y = 100 moves every menu
				// texture out of view before the loading resource appears.
				GUITexture[] GUITextures = (GUITexture[])FindObjectsOfType(typeof(GUITexture));
				for ( int len = GUITextures.Length ; i < len ; i++ )
				{
					Vector3 position = GUITextures[i].transform.position;
					position.y = 100;
					GUITextures[i].transform.position = position;
				}
	
				Instantiate (Resources.Load ("loading"));
				
				// The full sequence: middle rail down, right rail down twice, right rail up
				// (settings), middle rail down, then middle rail up here adds 20000. Any wrong
				// step resets the count to 0.
				if (money_cheat == 5) {
					PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 20000);
				}
				money_cheat = 0;
				Application.LoadLevelAsync ("auto_select");
			}
			else if (posGearX < screenWidth * 39/100 && posGearX > screenWidth * 35/100 && posGearY < screenHeight * 20/100)
			{
				// Counts as step 1 when starting fresh, or step 5 after returning from settings.
				if (money_cheat == 0 || money_cheat == 4) money_cheat++;
					else money_cheat = 0;
			}
			else if (posGearX > screenWidth * 55/100 && posGearY > screenHeight * 60/100)
			{
				int i = 0;
				GUITexture[] GUITextures = (GUITexture[])FindObjectsOfType(typeof(GUITexture));
				for ( int len = GUITextures.Length ; i < len ; i++ )
				{
					Vector3 position = GUITextures[i].transform.position;
					position.y = 100;
					GUITextures[i].transform.position = position;
				}
				
				Instantiate (Resources.Load ("loading"));
				
				if (money_cheat == 3)
					money_cheat++;
				else
					money_cheat = 0;
				
				Application.LoadLevelAsync ("settings");
			}
			else if (posGearX > screenWidth * 55/100 && posGearY < screenHeight * 20/100)
			{
				if (money_cheat == 1 || money_cheat == 2)
					money_cheat++;
				else
					money_cheat = 0;
			}
			
			else {
				// Centre target: x eases 10% of the remaining gap per frame back to 49%.
				Rect pixelInset = guiTexture.pixelInset;
				pixelInset.x = Mathf.Lerp (guiTexture.pixelInset.x, posGearX, 0.1f);
				guiTexture.pixelInset = pixelInset;
			}
		}
		
		// The Escape key (the Android back button) quits as well.
		if (Input.GetKeyUp(KeyCode.Escape))
			Application.Quit ();
	}
} 

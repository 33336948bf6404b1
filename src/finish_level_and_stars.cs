/*
 * Runs a race's timing and finish logic. The timer starts on the first touch in the lower half of
 * the screen, and a live star count drops as time limits pass. When the player's car enters this
 * trigger, it pays out money, saves the unlocked level, star record and best time to PlayerPrefs,
 * and swaps the race HUD for a result panel. Update and OnTriggerEnter share timerDelta, gameEnd
 * and the star settings; Start resets the static gameEnd and is_online flags on each level load.
 */
using UnityEngine;

public class finish_level_and_stars : MonoBehaviour {
private float scr_height;
//money bonus
public GUIText bonus;

public GUIElement background;

/// <summary>
/// Level number written to open_levels on finish; the stored value is only raised to it, never
/// lowered.
/// </summary>
public int open;

public int money = 1000;

private bool trigger = true;

public GUIElement pause;
public GUIElement resume;
public GUIElement restart;
public GUIElement exit;
public GUIElement speedometer;
public GUIElement starsLevelImage;
int starsLevel;
int starsCount;
/// <summary>
/// Finish-time limits in seconds for one, two and three stars; grading relies on starTime3 &lt;
/// starTime2 &lt; starTime1, as in the defaults 60, 65, 70.
/// </summary>
public float starTime1 = 70, starTime2 = 65, starTime3 = 60;
public int starBonus1 = 50, starBonus2 = 100, starBonus3 = 150;
public static float timer ;
/// <summary>
/// Time.timeSinceLevelLoad at the first qualifying touch; stays 0 if none happened, so the finish
/// time then counts from level load.
/// </summary>
private float timerDelta;
private bool timerRun;
private string trackName = "";
private float bestTimeTrack;
private string timerText  = "";
private string bestTimeTrackText  = "";
private string showTime  = "";
//powers :)
GUITexture powerGas;
GUITexture powerSpeed;
GUITexture powerBrakes;
float timerFloat;
GUIText timerPlayer;
GUIText timerStars;
GUITexture starsPlayer;
/// <summary>
/// Live star count, lowered one step each time elapsed time passes the next limit; reaches 0 after
/// starTime1.
/// </summary>
int starsPlayerState = 3;

public static  bool gameEnd = false;

public static  bool is_online = false;

GameObject samples_arr;

// functions
	void Start () {
		gameEnd = false;
		is_online = false;
		timer = 0;
		scr_height = Screen.height;
		bonus = GameObject.Find ("bonus_text").GetComponent (typeof(GUIText)) as GUIText;
		background = GameObject.Find ("background").GetComponent (typeof(GUITexture)) as GUITexture;
		pause = GameObject.Find ("pause").GetComponent (typeof(GUITexture)) as GUITexture;
		resume = GameObject.Find ("resume").GetComponent (typeof(GUITexture)) as GUITexture;
		restart = GameObject.Find ("restart").GetComponent (typeof(GUITexture)) as GUITexture;
		exit = GameObject.Find ("exit").GetComponent (typeof(GUITexture)) as GUITexture;
		speedometer = GameObject.Find ("speedometer").GetComponent (typeof(GUITexture)) as GUITexture;
		starsLevelImage = GameObject.Find ("starsLevel").GetComponent (typeof(GUITexture)) as GUITexture;
		timerPlayer = GameObject.Find ("timerPlayer").GetComponent (typeof(GUIText)) as GUIText;
		timerStars = GameObject.Find ("timerStars").GetComponent (typeof(GUIText)) as GUIText;
		starsPlayer = GameObject.Find ("starsPlayer").GetComponent (typeof(GUITexture)) as GUITexture;
		powerGas = GameObject.Find ("powerGas").GetComponent (typeof(GUITexture)) as GUITexture;
		powerSpeed = GameObject.Find ("powerSpeed").GetComponent (typeof(GUITexture)) as GUITexture;
		powerBrakes = GameObject.Find ("powerBrakes").GetComponent (typeof(GUITexture)) as GUITexture;
		
		bonus.guiText.material.color = new Color (255, 255, 255, 1);
		// GUIElements use viewport coordinates, so y of -10, 10 or 100 puts an element off screen
		// and 0 is used to show it; the result panel starts hidden.
		SetPositionY (bonus, -10);
		SetPositionY (background, -10);
		
		timerStars.guiText.text = FormatTime(starTime3);
		samples_arr = GameObject.Find("sound"); 
	}
	void Update () {
		if(Time.timeScale == 0 && is_online){
			SetPositionY (restart, -10);
		}
			if (timerRun == false){
				foreach(Touch t in Input.touches){
					if (t.position.y < scr_height/2 && Time.timeScale != 0){
						timerDelta = Time.timeSinceLevelLoad;
						timerRun = true;
					}
				}
			}else if (gameEnd == false){
				timerFloat = Time.timeSinceLevelLoad - timerDelta;
				timerPlayer.guiText.text = FormatTime(timerFloat);
				// The three checks run in order in one frame, so a jump past several limits drops
				// several stars at once; e.g. at 62 s with defaults the state goes from 3 to 2 and
				// the target shows 1:05:00.
				if (starsPlayerState == 3 && timerFloat > starTime3){
					starsPlayerState -= 1;
					starsPlayer.guiTexture.texture = Resources.Load("stars_2") as Texture;
					timerStars.guiText.text = FormatTime(starTime2);
				}
				if (starsPlayerState == 2 && timerFloat > starTime2){
					starsPlayerState -= 1;
					starsPlayer.guiTexture.texture = Resources.Load("stars_1") as Texture;
					timerStars.guiText.text = FormatTime(starTime1);
				}
				if (starsPlayerState == 1 && timerFloat > starTime1){
					starsPlayerState -= 1;
					starsPlayer.guiTexture.texture = Resources.Load("stars_0") as Texture;
					timerStars.guiText.text = "FAIL";
				}
			}
	}
	void OnTriggerEnter (Collider other) {
		// проста проверка, машина вошла в trigger очень один раз
		if (trigger && other.gameObject.transform.root.name == PlayerPrefs.GetString("car")) {
			SetPositionY (powerGas, -10);
			SetPositionY (powerSpeed, -10);
			SetPositionY (powerBrakes, -10);
			SetPositionY (timerPlayer, 10);
			SetPositionY (timerStars, 10);
			SetPositionY (starsPlayer, 10);
			gameEnd = true;
			if (PlayerPrefs.GetInt("sound") == 1){
					GameObject.Find("won").audio.Stop();
					GameObject.Find("won").audio.Play();
				}
			if (PlayerPrefs.GetInt ("open_levels") < open) {
				PlayerPrefs.SetInt ("open_levels", open);
			}
			timer = Time.timeSinceLevelLoad - timerDelta;
			
			trackName = Application.loadedLevelName;
			bestTimeTrack = PlayerPrefs.GetFloat (trackName + "time");
			starsLevel =  PlayerPrefs.GetInt ("stars"+trackName);
			if (is_online){
				money += 500;
			}
			// E.g. 63 s with defaults misses 60 but meets 65, giving two stars and 1000 + 100 =
			// 1100 offline; slower than starTime1 leaves starsCount at 0 and adds no bonus.
			if (timer <= starTime3){
				money += starBonus3;
				starsCount = 3;
				starsLevelImage.guiTexture.texture = Resources.Load("stars_3") as Texture;
			} else if (timer <= starTime2){
				money += starBonus2;
				starsCount = 2;
				starsLevelImage.guiTexture.texture = Resources.Load("stars_2") as Texture;
			} else if (timer <= starTime1){
				money += starBonus1;
				starsCount = 1;
				starsLevelImage.guiTexture.texture = Resources.Load("stars_1") as Texture;
			}
			// The saved star count for a track is only raised, never replaced by a worse result.
			if (starsCount > starsLevel){
				PlayerPrefs.SetInt ("stars"+trackName, starsCount);
			}
			if (timer < bestTimeTrack) {
				bestTimeTrack = timer;
				PlayerPrefs.SetFloat (trackName + "time", timer);
			}
			else {
				// GetFloat returns 0 for a missing key, so 0 means no record yet and any finish
				// time is stored.
				if (bestTimeTrack == 0) {
					bestTimeTrack = timer;
					PlayerPrefs.SetFloat (trackName + "time", timer);
				}
			}
			bestTimeTrackText = FormatTime (bestTimeTrack);
			timerText = FormatTime (timer);
			bonus.guiText.text = "WON MONEY:   " + money + "\nBEST TIME:   " + bestTimeTrackText + "\nYOUR TIME:   " + timerText;
			// Adds this payout to the saved total rather than replacing it.
			PlayerPrefs.SetInt ("money", money + PlayerPrefs.GetInt("money"));
			SetPositionY (bonus, 0);
			SetPositionY (background, 0);
			SetPositionY (pause, -10);
			SetPositionY (resume, 100);
			if (is_online){
				SetPositionY (restart, -10);
			}else{
				SetPositionY (restart, 0);
			}
			SetPositionY (exit, 0);
			SetPositionY (speedometer, -10);
			SetPositionY (starsLevelImage, 0);
			
			trigger = false;
		}
	}
	
	/// <summary>
	/// Changes only y of the transform, keeping x and z, which moves GUI elements in or out of
	/// view.
	/// </summary>
	static void SetPositionY (Component element, float y) {
		Vector3 position = element.transform.position;
		position.y = y;
		element.transform.position = position;
	}
	
	/// <summary>
	/// Returns minutes:seconds:hundredths with seconds and hundredths padded to two digits and
	/// minutes unpadded; parts are truncated, so 65.5 gives 1, 5 and 50, shown as 1:05:50.
	/// </summary>
	public static string FormatTime(float time){
		int intTime = (int)(time / 60);
		int intTimeSec = (int)(time % 60);
		int intTimeMilli = (int)((time - intTime * 60 - intTimeSec) * 100);
 
		if(intTimeSec >=10 && intTimeMilli >=10)
			return intTime + ":"  + intTimeSec + ":"  + intTimeMilli;
		if(intTimeSec >= 10 && intTimeMilli <10)
			return intTime + ":"  + intTimeSec + ":0" + intTimeMilli;
		if(intTimeSec <10 && intTimeMilli >=10)
			return intTime + ":0" + intTimeSec + ":"  + intTimeMilli;
		return intTime + ":0" + intTimeSec + ":0" + intTimeMilli;
 	}
}

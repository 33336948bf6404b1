/*
 * Runs a per-car tuning shop screen. It is driven by touch and stores its state in PlayerPrefs
 * under keys suffixed with the selected car's name. Start reads the car, seeds that car's keys on
 * its first visit, and shows the current level icons and prices. Each Update rereads money and
 * levels and tracks which button a touch began on. A release over the same buy button opens a
 * confirm dialog by moving it on screen. A later confirming tap sets a flag that the end of Update
 * turns into a purchase: it charges the price, raises the level and refreshes the prices.
 */
using UnityEngine;
using System;

[System.Serializable]
public class upgrade : MonoBehaviour
{
	//confirm
	private bool confirm;
	/// <summary>
	/// Part chosen for purchase: "engine", "gearbox", "brakes" or "tires". It is joined with
	/// "_level" and the car name to form a PlayerPrefs key, so these words must match the level
	/// keys.
	/// </summary>
	private string confirm_now = String.Empty;
	public GUIElement confirm_back;
	public GUIElement confirm_true;
	public GUIElement confirm_false;
	
	//price
	private int money;
	
	private int price;
	
	/// <summary>
	/// Multiplies every base price, and stays 1 for any car name not matched in Start.
	/// </summary>
	private float car_factor = 1;	
	
	private int price_text;
	
	private string car;

	//tuning level
	private int engine_level;
	private int gearbox_level;
	private int brakes_level;
	private int tires_level;
	
	//TUNING GUI VARIABLES
	//ENGINE
	public GUIElement engine_buy;
	public GUIElement engine_now;
	public GUIElement engine_next;
	//ENGINE-END
	//GEARBOX
	public GUIElement gearbox_buy;
	public GUIElement gearbox_now;
	public GUIElement gearbox_next;
	//GEARBOX-END
	//BRAKES
	public GUIElement brakes_buy;
	public GUIElement brakes_now;
	public GUIElement brakes_next;
	//BRAKES-END
	//TIRES
	public GUIElement tires_buy;
	public GUIElement tires_now;
	public GUIElement tires_next;
	//TIRES-END
	
	//TEXT VARIABLES
	public GUIElement engine_price;
	public GUIElement gearbox_price;
	public GUIElement brakes_price;
	public GUIElement tires_price;

	/// <summary>
	/// Name of the button the current touch began on. A release counts only if it lands on that
	/// same button, and every release clears it.
	/// </summary>
	private string whatButtonIsTouched = String.Empty;
	
	//TEXTURES VARIABLES
	private Texture2D confirm_trueTexture;
	public Texture2D confirm_trueTextureActive;
	private Texture2D confirm_falseTexture;
	public Texture2D confirm_falseTextureActive;
	private Texture2D buyTexture;
	public Texture2D buyTextureActive;

	private GameObject samples_arr;
	
	/// <summary>
	/// transform.position returns a Vector3 copy, so the changed y must be written back to take
	/// effect. A y of -10 moves an element far off screen and 0 puts it back; the dialog and the
	/// buy buttons are shown and hidden this way.
	/// </summary>
	private static void SetY(GUIElement element, float y)
	{
		Vector3 position = element.transform.position;
		position.y = y;
		element.transform.position = position;
	}
	
	public void Start ()
	{
		// The idle textures must be captured before any touch swaps in the active ones.
		confirm_trueTexture = confirm_true.guiTexture.texture as Texture2D;
		confirm_falseTexture = confirm_false.guiTexture.texture as Texture2D;
		buyTexture = engine_buy.guiTexture.texture as Texture2D;
		
		// The confirm dialog starts hidden.
		SetY(confirm_back, -10);
		SetY(confirm_true, -10);
		SetY(confirm_false, -10);
		
		car = PlayerPrefs.GetString("car");
		
		if(car == "lancer") car_factor = 1.2f;
		else if(car == "camaro" || car == "porshe") car_factor = 1.5f;
		else if(car == "gallardo") car_factor = 1.6f;
		else if(car == "monster" || car == "btr") car_factor = 1.4f;
		
		// GetInt returns 0 for a missing key, so a zero flag means this car was never seeded. On
		// the first visit, speed, acceleration, brakes and all four levels are set to 0, and the
		// flag is set.
		if(PlayerPrefs.GetInt("default_settings"+car) == 0)
		{
			PlayerPrefs.SetInt("default_settings"+car,1);
			PlayerPrefs.SetFloat("speed"+car,0);
			PlayerPrefs.SetFloat("accelerate"+car,0);
			PlayerPrefs.SetFloat("brakes"+car,0);
			PlayerPrefs.SetInt("engine_level"+car,0);
			PlayerPrefs.SetInt("gearbox_level"+car,0);
			PlayerPrefs.SetInt("brakes_level"+car,0);
			PlayerPrefs.SetInt("tires_level"+car,0);
			
		}
		carPerformance.Count(car);
		RefreshPrices();
		SetFont();
		
		// Level icons are Resources assets named by the level number; for example, level 3 loads
		// "3".
		engine_now.guiTexture.texture = Resources.Load(PlayerPrefs.GetInt("engine_level"+car).ToString()) 	as Texture;
		gearbox_now.guiTexture.texture = Resources.Load(PlayerPrefs.GetInt("gearbox_level"+car).ToString()) 	as Texture;
		brakes_now.guiTexture.texture = Resources.Load(PlayerPrefs.GetInt("brakes_level"+car).ToString()) 	as Texture;
		tires_now.guiTexture.texture = Resources.Load(PlayerPrefs.GetInt("tires_level"+car).ToString()) 	as Texture;

		samples_arr = GameObject.Find("sound"); 
	}
	
	public void SetFont()
	{
		engine_price.guiText.material.color = new Color(0,0,0,1);
		gearbox_price.guiText.material.color = new Color(0,0,0,1);
		brakes_price.guiText.material.color = new Color(0,0,0,1);
		tires_price.guiText.material.color = new Color(0,0,0,1);
	}
	
	public void RefreshPrices()
	{
		// Below level 5 the label shows the next level's price, base × car factor × (level + 1);
		// at level 5 it reads TUNED. For a lancer at engine level 2: 500 × 1.2 × 3 = 1800. The int
		// cast drops any fraction.
		if(PlayerPrefs.GetInt("engine_level"+car)+1<=5)
		{
			price_text = (int)(500*car_factor*(PlayerPrefs.GetInt("engine_level"+car)+1));
			engine_price.guiText.text = price_text.ToString();
		}
		else
			engine_price.guiText.text = "TUNED";
			
		if(PlayerPrefs.GetInt("gearbox_level"+car)+1<=5)
		{
			price_text = (int)(550*car_factor*(PlayerPrefs.GetInt("gearbox_level"+car)+1));
			gearbox_price.guiText.text = price_text.ToString();
		}
		else
			gearbox_price.guiText.text = "TUNED";
			
		if(PlayerPrefs.GetInt("brakes_level"+car)+1<=5)
		{
			price_text = (int)(400*car_factor*(PlayerPrefs.GetInt("brakes_level"+car)+1));
			brakes_price.guiText.text = price_text.ToString();
		}
		else
			brakes_price.guiText.text = "TUNED";
			
		if(PlayerPrefs.GetInt("tires_level"+car)+1<=5)
		{
			price_text = (int)(250*car_factor*(PlayerPrefs.GetInt("tires_level"+car)+1));
			tires_price.guiText.text = price_text.ToString();
		}
		else
			tires_price.guiText.text = "TUNED";
	}
	
	public void Update ()
	{
			// Levels are cached here each frame, before any purchase, and the purchase code below
			// saves the cached value plus one.
			money = PlayerPrefs.GetInt("money");
			engine_level = PlayerPrefs.GetInt("engine_level"+car);
			gearbox_level = PlayerPrefs.GetInt("gearbox_level"+car);
			brakes_level = PlayerPrefs.GetInt("brakes_level"+car);
			tires_level = PlayerPrefs.GetInt("tires_level"+car);
			
			if (Input.touchCount > 0) 
			{
				// A touch that starts on a button marks that button as pressed and shows its
				// active texture. Only the first touch is read.
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(engine_buy.HitTest(Input.GetTouch(0).position))
					{
						whatButtonIsTouched = "engine_buy";
						engine_buy.guiTexture.texture = buyTextureActive;
					}
					
					if(gearbox_buy.HitTest(Input.GetTouch(0).position))
					{
						whatButtonIsTouched = "gearbox_buy";
						gearbox_buy.guiTexture.texture = buyTextureActive;
					}
				
					if(brakes_buy.HitTest(Input.GetTouch(0).position))
					{
						whatButtonIsTouched = "brakes_buy";
						brakes_buy.guiTexture.texture = buyTextureActive;
					}
					
					if(tires_buy.HitTest(Input.GetTouch(0).position))
					{
						whatButtonIsTouched = "tires_buy";
						tires_buy.guiTexture.texture = buyTextureActive;
					}
					
					if(confirm_true.HitTest(Input.GetTouch(0).position))
					{
						whatButtonIsTouched = "confirm_true";
						confirm_true.guiTexture.texture = confirm_trueTextureActive;
					}
					
					if(confirm_false.HitTest(Input.GetTouch(0).position))
					{
						whatButtonIsTouched = "confirm_false";
						confirm_false.guiTexture.texture = confirm_falseTextureActive;
					}
				}
				
				// On release, a buy button is chosen only if the touch both started and ended over
				// it.
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if(engine_buy.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "engine_buy")
						confirm_now = "engine";
					
					if(gearbox_buy.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "gearbox_buy")
						confirm_now = "gearbox";
						
					if(brakes_buy.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "brakes_buy")
						confirm_now = "brakes";
					
					if(tires_buy.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "tires_buy")
						confirm_now = "tires";
					
					// The dialog opens only for a part below level 5. On the first release over a
					// buy button the confirm checks below fail, because whatButtonIsTouched still
					// names the buy button. A second tap on a confirm button is then needed; it
					// passes this check again because confirm_now is kept.
					if(confirm_now != String.Empty && PlayerPrefs.GetInt(confirm_now+"_level"+car) < 5)
					{
						SetY(confirm_back, 0);
						SetY(confirm_true, 0);
						SetY(confirm_false, 0);
						
						SetY(engine_buy, -10);
						SetY(gearbox_buy, -10);
						SetY(brakes_buy, -10);
						SetY(tires_buy, -10);
						
						//confirm
						if(confirm_true.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "confirm_true")
						{
							confirm = true;
							
							SetY(confirm_back, -10);
							SetY(confirm_true, -10);
							SetY(confirm_false, -10);
							SetY(engine_buy, 0);
							SetY(gearbox_buy, 0);
							SetY(brakes_buy, 0);
							SetY(tires_buy, 0);
						}
						
						// Declining clears the chosen part, so nothing is bought.
						if(confirm_false.HitTest(Input.GetTouch(0).position) && whatButtonIsTouched == "confirm_false")
						{
							confirm_now = String.Empty;
							
							SetY(confirm_back, -10);
							SetY(confirm_true, -10);
							SetY(confirm_false, -10);
							SetY(engine_buy, 0);
							SetY(gearbox_buy, 0);
							SetY(brakes_buy, 0);
							SetY(tires_buy, 0);
						}
					}
					// Every release resets the pressed state and all idle textures, whether or not
					// a button was hit.
					whatButtonIsTouched = String.Empty;
					engine_buy.guiTexture.texture = buyTexture;
					gearbox_buy.guiTexture.texture = buyTexture;
					brakes_buy.guiTexture.texture = buyTexture;
					tires_buy.guiTexture.texture = buyTexture;
					
					confirm_true.guiTexture.texture = confirm_trueTexture;
					confirm_false.guiTexture.texture = confirm_falseTexture;
				}
			}
			// The flag is cleared here, so each confirmation is handled only once.
			if(confirm == true)
			{
				SetY(confirm_back, -10);
				SetY(confirm_true, -10);
				SetY(confirm_false, -10);
				
				confirm = false;
				
				if(confirm_now == "engine")
				{
					// The price uses the level before this purchase. Money must cover the whole
					// price; otherwise nothing changes, although the chosen part is still cleared
					// below.
					price = (int)(500*car_factor*(PlayerPrefs.GetInt("engine_level"+car)+1));
					if(PlayerPrefs.GetInt("money")-price >= 0)
					{
						if(PlayerPrefs.GetInt("sound") == 1)
						{
							// Calling Stop before Play restarts the purchase sound if it is still
							// playing.
							GameObject.Find("purchase").audio.Stop();
							GameObject.Find("purchase").audio.Play();
						}
						PlayerPrefs.SetInt("engine_level"+car, engine_level+1);
						engine_now.guiTexture.texture = (Resources.Load((engine_level+1).ToString()) as Texture);
						
						// RefreshPrices reads the level just saved, so the labels already show the
						// next level's price. Money is deducted afterwards, using the price
						// computed above.
						RefreshPrices();
					
						PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - price);
						carPerformance.Count(car);
					}
				}
				else if(confirm_now == "gearbox")
				{
					// Same steps as the engine branch, with a base price of 550.
					price = (int)(550*car_factor*(PlayerPrefs.GetInt("gearbox_level"+car)+1));
					if(PlayerPrefs.GetInt("money")-price >= 0)
					{
						if(PlayerPrefs.GetInt("sound") == 1)
						{
							GameObject.Find("purchase").audio.Stop();
							GameObject.Find("purchase").audio.Play();
						}
						PlayerPrefs.SetInt("gearbox_level"+car, gearbox_level+1);
						gearbox_now.guiTexture.texture = (Resources.Load((gearbox_level+1).ToString()) as Texture);
						
						RefreshPrices();
					
						PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - price);
						carPerformance.Count(car);
					}
				}
				else if(confirm_now == "brakes")
				{
					// Same steps as the engine branch, with a base price of 400.
					price = (int)(400*car_factor*(PlayerPrefs.GetInt("brakes_level"+car)+1));
					if(PlayerPrefs.GetInt("money")-price >= 0)
					{
						if(PlayerPrefs.GetInt("sound") == 1)
						{
							GameObject.Find("purchase").audio.Stop();
							GameObject.Find("purchase").audio.Play();
						}
						PlayerPrefs.SetInt("brakes_level"+car, brakes_level+1);
						brakes_now.guiTexture.texture = (Resources.Load((brakes_level+1).ToString()) as Texture);
						
						RefreshPrices();
					
						PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - price);
						carPerformance.Count(car);
					}
				}
				else if(confirm_now == "tires")
				{
					// Same steps as the engine branch, with a base price of 250.
					price = (int)(250*car_factor*(PlayerPrefs.GetInt("tires_level"+car)+1));
					if(PlayerPrefs.GetInt("money")-price >= 0)
					{
						if(PlayerPrefs.GetInt("sound") == 1)
						{
							GameObject.Find("purchase").audio.Stop();
							GameObject.Find("purchase").audio.Play();
						}
						PlayerPrefs.SetInt("tires_level"+car, tires_level+1);
						tires_now.guiTexture.texture = (Resources.Load((tires_level+1).ToString()) as Texture);
						
						RefreshPrices();
					
						PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - price);
						carPerformance.Count(car);
					}
				}
				// Cleared whether or not the purchase went through, so the next buy starts a fresh
				// dialog.
				confirm_now = String.Empty;
			}
	}
}

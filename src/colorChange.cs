/*
 * Runs a color picker for the car named in the "car" preference. Three vertical sliders, R, G and
 * B, stand for channel values from 0 to 1 by their height between Ymin and Ymax. Awake lays out
 * the background and places the sliders at the saved values. Update moves the touched slider with
 * the first touch, clamps all three and passes the current fractions to garage.RefreshColor every
 * frame. Touching a slider reveals the buy button, and a separate tap on it spends 250 money to
 * save the values.
 */
using UnityEngine;

[System.Serializable]
public class colorChange : MonoBehaviour {

	private string carName;
	
	public GUITexture R;
	public GUITexture G;
	public GUITexture B;
	
	private string setColor = "";
	private bool slidersMoved = false;
	private bool colorChanged = false;
	
	public GUITexture colorSlide;
	public GUITexture colorBackground;
	
	public GUITexture color_buy;
	private string whatButtonIsTouched = "";
	
	private Texture2D color_buyTexture;
	public Texture2D color_buyTextureActive;
	
	private float Ymax;
	private float Ymin;
	
	private GameObject samples_arr;
	
	public virtual void Awake (){
		color_buyTexture = (Texture2D)color_buy.guiTexture.texture;
		carName = PlayerPrefs.GetString("car");
		
		Rect backgroundInset = colorBackground.pixelInset;
		// The panel is sized as a share of the screen: 18% of its width and 70% of its height.
		backgroundInset.width = Screen.width * 18 / 100;
		colorBackground.pixelInset = backgroundInset;
		
		backgroundInset = colorBackground.pixelInset;
		backgroundInset.height = Screen.height * 70 / 100;
		colorBackground.pixelInset = backgroundInset;
		
		//X-pos
		backgroundInset = colorBackground.pixelInset;
		// The centre x lies at 108.5% of screen width, right of the screen's edge, and the centre
		// y at 60% of height. Both subtract half of the size set above, so the size must be set
		// first.
		backgroundInset.x = Screen.width * 108.5f / 100 - colorBackground.guiTexture.pixelInset.width/2;
		colorBackground.pixelInset = backgroundInset;
		
		//Y-pos
		backgroundInset = colorBackground.pixelInset;
		backgroundInset.y = Screen.height*60/100 - colorBackground.guiTexture.pixelInset.height/2;
		colorBackground.pixelInset = backgroundInset;
		
		// The slider track runs from 28% to 86% of screen height. On a 1000-pixel screen, Ymin is
		// 280 and Ymax is 860, so a saved 0.5 puts a slider at 570.
		Ymax = Screen.height*86/100;
		Ymin = Screen.height*28/100;
		
		Rect sliderInset;
		sliderInset = R.pixelInset;
		sliderInset.y = PlayerPrefs.GetFloat("R"+carName)*(Ymax-Ymin)+Ymin;
		R.pixelInset = sliderInset;
		sliderInset = G.pixelInset;
		sliderInset.y = PlayerPrefs.GetFloat("G"+carName)*(Ymax-Ymin)+Ymin;
		G.pixelInset = sliderInset;
		sliderInset = B.pixelInset;
		sliderInset.y = PlayerPrefs.GetFloat("B"+carName)*(Ymax-Ymin)+Ymin;
		B.pixelInset = sliderInset;
		
		Vector3 buyPosition = color_buy.transform.position;
		// A y of 10 places the buy button far outside the 0-to-1 viewport range in which a
		// GUITexture's position is given, so it stays hidden until a slider is touched.
		buyPosition.y = 10;
		color_buy.transform.position = buyPosition;
		
		samples_arr = GameObject.Find("sound");

	}
	
	//update
	public virtual void Update (){
		Rect inset;
		Vector3 buyPosition;
		
		if(Input.touchCount > 0){
			//по нажатию
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				//проверка: какой ползунок и для какого свойства
				if(R.HitTest(Input.GetTouch(0).position)){
					// Only the first slider hit counts, in R, G, B order. slidersMoved marks that
					// this touch began on a slider, which blocks a purchase when it is released.
					setColor = "R";
					slidersMoved = true;
					colorChanged = true;
					
					buyPosition = color_buy.transform.position;
					buyPosition.y = 0;
					color_buy.transform.position = buyPosition;
				}else if(G.HitTest(Input.GetTouch(0).position)){
					setColor = "G";
					slidersMoved = true;
					colorChanged = true;
					
					buyPosition = color_buy.transform.position;
					buyPosition.y = 0;
					color_buy.transform.position = buyPosition;
				}else if(B.HitTest(Input.GetTouch(0).position)){
					setColor = "B";
					slidersMoved = true;
					colorChanged = true;
					
					buyPosition = color_buy.transform.position;
					buyPosition.y = 0;
					color_buy.transform.position = buyPosition;
				}
				
				// Remembering the button at touch start lets the release check require that both
				// press and release land on it.
				if(color_buy.HitTest(Input.GetTouch(0).position)){
					whatButtonIsTouched = "color_buy";
					color_buy.guiTexture.texture = color_buyTextureActive;
				}
				
				
			}
			
			//по отдавливанию
			if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled){
				//если ничего не было сделано, если это кнопки и отдавлилось на той же кнопке
				
				if(Input.GetTouch(0).phase == TouchPhase.Ended && color_buy.HitTest(Input.GetTouch(0).position) && colorChanged && !slidersMoved && whatButtonIsTouched == "color_buy" && PlayerPrefs.GetInt("money") - 250 >= 0){
					//раз нажата покупка, предыдущие цвета сохроняются, и возвращаются в дефолтное положение
					if(PlayerPrefs.GetInt("sound") == 1){
						// Stopping first makes the purchase sound restart even if it is still
						// playing.
						GameObject.Find("purchase").audio.Stop();
						GameObject.Find("purchase").audio.Play();
					}
					// Entry here already required at least 250 money. The values are saved by
					// inverting the Awake mapping, (y − Ymin) / (Ymax − Ymin), and then the button
					// is hidden again.
					PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 250);
					PlayerPrefs.SetFloat("R"+carName, (R.pixelInset.y-Ymin)/(Ymax-Ymin));
					PlayerPrefs.SetFloat("G"+carName, (G.pixelInset.y-Ymin)/(Ymax-Ymin));
					PlayerPrefs.SetFloat("B"+carName, (B.pixelInset.y-Ymin)/(Ymax-Ymin));
					buyPosition = color_buy.transform.position;
					buyPosition.y = 10;
					color_buy.transform.position = buyPosition;
				}
				
				// This runs on every end or cancel, so drag state never outlives a touch, while
				// colorChanged stays set for later taps.
				slidersMoved = false;
				setColor = "";
				whatButtonIsTouched = "";
				
				color_buy.guiTexture.texture = color_buyTexture;
			}
			
			//по двигу
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				//если это ползунок значений, то для какого свойства
				// по у, потому что использую позицию X как границы
				if(setColor == "R"){
					inset = R.pixelInset;
					// The slider follows the finger's raw y; the clamping below enforces the range
					// in the same frame.
					inset.y = (Input.GetTouch(0).position.y);
					R.pixelInset = inset;
				}else if(setColor == "G"){
					inset = G.pixelInset;
					inset.y = (Input.GetTouch(0).position.y);
					G.pixelInset = inset;
				}else if(setColor == "B"){
					inset = B.pixelInset;
					inset.y = (Input.GetTouch(0).position.y);
					B.pixelInset = inset;
				}
			}
		}
		
		//если < минимальных значений то минимальные-фиксированные
		if(R.pixelInset.y <= Ymin){
			// Clamping runs every frame, with or without a touch, so the fractions sent to garage
			// stay between 0 and 1.
			inset = R.pixelInset;
			inset.y = Ymin;
			R.pixelInset = inset;
		}else if(R.pixelInset.y >= Ymax){
			inset = R.pixelInset;
			inset.y = Ymax;
			R.pixelInset = inset;
		}
		
		if(G.pixelInset.y <= Ymin){
			inset = G.pixelInset;
			inset.y = Ymin;
			G.pixelInset = inset;
		}else if(G.pixelInset.y >= Ymax){
			inset = G.pixelInset;
			inset.y = Ymax;
			G.pixelInset = inset;
		}
		
		if(B.pixelInset.y <= Ymin){
			inset = B.pixelInset;
			inset.y = Ymin;
			B.pixelInset = inset;
		}else if(B.pixelInset.y >= Ymax){
			inset = B.pixelInset;
			inset.y = Ymax;
			B.pixelInset = inset;
		}
		
		//// возвращает для покраса colorChange в garage
		garage.RefreshColor((R.pixelInset.y-Ymin)/(Ymax-Ymin), (G.pixelInset.y-Ymin)/(Ymax-Ymin), (B.pixelInset.y-Ymin)/(Ymax-Ymin));
	}

}

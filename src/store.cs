/*
 * Runs a shop screen where the player spends saved money on three powers, all stored in
 * PlayerPrefs. Each power has a stock count bought for 300 and a level upgraded for a rising
 * price. Start reads the saved values into the GUI and caches the normal button textures. Update
 * handles touches in two phases: it marks and highlights the pressed button when a touch begins,
 * then acts only if the touch ends over that same button. The back button or Escape hides all
 * GUITextures and loads the garage scene.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class store : MonoBehaviour
{
	/// <summary>
	/// These are parallel arrays: index 0, 1 and 2 refer to the gas, speed and brakes powers,
	/// matching the PlayerPrefs keys used below, so each array needs at least three entries.
	/// </summary>
	public GUIElement[] powersBack;

	public GUIElement[] powersBuy;

	public GUIElement[] powersUpgrade;

	public GUIElement[] powersCount;

	public GUIElement[] powersLevelMoneyUpgrade;

	public GUIElement[] powersLevelGUI;

	/// <summary>
	/// Indexed by a power's level, which runs from 0 to 10, so it needs at least 11 textures.
	/// </summary>
	public Texture2D[] powerLevelTextures;

	public GUIElement back;

	/// <summary>
	/// Working copy of the saved money; each purchase writes the reduced amount to PlayerPrefs and
	/// then subtracts the same cost here, so both agree.
	/// </summary>
	private int money;

	private int powerLevel;

	private int powerMoney;

	private float touchPosStartX;

	private float touchPosStartY;

	/// <summary>
	/// Holds the button a touch began on, or empty; a purchase happens only when the ending touch
	/// is over the button named here.
	/// </summary>
	private string whatButtonIsTouched = string.Empty;

	/// <summary>
	/// Normal textures are read from the scene in Start and restored on every touch end; the public
	/// Active textures are shown while a button is held.
	/// </summary>
	private Texture2D buyTexture;

	public Texture2D buyTextureActive;

	private Texture2D upgradeTexture;

	public Texture2D upgradeTextureActive;

	private Texture2D backTexture;

	public Texture2D backTextureActive;

	private GameObject samples_arr;

	public virtual void Start()
	{
		// Element 0 of each button array supplies the normal texture shared by all three buttons
		// of that kind.
		this.buyTexture = (Texture2D)this.powersBuy[0].guiTexture.texture;
		this.upgradeTexture = (Texture2D)this.powersUpgrade[0].guiTexture.texture;
		this.backTexture = (Texture2D)this.back.guiTexture.texture;
		// PlayerPrefs.GetInt returns 0 for missing keys, so a first run shows zero money, zero
		// stock and level 0.
		this.money = PlayerPrefs.GetInt("money");
		this.powersCount[0].guiText.text = PlayerPrefs.GetInt("powerGas").ToString();
		this.powersLevelGUI[0].guiTexture.texture = this.powerLevelTextures[PlayerPrefs.GetInt("powerGasLevel")];
		if (PlayerPrefs.GetInt("powerGasLevel") < 10)
		{
			// The next upgrade costs 500 times the next level: at level 3 the label shows 2000;
			// level 10 is the cap and shows TUNED instead of a price.
			this.powersLevelMoneyUpgrade[0].guiText.text = (500 * (PlayerPrefs.GetInt("powerGasLevel") + 1)).ToString();
		}
		else
		{
			this.powersLevelMoneyUpgrade[0].guiText.text = "TUNED";
		}
		this.powersCount[1].guiText.text = PlayerPrefs.GetInt("powerSpeed").ToString();
		this.powersLevelGUI[1].guiTexture.texture = this.powerLevelTextures[PlayerPrefs.GetInt("powerSpeedLevel")];
		if (PlayerPrefs.GetInt("powerSpeedLevel") < 10)
		{
			this.powersLevelMoneyUpgrade[1].guiText.text = (500 * (PlayerPrefs.GetInt("powerSpeedLevel") + 1)).ToString();
		}
		else
		{
			this.powersLevelMoneyUpgrade[1].guiText.text = "TUNED";
		}
		this.powersCount[2].guiText.text = PlayerPrefs.GetInt("powerBrakes").ToString();
		this.powersLevelGUI[2].guiTexture.texture = this.powerLevelTextures[PlayerPrefs.GetInt("powerBrakesLevel")];
		if (PlayerPrefs.GetInt("powerBrakesLevel") < 10)
		{
			this.powersLevelMoneyUpgrade[2].guiText.text = (500 * (PlayerPrefs.GetInt("powerBrakesLevel") + 1)).ToString();
		}
		else
		{
			this.powersLevelMoneyUpgrade[2].guiText.text = "TUNED";
		}
		this.samples_arr = GameObject.Find("sound");
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				this.touchPosStartX = Input.GetTouch(0).position.x;
				this.touchPosStartY = Input.GetTouch(0).position.y;
				// Every button is tested in turn, so if the touch overlaps several, each gets its
				// active texture but the last one tested is recorded.
				if (this.back.HitTest(Input.GetTouch(0).position))
				{
					this.whatButtonIsTouched = "back";
					this.back.guiTexture.texture = this.backTextureActive;
				}
				if (this.powersBuy[0].HitTest(Input.GetTouch(0).position))
				{
					this.whatButtonIsTouched = "powerBuy_0";
					this.powersBuy[0].guiTexture.texture = this.buyTextureActive;
				}
				if (this.powersBuy[1].HitTest(Input.GetTouch(0).position))
				{
					this.whatButtonIsTouched = "powerBuy_1";
					this.powersBuy[1].guiTexture.texture = this.buyTextureActive;
				}
				if (this.powersBuy[2].HitTest(Input.GetTouch(0).position))
				{
					this.whatButtonIsTouched = "powerBuy_2";
					this.powersBuy[2].guiTexture.texture = this.buyTextureActive;
				}
				if (this.powersUpgrade[0].HitTest(Input.GetTouch(0).position))
				{
					this.whatButtonIsTouched = "powerUpgrade_0";
					this.powersUpgrade[0].guiTexture.texture = this.upgradeTextureActive;
				}
				if (this.powersUpgrade[1].HitTest(Input.GetTouch(0).position))
				{
					this.whatButtonIsTouched = "powerUpgrade_1";
					this.powersUpgrade[1].guiTexture.texture = this.upgradeTextureActive;
				}
				if (this.powersUpgrade[2].HitTest(Input.GetTouch(0).position))
				{
					this.whatButtonIsTouched = "powerUpgrade_2";
					this.powersUpgrade[2].guiTexture.texture = this.upgradeTextureActive;
				}
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// Acting on TouchPhase.Ended over the same button lets a player cancel a press by
				// sliding off it before lifting.
				if (this.back.HitTest(Input.GetTouch(0).position) && this.whatButtonIsTouched == "back")
				{
					int index = 0;
					// Every GUITexture is moved to y = 100, far outside the 0–1 viewport range,
					// which hides the screen while the loading prefab shows and the garage scene
					// loads asynchronously.
					Object[] textures = Object.FindObjectsOfType(typeof(GUITexture));
					int count = textures.Length;
					while (index < count)
					{
						Vector3 position = ((GUITexture)textures[index]).transform.position;
						position.y = 100f;
						((GUITexture)textures[index]).transform.position = position;
						index++;
					}
					Object.Instantiate(Resources.Load("loading"));
					Application.LoadLevelAsync("garage");
				}
				// A stock purchase costs a flat 300 and has no cap; the button does nothing when
				// money is below 300.
				if (this.powersBuy[0].HitTest(Input.GetTouch(0).position) && this.whatButtonIsTouched == "powerBuy_0" && this.money >= 300)
				{
					if (PlayerPrefs.GetInt("sound") == 1)
					{
						GameObject.Find("purchase").audio.Stop();
						GameObject.Find("purchase").audio.Play();
					}
					// PlayerPrefs is updated first, and the label then reads the new count back
					// from it.
					PlayerPrefs.SetInt("powerGas", PlayerPrefs.GetInt("powerGas") + 1);
					PlayerPrefs.SetInt("money", this.money - 300);
					this.powersCount[0].guiText.text = PlayerPrefs.GetInt("powerGas").ToString();
					this.money -= 300;
				}
				if (this.powersUpgrade[0].HitTest(Input.GetTouch(0).position) && this.whatButtonIsTouched == "powerUpgrade_0")
				{
					// The level is reread from PlayerPrefs on each press. Example: at level 4 with
					// 3000 money the cost is 2500, the level becomes 5, money drops to 500 and the
					// label shows 3000.
					this.powerLevel = PlayerPrefs.GetInt("powerGasLevel");
					this.powerMoney = 500 * (this.powerLevel + 1);
					if (this.powerLevel < 10 && this.money >= this.powerMoney)
					{
						if (PlayerPrefs.GetInt("sound") == 1)
						{
							GameObject.Find("purchase").audio.Stop();
							GameObject.Find("purchase").audio.Play();
						}
						PlayerPrefs.SetInt("powerGasLevel", this.powerLevel + 1);
						PlayerPrefs.SetInt("money", this.money - this.powerMoney);
						// The level texture is chosen by the new level, so reaching level 10 reads
						// the eleventh texture and the price label switches to TUNED.
						this.powersLevelGUI[0].guiTexture.texture = this.powerLevelTextures[PlayerPrefs.GetInt("powerGasLevel")];
						if (PlayerPrefs.GetInt("powerGasLevel") < 10)
						{
							this.powersLevelMoneyUpgrade[0].guiText.text = (500 * (PlayerPrefs.GetInt("powerGasLevel") + 1)).ToString();
						}
						else
						{
							this.powersLevelMoneyUpgrade[0].guiText.text = "TUNED";
						}
						this.money -= this.powerMoney;
					}
				}
				if (this.powersBuy[1].HitTest(Input.GetTouch(0).position) && this.whatButtonIsTouched == "powerBuy_1" && this.money >= 300)
				{
					if (PlayerPrefs.GetInt("sound") == 1)
					{
						GameObject.Find("purchase").audio.Stop();
						GameObject.Find("purchase").audio.Play();
					}
					PlayerPrefs.SetInt("powerSpeed", PlayerPrefs.GetInt("powerSpeed") + 1);
					PlayerPrefs.SetInt("money", this.money - 300);
					this.powersCount[1].guiText.text = PlayerPrefs.GetInt("powerSpeed").ToString();
					this.money -= 300;
				}
				// Same upgrade rule as gas, using the powerSpeedLevel key and row 1.
				if (this.powersUpgrade[1].HitTest(Input.GetTouch(0).position) && this.whatButtonIsTouched == "powerUpgrade_1")
				{
					this.powerLevel = PlayerPrefs.GetInt("powerSpeedLevel");
					this.powerMoney = 500 * (this.powerLevel + 1);
					if (this.powerLevel < 10 && this.money >= this.powerMoney)
					{
						if (PlayerPrefs.GetInt("sound") == 1)
						{
							GameObject.Find("purchase").audio.Stop();
							GameObject.Find("purchase").audio.Play();
						}
						PlayerPrefs.SetInt("powerSpeedLevel", this.powerLevel + 1);
						PlayerPrefs.SetInt("money", this.money - this.powerMoney);
						this.powersLevelGUI[1].guiTexture.texture = this.powerLevelTextures[PlayerPrefs.GetInt("powerSpeedLevel")];
						if (PlayerPrefs.GetInt("powerSpeedLevel") < 10)
						{
							this.powersLevelMoneyUpgrade[1].guiText.text = (500 * (PlayerPrefs.GetInt("powerSpeedLevel") + 1)).ToString();
						}
						else
						{
							this.powersLevelMoneyUpgrade[1].guiText.text = "TUNED";
						}
						this.money -= this.powerMoney;
					}
				}
				// Brakes stock, row 2, at the same flat 300 price.
				if (this.powersBuy[2].HitTest(Input.GetTouch(0).position) && this.whatButtonIsTouched == "powerBuy_2" && this.money >= 300)
				{
					if (PlayerPrefs.GetInt("sound") == 1)
					{
						GameObject.Find("purchase").audio.Stop();
						GameObject.Find("purchase").audio.Play();
					}
					PlayerPrefs.SetInt("powerBrakes", PlayerPrefs.GetInt("powerBrakes") + 1);
					PlayerPrefs.SetInt("money", this.money - 300);
					this.powersCount[2].guiText.text = PlayerPrefs.GetInt("powerBrakes").ToString();
					this.money -= 300;
				}
				// Brakes upgrade, row 2, with the same 500 × next-level price and the same cap of
				// 10.
				if (this.powersUpgrade[2].HitTest(Input.GetTouch(0).position) && this.whatButtonIsTouched == "powerUpgrade_2")
				{
					this.powerLevel = PlayerPrefs.GetInt("powerBrakesLevel");
					this.powerMoney = 500 * (this.powerLevel + 1);
					if (this.powerLevel < 10 && this.money >= this.powerMoney)
					{
						if (PlayerPrefs.GetInt("sound") == 1)
						{
							GameObject.Find("purchase").audio.Stop();
							GameObject.Find("purchase").audio.Play();
						}
						PlayerPrefs.SetInt("powerBrakesLevel", this.powerLevel + 1);
						PlayerPrefs.SetInt("money", this.money - this.powerMoney);
						this.powersLevelGUI[2].guiTexture.texture = this.powerLevelTextures[PlayerPrefs.GetInt("powerBrakesLevel")];
						if (PlayerPrefs.GetInt("powerBrakesLevel") < 10)
						{
							this.powersLevelMoneyUpgrade[2].guiText.text = (500 * (PlayerPrefs.GetInt("powerBrakesLevel") + 1)).ToString();
						}
						else
						{
							this.powersLevelMoneyUpgrade[2].guiText.text = "TUNED";
						}
						this.money -= this.powerMoney;
					}
				}
				// Every touch end, hit or not, clears the pressed button and restores each normal
				// texture, so a highlight never outlasts the touch.
				this.whatButtonIsTouched = string.Empty;
				this.back.guiTexture.texture = this.backTexture;
				this.powersBuy[0].guiTexture.texture = this.buyTexture;
				this.powersBuy[1].guiTexture.texture = this.buyTexture;
				this.powersBuy[2].guiTexture.texture = this.buyTexture;
				this.powersUpgrade[0].guiTexture.texture = this.upgradeTexture;
				this.powersUpgrade[1].guiTexture.texture = this.upgradeTexture;
				this.powersUpgrade[2].guiTexture.texture = this.upgradeTexture;
			}
		}
		// Escape leaves the shop the same way as the back button, with a click sound when sound is
		// on, and is checked every frame whether or not a touch is active.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (PlayerPrefs.GetInt("sound") == 1)
			{
				GameObject.Find("click1").audio.Stop();
				GameObject.Find("click1").audio.Play();
			}
			int textureIndex = 0;
			Object[] allTextures = Object.FindObjectsOfType(typeof(GUITexture));
			int textureCount = allTextures.Length;
			while (textureIndex < textureCount)
			{
				Vector3 texturePosition = ((GUITexture)allTextures[textureIndex]).transform.position;
				texturePosition.y = 100f;
				((GUITexture)allTextures[textureIndex]).transform.position = texturePosition;
				textureIndex++;
			}
			Object.Instantiate(Resources.Load("loading"));
			Application.LoadLevelAsync("garage");
		}
	}
}

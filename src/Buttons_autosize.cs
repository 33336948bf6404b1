/*
 * Sizes and places this object's GUI texture once, on Awake, by rewriting its pixel inset from
 * screen percentages, then moves the inset to sit left of or below the anchor when the transform's
 * x or y is exactly 1.
 */
using UnityEngine;

[System.Serializable]
public class Buttons_autosize : MonoBehaviour
{
	private float screenWidth;

	private float screenHeight;

	public float buttonWidth;

	public float deltaWidthHeight;

	public float positionX;

	public float positionY;
	public virtual void  Awake ()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;

		Rect rW = guiTexture.pixelInset;
		// With an 800-pixel-wide screen and buttonWidth 10, the width is 80; deltaWidthHeight 2
		// then makes the height 40, and 0 keeps it square.
		rW.width = screenWidth * buttonWidth / 100;
		guiTexture.pixelInset = rW;

		if (deltaWidthHeight != 0) {
			Rect rH = guiTexture.pixelInset;
			rH.height = guiTexture.pixelInset.width / deltaWidthHeight;
			guiTexture.pixelInset = rH;
		} else {
			Rect rH = guiTexture.pixelInset;
			rH.height = guiTexture.pixelInset.width;
			guiTexture.pixelInset = rH;
		}

		if (positionX != 0) {
			Rect rIX = guiTexture.pixelInset;
			// Centres the inset on the percentage point: with positionX 50 on that screen, x = 400
			// - 40 = 360.
			rIX.x = screenWidth * positionX / 100 - guiTexture.pixelInset.width / 2;
			guiTexture.pixelInset = rIX;
		}

		if (positionY != 0) {
			Rect rIY = guiTexture.pixelInset;
			rIY.y = screenHeight * positionY / 100 - guiTexture.pixelInset.height / 2;
			guiTexture.pixelInset = rIY;
		}

		if (transform.position.x == 1) {
			Rect rIX = guiTexture.pixelInset;
			rIX.x = -guiTexture.pixelInset.width;
			guiTexture.pixelInset = rIX;
		}

		if (transform.position.y == 1) {
			Rect rIY = guiTexture.pixelInset;
			rIY.y = -guiTexture.pixelInset.height;
			guiTexture.pixelInset = rIY;
		}
	}
	public virtual void  Main (){}
}

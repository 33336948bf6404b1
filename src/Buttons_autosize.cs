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

		float btn_widthPC = screenWidth * buttonWidth / 100;
		Rect rW = guiTexture.pixelInset;
		rW.width = btn_widthPC;
		guiTexture.pixelInset = rW;

		if (deltaWidthHeight != 0) {
			float btn_heightPC = guiTexture.pixelInset.width / deltaWidthHeight;
			Rect rH = guiTexture.pixelInset;
			rH.height = btn_heightPC;
			guiTexture.pixelInset = rH;
		} else {
			float btn_heightPC = guiTexture.pixelInset.width;
			Rect rH = guiTexture.pixelInset;
			rH.height = btn_heightPC;
			guiTexture.pixelInset = rH;
		}

		if (positionX != 0) {
			float btn_posXPC = screenWidth * positionX / 100 - guiTexture.pixelInset.width / 2;
			Rect rIX = guiTexture.pixelInset;
			rIX.x = btn_posXPC;
			guiTexture.pixelInset = rIX;
		}

		if (positionY != 0) {
			float btn_posYPC = screenHeight * positionY / 100 - guiTexture.pixelInset.height / 2;
			Rect rIY = guiTexture.pixelInset;
			rIY.y = btn_posYPC;
			guiTexture.pixelInset = rIY;
		}

		if (transform.position.x == 1) {
			float btn_posXPC = -guiTexture.pixelInset.width;
			Rect rIX = guiTexture.pixelInset;
			rIX.x = btn_posXPC;
			guiTexture.pixelInset = rIX;
		}

		if (transform.position.y == 1) {
			float btn_posYPC = -guiTexture.pixelInset.height;
			Rect rIY = guiTexture.pixelInset;
			rIY.y = btn_posYPC;
			guiTexture.pixelInset = rIY;
		}
	}
	public virtual void  Main (){}
}

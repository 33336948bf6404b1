/*
 * Sizes this object's GUITexture at start and centres it vertically: the width is buttonWidth
 * percent of the screen width, and the height follows from deltaWidthHeight.
 */
using UnityEngine;

[System.Serializable]
public class upgrade_background : MonoBehaviour {
	
	private float screenWidth;				//Screen resolution
	private float screenHeight;		
	
	public float buttonWidth;
	public float deltaWidthHeight;
	
	//buttons, who needed to transform
	public GUIElement tuning;
	
	public void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		// pixelInset is a Rect struct, so each change is made on a copy and assigned back. For
		// example, an 800 px wide screen with buttonWidth 25 gives a width of 200;
		// deltaWidthHeight 2 gives a height of 100; a 480 px high screen gives y 190.
		Rect inset = GetComponent<GUITexture>().pixelInset;
		inset.width = screenWidth * buttonWidth / 100;
		GetComponent<GUITexture>().pixelInset = inset;
		
		//Make a button seq to round
		if(deltaWidthHeight != 0)										//if you want other ration breadth / height
			{
				inset = GetComponent<GUITexture>().pixelInset;
				inset.height = GetComponent<GUITexture>().pixelInset.width / deltaWidthHeight;
				GetComponent<GUITexture>().pixelInset = inset;
			}
		else
			{
				inset = GetComponent<GUITexture>().pixelInset;
				inset.height = GetComponent<GUITexture>().pixelInset.width;
				GetComponent<GUITexture>().pixelInset = inset;
			}
		
		inset = GetComponent<GUITexture>().pixelInset;
		inset.y = screenHeight / 2 - GetComponent<GUITexture>().pixelInset.height / 2;
		GetComponent<GUITexture>().pixelInset = inset;
	}
}

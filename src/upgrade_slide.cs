/*
 * Sizes the attached GUI texture as a handle at the screen's left edge, then lets a touch drag it
 * sideways while a backing panel, its buttons and its price labels follow. Start records each
 * button's and label's x, and every Update adds the panel's left edge to those stored values. A
 * tap on the toggle element flips a target between 0 and the panel width. While no drag is active,
 * the handle eases toward that target.
 */
using UnityEngine;

[System.Serializable]
public class upgrade_slide : MonoBehaviour
{
	private float screenWidth;
	private float screenHeight;
	
	public float buttonWidth;
	public float deltaWidthHeight;
	public GUIElement upgrade_button;
	public GUIElement upgrade_back;
	
	public GUIElement[] buttons;
	public GUIElement[] prices;
	public float[] positions_buttons;
	public float[] positions_prices;
	
	private float offsetX;
	private bool scroll_tuning;
	private float scroll;
	
	public virtual void Start ()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		Rect inset = guiTexture.pixelInset;
		// The width is buttonWidth percent of the screen width: 10 on an 800px screen gives 80px.
		inset.width = screenWidth*buttonWidth/100;
		guiTexture.pixelInset = inset;
				
		// deltaWidthHeight is used as a width-to-height ratio, so 80 wide with 2 gives 40 high;
		// zero falls back to a square instead of dividing by zero.
		if(deltaWidthHeight != 0)
		{
				inset = guiTexture.pixelInset;
				inset.height = guiTexture.pixelInset.width /deltaWidthHeight;
				guiTexture.pixelInset = inset;
		}else
		{
				inset = guiTexture.pixelInset;
				inset.height = guiTexture.pixelInset.width;
				guiTexture.pixelInset = inset;
		}
		inset = guiTexture.pixelInset;
		inset.y = screenHeight/2 - guiTexture.pixelInset.height/2;
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.x = 0;
		guiTexture.pixelInset = inset;
		
		scroll = 0;
		// The positions arrays must be at least as long as buttons and prices; the stored x values
		// later act as offsets from the panel's left edge.
		for (var i=0; i < buttons.Length; i++) 
			{
				positions_buttons[i]=buttons[i].guiTexture.pixelInset.x;
			}
		for (var j=0; j < prices.Length; j++) 
			{
				positions_prices[j]=prices[j].guiText.pixelOffset.x;
			}
	}
	
	public virtual void Update ()
	{
		// Read each frame, the panel width is the "open" target for the handle.
		offsetX = upgrade_back.guiTexture.pixelInset.width;
		
		if (Input.touchCount > 0)
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Began) 
			{
				if (upgrade_button.HitTest(Input.GetTouch(0).position))
				{
					scroll_tuning = true;
					// Each tap toggles the target, for example 0 to 300 and back to 0; setting
					// scroll_tuning also pauses easing.
					if(scroll == 0)
						scroll = offsetX;
					else
						scroll = 0;
				}
			}

			if ( Input.GetTouch(0).phase == TouchPhase.Moved && scroll_tuning == true)
			{
				Rect touchInset = guiTexture.pixelInset;
				// The handle's left edge follows the finger's x directly.
				touchInset.x = Input.GetTouch(0).position.x;
				guiTexture.pixelInset = touchInset;
				
				//тут нужно передвинуть сам экран
				Rect backInset = upgrade_back.guiTexture.pixelInset;
				// The panel's right edge is kept at the handle's left edge.
				backInset.x = guiTexture.pixelInset.x - upgrade_back.guiTexture.pixelInset.width;
				upgrade_back.guiTexture.pixelInset = backInset;

				//сам экран передвинулся, теперь ко всем кнопкам прибавить позицию левой границы экрана

					for (var i=0; i < buttons.Length; i++) 
						{
						
							Rect buttonInset = buttons[i].guiTexture.pixelInset;
							buttonInset.x = positions_buttons[i] + upgrade_back.guiTexture.pixelInset.x;
							buttons[i].guiTexture.pixelInset = buttonInset;
						}
					for (var j=0; j < prices.Length; j++) 
						{
							Vector2 priceOffset = prices[j].guiText.pixelOffset;
							priceOffset.x = positions_prices[j] + upgrade_back.guiTexture.pixelInset.x;
							prices[j].guiText.pixelOffset = priceOffset;
						}
			}
			
			if ( Input.GetTouch(0).phase == TouchPhase.Ended && scroll_tuning == true)
			scroll_tuning = false;	
		
		}
		
		if(scroll_tuning == false)	
			Scrolling(scroll);
		
		// Realigning every frame makes the easing move the panel and items too, not only the drag.
		Rect fixedBackInset = upgrade_back.guiTexture.pixelInset;
		fixedBackInset.x = guiTexture.pixelInset.x - upgrade_back.guiTexture.pixelInset.width;
		upgrade_back.guiTexture.pixelInset = fixedBackInset;
		
			for (var i=0; i < buttons.Length; i++) 
			{
			
				Rect buttonInset = buttons[i].guiTexture.pixelInset;
				buttonInset.x = positions_buttons[i] + upgrade_back.guiTexture.pixelInset.x;
				buttons[i].guiTexture.pixelInset = buttonInset;
			}
			for (var j=0; j < prices.Length; j++) 
			{
				Vector2 priceOffset = prices[j].guiText.pixelOffset;
				priceOffset.x = positions_prices[j] + upgrade_back.guiTexture.pixelInset.x;
				prices[j].guiText.pixelOffset = priceOffset;
			}
	}
	
	public virtual void Scrolling(float x)
	{
		Rect inset = guiTexture.pixelInset;
		// This moves 25% of the remaining distance per frame, so 0 toward 300 gives 75, then
		// 131.25; the speed depends on frame rate.
		inset.x = Mathf.Lerp(guiTexture.pixelInset.x, x, 0.25f);
		guiTexture.pixelInset = inset;
	}
}

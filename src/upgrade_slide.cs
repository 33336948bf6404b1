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
		
		float butW = screenWidth*buttonWidth/100;
		Rect inset = guiTexture.pixelInset;
		inset.width = butW;
		guiTexture.pixelInset = inset;
				
		if(deltaWidthHeight != 0)
		{
				float butH = guiTexture.pixelInset.width /deltaWidthHeight;
				inset = guiTexture.pixelInset;
				inset.height = butH;
				guiTexture.pixelInset = inset;
		}else
		{
				float butH = guiTexture.pixelInset.width;
				inset = guiTexture.pixelInset;
				inset.height = butH;
				guiTexture.pixelInset = inset;
		}
		float posY = screenHeight/2 - guiTexture.pixelInset.height/2;
		inset = guiTexture.pixelInset;
		inset.y = posY;
		guiTexture.pixelInset = inset;
		int posX = 0;
		inset = guiTexture.pixelInset;
		inset.x = posX;
		guiTexture.pixelInset = inset;
		
		scroll = 0;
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
		offsetX = upgrade_back.guiTexture.pixelInset.width;
		
		if (Input.touchCount > 0)
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Began) 
			{
				if (upgrade_button.HitTest(Input.GetTouch(0).position))
				{
					scroll_tuning = true;
					if(scroll == 0)
						scroll = offsetX;
					else
						scroll = 0;
				}
			}

			if ( Input.GetTouch(0).phase == TouchPhase.Moved && scroll_tuning == true)
			{
				float touchX = Input.GetTouch(0).position.x;
				Rect touchInset = guiTexture.pixelInset;
				touchInset.x = touchX;
				guiTexture.pixelInset = touchInset;
				
				//тут нужно передвинуть сам экран
				float x = guiTexture.pixelInset.x - upgrade_back.guiTexture.pixelInset.width ;	
				Rect backInset = upgrade_back.guiTexture.pixelInset;
				backInset.x = x;
				upgrade_back.guiTexture.pixelInset = backInset;

				//сам экран передвинулся, теперь ко всем кнопкам прибавить позицию левой границы экрана

					for (var i=0; i < buttons.Length; i++) 
						{
						
							float posX = positions_buttons[i] + upgrade_back.guiTexture.pixelInset.x;
							Rect buttonInset = buttons[i].guiTexture.pixelInset;
							buttonInset.x = posX;
							buttons[i].guiTexture.pixelInset = buttonInset;
						}
					for (var j=0; j < prices.Length; j++) 
						{
							float posX = positions_prices[j] + upgrade_back.guiTexture.pixelInset.x;
							Vector2 priceOffset = prices[j].guiText.pixelOffset;
							priceOffset.x = posX;
							prices[j].guiText.pixelOffset = priceOffset;
						}
			}
			
			if ( Input.GetTouch(0).phase == TouchPhase.Ended && scroll_tuning == true)
			scroll_tuning = false;	
		
		}
		
		if(scroll_tuning == false)	
			Scrolling(scroll);
		
		float backX = guiTexture.pixelInset.x - upgrade_back.guiTexture.pixelInset.width;
		Rect fixedBackInset = upgrade_back.guiTexture.pixelInset;
		fixedBackInset.x = backX;
		upgrade_back.guiTexture.pixelInset = fixedBackInset;
		
			for (var i=0; i < buttons.Length; i++) 
			{
			
				float fixX = positions_buttons[i] + upgrade_back.guiTexture.pixelInset.x;
				Rect buttonInset = buttons[i].guiTexture.pixelInset;
				buttonInset.x = fixX;
				buttons[i].guiTexture.pixelInset = buttonInset;
			}
			for (var j=0; j < prices.Length; j++) 
			{
				float fixX = positions_prices[j] + upgrade_back.guiTexture.pixelInset.x;
				Vector2 priceOffset = prices[j].guiText.pixelOffset;
				priceOffset.x = fixX;
				prices[j].guiText.pixelOffset = priceOffset;
			}
	}
	
	public virtual void Scrolling(float x)
	{
		float dist = guiTexture.pixelInset.x;
		float slideValue = Mathf.Lerp(dist, x, 0.25f);
		Rect inset = guiTexture.pixelInset;
		inset.x = slideValue;
		guiTexture.pixelInset = inset;
	}
}

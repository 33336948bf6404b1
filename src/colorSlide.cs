/*
 * Drives a sliding color panel whose handle, colorSlider, either follows a drag or eases toward
 * scrollTo. Every frame, the colorGUI elements and the background are placed to keep the x offsets
 * from the handle they had at Start. Tapping the handle toggles the target between its start
 * position and one background width to the left. While upgrade_button sits at x 100 or less, the
 * panel is pushed one handle width right of start.
 */
using UnityEngine;

[System.Serializable]
public class colorSlide : MonoBehaviour {

	public GUITexture upgrade_button;
	public GUITexture colorSlider;
	private float startPosition;
	private float endPosition;
	
	//бекграунд
	public GUITexture background;
	private float backStartPos;
	
	//gui
	public GUITexture[] colorGUI;
	public float[] positionsGUI;
		
	private bool scrolling  = true;
	private bool scroll  = false;
	private bool show  = true;
	private bool hide  = false;
	
	private float scrollTo;
	
	public virtual void Start (){
		startPosition = colorSlider.pixelInset.x;
		endPosition = colorSlider.pixelInset.x - background.pixelInset.width;
		
		scrollTo = startPosition;
		
		// backStartPos and positionsGUI hold starting x values used as offsets from the handle.
		// positionsGUI is overwritten, so colorGUI needs at least as many entries.
		backStartPos = background.pixelInset.x;
		
		//сохронение расположение гуи для перемещения
		for(int i=0; i<positionsGUI.Length; i++) positionsGUI[i] = colorGUI[i].pixelInset.x;
	}
	
	public virtual void Scrolling (float x){
		Rect sliderInset = colorSlider.pixelInset;
		// The handle moves a quarter of the remaining distance each frame, so from 100 toward 0 it
		// goes 75, 56.25 and so on, at a speed tied to frame rate.
		sliderInset.x = Mathf.Lerp (colorSlider.pixelInset.x, x, 0.25f);
		colorSlider.pixelInset = sliderInset;
	}
	
	public virtual void Update (){
		Rect inset;
		
		if(upgrade_button.pixelInset.x <= 100){
			scrollTo = startPosition+colorSlider.pixelInset.width;
			show = false;
			hide = true;
		}else if(hide){show = true; hide = false;}
		
		// Once upgrade_button moves back past 100, hide lets show be set for one frame, which
		// sends scrollTo back to startPosition a single time.
		if(show && !hide){scrollTo = startPosition; show = false;}
		
		
		if (Input.touchCount > 0) {
			//если нажат, то по гуи ищется пункт по которому попали
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(colorSlider.HitTest(Input.GetTouch(0).position)){
					scrolling = false;
					scroll = true;
					
					// The target flips when the touch starts, but easing is paused until release.
					// The handle then slides toward the target from wherever the drag left it.
					if(scrollTo == startPosition) scrollTo = endPosition; else scrollTo = startPosition;
				}
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				scrolling = true;
				scroll = false;
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				if(scroll){
					//двигается собственно слайдер
					inset = colorSlider.pixelInset;
					inset.x = Input.GetTouch(0).position.x;
					colorSlider.pixelInset = inset;
					
					//двигается цветовой слайдер, линия, и фон подвигаются в одно и то же время (но не являются дочерними, потому что я не умею поворачивать, если является)
					for(int i=0; i<positionsGUI.Length; i++){
						inset = colorGUI[i].pixelInset;
						inset.x = colorSlider.pixelInset.x +(positionsGUI[i]-startPosition);
						colorGUI[i].pixelInset = inset;
					}
					inset = background.pixelInset;
					inset.x = colorSlider.pixelInset.x +(backStartPos-startPosition);
					background.pixelInset = inset;
				}
			}
		}
		
		if(scrolling) Scrolling(scrollTo);
		
		for(int j=0; j<positionsGUI.Length; j++){
			inset = colorGUI[j].pixelInset;
			inset.x = colorSlider.pixelInset.x +(positionsGUI[j]-startPosition);
			colorGUI[j].pixelInset = inset;
		}
		inset = background.pixelInset;
		inset.x = colorSlider.pixelInset.x +(backStartPos-startPosition);
		background.pixelInset = inset;
		
	}

}

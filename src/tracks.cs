/*
 * Drives a touch level-select screen that scrolls sideways between two pages of level buttons and
 * opens a chosen level, the garage, or nothing. Start reads unlock progress and star ratings from
 * PlayerPrefs, shifts the second page off-screen, and marks locked buttons. Update eases the
 * scroll transforms toward a page target, drags them with the finger, and treats a release as a
 * tap only if the drag stayed tiny. Taps and Escape go through Loading, which hides every
 * GUITexture and spawns a prefab screen before an asynchronous scene load starts. Start must run
 * before Update, since Update relies on open_levels and backTexture.
 */
using UnityEngine;

[System.Serializable]
public class tracks : MonoBehaviour {

	public GUIElement back;
	/// <summary>
	/// Holds the back button's idle texture from Start, so the texture can be restored after the
	/// pressed texture is shown.
	/// </summary>
	private Texture2D backTexture;
	public Texture2D backTextureActive;
	/// <summary>
	/// Set to "back" only when a touch begins on the back button, then cleared on release, so the
	/// back action needs both press and release on it.
	/// </summary>
	private string  whatButtonIsTouched="";
	public GUIElement[]  levels;
	public GUIElement[]  starsLevels;
	/// <summary>
	/// During Start's loop it is the stored count minus one, used as the highest unlocked index.
	/// Afterwards it equals the stored count, which Update compares against index plus one.
	/// </summary>
	private int  open_levels;
	private float  screenWidth;
	private bool  isMove;
	/// <summary>
	/// These are moved as a group. Their x is in viewport units, where 0 shows the first page and
	/// -1 the second.
	/// </summary>
	public Transform[]  scrollTouch;
	private float  beginPos;
	private float  beginTransformPos;
	/// <summary>
	/// Page target for easing. It starts at 0, the first page, and a fast flick sets it to 0 or -1.
	/// </summary>
	private float  toPos;
	private GameObject  samples_arr;
	
	public void  Start (){
		// Cached before any press swaps in backTextureActive.
		backTexture=(Texture2D)back.guiTexture.texture;
		
		// A missing key reads as 0, giving -1 here. Then every button except index 0 is marked
		// locked.
		open_levels=PlayerPrefs.GetInt("open_levels")-1;
		//открытие уровней
		
		screenWidth=Screen.width;
		
		// starsLevels must be at least as long as levels, because each pass indexes both with i.
		for (int  i=0;i<levels.Length;i++){
			
			// Indices 15 and up form the second page. Their pixel inset moves one screen width
			// right, and scrolling x to -1 brings them into view.
			if(i>14)
			{
				var levelInset = levels[i].guiTexture.pixelInset;	
				levelInset.x += screenWidth;
				levels[i].guiTexture.pixelInset = levelInset;
				
				var starsInset = starsLevels[i].guiTexture.pixelInset;	
				starsInset.x += screenWidth;
				starsLevels[i].guiTexture.pixelInset = starsInset;
			}
			
			// Example: a stored value of 3 gives open_levels 2 here, so indices 0 to 2 stay open
			// and 3 onward get the locked texture. Their star icons move to y=10, well outside the
			// 0 to 1 viewport range, so they are hidden.
			if(i>(open_levels)&&levels[i]!=levels[0])
			{
				levels[i].guiTexture.texture=Resources.Load("not_open") as Texture;
				var position=starsLevels[i].transform.position;
				position.y=10;
				starsLevels[i].transform.position = position;
			}
				
				//звезды
			
			if(i==0)
				starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsdesert_1")) as Texture;
			else if(i==1)
				starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsdesert_2")) as Texture;
			else if(i==2)
				starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsdesert_3")) as Texture;
			else if(i==3)
				starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsdesert_4")) as Texture;
			else if(i==4)
				starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsdesert_5")) as Texture;
			else if(i==5)
				starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsdesert_6")) as Texture;
			else if(i==6)
				starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsdesert_7")) as Texture;
				
				
			else if(i==7)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsmountains_1")) as Texture;
			else if(i==8)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsmountains_2")) as Texture;
			else if(i==9)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsmountains_3")) as Texture;
			else if(i==10)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsmountains_4")) as Texture;
			else if(i==11)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsmountains_5")) as Texture;
			
			
			else if(i==12)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_1")) as Texture;
			else if(i==13)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_2")) as Texture;
			else if(i==14)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_3")) as Texture;
			else if(i==15)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_4")) as Texture;
			else if(i==16)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_5")) as Texture;
			else if(i==17)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_6")) as Texture;
			else if(i==18)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_7")) as Texture;
			else if(i==19)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_8")) as Texture;
			else if(i==20)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_9")) as Texture;
			else if(i==21)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starstown_10")) as Texture;
			
			else if(i==22)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_1")) as Texture;
			else if(i==23)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_2")) as Texture;
			else if(i==24)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_3")) as Texture;
			else if(i==25)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_4")) as Texture;
			else if(i==26)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_5")) as Texture;
			else if(i==27)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_6")) as Texture;
			else if(i==28)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_7")) as Texture;
			else if(i==29)
			starsLevels[i].guiTexture.texture=Resources.Load("stars_"+PlayerPrefs.GetInt("starsvillage_8")) as Texture;
	}
	
	// Restores the stored count, so the Update checks in the form open_levels>=i+1 open the same
	// indices the loop left unlocked.
	open_levels+=1;
	//звук
	samples_arr= GameObject.Find("sound");
}


//экран загрузки
public void  Loading (string screen)
{
	// Every existing GUITexture moves to y=100, out of view. The instantiate comes afterwards, so
	// the new screen's own textures are not moved.
	foreach (GUITexture item in FindObjectsOfType(typeof(GUITexture)))
	{
		var position = item.transform.position;
		position.y = 100;
		item.transform.position = position;
	}
	// The prefab is looked up by name in Resources.
	Instantiate(Resources.Load(screen));
	
}

/// <summary>
/// Only the first touch is read. Its phase decides whether this frame starts, continues or ends a
/// drag.
/// </summary>
public void  Update (){
	
	//скроллинг уровней
	if(!isMove)
		for(var i=0;i<scrollTouch.Length;i++)
		{
			// Each frame moves x a fraction 5*deltaTime of the way to toPos. Example: at x -0.4,
			// target -1 and a 0.02 s frame, x becomes -0.46.
			var position = scrollTouch[i].position;
			position.x = Mathf.Lerp(scrollTouch[i].position.x,toPos,5*Time.deltaTime);
			scrollTouch[i].position = position;
		}
		
		
	
	if( Input.touchCount > 0)
	{
		
		//нажатие пальцем
		if( Input.GetTouch(0).phase == TouchPhase.Began)
		{
			// Stopping the easing here keeps it from fighting the finger while the finger is down.
			isMove=true;
			beginPos=Input.GetTouch(0).position.x;
			// Only the first scroll transform is recorded. All of them move together, so it stands
			// for the rest.
			beginTransformPos=scrollTouch[0].position.x;
			
			// A press on back only flags it and shows the pressed texture. The action waits for
			// release.
			if(back.HitTest(Input.GetTouch(0).position))
			{
				whatButtonIsTouched="back";
				back.guiTexture.texture=backTextureActive;
					
			}

		}
		
		//движение пальца
		if( Input.GetTouch(0).phase == TouchPhase.Moved)
		{
				
				// Example: begin x 300 px, finger now at 150 px, screen 600 px wide, so x becomes
				// beginTransformPos minus 0.25. Dragging one full screen width moves one page.
				for(int i=0;i<scrollTouch.Length;i++)
				{
				var position = scrollTouch[i].position;
				position.x = ((Input.GetTouch(0).position.x-beginPos)/screenWidth)+beginTransformPos;
				scrollTouch[i].position = position; 
					
				}

			// A per-frame move over 10 px counts as a flick and picks the page. Slower drags leave
			// toPos as it was, so release eases back to the last chosen page.
			if(Input.GetTouch(0).deltaPosition.x>10)
				toPos=0;
			else if(Input.GetTouch(0).deltaPosition.x<-10)
				toPos=-1;
		}
		
		//отпускание
		if( Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			// The easing resumes from here toward toPos.
			isMove=false;
			
			//если не было перетягивания при моментать нажатия
			if(!(scrollTouch[0].position.x-beginTransformPos>0.02f))
				if(!(scrollTouch[0].position.x-beginTransformPos<-0.02f)){
					// Both this release and the press that began the touch must be on back.
					if(back.HitTest(Input.GetTouch(0).position)&&whatButtonIsTouched=="back")
					{
						
						Loading("loading");
						Application.LoadLevelAsync("garage");
					}
					
					// Level 0 has no unlock check, so it is always playable. This matches Start,
					// which never locks it.
					if(levels[0].HitTest(Input.GetTouch(0).position))
					{
						Loading("controls");
						Application.LoadLevelAsync("desert_1");
					}
						
					// Each later button i needs open_levels at least i+1. Example: with
					// open_levels 3, indices 0 to 2 respond and index 3 does nothing.
					if(open_levels>=2)
						if(levels[1].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("desert_2");
						}
						
					if(open_levels>=3)	
						if(levels[2].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("desert_3");
						}
						
					if(open_levels>=4)	
						if(levels[3].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("desert_4");
						}
						
					if(open_levels>=5)	
						if(levels[4].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("desert_5");
						}
						
					if(open_levels>=6)
						if(levels[5].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("desert_6");
						}
					
					if(open_levels>=7)
						if(levels[6].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("desert_7");
						}
	
					// Index 7 begins the mountains scenes, keeping the same index-to-scene
					// grouping as the star keys in Start.
					if(open_levels>=8)
						if(levels[7].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("mountains_1");
						}
						
					if(open_levels>=9)	
						if(levels[8].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("mountains_2");
						}
						
					if(open_levels>=10)	
						if(levels[9].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("mountains_3");
						}
						
					if(open_levels>=11)	
						if(levels[10].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("mountains_4");
						}
						
					if(open_levels>=12)	
						if(levels[11].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("mountains_5");
						}
						
					// Index 12 begins the town scenes. Indices 15 to 21 sit on the second page.
					if(open_levels>=13)
						if(levels[12].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_1");
						}
					
					if(open_levels>=14)
						if(levels[13].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_2");
						}
						
					if(open_levels>=15)	
						if(levels[14].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_3");
						}
						
					if(open_levels>=16)	
						if(levels[15].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_4");
						}
						
					if(open_levels>=17)	
						if(levels[16].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_5");
						}
						
					if(open_levels>=18)
						if(levels[17].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_6");
						}
					
					if(open_levels>=19)
						if(levels[18].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_7");
						}
					
					if(open_levels>=20)
						if(levels[19].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_8");
						}
						
					if(open_levels>=21)	
						if(levels[20].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_9");
						}
						
					if(open_levels>=22)	
						if(levels[21].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("town_10");
						}
						
					// Index 22 begins the village scenes, which run to index 29.
					if(open_levels>=23)	
						if(levels[22].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_1");
						}
						
					if(open_levels>=24)	
						if(levels[23].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_2");
						}
						
					if(open_levels>=25)
						if(levels[24].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_3");
						}
						
					if(open_levels>=26)
						if(levels[25].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_4");
						}
						
					if(open_levels>=27)
						if(levels[26].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_5");
						}
						
					if(open_levels>=28)
						if(levels[27].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_6");
						}
						
					if(open_levels>=29)
						if(levels[28].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_7");
						}
						
					if(open_levels>=30)
						if(levels[29].HitTest(Input.GetTouch(0).position))
						{
							Loading("controls");
							Application.LoadLevelAsync("village_8");
						}
				}
				
			// This reset happens on every release, drag or tap, so the back button never stays in
			// its pressed look.
			whatButtonIsTouched="";		
			back.guiTexture.texture=backTexture;
			
		}
		
	}

	// Escape leaves for the garage from any scroll state, without needing a touch.
	if(Input.GetKeyUp(KeyCode.Escape))
		{
				if(PlayerPrefs.GetInt("sound")==1)
					{
					// Stopping before Play restarts the click from its start, even if it is still
					// playing.
					GameObject.Find("click1").audio.Stop();
					GameObject.Find("click1").audio.Play();
					}
					
					Loading("loading");
					Application.LoadLevelAsync("garage");
					
		}
}
}

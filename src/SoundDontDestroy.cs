/*
 * Keeps this object alive across scene loads. While the "music" preference is 1, it cross-fades
 * its two child tracks and swaps which one fades in about every 30 seconds of real time. Otherwise
 * it mutes both tracks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SoundDontDestroy : MonoBehaviour {
	
	float time;
	private Transform music1, music2;
	private int nowPlaying = 1;
	
	private bool change;
	private bool music_switch;
	
	public virtual void  Start (){
		DontDestroyOnLoad(transform);
		music1 = transform.Find("music1");
		music2 = transform.Find("music2");
	}
	
	// Coroutine function
	public virtual IEnumerator  Change (){
		yield return new WaitForSeconds(2);
		change = false;
		if(nowPlaying == 1) nowPlaying = 2; else nowPlaying = 1; 
	}
	
	public virtual void  Update (){
		if(PlayerPrefs.GetInt("music") == 1){
		if(!music_switch){
			music1.audio.mute = false;
			music2.audio.mute = false;
			music_switch = true;
		}
		time = Time.realtimeSinceStartup;
		// This is true only during the last second of each 30-second cycle of real time. The
		// change flag blocks restarts, and Change clears it two seconds later, once that second
		// has passed, so the tracks swap once per cycle.
		if((time%30) > 29){
		if(!change){
			StartCoroutine(Change());
			change = true;
		}
		}
		ChangeMusic(nowPlaying);
		}else{
			music1.audio.mute = true;
			music2.audio.mute = true;
			music_switch = false;
		}
	}

	public virtual void  ChangeMusic ( int music_now  ){
		if(music_now == 1){
			// Each frame the volumes move 0.5 × deltaTime of the remaining way toward their
			// targets, so the fade slows as it nears them.
			music1.audio.volume = Mathf.Lerp(music1.audio.volume, 0, 0.5f * Time.deltaTime);
			music2.audio.volume = Mathf.Lerp(music2.audio.volume, 1, 0.5f * Time.deltaTime);
		}else if(music_now == 2){
			music1.audio.volume = Mathf.Lerp(music1.audio.volume, 1, 0.5f * Time.deltaTime);
			music2.audio.volume = Mathf.Lerp(music2.audio.volume, 0, 0.5f * Time.deltaTime);
		}
		
	}

}

/*
 * Restarts a named audio clip when the first touch begins on this object's GUI texture, but only
 * while the saved sound setting is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class sound : MonoBehaviour
{
	public sample soundToPlay;

	private GameObject samples_arr;

	public virtual void Start()
	{
		this.samples_arr = GameObject.Find("sound");
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && PlayerPrefs.GetInt("sound") == 1 && this.guiTexture.HitTest(Input.GetTouch(0).position))
		{
			// Stopping first makes the clip replay from its start.
			GameObject.Find(this.soundToPlay.ToString()).audio.Stop();
			GameObject.Find(this.soundToPlay.ToString()).audio.Play();
		}
	}
}

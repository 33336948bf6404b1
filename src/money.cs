/*
 * Shows the saved money total in yellow and rereads it each second, restarting a one-second
 * coroutine whenever the last one ends.
 */
using UnityEngine;
using System.Collections;

public class money : MonoBehaviour 
{
	bool refresh = true;
	
	void Start () 
	{
		guiText.material.color = new Color(255,255,0,1);
		guiText.text = PlayerPrefs.GetInt("money").ToString();
	}

	void Update () 
	{
		if (refresh)
		{
			StartCoroutine(Money());
			refresh = false;
		}
	}
	
	IEnumerator Money () 
	{
		yield return new WaitForSeconds(1);
		guiText.text = PlayerPrefs.GetInt("money").ToString();
		refresh = true;
	}
}

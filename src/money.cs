using UnityEngine;
using System.Collections;

public class money : MonoBehaviour 
{
	bool bn = true;
	
	void Start () 
	{
		guiText.material.color = new Color(255,255,0,1);
		guiText.text = PlayerPrefs.GetInt("money").ToString();
	}

	void Update () 
	{
		if (bn)
		{
			StartCoroutine(Money());
			bn = false;
		}
	}
	
	IEnumerator Money () 
	{
		yield return new WaitForSeconds(1);
		guiText.text = PlayerPrefs.GetInt("money").ToString();
		bn = true;
	}
}

/*
 * Pays money for forward travel along z. Every half second a coroutine measures the movement and
 * adds distance/5 beyond the furthest point already paid.
 */
using UnityEngine;
using System.Collections;

public class money_count : MonoBehaviour 
{	
	float beginPosition;
	bool count = true;
	
	float startCountPosition;
	
	
	float startPosition;
	float finishPosition;
	float distance;
	
	int money;
	
	void Start () 
	{
		beginPosition = this.transform.position.z;
		startCountPosition = beginPosition;
	}

	void Update () 
	{	
		if (count)
		{
			count = false;
			StartCoroutine(Count());
		}
	}
	
	IEnumerator Count () 
	{
		startPosition = this.transform.position.z;
		
		yield return new WaitForSeconds(0.5f);
		
		finishPosition = this.transform.position.z;
		
		distance = finishPosition - startPosition;
		
		if (distance > 0)	
			if (startPosition >= startCountPosition)
			{
				distance = (finishPosition) - startCountPosition;
				// Example: paid up to z = 10 and now at 23 gives round(13/5) = 3. A gain under 2.5
				// rounds to 0 and carries over.
				money = Mathf.RoundToInt(distance/5);
				if (money > 0) {
					startCountPosition = finishPosition;
					PlayerPrefs.SetInt("money", money + PlayerPrefs.GetInt("money"));
				}
			}
		count = true;
		
	}
}

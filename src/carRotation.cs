/*
 * Spins the object about its Y axis at angle degrees per second, independent of frame rate; 15
 * makes one full turn in 24 seconds.
 */
using UnityEngine;

[System.Serializable]
public class carRotation : MonoBehaviour {

	public int	angle = 15;
	
	public virtual void  Update (){
		Quaternion rotation = transform.rotation;
		Vector3 angles = rotation.eulerAngles;
		angles.y = angles.y + angle * Time.deltaTime;
		rotation.eulerAngles = angles;
		transform.rotation = rotation;
	}

}

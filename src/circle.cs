/*
 * On the first trigger entry, turns every object in rotatingObjects by 60 degrees about Z;
 * isRotated makes every later entry do nothing.
 */
using UnityEngine;

[System.Serializable]
public class circle : MonoBehaviour {

	public Transform[] rotatingObjects;

	private bool isRotated = false;	
	
	public virtual void OnTriggerEnter (){
		if(!isRotated){
			for(int i = 0; i < rotatingObjects.Length; i++){
				Vector3 angles = rotatingObjects[i].eulerAngles;
				angles.z = angles.z + 60;
				rotatingObjects[i].eulerAngles = angles;
			}
			isRotated = true;
		}
	}
}

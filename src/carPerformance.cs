/*
 * Turns one car's saved upgrade levels into speed, acceleration and braking values. It reads the
 * levels from PlayerPrefs keys suffixed with the car name and writes the results under matching
 * keys. Each level from 1 to 5 maps linearly. Any other level, including 0 for an unset key, adds
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class carPerformance : MonoBehaviour {

	public static void Count ( string car  ){
		
		float speed = 0;
		float brakes = 0;
		
		float accel = 0;
		float tiresBrakes = 0;
		float tiresAccel = 0;
		
		int engineLevel = 0;
		int gearboxLevel = 0;
		int brakesLevel = 0;
		int tiresLevel = 0;
		
		engineLevel = PlayerPrefs.GetInt("engine_level"+car);
		gearboxLevel = PlayerPrefs.GetInt("gearbox_level"+car);
		brakesLevel = PlayerPrefs.GetInt("brakes_level"+car);
		tiresLevel = PlayerPrefs.GetInt("tires_level"+car);
		
		// Speed is 7 per engine level, so level 3 gives 21. Gearbox and brakes each give 0.7 per
		// level.
		if(engineLevel == 1) speed = 7; else if(engineLevel == 2) speed = 14; else if(engineLevel == 3) speed = 21; else if(engineLevel == 4) speed = 28; else if(engineLevel == 5) speed = 35;
		if(gearboxLevel == 1) accel = 0.7f; else if(gearboxLevel == 2) accel = 1.4f; else if(gearboxLevel == 3) accel = 2.1f; else if(gearboxLevel == 4) accel = 2.8f; else if(gearboxLevel == 5) accel = 3.5f;
		if(brakesLevel== 1) brakes = 0.7f; else if(brakesLevel == 2) brakes = 1.4f; else if(brakesLevel == 3) brakes = 2.1f; else if(brakesLevel == 4) brakes = 2.8f; else if(brakesLevel == 5) brakes = 3.5f;
		
		// Tires add 0.4 per level to both acceleration and braking. For example, gearbox 2 and
		// tires 4 give accelerate 1.4 + 1.6 = 3.0.
		if(tiresLevel == 1){
			tiresBrakes = 0.4f;
			tiresAccel = 0.4f;
		}else if(tiresLevel == 2){
			tiresBrakes = 0.8f;
			tiresAccel = 0.8f;
		}else if(tiresLevel == 3){
			tiresBrakes = 1.2f;
			tiresAccel = 1.2f;
		}else if(tiresLevel == 4){
			tiresBrakes = 1.6f;
			tiresAccel = 1.6f;
		}else if(tiresLevel == 5){
			tiresBrakes = 2f;
			tiresAccel = 2f;
		}
		
		PlayerPrefs.SetFloat("speed"+car, speed);
		PlayerPrefs.SetFloat("accelerate"+car, accel + tiresAccel);
		PlayerPrefs.SetFloat("brakes"+car, brakes + tiresBrakes);
	}

}

/*
 * Drives a chase camera from the car's movement and, when the speedometer preference is set, draws
 * two rotating needle textures for speed and engine pitch. Each Update starts a RealSpeed
 * coroutine that writes the static realSpeed and the capped speed, which the camera easing and the
 * needle angles then read. Start must run first, because it finds the camera and needle objects
 * that Update and OnGUI use.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CarCamera : MonoBehaviour
{
	private GameObject cam;

	public float yPosOff = 2.5f;

	private float cam_x = 0;

	private float cam_y = 0;

	private float cam_z = 0;

	private float speed = 0;

	[System.NonSerialized]
	public static float realSpeed ;

	public GUITexture pointerSp;

	public Texture2D pointer;

	public Vector2 sizeSpeed;

	public Vector2 posSpeed;

	public Rect rectSpeed;

	public Vector2 pivotSpeed;

	public float angleSpeed;

	public GUITexture pointerR;

	public Vector2 sizeRPM;

	public Vector2 posRPM;

	public Rect rectRPM;

	public Vector2 pivotRPM;

	public float angleRPM;

	public GUIElement resume;

	private int speedometer_on;

	public virtual void  Start ()
	{
		cam = GameObject.Find ("Camera");
		cam_x = cam.transform.position.x;

		speedometer_on = PlayerPrefs.GetInt ("speedometer");
		if (speedometer_on != 0) {
			resume = (GUITexture)GameObject.Find ("resume").GetComponent (typeof(GUITexture));
			pointerSp = (GUITexture)GameObject.Find ("pointerSpeed").GetComponent (typeof(GUITexture));
			pointer = Resources.Load ("pointer") as Texture2D;
			pointerR = (GUITexture)GameObject.Find ("pointerRPM").GetComponent (typeof(GUITexture));
			sizeSpeed = new Vector2 (pointerSp.guiTexture.pixelInset.width, pointerSp.guiTexture.pixelInset.height);
			posSpeed = new Vector2 (pointerSp.guiTexture.pixelInset.x, pointerSp.guiTexture.pixelInset.y);
			rectSpeed = new Rect (posSpeed.x, posSpeed.y, sizeSpeed.x, sizeSpeed.y);
			// The pivot is the inset position plus half the inset height on both axes.
			pivotSpeed = new Vector2 (posSpeed.x + sizeSpeed.y / 2, posSpeed.y + sizeSpeed.y / 2);
			sizeRPM = new Vector2 (pointerR.guiTexture.pixelInset.width, pointerR.guiTexture.pixelInset.height);
			posRPM = new Vector2 (pointerR.guiTexture.pixelInset.x, pointerR.guiTexture.pixelInset.y);
			rectRPM = new Rect (posRPM.x, posRPM.y, sizeRPM.x, sizeRPM.y);
			pivotRPM = new Vector2 (posRPM.x + sizeRPM.y / 2, posRPM.y + sizeRPM.y / 2);
		}
	}
	public virtual void  Update ()
	{
		// A new coroutine starts every frame, so realSpeed and speed change every frame but always
		// describe movement over the preceding second.
		StartCoroutine (RealSpeed ());
		if (speedometer_on != 0) {
			// When resume sits at y 0 or 100, both needles are drawn 2500 pixels lower in the GUI;
			// otherwise they are drawn at their original insets.
			if (resume.transform.position.y == 0 || resume.transform.position.y == 100) {
				rectSpeed = new Rect (posSpeed.x, posSpeed.y + 2500, sizeSpeed.x, sizeSpeed.y);
				rectRPM = new Rect (posRPM.x, posRPM.y + 2500, sizeRPM.x, sizeRPM.y);
			} else {
				rectSpeed = new Rect (posSpeed.x, posSpeed.y, sizeSpeed.x, sizeSpeed.y);
				rectRPM = new Rect (posRPM.x, posRPM.y, sizeRPM.x, sizeRPM.y);
			}

			// A realSpeed of 140 gives 0 degrees and 0 gives -180, while an audio pitch of 1 gives
			// -55 for the RPM needle.
			angleSpeed = Mathf.Lerp (angleSpeed, realSpeed * 180 / 140 - 180, 15 * Time.deltaTime);
			angleRPM = Mathf.Lerp (angleRPM, (audio.pitch * 90) - 145, 15 * Time.deltaTime);
		}


		cam_y = transform.position.y + yPosOff;
		cam_z = transform.position.z;
		Vector3 pX = cam.transform.position;
		// The camera eases toward its starting x plus speed/8 and toward the car's y plus yPosOff
		// plus speed/15, while z snaps to the car; at the speed cap of 50 these add 6.25 and about
		// 3.3.
		pX.x = Mathf.Lerp (cam.transform.position.x, cam_x + speed / 8, 3 * Time.deltaTime);
		cam.transform.position = pX;
		Vector3 pY = cam.transform.position;
		pY.y = Mathf.Lerp (cam.transform.position.y, cam_y + speed / 15, 5 * Time.deltaTime);
		cam.transform.position = pY;
		Vector3 pZ = cam.transform.position;
		pZ.z = cam_z;
		cam.transform.position = pZ;

		Quaternion qY = cam.transform.rotation;
		Vector3 eY = qY.eulerAngles;
		// Yaw eases toward 270 + speed/3 and pitch toward 15 + speed/10, giving about 286.7 and 20
		// degrees at speed 50.
		eY.y = Mathf.Lerp (cam.transform.rotation.eulerAngles.y, speed / 3 + 270, 3 * Time.deltaTime);
		qY.eulerAngles = eY;
		cam.transform.rotation = qY;
		Quaternion qX = cam.transform.rotation;
		Vector3 eX = qX.eulerAngles;
		eX.x = Mathf.Lerp (cam.transform.rotation.eulerAngles.x, speed / 10 + 15, 3 * Time.deltaTime);
		qX.eulerAngles = eX;
		cam.transform.rotation = qX;
	}
	public virtual void  OnGUI ()
	{
	
		if (speedometer_on != 0) {

			// Restoring the saved matrix after each draw keeps the speed rotation from adding to
			// the RPM rotation.
			Matrix4x4 backupMatrix = GUI.matrix;
			GUIUtility.RotateAroundPivot (angleSpeed, pivotSpeed);
			GUI.DrawTexture (rectSpeed, pointer);
			GUI.matrix = backupMatrix;

			GUIUtility.RotateAroundPivot (angleRPM, pivotRPM);
			GUI.DrawTexture (rectRPM, pointer);
			GUI.matrix = backupMatrix;
		}
	}

	public virtual IEnumerator  RealSpeed ()
	{
		Vector3 startPosition = transform.position;
		yield return new WaitForSeconds (1);
		Vector3 endPosition = transform.position;
		// Distance moved over one second times 3.6, which is km/h when a world unit is a metre; 20
		// units gives 72, so speed below is clamped to 50.
		realSpeed = Vector3.Distance (startPosition, endPosition) * 3.6f;

		// speed follows only movement toward +z; moving back along z sets it to 0.
		if (startPosition.z <= endPosition.z) {
			speed = realSpeed;
			if (speed >= 50)
				speed = 50;
		} else
			speed = 0;

	}
	public virtual void  Main (){}
}

/*
 * While the intro page is showing, the parent object sways around its vertical axis and the child
 * camera keeps looking at it. On any other page, the camera is turned off and the script removes
 * itself.
 */
using UnityEngine;

public class CameraPannAroundAnimal : MonoBehaviour {

	Camera cam;
	bool rotateRight = true;

	void Start () {
		cam = GetComponentInChildren<Camera> ();
	}
	
	void Update () {
		if (GameEnums.CurrentPage_State == GameEnums.PageStates.State_Intro) {
			cam.transform.LookAt (transform);
			if (rotateRight) {
				transform.Rotate (0, -2 * Time.smoothDeltaTime, 0);
				// DeltaAngle gives the yaw in the range -180 to 180, so a yaw of 333 reads as -27
				// and turns the sweep back; the object swings between about -26 and 0 degrees.
				if (Mathf.DeltaAngle (0, transform.eulerAngles.y) < -26) {
					rotateRight = false;
				}
			} else { // rotateleft
				transform.Rotate (0, 2 * Time.smoothDeltaTime, 0);
				if (Mathf.DeltaAngle (0, transform.eulerAngles.y) > 0) {
					rotateRight = true;
				}
			}
		} else {
			if (cam.enabled) {
				cam.enabled = false;
				Destroy(this);
			}
		}
	}
}

/*
 * Makes the selected sniper gun bob up and down and turns on its RotateMe component. Start resets
 * the static gun and camera selection indices to zero.
 */
using UnityEngine;

public class UpDownGun : MonoBehaviour
{
		float angle, y, maxUpAndDown = 0.003f, speed = 70, toRadians = (Mathf.PI / 180);
		bool moveUpDown;
		GameObject[]
				gunConfig = new GameObject[5];

		void Start ()
		{
				UpgradePage.indexForGuns = 0;
				UpgradeCamScript.selctIndx = 0;
		}

		void upDownMove ()
		{
				// Only the gun whose name matches the one-based selected index, such as "Sniper1"
				// for index 0, starts rotating and bobbing.
				if (this.gameObject.name == "Sniper" + (UpgradePage.indexForGuns + 1)) {
						GetComponent<RotateMe> ().enabled = true;
						moveUpDown = true;
				}
				GetComponent<Animator> ().enabled = false;
    
		}

		void Update ()
		{
				if (!moveUpDown)
						return;
				// At 70 degrees per second, one full bob cycle takes about 5.1 seconds.
				angle += speed * Time.deltaTime;
		
				if (angle > 360)
						angle -= 360;
		
				// This offset is added to the current y each frame, so the height swings as a
				// running sum of sine values.
				y = (maxUpAndDown) * Mathf.Sin (angle * toRadians);
				transform.position = new Vector3 (transform.position.x, transform.position.y + y, (transform.position.z));
		}

}

/*
 * Shows a floating "Head Shot", "Body Shot" or "Leg Shot" label each time it is enabled, then
 * hides itself once the label has risen far enough.
 */
using UnityEngine;


public class PointController : MonoBehaviour
{
		float GetHitEffect;
		public string typeOfShot = string.Empty;
		float targetPosition;
		Vector2 ScreenPosition;
		public GUIStyle style;
		[HideInInspector]
		public int reward;
		void Start ()
		{
		}

	void OnEnable()
	{
		// The Vector3 is stored in a Vector2, so the zero z value is dropped, and the label starts
		// at mid-width, one seventh down the screen.
		ScreenPosition = new Vector3((Screen.width / 2), (Screen.height / 7), 0.0f);
		string hit = GameStateHandler.SharedInstance.hitType ;
		// Any hit type other than these three leaves typeOfShot unchanged from its last value.
		if (hit == "Head")
			typeOfShot = "Head Shot";
		else if (hit == "Body")
			typeOfShot = "Body Shot";
		else if (hit == "Legs")
			typeOfShot = "Leg Shot";
		targetPosition = 50.0f;
	}

		void OnGUI ()
		{
				GUI.depth = -1;
				GUI.color = Color.white;
				GUI.BeginGroup (new Rect (ScreenPosition.x, ScreenPosition.y + targetPosition, 100.0f, 100.0f));
				GUI.TextArea (new Rect (0, 0, 100, 100), typeOfShot, style);

				GUI.EndGroup ();
		}

		void Update ()
		{
				// The offset drops 50 pixels per second, so the GUI group moves up the screen.
				targetPosition -= Time.deltaTime * 50;
				// Going from 50 to below -230 is 280 pixels, about 5.6 seconds, before the offset
				// resets and the object disables itself.
				if (targetPosition < -230.0f) {
					GetHitEffect = 0.0f;
					targetPosition = 50.0f;
						gameObject.SetActive(false);
				}
		}
}

/*
 * Spins a loading icon, fades in an optional background, and animates the dots in the "Loading"
 * text.
 */
using UnityEngine;

public class loadRotater : MonoBehaviour
{
		[SerializeField]
		GameObject background;
		[SerializeField]
		TextMesh loadingTxt;

		void Awake ()
		{
				loadingTxt.text = "Loading.";
				if (background) {
						// Fades the background in from fully transparent over 2 seconds, starting
						// after a 1 second delay.
						iTween.FadeFrom (background, iTween.Hash ("a", 0, "time", 2, "delay", 1));
				}
				InvokeRepeating ("loadingprogress", 1.0f, 0.5f); 
		}

		void Update ()
		{
				transform.Rotate (Vector3.back * 3);
		}

		void loadingprogress ()
		{
				loadingTxt.text += ".";
				// "Loading." has 8 characters, so the text shows one, two, then three dots, and
				// resets when it reaches 11 characters.
				if (loadingTxt.text.Length > 10) {
						loadingTxt.text = "Loading.";
				}
		}
}

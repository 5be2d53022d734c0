/*
 * On start, rescales every child GUITexture's inset through ScaleController, keeping each width
 * and height with a zero origin, then disables the skip button.
 */
using UnityEngine;

public class WelcomePageScript : MonoBehaviour {

	GUITexture[] welcomePage;
	public GUITexture skipBtn;
	// Use this for initialization
	void Start () {
		welcomePage = GetComponentsInChildren<GUITexture>();
		ResplutionIndependent();
		skipBtn.enabled = false;
	}
	
	void ResplutionIndependent(){
		foreach(GUITexture gui in welcomePage){
			gui.pixelInset = ScaleController.scaledRect (0, 0 , gui.pixelInset.width , gui.pixelInset.height) ;
		}
		
	}
}

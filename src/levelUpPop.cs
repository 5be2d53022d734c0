/*
 * Rescales every child GUITexture once in Start through ScaleController.scaledRect, keeping width
 * and height with origin zero.
 */
using UnityEngine;

public class levelUpPop : MonoBehaviour {
	
	GUITexture[] allPages;
	
	// Use this for initialization
	void Start () {
		allPages = this.gameObject.GetComponentsInChildren<GUITexture>();
		ResplutionIndependent();
	
	}
	
	void ResplutionIndependent(){
		foreach (GUITexture page in allPages)
		{
			page.pixelInset = ScaleController.scaledRect(0.0f, 0.0f, page.pixelInset.width ,page.pixelInset.height);			
		}
	}
}

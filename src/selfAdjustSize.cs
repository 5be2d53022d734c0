/*
 * Rescales this object's own GUITexture once in Start through ScaleController.scaledRect, keeping
 * width and height with origin zero.
 */
using UnityEngine;

public class selfAdjustSize : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		SetToScaleController(gameObject.GetComponent<GUITexture>());
	}
	
	void SetToScaleController(GUITexture guiObject){
		guiObject.pixelInset = ScaleController.scaledRect(0.0f, 0.0f, guiObject.gameObject.GetComponent<GUITexture>().pixelInset.width ,guiObject.gameObject.GetComponent<GUITexture>().pixelInset.height);			
	}
}

/*
 * Shows a health bar over this object. Each frame, the front and back textures move to the
 * viewport point four units above the target. TurnOn shows both bars for five seconds and sizes
 * the front bar to myHealth out of 100.
 */
using UnityEngine;

public class AnimalHealthBarHandler : MonoBehaviour {
	public  Transform target;
	public GUITexture healthbarFront;
	public GUITexture healthbarBack;
	[HideInInspector]
	public  float myHealth = 100;
	
	Vector3 height;
	bool showHealth = false;
	float fullWidth;
	
	// Use this for initialization
	void Start () {
		target = transform;
		
		SetToScaleController(healthbarFront);
		SetToScaleController(healthbarBack);
		fullWidth = healthbarFront.pixelInset.width;
		
		height = new Vector3(0, 4, 0);
		
		TurnOff();
	}
	
	// Update is called once per frame
	void Update () {
		var screenPosition = (Vector2)Camera.main.WorldToViewportPoint(target.transform.position + height);
		
		healthbarBack.transform.position = screenPosition;
		healthbarFront.transform.position = screenPosition;
	}

	 void SetToScaleController(GUITexture guiObject) {
        guiControl.buttoncalculations(guiObject.gameObject.GetComponent<GUITexture>().pixelInset.width, guiObject.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);

        // guiControl works out ratios from the texture size against a 1280x480 reference, and the
        // screen width is divided by them for both width and height.
        guiObject.pixelInset = new Rect(0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
	}
	
	public void TurnOn(){
		Invoke("TurnOff", 5);
		
		healthbarBack.GetComponent<GUITexture>().enabled = true;
		healthbarFront.GetComponent<GUITexture>().enabled = true;
		
		// For example, if fullWidth is 200 and myHealth is 40, the front bar is 80 pixels wide and
		// the back bar keeps its full width.
		healthbarFront.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, fullWidth*myHealth/100, healthbarFront.GetComponent<GUITexture>().pixelInset.height);
	}
	
	public void TurnOff(){
		healthbarBack.GetComponent<GUITexture>().enabled = false;
		healthbarFront.GetComponent<GUITexture>().enabled = false;
	}
}

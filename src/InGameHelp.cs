/*
 * Shows a hint background that starts to fade toward transparent black once 5 seconds have passed
 * since Start or the last Initialize. It starts disabled if the help flag key already exists, and
 * it writes that flag 2 seconds after Start.
 */
using UnityEngine;

public class InGameHelp : MonoBehaviour {
	
	private GUITexture InGameHelp_Bg;
	/// <summary>
	/// Mid-gray at half alpha, the colour Initialize restores.
	/// </summary>
	static Color defaultBgColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	private Texture[] buttonHelp;
	public float x1, x2;
	
	private float timeDelay = 5f;
	private Color color;
	private float timeTrack;
	
	
	void Start () {
		if (PlayerPrefs.HasKey(GameEnums.ShownGameHelp))
			gameObject.GetComponent<GUITexture>().enabled = false;
		InGameHelp_Bg = gameObject.GetComponent<GUITexture>();
		
		SetToScaleController(InGameHelp_Bg);		
		
		color = new Color(0, 0, 0, 0);
		timeTrack = Time.time;
		
		// Invoke finds the method by its name, so this string must match StPlayerPrefs.
		Invoke("StPlayerPrefs",2f);
	}
	
	void Update () {
		if ((Time.time - timeTrack) > timeDelay) {
			// With a factor of 0.2 times deltaTime at 60 fps, each frame closes about 0.33% of the
			// remaining gap. The fade slows as it goes and never quite reaches zero.
			InGameHelp_Bg.color = Color.Lerp(InGameHelp_Bg.color, color, 0.2f * Time.deltaTime);	
		} 
		
	}
	
	public void Initialize () {
		InGameHelp_Bg.color =  defaultBgColor;
		GetComponent<GUITexture>().enabled = true;
		timeTrack = Time.time;
	}
	
	void SetToScaleController (GUITexture guiObject) {
		guiObject.pixelInset = ScaleController.scaledRect(0, 0, guiObject.gameObject.GetComponent<GUITexture>().pixelInset.width , guiObject.gameObject.GetComponent<GUITexture>().pixelInset.height);
	}
	
	void StPlayerPrefs () {
		PlayerPrefs.SetInt(GameEnums.ShownGameHelp, 1);
	}
}

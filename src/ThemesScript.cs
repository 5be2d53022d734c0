/*
 * On start, objects with a GUITexture have it and their children's textures resized through
 * ScaleController, and the first child is hidden if PlayerPrefs marks the object unlocked. Objects
 * without a GUITexture are treated as a GUIText that shows the theme's star total out of 75.
 */
using UnityEngine;

public class ThemesScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if(transform.GetComponent<GUITexture>()!=null)
		{
			SetToScaleController(transform.GetComponent<GUITexture>().GetComponent<GUITexture>());
			if(transform.childCount!=0)
			{
				for(int i=0;i<transform.childCount;i++)
				{
					if(transform.GetChild(i).GetComponent<GUITexture>()!=null)
					{
						SetToScaleController(transform.GetChild(i).GetComponent<GUITexture>().GetComponent<GUITexture>());
					}
				}
			}
			
			// GetInt returns 0 for a missing key, so only a stored value of 1 hides the first
			// child.
			if(PlayerPrefs.GetInt(gameObject.name+"Unlocked")==1 && transform.childCount>0 && transform.GetChild(0).gameObject.activeSelf)
				transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			// Font size follows screen width; for example, a screen 1040 pixels wide gives a size
			// of 40.
			transform.GetComponent<GUIText>().fontSize = Screen.width/26;
			transform.GetComponent<GUIText>().text = ""+PlayerPrefs.GetInt("Theme"+gameObject.name+"TotalStarsCount")+" / 75";
		}
	}
	
	void SetToScaleController(GUITexture guiObject)
	{
		// Sets the offset to zero and keeps the current width and height, passing all four through
		// scaledRect.
		guiObject.pixelInset = ScaleController.scaledRect(
			0.0f,
			0.0f,
			guiObject.gameObject.GetComponent<GUITexture>().pixelInset.width,
			guiObject.gameObject.GetComponent<GUITexture>().pixelInset.height);
	}
}

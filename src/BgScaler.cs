/*
 * Sizes this object's GUITexture once, at Start: an object without one is left alone, one tagged
 * "Bg" is stretched over the whole screen, and any other is resized from guiControl values.
 */
using UnityEngine;

public class BgScaler : MonoBehaviour
{
    void Start()
    {
        if (gameObject.GetComponent<GUITexture>())
        {
            SetToScaleController(this.GetComponent<GUITexture>());
        }
	}
    void SetToScaleController(GUITexture guiObject)
    {
        if (guiObject.gameObject.CompareTag("Bg"))
        {
            guiObject.pixelInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
        }
        else
        {
            guiControl.buttoncalculations(guiObject.gameObject.GetComponent<GUITexture>().pixelInset.width, guiObject.gameObject.GetComponent<GUITexture>().pixelInset.height, 1280, 480);
            // Both dimensions divide Screen.width, and the origin is reset to 0,0.
            guiObject.pixelInset = new Rect(0.0f, 0.0f, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
        }
        
    }    
}

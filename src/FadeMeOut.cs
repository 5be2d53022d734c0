/*
 * Shows one help hint, sizes its GUITexture through ScaleController, and then fades it out. When
 * the fade ends it tells NewInGameHelp and destroys itself, which lets the next hint appear. A
 * non-clickable hint starts fading after stayTime seconds. A clickable hint looks up the on-screen
 * control that matches its clone name and fades when a press lands inside that control. The
 * clickable flag must be set before Start runs, because Start branches on it.
 */
using UnityEngine;

public class FadeMeOut : MonoBehaviour {

 public float stayTime;
 private bool startFadeout;
 private GUITexture myGuiTexture; 
 private float alpha;
 private float speed = 1.5f;
 private NewInGameHelp newInGameHelp;
 [HideInInspector]
 public bool clickable;
 private GUITexture clickableTexture;

	// Use this for initialization
	void Start () {
	myGuiTexture = this.gameObject.GetComponent<GUITexture>();
	 // Needs a scene object named "InGameHelp" carrying NewInGameHelp.
	 newInGameHelp = GameObject.Find("InGameHelp").GetComponent<NewInGameHelp>();
	 SetToScaleController(myGuiTexture) ;
	 if(clickable ==false)
	 {
		Invoke("StartFadeOut",stayTime);
	 }
	else{
		if(this.gameObject.name == "Move(Clone)")
		{
		clickableTexture = GameObject.Find("JoyStick").GetComponent<GUITexture>();
		}
		
		 else if (this.gameObject.name == "Shoot(Clone)")
		{
		clickableTexture = GameObject.Find("shootBtn").GetComponent<GUITexture>();
		}
		
		 else if(this.gameObject.name == "Reload(Clone)")
		{
		clickableTexture = GameObject.Find("reload_Btn").GetComponent<GUITexture>();
		}
		
		 else if(this.gameObject.name == "Zoom(Clone)")
		{
		clickableTexture = GameObject.Find("zoomBtn").GetComponent<GUITexture>();
		}
		
		 else if(this.gameObject.name == "GunChange(Clone)")
		{
		clickableTexture = GameObject.Find("gunBtn").GetComponent<GUITexture>();
		}
		
	 }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	    if(startFadeout )
		{
			// Each frame moves alpha a fraction speed*deltaTime toward 0. At 60 fps that fraction
			// is 0.025, so the fade is a decay that slows near zero.
			alpha = Mathf.Lerp(myGuiTexture.color.a, 0, speed * Time.deltaTime);
			myGuiTexture.color = new Color(myGuiTexture.color.r, myGuiTexture.color.g, myGuiTexture.color.b, alpha);
			// Stopping at 0.2 ends the fade, since this decay never reaches 0 itself.
			if (alpha < 0.2f)
			{
				FadeOutComplete();
			}
			
		}
		
		if(clickable == true)
		{
			if(Input.GetMouseButtonDown(0))
			{
			if(clickableTexture.GetScreenRect().Contains(Input.mousePosition))
			{
			StartFadeOut();
			}
			}
		}
	}
	
	void StartFadeOut()
	{
	startFadeout = true;
	}
	
	void FadeOutComplete()
	{
	newInGameHelp.FadeOutComplete();
	Destroy(this.gameObject);
	}
	
	void SetToScaleController( GUITexture guiObject )
    {
            // Keeps the current inset width and height but moves the origin to 0,0 before scaling.
            guiObject.pixelInset = ScaleController.scaledRect( 0, 0, guiObject.gameObject.GetComponent<GUITexture>().pixelInset.width, guiObject.gameObject.GetComponent<GUITexture>().pixelInset.height );
        //                                                                        ( x, y, w, h )
    }
}

/*
 * Builds a store screen. Start finds each named GUITexture and sizes its pixel inset as a fraction
 * of screen width, with the background filling the screen. It then runs iTween fades and scales
 * that bring in the panels, and moves that slide the buttons to fixed positions at staggered
 * delays. Update checks a left click against the back and home buttons, and either one loads
 * MenuPage directly.
 */
using UnityEngine;

public class Store : MonoBehaviour {
	
	GUITexture backBtn;
	GUITexture homeBtn;
	GUITexture lUnlockBtn;
	GUITexture lUnlockBuyBtn;
	GUITexture moregameBtn;
	GUITexture NAdsBtn;
	GUITexture NAdsBuyBtn;
	GUITexture soundBtn;
	GUITexture storeBg;
	GUITexture title;
    GUITexture boardBg;

    private bool onTimeclick;
    /// <summary>
    /// Targets are in the viewport space GUITextures use, where x and y run from 0 at the bottom
    /// left to 1 at the top right. Start passes only x and y to MoveTo.
    /// </summary>
    private Vector3 _menuPos=new Vector3(0f,0f,1f);
    private Vector3 _titlePos=new Vector3(0.37f, 0.8f, 1f);
	private Vector3 _noAdsPos=new Vector3(0.27f, 0.22f, 6f);
    private Vector3 _uLockPos=new Vector3(0.495f,0.22f,6);
    private Vector3 _noAdsBuyPos=new Vector3(0.30f,0.16f,7f);
    private Vector3 _uLockBuyPos=new Vector3(0.522f,0.16f,7);
    private Vector3 _homePos=new Vector3(0.75f,0.78f,4f);
    private Vector3 _soundPos=new Vector3(0.65f,0.78f,4);
    private Vector3 _morePos=new Vector3(0.86f,0.78f,4f);
    private Vector3 _backPos = new Vector3(0.0f, 0.82f, 4f);

	// Use this for initialization
	void Start () {
		
		storeBg=GameObject.Find("StoreBg").GetComponent<GUITexture>();
		// The background inset covers the whole screen in pixels.
		storeBg.pixelInset=new Rect(0f, 0f, Screen.width, Screen.height);
		
		title=GameObject.Find("Title").GetComponent<GUITexture>();
		// Screen.width/9 is integer division and truncates, so at 1280 wide the title is about 366
		// by 142 pixels.
		title.pixelInset=new Rect(0f,0f,Screen.width/3.5f,Screen.width/9);

		backBtn=GameObject.Find("BackBtn").GetComponent<GUITexture>();
		// Both divisions are integer, so at 1280 wide the back button is 213 by 116 pixels.
		backBtn.pixelInset=new Rect(0f,0f,Screen.width/6,Screen.width/11);

       homeBtn = GameObject.Find("HomeBtn").GetComponent<GUITexture>();
		// A divisor like 9.5f gives a float width, while plain integer divisors truncate, so at
		// 1280 wide the home button is about 134.7 by 128.
		homeBtn.pixelInset=new Rect(0f,0f,Screen.width/9.5f,Screen.width/10);
		
		lUnlockBtn=GameObject.Find("LUnlockBtn").GetComponent<GUITexture>();
		// The unlock and no-ads cards share the same proportions, about 284 by 400 pixels at 1280
		// wide.
		lUnlockBtn.pixelInset=new Rect(0f,0f,Screen.width/4.5f,Screen.width/3.2f);

		lUnlockBuyBtn=GameObject.Find("LUnlockBuyBtn").GetComponent<GUITexture>();
		lUnlockBuyBtn.pixelInset=new Rect(0f,0f,Screen.width/6,Screen.width/14);

		moregameBtn=GameObject.Find("MoreGameBtn").GetComponent<GUITexture>();
		moregameBtn.pixelInset=new Rect(0f,0f,Screen.width/10,Screen.width/10);

		NAdsBtn=GameObject.Find("NoAdsBtn").GetComponent<GUITexture>();
		NAdsBtn.pixelInset=new Rect(0f,0f,Screen.width/4.5f,Screen.width/3.2f);

		NAdsBuyBtn=GameObject.Find("NoAdsBuyBtn").GetComponent<GUITexture>();
		NAdsBuyBtn.pixelInset=new Rect(0f,0f,Screen.width/6,Screen.width/14);

		soundBtn=GameObject.Find("SoundBtn").GetComponent<GUITexture>();
		soundBtn.pixelInset=new Rect(0f,0f,Screen.width/10,Screen.width/10);

        boardBg = GameObject.Find("BoardBg").GetComponent<GUITexture>();
        boardBg.pixelInset = new Rect(0f, 0f, Screen.width/2, Screen.width/3);


        // The fade and scale on both backgrounds start together at 0.1 s and last 0.8 s, so they
        // finish at 0.9 s.
        iTween.FadeTo(storeBg.gameObject, iTween.Hash(
            "alpha",1,
            "time",0.8f,
            "delay",0.1,
            "easetype","easeOutQuint"
            ));

        // Scaling the transform to zero leaves the pixel inset alone to decide the drawn size.
        iTween.ScaleTo(storeBg.gameObject, iTween.Hash(
            "x", 0,
            "y", 0,
            "time", 0.8f,
            "delay", 0.1,
            "easetype", "easeOutQuint"
            ));

        iTween.FadeTo(boardBg.gameObject, iTween.Hash(
            "alpha", 1,
            "time", 0.8f,
            "delay", 0.1,
            "easetype", "easeOutQuint"
            ));

        iTween.ScaleTo(boardBg.gameObject, iTween.Hash(
            "x", 0,
            "y", 0,
            "time", 0.8f,
            "delay", 0.1,
            "easetype", "easeOutQuint"
            ));

        // Each slide takes 0.4 s, staggered by delay: the title at 0.5 s, the four store cards at
        // 0.8 s, sound at 0.9, home at 1.0, more games at 1.1 and back at 1.2, so the last one
        // arrives at 1.6 s.
        iTween.MoveTo(NAdsBtn.gameObject, iTween.Hash(
                      "x", _noAdsPos.x, 
                      "y", _noAdsPos.y,
                      "time", 0.4,
                      "delay", 0.8,
                      "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(lUnlockBtn.gameObject, iTween.Hash(
                      "x", _uLockPos.x,
                      "y", _uLockPos.y,
                      "time", 0.4,
                      "delay", 0.8,
                      "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(NAdsBuyBtn.gameObject, iTween.Hash(
                      "x", _noAdsBuyPos.x,
                      "y", _noAdsBuyPos.y,
                      "time", 0.4,
                      "delay", 0.8,
                      "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(lUnlockBuyBtn.gameObject, iTween.Hash(
              "x", _uLockBuyPos.x,
              "y", _uLockBuyPos.y,
              "time", 0.4,
              "delay", 0.8,
              "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(title.gameObject, iTween.Hash(
                      "x", _titlePos.x,
                      "y", _titlePos.y,
                      "time", 0.4,
                      "delay", 0.5,
                      "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(homeBtn.gameObject, iTween.Hash(
                      "x", _homePos.x,
                      "y", _homePos.y,
                      "time", 0.4,
                      "delay",1, 
                      "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(moregameBtn.gameObject, iTween.Hash(
                      "x", _morePos.x,
                      "y", _morePos.y,
                      "time", 0.4,
                      "delay", 1.1,
                      "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(soundBtn.gameObject, iTween.Hash(
                      "x", _soundPos.x,
                      "y", _soundPos.y,
                      "time", 0.4,
                      "delay", 0.9,
                      "easetype", "easeOutQuint"
            ));

        iTween.MoveTo(backBtn.gameObject, iTween.Hash(
                      "x", _backPos.x,
                      "y", _backPos.y,
                      "time", 0.4,
                      "delay", 1.2,
                      "easetype", "easeOutQuint"
            ));



    }

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
			MovementControl(Input.mousePosition);
	}

	void MovementControl(Vector2 position)
	{
		// Back and home both load MenuPage at once with no loading scene, and a click anywhere
		// else does nothing here.
		if (backBtn.GetScreenRect().Contains(position) || homeBtn.GetScreenRect().Contains(position))
		{	Application.LoadLevel("MenuPage");		}
	}

	
}

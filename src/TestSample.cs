/*
 * Handles a draggable vertical slider and rescales page textures. Start rescales each page through
 * ScaleController.scaledRect, keeping its width and height at origin, and sets the slider inset.
 * Each frame, Shoot starts a drag when a press hits the slider, follows the mouse while the button
 * is held, and ends the drag on release.
 */
using UnityEngine;

public class TestSample : MonoBehaviour {
	public  GUITexture[] allPages;
	public GUITexture _sliderBar,_slider; 
	private float _sliderValue,sliderMinHeight,sliderMaxHeight;

	public  bool sliderTouch;
	private string _scopeText;
	public float X,Y;
	public GUIText _scopeValText;
	private Rect _tempRect;
	// Use this for initialization
	void Start () {
		// For a screen 860 pixels high this is 0.78, and the maximum below is about 1.58.
		sliderMinHeight=Screen.height*0.39f/430f;
		sliderMaxHeight=Screen.height*0.39f/212f;
		ResplutionIndependent();
		print(sliderMaxHeight);
		_slider.pixelInset=new Rect(0f, 22.066f, _slider.pixelInset.width, _slider.pixelInset.height);
	}
	void Shoot () 
	{
		if(Input.GetMouseButtonDown(0)&&_slider.HitTest(Input.mousePosition))
		{
			sliderTouch=true;
		}
		if(Input.GetMouseButton(0)&&sliderTouch)
		{
			_tempRect=_slider.pixelInset;
			Vector2 mouseposition=(Vector2)(Camera.main.ScreenToViewportPoint(Input.mousePosition));
			_tempRect.y=mouseposition.y;
			// Viewport y runs from 0 to 1, so a mouse at 0.8 pins the slider at 0.59.
			_tempRect.y=Mathf.Clamp(_tempRect.y,0.28f,0.59f);
			// The two-argument Vector3 sets z to 0, and the slider moves by its transform in
			// viewport units rather than by its inset.
			_slider.transform.position=new Vector3(_slider.transform.position.x,_tempRect.y);
		}
		if(Input.GetMouseButtonUp(0))
		{
			sliderTouch=false;
		}
	}
	void ResplutionIndependent()
	{
		foreach(GUITexture page in allPages)
		{
			page.pixelInset=ScaleController.scaledRect(0, 0,page.pixelInset.width, page.pixelInset.height);
		}

	}
	// Update is called once per frame
	void Update () {
		Shoot();
	}
}

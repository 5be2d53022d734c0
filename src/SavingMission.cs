/*
 * Sizes a full-screen mission background and a start button, then loads the "Loading" scene for
 * this level when the button is clicked.
 */
using UnityEngine;

public class SavingMission : MonoBehaviour {
	GUITexture aMission, sMissionBtn;
	public int levelNum;
	// Use this for initialization
	void Start ()
	{
		aMission=GameObject.Find ("AMissionBg").GetComponent<GUITexture>();
		aMission.pixelInset=new Rect(0, 0, Screen.width, Screen.height);

		sMissionBtn =GameObject.Find ("SMissionBtn").GetComponent<GUITexture>();
		// For example, a 1100-pixel-wide screen gives a 200 by about 81.5 pixel button.
		sMissionBtn.pixelInset=new Rect(0, 0, Screen.width/5.5f, Screen.width/13.5f);
	
		}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			MovingControls(Input.mousePosition);
		}
	}
	void MovingControls(Vector2 position)
	{
		// The click position and the button rect are both in screen pixels, so a click outside the
		// button does nothing.
		if(sMissionBtn.GetScreenRect().Contains(position))
		{
			Loading.levelName=("level" + levelNum);
			Application.LoadLevel("Loading");
		}
	}
}

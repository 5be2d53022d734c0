/*
 * Lays out a row of transforms that slide sideways with the swipe position held by SwipeControl.
 * Start configures SwipeControl (mouse rect, level count, range) and derives the spacing. Update
 * then places every transform each frame from SwipeControl's smoothValue, lifting the one nearest
 * that value.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour {
	public Transform[] obj = new Transform[0];
	public float maxXPos = 115f;
	public float minXPos = 0f;
	public float MouseRectX, MouseRectY, MouseRectWidth, MouseRectHeight;
	public float xDist;
	float swipeSmoothFactor = 1f;
	public Texture2D[] levels;
	public Texture2D TEX_LOCK;
    public Texture2D TEX_GLOW;
	public int selectedIndex;
	public int limiter;
	#region Singleton
	
	static SwipeManager _instance = null;
	public static SwipeManager SharedInstance
	{
		get {
			if (_instance==null) {
				_instance = FindObjectOfType(typeof(SwipeManager)) as SwipeManager;
			}
			return _instance;
		}
	}
	#endregion
	
	
	void Start()
	{		
		xDist = maxXPos - minXPos;
		
		SwipeControl.SharedInstance.skipAutoSetup = true;
		SwipeControl.SharedInstance.clickEdgeToSwitch = false;
		SwipeControl.SharedInstance.SetMouseRect(ScaleController.scaledRect(MouseRectX, MouseRectY, MouseRectWidth, MouseRectHeight));
		SwipeControl.SharedInstance.NumberOfLevel = obj.Length;
		
		// The swipe range is the level count minus limiter, e.g. 6 transforms with limiter 2 gives
		// 4.
		SwipeControl.SharedInstance.maxValue = SwipeControl.SharedInstance.NumberOfLevel - limiter;
		SwipeControl.SharedInstance.partWidth = 960 / SwipeControl.SharedInstance.maxValue;
		
		SwipeControl.SharedInstance.Setup();
		
		// Each unit of smoothValue shifts items by xDist / maxValue; with maxXPos 115, minXPos 0
		// and maxValue 4 that is 28.75.
		swipeSmoothFactor = 1f / SwipeControl.SharedInstance.maxValue;
		
		
	}
	
	void Update()
	{

		// NumberOfLevel was set to obj.Length in Start, so the loop covers every transform.
		for(int a = 0; a < SwipeControl.SharedInstance.NumberOfLevel; a++)
		{
			// x = minXPos + (a - smoothValue) * xDist / maxValue, so the item whose index equals
			// smoothValue sits at minXPos.
			obj[a].position = new Vector3(minXPos + a * (xDist * swipeSmoothFactor) - SwipeControl.SharedInstance.smoothValue * swipeSmoothFactor * xDist, obj[a].position.y, obj[a].position.z);
			
			// Height falls linearly from 1 at the current position to 0 one slot away or more; a
			// distance of 0.25 gives 0.75.
			obj[a].position = new Vector3(obj[a].position.x,1 * (1f - Mathf.Clamp(Mathf.Abs(a - SwipeControl.SharedInstance.smoothValue),0,1)),obj[a].position.z);

		}

	}
	     public Texture buyBtn;
 	public int x1;
 	public int x2;
 	public int x3;
 	public int x4;

	

	
	void SetToScaleController(GUITexture guiObject)
	{
		// Keeps the texture's own width and height but gives it a zero origin, both passed through
		// ScaleController.scaledRect.
		guiObject.pixelInset = ScaleController.scaledRect (0, 0 , guiObject.gameObject.GetComponent<GUITexture>().pixelInset.width , guiObject.gameObject.GetComponent<GUITexture>().pixelInset.height) ;
	}

	
}

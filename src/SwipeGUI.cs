/*
 * Draws one numbered level tile in a swipeable strip and selects it on a tap. The tile's index
 * comes from its GameObject name, its texture from SwipeManager.levels, and its horizontal offset
 * from its transform x inside the manager's group; tiles whose local x falls outside -1150 to 1150
 * are not drawn. A press and release less than 11 pixels apart sets isDirectTouch, so a swipe that
 * ends over a tile does not select it.
 */
using UnityEngine;

public class SwipeGUI : MonoBehaviour 
{
	public int GuiDepth=1;
	Transform mytransform;
	int index;
	float alpha;
	int NumOfChapter=1;
	public float WidthOfGUITexture;
	public float HeightOfGUITexture;

	//Adjust Glow for the Chapter Select Items
	public float GlowOffsetX;
	public float GlowOffsetY;
	public float GlowWidth;
	public float GlowHeight;

	void Start()
	{
		mytransform=transform;
		// The GameObject name must be an integer, or int.Parse throws.
		index=int.Parse(mytransform.name);
		
	}
	public float x1;
	public float x2;
	void OnGUI()
	{
		
		GUI.depth=GuiDepth;
		if(mytransform.localPosition.x> -1150f && mytransform.localPosition.x<= 1150f)
		{ 
		   if (Input.GetMouseButtonDown(0))
			{
				firstTouch = Input.mousePosition;
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				secTouch = Input.mousePosition;
				diffTouch = Vector3.Distance(secTouch, firstTouch);
				if (diffTouch < 11f)
				{
					isDirectTouch = true;
				}
				else
				{
					isDirectTouch = false;
				}
			}
			
				GUI.BeginGroup(ScaleController.scaledRect(SwipeManager.SharedInstance.x1,SwipeManager.SharedInstance.x2,
				                                          SwipeManager.SharedInstance.x3,SwipeManager.SharedInstance.x4));

				GUI.BeginGroup(ScaleController.scaledRect(mytransform.position.x,0,ScaleController.DesignWidth,ScaleController.DesignHeight));
				
			
					// IslevelUnLock returns false, so GUI.enabled is true here.
					GUI.enabled=IslevelUnLock()?false:true;
					
					Rect rect=new Rect(0f, 0f,WidthOfGUITexture,HeightOfGUITexture);
					GUI.DrawTexture(ScaleController.scaledRect(rect),SwipeManager.SharedInstance.levels[index]);
					
					// A selection also stores index + 1 in the static levelIndex and passes index
					// to UpgradeCamScript.
					if (GUI.Button(ScaleController.scaledRect(rect),string.Empty,GUIStyle.none) && isDirectTouch) 
					{
						SwipeManager.SharedInstance.selectedIndex = index;
						levelIndex = index+1;
						UpgradeCamScript.selctIndx = index;
						UpgradeCamScript.upgradeCamObj.skipAllAnimations ( index );
					}	
					if(index==SwipeManager.SharedInstance.selectedIndex)
						GUI.DrawTexture(ScaleController.scaledRect(GlowOffsetX,GlowOffsetY,GlowWidth,GlowHeight),SwipeManager.SharedInstance.TEX_GLOW);
	
	
	
	
			GUI.EndGroup();
			GUI.EndGroup();
			GUI.enabled = true;
		}
	}
	
	bool IslevelUnLock()
	{
		return false;
	}
	
	public static int levelIndex;
    private Vector3 firstTouch;
    private Vector3 secTouch;
    private float diffTouch;
    private bool isDirectTouch;

}

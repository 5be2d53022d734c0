using UnityEngine;

public class TouchPadRelativePositional : TouchPad
{
	// the touchpad position starts where the touch began,
	// then whenever touchpad is used, move from that position on a delta
	protected override void ForEachTouch (Touch touch, Vector2 guiTouchPos) 
	{
		base.ForEachTouch(touch, guiTouchPos);
	
		// Touches from any finger other than lastFingerId leave the pad unchanged.
		if(lastFingerId != touch.fingerId) return;
	
		// touchStart changes only when a touch begins, so the whole drag is measured from that
		// point.
		if(touch.phase == TouchPhase.Began) 
			touchStart = touch.position;
	
		// For example, 40 px up with sensitivityRelativeY 80 gives 0.5, which becomes 1 below when
		// sensitivity is 1.
		Vector2 targetPos = new Vector2( (touch.position.x - touchStart.x) / sensitivityRelativeX, (touch.position.y - touchStart.y) / sensitivityRelativeY);
			
		// interpolate the position
		Vector2 newPos = Vector2.Lerp(position, (targetPos * sensitivity * 2), Time.deltaTime * interpolateTime);
		
		// clamp the x position
		
		if (useX) position.x = Mathf.Clamp (newPos.x, -1, 1);
		
		// clamp the y position
		if (useY) position.y = Mathf.Clamp (newPos.y, -1, 1);
		
		if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			ResetJoystick();
		}
	}
}

using UnityEngine;

public class TouchPadPositional : TouchPad
{
	protected override void ForEachTouch (Touch touch, Vector2 guiTouchPos) {
		base.ForEachTouch(touch, guiTouchPos);
	
		// Only the finger recorded in lastFingerId drives this pad; other touches are ignored.
		if(lastFingerId == touch.fingerId) 
		{
				// Update the joystick position based on touch data 
				Vector2 targetPos = new Vector2( (touch.position.x - touchZoneRect.center.x) / sensitivityRelativeX, (touch.position.y - touchZoneRect.center.y) / sensitivityRelativeY) * 2;
			
				// interpolate the position
				Vector2 newPos = Vector2.Lerp(position, (targetPos * sensitivity), Time.deltaTime * interpolateTime);
			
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
}

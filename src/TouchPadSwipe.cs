/*
 * Turns swipes into joystick output. For the tracked finger, position follows the smoothed
 * movement since the last frame, scaled by swipeScale and sensitivity, so it reflects swipe speed
 * rather than where the finger is. When the pad is unused, each axis eases back to zero: curved
 * with Lerp, otherwise linearly with MoveTowards.
 */
using UnityEngine;

public class TouchPadSwipe : TouchPad
{
	protected override void ZeroWhenUnused()
	{
		if(autoReturnStyle == JoystickAbstract.ReturnStyleOption.Curved) {
			position.x = Mathf.Lerp (position.x, 0, Time.deltaTime*autoReturnSpeed.x);
			position.y = Mathf.Lerp (position.y, 0, Time.deltaTime*autoReturnSpeed.y);
		} else {
			position.x = Mathf.MoveTowards(position.x, 0, Time.deltaTime*autoReturnSpeed.x);
			position.y = Mathf.MoveTowards(position.y, 0, Time.deltaTime*autoReturnSpeed.y);
		}
	}
	
	protected override void ForEachTouch (Touch touch, Vector2 guiTouchPos )
	
	{
		base.ForEachTouch(touch, guiTouchPos);
		
		if(lastFingerId != touch.fingerId) return;
		
		if( touch.phase == TouchPhase.Began )		// record the first touch
		{	
			lastTouchPos = touch.position;
			touchDelta = Vector2.zero;
		}
		
		// amount of pixel moved since last Update ()
		touchDelta = Vector2.Lerp(touchDelta, (lastTouchPos - touch.position) / swipeScale, Time.deltaTime * interpolateTime);
		
		if( touch.deltaTime > 0.0f )
		{
			if (useX) {
				position.x = touchDelta.x * sensitivity;
			}
			if (useY) {
				position.y = touchDelta.y * sensitivity;
			}
		}
		
		lastTouchPos = touch.position;
		
		lastTouchPos = touch.position;
		
		if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			ResetJoystick();
		}
	}	
}

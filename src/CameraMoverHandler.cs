/*
 * Pans this object along x when a mouse drag starts inside the RectContains screen rectangle, and
 * keeps gliding after release. Each frame the horizontal pointer movement, divided by speed,
 * becomes the step. When the pointer stops, the last step shrinks by the sensitivity factor. On
 * press it clears LevelSelectionPage.isSwipe, and it sets it again once movement is seen.
 */
using UnityEngine;

public class CameraMoverHandler : MonoBehaviour {

	[SerializeField][Range(10f,200f)]
	private float speed = 1f;
	[SerializeField][Range(0f,1f)]
    private float sensitivity = .9f;
	[SerializeField]
	private GUITexture RectContains;
	[SerializeField]
	private int minX;	
	[SerializeField]
	private int maxX;
    private float oldInputPosition = 0;
    private float newInputPosition = 0;
    private float diffPosition = 0;

	// Update is called once per frame
	void Update () {
       if(Input.GetMouseButtonDown(0))
		{
		 if(RectContains.GetScreenRect().Contains(Input.mousePosition))
		 {
			oldInputPosition = Input.mousePosition.x;
			LevelSelectionPage.isSwipe = false;
		 }
		}
		if(Input.GetMouseButton(0))
		{
			if(RectContains.GetScreenRect().Contains(Input.mousePosition))
			newInputPosition = Input.mousePosition.x;
		}
		if(Input.GetMouseButtonUp(0))
		{
			oldInputPosition = newInputPosition;
		}
		
		if(oldInputPosition!=newInputPosition)
		{
			// A 50 px drag with speed 10 gives a step of 5, applied as -5, so the object moves
			// opposite to the pointer.
			diffPosition = (newInputPosition - oldInputPosition)/speed;
			LevelSelectionPage.isSwipe = true;
		}else
		{
			diffPosition = diffPosition*sensitivity;
		}
		
		// The clamp runs before Translate, so x can pass minX or maxX by one frame's step.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x,minX,maxX),transform.position.y,transform.position . z);
		transform.Translate (-diffPosition,0,0);
		oldInputPosition = newInputPosition;
	}
}

/*
 * Scrolls this object along x by single-touch drag, clamped to 0..35, and by mouse wheel. The
 * wheel moves local x by the axis value times 200 per second, but only while y lies within ±6.62.
 * Afterwards y is clamped to that band.
 */
using UnityEngine;

public class CameraScroll : MonoBehaviour {
	private float touchXPos;
	private GUITexture mapBG;
	public float speed = 0.1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.touchCount > 0)
	{
		if(Input.GetTouch(0).phase == TouchPhase.Moved)
		{
		Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
		// The minus sign moves the object opposite to the finger, and deltaTime makes the step
		// depend on frame time.
		transform.Translate(-touchDeltaPosition.x * speed * Time.deltaTime, 0, 0);
				if(transform.position.x>35)
				{
					// Both x clamps also reset y to 0.
					transform.position = new Vector3(35,0,transform.position.z);
				}
				else if(transform.position.x<0)
				{
					transform.position = new Vector3(0,0,transform.position.z);
				}
		
		}
	}
		// These guards test y, while the wheel step below moves along local x.
		if(this.transform.position.y <= 6.62f)
	{
	if(this.transform.position.y >= -6.62f)
	{
		float scroll_Wheel =Input.GetAxis("Mouse ScrollWheel");
		this.transform.Translate(new Vector3(scroll_Wheel*Time.deltaTime*200,0,0));
	}
	}
	if(this.transform.position.y > 6.62f)
	{
		this.transform.position = new Vector3(this.transform.position.x,6.62f,this.transform.position.z);
	}
	if(this.transform.position.y < -6.62f)
	{
		this.transform.position = new Vector3(this.transform.position.x,-6.62f,this.transform.position.z);
	}
	}
	
	void OnGUI()
	{
	}
}

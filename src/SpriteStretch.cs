/*
 * Sizes a sprite to fit the main orthographic camera's view. One frame-end after Start, it
 * computes the scale that makes the sprite span the visible width and height, adds offset, and
 * applies the result along the chosen axis or both.
 */
using UnityEngine;
using System.Collections;

public class SpriteStretch : MonoBehaviour {
	/// <summary>
	/// Stretch the sprite along the screen boundry.
	/// </summary>
	/// 
	public enum Stretch{
		Horizontal,
		Vertical,
		Both
		
	}
	
	public Stretch stretchDirection;
	public Vector2 offset=new Vector2(0,0);
	
	SpriteRenderer sprite;
	Transform _thisTransform;
	
	void Start(){
		_thisTransform=transform;
		sprite=GetComponent<SpriteRenderer>();
		StartCoroutine("stretch");
	}
	IEnumerator stretch(){
		yield return new WaitForEndOfFrame();
		scale();
		
	}
	void scale(){
		float height= Camera.main.orthographicSize *2.0f;
		// Visible width follows from the aspect ratio. An orthographicSize of 5 gives a height of
		// 10, so at 1920×1080 the width is about 17.8, and a sprite 4 units wide gets an xScale of
		// about 4.44.
		float width=height/Screen.height * Screen.width;
		float xScale=width/sprite.sprite.bounds.size.x;
		xScale+=offset.x;
		
		float yScale=height/sprite.sprite.bounds.size.y;
		yScale+=offset.y;
		
		switch (stretchDirection)
		{
			case Stretch.Horizontal:
		 	_thisTransform.localScale=new Vector3(xScale,_thisTransform.localScale.y,_thisTransform.localScale.z);
			break ;
			
			case Stretch.Vertical:
			_thisTransform.localScale=new Vector3(_thisTransform.localScale.x,yScale,_thisTransform.localScale.z);
			break ;
			
			case Stretch.Both:
			_thisTransform.localScale=new Vector3(xScale,yScale,_thisTransform.localScale.z);
				break ;
	
			default:
			break ;
		}
			
	}
}

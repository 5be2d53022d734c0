/*
 * Gives a clicked object a short press pulse: Awake stores its resting scale, and each mouse press
 * tweens it up by a small step, larger for sprites, then back, flagging MenuPage for the menu play
 * button.
 */
using UnityEngine;

public class ButtonScalingAnimation : MonoBehaviour {

	private Vector3 scaleValue;
	private Vector3 newScaleValue;
	private GameObject ParentObject;


	void Awake ()
	{

	scaleValue = transform.localScale;
	
	if(!GetComponent<SpriteRenderer>())newScaleValue = scaleValue+new Vector3(0.025f, 0.025f,transform.localScale.z);
		else
	newScaleValue = scaleValue+new Vector3(0.053f, 0.053f,transform.localScale.z);
	}
	
	void OnMouseDown ()
	{
	
	iTween.ScaleTo(gameObject, iTween.Hash("scale",newScaleValue , "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
	iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleValue , "time", 0.1f,"delay",0.05f, "easetype", iTween.EaseType.linear));
		

		
		if(this.name == "Play_Btn_Menu")
		MenuPage.playBtnPress = true;
	}
	
}

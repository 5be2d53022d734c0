/*
 * Slides a popup in and out by tweening this object's height while keeping its x. ShowPopup sets
 * the logo from allLogos, tweens the object to Ypos and, three seconds later, ReversePopUp tweens
 * it to Ypos+1. Start rescales each child GUITexture's inset through ScaleController.
 */
using UnityEngine;

public class AchievementUnlocked : MonoBehaviour {

	private GUITexture[] allPages;
	
	public GUITexture Logo;
	public GUITexture bg;
	
	public Texture[] allLogos;
	
	public float delay;
	public float time;
	public float Ypos;
	
	// Use this for initialization
	void Start () {
		allPages = GetComponentsInChildren<GUITexture>();
		ResplutionIndependent();
		
	}
	
	public void ShowPopup(int i){
		
		// i must be a valid index into allLogos, or this throws before any tween starts.
		Logo.texture = allLogos[i];
		
		print("showingPospup="+i);
		
		iTween.MoveTo(gameObject,iTween.Hash(
			"x",gameObject.transform.position.x,
			"y",Ypos,
			"looptype","none",
			"time",time,
			"delay",delay,
			"easeType","easeOutExpo"
		));
		
		// reverse pop up automatically
		Invoke("ReversePopUp",3);
	}
	
	void ReversePopUp(){
		
		iTween.MoveTo(gameObject,iTween.Hash(
			"x",gameObject.transform.position.x,
			"y",Ypos+1,
			"looptype","none",
			"time",time,
			"delay",delay,
			"easeType","easeOutExpo"
		));
	}
		
	void ResplutionIndependent(){
		
		// resolution independent
		foreach(GUITexture g in allPages){
			
			// set the position
			g.pixelInset = ScaleController.scaledRect(0,
				0,
				g.pixelInset.width,
				g.pixelInset.height);
		}
	}
}

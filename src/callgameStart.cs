/*
 * Runs the start-button response. It plays the button sound, stops aText's Animator and pops aText
 * to 1.1 scale with two iTween tweens. It then shows the glow and calls
 * InputHandlerForUIPages.SharedInstance.GameStart. About 0.4 s later hunterShineBgOn appears.
 */
using UnityEngine;


public class callgameStart : MonoBehaviour {
   
	public static callgameStart callGamestartObj ;
	
	public  GameObject aText;
	public  GameObject glow;
	
	private AudioSource audioObj;
	
	public GameObject hunterShineBgOn;
	
	// Use this for initialization
	void Start () {
		audioObj = GetComponent<AudioSource>();
		// Stores this instance in the static field; startGame also relies on Start having set
		// audioObj.
		callGamestartObj = GetComponent<callgameStart>();
	}
	
	
	/**CONTROLS WHAT HAPPENS WHEN START YOUR GAME BUTTON  CLICKED **/
	public void startGame()
	{
		
		audioObj.Play();
		aText.GetComponent<Animator> ().enabled = false;
		iTween.ScaleTo(aText,iTween.Hash("scale",new Vector3(1.05f,1.05f,1f),"time",0.1f,"easetype",iTween.EaseType.easeOutBack));
		// This tween is delayed 0.05 s, so it begins during the first one and settles the final
		// scale at 1.1.
		iTween.ScaleTo(aText,iTween.Hash("scale",new Vector3(1.1f,1.1f,1f),"time",0.01f,"delay",0.05f,"easetype",iTween.EaseType.linear));
		Invoke("OnCompleteGlow",0.4f);
		glow.SetActive(true);
        InputHandlerForUIPages.SharedInstance.GameStart();
	}
	
	private void OnCompleteGlow()
	{
		hunterShineBgOn.SetActive(true);
	}
}

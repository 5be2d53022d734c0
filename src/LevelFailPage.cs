/*
 * Runs the level-fail screen. Start loads the fail sound from Resources, finds its texts and the
 * Retry button, sizes fonts, rescales child textures and shows the in-game target text.
 * SetAllScoreTexts starts one coroutine that plays the sound, counts the reward up and, on every
 * third level, fades in a warning popup. Clicking Retry animates the button and returns to level
 * selection.
 */
using UnityEngine;
using System.Collections;

public class LevelFailPage : MonoBehaviour {
	
	private GUITexture[] allPages;
	
	private GUIText MoneyInTheBank;
	private GUIText HeadShotBonus;
	private GUIText BodyShotBonus;
	private GUIText LegShotBonus;
	private GUIText TimeBonus;
	private GUIText Total;
	private GUIText Rewards;
	private GUIText TargetText;
	public GameObject warningPopUp;
	
	private float tempScoreVAl;
	
	private GUIText warning;
		
	
	private GUITexture NextLevel_Btn;
	private GUITexture Home_Btn;
	private GUITexture Retry_Btn;
	
	private AudioClip levelFailSound;
	private AudioSource audioSrc;
	
	//ScaleValue
    private Vector3 scaleValue;
    private Vector3 newScaleValue;
	
	void Start () 
	{
		allPages=GetComponentsInChildren<GUITexture>();
		audioSrc=GetComponentInParent<AudioSource>();
		
		levelFailSound=Resources.Load("HUNTER3DSounds/SOUNDS/FAIL_NO LOOP") as AudioClip;
		
		Rewards=GameObject.Find("Rewards_LF").GetComponent<GUIText>();
		Rewards.fontSize=Mathf.RoundToInt(0.03f*Screen.width);
		
		TargetText=GameObject.Find("TargetText_LF").GetComponent<GUIText>();
		TargetText.fontSize=Mathf.RoundToInt(0.027f*Screen.width);
		
		Retry_Btn=GameObject.Find("Retry_Btn_LF").GetComponent<GUITexture>();
		warning=GameObject.Find("warning").GetComponent<GUIText>();
		warning.fontSize=Mathf.RoundToInt(0.025f*Screen.width);
		
		ResplutionIndependent();
		// The popup stays hidden until SetScoreOfRewards shows it.
		warningPopUp.SetActive(false);
		TargetText.text=GameEnums.TargetTextForInGame;
	}
	
	
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			MovingControls(Input.mousePosition);
		}
	}
	
	public void SetAllScoreTexts()
	{
		Rewards.text=string.Empty;
		
		StartCoroutine("SetScoreOfRewards");
	}
	
	IEnumerator SetScoreOfRewards()
	{
		audioSrc.PlayOneShot(levelFailSound);
		int val=(int)GameEnums.rewardMoney;
		yield return new WaitForSeconds(2.2f);
		// After 2.2 seconds the count climbs by deltaTime × val on each resume, taking about one
		// second in all. A val of 0 or less is shown at once.
		while(val > tempScoreVAl)
		{
			tempScoreVAl+=Time.deltaTime*val;
			Rewards.text=((int)tempScoreVAl).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVAl=0;
		Rewards.text=val.ToString();
		yield return new WaitForSeconds(3);

		// Unlike the complete page, this tests the level number itself: levels 3, 6 and 9 show the
		// warning three seconds after the count ends.
		if((GameEnums.CurrentLevelNo%3)==0)
    	{
			warningPopUp.SetActive(true);
			iTween.FadeTo(warningPopUp.gameObject,iTween.Hash("alpha",0.8,"time",0.5,"delay",0.4,"easetype",iTween.EaseType.easeInOutElastic));
		}
	}
    public void callButtonAnim(GameObject obj)
    {
        scaleValue = obj.transform.localScale;
        newScaleValue = scaleValue + new Vector3(0.025f, 0.025f, obj.transform.localScale.z);
        iTween.ScaleTo(obj, iTween.Hash("scale", newScaleValue, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(obj, iTween.Hash("scale", scaleValue, "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
    }
	
	
	void MovingControls(Vector2 position)
	{
		if(Retry_Btn.GetScreenRect().Contains(position))
		{
			callButtonAnim(Retry_Btn.gameObject);
			// The one-second delay lets the press animation finish before the Loading scene opens.
			Invoke("LoadNextLevel",1);
			
		}
		
	}
	
	void LoadNextLevel()
	{
		Loading.levelName="LevelSelectionPage";
		Application.LoadLevel("Loading");	
	}
	
	private void ResplutionIndependent()
	{
		foreach(GUITexture page in allPages)
		{
			// Only the width and height are kept; each inset is placed at 0,0 after scaling.
			page.pixelInset=ScaleController.scaledRect(0,0,page.pixelInset.width,page.pixelInset.height);
		}
	}
	
}

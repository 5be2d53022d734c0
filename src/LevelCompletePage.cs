/*
 * Runs the level-complete screen. Start finds named texts and buttons, sizes fonts from screen
 * width and rescales child textures, and Update checks mouse clicks against button rectangles.
 * SetAllScoreTexts, run as a coroutine, resets the score lines, waits two seconds, then starts six
 * counters that are staggered by their own delays. Each counter spawns an effect on its anchor,
 * plays a sound and counts a GameEnums value up. The total counter then notifies levelBar and, on
 * every third level, opens a level-up popup that grants random cash and gold.
 */
using UnityEngine;
using System.Collections;

public class LevelCompletePage : MonoBehaviour {
	
	/// <summary>
	/// Every GUITexture under this object, collected in Start and rescaled once by
	/// ResplutionIndependent.
	/// </summary>
	private GUITexture[] allPages;
	
	private GUIText CashInTheBank;
	private GUIText HeadShotBonus;
	private GUIText BodyShotBonus;
	private GUIText LegShotBonus;
	private GUIText TimeBonus;
	private GUIText Total;
	private GUIText Rewards;
	private GUIText TargetText;
	
	//Score effect Objects 
	public GameObject scoreEffects;
	
	/// <summary>
	/// Effect anchors. Start fills slots 0 to 4 from the names scoreEffectPos1 to scoreEffectPos5
	/// and slot 5 from totalScoreEffect, replacing any values set in the Inspector.
	/// </summary>
	public GameObject[] scoreEffectPos=new GameObject[6];
	private GameObject[] scoreEffectObjs= new GameObject[5];
	
	//TotalScore Effect Object
	public GameObject totalScoreEffect;
	private GameObject totalScoreEffectObj;
	
	
	public static bool isGameWin;
	
	//Level Up Variables
	public GameObject levelUpPopUp;
	public GameObject blackBg;
	public GUIText levelUpGold;
	public GUIText levelUpCash;
	
	//Bonus Variables
	int[]gold=new int[]{2,3,4,5};
	/// <summary>
	/// Bonus tables for the level-up popup. The gold and cash indices are drawn separately, so 400
	/// cash can come with 2 gold.
	/// </summary>
	int[]cash=new int[]{100,200,300,400};
	
	private GUITexture NextLevel_Btn;
	public GUITexture closeBtn;
	private GUITexture Share_Btn;
	private GUITexture MG_Btn;
	
	//TempScoreVariables
	private float tempScoreVAl1;
	private float tempScoreVAl2;
	private float tempScoreVAl3;
	private float tempScoreVAl4;
	private float tempScoreVAl5;
	private float tempScoreVAl6;
	
	//Sniper bullets In String
	private string[]sniperString=new string[10];
	
	
	private AudioClip levelCompleteSound;
	private AudioSource audioSrc;
	
	public AudioClip smallScoresSound;
	public AudioClip totalSound;
	
	//ScaleValue
    private Vector3 scaleValue;
    private Vector3 newScaleValue;
	
	//CASH&GOLD bonus value
	int cashValue=0;
	/// <summary>
	/// The last bonus granted by showLevelUpPop, kept so that delay can display it 0.3 seconds
	/// later.
	/// </summary>
	int goldValue=0;
	
	void Start () {
		allPages=GetComponentsInChildren<GUITexture>();
		audioSrc=GetComponentInParent<AudioSource>();
		
		HeadShotBonus=GameObject.Find("HeadShotBonus_LC").GetComponent<GUIText>();
		// Font sizes scale with screen width; for example, 0.025 × 1280 pixels rounds to 32.
		HeadShotBonus.fontSize=Mathf.RoundToInt(0.025f*Screen.width);
		
		BodyShotBonus=GameObject.Find("BodyShotBonus_LC").GetComponent<GUIText>();
		BodyShotBonus.fontSize=Mathf.RoundToInt(0.025f*Screen.width);
		
		LegShotBonus=GameObject.Find("LegShotBonus_LC").GetComponent<GUIText>();
		LegShotBonus.fontSize=Mathf.RoundToInt(0.025f*Screen.width);
		
		TimeBonus=GameObject.Find("TimeBonus_LC").GetComponent<GUIText>();
		TimeBonus.fontSize=Mathf.RoundToInt(0.025f*Screen.width);
		
		Total=GameObject.Find("Total_LC").GetComponent<GUIText>();
		Total.fontSize=Mathf.RoundToInt(0.03f*Screen.width);
		
		Rewards=GameObject.Find("Rewards_LC").GetComponent<GUIText>();
		Rewards.fontSize=Mathf.RoundToInt(0.025f*Screen.width);
		
		TargetText=GameObject.Find("TargetText_LC").GetComponent<GUIText>();
		TargetText.fontSize=Mathf.RoundToInt(0.035f*Screen.width);
	
		NextLevel_Btn=GameObject.Find("NextLevel_Btn_LC").GetComponent<GUITexture>();
		Share_Btn=GameObject.Find("Share_Btn_LC").GetComponent<GUITexture>();
		MG_Btn = GameObject.Find("MG_Btn_LC").GetComponent<GUITexture>();
		
		for(int i=0; i<5; i++)
		{
			scoreEffectPos[i]=GameObject.Find("scoreEffectPos"+(i+1));
		}
		
		scoreEffectPos[5]=GameObject.Find("totalScoreEffect");
		
		ResplutionIndependent();
		
		// The popup, dim background and close button start hidden; showLevelUpPop shows all three
		// together and hideLevelUpPopUp hides them together.
		levelUpPopUp.SetActive(false);
		blackBg.SetActive(false);
		
		closeBtn.gameObject.SetActive(false);
		
		levelUpGold.text = string.Empty;
		levelUpCash.text = string.Empty;
		levelUpGold.fontSize = Mathf.RoundToInt(0.02f * Screen.width);
		levelUpCash.fontSize = Mathf.RoundToInt(0.02f * Screen.width);
	}
	
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			MovingControls(Input.mousePosition);
		}
	}
	
	
	void MovingControls(Vector2 position)
	{
		// Next is ignored while the level-up popup is open, so the player must close the bonus
		// first. The 0.3 second Invoke lets the press animation play.
		if(NextLevel_Btn.GetScreenRect().Contains(position) && !levelUpPopUp.activeInHierarchy)
		{
			callButtonAnim(NextLevel_Btn.gameObject);
			Invoke("pressNextBtn",0.3f);	
		}
		// This is a separate if, not an else-if. After the Next check, a click still tests close,
		// then More Games, then Share, in that order.
		if(closeBtn.GetScreenRect().Contains(position))
		{
			hideLevelUpPopUp();
		}
		else if(MG_Btn.GetScreenRect().Contains(position))
		{
			print ("MG_Btn");
			GameConfigs2015.moreGames();
			
		}
		else if(Share_Btn.GetScreenRect().Contains(position))
		{
			print ("Share_Btn");
			GameConfigs2015.share();
		}
	}
	
	void pressNextBtn()
	{
		// If damageForSelectedGun is below 100, the GunUpgradePopup page opens through the shared
		// input handler. At 100 or more, level selection loads after two more seconds.
		if(GameEnums.damageForSelectedGun< 100)
		{
			InputHandlerForUIPages_Ingame.SharedInstance.StartCoroutine(InputHandlerForUIPages_Ingame.SharedInstance.CallPage("GunUpgradePopup"));
		}
		else
		{
			Invoke("LoadNextLevel",2f);
		}
	}

    public void callButtonAnim(GameObject obj)
    {
        scaleValue = obj.transform.localScale;
        // The x and y scale grow by 0.025 in a 0.1 second tween. A second tween returns to the
        // scale captured here after a 0.05 second delay.
        newScaleValue = scaleValue + new Vector3(0.025f, 0.025f, obj.transform.localScale.z);
        iTween.ScaleTo(obj, iTween.Hash("scale", newScaleValue, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(obj, iTween.Hash("scale", scaleValue, "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
    }
	
	//Level up Popup
	
	void showLevelUpPop()
	{
		levelUpPopUp.SetActive(true);
		iTween.FadeTo(levelUpPopUp.gameObject,iTween.Hash("alpha",0.8,"time",0.5,"delay",0.4,"easetype",iTween.EaseType.easeInOutElastic));
		blackBg.SetActive(true);
		
		closeBtn.gameObject.SetActive(true);
		// Invoke runs after this method returns, so cashValue and goldValue, set below, are ready
		// when delay writes the texts.
		Invoke("delay",0.3f);
		// Random.Range with int bounds excludes 4, so indices 0 to 3 reach every entry. The
		// PlayerPrefs bank totals rise now, before the amounts are shown.
		cashValue=cash[Random.Range(0,4)];
		goldValue=gold[Random.Range(0,4)];
		PlayerPrefs.SetInt(GameEnums.moneyInTheBank,PlayerPrefs.GetInt(GameEnums.moneyInTheBank)+cashValue);
		PlayerPrefs.SetInt(GameEnums.goldInTheBank,PlayerPrefs.GetInt(GameEnums.goldInTheBank)+goldValue);
	}
	void delay()
	{
		levelUpGold.text=goldValue.ToString();
		levelUpCash.text=cashValue.ToString();
	}
	void hideLevelUpPopUp()
	{
		levelUpGold.text=string.Empty;
		levelUpCash.text=string.Empty;
		levelUpPopUp.SetActive(false);
		blackBg.SetActive(false);
		closeBtn.gameObject.SetActive(false);
		
	}
	
	public IEnumerator SetAllScoreTexts()
	{
		isGameWin=true;
		// The zeroed placeholder lines show during the two-second wait and are then blanked before
		// the counters start.
		ResetAllScoreTexts();
		yield return new WaitForSeconds(2f);
		
		HeadShotBonus.text=string.Empty;LegShotBonus.text=string.Empty;BodyShotBonus.text=string.Empty;TimeBonus.text=string.Empty;Rewards.text=string.Empty;Total.text=string.Empty;
		
		// All six counters start at once; their own waits of 1, 1.5, 2, 2.5, 3 and 4 seconds
		// reveal the lines one after another.
		StartCoroutine("SetScoreOfHeadShot");
		StartCoroutine("SetScoreOfBodyShot");
		StartCoroutine("SetScoreOfLegShot");
		StartCoroutine("SetScoreOfTimeBonus");
		StartCoroutine("SetScoreOfRewards");
		StartCoroutine("SetScoreOfTotal");
		
	}
	
	
	public void ResetAllScoreTexts()
	{
		HeadShotBonus.text="HeadShotBonus :0";
		LegShotBonus.text="LegShotBonus :0";
		BodyShotBonus.text="BodyShotBonus :0";
		TimeBonus.text="TimeBonus :0";
		Rewards.text="Rewards :0";
		Total.text="Total :0";
	}
	
	IEnumerator SetScoreOfHeadShot()
	{
		int val=(int)GameEnums.headShotBonus;
		yield return new WaitForSeconds(1);
		scoreEffectObjs[0]=Instantiate(scoreEffects,transform.position,Quaternion.Euler(0,0,0));
		scoreEffectObjs[0].transform.parent =scoreEffectPos[0].transform;
		scoreEffectObjs[0].transform.localPosition=new Vector3(0,0,0);
		scoreEffectObjs[0].transform.localRotation=Quaternion.Euler(0,0,0);
		audioSrc.PlayOneShot(smallScoresSound);
		// Each resume adds deltaTime × val, so the count reaches val in about one second of
		// frames. For example, val 500 at 0.02 s per frame climbs 10 per step. A val of 0 or less
		// skips the loop.
		while(val > tempScoreVAl1)
		{
			tempScoreVAl1+=Time.deltaTime*val;
			HeadShotBonus.text="HeadShots   :          "+((int)tempScoreVAl1).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		// The counter is reset so a later run counts from zero again, and the final line shows the
		// exact val rather than the float that overshot it.
		tempScoreVAl1=0;
		HeadShotBonus.text="HeadShots   :          "+val.ToString();
	}
	
	IEnumerator SetScoreOfBodyShot()
	{
		int val=(int)GameEnums.bodyShotBonus;
		yield return new WaitForSeconds(1.5f);
		scoreEffectObjs[1]=Instantiate(scoreEffects,transform.position,Quaternion.Euler(0,0,0));
		scoreEffectObjs[1].transform.parent =scoreEffectPos[1].transform;
		scoreEffectObjs[1].transform.localPosition=new Vector3(0,0,0);
		scoreEffectObjs[1].transform.localRotation=Quaternion.Euler(0,0,0);
		audioSrc.PlayOneShot(smallScoresSound);
		while(val > tempScoreVAl2)
		{
			tempScoreVAl2+=Time.deltaTime*val;
			BodyShotBonus.text="BodyShots   :          "+((int)tempScoreVAl2).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVAl2=0;
		BodyShotBonus.text="BodyShots   :          "+val.ToString();
	}
	
	IEnumerator SetScoreOfLegShot()
	{
		int val=(int)GameEnums.legShotBonus;
		yield return new WaitForSeconds(2);
		scoreEffectObjs[2]=Instantiate(scoreEffects,transform.position,Quaternion.Euler(0,0,0));
		scoreEffectObjs[2].transform.parent =scoreEffectPos[2].transform;
		scoreEffectObjs[2].transform.localPosition=new Vector3(0,0,0);
		scoreEffectObjs[2].transform.localRotation=Quaternion.Euler(0,0,0);
		audioSrc.PlayOneShot(smallScoresSound);
		while(val > tempScoreVAl3)
		{
			tempScoreVAl3+=Time.deltaTime*val;
			LegShotBonus.text="LegShots     :          "+((int)tempScoreVAl3).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVAl3=0;
		LegShotBonus.text="LegShots     :          "+val.ToString();
	}
	
	
	IEnumerator SetScoreOfTimeBonus()
	{
		
		int val=(int)GameEnums.timeBonus;
		yield return new WaitForSeconds(2.5f);
		scoreEffectObjs[3]=Instantiate(scoreEffects,transform.position,Quaternion.Euler(0,0,0));
		scoreEffectObjs[3].transform.parent =scoreEffectPos[3].transform;
		scoreEffectObjs[3].transform.localPosition=new Vector3(0,0,0);
		scoreEffectObjs[3].transform.localRotation=Quaternion.Euler(0,0,0);
		audioSrc.PlayOneShot(smallScoresSound);
		while(val > tempScoreVAl4)
		{
			tempScoreVAl4+=Time.deltaTime*val;
			TimeBonus.text="TimeBonus  :          "+((int)tempScoreVAl4).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVAl4=0;
		TimeBonus.text="TimeBonus  :          "+val.ToString();
	}
	
	IEnumerator SetScoreOfRewards()
	{
		int val=(int)GameEnums.rewardMoney;
		yield return new WaitForSeconds(3);
		scoreEffectObjs[4]=Instantiate(scoreEffects,transform.position,Quaternion.Euler(0,0,0));
		scoreEffectObjs[4].transform.parent =scoreEffectPos[4].transform;
		scoreEffectObjs[4].transform.localPosition=new Vector3(0,0,0);
		scoreEffectObjs[4].transform.localRotation=Quaternion.Euler(0,0,0);
		audioSrc.PlayOneShot(smallScoresSound);
		while(val > tempScoreVAl5)
		{
			tempScoreVAl5+=Time.deltaTime*val;
			Rewards.text="Rewards      :          "+((int)tempScoreVAl5).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVAl5=0;
		Rewards.text="Rewards      :          "+val.ToString();
		
	}
	
	IEnumerator SetScoreOfTotal()
	{
		int val=(int)GameEnums.totalScore;
		yield return new WaitForSeconds(4);
		totalScoreEffectObj=Instantiate(totalScoreEffect,transform.position,Quaternion.Euler(0,0,0));
		totalScoreEffectObj.transform.parent =scoreEffectPos[5].transform;
		totalScoreEffectObj.transform.localPosition=new Vector3(0,0,0);
		totalScoreEffectObj.transform.localRotation=Quaternion.Euler(0,0,0);
		audioSrc.PlayOneShot(totalSound);
		while(val > tempScoreVAl6)
		{
			tempScoreVAl6+=Time.deltaTime*val;
			Total.text="Total        :         "+((int)tempScoreVAl6).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		tempScoreVAl6=0;
		Total.text="Total        :         "+val.ToString();
		
		
		// This runs only once the total has finished counting, so the level bar updates after the
		// last score.
		levelBar.levelBarObj.onGameWin();
		// This is true for levels 1, 4, 7 and so on; for level 4, (4-1)%3 is 0.
		if(((GameEnums.CurrentLevelNo-1)%3)==0)
		{
			Invoke("showLevelUpPop",0.3f);
		}
		
		
	}
	
	void LoadNextLevel()
	{
		// LevelSelectionPage is set as the destination before the Loading scene opens, so this
		// line must run before the load.
		Loading.levelName="LevelSelectionPage";
		Application.LoadLevel("Loading");	
	}
	
	private void ResplutionIndependent()
	{
		foreach(GUITexture page in allPages)
		{
			// Each inset is rebuilt at 0,0 from its current width and height through
			// ScaleController.scaledRect, which drops any earlier x and y offset.
			page.pixelInset=ScaleController.scaledRect(0,0,page.pixelInset.width,page.pixelInset.height);
		}
	}
	
	
}

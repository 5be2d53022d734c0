/*
 * Drives the level-selection screen. Start reads progress from PlayerPrefs and finds the scene's
 * GUI objects by name. It enables only the unlocked level buttons out of 1 to 100, then starts
 * LoadAnimals, which parses each unlocked level's target string into per-level animal counts and
 * sprites. Update runs the free-mode lockout countdown and sends each click to MovingControls,
 * which either raycasts against level buttons or tests the screen rects of the play, store, back,
 * close and free-mode buttons. A level hit runs showLevelPopUp and then delayRewards, which fills
 * the popup texts and sets GameEnums.SelectedLevel, isBonusLevel and TargetTextForInGame before
 * any scene is loaded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;
using P31.File_Management;
using System.Xml.Serialization;

public class LevelSelectionPage : MonoBehaviour {
	
	/// <summary>
	/// Every GUITexture under this object, collected in Start and rescaled once by
	/// ResplutionIndependent.
	/// </summary>
	GUITexture[] allPages; 
	XMLLoader xmlLoader;
	GUITexture mainBg;
	public Camera camera2d;
	string loadLevelName = string.Empty;
	public GameObject selectedBtnGlow;
	
	GUIText levelObjectivText,missionText, rewardsText;
	public Texture[] reccomendedGunTextures;
	
	public GUITexture reccomendedGun;
	
	string[] words;
	int moneyAvailable, goldAvailable;
	string loadingAnimalsList = string.Empty;
	
	/// <summary>
	/// Read by showLevelPopUp after its 0.05 s wait; when true at that moment the tap is dropped
	/// and no popup opens.
	/// </summary>
	public static bool isSwipe;
	
	GUITexture Play_Btn;
	
	/// <summary>
	/// Indexed by level number minus one and filled in Start with the "Lev" renderers for levels 1
	/// to 100; LoadAnimals then swaps in animal sprites for unlocked non-bonus levels.
	/// </summary>
	SpriteRenderer[] levSprites = new SpriteRenderer[100];
	/// <summary>
	/// For each level (number minus one), the last animal column j with a nonzero count;
	/// delayRewards uses it to pick the targetUIs texture. It stays 0 for bonus levels.
	/// </summary>
	int[] levelNoAndAnimalType = new int[100];
	
	/// <summary>
	/// Row is level minus one, column is the position in that level's dash-separated target string,
	/// and each cell holds the parsed kill count. delayRewards reads back only columns 0 to 9.
	/// </summary>
	int[,] levelNoandAnimals = new int[100,11];
	
	public GameObject[] birdPos = new GameObject[12];
	/// <summary>
	/// Scratch list of animal columns with nonzero counts, built and then cleared on each non-bonus
	/// run of delayRewards.
	/// </summary>
	List <int> count = new List<int>();
	string animal = string.Empty;
	
	GUITexture targetUI, PopUp, closeBtn;
	
	char delimiterChar = '-';
	int[] animalsToLoadArray = new int[11];
	
	private GUITexture storeBtn;
	GUITexture blackBg;
	GUITexture Back_Btn;
	GUITexture RemoveAds_Btn, Settings_Btn, Rateus_Btn, MG_Btn,FreeMode_Btn_Menu;
	GUIText freeModeCountDown;
	string[] animalNames = new string[]{"African Elephant","Andean Bear","Fox","Ibox Goat","African Lion",
		"Ankylosaurus Dino","Askanian Sheep","Caucasus Stag","Lupus Wolf","Bunchells Zebra"};
	
	public Sprite[] animalSprites = new Sprite[10];
	
	public Texture2D[] targetUIs = new Texture2D[11];
	
	int unlockedLevels, unlockedGuns;
	internal static System.Xml.XmlDocument xmlDoc;
	
	public static LevelSelectionPage levelSelectObj;
	
	public AudioClip buttonSound;
	public GameObject sparkEffect;
	
	/// <summary>
	/// Static, so they can be reached without an instance; Start assigns them to the coin and gold
	/// labels.
	/// </summary>
	public static GUIText moneyInTheBank,goldInTheBank;

	public GameObject freeModePopup;

	public AudioClip levelSelectPopupSound;
	
	/// <summary>
	/// Set in Start only when a last free-mode time is stored; CheckFreeModeButton turns it into
	/// the countdown fields below.
	/// </summary>
	public TimeSpan timeSinceFreeModePlayed;
	public bool isFreeModePlayedForFirstTime;

	/// <summary>
	/// Remaining lockout time split into parts; CheckFreeModeButton sets them and Update decrements
	/// them.
	/// </summary>
	float countDownHours;
	float countdownMins;
	float countdownSecs;
	
	public GameObject blackBgHelp;
	
	public GameObject energyBarAnim;
	
	Vector3 scaleValue;
	Vector3 newScaleValue;
	
	void Start () {
		// Each call is guarded by a check that its static instance exists, so the page still
		// starts without it.
		if(gameConfigs.mee){ gameConfigs.mee.runActions(gameConfigs.MENU_page,-1); }
		if(PlusButtonsAPIExample.mee){ PlusButtonsAPIExample.mee.ShoweButtons(); }
		levelSelectObj=this.GetComponent<LevelSelectionPage>();
		xmlLoader = this.GetComponent<XMLLoader>();
		// Capped at 100 because the level arrays have 100 slots and Start only loops over buttons
		// Level_1 to Level_100. The highest unlocked level also becomes the default selection.
		unlockedLevels = Mathf.Min(PlayerPrefs.GetInt(GameEnums.LevelsUnlocked), 100);
		unlockedGuns = PlayerPrefs.GetInt(GameEnums.unlockdGuns);
		GameEnums.SelectedLevel = unlockedLevels;
		
		//TEXTS.....
		levelObjectivText = GameObject.Find("LevelObjectiveText").GetComponent<GUIText>();
		// Font sizes scale with screen width; at 1280 px, 0.025 gives RoundToInt(32) = 32.
		levelObjectivText.fontSize = Mathf.RoundToInt(0.025f * Screen.width);
		
		closeBtn = GameObject.Find("closeBtn").GetComponent<GUITexture>();
		
		missionText = GameObject.Find("MissionText").GetComponent<GUIText>();
		missionText.fontSize = Mathf.RoundToInt(0.025f * Screen.width);	
		
		rewardsText = GameObject.Find("RewardText").GetComponent<GUIText>();
		rewardsText.fontSize =  Mathf.RoundToInt(0.026f * Screen.width);	
		
		reccomendedGun = GameObject.Find("RecommendedGearGunImage").GetComponent<GUITexture>();
		
		Play_Btn = GameObject.Find("Play_Btn").GetComponent<GUITexture>();
		
		targetUI = GameObject.Find("targetUI").GetComponent<GUITexture>();
		PopUp = GameObject.Find("PopUp").GetComponent<GUITexture>();
		
		blackBg = GameObject.Find ("blackBg").GetComponent <GUITexture>();
		
		Back_Btn = GameObject.Find ("Back_Btn").GetComponent <GUITexture>();
	
		// The glow starts over the button of the highest unlocked level.
		selectedBtnGlow.transform.position = GameObject.Find("Level_" + unlockedLevels).transform.position;
			
		storeBtn = GameObject.Find("Store_Btn_Menu").GetComponent<GUITexture>();
		
        moneyInTheBank = GameObject.Find("Coins_Text").GetComponent<GUIText>();
		moneyInTheBank.fontSize = Mathf.RoundToInt(0.018f * Screen.width);
		moneyAvailable = PlayerPrefs.GetInt(GameEnums.moneyInTheBank);
		moneyInTheBank.text = moneyAvailable.ToString();
		
		goldInTheBank = GameObject.Find("Gold_Text").GetComponent<GUIText>();
		goldInTheBank.fontSize = Mathf.RoundToInt(0.018f * Screen.width);
		
		goldInTheBank.text = string.Empty + PlayerPrefs.GetInt(GameEnums.goldInTheBank);
		
		freeModeCountDown = GameObject.Find ("FreeModeCountdwn").GetComponent <GUIText>();
		freeModeCountDown.fontSize = Mathf.RoundToInt(0.022f * Screen.width);
		
		GameEnums.isBonusLevel=false;
		GameEnums.IsFreeMode = false;
		
		FreeMode_Btn_Menu = GameObject.Find ("FreeMode_Btn_Menu").GetComponent <GUITexture>();
		
		
		freeModeCountDown.enabled = false;
		
		// Only runs when a previous free-mode start was saved; otherwise the countdown stays
		// hidden and the button keeps its alpha. The string is the DateTime.Now.ToString() written
		// when free mode starts, and both that write and this parse use the current culture.
		if(PlayerPrefs.HasKey(GameEnums.LastFreeModeTime))
		{
			DateTime LastFreeModePlayedTime = System.Convert.ToDateTime(PlayerPrefs.GetString(GameEnums.LastFreeModeTime));
			timeSinceFreeModePlayed = DateTime.Now - LastFreeModePlayedTime;
			CheckFreeModeButton();
		}
		
		//LEV..........
		
        GameObject.Find("Lev" + unlockedLevels).GetComponent<SpriteRenderer>().enabled = true;
		
		//TO DISABLE LEVELS............
		
        {
            // Levels above unlockedLevels lose their sprite and BoxCollider2D, so the raycast in
            // MovingControls cannot hit them. With 7 unlocked, Level_8 to Level_100 are disabled.
            for(int i=1; i<=100; i++)
            {
                levSprites[i - 1] = GameObject.Find("Lev" + i).GetComponent<SpriteRenderer>();
                if (i > unlockedLevels) {
                GameObject newLevBtn = GameObject.Find ("Level_" + i);
                newLevBtn.GetComponent<SpriteRenderer> ().enabled = false;
                newLevBtn.GetComponent<BoxCollider2D> ().enabled = false;
            } else {
                GameObject newLevBtn = GameObject.Find ("Level_" + i);
                newLevBtn.GetComponent<SpriteRenderer> ().enabled = true;
                newLevBtn.GetComponent<BoxCollider2D> ().enabled = true;
            }
        }
 	}
		
		
        
        allPages = this.gameObject.GetComponentsInChildren<GUITexture>();
		ResplutionIndependent();
		
		// The popup buttons stay hidden until a level is chosen; whether Play_Btn is active is how
		// MovingControls and Update tell that the popup is open.
		Play_Btn.gameObject.SetActive(false);
		closeBtn.gameObject.SetActive(false);
		
		// Must start after the loop above has filled levSprites, since LoadAnimals writes into
		// those renderers.
		StartCoroutine(LoadAnimals());
		
		EnergyBar.SharedInstance.initPlusBtn();
		
		 levelBar.levelBarObj.initLevelBars();
		
		energyPopUp.sceneName = "LevelSelectionPage";
		
		Invoke("ShowEnergyBarAnim",2f);
	}
	
	/// <summary>
	/// For each unlocked level, splits GameEnums.TargetListString[level-1] on '-' and treats
	/// position j as animal index j. For example "0-2-0" stores 2 in column 1, sets
	/// animalSprites[1] and records type 1. Bonus levels (level % 6 == 0) store their counts but
	/// keep their sprite and type. All the parsing runs before the first yield.
	/// </summary>
	IEnumerator LoadAnimals(){
			for(int i=1;i<= unlockedLevels;i++){
				
				
				words = GameEnums.TargetListString[i-1].Split(delimiterChar);
				for(int j=0;j<words.Length;j++)
				{
					// An empty field skips the parse, so animalsToLoadArray keeps whatever an
					// earlier level left at that position, and that value is what gets stored.
					if(words[j].Length > 0)
					animalsToLoadArray[j]=int.Parse(words[j]);
					
					levelNoandAnimals[i-1,j]= animalsToLoadArray[j];
					if(animalsToLoadArray[j] > 0 && i%6 != 0)
					{
						levSprites[i-1].sprite = animalSprites[j];
						levelNoAndAnimalType[i-1] = j;
					}
				}
			}
		// Opens the popup for the highest unlocked level right after loading.
		StartCoroutine("delayRewards",unlockedLevels);
		yield return 0;
	}
	
	
	void ShowEnergyBarAnim()
	{
		energyBarAnim.SetActive(true);
	}
	
	public void sparkEffectShow()
	{
		sparkEffect.SetActive(true);
		Invoke("sparkEffectOff", 0.5f);
	}
	
	void sparkEffectOff()
	{
		sparkEffect.SetActive(false);
	}
	
	
	void Update()
	{
		if (freeModeCountDown.enabled == true) 
		{
			// The timer counts down each frame. At zero seconds a minute is borrowed, and when
			// minutes go negative an hour is borrowed.
			if(countdownSecs > 0){
				countdownSecs = countdownSecs -  Time.deltaTime;
			} 
			else if(countdownMins >= 0)
			{
				countdownSecs = 60;
				countdownMins--;
			}
			
			if(countdownMins < 0 && countDownHours >=0)
			{
				countDownHours--;
				countdownMins = 59;
			}
			
			freeModeCountDown.text = countDownHours + ":" + countdownMins + ":" + countdownSecs.ToString("00");
			// Once all three parts reach zero, the counter is hidden and the button alpha is set
			// to 0.5, which is above the 0.4 threshold MovingControls checks, so free mode can be
			// started again.
			if(countdownMins <=0 && countdownSecs <= 0 && countDownHours <= 0 &&  freeModeCountDown.enabled == true)
			{
				freeModeCountDown.enabled = false;
				FreeMode_Btn_Menu.color = new Color(FreeMode_Btn_Menu.color.r, FreeMode_Btn_Menu.color.g, FreeMode_Btn_Menu.color.b, 0.5f);
			}
		}
		
		if (Input.GetMouseButtonDown(0)) 
		{
			MovingControls(Input.mousePosition);
		}
		
		// Escape only navigates back while the level popup is closed.
		if (Input.GetKeyDown(KeyCode.Escape) && !Play_Btn.gameObject.activeInHierarchy) 
		{
			BackBtnPressed();
		}
	}
	
	void BackBtnPressed()
	{
		// RequestToLoadLevel loads this scene name after setting the page state to menu.
		loadLevelName = "MenuPage";
		float lastCountDownHours  = PlayerPrefs.GetFloat(GameEnums.LastCountDownHours,countDownHours);
		
		float lastCountDownMins = PlayerPrefs.GetFloat(GameEnums.LastCountDownMins,countdownMins);
		float lastCountDownSecs = PlayerPrefs.GetFloat(GameEnums.LastCountDownSecs,countdownSecs);
		StartCoroutine(RequestToLoadLevel());
	}
	
	void MovingControls(Vector2 position)
	{
		// Uses Input.mousePosition directly; Update passes the same value as position, which only
		// the free-mode branch reads.
		Vector2 worldPos = camera2d.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero);
		
		// Level buttons only react while the popup is closed.
		if (hit.collider != null && !Play_Btn.gameObject.activeInHierarchy)
		{
            
            // Collider names follow "Level_" + number, so dropping the first six characters leaves
            // the number; "Level_12" gives "12".
            string levelName = hit.collider.name.Substring(6);
			
			
			StartCoroutine(showLevelPopUp(levelName));
			
        }
    	
		// Play copies SelectedLevel into CurrentLevelNo and loads UpgradePage after 0.5 s.
		if(Play_Btn.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) && Play_Btn.gameObject.activeInHierarchy){
			GameEnums.CurrentLevelNo = GameEnums.SelectedLevel;
			
			float lastCountDownHours  = PlayerPrefs.GetFloat(GameEnums.LastCountDownHours,countDownHours);
			float lastCountDownMins = PlayerPrefs.GetFloat(GameEnums.LastCountDownMins,countdownMins);
			float lastCountDownSecs = PlayerPrefs.GetFloat(GameEnums.LastCountDownSecs,countdownSecs);
			
			StartCoroutine(LoadInGame());
			
			
		}
		else if(storeBtn.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) && !Play_Btn.gameObject.activeInHierarchy)
		{
			// Records the level-selection page as the previous page, plays the press animation and
			// loads Store 0.3 s later.
			GameEnums.PreviousPage_State = GameEnums.PageStates.State_LevelSelection;
			float lastCountDownHours  = PlayerPrefs.GetFloat(GameEnums.LastCountDownHours,countDownHours);
			float lastCountDownMins = PlayerPrefs.GetFloat(GameEnums.LastCountDownMins,countdownMins);
			float lastCountDownSecs = PlayerPrefs.GetFloat(GameEnums.LastCountDownSecs,countdownSecs);
			callButtonAnim(storeBtn.gameObject);
			Invoke("callStore",0.3f);
		}
		else if(Back_Btn.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) && !Play_Btn.gameObject.activeInHierarchy){
			BackBtnPressed();
		}
		else if(closeBtn.GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) && closeBtn.gameObject.activeInHierarchy){
		
			// All five popup parts fade to alpha 0 instantly (time 0). Only the last fade carries
			// the oncomplete callback, and onCompleteFadeIn uses it to reset the popup state.
			iTween.FadeTo(Play_Btn.gameObject, iTween.Hash("a", 0, "time", 0,"delay", 0, "easetype", iTween.EaseType.linear));
			iTween.FadeTo(PopUp.gameObject, iTween.Hash("a", 0, "time", 0,"delay", 0, "easetype", iTween.EaseType.linear));
			iTween.FadeTo(blackBg.gameObject, iTween.Hash("a", 0, "time", 0,"delay", 0, "easetype", iTween.EaseType.linear));
			iTween.FadeTo(targetUI.gameObject, iTween.Hash("a", 0, "time", 0,"delay", 0, "easetype", iTween.EaseType.linear));
			iTween.FadeTo(closeBtn.gameObject, iTween.Hash("a", 0, "time", 0,"delay", 0, "easetype", iTween.EaseType.linear,"oncomplete", "onCompleteFadeIn","oncompletetarget", this.gameObject));
		}
		else if(FreeMode_Btn_Menu.GetScreenRect().Contains(position) ){
			
			// An alpha above 0.4 marks free mode as available: it is 0.05 while locked and 0.5
			// after the countdown ends. Starting free mode stores the first-play flag and the
			// start time, then loads a level after 1 s.
			if(FreeMode_Btn_Menu.color.a > 0.4f)
			{
				PlayerPrefs.SetInt(GameEnums.IsFreeModePlayedFirstTime,1);
				PlayerPrefs.SetString(GameEnums.LastFreeModeTime,DateTime.Now.ToString());
				
				callButtonAnim(FreeMode_Btn_Menu.gameObject);
				Invoke("LoadFreemodeLevel",1f);
				print ("FreeMode_Btn_Menu");
			}
			else
			{
			// While locked, the notice popup is shown instead.
			ShowFreeModePopup();
			}
			
		}
		}
	
	IEnumerator showLevelPopUp(string levelName)
	{
		// The short wait gives isSwipe time to be set before the tap is accepted.
		yield return new WaitForSeconds(0.05f);
		if(isSwipe)
		{
			yield break;
		}
		// int.Parse throws if the collider name after "Level_" is not a number.
		int levelNum = int.Parse(levelName);
		
		GameEnums.SelectedLevel = levelNum;
		StartCoroutine("delayRewards",levelNum);
	}
	
	/// <summary>
	/// Grows the object by 0.025 in x and y with easeOutBack over 0.1 s, then scales it back to the
	/// stored scale after a 0.05 s delay.
	/// </summary>
	public void callButtonAnim(GameObject obj) {
	    scaleValue = obj.transform.localScale;
	    newScaleValue = scaleValue + new Vector3(0.025f, 0.025f, obj.transform.localScale.z);
	    iTween.ScaleTo(obj, iTween.Hash("scale", newScaleValue, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack));
	    iTween.ScaleTo(obj, iTween.Hash("scale", scaleValue, "time", 0.1f, "delay", 0.05f, "easetype", iTween.EaseType.linear));
	}
	
	public void ShowFreeModePopup()
	{
		// Fades in over 0.3 s; the Invoke below fades it out again 3 s later.
		iTween.FadeTo(freeModePopup, iTween.Hash("alpha", 1, "time", 0.3f,"delay", 0.01f, "easetype", iTween.EaseType.linear));
		
		
		Invoke("HideFreeModePopup",3f);
	}
	
	public void HideFreeModePopup()
	{
		iTween.FadeTo(freeModePopup, iTween.Hash("alpha", 0, "time", 0.3f,"delay", 0.01f, "easetype", iTween.EaseType.linear));
	}
	
	void callStore()
	{
		Application.LoadLevel("Store");
	}
	
	void CheckFreeModeButton()
    {
        // The whole elapsed time is compared. For example, 1h20m10s elapsed shows 1 hour, 39
        // minutes and 50 seconds remaining.
        if (timeSinceFreeModePlayed.TotalHours < 3 && PlayerPrefs.GetInt(GameEnums.IsFreeModePlayedFirstTime) == 1)
        {
            // The button locks only when less than 3 hours have passed and the first-play flag is
            // 1. Its alpha of 0.05 is below the 0.4 click threshold.
            freeModeCountDown.enabled = true;
			
			countDownHours = 2 - timeSinceFreeModePlayed.Hours;
			countdownMins = 59 - timeSinceFreeModePlayed.Minutes;
			// Counting from 60 means 10 elapsed seconds leaves 50. Update keeps decrementing until
			// the seconds reach 0 and then borrows a minute.
			countdownSecs = 60 - timeSinceFreeModePlayed.Seconds;
			FreeMode_Btn_Menu.color = new Color(FreeMode_Btn_Menu.color.r, FreeMode_Btn_Menu.color.g, FreeMode_Btn_Menu.color.b, 0.05f);
        }
        else
        {
            freeModeCountDown.enabled = false;
        }
    }
	
	void LoadFreemodeLevel()
	{
			// The integer Range excludes its maximum, so this picks 0 to 4. These map to levels 6,
			// 12, 18, 24 and 30, each loaded through the "Loading" scene with Loading.levelName
			// set.
			int randomlevel = UnityEngine.Random.Range(0,5);
			GameEnums.IsFreeMode = true;
			
		GameEnums.CurrentPage_State = GameEnums.PageStates.State_Ingame;
		if(randomlevel == 0)
		{	
			GameEnums.SelectedLevel = 6;
			GameEnums.CurrentLevelNo = 6;
			Loading.levelName = "Level6";
			Application.LoadLevel("Loading");
		}
		else if(randomlevel == 1)
		{
			GameEnums.SelectedLevel = 12;
			GameEnums.CurrentLevelNo = 12;
			Loading.levelName = "Level12";
			Application.LoadLevel("Loading");
		}
		else if(randomlevel == 2)
		{
			GameEnums.SelectedLevel = 18;
			GameEnums.CurrentLevelNo = 18;
			Loading.levelName = "Level18";
			Application.LoadLevel("Loading");
		}
		else if(randomlevel == 3)
		{
			GameEnums.SelectedLevel = 24;
			GameEnums.CurrentLevelNo = 24;
			Loading.levelName = "Level24";
			Application.LoadLevel("Loading");
		}
		else if(randomlevel == 4)
		{
			GameEnums.SelectedLevel = 30;
			GameEnums.CurrentLevelNo = 30;
			Loading.levelName = "Level30";
			Application.LoadLevel("Loading");
		}
	}
	
	void onCompleteFadeIn()
	{
		// Re-enables the camera mover that delayRewards turned off when the popup opened.
		GameObject.Find("Main Camera").GetComponent<CameraMoverHandler>().enabled = true;
		// Hiding these buttons is what marks the popup as closed for MovingControls and Update.
		Play_Btn.gameObject.SetActive(false);
		closeBtn.gameObject.SetActive(false);
		rewardsText.text = string.Empty;
		missionText.text = string.Empty;
		levelObjectivText.text = string.Empty;
		targetUI.GetComponent<GUITexture>().texture = null;
		// Restores the popup scale that MoveUIBase.CallStart starts from when the popup opens
		// again.
		PopUp.transform.localScale = new Vector3(-0.59f, -0.59f, 1f);
	}
	
	IEnumerator delayRewards(int index)
	{
		// Camera movement stays off while the popup is open.
		GameObject.Find("Main Camera").GetComponent<CameraMoverHandler>().enabled = false;
		yield return new WaitForSeconds(0.05f);
		
		selectedBtnGlow.transform.position = GameObject.Find("Level_" + index).transform.position;
		Play_Btn.gameObject.SetActive(true);
		closeBtn.gameObject.SetActive(true);
		// Non-bonus levels take their texture from the animal type stored by LoadAnimals. Bonus
		// levels use the table below, and every multiple of 6 up to 96 is listed in it.
		if(index%6 != 0)
		{
		targetUI.GetComponent<GUITexture>().texture = targetUIs[levelNoAndAnimalType[index-1]];
			// The inset is sized from the chosen texture's own width and height through
			// ScaleController.
			targetUI.pixelInset = ScaleController.scaledRect(0f, 0f, targetUIs[levelNoAndAnimalType[index-1]].width, targetUIs[levelNoAndAnimalType[index-1]].height);
		}
		else
		{
			int targetUIIndex = 0;
			if(index == 6 || index == 36 || index == 66 || index==96){
				targetUIIndex = 9;
			}else if(index == 12 || index == 42 || index == 72){
				targetUIIndex = 10;
			}else if(index == 18 || index == 48 || index == 78){
				targetUIIndex = 8;
			}else if(index == 24 || index == 54 || index == 84){
				targetUIIndex = 4;
			}else if(index == 30 || index == 60 || index == 90){
				targetUIIndex = 10;
			}
			targetUI.GetComponent<GUITexture>().texture = targetUIs[targetUIIndex];
			targetUI.pixelInset = ScaleController.scaledRect(0f, 0f, targetUIs[targetUIIndex].width, targetUIs[targetUIIndex].height);
		}
		
		// Starts the slide-in of all five popup parts; the texts are filled only after the 0.5 s
		// wait below.
		targetUI.GetComponent<MoveUIBase>().CallStart();
		blackBg.GetComponent<MoveUIBase>().CallStart();
		PopUp.GetComponent<MoveUIBase>().CallStart();
		Play_Btn.gameObject.GetComponent<MoveUIBase>().CallStart();
		closeBtn.GetComponent<MoveUIBase>().CallStart();
		
		yield return new WaitForSeconds(0.5f);
		
		// Both callers set SelectedLevel to index before starting this, so it works out to
		// TargetList*200 + index*100. For TargetList 5 at level 7 that is 1000 + 700 = 1700.
		rewardsText.text = Mathf.RoundToInt((GameEnums.TargetList[index - 1] * 200+ GameEnums.SelectedLevel * 100)).ToString();
		if(index%6 != 0)
		{
		int i=0;
		// Collects the animal columns with nonzero counts. Columns 0 and 2 with counts 2 and 1
		// give "Kill 2 African Elephant,1 Fox" followed by a line with the hit-type phrase. Text
		// is built only for one, two or three animals.
		while(i<10)
		{
			if(levelNoandAnimals[index-1,i] >0)
			{
				count.Add(i);
			}
			i++;
		}
		
		if(count.Count == 3){
			levelObjectivText.text = "Kill " +levelNoandAnimals[index-1,count[0]] + " " + animalNames[count[0]]+","
			+levelNoandAnimals[index-1,count[1]] + " " + animalNames[count[1]]+"\n"+levelNoandAnimals[index-1,count[2]] + " " + animalNames[count[2]]+"\n"+animalHitPos(GameEnums.requiredClassOfHits[index-1]);
		}
		else if (count.Count == 2){
			levelObjectivText.text = "Kill "+ levelNoandAnimals[index-1,count[0]] + " " + animalNames[count[0]]+","
			+levelNoandAnimals[index-1,count[1]] + " " + animalNames[count[1]]+"\n"+animalHitPos(GameEnums.requiredClassOfHits[index-1]);
		}
		else if (count.Count == 1){
			levelObjectivText.text = "Kill "+levelNoandAnimals[index-1,count[0]] + " " + animalNames[count[0]]+"\n"+animalHitPos(GameEnums.requiredClassOfHits[index-1]);
		}
		
		GameEnums.TargetTextForInGame = levelObjectivText.text;
		
		// Cleared so the next selection starts from an empty list.
		count.Clear();
		
		}
		if(index%6==0)
		{
			if(index == 6 || index == 36 || index == 66 || index==96){
				levelObjectivText.text = "Kill Bunchens Zebra as Many as You Can!!";//level 6
			}else if(index == 12 || index == 42 || index == 72){
				levelObjectivText.text = "Kill Maximum Eagles in One Minute!!";//level 12
			}else if(index == 18 || index == 48 || index == 78){
				levelObjectivText.text = "Hunt Down Maximum Wolves in Limited Time.";//level 18
			}else if(index == 24 || index == 54 || index == 84){
				levelObjectivText.text = "Kill as Many as Lioness You Can!!";//level 24
			}else if(index == 30 || index == 60 || index == 90){
				levelObjectivText.text = "Kill Maximum Eagles in One Minute!!";//level 30
			}
			
			print (levelObjectivText.text);
			GameEnums.TargetTextForInGame = levelObjectivText.text;
		}
		// Bonus levels set isBonusLevel to true; every other level resets it to false.
		if(index%6 == 0)
		{
			missionText.text = "BONUS LEVEL";
			GameEnums.isBonusLevel = true;
		}
		else if(index <= 100)
		{
			missionText.text = "MISSION OBJECTIVE";
			GameEnums.isBonusLevel = false;
		}
		else if(index > 100)
		{
			missionText.text = "COMING SOON...";
			GameEnums.isBonusLevel = false;
			levelObjectivText.text = string.Empty;
			rewardsText.text = string.Empty;
			
			selectedBtnGlow.transform.position = GameObject.Find("Level_" + index).transform.position;
		}
	
		
		
	}
	
	/// <summary>
	/// Splits a "head-body-leg" string into three counts and names each nonzero one; "2-0-1"
	/// returns "With HeadShot &amp; LegShot.". An all-zero string returns an empty string.
	/// </summary>
	string animalHitPos(string stringValue)
	{
		string[] animalHitPos;
		animalHitPos = stringValue.Split('-');
		int[] classOfHitsInNumbers;
		classOfHitsInNumbers = new int[3];
		
		for(int i=0;i<animalHitPos.Length;i++)
		{
			classOfHitsInNumbers[i] = int.Parse(animalHitPos[i]);
		}
		
		if(classOfHitsInNumbers[0] > 0 && classOfHitsInNumbers[1] == 0 && classOfHitsInNumbers[2] == 0){
			return "With HeadShot.";
		}else if(classOfHitsInNumbers[0] == 0 && classOfHitsInNumbers[1] > 0 && classOfHitsInNumbers[2] == 0){
			return "With BodyShot.";
		}else if(classOfHitsInNumbers[0] == 0 && classOfHitsInNumbers[1] == 0 && classOfHitsInNumbers[2] > 0){
			return "With LegShot.";
		}else if(classOfHitsInNumbers[0] > 0 && classOfHitsInNumbers[1] == 0 && classOfHitsInNumbers[2] > 0){
			return "With HeadShot & LegShot.";
		}else if(classOfHitsInNumbers[0] > 0 && classOfHitsInNumbers[1] > 0 && classOfHitsInNumbers[2] == 0){
			return "With HeadShot & BodyShot.";
		}else if(classOfHitsInNumbers[0] == 0 && classOfHitsInNumbers[1] > 0 && classOfHitsInNumbers[2] > 0){
			return "With BodyShot & LegShot.";
		}else if(classOfHitsInNumbers[0] > 0 && classOfHitsInNumbers[1] > 0 && classOfHitsInNumbers[2] > 0){
			return "With HeadShot,BodyShot & LegShot.";
		}
		
		return string.Empty;
	}
	
	
	/// <summary>
	/// Maps levels in groups of three to a gun texture: 1 to 3 use index 0, 4 to 6 use index 1, and
	/// so on up to 28 to 30 using index 9. Levels above 30 leave the texture unchanged.
	/// </summary>
	void FindReommendedGear(int i)
	{
		if(i <= 3)
		{
			reccomendedGun.texture = reccomendedGunTextures[0];
		}
		else if(i <= 6)
		{
			reccomendedGun.texture = reccomendedGunTextures[1];
		}
		else if(i <= 9)
		{
			reccomendedGun.texture = reccomendedGunTextures[2];
		}
		else if(i <= 12)
		{
			reccomendedGun.texture = reccomendedGunTextures[3];
		}
		else if(i <= 15)
		{
			reccomendedGun.texture = reccomendedGunTextures[4];
		}
		else if(i <= 18)
		{
			reccomendedGun.texture = reccomendedGunTextures[5];
		}
		else if(i <= 21)
		{
			reccomendedGun.texture = reccomendedGunTextures[6];
		}
		else if(i <= 24)
		{
			reccomendedGun.texture = reccomendedGunTextures[7];
		}
		else if(i <= 27)
		{
			reccomendedGun.texture = reccomendedGunTextures[8];
		}
		else if(i <= 30)
		{
			reccomendedGun.texture = reccomendedGunTextures[9];
		}
	}
	
	IEnumerator LoadInGame()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("UpgradePage");
		
	}
	
	/// <summary>
	/// Keeps each texture's width and height but passes origin 0,0 to ScaleController.scaledRect,
	/// which replaces the inset offset.
	/// </summary>
	void ResplutionIndependent(){
		foreach (GUITexture page in allPages)
		{
			page.pixelInset = ScaleController.scaledRect(0.0f, 0.0f, page.pixelInset.width ,page.pixelInset.height);			
		}
	}
	
	
	/// <summary>
	/// Yields once before loading, and sets the page state to menu before the scene changes.
	/// </summary>
	IEnumerator RequestToLoadLevel(){
		yield return new WaitForSeconds(0.0f);
		if(loadLevelName==null) {
			loadLevelName = "UpgradePage";
		}
		GameEnums.CurrentPage_State = GameEnums.PageStates.State_Menu;
		Application.LoadLevel(loadLevelName);
	}
}

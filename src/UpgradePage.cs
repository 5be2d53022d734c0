/*
 * Runs the gun upgrade screen. Start reads coins, achievements and unlock flags from PlayerPrefs,
 * and getPlayerPrefs then loads the dash-separated stat levels of the gun at the static
 * indexForGuns into substrings and prices its next upgrade. Update sends clicks to MovingControls,
 * which raycasts into the scene and routes Play, Purchase and Upgrade to LoadInGame, a delayed
 * BuyAGUN or setValuesInSubParent, and also checks the Back and Store GUITextures by screen
 * rectangle. PlayerPrefs keys use a one-based gun number, while guns, upgradeEffect and
 * UpgradeCamScript.selctIndx use zero-based indexes. GetDamageForGun turns the current level
 * number and the loaded star count into a damage value for the chosen gun.
 */
using UnityEngine;
using System.Collections;

public class UpgradePage : MonoBehaviour
{
	
	/// <summary>
	/// Scene handed to the Loading scene by RequestToLoadLevel, which falls back to UpgradePage
	/// when this is null.
	/// </summary>
	private string loadLevelName = string.Empty;

	#region Upgrade Variables
	
	/// <summary>
	/// Count of unlocked guns, read in Start and after each purchase. ShowGunToUnlock uses it as
	/// the zero-based index of the next gun to offer, so a value of 2 points at guns[2].
	/// </summary>
	private int UnlockedGuns = 1;
	private int UnlockedLevels = 1;
	
	public enum Pages
	{
		Menu, LevelSelection, Help1, Upgrade, Store, Settings
	}
	
	private GUITexture[] allPages;
	private GUITexture title;
	
	private GUITexture boardBg;
	private GUITexture mainBg;
	
	private GUITexture text;
	private GUITexture GunDetails;
	private GUIText Gun_Price;
	private GUIText Gun_Name;
	/// <summary>
	/// Shared statically and assigned in Start from the Gold_Text object, like moneyInTheBank from
	/// Coins_Text.
	/// </summary>
	public static GUIText goldInTheBank;
	public static GUIText moneyInTheBank = null;
	/// <summary>
	/// Cached coin balance. Charges subtract from this copy, write the result to PlayerPrefs and
	/// read it back, so it must match the stored value before a purchase or upgrade.
	/// </summary>
	private int moneyAvailable;
	
	/// <summary>
	/// Cost of raising each stat from its current level, indexed by that level from 0 to 3. The
	/// upgrade price sums one entry from each of the five tables plus 500 per gun index, so gun
	/// index 1 at level 0 costs 395+325+175+440+225+500 = 2060.
	/// </summary>
	private int[] zoomValue = {395,725,1285,1685};
	private int[] accuracyValue = {325,682,989,1254};
	private int[] damageValue = {175,250,395,450};
	private int[] rangeValue = {440,821,1521,2100};
	private int[] ammoValue = {225,351,498,651};
	
	
	/// <summary>
	/// Raw Sniper1 to Sniper10 strings from PlayerPrefs, with slot i holding gun i+1. Each is five
	/// integers joined by dashes in the order zoom, accuracy, damage, range, ammo.
	/// </summary>
	private string[] sniperString = new string[10];
	/// <summary>
	/// Parsed levels of the gun at indexForGuns. Every price, star and damage calculation reads
	/// these, so they describe whichever gun getPlayerPrefs loaded last.
	/// </summary>
	private int[] substrings = new int[5];
	private string[] stringOfNo = new string[5];

	public Texture[] gunDetailsTextures;
	
	/// <summary>
	/// Ammo and zoom granted at each star, indexed by star count minus one. setValuesInSubParent
	/// keeps the entry for the highest star lit.
	/// </summary>
	private int[] sniperAmmoValue = {2,3,4,7};
	private float[] sniperZoomValue = {0.5f,1.0f,1.5f,2.0f};
	
	public GameObject[] guns;
	/// <summary>
	/// Effect objects indexed by zero-based gun index, shown on a buy or upgrade and hidden 0.3
	/// seconds later by disableUpgradeEffect.
	/// </summary>
	public GameObject[] upgradeEffect = new GameObject[10];
	
	/// <summary>
	/// Zero-based gun the page is showing, set by GunProperties and ShowGunToUnlock and read by
	/// getPlayerPrefs and the price lookups. Because it is static, it keeps its value across scene
	/// loads.
	/// </summary>
	public static int indexForGuns;
	
	//UIElements
	
	GameObject coinSymbol;
	
	public GameObject Play_Btn;
	public GameObject Buy_Btn;
	public GameObject upgradeBtn;
	
	private GUITexture RemoveAds_Btn;
	private GUITexture Settings_Btn;
	private GUITexture Rateus_Btn;
	private GUITexture MG_Btn;
	private GUITexture Achievement_Btn;
	private GUITexture Leaderboard_Btn;
	private GUITexture Back_Btn;
	private GUITexture Store_Btn;
	private GUITexture cashLabel;

	GameObject buyBtn;
	GameObject zoomObj,accuracyObj,rangeObj,ammoObj,damageObj;

	int upgradeItemsTotalPrice;
	public AudioClip buttonSound;
	public GameObject bottomBar;
	private string achievements;
	public bool IsAchievementUnlocked;
	public  GameObject AchievementPopup;
	/// <summary>
	/// One 0 or 1 flag per achievement slot, parsed in Start and saved by RebuildAchievementString.
	/// The stored string must hold at most 20 dash-separated integers.
	/// </summary>
	private int[] achievementsIntArray = new int[20];
	bool energyReducedByOne;
	/// <summary>
	/// Set once Play starts LoadInGame, so further taps cannot start it again or take another unit
	/// of energy.
	/// </summary>
	bool loadingInGame;


	#endregion
	
	
	// Use this for initialization
	void Start ()
	{	
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.MENU_page, -1);
		}

		if (PlusButtonsAPIExample.mee) {
			PlusButtonsAPIExample.mee.ShoweButtons();
		}
		audiSrc = GetComponent<AudioSource> ();
		// Exposes this instance through the static upgradePageObj.
		upgradePageObj =this.GetComponent<UpgradePage>();
		moneyAvailable = PlayerPrefs.GetInt (GameEnums.moneyInTheBank);
		energyReducedByOne = false;
		
		Back_Btn = GameObject.Find("Back_Btn").GetComponent<GUITexture>();
		Store_Btn = GameObject.Find ("Store_Btn").GetComponent<GUITexture> ();
		cashLabel = GameObject.Find ("Cash").GetComponent<GUITexture> ();

		moneyInTheBank =  GameObject.Find("Coins_Text").GetComponent<GUIText>();
		// Font sizes scale with screen width, so 0.018 × 1280 rounds to 23.
		moneyInTheBank.fontSize = Mathf.RoundToInt (0.018f * Screen.width);
		moneyInTheBank.text = moneyAvailable.ToString ();
		Gun_Price = GameObject.Find ("Gun_Price").GetComponent<GUIText>();
		Gun_Price.fontSize = Mathf.RoundToInt (0.019f * Screen.width);
		
		GunDetails = GameObject.Find ("Gun_Properties").GetComponent<GUITexture>();
		coinSymbol = GameObject.Find ("Coins_Guns");

		// Every GUITexture under this object, all repositioned by ResplutionIndependent on the
		// next line.
		allPages = GetComponentsInChildren<GUITexture>();
		
		ResplutionIndependent();
		
		
		
        UnlockedGuns = PlayerPrefs.GetInt(GameEnums.unlockdGuns);
        UnlockedLevels = PlayerPrefs.GetInt(GameEnums.LevelsUnlocked);
		// The flags RebuildAchievementString saved, so each achievement is granted once and the
		// next save keeps the earlier ones.
		achievements = PlayerPrefs.GetString(GameEnums.achievements);
		// Each token must parse as an int, or int.Parse throws and Start stops here.
		string[] achievedFlags = achievements.Split('-');
		for (int i = 0; i < achievedFlags.Length; i++) {
			achievementsIntArray[i] = int.Parse(achievedFlags[i]);
		}
		
		goldInTheBank = GameObject.Find("Gold_Text").GetComponent<GUIText>();
        goldInTheBank.fontSize = Mathf.RoundToInt (0.018f * Screen.width);
        goldInTheBank.text = PlayerPrefs.GetInt(GameEnums.goldInTheBank).ToString();

		Gun_Price.text = GetgunPrize ();
		
		Gun_Price.gameObject.SetActive (false);
		coinSymbol.SetActive (false);
		Buy_Btn.gameObject.SetActive (false);
		cashLabel.gameObject.SetActive (false);
		// Only the first gun stays visible. The loop skips index 0, and guns must hold at least
		// ten entries.
		for (int i =1;i<10; i++) {
			guns[i].SetActive (false);
		}
		
		// The first gun is always marked unlocked, and the first achievement check in BuyAGUN
		// relies on this.
		PlayerPrefs.SetInt ("UnlockSniper1",1);
		
		// upgradeBtnDisplay1 is set once the first gun's upgrades are maxed, so its upgrade price
		// and button stay hidden.
		if (PlayerPrefs.GetInt ("upgradeBtnDisplay1") == 1) {
			Gun_Price.text = string.Empty;
			cashLabel.gameObject.SetActive (false);
			Gun_Price.gameObject.SetActive (false);
			upgradeBtn.gameObject.SetActive (false);
		} else {
			cashLabel.gameObject.SetActive (true);
			Gun_Price.gameObject.SetActive (true);
			upgradeBtn.gameObject.SetActive (true);
		}
		// Loads levels and the upgrade price for indexForGuns. Because that index is static, it
		// may still hold the gun from an earlier visit.
		getPlayerPrefs ();
		bottomBar.SetActive (true);
		Play_Btn.SetActive (true);

		EnergyBar.SharedInstance.initPlusBtn ();
		levelBar.levelBarObj.initLevelBars ();
		energyPopUp.sceneName = "UpgradePage";
	}
	
	/// <summary>
	/// Reloads the levels of the gun at indexForGuns, enables its five stat displays, refreshes the
	/// upgrade price and lights its stars. The GameEnums ammo and zoom values are reset to 0 first,
	/// and only setValuesInSubParent sets them again.
	/// </summary>
	public void getPlayerPrefs(){
		GameEnums.ammoValue = 0;
		GameEnums.zoomValue = 0;
		for (int i=1;i<11; i++) {
			sniperString[i-1] = PlayerPrefs.GetString("Sniper"+i);		
		}
		
		
		// Each stored string needs at least five dash-separated integers, or the parse below
		// fails.
		stringOfNo = sniperString[indexForGuns].Split('-');

		for (int j=0; j<5; j++) {
			substrings[j] = int.Parse(stringOfNo[j]);
		}

		zoomObj = guns [indexForGuns].transform.FindChild ("Zoom").gameObject;
		accuracyObj = guns [indexForGuns].transform.FindChild ("Accuracy").gameObject;
		damageObj = guns [indexForGuns].transform.FindChild ("Damage").gameObject;
		rangeObj = guns [indexForGuns].transform.FindChild ("Range").gameObject;
		ammoObj = guns [indexForGuns].transform.FindChild ("AMMO").gameObject;

		zoomObj.GetComponent<GunPropertiesScript> ().enabled = true;
		accuracyObj.GetComponent<GunPropertiesScript> ().enabled = true;
		damageObj.GetComponent<GunPropertiesScript> ().enabled = true;
		rangeObj.GetComponent<GunPropertiesScript> ().enabled = true;
		ammoObj.GetComponent<GunPropertiesScript> ().enabled = true;
		
		// A zoom level of 4 means fully upgraded, and the tables have only four entries, so
		// pricing stops there. For a locked gun, the purchase price text set earlier stays in
		// place.
		if (substrings[0]!= 4 && PlayerPrefs.GetInt ("UnlockSniper"+(indexForGuns+1)) == 1) {
			upgradeItemsTotalPrice = zoomValue[substrings[0]]+accuracyValue[substrings[1]]+damageValue[substrings[2]]+rangeValue[substrings[3]]+ammoValue[substrings[4]]+(indexForGuns*500); 
			Gun_Price.text = upgradeItemsTotalPrice.ToString();
		}
	
		// The star count comes from the zoom level alone and lights that many stars on all five
		// stats, so level 2 lights Star1 and Star2. Stars are only switched on, never off.
		for (int i = 0; i<substrings[0]; i++) {
			zoomObj.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
			accuracyObj.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
			damageObj.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
			rangeObj.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
			ammoObj.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
		}



	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// A left click or first touch goes to MovingControls, and Escape acts as the Back button.
		if (Input.GetMouseButtonDown(0)){
			MovingControls(Input.mousePosition);
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			BackBtnPressed();
		}
	}
	
	
	/// <summary>
	/// The half-second delay in LoadLevel gives the button animation time to play.
	/// </summary>
	private void BackBtnPressed(){
		callButtonAnim (Back_Btn.gameObject);
		StartCoroutine (LoadLevel ("LevelSelectionPage"));
	}

	AudioSource audiSrc;
	public AudioClip smallGunUpgradeSound;
	public AudioClip gunBuySound;
	public static UpgradePage upgradePageObj;

	GameObject SniperNo;

	GameObject zoom,accuracy,damage,range,ammo;
	
	/// <summary>
	/// Buys one upgrade step for the gun numbered GunIndex, counted from 1, and MovingControls
	/// passes selctIndx + 1. The price is taken from substrings, so getPlayerPrefs must have loaded
	/// the same gun.
	/// </summary>
	public void setValuesInSubParent(int GunIndex){
		
		audiSrc.PlayOneShot (smallGunUpgradeSound);
		GameEnums.ammoValue = 0;
		// GameObject.Find only sees active objects, so the object named Sniper plus this number
		// must be active.
		SniperNo = GameObject.Find ("Sniper"+GunIndex);
		zoom = SniperNo.transform.FindChild ("Zoom").gameObject;
		accuracy = SniperNo.transform.FindChild ("Accuracy").gameObject;
		damage = SniperNo.transform.FindChild ("Damage").gameObject;
		range = SniperNo.transform.FindChild ("Range").gameObject;
		ammo = SniperNo.transform.FindChild ("AMMO").gameObject;

		// With too few coins, the player goes to the Store scene and the upgrade page is recorded
		// as the previous page.
		if ((zoomValue[substrings[0]]+accuracyValue[substrings[1]]+damageValue[substrings[2]]+ammoValue[substrings[4]]+rangeValue[substrings[3]] + (indexForGuns * 500)) > PlayerPrefs.GetInt(GameEnums.moneyInTheBank)) {
			GameEnums.PreviousPage_State = GameEnums.PageStates.State_Upgrade;
			Application.LoadLevel("Store");
		} else {
			// Charges the cached balance and reads it back, keeping moneyAvailable equal to the
			// stored value.
			PlayerPrefs.SetInt(GameEnums.moneyInTheBank,moneyAvailable - (zoomValue[substrings[0]]+accuracyValue[substrings[1]]+damageValue[substrings[2]]+ammoValue[substrings[4]]+rangeValue[substrings[3]] + (indexForGuns *500)));
			moneyAvailable = PlayerPrefs.GetInt(GameEnums.moneyInTheBank);
			moneyInTheBank.text = moneyAvailable.ToString();
			// Keeps the zoom level at most 4. Once it reaches 4, the price tables are no longer
			// read.
			if(substrings[0] < 4){			
				substrings[0]++;						
				substrings[1]++;
				substrings[2]++;
				substrings[3]++;
			}
			
			// At level 4 the upgrade UI is hidden, and the upgradeBtnDisplay flag for this gun
			// number is saved so Start and GunProperties keep it hidden.
			if(substrings[0] != 4){
				upgradeItemsTotalPrice = zoomValue[substrings[0]]+accuracyValue[substrings[1]]+damageValue[substrings[2]]+rangeValue[substrings[3]]+ammoValue[substrings[4]] + (indexForGuns * 500); 
				Gun_Price.text = upgradeItemsTotalPrice.ToString();
			}
			else{
				Gun_Price.text = string.Empty;
				cashLabel.gameObject.SetActive (false);
				Gun_Price.gameObject.SetActive(false);
				upgradeBtn.gameObject.SetActive (false);
				PlayerPrefs.SetInt("upgradeBtnDisplay"+GunIndex, 1);

			}
			// The loop leaves the GameEnums values and the saved pair at the highest star. With
			// three stars, ammo is 4 and zoom is 1.5, saved as 4-1.5.
			for (int i = 0; i<substrings[0]; i++) {
				zoom.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
				accuracy.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
				damage.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
				range.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
				ammo.transform.FindChild("Stars").transform.FindChild("Star"+(i+1)).GetComponent<SpriteRenderer>().enabled = true;
				GameEnums.ammoValue = sniperAmmoValue[i];
				GameEnums.zoomValue = sniperZoomValue[i];
				PlayerPrefs.SetString("UpgradeValuesInSniper"+GunIndex, sniperAmmoValue[i] + "-" + sniperZoomValue[i]);
			}
			// disableUpgradeEffect hides this through selctIndx, which equals GunIndex - 1 when
			// the call comes from MovingControls.
			upgradeEffect[GunIndex-1].SetActive(true);
			guns[GunIndex-1].GetComponent<RotateMe>().upgradeEffect();

			// The achievement is only granted for the first rifle when it reaches maximum stars,
			// and only while achievement slot 9 is still 0.
			if (substrings[0] > 3 && achievementsIntArray[9] == 0) {
					if (GunIndex == 1){
						IsAchievementUnlocked = true;
					
						unlockedAchievementIndex = 9;
						ShowAchievementPopup();
						achievementsIntArray[9] = 1;
						RebuildAchievementString();
					}
			}
			
			// Saves the levels in the same dash-separated order that getPlayerPrefs parses.
			PlayerPrefs.SetString("Sniper"+GunIndex,substrings[0]+"-"+substrings[1]+"-"+substrings[2]+"-"+substrings[3]+"-"+substrings[4]);

			Invoke ("disableUpgradeEffect", 0.3f);
		}
	}
	
	/// <summary>
	/// Chooses the damage for gunIndex on the current level, working in bands of ten levels. In
	/// band n (levels 10n-9 to 10n), guns below index n-1 get 40, except in band 1. Gun n-1 is
	/// judged by its stars from the third level of the band, and every other case gets 100. Levels
	/// outside 1 to 100 return 0.
	/// </summary>
	public int GetDamageForGun(int gunIndex) {
		int enemyDamage = 0;
		if (GameEnums.CurrentLevelNo <= 10 && GameEnums.CurrentLevelNo > 0) {
			if (GameEnums.CurrentLevelNo >= 3 && gunIndex <= 0) { // for sniper 2
				if (substrings[0] > 0) {
					// Divides the level by the gun number times the zoom level in substrings, and
					// a small enough ratio means full damage. Level 9 with gun index 0 at one star
					// gives 9, which is above 4, so the result is 40.
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					print (value);
					if (value <= 4f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 11 && GameEnums.CurrentLevelNo <= 20) {
			if (gunIndex < 1) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 13 && gunIndex <= 1) { // for sniper 3
				if (substrings[0] > 0) {
					// The second band falls back to 75 instead of 40. Level 16 with gun index 1 at
					// two stars gives 16 / 4 = 4, within 6, so the result is 100.
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					print ("Val-"+value);
					if (value <= 6f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 75;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 21 && GameEnums.CurrentLevelNo <= 30) {
			if (gunIndex < 2) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 23 && gunIndex <= 2) { // for sniper 4
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 7f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 31 && GameEnums.CurrentLevelNo <= 40) {
			if (gunIndex < 3) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 33 && gunIndex <= 3) { // for sniper 5
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 8f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 41 && GameEnums.CurrentLevelNo <= 50) {
			if (gunIndex < 4) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 43 && gunIndex <= 4) { // for sniper 6
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 9f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 51 && GameEnums.CurrentLevelNo <= 60) {
			if (gunIndex < 5) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 53 && gunIndex <= 5) { // for sniper 7
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 10f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 61 && GameEnums.CurrentLevelNo <= 70) {
			if (gunIndex < 6) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 63 && gunIndex <= 6) { // for sniper 8
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 11f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 71 && GameEnums.CurrentLevelNo <= 80) {
			if (gunIndex < 7) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 73 && gunIndex <= 7) { // for sniper 9
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 12f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 81 && GameEnums.CurrentLevelNo <= 90) {
			if (gunIndex < 8) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 83 && gunIndex <= 8) { // for sniper 10
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 13f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		} else if (GameEnums.CurrentLevelNo >= 91 && GameEnums.CurrentLevelNo <= 100) {
			if (gunIndex < 9) {
				enemyDamage = 40;
			} else if (GameEnums.CurrentLevelNo >= 93 && gunIndex <= 9) { // for sniper 11
				if (substrings[0] > 0) {
					float value = GameEnums.CurrentLevelNo / ((gunIndex + 1) * substrings[0]);
					if (value <= 14f) {
						enemyDamage = 100;
					} else {
						enemyDamage = 40;
					}
				} else {
					enemyDamage = 40;
				}
			} else {
				enemyDamage = 100;
			}
		}
		return enemyDamage;
	}
	
	/// <summary>
	/// Shows the gun at the zero-based indexForGun and stores it in indexForGuns. A locked gun gets
	/// the purchase price and Buy button; an unlocked one gets Play and, unless maxed, the upgrade
	/// price.
	/// </summary>
	public void GunProperties(int indexForGun){
		indexForGuns = indexForGun;
		
		if (PlayerPrefs.GetInt("UnlockSniper"+(indexForGun+1)) != 1) {
			Gun_Price.text = GetgunPrize ();
			GunDetails.texture = gunDetailsTextures[indexForGuns];
			coinSymbol.SetActive (true);
			Gun_Price.gameObject.SetActive (true);
			Buy_Btn.gameObject.SetActive (true);
			cashLabel.gameObject.SetActive (true);
			Play_Btn.gameObject.SetActive(false);
		}else {
			GunDetails.texture = gunDetailsTextures[indexForGuns];
			coinSymbol.SetActive (false);
			Buy_Btn.gameObject.SetActive (false);
			Play_Btn.gameObject.SetActive(true);
		
		}
		// The Buy_Btn state set just above decides which branch runs.
		if (Buy_Btn.gameObject.activeInHierarchy == false) {
			if (PlayerPrefs.GetInt("upgradeBtnDisplay"+(indexForGun+1)) == 1) {
				upgradeBtn.gameObject.SetActive (false);
				cashLabel.gameObject.SetActive (false);
				Gun_Price.gameObject.SetActive(false);
				Gun_Price.text = string.Empty;
				
			} else {
				upgradeBtn.gameObject.SetActive (true);
				cashLabel.gameObject.SetActive (true);
				Gun_Price.gameObject.SetActive(true);		
				// upgradeItemsTotalPrice holds the price from the last getPlayerPrefs or
				// setValuesInSubParent call, so that call must have run for this gun for the text
				// to match.
				Gun_Price.text = upgradeItemsTotalPrice.ToString();
			}
		} else {
			upgradeBtn.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Raycasts from the click into the scene and acts on the collider name, then tests the Back
	/// and Store GUITextures by screen rectangle; both checks run on every click. The ray uses
	/// Input.mousePosition, not position.
	/// </summary>
	private void MovingControls (Vector2 position) {
		RaycastHit hit;
		Ray clickRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (clickRay, out hit)) {
			switch(hit.collider.name){
			case "Play":
				if (EnergyBar.count > 0) {
					// Stores the chosen gun as a one-based number, plus its damage, before the
					// scene changes.
					PlayerPrefs.SetInt(GameEnums.currentGunActive,UpgradeCamScript.selctIndx+1);
					GameEnums.damageForSelectedGun = GetDamageForGun(UpgradeCamScript.selctIndx);
					if (loadingInGame == false) {
						loadingInGame = true;
						StartCoroutine (LoadInGame ());

					}
				} else {
					// Show not enough energy pop up
					EnergyBar.SharedInstance.callEnergyPopUp();
					print ("not enough energy");
				}
				break;
			case "Purchase":
				// The purchase runs one second after the last tap through Invoke, so a double tap
				// buys once. The coin check happens now, and the charge happens later inside BuyAGUN.
				if(moneyAvailable >= GetgunPrize1()){
					CancelInvoke ("BuyAGUN");
					Invoke ("BuyAGUN",1f);
				}else{
					GameEnums.PreviousPage_State = GameEnums.PageStates.State_Upgrade;
					Application.LoadLevel("Store");
					print ("NotEnoughMoney");
				}
				break;
			case "Upgrade":
				// selctIndx is zero-based, while setValuesInSubParent expects the one-based gun
				// number.
				setValuesInSubParent (UpgradeCamScript.selctIndx +1);
				break;
			default:
				
				break;
				
				
				
			}
		}

		if(Back_Btn.GetScreenRect().Contains(position)){
			BackBtnPressed();
		}else if(Store_Btn.GetScreenRect().Contains(position)){
			GameEnums.PreviousPage_State = GameEnums.PageStates.State_Upgrade;
			callButtonAnim (Store_Btn.gameObject);
			// Delayed so the button animation plays before the Store scene loads.
			Invoke("callStore",0.3f);

		}
	}

	private void callStore(){
		Application.LoadLevel("Store");	
	}
	Vector3 scaleValue;
	Vector3 newScaleValue;
	
	/// <summary>
	/// Pops a button by growing it by 0.025 on x and y over 0.1 seconds. A second tween, starting
	/// after 0.05 seconds and overlapping the first, scales it back to the original size.
	/// </summary>
	public void callButtonAnim(GameObject obj){
		scaleValue = obj.transform.localScale;
		newScaleValue = scaleValue+new Vector3(0.025f,0.025f,obj.transform.localScale.z);
		iTween.ScaleTo (obj,iTween.Hash("scale",newScaleValue,"time",0.1f,"easetype",iTween.EaseType.easeOutBack));
		iTween.ScaleTo (obj,iTween.Hash("scale",scaleValue,"time",0.1f,"delay",0.05f,"easetype",iTween.EaseType.linear));
	}
	
	
	/// <summary>
	/// Shows only the gun at index UnlockedGuns, the one after the unlocked count, and selects it.
	/// The lines after the loop then show its price and Buy button, which the loop had hidden.
	/// </summary>
	public void ShowGunToUnlock(){
		for(int i=0;i<guns.Length;i++){
			
			if(i == UnlockedGuns){
				Gun_Price.text = GetgunPrize ();
				guns[i].SetActive(true);
				Gun_Price.gameObject.SetActive (false);
				coinSymbol.SetActive (false);
				Buy_Btn.gameObject.SetActive (false);
				cashLabel.gameObject.SetActive(false);
				indexForGuns = i;
			}
			else{
				guns[i].SetActive(false);
			}
		}
		Gun_Price.text =GetgunPrize ();
		
		coinSymbol.SetActive (true);
		Gun_Price.gameObject.SetActive (true);
		Buy_Btn.gameObject.SetActive (true);
		cashLabel.gameObject.SetActive(true);
		
	}
				
	/// <summary>
	/// Runs from Invoke after a Purchase tap. It unlocks gun selctIndx, saves its one-based number
	/// as the unlocked count, grants achievements, charges the price and refreshes the page. The
	/// price comes from indexForGuns, so it and selctIndx must name the same gun.
	/// </summary>
	private void BuyAGUN(){
		guns [UpgradeCamScript.selctIndx].GetComponent<RotateMe>().upgradeEffect();
		upgradeEffect[UpgradeCamScript.selctIndx].SetActive(true);
		
		PlayerPrefs.SetInt("UnlockSniper"+(UpgradeCamScript.selctIndx+1),1);
		
		PlayerPrefs.SetInt(GameEnums.unlockdGuns,UpgradeCamScript.selctIndx+1);

		// Start sets UnlockSniper1, so the first purchase made while slot 5 is 0 grants slot 5.
		// Slot 15 needs the fifth and sixth guns unlocked and is checked only once slot 5 is set.
		if (PlayerPrefs.GetInt ("UnlockSniper1")==1 && achievementsIntArray[5] == 0) {
			achievementsIntArray[5] = 1;
			unlockedAchievementIndex = 5;
			IsAchievementUnlocked = true;
			print ("InsideIf="+unlockedAchievementIndex);
			ShowAchievementPopup();
			RebuildAchievementString();
		}else if(PlayerPrefs.GetInt ("UnlockSniper5")==1 && PlayerPrefs.GetInt ("UnlockSniper6")==1 && achievementsIntArray[15] == 0){
			achievementsIntArray[15] = 1;
			unlockedAchievementIndex = 15;
			IsAchievementUnlocked = true;
			print ("InsideElse="+unlockedAchievementIndex);
			ShowAchievementPopup();
			RebuildAchievementString();
		}

		audiSrc.PlayOneShot (gunBuySound);
		PlayerPrefs.SetInt (GameEnums.moneyInTheBank,moneyAvailable - GetgunPrize1 ());
		
		UnlockedGuns = PlayerPrefs.GetInt(GameEnums.unlockdGuns);
		
		moneyAvailable = PlayerPrefs.GetInt (GameEnums.moneyInTheBank);
		moneyInTheBank.text = moneyAvailable.ToString ();
		
		coinSymbol.SetActive (false);
		Buy_Btn.gameObject.SetActive (false);
		// GunProperties switches the page to the Play state, then getPlayerPrefs loads the new
		// gun's levels and upgrade price.
		GunProperties (indexForGuns);
	
		getPlayerPrefs ();
		
		Invoke ("disableUpgradeEffect",0.3f);
	}
	
	void disableUpgradeEffect(){
		upgradeEffect[UpgradeCamScript.selctIndx].SetActive(false);
	}
	
	/// <summary>
	/// Moves each GUITexture's inset origin to 0,0 and passes its width and height through
	/// ScaleController.scaledRect.
	/// </summary>
	private void ResplutionIndependent(){
		foreach(GUITexture item in allPages){
			item.pixelInset = ScaleController.scaledRect(0, 0, item.pixelInset.width,item.pixelInset.height);		
		}	
	}
	
	IEnumerator LoadLevel(string levelName){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel(levelName);
	}

	/// <summary>
	/// Waits one second, then opens the Loading scene with Loading.levelName set to the target
	/// scene.
	/// </summary>
	IEnumerator RequestToLoadLevel(){
		yield return new WaitForSeconds (1.0f);
		if (loadLevelName == null) {
			loadLevelName = "UpgradePage";	
		}
		Loading.levelName = loadLevelName;
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// Display prices by gun index. GetgunPrize1 holds the same amounts as integers, so the two
	/// must be changed together. Index 0 and unknown indexes have no price.
	/// </summary>
	private string GetgunPrize(){
		string guntemp = string.Empty;
		
        switch (indexForGuns) {
		
		case 0:
				guntemp = string.Empty;
				break;
			case 1:
				guntemp = "5,100";
				break;
			case 2:
				guntemp = "7,900";
				break;
			case 3:
				guntemp = "12,300";
				break;
			case 4:
				guntemp = "25,800";
				break;
			case 5:
				guntemp = "45,600";
				break;
			case 6:
				guntemp = "51,000";
				break;
			case 7:
				guntemp = "96,000";
				break;
			case 8:
				// Digits are grouped as written, matching 127500 in GetgunPrize1.
				guntemp = "1,27,500";
				break;
			case 9:
				guntemp = "1,95,000";
				break;
			default:
				guntemp = string.Empty;
				break;
		}
		
		return guntemp;
	}
	
	/// <summary>
	/// Coin price checked on a Purchase tap and charged by BuyAGUN. Gun index 0 and unknown indexes
	/// cost 0.
	/// </summary>
	private int GetgunPrize1(){
		int guntemp = 0;
		
		switch (indexForGuns) {
			
		case 0:
			guntemp = 0;
			break;
		case 1:
			guntemp = 5100;
			break;
		case 2:
			guntemp = 7900;
			break;
		case 3:
			guntemp = 12300;
			break;
		case 4:
			guntemp = 25800;
			break;
		case 5:
			guntemp = 45600;
			break;
		case 6:
			guntemp = 51000;
			break;
		case 7:
			guntemp = 96000;
			break;
		case 8:
			guntemp = 127500;
			break;
		case 9:
			guntemp = 195000;
			break;
		default:
			guntemp = 0;
			break;
		}
		
		return guntemp;
	}

	/// <summary>
	/// Takes one energy unit at once, waits a second, and records the start time on EnergyBar. It
	/// then opens the Loading scene with Level plus the selected level number, such as Level12.
	/// </summary>
	public IEnumerator LoadInGame(){
		EnergyBar.SharedInstance.EnergyReduceByOne ();

		yield return new WaitForSeconds (1f);
		EnergyBar.SharedInstance.gameStartTime = System.DateTime.Now;
		if (GameEnums.isBonusLevel || GameEnums.IsFreeMode) {
			GameEnums.CurrentPage_State = GameEnums.PageStates.State_Ingame;
		}
		Loading.levelName = "Level" +GameEnums.SelectedLevel;
		Application.LoadLevel ("Loading");
	}
	
	/// <summary>
	/// Joins all 20 flags with dashes, such as 1-0-0 and so on, and saves them in the format Start
	/// splits back into the array.
	/// </summary>
	private void RebuildAchievementString () {
		achievements = string.Empty;
		for (int i = 0; i < achievementsIntArray.Length; i++) {
			achievements = achievements + achievementsIntArray[i];
			if (i < achievementsIntArray.Length -1 ) {
				achievements = achievements + "-";
			}
		}
		PlayerPrefs.SetString(GameEnums.achievements,achievements);
	}
	
	/// <summary>
	/// Callers set unlockedAchievementIndex first, and the popup receives that slot number.
	/// </summary>
	public void ShowAchievementPopup(){
		AchievementPopup.GetComponent<AchievementUnlocked>().ShowPopup(unlockedAchievementIndex);
	}
	/// <summary>
	/// Last granted achievement slot, -1 until one is granted on this page.
	/// </summary>
	public int unlockedAchievementIndex = -1;
}

/*
 * Drives the upgrade-screen camera through an intro, tap and skip buttons, and moving to the
 * selected gun. Start jumps straight to the gun view when PlayerPrefs records the intro as shown.
 * The skip button and playGunAnimatiom reach delaySkipAll, which saves that flag and calls
 * skipAllAnimations. Once showGunEffect sets selectOtherGun, Update eases the camera toward the
 * gunPos entry at SwipeManager's selectedIndex.
 */
using UnityEngine;

public class UpgradeCamScript : MonoBehaviour {

	public GameObject welcomePage, gunEffect, allPages;   
	public GUITexture tapButton;
	public GameObject[] gunPos = new GameObject[10];
	public GameObject [] guns = new GameObject[10];
	public GUITexture skipBtn;

	Animator animator;
	bool selectOtherGun;
	int previousIndex = -1;
	
	
	public static UpgradeCamScript upgradeCamObj;
	public static int selctIndx;
	AudioSource audiSrc;
	public AudioClip GunChangeSound;
	public GameObject slider;
	public GameObject play_Btn;
	public GameObject EnergyBarAnim;
	Vector3 scaleValue, newScaleValue;

	void Start(){
		upgradeCamObj = GetComponent<UpgradeCamScript>();
		animator = GetComponent<Animator>();
		if(PlayerPrefs.GetInt(GameEnums.IsShownUpgradeAnims) == 1)
		{
			// audiSrc is not yet assigned here, which is why skipAllAnimations looks the
			// AudioSource up itself.
			skipAllAnimations(0);
		}
			
		audiSrc = GetComponent<AudioSource>();
	}


	void ShowEnergyBarAnim(){
		EnergyBarAnim.SetActive(true);
	}
	
	void playGunAnimatiom(){
			animator.SetInteger("state_anim", 1);
			Invoke("delaySkipAll", 0.5f);
	}
	
	void showGunEffect(){
		allPages.SetActive(true);
		GetComponent<Animator>().enabled = false;
		selectOtherGun = true;
		Invoke("ShowEnergyBarAnim", 2f);
	}
	void Update(){
			if(selectOtherGun){
				// A factor of deltaTime * 8 closes about 8/60 of the remaining gap per frame at 60
				// fps, easing in without exactly arriving.
				transform.position = Vector3.Lerp(transform.position, gunPos[SwipeManager.SharedInstance.selectedIndex].transform.position, Time.deltaTime * 8f);
				transform.rotation = Quaternion.Lerp(transform.rotation, gunPos[SwipeManager.SharedInstance.selectedIndex].transform.rotation, Time.deltaTime * 8f);
			}
			if(Input.GetMouseButtonDown(0)){
				onButtonPress(Input.mousePosition);
			}

	}
	
	void HelpSetup(){
		play_Btn.layer = 25;
		slider.SetActive(false);
	}
	
	void onButtonPress(Vector3 pos)
	{
		if(tapButton.GetScreenRect().Contains(pos) && skipBtn.gameObject.activeInHierarchy)
		{
			callButtonAnim(tapButton.gameObject);
		}
		if(skipBtn.GetScreenRect().Contains(pos) && skipBtn.gameObject.activeInHierarchy)
		{
			callButtonAnim(skipBtn.gameObject);
			Invoke("delaySkipAll", 0.5f);
		}
	}
	
	public void callButtonAnim(GameObject obj)
	{
		scaleValue = obj.transform.localScale;
		// Grows by 0.025 in x and y; the second tween, delayed 0.05 s, scales back to the stored
		// size.
		newScaleValue = scaleValue + new Vector3(0.025f, 0.025f, 0);
		iTween.ScaleTo(obj, iTween.Hash("scale", newScaleValue,"time", 0.1f,"easetype", iTween.EaseType.easeOutBack));		
		iTween.ScaleTo(obj, iTween.Hash("scale", scaleValue,"time", 0.1f,"delay", 0.05f,"easetype", iTween.EaseType.linear));		
	}
	
	void delaySkipAll(){
		
		PlayerPrefs.SetInt(GameEnums.IsShownUpgradeAnims, 1);
		skipAllAnimations(0);
	}
	
	
	public void skipAllAnimations(int index){
		if(!audiSrc){
			audiSrc = GetComponent<AudioSource>();
		}
		audiSrc.PlayOneShot(GunChangeSound);
		
		// The sound still plays when index repeats the previous one; only the setup below is
		// skipped.
		if(previousIndex == index) {
			return;
		}
		welcomePage.SetActive(false);
		skipBtn.gameObject.SetActive(false);
		
		GetComponent<BlurEffect>().enabled = true;
		gunEffect.SetActive(true);
		guns[index].SetActive(true);
		guns[index].GetComponent<Animator>().enabled = true;
		animator.SetInteger("state_anim", 2);
		
		// previousIndex is used as an array index here, so an earlier call must already have
		// stored a valid index.
		if(allPages.activeSelf){
			guns[previousIndex].SetActive(false);
			UpgradePage.upgradePageObj.GunProperties(index);
			UpgradePage.upgradePageObj.getPlayerPrefs();
        }
		
		gunEffect.transform.parent = gunPos[index].transform;
		gunEffect.transform.localPosition = new Vector3(1.266875f, -12.7f, 20.97097f);
		
		previousIndex = index;
		
	}

}

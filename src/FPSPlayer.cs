/*
 * Handles the player's health, pain feedback, death, zoom state, crosshair visibility and
 * use/pickup interaction. Start caches the crosshair and main camera, resets the time scale, sets
 * layer collision rules and fades the level in. Update handles the pause and bullet-time keys and
 * turns the Ironsights zoom mode into zoomDelay, which FixedUpdate then uses to decide whether a
 * zoom key press or release changes zoomed. FixedUpdate also hides or shows the crosshair, handles
 * restart, and raycasts from the main camera to choose a pickup reticle and send use messages.
 * ApplyDamage and HealPlayer change hitPoints, and ApplyDamage calls Die once they fall below 1.
 */
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public AudioClip zoomSound;
	public float hitPoints = 100;
	public static FPSPlayer FPSPlayerComponent;
	public WeaponBehavior WeaponBehaviorComponent;
	public float maximumHitPoints = 100;
	private float gotHitTimer = -1;
	[HideInInspector] public GameObject[] children;
	[HideInInspector] public GameObject weaponCameraObj;
	[HideInInspector] public GameObject weaponObj;
	[HideInInspector] public GameObject painFadeObj;
	[HideInInspector] public GameObject levelLoadFadeObj;
	public Texture healthBar;
	public Texture healthbarBack;
	public Texture surroundBar;
	public Texture heart;
	public float x1;
	public float x2;
	[HideInInspector] public GameObject helpGuiObj;
	[HideInInspector] public GameObject helpGuiObjInstance;
	[HideInInspector] public GameObject PickUpGuiObj;
	[HideInInspector] public GameObject PickUpGuiObjGuiObjInstance;
	[HideInInspector] public GUITexture Crosshair;
	[HideInInspector] private AudioSource[] aSources;
	private Transform mainCamTransform;
	/*Timescale & Bullettime*/
	private float pausedTime;
	[HideInInspector] public bool bulletTimeActive = false;
	public Color PainColor = new Color(0.75f,0,0,0.5f);
	public float painScreenKickAmt = 0.016f;
	public float bulletTimeSpeed = 0.35f;
	//ZOOM
	private bool zoomBtnState = true;
	private float zoomStart = -2;
	private float zoomDelay = 0.4f;
	private float zoomStopTime;
	[HideInInspector] public bool zoomed = false;
	private bool zoomStartState = false;
	private float zoomEnd;
	private bool zoomEndState = false;
	
	//Crosshair
	public bool crosshairEnabled = true;
	private bool crosshairVisibleState = true;
	private bool crosshairTextureState;
	public Texture2D aimingReticle;
	public Texture2D pickupReticle;
	public Texture2D swapReticle;
	public Texture2D noPickupReticle;
	public bool useSwapReticle = true;
	private Texture2D pickupTex;
	private Color pickupReticleColor = Color.white;
	private Color reticleColor = Color.white;
	[HideInInspector] public LayerMask rayMask;
	private bool pickUpBtnState = true;
	[HideInInspector] public bool restarting = false;


	//sounds
	public AudioClip painLittle;
	public AudioClip painBig;
	public AudioClip painDrown;
	public AudioClip gasp;
	public AudioClip catchBreath;
	public AudioClip die;
	public AudioClip dieDrown;
	public AudioClip jumpfx;
	public AudioClip enterBulletTimeFx;
	public AudioClip exitBulletTimeFx;

	//Controls
	public bool useAxisInput = false;
	public KeyCode moveForward;
	public KeyCode moveBack;
	public KeyCode strafeLeft;
	public KeyCode strafeRight;
	public KeyCode jump;
	public KeyCode crouch;
	public KeyCode sprint;

	//weapon controls
	public KeyCode fire;
	public KeyCode zoom;
	public KeyCode reload;
	public KeyCode fireMode;
	public KeyCode holsterWeapon;
	public KeyCode selectNextWeapon;
	public KeyCode selectPreviousWeapon;
	public KeyCode selectWeapon1;
	public KeyCode selectWeapon2;
	public KeyCode selectWeapon3;
	public KeyCode selectWeapon4;
	public KeyCode selectWeapon5;
	public KeyCode selectWeapon6;
	public KeyCode selectWeapon7;
	public KeyCode selectWeapon8;
	public KeyCode selectWeapon9;
	public KeyCode selectWeapon10;
	public KeyCode dropWeapon;
	
	//use and functions
	public KeyCode use;
	public KeyCode moveObject;
	public KeyCode throwObject;
	//Bullet/playertimescale
	public KeyCode enterBulletTime;
	public KeyCode showHelp;
	//Debug key to reset all spawnpoints and level
	public KeyCode restartScene;
	public KeyCode pauseGame;
	public KeyCode exitGame;
//FUNCTIONS

	void Start ()
	{
		// Static handle to this player so other scripts can reach it without a lookup; a second
		// FPSPlayer would overwrite it.
		FPSPlayerComponent = GetComponent<FPSPlayer>();
		// Requires a scene object named exactly "CrossHair" with a GUITexture; without one, Start
		// throws here.
		Crosshair = GameObject.Find("CrossHair").GetComponent<GUITexture>();
		SetToScaleController(Crosshair);
		mainCamTransform = Camera.main.transform;
	
		// Undoes any pause (timeScale 0) or slowed time carried over, so every spawn starts at
		// normal speed.
		Time.timeScale = 1;

		// No Collisions Beween These Layers
		Physics.IgnoreLayerCollision(11,12); //Player and WeaponCamera
		Physics.IgnoreLayerCollision(12,12); //WeaponCamera and WeaponCamera
		Physics.IgnoreLayerCollision(11,9); //Player and Weapon
		Physics.IgnoreLayerCollision(9,13); //Weapon and FX
		Physics.IgnoreLayerCollision(8,13); //Enemy and FX
		Physics.IgnoreLayerCollision(8,12); //Enemy and WeaponCamera
		Physics.IgnoreLayerCollision(8,11); //Enemy and Player
		Physics.IgnoreLayerCollision(8,10); //Enemy and Gibs
		Physics.IgnoreLayerCollision(8,9); //Enemy and Weapon

		//Shown When Player is Respawned
		GameObject levelLoadFadeClone = Instantiate(levelLoadFadeObj);
		levelLoadFadeClone.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2.0f, true);

		// Only alphas are set here; the aiming reticle is at a quarter opacity, or invisible when
		// crosshairEnabled is off.
		pickupReticleColor.a = 0.5f;
		if (crosshairEnabled) {
			reticleColor.a = 0.25f;
		} else {
			reticleColor.a = 0;
		}
	}
	
	void Update ()
	{
		Ironsights iScriptComponent = GetComponent<Ironsights>();
		AudioSource[] bulletTimeSounds = GetComponents<AudioSource>();
		// Needs at least one AudioSource on this object; the first one plays the bullet-time
		// clips.
		AudioSource bulletTimeSound = bulletTimeSounds[0];

		//pause game menu
		if (Input.GetKeyDown(pauseGame)) {
			// Pausing only sets timeScale to 0; nothing in this class resumes it except Start and
			// the restart key.
			Time.timeScale = 0;
		}
		//Bullet Time
		if (Input.GetKeyDown(enterBulletTime))
		{
			// Each press flips bulletTimeActive and plays the matching enter or exit clip; this
			// method does not change Time.timeScale itself.
			if (!bulletTimeActive)
			{
				bulletTimeSound.clip = enterBulletTimeFx;
				bulletTimeSound.PlayOneShot(bulletTimeSound.clip, 1);
				bulletTimeActive = true;
			} else {
				bulletTimeSound.clip = exitBulletTimeFx;
				bulletTimeSound.PlayOneShot(bulletTimeSound.clip, 1);
				bulletTimeActive = false;
			}
		}
		
		// Ties the bullet-time source's pitch to game speed, so at a timeScale of 0.35 its sounds
		// play at 0.35 pitch.
		bulletTimeSound.pitch = Time.timeScale;
		

		// zoomDelay is how long the zoom key must be held before releasing it unzooms: 0.4 s for
		// both, 0 for hold (any release unzooms), 999 for toggle (release never unzooms).
		switch (iScriptComponent.zoomMode) {
			case Ironsights.zoomType.both: zoomDelay = 0.4f;break;
			case Ironsights.zoomType.hold: zoomDelay = 0.0f;break;
			case Ironsights.zoomType.toggle: zoomDelay = 999.0f;break;
		}
	}
	
	void FixedUpdate ()
	{
		Ironsights iScriptComponent = GetComponent<Ironsights>();
		FPSRigidBodyWalker walkerScriptComponent = GetComponent<FPSRigidBodyWalker>();

		//get data from weaponBeviour
		PlayerWeapons PWScriptComponent = weaponObj.GetComponent<PlayerWeapons>();
		// Fetched every physics step so the checks below always use the currently selected weapon.
		WeaponBehaviorComponent = PWScriptComponent.weaponOrder[PWScriptComponent.currentWeapon].GetComponent<WeaponBehavior>();
		
		//Restarts the level and resets all inputs/animations to defaults
		if (Input.GetKey (restartScene) && !restarting)
		{
			Time.timeScale = 1;
			GameObject levelLoadFadeClone = Instantiate(levelLoadFadeObj);
			levelLoadFadeClone.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2.0f, false);
			restarting = true;
			// Turns off every MonoBehaviour under each object in children so that no input or
			// animation runs during the fade.
			foreach (GameObject go in children) {

				MonoBehaviour[] allMB = go.GetComponentsInChildren<MonoBehaviour>();
				foreach(MonoBehaviour m in allMB) {
					MonoBehaviour MBScript = m;
					if (MBScript) {
						MBScript.enabled = false;
					}
				}

			}
		}
		
		//ZOOM
		if (Input.GetKey(zoom) && WeaponBehaviorComponent.canZoom)
		{
			// Holding zoom while climbing with the gun lowered is treated like a release.
			if ((!walkerScriptComponent.climbing || !walkerScriptComponent.lowerGunForClimb)) {
				// zoomStartState makes this run once per press, not on every step the key stays
				// down.
				if (!zoomStartState) {
					zoomStart = Time.time;
					zoomStartState = true;
					zoomEndState = false;
					// zoomEnd comes from an earlier release, so zoomEnd - zoomStart is negative or
					// zero and any press with zoomDelay above 0 flips zoomed.
					if ((zoomEnd - zoomStart) < (zoomDelay * Time.timeScale))
					{
						if (!zoomed)
						{	
							AudioSource.PlayClipAtPoint(zoomSound, transform.position);
							if (!GameEnums.alertAll) {
								SoundHandlerMainCamera.SharedInstance.PlayAfterZoomBgSound();
							}
							zoomed = true;
						} else {
							if (!GameEnums.alertAll) {
								SoundHandlerMainCamera.SharedInstance.PlayMainBgSound();
							}
							zoomed = false;
						}
					}
				}
			} else
			{
				if (!zoomEndState) {
					zoomEnd = Time.time;
					zoomEndState = true;
					zoomStartState = false;

					// Worked case with zoomDelay 0.4 at timeScale 1: press at 10.0, release at
					// 10.2 keeps zoom on (a tap toggles), release at 10.6 turns it off (a hold).
					// In bullet time at 0.35 the threshold shrinks to 0.14.
					if ((zoomEnd - zoomStart) > (zoomDelay * Time.timeScale))
					{
						zoomed = false;
					}
				}
			}
		} else
		{
				// Same release handling as when climbing with the gun lowered; zoomEndState limits
				// it to the first step after release.
				if (!zoomEndState) {
					zoomEnd = Time.time;
					zoomEndState = true;
					zoomStartState = false;
					
					if ((zoomEnd - zoomStart) > (zoomDelay * Time.timeScale))
					{
						zoomed = false;
					}
				}
		}
		
		//stop zoom if reloading - this requires an end time for zoom state so that when go in and out of zoom
		// state we know the time between the first via.
		
		if (zoomed) {
			zoomBtnState = false;

		} else {
			// Records the moment zoom ends, once per zoom, so the crosshair can wait 0.2 s before
			// coming back.
			if (!zoomBtnState) {
					zoomStopTime = Time.time;
					zoomBtnState = true;
			}
		}
		
		// Melee weapons with a swing delay and the unarmed state keep their crosshair while
		// reloading or zoomed.
		if (iScriptComponent.reloading || zoomed){
			if (WeaponBehaviorComponent.meleeSwingDelay == 0 && !WeaponBehaviorComponent.unarmed){
				if (crosshairVisibleState) {
					Crosshair.enabled = false;
					crosshairVisibleState = false;
				}
			}
		} else {
			// The crosshair returns only once any partial reload has had its full reloadLastTime,
			// or right away when the weapon reloads a whole clip at once.
			if ((WeaponBehaviorComponent.bulletsPerClip != WeaponBehaviorComponent.bulletsToReload
			    && WeaponBehaviorComponent.reloadLastStartTime + WeaponBehaviorComponent.reloadLastTime < Time.time)
				|| WeaponBehaviorComponent.bulletsPerClip == WeaponBehaviorComponent.bulletsToReload) 
			{
				if(!crosshairVisibleState && (zoomStopTime + 0.2f < Time.time)) {
					Crosshair.enabled = true;
					crosshairVisibleState = true;
				}
			}
		}
		
		// This alpha follows the weapon's showAimingCrosshair flag on every step, even when
		// crosshairEnabled was off at Start.
		if (WeaponBehaviorComponent.showAimingCrosshair)
		{
			reticleColor.a = 0.25f;
		} else 
		{
			reticleColor.a = 0.0f;
		}

		// The pickup raycast runs only when not reloading, not on a last reload, not switching
		// weapons, not sprinting forward, and at least 0.4 s after sprinting stopped.
		if (!iScriptComponent.reloading)
		{
			if (!WeaponBehaviorComponent.lastReload)
			{
				if (!PWScriptComponent.switching)
				{
					if (!walkerScriptComponent.canRun || walkerScriptComponent.inputY == 0)
					{
						if((walkerScriptComponent.sprintStopTime + 0.4f) < Time.time)
						{
							// As long as 5 + playerHeightMod * 0.25 is positive, the ray direction
							// reduces to the camera's forward; its length is 2 + playerHeightMod,
							// so 2 units at a height mod of 0.
							RaycastHit rayHit;
							//create reticle and text for pickups
							if (Physics.Raycast(mainCamTransform.position, ((mainCamTransform.position + mainCamTransform.forward * (5 + (walkerScriptComponent.playerHeightMod * 0.25f))) - mainCamTransform.position).normalized, out rayHit, (2 + walkerScriptComponent.playerHeightMod), rayMask)) {
						
								// Only colliders tagged "Usable" get a pickup reticle; any other
								// hit clears it.
								if (rayHit.collider.gameObject.tag == "Usable") {
									//Pickup Input function
									if(pickUpBtnState && Input.GetKey(use) == true){
										// Both messages go up the hit's hierarchy without
										// requiring a receiver, so pickups answer PickUpItem and
										// traps such as MonsterItemTrap answer ActivateObject.
										rayHit.collider.SendMessageUpwards("PickUpItem", SendMessageOptions.DontRequireReceiver);
										rayHit.collider.SendMessageUpwards("ActivateObject", SendMessageOptions.DontRequireReceiver);
										pickUpBtnState = false;
										walkerScriptComponent.cancelSprint = true;
									}
							
									// Once pickUpBtnState is false, neither the use messages nor
									// the texture choice below run.
									if (pickUpBtnState) {
										if (rayHit.collider.gameObject.GetComponent<WeaponPickup>()) {
											WeaponBehavior weaponPickupBehavior = PWScriptComponent.weaponOrder[rayHit.collider.gameObject.GetComponent<WeaponPickup>().weaponNumber].GetComponent<WeaponBehavior>();
											WeaponPickup weaponPickup = rayHit.collider.gameObject.GetComponent<WeaponPickup>();
											// With a full inventory and a weapon that counts
											// toward the total, a weapon the player lacks that
											// would not duplicate on drop shows the swap reticle
											// (or the pickup reticle if swapping is off);
											// otherwise the no-pickup reticle shows unless the
											// pickup is removed on use.
											if (PWScriptComponent.totalWeapons == PWScriptComponent.maxWeapons && weaponPickupBehavior.addsToTotalWeaps) {
												if (!weaponPickupBehavior.haveWeapon && !weaponPickupBehavior.dropWillDupe) {
													if(!useSwapReticle) {
														if(weaponPickup.weaponPickupReticle) {
															pickupTex = weaponPickup.weaponPickupReticle;
														} else {
															pickupTex = pickupReticle;
														}
													} else {
														pickupTex = swapReticle;
													}
												} else {
													if(!weaponPickup.removeOnUse) {
														pickupTex = noPickupReticle;
													} else if (weaponPickup.weaponPickupReticle) {
														pickupTex =  weaponPickup.weaponPickupReticle;
													} else {
														pickupTex = pickupReticle;
													}
												}
											} else {
												// Reads as (lacks weapon and no duplicate) or
												// removeOnUse: either one allows the normal pickup
												// reticle.
												if (!weaponPickupBehavior.haveWeapon && !weaponPickupBehavior.dropWillDupe || weaponPickup.removeOnUse) {
													if(weaponPickup.weaponPickupReticle) {
   													 	pickupTex = weaponPickup.weaponPickupReticle;
   													} else {
   														pickupTex = pickupReticle;
   													}
												} else {
													pickupTex = noPickupReticle;
												}
											}
											
										} else if (rayHit.collider.gameObject.GetComponent<HealthPickup>()) {
											// Health and ammo pickups use their own reticle if one
											// is set, else the default pickup reticle.
											HealthPickup healthPickup = rayHit.collider.gameObject.GetComponent<HealthPickup>();
											if(healthPickup.healthPickupReticle) {
   												pickupTex = healthPickup.healthPickupReticle;
   											} else {
   												pickupTex = pickupReticle;
   											}
										} else if (rayHit.collider.gameObject.GetComponent<AmmoPickup>()) {
											AmmoPickup ammoPickup = rayHit.collider.gameObject.GetComponent<AmmoPickup>();
											if(ammoPickup.ammoPickupReticle) {
   												pickupTex = ammoPickup.ammoPickupReticle;
   											} else {
   												pickupTex = pickupReticle;
   											}
										} else {
											pickupTex = pickupReticle;
										}
									}
									// false here marks the pickup reticle as showing.
									UpdateReticle(false);
								} else  {
									if (crosshairTextureState)
									{
										UpdateReticle(true);
									}
								}
							} else {
								if (crosshairTextureState)
								{
									UpdateReticle(true);
								}
							}
							// Returning skips the reset below, so the pickup reticle state found
							// here holds for this step.
							return;
						}
					}
				}
			}
		}
		
		// Reached when any raycast condition fails, so the pickup reticle state is cleared while
		// reloading, switching or sprinting.
		if (crosshairTextureState){
			UpdateReticle(true);
		}
	}
	
	/// <summary>
	/// Inverted flag: false sets crosshairTextureState true (pickup reticle on), true clears it.
	/// </summary>
	void UpdateReticle (bool reticleType) {
		//show crosshair
		if (!reticleType){
			crosshairTextureState = true;
		} else {
			crosshairTextureState = false;
		}
	}
	
		//Heals Player After Pickup
	public void HealPlayer (float healAmt)
	{
		print ("Heal");
		// A dead player (hitPoints below 1) cannot be healed.
		if (hitPoints < 1)
		{
			return;
		} else if (hitPoints + healAmt > maximumHitPoints)
		{
			// Clamps to the maximum: 80 hit points healed by 30 with a maximum of 100 gives 100.
			hitPoints = maximumHitPoints;
		} else 
		{
			hitPoints += healAmt;
		}
	}
	
	//Applies damage to the player and checks if they are dead from the hit
	public void ApplyDamage (float damage)
	{
		
		FPSRigidBodyWalker walkerScriptComponent = GetComponent<FPSRigidBodyWalker>();

		// Further hits after death do nothing, so Die runs only once.
		if (hitPoints < 1)
		{
			return;
		}

		hitPoints -= damage;
		float strength;
		Quaternion rotation;
		int randomPitch = 0;
		int randomYaw = 0;	
		// Every hit that gets this far spawns a new pain fade object, even when the hurt sound is
		// rate-limited.
		GameObject PainFadeClone = Instantiate (painFadeObj);
		PainFadeClone.GetComponent<PainFade>().FadeIn(PainColor, 0.75f);			
		if (!walkerScriptComponent.holdingBreath)														
		{
			// gotHitTimer spaces hurt sounds 0.5 to 0.75 s apart so rapid hits do not stack them.
			if (Time.time > gotHitTimer)
			{
				if (painBig && painLittle) {//if sounds are set then play hurt sound
					// The big pain sound plays when health after the hit is under 40 or the hit
					// itself is over 30; both clips must be set.
					if ( hitPoints < 40 || damage > 30)
					{
						AudioSource.PlayClipAtPoint(painBig, mainCamTransform.position);
						gotHitTimer = Time.time + Random.Range(0.5f, 0.75f);
					} else 
					{
						AudioSource.PlayClipAtPoint(painLittle, mainCamTransform.position);
						gotHitTimer = Time.time + Random.Range(0.5f, 0.75f);
					}
				}
			}
		} else {
			if (Time.time > gotHitTimer  && painDrown){//if sounds are set then play hurt sound
				AudioSource.PlayClipAtPoint(painDrown, mainCamTransform.position);
				gotHitTimer = Time.time + Random.Range(0.5f, 0.75f);
			}
		}
		
		//hurt screen animation
		//Random pitch and yaw to in sight damage angle
		
		randomPitch = Random.Range(10, -10);
		// Any positive value under 50 snaps to 10 and any negative value above -50 snaps to -10,
		// so each axis kicks by 10 degrees one way or the other, or not at all.
		if (randomPitch < 50 && randomPitch > 0) {
			randomPitch = 10;
		}
		if (randomPitch >-50 && randomPitch < 0) {
			randomPitch = -10;
		}
		randomYaw = Random.Range(10, -10);
		if (randomYaw < 50 && randomYaw > 0) {
			randomYaw = 10;
		}
		if (randomYaw >-50 && randomYaw < 0) {
			randomYaw = -10;
		}
		
		
		rotation = Quaternion.Euler( mainCamTransform.localRotation.eulerAngles - new Vector3(randomPitch, randomYaw, 0) );
		// With the default painScreenKickAmt of 0.016, damage 10 gives 10 / 0.16 = 62.5; zoomed,
		// it is a third of that.
		if (zoomed) {
			strength = damage / (painScreenKickAmt *10) / 3;		
		} else {
			strength = damage / (painScreenKickAmt *10);
		}
			// The clamp caps the camera's slerp toward the kicked rotation at 15%, so with the
			// defaults almost any real hit gives the full 0.15 kick.
			strength = Mathf.Clamp(strength, 0, 0.15f);
			mainCamTransform.localRotation = Quaternion.Slerp(mainCamTransform.localRotation, rotation, strength);
		
		//if damage kills the player - die
		if (hitPoints < 1)
		{
			// Checked after the kick, so the fatal hit still shows its pain fade and screen kick.
			Die ();
		}
	}

	void ShowAd()
	{
			Debug.Log("CHK>> After Ad");
	}

	//Disables Player then Alerts GameStateHandler of level failure
	void Die ()
	{
		Debug.Log("CHK>> Before Ad");
		
		
		FPSRigidBodyWalker walkerScriptComponent = GetComponent<FPSRigidBodyWalker>();

		// Clears the flag so bullet time does not stay marked active after death.
		bulletTimeActive = false;

		// Uses the drowning death clip when the walker reports drowning, otherwise the normal
		// death clip.
		if (!walkerScriptComponent.drowning) {//if drouning play death underwater else normal death sound
			AudioSource.PlayClipAtPoint(die, mainCamTransform.position);
		} else {
			AudioSource.PlayClipAtPoint(dieDrown, mainCamTransform.position);
		}
		
		// Zeroing the walker's input and cancelling the sprint stops any movement already under
		// way.
		walkerScriptComponent.inputX = 0;
		walkerScriptComponent.inputY = 0;
		walkerScriptComponent.cancelSprint = true;
		
		// Deactivating the player stops its Update and FixedUpdate before the level-failure
		// handler runs.
		gameObject.SetActive (false);
		GameStateHandler.SharedInstance.levelfail = true;
		GameStateHandler.SharedInstance.LevelFailed();
	}
	/// <summary>
	/// Empty body, so the call in Start has no effect.
	/// </summary>
	private void SetToScaleController(GUITexture guiObject) {}
}

/*
 * Runs a bullet-cam follow camera that, while it has a target, either trails it at distance units
 * with damped yaw and roll, or, after TurnOnLastView, eases its local height toward
 * LastViewHeight, drifts slowly backward and returns time scale toward 1. If a Player-tagged
 * object exists, Start enables this camera and its first child, disables the scope camera and sets
 * full blur, which fades from 0.7 s on. TargetHited switches to the last view, spawns blood after
 * 2 s and resets after 5 s. TargetMissed resets at once, restoring the weapon camera, clearing the
 * GameEnums flags and destroying the parent rig.
 */
using UnityEngine;
using System.Collections;

public class CameraRotateRoundBulletEffect2 : MonoBehaviour {

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public Transform target;
	public bool isZoomActived = false;
	public bool shoot = false;
	float wanted;
	float current;
	public GameObject bulletTarget;
	FPSPlayer fpsPlayer;
	bool lastView;
	Vector3 targetPos;
	public float LastViewDistance = 1;
	public float LastViewHeight = 1;
	bool resetBlur = false;
	MotionBlur motionBlur;

	public float wantedRotationAngleOffset;

	public GameObject blood;

	Transform myInitialParent;
	Vector3 myInitialPos;

	// Use this for initialization
	void Start () {
		StartCoroutine(Shoot());
		StartCoroutine(ResetBlur());
		// This must come before SetCameras starts, because that coroutine runs up to its first
		// yield immediately and writes motionBlur.blurAmount.
		motionBlur = GetComponentInParent<MotionBlur>();
		StartCoroutine(SetCameras());

	}

	IEnumerator Shoot(){
		yield return new WaitForSeconds(1);
		shoot = true;
	}

	public IEnumerator ResetBlur(){
		yield return new WaitForSeconds(0.7f);
		resetBlur = true;
		yield return 0;
	}

	void LateUpdate () {
		if(!target && !bulletTarget)return;

		if(resetBlur){
			// A fixed fraction of the remaining blur is removed each frame, so the blur decays
			// smoothly toward zero rather than reaching it at a set time.
			motionBlur.blurAmount = Mathf.Lerp(motionBlur.blurAmount , 0 , 0.5f * Time.smoothDeltaTime);
		}

		if(!lastView && target){


			float wantedRotationAngle = target.eulerAngles.y;
			float currentRotationAngle = transform.eulerAngles.y;
		
			
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			float wantedRotationAngleX = target.eulerAngles.x+20;
			float currentRotationAngleX = transform.eulerAngles.x;
		
			
			currentRotationAngleX = Mathf.LerpAngle(currentRotationAngleX, wantedRotationAngleX, rotationDamping * Time.deltaTime);
			
			float wantedRotationAngleZ = target.eulerAngles.z;
			float currentRotationAngleZ = transform.eulerAngles.z;
		
			
			currentRotationAngleZ = Mathf.LerpAngle(currentRotationAngleZ, wantedRotationAngleZ, rotationDamping * Time.deltaTime);
			
			
			// Pitch uses the undamped wanted angle, so only yaw and roll are smoothed, and the
			// camera is placed distance units back along this rotation's forward from the target.
			Quaternion currentRotation = Quaternion.Euler(wantedRotationAngleX, currentRotationAngle, currentRotationAngleZ);


			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			if(target){targetPos = target.position;}
			
			transform.position = targetPos;
			transform.position -= currentRotation * Vector3.forward * distance;
			
			// Always look at the target
			transform.LookAt(target);} else if(target){
			
			float currentHeight = transform.localPosition.y;
			currentHeight = Mathf.Lerp(currentHeight, LastViewHeight, heightDamping*1.2f * Time.deltaTime);
			transform.localPosition = new Vector3(transform.localPosition.x , currentHeight , transform.localPosition.z);
			
			// Always look at the target 
			transform.LookAt(target);
			transform.position -= transform.forward * Time.deltaTime * 0.5f;
			// Time scale moves toward 1 by 3 × deltaTime per frame, and deltaTime itself shrinks
			// with time scale, so from a low value recovery takes longer in real time.
			Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1.0f, Time.deltaTime*3);
		}

	}

	IEnumerator SetCameras(){
		if(GameObject.FindGameObjectWithTag("Player"))
		{
			GetComponent<Camera>().enabled = true;
			transform.GetChild(0).GetComponent<Camera>().enabled = true;
			
			GameObject.Find("ScopeCamera").GetComponent<Camera>().enabled = false;
			motionBlur.blurAmount = 1f;
		}		
		yield return 0;
	}
	
	IEnumerator ResetCameras(float time){
		yield return new WaitForSeconds(time);
		if(GameObject.FindGameObjectWithTag("Player"))
		{
			motionBlur.blurAmount = 0f;
			GetComponent<Camera>().enabled = false;
			transform.GetChild(0).GetComponent<Camera>().enabled = false;
			GameObject.Find("Weapon Camera").GetComponent<Camera>().enabled = true;
			GameEnums.ActionBulletInPlay = false;
			GameEnums.TargetHited = false;
			enabled = false;
			// Destroying the parent removes the whole camera rig, which ends the sequence.
			Destroy(transform.parent.gameObject);
		}
	}
	
	public void SetToZoomdeActived(){
		isZoomActived = false;
		transform.GetComponent<Animator>().enabled = false;
		}

	public void TurnOnLastView(){
		lastView = true;

	}

	public void TargetHited(GameObject targetForLastCameraView){
		target = targetForLastCameraView.transform;
		TurnOnLastView();
		Invoke("SpreadBlood" , 2f);
		StartCoroutine(ResetCameras(5f));

	}

	void SpreadBlood(){
		RaycastHit hit;
		// This casts up to 10 units straight down from the bullet target and places the blood 0.2
		// units above the hit point.
		if (Physics.Raycast(bulletTarget.transform.position, Vector3.down , out hit, 10, 13)){
			print("SpreadingBlood");
			Instantiate(blood, hit.point + Vector3.up*0.2f, Quaternion.identity);
			}
		
	}
	public void TargetMissed(){
		StartCoroutine(ResetCameras(0));}
}

/*
 * Drives the bullet-follow camera. OnEnable clears its flags and starts timers that raise shoot
 * (which Bullet reads to speed up) and begin fading the blur. It also switches from the scope
 * cameras to this camera with full blur. LateUpdate orbits behind the target until last view, then
 * rises and looks at the target. TargetHited or TargetMissed schedule ResetCameras, which restores
 * the saved parent and position, clears the GameEnums flags and disables this component.
 */
using UnityEngine;
using System.Collections;

public class CameraRotateRoundBullet : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public bool isZoomActived;
	public bool shoot;
	public float LastViewDistance = 1;
	public float LastViewHeight = 1;
	private float wanted = 0, current = 0;
	public GameObject bulletTarget;
	FPSPlayer fpsPlayer;
	bool lastView;
	Vector3 targetPos;
	bool resetBlur;
	MotionBlur motionBlur;
	public float wantedRotationAngleOffset;
	public   GameObject blood;
	Transform myInitialParent;
	Vector3 myInitialPos;
	
	
	void OnEnable()
	{
		shoot=false; lastView=false; resetBlur=false;
		StartCoroutine(Shoot());
		StartCoroutine(ResetBlur());
		motionBlur=GetComponentInParent<MotionBlur>();
		StartCoroutine(SetCameras());
	}
	IEnumerator Shoot()
	{
		// WaitForSeconds counts scaled time, so at the bullet's 0.35 time scale this takes about
		// 2.3 real seconds.
		yield return new WaitForSeconds(0.8f);
		shoot=true;
	}
	public IEnumerator ResetBlur()
	{
		yield return new WaitForSeconds(0.7f);
		resetBlur=true;
		yield return 0;
	}
	void OnGUI()
	{
	}
	void LateUpdate() {
		// Early out if we don't have a target
		if (!target && !bulletTarget) return;
		
		if(resetBlur)
		{
			// Each frame removes 0.7 times smoothDeltaTime of the remaining blur, about 1.4% at
			// 0.02 s.
			motionBlur.blurAmount=Mathf.Lerp(motionBlur.blurAmount,0.0f, 0.7f*Time.smoothDeltaTime);
		}
		if (!lastView&&target) {
		
			float wantedRotationAngle = target.eulerAngles.y+wantedRotationAngleOffset;
			float wantedHeight = height;
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.localPosition.y;
			
			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime/5);
			
			// Damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			wanted = wantedRotationAngle;
			current = currentRotationAngle;
			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			if(target)
			{
				targetPos=target.position;
			}

			transform.position=targetPos;
			// Places the camera distance units behind the target along the damped yaw, and the
			// bullet eases distance toward 2 once shooting starts.
			transform.position -= currentRotation * Vector3.forward * distance;
			
			// Set the height of the camera
			transform.localPosition=new Vector3(transform.localPosition.x,0.0f,transform.localPosition.z);
			// Always look at the target
			transform.LookAt (target);
		}
		else if(target)
		{
			
			float currentHeight = transform.localPosition.y;
			currentHeight = Mathf.Lerp (currentHeight, LastViewHeight, heightDamping * 1.2f* Time.deltaTime);
			transform.localPosition=new Vector3(transform.localPosition.x,currentHeight,transform.localPosition.z);
			transform.LookAt (target);
			// In last view the camera keeps looking at the target while drifting back 0.5 units
			// per second and easing time scale toward 1.
			transform.position-= transform.forward*Time.deltaTime*0.5f;
			Time.timeScale=Mathf.MoveTowards(Time.timeScale,1.0f,Time.deltaTime*3);
		}
	}
	/// <summary>
	/// Must run before the camera is reparented, as Bullet.Start does, because ResetParent and
	/// ResetCameras restore these values.
	/// </summary>
	public void SaveInitialData()
	{
		myInitialPos=transform.localPosition;
		myInitialParent=transform.parent;

	}
	public void ResetParent()
	{
		transform.parent=myInitialParent;
	}
	IEnumerator SetCameras()
	{
		if(GameObject.FindGameObjectWithTag("Player"))
		{
			GetComponent<Camera>().enabled=true;
			transform.GetChild(0).GetComponent<Camera>().enabled=true;
			
			GameObject.Find("ScopeCamera").GetComponent<Camera>().enabled=false;
			GameObject.Find("ScopeSpriteCam").GetComponent<Camera>().enabled=false;

			motionBlur.blurAmount=1.0f;
		}
		yield return 0;
	}
	IEnumerator ResetCameras(float time)
	{
		yield return new WaitForSeconds(time);
		// Without a Player-tagged object nothing is reset and the camera stays enabled.
		if(GameObject.FindGameObjectWithTag("Player"))
		{
			motionBlur.blurAmount=0.0f;
			GetComponent<Camera>().enabled=false;
			transform.GetChild(0).GetComponent<Camera>().enabled=false;
		
			GameEnums.ActionBulletInPlay=false;
			GameEnums.TargetHited=false;
			GameObject.Find("Weapon Camera").GetComponent<Camera>().enabled=true;
			transform.parent=myInitialParent;
			transform.localPosition=myInitialPos;
			
			// Disabling stops LateUpdate, and enabling it again reruns OnEnable, which clears the
			// flags and restarts the coroutines.
			this.enabled=false;
		}
	}
	public void SetToZoomdeActived()
	{
		isZoomActived=false;
		transform.GetComponent<Animator>().enabled=false;
		
	}
	public void TurnOnLastView()
	{
		lastView=true;
	}
	public void TargetHited(GameObject targetForLastCameraView)
	{
		target =targetForLastCameraView.transform;
		TurnOnLastView();
		Invoke("SpreadBlood",2.0f);
		StartCoroutine(ResetCameras(5.0f));
	}
	void SpreadBlood()
	{
		RaycastHit hit;
		// Looks up to 10 units below the hit target for ground and spawns blood 0.2 units above
		// the hit point.
		if(Physics.Raycast(bulletTarget.transform.position,Vector3.down,out hit,10.0f,13))
		{
			
			Instantiate(blood,hit.point+Vector3.up*0.2f,Quaternion.identity);
		}
	}
	public void TargetMissed()
	{
		StartCoroutine(ResetCameras(0.0f));
	}
}

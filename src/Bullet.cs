/*
 * Flies a bullet toward targetPos while the action camera, found by tag, rides along as its child.
 * Start saves the camera's parent and position before reparenting it, then gives it the bullet and
 * the target. Until the camera raises its shoot flag, the bullet creeps at time scale 0.35. After
 * that it speeds up. A short forward ray hit, reaching targetPos, or losing the target ends the
 * flight and destroys the bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	RaycastHit raycastHit;
	public Transform target;
	public float speed;
	GameObject actionCamera;
	bool isIncreaseVal;
	public  bool applyDamage;
	FPSPlayer fpsPlayer;
	public float nDistance;
	bool hited;
	CameraRotateRoundBullet cam;
	private float ray=0.2f;
	float bulletTime;
	public TrailRenderer t1,t2;
	public Vector3 targetPos;
	Vector3 fwd;
	Vector3 tempPosForActionCam = new Vector3(5.0f,0,15.0f);
	private const int ignoreWalkThru = -738197525;
	
	void Start () 
	{
		fwd=transform.forward;
		bulletTime=Time.time;
		actionCamera=GameObject.FindGameObjectWithTag("ActionCam");
		var bulletTarget=GameObject.FindGameObjectWithTag("BulletPos");
		cam=actionCamera.GetComponent<CameraRotateRoundBullet>();
		cam.SaveInitialData();
		actionCamera.transform.parent=this.transform;
		cam.bulletTarget=target.gameObject;
		cam.target=this.gameObject.transform;

	}

	
	void FixedUpdate()
	{
		RaycastHit hit;
		hit=new RaycastHit();
		// The 0.2-unit ray uses the launch direction saved in Start, and hited stops a second
		// report before destruction.
		if (Physics.Raycast(transform.position,fwd,out hit, ray, ignoreWalkThru) && !hited) {
			if(WeaponBehavior.SharedInstance!=null)
			{
				WeaponBehavior.SharedInstance.HitObject(hit,fwd);
			}
			TargetHited();
			return;
		}
	}

	void Update ()
	{
		// A target removed in flight (an eagle's lifetime, a wolf at its escape point) ends the shot as a miss.
		if (!target)
			TargetMissed();
		if (!target || !actionCamera || hited)
			return;
		cam.distance = Mathf.Lerp(cam.distance,nDistance,3.0f*Time.deltaTime);
		if (cam.shoot) {
			
			nDistance=2.0f;
			// Trail length follows slow motion: at time scale 0.35 each trail lasts 0.85 s.
			t1.time = 1.2f - Time.timeScale;
			t2.time = 1.2f - Time.timeScale;
			
			cam.rotationDamping=5.0f;
			if (Vector3.Distance(transform.position,target.position)<10) {
				speed=0.8f;
				
			}else{speed=8;}
			
			
			float nSpeed = Mathf.Lerp(0.0f,speed,Time.deltaTime*10);
			// The step is nSpeed times the seconds since launch: with speed 8 and deltaTime 0.02,
			// nSpeed is 1.6, so after 0.5 s the bullet moves 0.8 units this frame.
			transform.position=Vector3.MoveTowards(transform.position,targetPos,nSpeed*(Time.fixedTime-bulletTime));
			if(Vector3.Distance(transform.position,targetPos)<=0.1f)
			{
				if(WeaponBehavior.SharedInstance!=null)
				{
					WeaponBehavior.SharedInstance.HitObject(GameStateHandler.SharedInstance.initialHit,fwd);
				}
				print("MissedTheShot");
				TargetHited();}
		}
		else
		{
			
			transform.position=Vector3.MoveTowards(transform.position,targetPos,Time.deltaTime);
			Time.timeScale=0.35f;
		}
		
	
	
		
	}
	void TargetHited()
	{
		hited=true;

		cam.TargetHited(target.gameObject);
		// The camera is unparented before Destroy so that it is not destroyed as the bullet's
		// child.
		cam.ResetParent();
		GameEnums.TargetHited=true;
		Time.timeScale=1.0f;

		Destroy(this.gameObject);
	
	}
	void TargetMissed()
	{
		print("TargetMissed");
		
		cam.ResetParent();
		GameEnums.TargetHited=true;
		Time.timeScale=1.0f;
		cam.TargetMissed();
		Destroy(this.gameObject);
		
	}
	
}

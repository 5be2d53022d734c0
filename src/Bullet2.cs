using UnityEngine;

//with the reference of this script we will swich the camera on this bullet 
public class Bullet2 : MonoBehaviour
{
		/// <summary>
		/// The raycast hits every layer except 2, 4, 26, 27 and 29.
		/// </summary>
		const int ignoreWalkThru = ~((1 << 2) | (1 << 4) | (1 << 26) | (1 << 27) | (1 << 29));
		RaycastHit raycastHit;
		public Transform target;
		public float speed;
		GameObject actionCamera;
		bool isIncreaseVal;
		public bool applyDamage;
		FPSPlayer fpsPlayer;
		public float nDistance;
		bool hited;
		CameraRotateRoundBullet cam;
		float bulletTime;
   	    public TrailRenderer t1,t2;

		public Vector3 targetPos;
		Vector3 fwd;
		//Bullet Raycast
        float ray=0.2f;

		void Start ()
		{
				fwd = transform.forward;
				bulletTime = Time.time;
				actionCamera = GameObject.FindGameObjectWithTag ("ActionCam");
		
				GameObject pos = GameObject.FindGameObjectWithTag ("BulletPos");
		
				//if we are the 1st person mode we should use this cam rotation code
				cam = actionCamera.GetComponent<CameraRotateRoundBullet> ();
				cam.SaveInitialData ();
		
				//assign the camera's parent to us //bullet
				actionCamera.transform.parent = transform;
		
				cam.bulletTarget = target.gameObject;
				cam.target = gameObject.transform;
		}

		//bullet raycast
		void FixedUpdate()
		{
			RaycastHit raycastHit = new RaycastHit();
			// Short 0.2-unit probe along the launch direction. hited blocks a second hit in the
			// same frame, because Destroy only takes effect at the end of the frame.
			if (Physics.Raycast (transform.position, fwd, out raycastHit, ray, ignoreWalkThru)&&!hited) {
				if (WeaponBehavior.SharedInstance)
					WeaponBehavior.SharedInstance.HitObject (raycastHit, fwd);
				TargetHited();
			}
		}
		void Update ()
		{
				
				//for we dont get a null reference.
				if (!target || !actionCamera || hited)
						return;
			
				// Eases the camera distance toward nDistance.
				cam.distance = Mathf.Lerp (cam.distance, nDistance, 3.0f * Time.deltaTime);
				if (cam.shoot) {
						//after the collision with the target we shol;d start LAND ing on the target
			
						//camera initial distance
						nDistance = 2.0f;
						// Trails lengthen as time slows: at timeScale 0.35 they last 0.85 s, and
						// at 1 they last 0.2 s.
						t1.time = 1.2f - Time.timeScale;
						t2.time = 1.2f - Time.timeScale;	

						// initial rotation damping
						cam.rotationDamping = 5;
			
						// Uses the speed from the previous frame, because speed is updated below.
						float lerpSpeed = Mathf.Lerp (0, speed, Time.deltaTime * 4);
			
						if (Vector3.Distance (transform.position, target.position) < 10.0f) {
							speed = 0.5f;
						} else {
							speed = 4;
						}
						// The step grows with the time since launch, so the bullet speeds up along
						// its path.
						transform.position = Vector3.MoveTowards (transform.position, targetPos, lerpSpeed * (Time.fixedTime - bulletTime));
				
						// Reaching targetPos without a raycast hit still ends the flight, using
						// the stored initial hit.
						if (Vector3.Distance (transform.position, targetPos) <= 0.1f) {
								if (WeaponBehavior.SharedInstance)
										WeaponBehavior.SharedInstance.HitObject (GameStateHandler.SharedInstance.initialHit, fwd);
								print ("MissedTheShot");
								TargetHited ();
						}
						// Eases time back toward normal speed at 2 per second.
						Time.timeScale = Mathf.MoveTowards (Time.timeScale, 1, Time.deltaTime * 2);
				} else {
					transform.position = Vector3.MoveTowards (transform.position, targetPos,  Time.deltaTime);
					// Until the camera shoots, the bullet creeps at one unit per second in 0.35x
					// slow motion.
					Time.timeScale = 0.35f;
				}
		}

		void TargetHited ()
		{
				hited = true;
				cam.TargetHited (target.gameObject);
				// The camera must be unparented before Destroy, or it would be destroyed along
				// with the bullet.
				cam.ResetParent ();
				GameEnums.TargetHited = true;
				// Restores normal time, which this bullet had slowed.
				Time.timeScale = 1;
				Destroy (gameObject);
		   }
		
				void TargetMissed ()
				{
						print ("TargetMissed");
						cam.TargetMissed ();
                Destroy (gameObject);
				}
		}

/*
 * Scrolls a cloud to the left at a speed chosen at random, then wraps it back to the right.
 */
using UnityEngine;

public class cloudMovement : MonoBehaviour {

	float speed;
	float[] speedvalue={0.05f,0.06f,0.07f,0.09f};
	void Start () {
	  // Random.Range with integer bounds excludes 4, so the index is 0 to 3.
	  speed=speedvalue[Random.Range(0,4)];
	}
	
	void Update () {
		if(transform.position.x>-2.5)
		{
		transform.Translate(Vector3.left*Time.smoothDeltaTime*speed);
		}
		else
		{
		transform.position=new Vector3(37,transform.position.y,transform.position.z);
		// Calling Start again picks a new random speed for the next pass.
		Start ();
		}

	}
}

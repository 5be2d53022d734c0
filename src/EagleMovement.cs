/*
 * Moves this object toward a random waypoint from LevelSelectionPage.levelSelectObj.birdPos,
 * turning to face it. Within one unit it picks a new waypoint and speed. Speed depends on the
 * object: untagged-Animal objects use speedvalue, an Animal named "ELEPHANT_" uses animalSpeed,
 * and other animals use 0.02.
 */
using UnityEngine;

public class EagleMovement : MonoBehaviour {
	private float speed ;
	bool isEagle = false;
	private float[] speedvalue = {0.05f,0.06f,0.07f,0.09f};
	private GameObject birdPos;
	private float[] animalSpeed = {0.005f,0.006f,0.007f,0.009f};
	
	// Use this for initialization
	void Start () {
		
		// The integer Random.Range excludes 12, giving indices 0..11, so birdPos needs at least
		// twelve entries.
		birdPos = LevelSelectionPage.levelSelectObj.birdPos[Random.Range(0,12)];
		if (this.tag != "Animal")
		{
		speed = speedvalue[Random.Range (0,4)];
		}
		else if(this.gameObject.name == "ELEPHANT_")
		{
		speed = animalSpeed[Random.Range (0,4)];
		}else
			
		speed = 0.02f;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		float distance = Vector3.Distance(this.transform.position, birdPos.transform.position);
		if(distance > 1)
		{
	     this.transform.position = Vector3.MoveTowards(this.transform.position ,birdPos.transform.position ,Time.deltaTime * speed);
		 this.transform.LookAt(birdPos.transform.position);
		}
		else
		{
			// Calling Start again redraws both the waypoint and the speed.
			Start();
		}
		
	}
	

	

}

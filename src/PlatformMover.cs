using UnityEngine;

public class PlatformMover : MonoBehaviour 
{
	bool start;
	float speed = 4;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("StartMoving",2);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(start && !GameEnums.ActionBulletInPlay)
		{
			// From two seconds after Start, moves left at 4 units per second whenever no action bullet is in play.
			transform.Translate(-speed * Time.deltaTime,0,0);
		}
	}
	
	void StartMoving()
	{
		start = true;
	}
}

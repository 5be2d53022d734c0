/*
 * Moves the jeep toward one waypoint, only during in-game play, from two seconds after Start and
 * not while a bullet action is in play.
 */
using UnityEngine;

public class Jeep : MonoBehaviour
{
	public float speed;
	public Transform waypoint;	
	private int currentwaypoint;	
	private bool start=false;
	// Use this for initialization
	void Start () 
	{
		Invoke("StartMoving",2f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameEnums.CurrentPage_State!=GameEnums.PageStates.State_Ingame)
           return;
		if(Vector3.Distance(waypoint.transform.position,transform.position)<0.2f)
		{
			// This class never restores speed, so once within 0.2 units the jeep stays stopped.
			speed=0;	
				
		}
		else
		{
			if(!GameEnums.ActionBulletInPlay && start && Vector3.Distance(transform.position,waypoint.position)>0.2f)
			{
				transform.position=Vector3.MoveTowards(transform.position,waypoint.position,Time.deltaTime*speed);	
			}
		}
	}
	
	public void StartMoving()
    {
	 start=true;
    }
	
}

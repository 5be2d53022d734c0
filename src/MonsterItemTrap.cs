/*
 * Deactivates the listed NPCs at Start and reactivates them all when FPSPlayer's use raycast sends
 * ActivateObject.
 */
using UnityEngine;

public class MonsterItemTrap : MonoBehaviour {
	
	public GameObject[] npcsToTrigger;
	
	void Start () {
		if (npcsToTrigger[0]) {
				foreach (GameObject npc in npcsToTrigger)
				{
					npc.SetActive(false);
				}
			}
	}
		
	void ActivateObject (){
		if (npcsToTrigger[0]) {
			foreach (GameObject npc in npcsToTrigger)
			{
				npc.SetActive(true);
			}
		}
	}
}

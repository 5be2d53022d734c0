using UnityEngine;

/// <summary>
/// Hidden enemies are woken the first time the player walks into this trigger collider.
/// </summary>
public class MonsterTrigger : MonoBehaviour 
{
	public GameObject[] npcsToTrigger;//allows any number of enemys to be spawned
	
	void Start () {
		// An empty array throws here rather than being skipped.
		if (npcsToTrigger[0]) {//check if any monsters are setup
				foreach (GameObject npc in npcsToTrigger)
				{
					npc.SetActive(false); //deactivate monsters so they are not active or alerted
				}
			}
	}
	void OnTriggerEnter (Collider col) 
	{
		if (col.gameObject.tag == "Player") 
		{
			if (npcsToTrigger[0]) {
					foreach (GameObject npc in npcsToTrigger)
					{
						npc.SetActive(true);
					}
					// Destroys the trigger so the enemies are only woken once.
					Destroy (gameObject);
				}
		}
	}
}

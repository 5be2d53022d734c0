/*
 * Spawns a wolf at this position one second after start, then at a fixed interval, giving each
 * wolf the escape point.
 */
using UnityEngine;

public class WolfInstantiater_BonusLev : MonoBehaviour {

    public GameObject Wolf;
    public GameObject escapePoint;
	// Use this for initialization
	void Start () {
		
        // Integer Random.Range excludes its maximum, so the interval is a whole 8 to 14 seconds,
        // chosen once.
        float interval = Random.Range(8, 15); 
		InvokeRepeating("InstantiateWolf", 1, interval);
	}

    void InstantiateWolf()
    {
            GameObject newWolf = Instantiate(Wolf, transform.position, Quaternion.identity);
            newWolf.GetComponent<AnimalBehaviour_Wolf_BonusLev>().EscapePoint = escapePoint;
    }
}

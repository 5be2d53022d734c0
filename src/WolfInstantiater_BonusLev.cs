using UnityEngine;

public class WolfInstantiater_BonusLev : MonoBehaviour {

    public GameObject Wolf;
    public GameObject escapePoint;
	// Use this for initialization
	void Start () {
		
        // With int bounds the interval is 8 to 14 s. It is picked once, so every wolf after the
        // first one (at 1 s) comes at that same gap.
        float value = Random.Range(8, 15); 
		InvokeRepeating("InstantiateWolf", 1, value);
	}

    void InstantiateWolf()
    {
            GameObject obj = Instantiate(Wolf, transform.position, Quaternion.identity) as GameObject;
            obj.GetComponent<AnimalBehaviour_Wolf_BonusLev>().EscapePoint = escapePoint;
    }
}

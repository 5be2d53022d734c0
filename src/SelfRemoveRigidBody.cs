/*
 * Removes this object's Rigidbody, if it has one, whenever it enters a trigger.
 */
using UnityEngine;

public class SelfRemoveRigidBody : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    void OnTriggerEnter()
    {
        if(gameObject.GetComponent<Rigidbody>())
        Destroy(gameObject.GetComponent<Rigidbody>());
     }
	
}

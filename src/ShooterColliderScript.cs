/*
 * While a collider not tagged Flesh stays inside, pushes the parent rigidbody along world +x.
 */
using UnityEngine;

public class ShooterColliderScript : MonoBehaviour {

	void OnTriggerStay(Collider collider)
	{
			
		if(!collider.gameObject.CompareTag("Flesh"))
		{
			Vector3 dir=new Vector3(1.0f,0.0f,0.0f);
			gameObject.transform.parent.GetComponent<Rigidbody>().AddForce(dir*50.0f);
		}
	}
}

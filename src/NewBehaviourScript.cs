using UnityEngine;

/// <summary>
/// Empty component; adding it to an object changes nothing.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

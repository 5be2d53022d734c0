using UnityEngine;

public class rotateMeX : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// One degree per frame around X, so the speed depends on frame rate.
		transform.Rotate(1,0,0);
	}
}

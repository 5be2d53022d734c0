using UnityEngine;

public class rotateMeY : MonoBehaviour {
	public float speed=1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by timeScale, not deltaTime. It stops while paused but still depends on frame
		// rate.
		transform.Rotate(0,0,-speed * Time.timeScale);
	}
}

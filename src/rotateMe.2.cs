using UnityEngine;

public class rotateMe : MonoBehaviour {

	public float y=1;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Turns y degrees every frame, so the spin rate follows the frame rate.
		transform.Rotate(0, y ,0);
	}
}

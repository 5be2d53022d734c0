using UnityEngine;

public class AutoBloodScale : MonoBehaviour {

	private Vector3 finalScale = new Vector3(0.5f,0.1f,0.5f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves deltaTime/5 of the remaining gap each frame, so the scale approaches finalScale
        // but never reaches it exactly.
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, finalScale, Time.deltaTime / 5);
	
	}
}

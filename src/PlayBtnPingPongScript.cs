/*
 * Gives this object a short pulse. Ping enlarges its x and y scale, and Pong takes the same amount
 * off 0.2 seconds later, so the scale returns to where it started. Objects with a GUITexture
 * change by 0.01, others by 0.1.
 */
using UnityEngine;

public class PlayBtnPingPongScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	
	void Ping()
	{
		if (this.transform.GetComponent<GUITexture>())
		{
			this.transform.localScale = new Vector3(this.transform.localScale.x + 0.01f , this.transform.localScale.y + 0.01f, this.transform.localScale.z);
			
		}
		else
			this.transform.localScale = new Vector3(this.transform.localScale.x + 0.1f , this.transform.localScale.y + 0.1f, this.transform.localScale.z);
		
		// If Ping runs again within 0.2 s, the growths stack, but each has its own Pong, so the
		// net change is still zero.
		Invoke("Pong", 0.2f);
	
	}
	
	void Pong()
	{
		if (this.transform.GetComponent<GUITexture>())
		{
			this.transform.localScale = new Vector3(this.transform.localScale.x - 0.01f , this.transform.localScale.y - 0.01f, this.transform.localScale.z);
			
		}
		else
			this.transform.localScale = new Vector3(this.transform.localScale.x - 0.1f , this.transform.localScale.y - 0.1f, this.transform.localScale.z);
	}
}

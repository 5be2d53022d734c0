using UnityEngine;

public class promoAllignment : MonoBehaviour {
	GUITexture promoAd;
	// Use this for initialization
	void Start()
	{
		promoAd=GameObject.Find ("promo").GetComponent<GUITexture>();
		// Half the screen wide, and half as tall as it is wide: a width of 1280 gives 640 x 320.
		promoAd.pixelInset=new Rect(0, 0, Screen.width/2, Screen.width/4);
	}
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Caches this object's GUITexture at Start; Update is empty.
 */
using UnityEngine;

public class CrossHairHandler : MonoBehaviour {
	void Start () 
	{
		guitexture = gameObject.GetComponent<GUITexture>();
	}
	
	private GUITexture guitexture;
	
	void Update () {
	
	}
}

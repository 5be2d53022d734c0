/*
 * Rescales its own transform through ScaleController when the object starts.
 */
using UnityEngine;

public class ScaleMe : MonoBehaviour {
	
	void Start () {
		ScaleController.setGameObjectScale(gameObject.transform);
	}
}

/*
 * Rescales its own transform through ScaleController when the object starts.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour
{
	void Start ()
	{
		ScaleController.setGameObjectScale (transform);
	}
}

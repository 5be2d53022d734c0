/*
 * At Start, iTween scales this object to 2.08 × 2.16 using the inspector's time, delay, loop and
 * ease settings. Whenever the object is disabled, its local rotation is reset to zero.
 */
using UnityEngine;

public class SpriteRotateLevComplete : MonoBehaviour {

    public float delay;
    public float time;
    public iTween.EaseType effectType = new iTween.EaseType();
    public iTween.LoopType loopType = new iTween.LoopType();
	void OnDisable () {

        gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	void Start () {
        
        iTween.ScaleTo(gameObject,
                      iTween.Hash(
                                  "x", 2.08f,
                                  "y", 2.16f,
                                  "time", time,
                                  "delay", delay,
                                "looptype", loopType,
                                "easetype", effectType
                  ));
	}
}

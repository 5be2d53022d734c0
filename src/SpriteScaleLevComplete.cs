/*
 * At Start, iTween scales this object up to 2.08 × 2.16, and its local rotation is reset whenever
 * it is disabled. One second after Start, scaleSound plays once through an AudioSource found on
 * this object or a parent.
 */
using UnityEngine;

public class SpriteScaleLevComplete : MonoBehaviour {

    public float delay;
    public float time;
    public iTween.EaseType effectType = new iTween.EaseType();
    public iTween.LoopType loopType = new iTween.LoopType();

    private AudioSource audsrc;
    public AudioClip scaleSound;

	void OnDisable () {

        gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	void Start () {
        
        audsrc = GetComponentInParent<AudioSource>();
        iTween.ScaleTo(gameObject,
                      iTween.Hash(
                                  "x", 2.08f,
                                  "y", 2.16f,
                                  "time", time,
                                  "delay", delay,
                                "looptype", loopType,
                                "easetype", effectType
                  ));
        // The sound always fires one second after Start, whatever the tween's delay is set to.
        Invoke ("PlaySound",1f);
	}

    void PlaySound()
    {
        audsrc.PlayOneShot(scaleSound);
    }
}

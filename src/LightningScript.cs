/*
 * Every 10 seconds, starting one second in, moves the light to one of five x positions, shows it
 * and plays the thunder clip. It hides the light again a moment later.
 */
using UnityEngine;

public class LightningScript : MonoBehaviour {
public GameObject light;
private AudioSource audSrc;
public AudioClip thunderSound;
private int[]  randomPos = {-134,-50,50,80,110};

// Use this for initialization
	void Start () {
	audSrc = GetComponent<AudioSource>() ;
	
	InvokeRepeating("onLight",1,10);
	
	}

	void onLight()
	{
		light.transform.position = new Vector3(randomPos[Random.Range(0,5)],light.transform.position.y ,light.transform.position.z);
		light.SetActive(true);
		audSrc.PlayOneShot(thunderSound);
		// The integer Random.Range excludes 3, so the light stays on for 1 or 2 seconds, well
		// inside the 10-second repeat.
		int time  = Random.Range(1,3);
		Invoke("offLight",time);
	}
		
		void offLight()
		{
		 light.SetActive(false);
		}
	}

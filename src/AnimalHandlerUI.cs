/*
 * Turns scene objects on when asked: the title objects one second after Start, and the lionGoat,
 * Foxes and stag objects through public calls. The stag is the only one that can be turned off
 * again.
 */
using UnityEngine;

public class AnimalHandlerUI : MonoBehaviour {

	public GameObject[] lionGoat;
	public GameObject[] Foxes;
	public GameObject stag;
	public GameObject[] title;
	
	public AudioClip explosion;
	
	private AudioSource audSrc;
	
	// Use this for initialization
	void Start () {
		Invoke("showTitle",1);
		audSrc = GetComponent<AudioSource> ();
	}
	
	void showTitle(){
		// Assumes title holds at least three entries.
		title[0].SetActive(true);
		title[1].SetActive(true);
		title[2].SetActive(true);
	}
	
	public void ActivateLionGoat () {
		
		for (int i = 0; i < lionGoat.Length; i ++) {
			
			lionGoat[i].SetActive(true);
		
		}
		
		
	}
	
	public void ActivateFoxes () {
		
		for (int i = 0; i < Foxes.Length; i++) {
			
			Foxes[i].SetActive(true);
		
		}
		
		
	}
	
	public void ActivateStag () {
		
		stag.SetActive(true);
			
		
	}
	public void DeactivateStag () {
		
		stag.SetActive(false);
		
		
	}
}

/*
 * When nextScene is assigned, Start activates it and deactivates myScene ten seconds later; with
 * no nextScene nothing happens.
 */
using UnityEngine;

public class SelfDestroyScene : MonoBehaviour {

	public GameObject nextScene;
    public GameObject myScene;

	void Start () {
        if (nextScene) 
        {
            nextScene.SetActive(true);
            Invoke("SelfDestroy", 10f);
        }
       
	}
	
    void SelfDestroy()
    {
        myScene.SetActive(false);
    }
}

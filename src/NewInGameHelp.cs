/*
 * Spawns the buttonHelp hints one at a time at the positions their prefabs start with. Each
 * FadeMeOut hint calls FadeOutComplete, and only then is the next one spawned. After the last
 * spawn it records ShownGameHelp as 1 in PlayerPrefs, so later frames return at once.
 */
using UnityEngine;

public class NewInGameHelp : MonoBehaviour {
public GameObject[] buttonHelp;

private bool fadeOutComplete;
private int index = 0;
private GUITexture currentHelpObjGUITexture;
/// <summary>
/// Has room for ten positions, so buttonHelp may hold at most ten entries.
/// </summary>
private Vector3[] buttonHelpPos = new Vector3[10];

	// Use this for initialization
	void Start () {
	GameEnums.helpIndex = 0;
	
		for (int i = 0; i < buttonHelp.Length; i++)
		{
		    buttonHelpPos[i] = buttonHelp[i].transform.position;
		}
		
		
		// Starting true lets the first hint spawn on the first Update.
		fadeOutComplete = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (PlayerPrefs.GetInt (GameEnums.ShownGameHelp) == 1)
		return;
		
		if(fadeOutComplete && index < buttonHelp.Length)
		{
		 GameObject hint =  Instantiate(buttonHelp[index], buttonHelpPos[index], Quaternion.identity);
		 hint.GetComponent<FadeMeOut>().clickable = false;
		 
		 index ++;
		 GameEnums.helpIndex = index;
		 fadeOutComplete = false;
		}
		
		// Runs right after the last spawn, before that hint has faded.
		if(index >= buttonHelp.Length)
		{
		PlayerPrefs.SetInt (GameEnums.ShownGameHelp, 1);
		Controller.Instance.isInHelp = 1;

		}
	
	}
	
	public void FadeOutComplete()
	{
	 fadeOutComplete = true;
	}
}

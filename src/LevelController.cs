/*
 * Holds level-selection counters for the scene; on start it plays its own AudioSource and loads
 * the purchased count from PlayerPrefs, and other scripts reach it through a lazily found scene
 * instance.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

	#region Singleton
	static LevelController _instance = null;
	public static LevelController SharedInstance
	{
		get {
			if (_instance==null) {
				_instance = FindObjectOfType(typeof(LevelController)) as LevelController;
			}
			return _instance;
		}
	}
	#endregion
	public int totalUnlocked;
	[HideInInspector]
	public int LevelsPurchased;
	string levelName;
	// Editable properties
	public int imageIndex = -1;
	int currentIndex;
	string loadLevelName;
	
	

	
	void Start () {
		GetComponent<AudioSource>().GetComponent<AudioSource>().Play();
        // PlayerPrefs.GetInt returns 0 when this key was never saved.
        LevelsPurchased = PlayerPrefs.GetInt(GameEnums.environmentPurched);
		

	}
	
	void Update()
	{
		
		if(Input.GetMouseButtonUp(0)) 
		{
		}
	}
	void OnGUI() {
		GUI.depth = -1;
	}

	
}

/*
 * Keeps its game object only in five named scenes, destroying it at start everywhere else.
 */
using UnityEngine;

public class SnowEnabler : MonoBehaviour {
	void Start () {
        // Scene names are compared exactly and case-sensitively.
        if (Application.loadedLevelName != "Level2" &&
            Application.loadedLevelName != "Level10" &&
            Application.loadedLevelName != "Level18" &&
            Application.loadedLevelName != "Level16" &&
            Application.loadedLevelName != "Level28"
            )
            Destroy(gameObject);
    }
}

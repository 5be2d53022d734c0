using UnityEngine;

/// <summary>
/// The in-game HUD: shoot, zoom, look and gun change.
/// </summary>
public class Controller : MonoBehaviour
{
    public static Controller Instance;
    public int isInHelp;

    void Awake()
    {
        Instance = this;
    }
}

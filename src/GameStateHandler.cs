using UnityEngine;

/// <summary>
/// Keeps the state of a level in play: targets, kills, time, and how the level ends.
/// </summary>
public class GameStateHandler : MonoBehaviour
{
    public static GameStateHandler SharedInstance;
    public int NoOfTargetAnimalsKilled;
    public int validAnimalsRemainingInGame;
    public bool levelfail;
    public RaycastHit initialHit;
    public string hitType = "";

    void Awake()
    {
        SharedInstance = this;
    }

    public bool CheckIfValidShotType()
    {
        return false;
    }

    public void CheckIfLevelCanBePlayedFurther()
    {
    }

    public void LevelFailed()
    {
    }
}

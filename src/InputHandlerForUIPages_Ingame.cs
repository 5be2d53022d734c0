using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the level scene's pages (intro, game, pause, level complete or failed, help).
/// </summary>
public class InputHandlerForUIPages_Ingame : MonoBehaviour
{
    public static InputHandlerForUIPages_Ingame SharedInstance;

    void Awake()
    {
        SharedInstance = this;
    }

    public bool CheckIfInGame()
    {
        return GameEnums.CurrentPage_State == GameEnums.PageStates.State_Ingame;
    }

    public IEnumerator CallPage(string pageName)
    {
        yield break;
    }

    public void Reversepage()
    {
    }
}

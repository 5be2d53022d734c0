using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the menu scene's pages.
/// </summary>
public class InputHandlerForUIPages : MonoBehaviour
{
    public static InputHandlerForUIPages SharedInstance;

    void Awake()
    {
        SharedInstance = this;
    }

    public void GameStart()
    {
    }

    public IEnumerator drawMenu()
    {
        yield break;
    }

    public IEnumerator CallPage(string pageName)
    {
        yield break;
    }
}

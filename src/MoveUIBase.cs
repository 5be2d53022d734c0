using UnityEngine;

/// <summary>
/// Brings a popup part back to where it started.
/// </summary>
public class MoveUIBase : MonoBehaviour
{
    public void CallStart()
    {
    }
}

using UnityEngine;

/// <summary>
/// The menu scene's controller.
/// </summary>
public class MenuPage : MonoBehaviour
{
    public static bool playBtnPress;
    public static GUIText moneyInTheBank;
}

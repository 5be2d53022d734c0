using UnityEngine;

/// <summary>
/// One property row (zoom, accuracy, damage, range, ammo) of a gun on the upgrade page.
/// </summary>
public class GunPropertiesScript : MonoBehaviour
{
}

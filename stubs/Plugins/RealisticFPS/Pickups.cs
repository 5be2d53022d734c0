// Stand-in for the Realistic FPS Prefab pickups: WeaponPickup, HealthPickup, AmmoPickup ("Usable" objects the player looks at).
// FPSPlayer reads their reticles and sends them PickUpItem when the use key is pressed.
using UnityEngine;

public class WeaponPickup : MonoBehaviour
{
    public int weaponNumber;
    public Texture2D weaponPickupReticle;
    public bool removeOnUse = true;

    /// <summary>Gives the player weapon weaponNumber and puts it in hand.</summary>
    void PickUpItem()
    {
        var weapons = FindObjectOfType<PlayerWeapons>();
        if (weapons == null || weaponNumber < 0 || weaponNumber >= weapons.weaponOrder.Length) return;
        var w = weapons.weaponOrder[weaponNumber].GetComponent<WeaponBehavior>();
        if (w && !w.haveWeapon) { w.haveWeapon = true; weapons.totalWeapons++; }
        weapons.currentWeapon = weaponNumber;
        if (w) WeaponBehavior.SharedInstance = w;
        if (removeOnUse) Destroy(gameObject);
    }
}

public class HealthPickup : MonoBehaviour
{
    public float healthToAdd = 25;
    public Texture2D healthPickupReticle;
    public bool removeOnUse = true;

    /// <summary>Heals the player by healthToAdd (FPSPlayer caps it at the maximum).</summary>
    void PickUpItem()
    {
        if (FPSPlayer.FPSPlayerComponent == null) return;
        FPSPlayer.FPSPlayerComponent.HealPlayer(healthToAdd);
        if (removeOnUse) Destroy(gameObject);
    }
}

public class AmmoPickup : MonoBehaviour
{
    public Texture2D ammoPickupReticle;
}

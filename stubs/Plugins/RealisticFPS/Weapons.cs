// Stand-in for the Realistic FPS Prefab weapon scripts: WeaponBehavior, PlayerWeapons, Ironsights, FPSRigidBodyWalker.
// Only the state the game's scripts read and the hit that applies the selected gun's damage; no shooting, recoil or animation.
using UnityEngine;

/// <summary>One weapon of the player's set. HitObject applies the selected gun's damage to what a bullet hit.</summary>
public class WeaponBehavior : MonoBehaviour
{
    /// <summary>The weapon in hand (PlayerWeapons sets it; otherwise the first weapon woken).</summary>
    public static WeaponBehavior SharedInstance;
    public bool canZoom = true, unarmed, showAimingCrosshair = true, lastReload;
    public bool addsToTotalWeaps = true, haveWeapon, dropWillDupe;
    public float meleeSwingDelay, reloadLastStartTime, reloadLastTime;
    public int bulletsPerClip = 30, bulletsToReload = 30;

    void Awake() { if (!SharedInstance) SharedInstance = this; }

    /// <summary>Sends ApplyDamage(GameEnums.damageForSelectedGun) up the hierarchy of the hit collider; a hit with no collider does nothing.</summary>
    public void HitObject(RaycastHit hit, Vector3 directionArg)
    {
        if (hit.collider == null) return;
        hit.collider.SendMessageUpwards("ApplyDamage", (float)GameEnums.damageForSelectedGun, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>The player's weapon set (on "FPS_Weapons"). Starts with the gun the Upgrade page chose (PlayerPrefs currentGunActive).</summary>
public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weaponOrder = new GameObject[0];
    public int firstWeapon, currentWeapon, totalWeapons, maxWeapons = 10;
    public bool switching;

    void Start()
    {
        if (weaponOrder.Length == 0) return;
        currentWeapon = Mathf.Clamp(PlayerPrefs.GetInt(GameEnums.currentGunActive, firstWeapon), 0, weaponOrder.Length - 1);
        totalWeapons = 0;
        foreach (var w in weaponOrder) { var b = w ? w.GetComponent<WeaponBehavior>() : null; if (b && b.haveWeapon) totalWeapons++; }
        var current = weaponOrder[currentWeapon] ? weaponOrder[currentWeapon].GetComponent<WeaponBehavior>() : null;
        if (current) { current.haveWeapon = true; WeaponBehavior.SharedInstance = current; }
    }
}

/// <summary>Aiming down sights: how the zoom key behaves and whether a reload is running.</summary>
public class Ironsights : MonoBehaviour
{
    public enum zoomType { hold, toggle, both }
    public zoomType zoomMode = zoomType.both;
    public bool reloading;
}

/// <summary>The player's movement state, as FPSPlayer reads and resets it. Nothing moves the player here.</summary>
public class FPSRigidBodyWalker : MonoBehaviour
{
    public float inputX, inputY, sprintStopTime = -10, playerHeightMod;
    public bool climbing, lowerGunForClimb, canRun, cancelSprint, holdingBreath, drowning;
}

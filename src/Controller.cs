using UnityEngine;

/// <summary>
/// The in-game HUD, on the Ingame page: pause, zoom, shoot and gun change buttons, look arrows, a
/// drag on the view to look around, and the time and kills label. A shot casts a ray along the
/// player's camera; an animal hit sends the action bullet with the bullet camera following it.
/// </summary>
public class Controller : MonoBehaviour
{
    public static Controller Instance;
    /// <summary>
    /// 1 while the first-play tutorial runs (GameEnums.IsInHelp, set by HelpPage).
    /// </summary>
    public int isInHelp;
    public GameObject bullet;
    public AudioClip shotSound;
    /// <summary>
    /// Degrees a second while a look arrow is held.
    /// </summary>
    public float arrowTurnSpeed = 30;
    /// <summary>
    /// The view through the scope, narrowed further by the gun's zoom upgrade (GameEnums.zoomValue).
    /// </summary>
    public float zoomedFieldOfView = 20;

    GUITexture pauseBtn, zoomBtn, shootBtn, gunBtn, leftArrow, rightArrow;
    GUIText statusText;
    FPSPlayer player;
    PlayerWeapons weapons;
    Camera mainCam, weaponCam, scopeCam, scopeSpriteCam;
    CameraRotateRoundBullet actionCam;
    Transform bulletPos;
    float normalFieldOfView, yaw, pitch;
    bool dragging;
    Vector3 lastMousePos;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        pauseBtn = GameObject.Find("pauseBtn").GetComponent<GUITexture>();
        zoomBtn = GameObject.Find("zoomBtn").GetComponent<GUITexture>();
        shootBtn = GameObject.Find("shootBtn").GetComponent<GUITexture>();
        gunBtn = GameObject.Find("gunBtn").GetComponent<GUITexture>();
        leftArrow = GameObject.Find("LeftArrow").GetComponent<GUITexture>();
        rightArrow = GameObject.Find("RightArrow").GetComponent<GUITexture>();
        statusText = GameObject.Find("Status_Text").GetComponent<GUIText>();
        player = GameObject.Find("FPS_Player").GetComponent<FPSPlayer>();
        weapons = GameObject.Find("FPS_Weapons").GetComponent<PlayerWeapons>();
        mainCam = Camera.main;
        normalFieldOfView = mainCam.fieldOfView;
        yaw = mainCam.transform.eulerAngles.y;
        pitch = Mathf.DeltaAngle(0, mainCam.transform.eulerAngles.x);
        weaponCam = GameObject.Find("Weapon Camera").GetComponent<Camera>();
        scopeCam = GameObject.Find("ScopeCamera").GetComponent<Camera>();
        scopeSpriteCam = GameObject.Find("ScopeSpriteCam").GetComponent<Camera>();
        actionCam = GameObject.FindGameObjectWithTag("ActionCam").GetComponent<CameraRotateRoundBullet>();
        bulletPos = GameObject.FindGameObjectWithTag("BulletPos").transform;
    }

    void Update()
    {
        isInHelp = GameEnums.IsInHelp ? 1 : 0;
        GameStateHandler state = GameStateHandler.SharedInstance;
        statusText.text = "Time " + Mathf.CeilToInt(state.timeLeft) + "   Kills " + state.NoOfTargetAnimalsKilled + (GameStateHandler.Bonus ? "" : "/" + GameEnums.TargetList[GameEnums.CurrentLevelNo - 1]);
        // The HUD rests while the bullet camera has the view.
        if (!InputHandlerForUIPages_Ingame.SharedInstance.CheckIfInGame() || GameEnums.ActionBulletInPlay)
        {
            dragging = false;
            return;
        }
        ShowZoom();

        Vector3 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            dragging = false;
            if (pauseBtn.HitTest(pos))
            {
                InputHandlerForUIPages_Ingame.SharedInstance.StartCoroutine(InputHandlerForUIPages_Ingame.SharedInstance.CallPage("Pause"));
            }
            else if (zoomBtn.HitTest(pos))
            {
                ToggleZoom();
            }
            else if (shootBtn.HitTest(pos))
            {
                Shoot();
            }
            else if (gunBtn.HitTest(pos))
            {
                ChangeGun();
            }
            else if (!leftArrow.HitTest(pos) && !rightArrow.HitTest(pos))
            {
                dragging = true;
            }
            lastMousePos = pos;
        }
        if (Input.GetMouseButton(0))
        {
            if (dragging)
            {
                // The view follows the finger: the point pressed stays under it.
                Vector3 from = mainCam.transform.InverseTransformDirection(mainCam.ScreenPointToRay(lastMousePos).direction);
                Vector3 to = mainCam.transform.InverseTransformDirection(mainCam.ScreenPointToRay(pos).direction);
                Turn((Mathf.Atan2(from.x, from.z) - Mathf.Atan2(to.x, to.z)) * Mathf.Rad2Deg, (Mathf.Atan2(to.y, to.z) - Mathf.Atan2(from.y, from.z)) * Mathf.Rad2Deg);
            }
            else if (leftArrow.HitTest(pos))
            {
                Turn(-arrowTurnSpeed * Time.deltaTime, 0);
            }
            else if (rightArrow.HitTest(pos))
            {
                Turn(arrowTurnSpeed * Time.deltaTime, 0);
            }
            lastMousePos = pos;
        }
        else
        {
            dragging = false;
        }
    }

    void Turn(float yawBy, float pitchBy)
    {
        yaw += yawBy;
        pitch = Mathf.Clamp(pitch + pitchBy, -60, 60);
        mainCam.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
    }

    /// <summary>
    /// The same toggle as FPSPlayer's zoom key, which this view then follows.
    /// </summary>
    void ToggleZoom()
    {
        player.zoomed = !player.zoomed;
        if (player.zoomed)
        {
            AudioSource.PlayClipAtPoint(player.zoomSound, player.transform.position);
        }
        if (!GameEnums.alertAll)
        {
            if (player.zoomed)
            {
                SoundHandlerMainCamera.SharedInstance.PlayAfterZoomBgSound();
            }
            else
            {
                SoundHandlerMainCamera.SharedInstance.PlayMainBgSound();
            }
        }
    }

    /// <summary>
    /// Zoomed, the main camera narrows and the scope cameras show instead of the weapon camera.
    /// </summary>
    void ShowZoom()
    {
        GameEnums.Zoomed = player.zoomed;
        mainCam.fieldOfView = player.zoomed ? zoomedFieldOfView / (1 + GameEnums.zoomValue) : normalFieldOfView;
        scopeCam.enabled = player.zoomed;
        scopeSpriteCam.enabled = player.zoomed;
        weaponCam.enabled = !player.zoomed;
    }

    void Shoot()
    {
        AudioSource.PlayClipAtPoint(shotSound, player.transform.position);
        RaycastHit hit;
        // Only a living animal (its AnimalBehaviour goes when it dies) or a bonus level's wolf or eagle gets the action bullet.
        if (!Physics.Raycast(mainCam.transform.position, mainCam.transform.forward, out hit) || !(hit.collider.GetComponentInParent<AnimalBehaviour>() || hit.collider.GetComponentInParent<AnimalBehaviour_Wolf_BonusLev>() || hit.collider.GetComponentInParent<AnimalBehaviour_Eagle>()))
        {
            return;
        }
        GameStateHandler.SharedInstance.initialHit = hit;
        GameStateHandler.SharedInstance.hitType = hit.collider.name;
        GameEnums.ActionBulletInPlay = true;
        weaponCam.enabled = false;
        actionCam.enabled = true;
        GameObject shot = Instantiate(bullet, bulletPos.position, Quaternion.LookRotation(hit.point - bulletPos.position));
        Bullet bullet1 = shot.GetComponent<Bullet>();
        Bullet2 bullet2 = shot.GetComponent<Bullet2>();
        if (bullet1)
        {
            bullet1.target = hit.transform;
            bullet1.targetPos = hit.point;
        }
        else
        {
            bullet2.target = hit.transform;
            bullet2.targetPos = hit.point;
        }
    }

    /// <summary>
    /// The next weapon in the order that the player has.
    /// </summary>
    void ChangeGun()
    {
        for (int i = 1; i <= weapons.weaponOrder.Length; i++)
        {
            int next = (weapons.currentWeapon + i) % weapons.weaponOrder.Length;
            WeaponBehavior weapon = weapons.weaponOrder[next].GetComponent<WeaponBehavior>();
            if (weapon.haveWeapon)
            {
                weapons.currentWeapon = next;
                WeaponBehavior.SharedInstance = weapon;
                return;
            }
        }
    }
}

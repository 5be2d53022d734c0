/*
 * Drives a ground animal through idle, walk, escape, attack, freeze and death states. Each state
 * is started as a coroutine that sets a NavMeshAgent destination and speed, plays a legacy
 * Animation clip and stores the state in myState. Update polls the global GameEnums flags every
 * frame and, from myState and the distances to the walk and escape targets, picks which coroutine
 * to start next. Start must run first, because it finds the waypoints, escape points, player and
 * agent that later code dereferences. ApplyDamage lowers hit points; on death it updates
 * GameStateHandler's counters, raises the global alert and removes this component.
 */
using System.Collections;
using UnityEngine;

public class AnimalBehaviour : MonoBehaviour
{
    /// <summary>
    /// Public, but Start overwrites it with every object tagged WayPoints.
    /// </summary>
    public GameObject[] WayPoints;
    GameObject walkDestination;
    GameObject[] EscapePoints;
    GameObject myEscapePoint;

    private int currentWaypoint = -1;
    private NavMeshAgent myAgent;
    public GameObject blood;
    Vector3 moveDirection;
    [SerializeField]
    States defaultState;
    States myState;
    /// <summary>
    /// The state held when Freeze ran; UnFreeze restores it.
    /// </summary>
    States frozenState;
    /// <summary>
    /// Base walking speed; Escape doubles it to 4 units per second.
    /// </summary>
    private float defaultMoveSpeed = 2;
    [HideInInspector]
    public float hitPoints = 100f;
    private float moveSpeed;
    private bool moveForward = true;
    bool isAttack;

    /// <summary>
    /// moveSpeed as it was when Freeze ran; UnFreeze gives it back to the agent.
    /// </summary>
    private float frozenSpeed;

    AnimalHealthBarHandler myHealthBarHandler;

    FPSPlayer player;

    public enum States
    {
        Walk,
        Idle,
        Freeze,
        Attack,
        Escape,
        Dead,
        LevelFail
    }

    public bool wolfHowl;
    public bool lionRoar;

    /// <summary>
    /// Makes the first Idle start once, on the first frame the in-game page is showing, rather than
    /// in Start.
    /// </summary>
    bool IdleCalledAfterIntro;

    private void Start()
    {
        WayPoints = GameObject.FindGameObjectsWithTag("WayPoints");
        EscapePoints = GameObject.FindGameObjectsWithTag("EscapePoints");
        audioObj = GetComponent<AudioSource>();
        player = GameObject.Find("FPS_Player").GetComponent<FPSPlayer>();
        // AttackMode is indexed by level number minus one, so level 1 reads entry 0. A value of 1
        // makes the player the escape target, so escaping turns into running at the player.
        if (GameEnums.AttackMode[GameEnums.CurrentLevelNo - 1] == 1)
        {
            isAttack = true;
            myEscapePoint = player.transform.gameObject;
        }
        else
        {
            isAttack = false;
            // Random.Range with int arguments excludes the upper bound, so with 3 escape points
            // the index is 0, 1 or 2.
            myEscapePoint = EscapePoints[Random.Range(0, EscapePoints.Length)];
        }
        myAgent = GetComponent<NavMeshAgent>();
        moveSpeed = defaultMoveSpeed;
        myHealthBarHandler = GetComponentInChildren<AnimalHealthBarHandler>();
        // Int Range again, so the value is 20 to 29.
        idleSoundDelay = Random.Range(20, 30); 
    }

    void Update()
    {
        // Nothing moves or changes state unless the in-game page is showing.
        if(GameEnums.CurrentPage_State != GameEnums.PageStates.State_Ingame)
        {
            return;
        }

        if (myState == States.Dead)
        {
            return;
        }

        if(GameEnums.CurrentPage_State == GameEnums.PageStates.State_Ingame)
        {
            if(!IdleCalledAfterIntro)
            {
                StartCoroutine(Idle());
                IdleCalledAfterIntro = true;
            }
        }

        // At most one branch of this chain runs per frame, checked in this order: attacking,
        // global alert, arrival at the walk waypoint, then arrival at the escape target.
        if (myState == States.Attack)
        {
            if(player.hitPoints < 100)
            {
                StartCoroutine(Walk());
            }
        }
        else if (myState != States.Escape && GameEnums.alertAll)
        {
            // Once alertAll is set, every living animal that is not frozen, attacking or already
            // escaping starts Escape.
            if (myState != States.Freeze && myState != States.Attack && myState != States.Dead)
            {
                StartCoroutine(Escape());
            }
        }
        else if (myState == States.Walk && Vector3.Distance(transform.position, walkDestination.transform.position) < 2)
        {
            // Within 2 units of the walk waypoint the animal idles; Idle then starts Walk again
            // after one or two idle-clip lengths.
            StartCoroutine(Idle());
        }
        else if (myState == States.Escape && Vector3.Distance(transform.position, myEscapePoint.transform.position) < 5 && myState != States.Dead)
        {
            // Within 5 units of the escape target. In attack mode that target is the player, so
            // the animal attacks while the player has hit points left. Otherwise it has got away,
            // so it is destroyed and counted as one fewer live animal.
            if (isAttack)
            {
                if (player.hitPoints > 0) 
                {
                    StartCoroutine(Attack());
                }
                else
                {
                    StartCoroutine(Walk());
                }
            }
            else
            {
                //Destroy the animal and deduct from live animals remaining
                GameStateHandler.SharedInstance.validAnimalsRemainingInGame--;
                GameStateHandler.SharedInstance.CheckIfLevelCanBePlayedFurther();
                Destroy(gameObject);
            }
        }

        // The state check keeps Freeze from running twice. A second run would store Freeze in
        // frozenState, and UnFreeze would then restore Freeze.
        if (GameEnums.ActionBulletInPlay && myState != States.Freeze)
        {
            Freeze();
        }
        // The cameras clear TargetHited together with ActionBulletInPlay, so the end of the shot unfreezes too.
        else if (myState == States.Freeze && (GameEnums.TargetHited || !GameEnums.ActionBulletInPlay))
        {
            UnFreeze();
        }
    }

    /// <summary>
    /// Picks a random waypoint at least 5 units away, sends the agent there at base speed and plays
    /// Walk.
    /// </summary>
    IEnumerator Walk()
    {
        int wayPointIndex = 0;
        do
        {
            // Needs at least one waypoint 5 or more units away; the loop keeps drawing until it
            // finds one.
            wayPointIndex = UnityEngine.Random.Range(0, WayPoints.Length);
        }
        while(Vector3.Distance(transform.position, WayPoints[wayPointIndex].transform.position) < 5);



        walkDestination = WayPoints[wayPointIndex];
        
        myAgent.SetDestination(walkDestination.transform.position);
        moveSpeed = defaultMoveSpeed;
        myAgent.speed = moveSpeed;
        GetComponent<Animation>().Play("Walk");
        GetComponent<Animation>()["Walk"].speed = 1f;
        // myState becomes Walk only after this frame ends, so Update sees the previous state for
        // the rest of the frame.
        yield return new WaitForEndOfFrame();
        myState = States.Walk;
        yield return 0;
    }

    float idleSoundDelay = 0;

    /// <summary>
    /// Plays the idle sound, stops the agent and waits 1 or 2 idle-clip lengths (int Range(1, 3)).
    /// For example, a 3-second clip gives a wait of 3 or 6 seconds. After the wait it walks on.
    /// </summary>
    IEnumerator Idle()
    {
        PlayIdleSound();
        if (!GetComponent<Animation>().IsPlaying("Idle"))
        {
            GetComponent<Animation>().Play("Idle");
        }
        GetComponent<Animation>()["Idle"].speed = 1f;
        myAgent.speed = 0;
        myState = States.Idle;
        int randI = Random.Range(1, 3);
        yield return new WaitForSeconds(randI * GetComponent<Animation>()["Idle"].length);

        // The animal may have been killed during the wait, so Walk is not started for a dead
        // animal.
        if (myState != States.Dead) { StartCoroutine(Walk()); }
    }

    IEnumerator Howl()
    {
        GetComponent<Animation>().Play("Howl");
        GetComponent<Animation>()["Howl"].speed = 1f;
        yield return 0;
    }

    IEnumerator Roar()
    {
        PlayRoarSound();
        GetComponent<Animation>().Play("Roar");
        GetComponent<Animation>()["Roar"].speed = 1f;
        yield return 0;
    }

    /// <summary>
    /// Stops the agent and, if flagged, howls or roars for one clip length. It then runs at double
    /// speed to myEscapePoint, which is the player in attack mode.
    /// </summary>
    public IEnumerator Escape()
    {
        if (myState == States.Dead || myState == States.Attack)
        {
            yield return 0;
        }
        myAgent.speed = 0;
        // Set before the howl or roar, so Update does not start another escape while it plays.
        myState = States.Escape;
        if (wolfHowl)
        {
            StartCoroutine(Howl());
            yield return new WaitForSeconds(GetComponent<Animation>()["Howl"].length);
        }
        else if (lionRoar)
        {   
            StartCoroutine(Roar());
            yield return new WaitForSeconds(GetComponent<Animation>()["Roar"].length);
        }
        myAgent.SetDestination(myEscapePoint.transform.position);
        // With the default of 2 this gives 4.
        moveSpeed = defaultMoveSpeed * 2;
        myAgent.speed = moveSpeed;
        GetComponent<Animation>().Play("Run");
        GetComponent<Animation>()["Run"].speed = 1f;
        myState = States.Escape;
        yield return 0;
    }

    /// <summary>
    /// Turns to face the camera, stops and plays Attack at 0.8 speed. Damage is applied 2 seconds
    /// later through Invoke, which looks the method up by its name string.
    /// </summary>
    public IEnumerator Attack()
    {
        PlayAttackSound();
        transform.LookAt(GameObject.Find("FPS_Camera").transform);
        myAgent.speed = 0;
        GetComponent<Animation>().Play("Attack");
        GetComponent<Animation>()["Attack"].speed = 0.8f;
        Invoke("ApplyDamageToPlayer", 2);
        myState = States.Attack;
        yield return 0;
    }

    void ApplyDamageToPlayer()
    { 
        // No damage unless the in-game input handler reports in-game.
        if (!InputHandlerForUIPages_Ingame.SharedInstance.CheckIfInGame())
        {
            return;
        }
        // Only a player with more than 10 hit points is hit. The 100 damage is applied, and Walk
        // is scheduled 1 second later.
        if (player.hitPoints > 10)
        {
            Invoke("StartWalkingAfterPlayerDeath", 1);
            player.ApplyDamage(100);
        }
    }

    void StartWalkingAfterPlayerDeath()
    {
        StartCoroutine(Walk());
    }

    /// <summary>
    /// Saves speed and state, stops the agent and pauses every playing clip by setting its speed to
    /// 0.
    /// </summary>
    public void Freeze()
    {
        frozenSpeed = moveSpeed;
        myAgent.speed = 0;
        frozenState = myState;
        foreach(AnimationState state in GetComponent<Animation>())
        {
            if(GetComponent<Animation>().IsPlaying(state.name))
            {
                GetComponent<Animation>()[state.name].speed = 0;
            }
        }
        myState = States.Freeze;
    }

    public void UnFreeze()
    {
        print("Unfreeze");
        // Resets the agent's acceleration to 8 on resume.
        myAgent.acceleration = 8;
        moveSpeed = frozenSpeed;
        myAgent.speed = moveSpeed;
        print(frozenState);
        foreach (AnimationState state in GetComponent<Animation>())
        {
            if (GetComponent<Animation>().IsPlaying(state.name))
            {
                // Every playing clip resumes at speed 1, so an Attack clip that was playing at 0.8
                // comes back at 1.
                GetComponent<Animation>()[state.name].speed = 1;
            }
        }
        myState = frozenState;
    }

    /// <summary>
    /// Subtracts the damage. At 0 or below the animal dies; otherwise the health bar shows the new
    /// value.
    /// </summary>
    public virtual void ApplyDamage(float damage)
    {
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            GameObject.Find("FPS_Camera").transform.FindChild("ShotType").gameObject.SetActive(true);
            SoundHandlerMainCamera.SharedInstance.PlayAlertBgSound();
            myState = States.Dead;
            GetComponent<Animation>().Play("Death");
            PlayDieSound();
            // Only shots of a valid type count as kills and trigger the level check.
            if (GameStateHandler.SharedInstance.CheckIfValidShotType())
            {
                GameStateHandler.SharedInstance.NoOfTargetAnimalsKilled++;
                GameStateHandler.SharedInstance.CheckIfLevelCanBePlayedFurther();
            }
            gameObject.layer = 2; //To make it un-detectable when dead
            myAgent.speed = 0;
            Destroy(GetComponent<Rigidbody>());
            if (!GameEnums.alertAll)
            {
                // The first death alerts every other animal through Update's alert branch.
                GameEnums.alertAll = true;
            }
            // Destroys this component, not the GameObject. The body stays with its Death animation
            // playing, while Update and this component's coroutines stop.
            Destroy(this);
        }
        else
        {
            myHealthBarHandler.myHealth = hitPoints;
            myHealthBarHandler.TurnOn();
        }
    }

    /// <summary>
    /// Steps currentWaypoint back and forth across WayPoints. With 3 waypoints, starting from -1,
    /// the sequence is 0, 1, 2, 2, 1, 0, 0, 1, because each end is clamped and repeated once before
    /// the direction flips.
    /// </summary>
    void ValidateWalkPoints()
    {
        if (moveForward)
        {
            currentWaypoint++;
            if (currentWaypoint >= WayPoints.Length)
            {
                currentWaypoint = WayPoints.Length - 1;
                moveForward = false;
            }
        }
        else
        {
            currentWaypoint--;
            if (currentWaypoint < 0)
            {
                currentWaypoint = 0;
                moveForward = true;
            }
        }
    }

    AudioSource audioObj;
    public AudioClip animalIdle;
    public AudioClip animalDie;
    public AudioClip animalAttack;

    /// <summary>
    /// audioObj is fetched in Start; PlayOneShot lets clips overlap instead of cutting each other
    /// off.
    /// </summary>
    public void PlayIdleSound()
    {
        audioObj.PlayOneShot(animalIdle);
    }

    public void PlayDieSound()
    {
        audioObj.PlayOneShot(animalDie);
    }

    public void PlayAttackSound()
    {
        audioObj.PlayOneShot(animalAttack);
    }

    public AudioClip lionRoarSound;

    public void PlayRoarSound()
    {
        audioObj.PlayOneShot(lionRoarSound);
    }
}

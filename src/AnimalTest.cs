/*
 * Cycles an animal between Idle and Walk. Idle waits one idle-clip length and then starts Walk to
 * a random tagged waypoint. FixedUpdate starts Idle again once the animal comes within 5 units of
 * that waypoint. Escape, Attack, Freeze and UnFreeze are public, and nothing in this class starts
 * them. ApplyDamage kills at zero hit points, raises the global alert, counts a valid shot and
 * cancels any pending attack damage.
 */
using System.Collections;
using UnityEngine;

public class AnimalTest : MonoBehaviour
{
    public GameObject[] WayPoints;
    public Transform EscapePoint;
    int randomWaypointIndex;

    private int currentWaypoint = -1;
    private NavMeshAgent myAgent;
    public GameObject blood;
    Vector3 moveDirection;
    [SerializeField]
    States defaultState;
    States myState;
    States frozenState;
    /// <summary>
    /// Base speed of 1, so walking is at 1 and Escape runs at 2.
    /// </summary>
    private float defaultMoveSpeed = 1;
    private float hitPoints = 100f;
    private float moveSpeed;
    private bool moveForward = true;
    public bool isAttack;
    private bool isDead = false;

    private float frozenSpeed;

    AnimalHealthBarHandler myHealthBarHandler;

    FPSPlayer player;

    enum States
    {
        Idle,
        Walk,
        Freeze,
        Attack,
        Escape,
        Dead,
        LevelFail
    }

    private void Start()
    {
         WayPoints = GameObject.FindGameObjectsWithTag("WayPoints");
        myAgent = GetComponent<NavMeshAgent>();
        moveSpeed = defaultMoveSpeed;
        myHealthBarHandler = GetComponentInChildren<AnimalHealthBarHandler>();
        StartCoroutine(Idle());
        player = GameObject.Find("FPS_Player").GetComponent<FPSPlayer>();
    }

    void FixedUpdate()
    {        
        if (myState == States.Walk)
        {
            // This is checked every physics step. Idle sets myState to Idle at once, so each
            // arrival triggers it only once. If Walk picks a waypoint already within 5 units, Idle
            // starts again on the next step.
            if (Vector3.Distance(transform.position, WayPoints[randomWaypointIndex].transform.position) < 5)
            {
                print("asfasf");
                StartCoroutine(Idle());
            }
        }
    }

    IEnumerator Idle()
    {
        myState = States.Idle;
        GetComponent<Animation>().Play("Idle");
        GetComponent<Animation>()["Idle"].speed = 1f;
        myAgent.speed = 0;
        // The clip speed was just set to 1, so the wait is one clip length.
        yield return new WaitForSeconds(GetComponent<Animation>()["Idle"].speed * GetComponent<Animation>()["Idle"].length);
        StartCoroutine(Walk());
    }

    IEnumerator Walk()
    {
        // There is no minimum distance here, unlike AnimalBehaviour.Walk, so the current waypoint
        // can be picked again.
        randomWaypointIndex = UnityEngine.Random.Range(0, WayPoints.Length);
        myAgent.SetDestination(WayPoints[randomWaypointIndex].transform.position);
        // Lets the agent turn the animal to face its direction of travel.
        myAgent.updateRotation = true;
        moveSpeed = defaultMoveSpeed;
        myAgent.speed = moveSpeed;
        GetComponent<Animation>().Play("Walk");
        GetComponent<Animation>()["Walk"].speed = 1f;
        myState = States.Walk;
        yield return 0;        
    }

    public IEnumerator Escape()
    {
        myAgent.speed = 0;
        myAgent.SetDestination(EscapePoint.position);
        // 1 × 2 gives 2 units per second.
        moveSpeed = defaultMoveSpeed * 2;
        myAgent.speed = moveSpeed;
        GetComponent<Animation>().Play("Run");
        GetComponent<Animation>()["Run"].speed = 1f;
        myState = States.Escape;
        yield return 0;
    }

    public IEnumerator Attack()
    {
        transform.LookAt(GameObject.Find("FPS_Camera").transform);
        myAgent.speed = 0;
        GetComponent<Animation>().Play("Attack");
        GetComponent<Animation>()["Attack"].speed = 1f;
        // Damage is applied 2 seconds after the attack begins, only while the game page is
        // active, and not once the animal is dead.
        Invoke("ApplyDamageToPlayer", 2);
        myState = States.Attack;
        yield return 0;
    }

    void ApplyDamageToPlayer()
    {
        if (!InputHandlerForUIPages_Ingame.SharedInstance.CheckIfInGame())
        {
            return;
        }
        // There is no hit-point threshold, so every attack that gets this far deals 100 damage.
        player.ApplyDamage(100);
    }

    /// <summary>
    /// Saves speed and state, stops the agent and pauses every playing clip. A second call before
    /// UnFreeze would store Freeze as the state to restore.
    /// </summary>
    public void Freeze()
    {
        frozenSpeed = moveSpeed;
        myAgent.speed = 0;
        frozenState = myState;
        foreach (AnimationState state in GetComponent<Animation>())
        {
            if (GetComponent<Animation>().IsPlaying(state.name))
            {
                GetComponent<Animation>()[state.name].speed = 0;
            }
        }
        myState = States.Freeze;
    }

    public void UnFreeze()
    {
        moveSpeed = frozenSpeed;
        myAgent.speed = moveSpeed;
        print(frozenState);
        foreach (AnimationState state in GetComponent<Animation>())
        {
            if (GetComponent<Animation>().IsPlaying(state.name))
            {
                // Every playing clip resumes at speed 1, whatever speed it had before.
                GetComponent<Animation>()[state.name].speed = 1;
            }
        }
        myState = frozenState;
    }

    public virtual void ApplyDamage(float damage)
    {
        if (isDead)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            GameObject.Find("FPS_Camera").transform.FindChild("ShotType").gameObject.SetActive(true);
            // Every kill sets the global alert.
            GameEnums.alertAll = true;
            if (GameStateHandler.SharedInstance.CheckIfValidShotType())
            {
                GameStateHandler.SharedInstance.NoOfTargetAnimalsKilled++;
            }
            gameObject.layer = 2; //To make it un-detectable when dead
            myAgent.speed = 0;
            Destroy(GetComponent<Rigidbody>()); 
            myState = States.Dead;
            isDead = true;
            CancelInvoke("ApplyDamageToPlayer");
            GetComponent<Animation>().Play("Death");
        }
        else
        {
            myHealthBarHandler.myHealth = hitPoints;
            myHealthBarHandler.TurnOn();
        }
    }

    /// <summary>
    /// Ping-pongs currentWaypoint across WayPoints, repeating each end once. With 2 waypoints the
    /// sequence is 0, 1, 1, 0, 0, 1.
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
}

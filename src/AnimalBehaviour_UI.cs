/*
 * Runs an animal in a repeating loop. Each time the object is enabled, it records its position and
 * starts running to escapePoint at four times base speed. Within 2 units of the point it jumps
 * back to the recorded position and disables itself, so enabling it again replays the run. A
 * lethal hit counts a kill, plays Death and destroys the object after 8 seconds; other hits update
 * the health bar.
 */
using UnityEngine;
using System.Collections;

public class AnimalBehaviour_UI : MonoBehaviour
{
    Vector3 myInitialPos;
    private NavMeshAgent myAgent;
    private AnimalHealthBarHandler myHealthBarHandler;

    FPSPlayer player;

    private float defaultMoveSpeed = 2;
    private float hitPoints = 100f;
    private float moveSpeed;
    public Transform escapePoint;
    public bool isAttack;
    private bool isDead = false;

    enum States
    {
        Walk,
        Idle,
        Freeze,
        Attack,
        Escape,
        Dead,
        LevelFail
    }

    States myState;

    void OnEnable()
    {
        // The start point is recorded on every enable, not just the first.
        myInitialPos = transform.position;
        myAgent = GetComponent<NavMeshAgent>();
        moveSpeed = defaultMoveSpeed;
        myHealthBarHandler = GetComponentInChildren<AnimalHealthBarHandler>();
        StartCoroutine(Escape());
      
    }

    void Update()
    {
        if (isDead)
        {
            return;
        }


        if (Vector3.Distance(transform.position, escapePoint.position) < 2)
        {
            // The position is reset before deactivating, so the next OnEnable records the start
            // point instead of the escape point.
            transform.position = myInitialPos;
            gameObject.SetActive(false);

        }
    }

    public IEnumerator Escape()
    {
        if (myState == States.Dead || myState == States.Attack)
        {
            yield return 0;
        }

        myAgent.SetDestination(escapePoint.position);
        // 2 × 4 gives 8 units per second.
        moveSpeed = defaultMoveSpeed * 4;
        myAgent.speed = moveSpeed;

        GetComponent<Animation>().Play("Run");
        GetComponent<Animation>()["Run"].speed = 1f;
        myState = States.Escape;
        yield return 0;
    }

    public virtual void ApplyDamage(float damage)
    {
        // Stops repeated hits on a dead animal from counting more kills.
        if (isDead)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {

            GameObject.Find("FPS_Camera").transform.FindChild("ShotType").gameObject.SetActive(true);
            GameStateHandler.SharedInstance.NoOfTargetAnimalsKilled++;
            gameObject.layer = 2; //To make it un-detectable when dead
            myAgent.speed = 0;
            // Removing the Rigidbody and moving the object to layer 2 take the corpse out of
            // physics and detection while Death plays.
            Destroy(GetComponent<Rigidbody>());
            myState = States.Dead;
            isDead = true;
            GetComponent<Animation>().Play("Death");
            Destroy(gameObject, 8);
        }
        else
        {
            myHealthBarHandler.myHealth = hitPoints;
            myHealthBarHandler.TurnOn();
        }
    }
}

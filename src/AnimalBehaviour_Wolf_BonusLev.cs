/*
 * Sends a wolf running straight to the escape point at four times base speed as soon as it starts,
 * and destroys it once it is within 1 unit of that point. Lethal damage counts a kill, takes it
 * out of physics and detection, plays Death and removes the object after 8 seconds. Other hits
 * update the health bar.
 */
using System.Collections;
using UnityEngine;

public class AnimalBehaviour_Wolf_BonusLev : MonoBehaviour
{
    [HideInInspector]
    public GameObject EscapePoint;

    private float defaultMoveSpeed = 2;
    [HideInInspector]
    public float hitPoints = 100f;
    private float moveSpeed;
    public bool isAttack;
    private bool isDead = false;

    private NavMeshAgent myAgent;

    AnimalHealthBarHandler myHealthBarHandler;

    FPSPlayer player;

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

    void Start()
    {
        // FindGameObjectWithTag returns a single object, so only one of any EscapePoints-tagged
        // objects is used. The field is public but hidden in the Inspector, and it is replaced
        // here.
        EscapePoint = GameObject.FindGameObjectWithTag("EscapePoints");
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


        // The arrival threshold is 1 unit, so the wolf must get very close to the point before it
        // is removed.
        if (Vector3.Distance(transform.position, EscapePoint.transform.position) < 1f)
        {
            Destroy(gameObject);
            
        }
    }

    public IEnumerator Escape()
    {
        if (myState == States.Dead || myState == States.Attack)
        {
            yield return 0;
        }
        
        myAgent.SetDestination(EscapePoint.transform.position);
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
        if (isDead)
        {
            // Stops repeated hits on a dead wolf from counting more kills.
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {

            GameObject.Find("FPS_Camera").transform.FindChild("ShotType").gameObject.SetActive(true);
            GameStateHandler.SharedInstance.NoOfTargetAnimalsKilled++;
            gameObject.layer = 2; //To make it un-detectable when dead
            myAgent.speed = 0;
            Destroy(GetComponent<Rigidbody>());
            myState = States.Dead;
            isDead = true;
            GetComponent<Animation>().Play("Death");
            // The 8-second delay leaves time for the Death clip before the object goes.
            Destroy(gameObject, 8);
        }
        else
        {
            myHealthBarHandler.myHealth = hitPoints;
            myHealthBarHandler.TurnOn();
        }
    }
}

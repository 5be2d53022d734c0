/*
 * Flies a bird straight ahead along its own facing at flySpeed, drifts it upward toward height 30
 * while it is below 28, and destroys it after lifeTime seconds. A lethal hit counts a kill, stops
 * the wing animation and adds a Rigidbody so the body falls, then destroys it 2 seconds later.
 */
using UnityEngine;

public class AnimalBehaviour_Eagle : MonoBehaviour
{

    public Transform[] WayPoints;
    bool isDead = false;

    public float flySpeed;

    [HideInInspector]
    public float hitPoints = 100;
    States myState;

    public float lifeTime = 20;

    enum States
    {
        Fly, Freeze, Dead
    }
	// Use this for initialization
	void Start () {
        // Int Range gives a random heading from -40 to 39 degrees around the vertical axis.
        transform.rotation = Quaternion.Euler(new Vector3(0, Random.Range(-40, 40), 0));
        Destroy(gameObject, lifeTime);
    }
	
	// Update is called once per frame
	void Update () {
        if(isDead)
            return;

        if (transform.position.y < 28)
        {
            Vector3 newPos = new Vector3(transform.position.x, 30, transform.position.z);
            // Lerp with deltaTime/4 closes only a small fraction of the gap each frame, so the
            // climb slows as it goes. It stops once the bird reaches 28, before reaching 30.
            transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime / 4);
        }
        // Translate works in local space by default, so Vector3.forward is the bird's own facing.
        transform.Translate(Vector3.forward * flySpeed * Time.deltaTime);
	}

    public virtual void ApplyDamage(float damage)
    {
        // Stops a second lethal hit from counting another kill.
        if(isDead)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            GameStateHandler.SharedInstance.NoOfTargetAnimalsKilled++;
            GameObject.Find("FPS_Camera").transform.FindChild("ShotType").gameObject.SetActive(true);
            gameObject.layer = 2; //To make it un-detectable when dead
            myState = States.Dead;
            isDead = true;
            GetComponent<Animation>()["Fly"].speed = 0;
            // With a new Rigidbody, gravity drops the body during its last 2 seconds.
            gameObject.AddComponent<Rigidbody>();
            Destroy(gameObject, 2);
        }
    }
}

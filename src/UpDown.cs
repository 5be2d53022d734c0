/*
 * Bobs the object: angle advances 200 degrees a second, and each frame adds 0.02 times its sine to
 * the current height.
 */
using UnityEngine;
 
public class UpDown : MonoBehaviour {
	float angle=0;
    float maxUpAndDown = 0.02f;
    float speed = 200;
    /// <summary>
    /// Degrees-to-radians factor, pi divided by 180.
    /// </summary>
    float toRadians = 0.017453292f;
    float y = 0;

    void Update()
    {
        angle += speed * Time.deltaTime;
        if (angle > 360)
        {
            angle -= 360;
        }

        y = maxUpAndDown * Mathf.Sin(angle * toRadians);
        transform.position = new Vector3(transform.position.x, transform.position.y + y, transform.position.z);
    }
}

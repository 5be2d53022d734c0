/*
 * Spins this object about the main camera's up axis, and horizontal touch drags set how fast it
 * spins. Each physics step eases the spin speed toward 0.05 and applies it, while Update clamps it
 * to ±0.2. Touches in the bottom ninth of the screen are ignored. upgradeEffect starts a small
 * ping-pong bounce along x and names goBackToOriginal as its completion callback, which moves the
 * object back to the position saved when the effect began.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour {
    public float MoveSens = 0.5f;
    Vector3 speed = new Vector3(0, 0, 0);
    Vector3 avgSpeed;

    bool dragging = false;
    Vector3 targetSpeedX;
    public float rotationSpeed = 1f;
    public float lerpSpeed = 1f;

    Vector2 TouchPos1;
    Vector2 TouchPos2;
    float MoveSpeed;
    float Mover;
    float DragLength;
    float Sensitivity = 0.2f;
    float Pos1;
    float Pos2;

    Vector3 originalPosition;

    public void upgradeEffect()
    {
        // Saved so that goBackToOriginal has a position to return to.
        originalPosition = transform.position;
        iTween.MoveTo(gameObject,
                      iTween.Hash(
                                    "position", new Vector3(transform.position.x + 0.1f, transform.position.y, transform.position.z),
                                    "speed", 100,
                                    "easetype", iTween.EaseType.easeOutBounce,
                                    "looptype", iTween.LoopType.pingPong,
                                    "oncompletetarget", gameObject,
                                    "oncomplete", "goBackToOriginal" //what we gonna do after finish effect
                  ));

    }

    void goBackToOriginal()
    {
        iTween.MoveTo(gameObject,
                      iTween.Hash(
                                    "position", originalPosition
                      ));
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Caps the spin at 0.2 either way each frame, so a fast drag cannot spin faster than that.
        if (rotationSpeed > 0.2f)
        {
            rotationSpeed = 0.2f;
        }
        else if (rotationSpeed < -0.2f)
        {
            rotationSpeed = -0.2f;
        }
    }

    void FixedUpdate()
    {
        // The lerp factor is 2·deltaTime, so at a 0.02 s step a speed of 0.2 moves 4% of the way
        // toward 0.05 and becomes 0.194. The spin therefore settles slowly at a steady 0.05
        // instead of stopping.
        rotationSpeed = Mathf.Lerp(rotationSpeed, 0.05f, 2 * Time.deltaTime);
        transform.Rotate(Camera.main.transform.up * rotationSpeed, Space.World);
        if (Input.touchCount > 0)
        {

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                // Screen.height / 9 is integer division, so touches in roughly the bottom ninth of
                // the screen are skipped.
                if (t.position.y > Screen.height / 9)
                {
                    if (t.phase == TouchPhase.Began)
                    {
                        dragging = false;
                        Debug.Log("Touched On The Screen");
                        TouchPos1 = Input.GetTouch(0).position;
                        TouchPos2 = Input.GetTouch(0).position;
                        MoveSpeed = 0;
                        Pos1 = t.position.x;
                        Pos2 = t.position.x;

                    }
                    if (t.phase == TouchPhase.Moved)
                    {
                        Pos2 = t.position.x;
                        TouchPos2 = Input.GetTouch(0).position;
                        // Only the x part of the frame's movement is kept. A 10-pixel rightward
                        // move sets rotationSpeed to −2, which Update later clamps to −0.2, so
                        // rightward drags spin in the negative direction.
                        speed = TouchPos2 - TouchPos1;
                        speed = new Vector2(speed.x, 0);
                        MoveSpeed = speed.magnitude * 0.1f;
                        rotationSpeed = -(speed.x * 0.2f);
                        // Resetting TouchPos1 makes the next Moved step measure only the movement
                        // since this one.
                        TouchPos1 = Input.GetTouch(0).position;
                        Debug.Log("pos is " + (Pos2 - Pos1));

                        DragLength = Mathf.Clamp((Pos2 - Pos1) * Sensitivity, -2f, 2f);
                        Pos1 = t.position.x;
                        Debug.Log("Drag Length" + DragLength);
                        DragLength = Mathf.Lerp(DragLength, 0f, 0.5f * Time.deltaTime);
                        // avgSpeed trails the latest drag vector, and on any non-Moved phase speed
                        // is reset to it.
                        avgSpeed = Vector3.Lerp(avgSpeed, speed, Time.deltaTime * 5);
                    }
                    else
                    {
                        speed = avgSpeed;
                        dragging = false;
                        var step = Time.deltaTime * lerpSpeed;
                    }
                }
            }
        }
    }
}

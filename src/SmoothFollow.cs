using UnityEngine;

public class SmoothFollow : MonoBehaviour {

  /// <summary>
  /// Trails the target, widening its distance over the first second after being enabled.
  /// </summary>
  public Transform target; 
  public float minDistance ;
  public float maxDistance = 10 ; 
  public float height = 5.0f; 
  public float heightDamping = 2.0f; 
  public float rotationDamping = 3.0f; 
  private float saveTime;

  void OnEnable()
  {
	   // Starts the distance interpolation afresh each time the component is enabled.
	   saveTime = Time.time ;
  }

/// <summary>
/// LateUpdate runs after the target has moved this frame.
/// </summary>
void LateUpdate () { 
// Early out if we don't have a target 
  if (!target) 
  return; 
  float wantedRotationAngle = target.eulerAngles.y; 
  float wantedHeight = target.position.y + height; 
  float currentRotationAngle = transform.eulerAngles.y; 
  float currentHeight = transform.position.y; 

  // Damp the rotation around the y-axis 
  currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime); 
  // Damp the height 
  currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime); 
  // Set the position of the camera on the x-z plane to: 
  // distance meters behind the target 
  transform.position = target.position; 
  // Lerp clamps t to 1, so distance goes from minDistance to maxDistance over one second. With 2
  // and 10, at 0.5 s it is 6, putting the camera 30 units behind the target.
  transform.position -= Quaternion.Euler (0, currentRotationAngle, 0) * Vector3.forward * 5 * Mathf.Lerp(minDistance,maxDistance,Time.time -saveTime); 
  // Set the height of the camera 
  transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z); 
  // Always look at the target 
  transform.LookAt (target); 
}
}

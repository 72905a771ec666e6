using UnityEngine;
 
/// <summary>
/// Chase camera that stays a fixed distance behind the target's yaw. Only the heading and the
/// height are damped.
/// </summary>
public class SmoothFollowCSharp : MonoBehaviour {
     
    public Transform target;
    public float distance = 6.0f;
    public float height = 1.5f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
	
 
 	[AddComponentMenu("Camera-Control/Smooth Follow")]
    void LateUpdate () {
        // Early out if we don't have a target
        if (!target)
            return;
 
         // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
         
        // Each frame closes rotationDamping * deltaTime of the remaining gap. At 3 and 60 fps that
        // is 5%. LerpAngle takes the short way across the 0/360 wrap.
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
 
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
 
        // Damp the height
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
         
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Only the damped yaw sets the horizontal offset, so the target's pitch and roll are
        // ignored. The next step replaces the height.
        transform.position -= currentRotation * Vector3.forward * distance;
 
        // Set the height of the camera
        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

		
        // Always look at the target
        transform.LookAt (target); 
    }
}

/*
 * Each frame, casts a ray 10 units straight down and sets the parent's HandleTyreGrip downforce
 * and Rigidbody constraints. A hit while isEnter is true applies 600000 with frozen rotation and
 * clears isEnter after 3 seconds. A hit otherwise applies 150000 with no constraints. With no hit,
 * 150000 is added every frame.
 */
using UnityEngine;

public class RayCastControllerScript : MonoBehaviour
{
	public static RayCastControllerScript instance;
	float angle;
	[HideInInspector]
	public int currentPassengers;

	void Awake()
	{
		instance = this;


	}
	
	
	void Update()
	{
		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, 10)) {
			Debug.DrawLine (transform.position, hit.point, Color.red);
			if (RCC_CameraConfig.instance.isEnter) {
				GetComponentInParent<HandleTyreGrip> ().downforce = 600000;
				GetComponentInParent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
				LeanTween.delayedCall (3.0f, MakeContactFalse).setIgnoreTimeScale (true);
			} else {
				RCC_CameraConfig.instance.isEnter = false;
				GetComponentInParent<HandleTyreGrip> ().downforce = 150000;
				GetComponentInParent<Rigidbody> ().constraints = RigidbodyConstraints.None;
			}
		} else {
			GetComponentInParent<HandleTyreGrip> ().downforce += 150000;
			GetComponentInParent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
		}
	}

	void MakeContactFalse()
	{
		RCC_CameraConfig.instance.isEnter = false;
	}

}

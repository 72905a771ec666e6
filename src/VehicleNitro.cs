/*
 * Adds a nitro boost to a vehicle body. In Impulse mode a key press gives one forward push; in
 * Acceleration mode, while the UIManager Nos flag is set and brake input is not 1, it pushes every
 * physics step below maxVelocity. It also widens the camera FOV and shows the afterburner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class VehicleNitro : MonoBehaviour {
	public enum Mode{Acceleration,Impulse};
	public Mode mode;
	public float value=10f;
	public float maxVelocity=50f;   
	public KeyCode key=KeyCode.N;
	public float CameraFovSpeed=10f;
   
	private Rigidbody m_rigidbody;
	public GameObject AfterBurner;
	public Camera mainCam;

	public float minFOV;
	public float MaxFOV;


	void OnEnable(){
		
		m_rigidbody=GetComponent<Rigidbody>();
        // This replaces any camera set in the Inspector, each time the component is enabled.
        mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

	}

	void Update () {
		if(mode==Mode.Impulse && Input.GetKeyDown(key)){
			if(m_rigidbody.velocity.magnitude<maxVelocity){
				m_rigidbody.AddRelativeForce(Vector3.forward*value,ForceMode.Impulse);
			}
		}
	}


	void FixedUpdate () {
		
		if (UIManager.instance)
		{
			if (UIManager.instance.Nos  && gameObject.GetComponent<RCC_CarControllerV3>().brakeInput!=1 && mode == Mode.Acceleration)
			{
				if (m_rigidbody.velocity.magnitude < maxVelocity)
				{
					m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.Acceleration);
				}

				if (mainCam.fieldOfView < MaxFOV)
				{

					// In FixedUpdate, deltaTime is the fixed step, so speed 10 at 0.02 s adds 0.2
					// per step.
					mainCam.fieldOfView += CameraFovSpeed * Time.deltaTime;
				}
				AfterBurner.SetActive(true);

			}


			if (!UIManager.instance.Nos)
			{
				AfterBurner.SetActive(false);
				if (mainCam.fieldOfView > minFOV)
				{

					mainCam.fieldOfView -= CameraFovSpeed * Time.deltaTime;
				}
				else if (mainCam.fieldOfView < minFOV)
				{
					mainCam.fieldOfView = minFOV;
				}
			}


		}

	}
}

using UnityEngine;

/// <summary>
/// Sits on the vehicle and reports the round's outcome to UIManager: entering the level's parking
/// point completes it, and striking an obstacle ends it as a crash.
/// </summary>
public class VehicleOutcome : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "ParkingPoint") {
			UIManager.instance.gamecomplete = true;
		}
	}

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "Obstacle") {
			UIManager.instance.gameOver = true;
		}
	}
}

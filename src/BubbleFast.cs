using UnityEngine;

/// <summary>
/// Pulses its button's scale while enabled, on unscaled time so a paused game still pulses;
/// disabling it puts the scale back.
/// </summary>
public class BubbleFast : MonoBehaviour {

	public float speed = 8f;
	public float amount = 0.1f;

	Vector3 startScale;
	float startTime;

	void OnEnable () {
		startScale = transform.localScale;
		startTime = Time.unscaledTime;
	}

	void Update () {
		transform.localScale = startScale * (1 + amount * Mathf.Sin ((Time.unscaledTime - startTime) * speed));
	}

	void OnDisable () {
		transform.localScale = startScale;
	}
}

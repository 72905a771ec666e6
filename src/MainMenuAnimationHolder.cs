/*
 * Slides the main menu UI into place after a short delay. The headers move first with an elastic
 * ease, then each right and left object pair moves one pair at a time at 0.1-second steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuAnimationHolder : MonoBehaviour {

	public GameObject[] objects_Right;
	public GameObject[] objects_Left;
	public GameObject[] headerObjects;

	// Use this for initialization
	void Start () {
		StartCoroutine (Animate_Objects ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator Animate_Objects(){
		yield return new WaitForSeconds (0.3f);
		for (int i = 0; i < headerObjects.Length; i++) {
			LeanTween.move (headerObjects [i].GetComponent<RectTransform> (), Vector3.zero, 0.45f).setIgnoreTimeScale (true).setEaseOutElastic();
		}
		yield return new WaitForSeconds (0.5f);

		// The left array is read with the right array's index, so it needs at least as many items.
		for (int i = 0; i < objects_Right.Length; i++) {
			yield return new WaitForSeconds (0.1f);
			LeanTween.move (objects_Right [i].GetComponent<RectTransform> (), Vector3.zero, 0.1f).setIgnoreTimeScale (true);
			LeanTween.move (objects_Left [i].GetComponent<RectTransform> (), Vector3.zero, 0.1f).setIgnoreTimeScale (true);
		}
	}
}

/*
 * After 3.5 seconds, loads "Truck Selection" through LoadingManager.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	void Start () {
		Invoke ("LoadScene", 3.5f);
	}
	
	void LoadScene()
	{
		LoadingManager.instance.LoadLevel ("Truck Selection");
	}
}

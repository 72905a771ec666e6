/*
 * Builds the play scene for the level stored in the "Level" pref. It spawns the environment and a
 * copy of the parking points, activates only the parking point for that level, and places the
 * chosen vehicle at the matching spawn point. Each frame it records how far the vehicle is from
 * that spawn. On level 1 it runs a timed tutorial that SKIP can stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	public static GamePlayManager instance;

	public Light directionalLight;

	public GameObject spawn_Points_Holder, parking_Points_Holder;
	public GameObject environment;
	public Transform[] vehicleList;

	 List<GameObject> parking_Points;
	 List<GameObject> spawn_Points;
	 Transform active_Vehicle;

	/// <summary>
	/// Written every frame by Update and exposed for other scripts through the static instance.
	/// </summary>
	[HideInInspector]
	public float distanceCovered;

	int levelNum;

	GameObject tempLevel;

	public GameObject tutorial;
	public GameObject[] TutorialObj;
	// Use this for initialization
	void Awake () {
		instance = this;

		parking_Points = new List<GameObject> ();
		spawn_Points = new List<GameObject> ();

		levelNum = PlayerPrefs.GetInt ("Level");


		//spawing environment
		Instantiate(environment);

		//Spawning parking points
		tempLevel = Instantiate(parking_Points_Holder);

		// Children are paired by index, so the parking copy needs at least as many children as the
		// spawn holder.
		for(int i = 0; i < spawn_Points_Holder.transform.childCount; i++){
			spawn_Points.Add(spawn_Points_Holder.transform.GetChild(i).gameObject);
			parking_Points.Add(tempLevel.transform.GetChild(i).gameObject);
			parking_Points[i].SetActive (false);
		}

		// Levels count from 1 and children from 0: Level 3 uses child index 2, and a Level of 0
		// would index -1 and throw.
		parking_Points [levelNum - 1].SetActive (true);

		//Spawning Vehicle
		active_Vehicle = Instantiate(vehicleList[PlayerPrefs.GetInt("Vehicle")],spawn_Points[levelNum - 1].transform.position,spawn_Points[levelNum - 1].transform.rotation);

		active_Vehicle.gameObject.SetActive(true);

	}
	void Start () {
		CheckGameSettings ();
		if (levelNum == 1) {
			tutorial.SetActive (true);
			// Started by its string name so that StopCoroutine in SKIP can stop it by the same
			// name.
			StartCoroutine ("TUTORIAL");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Measured from this level's spawn point.
		distanceCovered = Vector3.Distance (spawn_Points [levelNum - 1].transform.position, active_Vehicle.transform.position);
	}

	private void CheckGameSettings(){
		//QUALITY
		if (PlayerPrefs.GetInt ("Quality", 0) == 0) {
			
		} else if (PlayerPrefs.GetInt ("Quality", 0) == 1) {
			
		} else if (PlayerPrefs.GetInt ("Quality", 0) == 2) {
			
		}
	}

	IEnumerator TUTORIAL(){
		// Shows each object for two seconds in turn and hides the tutorial panel after the last
		// one; with no objects the panel stays shown.
		for (int i = 0; i < TutorialObj.Length; i++) {
			TutorialObj [i].SetActive (true);
			yield return new WaitForSeconds (2f);
			TutorialObj [i].SetActive (false);
			if (i == TutorialObj.Length-1) {
				tutorial.SetActive (false);
			}
		}
	}
	public void SKIP(){
		tutorial.SetActive (false);
		StopCoroutine ("TUTORIAL");
	}
}

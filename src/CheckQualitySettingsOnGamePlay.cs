using UnityEngine;
using UnityEngine.PostProcessing;

/// <summary>
/// Applies the stored settings when gameplay starts. For Sound and Music, 0 means on, and 0 is also
/// the value when the key is unset.
/// </summary>
public class CheckQualitySettingsOnGamePlay : MonoBehaviour {

	public Light directionalLight;
	public GameObject soundSource;
	public GameObject musicSource;

	// Use this for initialization
	void Start () {
		CheckSettings ();
	}
		
	//CHECK ANY INITIAL SETTINGS
	private void CheckSettings() {
		//SOUND
		if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			soundSource.SetActive (true);
		} else {
			soundSource.SetActive (false);
		}

		//MUSIC
		if (PlayerPrefs.GetInt ("Music", 0) == 0) {
			musicSource.SetActive (true);
		} else {
			musicSource.SetActive (false);
		}

		//QUALITY
		if (PlayerPrefs.GetInt ("Quality", 0) == 0) {
			// Quality 0 turns post-processing off, and 1 and 2 both turn it on. The main camera
			// needs a PostProcessingBehaviour.
			Camera.main.GetComponent<PostProcessingBehaviour> ().enabled = false;
		} else if (PlayerPrefs.GetInt ("Quality", 0) == 1) {
			Camera.main.GetComponent<PostProcessingBehaviour> ().enabled = true;
		} else if (PlayerPrefs.GetInt ("Quality", 0) == 2) {
			Camera.main.GetComponent<PostProcessingBehaviour> ().enabled = true;
		}

	
		//GRAPHICS
		if (PlayerPrefs.GetInt ("Graphics", 0) == 0) {
			// Graphics 0 gives no shadows and 1 gives soft ones. Any other value leaves the light
			// as it is.
			directionalLight.shadows = LightShadows.None;
		} else if (PlayerPrefs.GetInt("Graphics", 0) == 1){
			directionalLight.shadows = LightShadows.Soft;
		}

           
}
}

/*
 * Runs the settings screen for graphics, controls, sound and music. Awake snapshots the saved
 * prefs, and CheckSettings applies them to the glows, audio sources, RCC controller and quality
 * level. Each button handler applies its choice and writes the pref at once. CancelSettings writes
 * the snapshot back. Update keeps the graphics arrows' interactable state in step with the working
 * graphics value.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingsManager : MonoBehaviour {

	public static GameSettingsManager instance;

	public GameObject[] controlsGlow;
	public GameObject[] musicglow;
	public GameObject[] soundsGlow;
	public Text gfxText;

	public AudioSource soundAudioSource, musicAudioSource;

	/// <summary>
	/// These four hold the values as loaded in Awake and are not changed afterwards; they serve
	/// only as the restore point for CancelSettings.
	/// </summary>
	int gfxValue;
	int controlsValue;
	int soundsValue;
	int musicValue;

	/// <summary>
	/// The working graphics level that the arrows change, starting from the saved value.
	/// </summary>
	int tempValueofGraphics;

	public Button leftGfxButton, rightGfxButton;

	void Awake(){
		instance = this;
		//setting the initial settings from play prefs
		gfxValue = PlayerPrefs.GetInt ("Graphics");
		controlsValue = PlayerPrefs.GetInt ("Controls", 0);
		soundsValue = PlayerPrefs.GetInt ("Sound", 0);
		musicValue = PlayerPrefs.GetInt ("Music", 0);
		tempValueofGraphics = gfxValue;

	}
	void Start () {
		CheckSettings ();
		Debug.Log ("Music :" + PlayerPrefs.GetInt ("Music"));
		Debug.Log ("Sound :" + PlayerPrefs.GetInt ("Sound"));

	}

	void Update(){
		// Runs every frame over the range 0 to 2, so the arrow states follow tempValueofGraphics
		// and replace whatever CheckSettings set.
		SetLeftRightButtonsOfGfx (tempValueofGraphics, 0, 2);
	}


	#region PUBLIC FUNCTIONS

	//public function for CANCEL button
	public void CancelSettings(){
		// Because every handler saves its pref immediately, writing the Awake snapshot back is
		// what undoes the changes in the stored prefs.
		PlayerPrefs.SetInt ("Graphics", gfxValue);
		PlayerPrefs.SetInt ("Controls", controlsValue);
		PlayerPrefs.SetInt ("Sound", soundsValue);
		PlayerPrefs.SetInt ("Music", musicValue);
	}

	//public function for GRAPHICS right arrow button
	public void SetGfxRight(){
		// Steps the working level up by one, shows its name, applies it as the Unity quality level
		// index and saves it to "Graphics".
		tempValueofGraphics++;
		if(tempValueofGraphics == 0){
			gfxText.text = "Low";
		}
		else if(tempValueofGraphics == 1){
			gfxText.text = "Medium";
		}
		else if(tempValueofGraphics == 2){
			gfxText.text = "High";
		}
		QualitySettings.SetQualityLevel (tempValueofGraphics);
		PlayerPrefs.SetInt ("Graphics", tempValueofGraphics);
	}
	//public function for GRAPHICS left arrow button
	public void SetGfxLeft(){
		// Same steps as SetGfxRight, but one level down.
		tempValueofGraphics--;
		if(tempValueofGraphics == 0){
			gfxText.text = "Low";
		}
		else if(tempValueofGraphics == 1){
			gfxText.text = "Medium";
		}
		else if(tempValueofGraphics == 2){
			gfxText.text = "High";
		}

		QualitySettings.SetQualityLevel (tempValueofGraphics);
		PlayerPrefs.SetInt ("Graphics", tempValueofGraphics);
	}
	//public function for SOUND button 
	public void SetSound(int _index){
		for (int i = 0; i < soundsGlow.Length; i++) {
			soundsGlow [i].SetActive (false);
		}
		// Index 0 means sound on and 1 means off, the same meaning the "Sound" pref has in the
		// other scenes. Any other index leaves every glow off and the source unchanged but is
		// still saved.
		if (_index == 0) {
			soundsGlow[_index].SetActive (true);
			soundAudioSource.gameObject.SetActive (true);
		} else if (_index == 1) {
			soundsGlow [_index].SetActive (true);
			soundAudioSource.gameObject.SetActive (false);
		}
		PlayerPrefs.SetInt ("Sound", _index);
	}

	//public function for MUSIC button
	public void SetMusic(int _index){
		for (int i = 0; i < musicglow.Length; i++) {
			musicglow [i].SetActive (false);
		}
		// Same scheme as SetSound: 0 turns music on, 1 turns it off.
		if (_index == 0) {
			musicglow[_index].SetActive (true);
			musicAudioSource.gameObject.SetActive (true);
		} else if (_index == 1) {
			musicglow[_index].SetActive (true);
			musicAudioSource.gameObject.SetActive (false);
		}
		PlayerPrefs.SetInt ("Music", _index);
	}
	//public function for CONTROLS button
	public void SetControls(int _index){
		for (int i = 0; i < controlsGlow.Length; i++) {
			controlsGlow [i].SetActive (false);
		}
		// Maps 0 to 3 onto the RCC mobile controller types touch screen, steering wheel, joystick
		// and gyro, lighting the glow with the same index.
		if (_index == 0) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
			controlsGlow [_index].SetActive (true);
		} else if (_index == 1) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
			controlsGlow[_index].SetActive (true);
		} else if (_index == 2) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Joystick;
			controlsGlow[_index].SetActive (true);
		} else if (_index == 3) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
			controlsGlow [_index].SetActive (true);
		}
		PlayerPrefs.SetInt ("Controls", _index);
	}

	#endregion



	#region CORE FUNCTIONS

	private void CheckSettings() {
		//setting controlsValue in scene
		for (int i = 0; i < controlsGlow.Length; i++) {
			controlsGlow [i].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Controls", 0) == 0) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
			controlsGlow [0].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Controls", 0) == 1) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
			controlsGlow [1].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Controls", 0) == 2) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Joystick;
			controlsGlow [2].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Controls", 0) == 3) {
			RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
			controlsGlow [3].SetActive (true);
		}

		//sound
		for (int i = 0; i < soundsGlow.Length; i++) {
			soundsGlow [i].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			soundsGlow [0].SetActive (true);
			soundAudioSource.gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			soundsGlow [1].SetActive (true);
			soundAudioSource.gameObject.SetActive (false);
		}

		//Music
		for (int i = 0; i < musicglow.Length; i++) {
			musicglow [i].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Music", 0) == 0) {
			musicglow [0].SetActive (true);
			musicAudioSource.gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("Music", 0) == 1) {
			musicglow [1].SetActive (true);
			musicAudioSource.gameObject.SetActive (false);
		}

		//Graphics
		if (gfxValue == 0) {
			gfxText.text = "Low";
			leftGfxButton.interactable = false;
			rightGfxButton.interactable = true;
		} else if (gfxValue == 1) {
			gfxText.text = "Medium";
			leftGfxButton.interactable = false;
			rightGfxButton.interactable = false;
		} else if (gfxValue == 2) {
			gfxText.text = "High";
			leftGfxButton.interactable = true;
			rightGfxButton.interactable = false;
		}
		QualitySettings.SetQualityLevel(gfxValue);
	}

	/// <summary>
	/// For the range 0 to 2, a value of 1 enables both arrows, 0 disables only the left arrow and 2
	/// disables only the right arrow.
	/// </summary>
	private void SetLeftRightButtonsOfGfx(int number, int min, int max) {
		if (number != min && number != max){
			rightGfxButton.interactable = true;
			leftGfxButton.interactable = true;
		}
		if (number == min){
			rightGfxButton.interactable = true;
			leftGfxButton.interactable = false;
		}
		if (number == max){
			rightGfxButton.interactable = false;
			leftGfxButton.interactable = true;
		}
	}

	#endregion

}

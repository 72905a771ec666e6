/*
 * Runs a mode menu. Escape toggles an exit dialog, with isExit mirroring whether it is shown. Each
 * mode button shows the loading object, stores the mode name under "Mode" and loads that mode's
 * scene asynchronously. Link buttons open whatever URL string their caller passes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class ModeSelection : MonoBehaviour {
	
	public GameObject loading, exitDlg;
	
	bool isExit;
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1.0f;
	}

	

	void Update ()
	{
		// Only one branch runs per press, so a single Escape either opens or closes the dialog.
		if (Input.GetKeyDown (KeyCode.Escape) && !isExit) {
			exitDlg.SetActive (true);
			isExit = true;
		} else if (Input.GetKeyDown (KeyCode.Escape) && isExit) {
			exitDlg.SetActive (false);
			isExit = false;
		}
	}

	public void YesExit(){
		Application.Quit ();
	}

	public void NoExit(){
		exitDlg.SetActive (false);
		isExit = false;
	}
	
	
	
	public void TrainingMode()
	{
		loading.SetActive(true);
		PlayerPrefs.SetString("Mode","Training");
		SceneManager.LoadSceneAsync("Vehicle Selection");
	}
	
	public void CarrierMode()
	{
		loading.SetActive(true);
		PlayerPrefs.SetString("Mode","Carrier");
		SceneManager.LoadSceneAsync("LevelSelection");
	}
	
	
	
	public void MoreApps(string moreApps)
	{
		Application.OpenURL (moreApps);
	}
	
	public void Rateus(string rateUs)
	{
		Application.OpenURL (rateUs);
	}
	
	public void PrivacyPolicy(string Policy)
	{
		Application.OpenURL (Policy);
	}
	



}

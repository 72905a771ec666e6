/*
 * Shows the end-of-level screen based on the result stored in the "GameOver" pref. On
 * "LevelComplete" it may unlock the next level, enables the next button below level 10 and draws a
 * random earning. On "Crash" it shows the crash panel. Awake first mutes the two audio sources
 * from the Sound and Music prefs, where 0 means on, and the buttons hand scene loads to
 * LoadingManager and ad calls to AdsLoader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public GameObject crash;
	public GameObject levelComplete;
	public GameObject rateUs;
	public GameObject loading;
	public GameObject nextButton;
	public GameObject restart;

	private int  totalEarning;
	private int levelpref;
	// Use this for initialization

	public AudioSource source;
	public AudioSource musicSource;
	void Awake () {
		levelpref = PlayerPrefs.GetInt ("Level");
		if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
			source.mute = false;
		} else {
			source.mute = true;
		}
		if (PlayerPrefs.GetInt ("Music", 0) == 0) {
			musicSource.mute = false;
		} else {
			musicSource.mute = true;
		
		}



	}
	void Start () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if(PlayerPrefs.GetString("GameOver") == "LevelComplete"){
			rateUs.SetActive (true);
			// Unlocks the next level only when the finished level is the highest unlocked one, so
			// replaying an older level unlocks nothing, and never past the last level, 10.
			if (PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level") && PlayerPrefs.GetInt ("Level") < 10) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}

			levelComplete.SetActive(true);
			// Level 10 is the last, so from there the next button is switched off along with its
			// BubbleFast.
			if (PlayerPrefs.GetInt ("Level") < 10) {
				nextButton.GetComponent<BubbleFast> ().enabled = true;
				nextButton.GetComponent<Button>().interactable = true;
			} else {
				nextButton.GetComponent<BubbleFast> ().enabled = false;
				nextButton.GetComponent<Button> ().interactable = false;
			}
			// Random.Range with ints excludes the upper bound, so Earning is 350 to 649.
			PlayerPrefs.SetInt("Earning",Random.Range(350,650));
		}

		if(PlayerPrefs.GetString("GameOver") == "Crash"){
			crash.SetActive(true);
			restart.GetComponent<BubbleFast> ().enabled = true;
		}
		// Runs for both results and adds whatever Earning is stored at that moment, e.g. 1000 plus
		// 400 saves 1400.
		totalEarning = PlayerPrefs.GetInt ("TotalEarning") + PlayerPrefs.GetInt ("Earning");
		PlayerPrefs.SetInt ("TotalEarning", totalEarning);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void NextBtnFun(){
		AdsLoader.instance.GameOver_NextAds ();

		// Level is raised before the load because the Game Play scene reads it in Awake to pick
		// its spawn and parking point.
		PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
        loading.SetActive(true);
        loading.GetComponent<LoadingManager>().LoadLevel("Game Play");
    }
    public void RestartBtnFun(){
		loading.SetActive (true);
		loading.GetComponent<LoadingManager> ().LoadLevel("Game Play");
		AdsLoader.instance.GameOver_RestartAds ();
   }
    public void HomeBtnFun(){
		loading.SetActive (true);
		loading.GetComponent<LoadingManager> ().LoadLevel("Truck Selection");
		AdsLoader.instance.GameOver_HomeAds ();
   }
	public void RateUs(){
		// The market scheme with the app identifier opens this app's store page.
		Application.OpenURL ("market://details?id="+Application.identifier);
	}
}

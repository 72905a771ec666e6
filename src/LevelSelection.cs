/*
 * Sets up the level buttons from the "UnlockedLevel" pref and loads Game Play for an unlocked
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelection : MonoBehaviour {
	public static LevelSelection instance;
	public GameObject loading;
	public Button[] levelsHolder;

	int unlockLevelNum;
	int levelNumber;
	bool isRateUS;
	// Use this for initialization
	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		instance = this;
		// A missing key reads as 0, so a first run stores 1 and unlocks level one.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		} else {
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		}

		UnlockLevels (unlockLevelNum);
	}
	void Start () {
		Time.timeScale = 1;
		levelNumber = 1;
	}

	void UnlockLevels(int num){
		// Hides the first child of each unlocked button and enables it. The count must not exceed
		// the number of buttons, and the BubbleFast effect goes on the highest unlocked one.
		for (int i = 0; i < num; i++) {
			levelsHolder [i].transform.GetChild (0).gameObject.SetActive (false);
			levelsHolder [i].interactable = true;
		}
		levelsHolder [unlockLevelNum - 1].GetComponent<BubbleFast> ().enabled = true;
	}
	public void LoadLevel(int levelNum){
		// Locked levels are ignored; the chosen level is saved for the Game Play scene to read.
		if (unlockLevelNum >= levelNum) {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("Level", levelNum);
			SceneManager.LoadScene ("Game Play");
		}
	}

}

using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the game's ads. Kept across scenes, so every screen reaches it through instance.
/// </summary>
public class AdsLoader : MonoBehaviour {

	public static AdsLoader instance;

	public string interstitialPlacement = "video";
	public string rewardedPlacement = "rewardedVideo";
	// Added to "TotalEarning" when the rewarded video is watched to the end.
	public int freeCashReward = 500;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void ShowInterstitial () {
		Advertisement.Show (interstitialPlacement);
	}

	public void GameOver_NextAds () {
		ShowInterstitial ();
	}

	public void GameOver_RestartAds () {
		ShowInterstitial ();
	}

	public void GameOver_HomeAds () {
		ShowInterstitial ();
	}

	public void PauseMenuAds () {
		ShowInterstitial ();
	}

	public void Pause_HomeAds () {
		ShowInterstitial ();
	}

	public void Pause_RestartAds () {
		ShowInterstitial ();
	}

	public void MainMenu_Ads () {
		ShowInterstitial ();
	}

	public void FreeCash () {
		Advertisement.Show (rewardedPlacement, new ShowOptions { resultCallback = FreeCashResult });
	}

	void FreeCashResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") + freeCashReward);
		}
	}
}

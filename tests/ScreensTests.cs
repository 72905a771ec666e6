using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The splash, mode and level selection, and game over screens.
public class ScreensTests : Play {

	[Fact]
	public void SplashOpensTheShowroomAfterThreeAndAHalfSeconds () {
		// The switch happens at 3.5 seconds: still Splash at 3.4, the showroom at 3.6. AdsLoader
		// and PurchasingScript carry over into the showroom.
		Open ("Splash");
		Do ("wait 3.4");
		Assert.Equal ("Splash", Engine.scene);
		Do ("wait 0.2");
		Assert.Equal ("Truck Selection", Engine.scene);
		Assert.NotNull (Find ("AdsLoader"));
		Assert.NotNull (Find ("PurchasingScript"));
	}

	[Fact]
	public void BubblePulsesOnlyWhileEnabled () {
		Open ("LevelSelection");
		// Only level 1 pulses here. Disabling its BubbleFast resets the scale to 1 immediately,
		// without waiting a frame.
		Do ("wait 0.5");
		Assert.Equal (1, Find ("Level 2").transform.localScale.x);
		Assert.NotEqual (1, Find ("Level 1").transform.localScale.x);
		Get<BubbleFast> ("Level 1").enabled = false;
		Assert.Equal (1, Find ("Level 1").transform.localScale.x);
	}

	[Fact]
	public void ModeSelectionSavesTheModeAndOpensItsScene () {
		Open ("Mode Selection");
		// Escape toggles the exit dialog.
		Do ("key Escape", "wait 0.1");
		Assert.NotNull (Find ("ExitDialog"));
		Do ("key Escape", "wait 0.1");
		Assert.Null (Find ("ExitDialog"));
		// Both modes are saved under "Mode". Training opens vehicle selection and Carrier opens
		// level selection.
		Do ("call ModeSelection.MoreApps https://example.com/apps", "call ModeSelection.TrainingMode", "wait 0.1");
		Assert.Contains ("Opening URL: https://example.com/apps", Output);
		Assert.Equal ("Training", PlayerPrefs.GetString ("Mode"));
		Assert.Equal ("Vehicle Selection", Engine.scene);
		Open ("Mode Selection");
		Do ("call ModeSelection.CarrierMode", "wait 0.1");
		Assert.Equal ("Carrier", PlayerPrefs.GetString ("Mode"));
		Assert.Equal ("LevelSelection", Engine.scene);
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevels () {
		// Levels up to UnlockedLevel are interactable. LoadLevel on a locked level leaves the
		// scene unchanged.
		PlayerPrefs.SetInt ("UnlockedLevel", 2);
		Open ("LevelSelection");
		Assert.True (Get<Button> ("Level 2").interactable);
		Assert.False (Get<Button> ("Level 3").interactable);
		Assert.True (Get<BubbleFast> ("Level 2").enabled);
		Do ("call LevelSelection.LoadLevel 3", "wait 0.1");
		Assert.Equal ("LevelSelection", Engine.scene);
		Do ("call LevelSelection.LoadLevel 2", "wait 0.1");
		Assert.Equal ("Game Play", Engine.scene);
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
	}

	/// <summary>
	/// TotalEarning starts at 100 on every call, so reward ranges can be checked against it.
	/// </summary>
	static void Over (string outcome, int level, int unlocked) {
		Engine.Reset ();
		PlayerPrefs.SetString ("GameOver", outcome);
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("UnlockedLevel", unlocked);
		PlayerPrefs.SetInt ("TotalEarning", 100);
		Open ("Game Over");
		Do ("wait 0.1");
	}

	[Fact]
	public void GameOverPaysUnlocksAndMovesOn () {
		// Completing the highest unlocked level unlocks the next one. The reward adds 350 to 649
		// to the starting 100.
		Over ("LevelComplete", 3, 3);
		Assert.NotNull (Find ("RateUs"));
		Assert.Equal (4, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.True (Get<Button> ("Next").interactable);
		Assert.True (Get<BubbleFast> ("Next").enabled);
		Assert.InRange (PlayerPrefs.GetInt ("TotalEarning"), 450, 749);
		Do ("call GameOver.RateUs", "call GameOver.NextBtnFun", "wait 0.1");
		Assert.Contains ("Opening URL: market://details?id=com.example.parking", Output);
		Assert.Contains ("Ad shown: video", Output);
		Assert.Equal (4, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("Game Play", Engine.scene);

		// Completing a lower level leaves the unlock count alone. Level 10 is the last, so Next is
		// disabled and the count stays 10.
		Over ("LevelComplete", 2, 3);
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
		Over ("LevelComplete", 10, 10);
		Assert.False (Get<Button> ("Next").interactable);
		Assert.Equal (10, PlayerPrefs.GetInt ("UnlockedLevel"));

		Over ("Crash", 2, 3);
		Assert.NotNull (Find ("Crash"));
		Assert.Null (Find ("LevelComplete"));
		Assert.True (Get<BubbleFast> ("Restart").enabled);
		Do ("call GameOver.RestartBtnFun", "wait 0.1");
		Assert.Equal ("Game Play", Engine.scene);
		Over ("Crash", 2, 3);
		Do ("call GameOver.HomeBtnFun", "wait 0.1");
		Assert.Equal ("Truck Selection", Engine.scene);

		// With Music at 1 and no Sound pref, only the music source is muted.
		Engine.Reset ();
		PlayerPrefs.SetInt ("Music", 1);
		Open ("Game Over");
		Assert.Equal (1, AudioListener.volume);
		Assert.False (Get<AudioSource> ("Sound").mute);
		Assert.True (Get<AudioSource> ("Music").mute);
	}
}

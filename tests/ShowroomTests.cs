/*
 * Exercises the truck-selection scene through the Play base class: vehicle arrows and buying, the
 * level panel, first-run privacy, Escape handling, free cash, purchases and ads, settings, the
 * intro slide-in and the typed objective. xUnit builds a new instance for each fact, so each one
 * begins in a freshly opened scene. Tests that need preset PlayerPrefs call Engine.Reset, set the
 * keys and then reopen the scene. Waits sit between calls and assertions so that time-driven
 * changes have happened before they are checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The showroom: MainMenuScript with its panels, settings and intro.
public class ShowroomTests : Play {

	/// <summary>
	/// The 0.1 wait after opening gives the scene time before any fact runs its checks.
	/// </summary>
	public ShowroomTests () {
		Open ("Truck Selection");
		Do ("wait 0.1");
	}

	[Fact]
	public void ArrowsStepThroughTheVehiclesAndSwitchOffAtEitherEnd () {
		// At start the first vehicle is shown, so Left is off and Right is on.
		Assert.False (Get<Button> ("Left").interactable);
		Assert.True (Get<Button> ("Right").interactable);
		// Seven right steps from the first vehicle reach the eighth, where Right switches off.
		for (int i = 0; i < 7; i++) {
			Do ("call MainMenuScript.RightFun");
		}
		Do ("wait 0.1");
		Assert.False (Get<Button> ("Right").interactable);
		Assert.True (Get<Button> ("Left").interactable);
		Assert.Equal ("2500 XP", Find ("Price").GetComponent<Text> ().text);
		// The eighth clone is expected at x 70 and the first clone is no longer found.
		Assert.Equal (70, Find ("Vehicle 8(Clone)").transform.position.x);
		Assert.Null (Find ("Vehicle 1(Clone)"));
		// One left step turns Right back on and shows the seventh vehicle's price of 2000 XP.
		Do ("call MainMenuScript.LeftFun", "wait 0.1");
		Assert.True (Get<Button> ("Right").interactable);
		Assert.Equal ("2000 XP", Find ("Price").GetComponent<Text> ().text);
	}

	[Fact]
	public void EnoughXpBuysTheVehicleAndTooLittleOrOwnedPopsTheWarning () {
		// The balance of 500 drops to 200 after one unlock, so the second vehicle is checked at a
		// price of 300.
		PlayerPrefs.SetInt ("TotalEarning", 500);
		Do ("call MainMenuScript.RightFun", "wait 0.1");
		Assert.True (Get<Button> ("Buy").interactable);
		Assert.Null (Find ("SelectVehicle"));
		Do ("call MainMenuScript.UnlockVehicle", "wait 0.1");
		Assert.Equal (200, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal ("XP 200", Find ("XP").GetComponent<Text> ().text);
		Assert.False (Get<Button> ("Buy").interactable);
		Assert.NotNull (Find ("SelectVehicle"));
		// Buying the now-owned vehicle again shows InsufficientCash. By 2.6 seconds it is gone and
		// its scale is back at 1.
		Do ("call MainMenuScript.UnlockVehicle", "wait 0.5");
		Assert.NotNull (Find ("InsufficientCash"));
		Do ("wait 2.1");
		Assert.Null (Find ("InsufficientCash"));
		Assert.Equal (1, Get<Transform> ("InsufficientCash").localScale.x, 3);
		// The third vehicle costs more than the 200 left, so the warning shows, Vehicle3 stays 0
		// and the balance is unchanged.
		Do ("call MainMenuScript.RightFun", "call MainMenuScript.UnlockVehicle", "wait 0.1");
		Assert.NotNull (Find ("InsufficientCash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Vehicle3"));
		Assert.Equal (200, PlayerPrefs.GetInt ("TotalEarning"));
	}

	[Fact]
	public void LevelPanelOpensUnlockedLevelsAndSelectStartsTheGame () {
		// UnlockedLevel is set before the scene opens, so the scene reads 3 when it loads.
		Engine.Reset ();
		PlayerPrefs.SetInt ("UnlockedLevel", 3);
		Open ("Truck Selection");
		Do ("call LevelPanel.SetActive true", "wait 6");
		Assert.True (Get<Button> ("Level 3").interactable);
		Assert.False (Get<Button> ("Level 4").interactable);
		// Level 3, the highest unlocked, has BubbleFast enabled and its third child active.
		Assert.True (Get<BubbleFast> ("Level 3").enabled);
		Assert.True (Find ("Level 3").transform.GetChild (2).gameObject.activeSelf);
		Assert.Equal ("Level 3: park in the bay.", Find ("Objective").GetComponent<Text> ().text);
		// Level 5 is past the unlocked 3, so Select turns off and the locked message is typed.
		// Level 2 turns Select back on and switches the Level 3 bubble off.
		Do ("call MainMenuScript.Play 5", "wait 6");
		Assert.False (Get<Button> ("Select").interactable);
		Assert.Equal ("This level is locked.", Find ("Objective").GetComponent<Text> ().text);
		Do ("call MainMenuScript.Play 2", "wait 6");
		Assert.True (Get<Button> ("Select").interactable);
		Assert.False (Get<BubbleFast> ("Level 3").enabled);
		// The second vehicle is not owned in this fact, so picking a level shows the warning and
		// keeps Select off.
		Do ("call MainMenuScript.RightFun", "wait 0.1", "call MainMenuScript.Play 1");
		Assert.NotNull (Find ("InsufficientCash"));
		Assert.False (Get<Button> ("Select").interactable);
		// Back on vehicle 0, choosing level 2 and then sELECT loads Game Play and stores Level 2
		// and Vehicle 0.
		Do ("call MainMenuScript.LeftFun", "wait 0.1", "call MainMenuScript.Play 2", "call MainMenuScript.sELECT", "wait 0.1");
		Assert.Equal ("Game Play", Engine.scene);
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Vehicle"));

		// On a fresh run, sELECT with no level chosen stores Level 1, and Parking 1 then exists.
		Engine.Reset ();
		Open ("Truck Selection");
		Do ("call MainMenuScript.sELECT", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.NotNull (Find ("Parking 1"));
	}

	[Fact]
	public void PrivacyOnFirstRunEscapeClosesPanelsAndLinksOpen () {
		// FirstTime is unset here, so the privacy panel shows at start.
		Assert.NotNull (Find ("PrivacyPolicy"));
		// Escape right after PrivacyPolicyShowPanel leaves neither the privacy panel nor the exit
		// panel.
		Do ("call MainMenuScript.PrivacyPolicyShowPanel", "key Escape", "wait 0.1");
		Assert.Null (Find ("PrivacyPolicy"));
		Assert.Null (Find ("ExitPanel"));
		// With Settings open, Escape closes only Settings. The next Escape opens ExitPanel and a
		// third closes it.
		Do ("call SettingsPanel.SetActive true", "call MainMenuScript.SettignsPanelTrue", "key Escape", "wait 0.1");
		Assert.Null (Find ("SettingsPanel"));
		Do ("key Escape", "wait 0.1");
		Assert.NotNull (Find ("ExitPanel"));
		Do ("key Escape", "wait 0.1");
		Assert.Null (Find ("ExitPanel"));
		// The address passed to PrivacyPolicy is logged as given, and a store address from one of
		// the other calls is logged too.
		Do ("call MainMenuScript.PrivacyPolicy https://example.com/privacy", "call MainMenuScript.MoreApps", "call MainMenuScript.MoreGameLink", "call MainMenuScript.RateUs");
		Assert.Contains ("Opening URL: https://example.com/privacy", Output);
		Assert.Contains ("Opening URL: market://details?id=com.example.parking", Output);
		Do ("call MainMenuScript.YesExit");
		Assert.True (Engine.quit);
		Engine.Reset ();
		// Setting FirstTime to 1 before load keeps the privacy panel hidden.
		PlayerPrefs.SetInt ("FirstTime", 1);
		Open ("Truck Selection");
		Assert.Null (Find ("PrivacyPolicy"));
	}

	[Fact]
	public void FreeCashNeedsTheInternetThenAddsTheReward () {
		// Offline, FreeCash only logs a toast: the panel stays open and earnings stay 0.
		Application.internetReachability = NetworkReachability.NotReachable;
		Do ("call FreeCashPanel.SetActive true", "call MainMenuScript.FreeCash");
		Assert.Contains ("Toast: Internet Issue", Output);
		Assert.NotNull (Find ("FreeCashPanel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalEarning"));
		// Once reachable, the panel closes and XP reads 500, up from 0.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Do ("call MainMenuScript.FreeCash", "wait 0.1");
		Assert.Null (Find ("FreeCashPanel"));
		Assert.Equal ("XP 500", Find ("XP").GetComponent<Text> ().text);
	}

	[Fact]
	public void PurchaseIsAnsweredUnpaidAndAdButtonsWork () {
		// By default the request is logged and fails, leaving the product's key at 0.
		Do ("call MainMenuScript.Purchase vehicle_pack");
		Assert.Contains ("Purchase asked: vehicle_pack", Output);
		Assert.Contains ("Toast: Purchase failed", Output);
		Assert.Equal (0, PlayerPrefs.GetInt ("vehicle_pack"));
		// paysForTests makes the same request succeed and store 1 under the product id.
		UnityEngine.Purchasing.UnityPurchasing.paysForTests = true;
		Do ("call MainMenuScript.Purchase vehicle_pack");
		Assert.Equal (1, PlayerPrefs.GetInt ("vehicle_pack"));
		// RewardedVideo logs an ad and sets UnlockWeapon to 1.
		Do ("call MainMenuScript.adsClick", "call MainMenuScript.RewardedVideo");
		Assert.Contains ("Ad shown: video", Output);
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockWeapon"));
	}

	[Fact]
	public void SettingsSetGraphicsSoundMusicControlsAndCancelRestores () {
		// These saved values are what CancelSettings must write back.
		PlayerPrefs.SetInt ("Sound", 1);
		PlayerPrefs.SetInt ("Controls", 1);
		Do ("call SettingsPanel.SetActive true", "wait 0.1");
		// Graphics starts at Low with its left arrow off. Two right steps reach High, quality
		// level 2, and switch the right arrow off.
		Assert.Equal ("Low", Find ("Graphics").GetComponent<Text> ().text);
		Assert.False (Get<Button> ("GraphicsLeft").interactable);
		Do ("call GameSettingsManager.SetGfxRight", "call GameSettingsManager.SetGfxRight", "wait 0.1");
		Assert.Equal ("High", Find ("Graphics").GetComponent<Text> ().text);
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Assert.False (Get<Button> ("GraphicsRight").interactable);
		// Sound and Music set to 1 hide their objects and show MusicOffGlow, and Controls 3
		// selects Gyro.
		Do ("call GameSettingsManager.SetSound 1", "call GameSettingsManager.SetMusic 1", "call GameSettingsManager.SetControls 3");
		Assert.Null (Find ("Sound"));
		Assert.Null (Find ("Music"));
		Assert.NotNull (Find ("MusicOffGlow"));
		Assert.Equal (RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
		// Cancel restores Graphics 0, Sound 1 and Controls 1. Music, never saved before, reads 0.
		Do ("call GameSettingsManager.CancelSettings");
		Assert.Equal (0, PlayerPrefs.GetInt ("Graphics"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Music"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Controls"));
	}

	[Fact]
	public void SettingsOpenAgainWithTheSavedSoundMusicAndGraphics () {
		// No cancel happens, so the changes persist across reloading the scene.
		Do ("call SettingsPanel.SetActive true", "wait 0.1", "call GameSettingsManager.SetSound 1", "call GameSettingsManager.SetMusic 1");
		Do ("call GameSettingsManager.SetGfxRight", "call GameSettingsManager.SetGfxRight");
		SceneManager.LoadScene ("Truck Selection");
		Do ("wait 0.1", "call SettingsPanel.SetActive true", "wait 0.1");
		Assert.NotNull (Find ("SoundOffGlow"));
		Assert.NotNull (Find ("MusicOffGlow"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Music"));
		// After the reload, High is shown again, with only the left arrow on.
		Assert.Equal ("High", Find ("Graphics").GetComponent<Text> ().text);
		Assert.True (Get<Button> ("GraphicsLeft").interactable);
		Assert.False (Get<Button> ("GraphicsRight").interactable);
	}

	[Fact]
	public void IntroSlidesHeadersAndSideObjectsIn () {
		// At load, TopBar sits at y 200 and FreeCashButton at x 300. TopBar has moved by 0.6 s,
		// and by 1.6 s it and both side buttons are at 0.
		Assert.Equal (200, Find ("TopBar").transform.localPosition.y);
		Assert.Equal (300, Find ("FreeCashButton").transform.localPosition.x);
		Do ("wait 0.6");
		Assert.NotEqual (200, Find ("TopBar").transform.localPosition.y);
		Do ("wait 1");
		Assert.Equal (0, Find ("TopBar").transform.localPosition.y);
		Assert.Equal (0, Find ("FreeCashButton").transform.localPosition.x);
		Assert.Equal (0, Find ("MoreGamesButton").transform.localPosition.x);
	}

	[Fact]
	public void ObjectiveTypesLetterByLetterOneTextAtATime () {
		TypeWriterEffects twe = Get<TypeWriterEffects> ("Objective");
		Do ("call LevelPanel.SetActive true", "wait 0.9");
		// At 0.9 s only "Level" is shown, so the objective appears letter by letter. The typing
		// sound's pitch is not 1 at that point.
		Assert.Equal ("Level", Find ("Objective").GetComponent<Text> ().text);
		Assert.NotEqual (1, twe.efxSource.pitch);
		// StartText with 10, followed by a 5 s wait, ends with the full level 1 objective.
		twe.StartText (10);
		Do ("wait 5");
		Assert.Equal ("Level 1: park in the bay.", twe.LevelObjectiveText.text);
	}

	[Fact]
	public void SkipEndsTheTypingAndTheNextTextTypesAgain () {
		TypeWriterEffects twe = Get<TypeWriterEffects> ("Objective");
		Do ("call LevelPanel.SetActive true", "wait 0.9");
		// Skip during typing sets the given text, and it stays after 5 s.
		twe.Skip (twe.LevelObjectiveText, "Level 1: park in the bay.");
		Do ("wait 5");
		Assert.Equal ("Level 1: park in the bay.", twe.LevelObjectiveText.text);
		// The next StartText types the locked message, so typing resumes after a skip.
		twe.StartText (10);
		Do ("wait 5");
		Assert.Equal ("This level is locked.", twe.LevelObjectiveText.text);
	}
}

using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// The level itself: its start, the in-game menu, the vehicle and the chase camera.
public class GamePlayTests : Play {

	/// <summary>
	/// The scene reads Level and Vehicle from PlayerPrefs when it loads, so both are saved before
	/// opening it. Clone names count from one, so vehicle 0 is found as "Vehicle 1(Clone)".
	/// </summary>
	static GameObject Level (int level, int vehicle = 0) {
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("Vehicle", vehicle);
		Open ("Game Play");
		// This wait lets the scene run far enough for the spawned vehicle to be findable.
		Do ("wait 0.1");
		return Find ("Vehicle " + (vehicle + 1) + "(Clone)");
	}

	[Fact]
	public void LevelStartsWithItsParkingPointVehicleSettingsAndTutorial () {
		PlayerPrefs.SetInt ("Sound", 1);
		PlayerPrefs.SetInt ("Graphics", 1);
		// Level 3 with vehicle index 2 should spawn at Scenes.SpawnPosition(2), turned to a yaw of
		// 80 degrees. Only that level's parking exists.
		GameObject vehicle = Level (3, 2);
		Assert.Equal (Scenes.SpawnPosition (2).x, vehicle.transform.position.x);
		Assert.Equal (80, vehicle.transform.eulerAngles.y, 3);
		Assert.NotNull (Find ("Parking 3"));
		Assert.Null (Find ("Parking 1"));
		Assert.NotNull (Find ("Environment(Clone)"));
		Assert.Null (Find ("Sound"));
		Assert.NotNull (Find ("Music"));
		// With Graphics at 1, post-processing stays off and shadows are soft. The run after
		// Engine.Reset, without that pref, expects no shadows.
		Assert.False (Get<PostProcessingBehaviour> ("Main Camera").enabled);
		Assert.Equal (LightShadows.Soft, Get<Light> ("Directional Light").shadows);
		Assert.Null (Find ("Tutorial"));

		Engine.Reset ();
		Level (1);
		Assert.Equal (LightShadows.None, Get<Light> ("Directional Light").shadows);
		// The level 1 tutorial shows step 1 for two seconds, then step 2. By six seconds the whole
		// tutorial is gone.
		Assert.NotNull (Find ("Step 1"));
		Do ("wait 2");
		Assert.Null (Find ("Step 1"));
		Assert.NotNull (Find ("Step 2"));
		Do ("wait 4");
		Assert.Null (Find ("Tutorial"));

		Engine.Reset ();
		Level (1);
		// SKIP removes the tutorial at once. Step 2 stays findable through Get, but inactive.
		Do ("call GamePlayManager.SKIP", "wait 2");
		Assert.Null (Find ("Tutorial"));
		Assert.False (Get<Transform> ("Step 2").gameObject.activeSelf);
	}

	[Fact]
	public void InGameMenuPausesResumesRestartsAndLeaves () {
		Level (2);
		Do ("call UIManager.pauseFunction");
		// Pause slows time to 0.001 rather than 0 and shows a video ad.
		Assert.Equal (0.001f, Time.timeScale);
		Assert.NotNull (Find ("PauseMenu"));
		Assert.Contains ("Ad shown: video", Output);
		Do ("call UIManager.ResumeFun");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("PauseMenu"));
		Do ("call ExitPanel.SetActive true", "call UIManager.No", "call UIManager.FailedFunction");
		Assert.Null (Find ("ExitPanel"));
		Assert.NotNull (Find ("GameFailed"));
		// Restart reloads Game Play at normal speed. Off Android the controller is Keyboard.
		Do ("call UIManager.RestartFun", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Game Play", Engine.scene);
		Assert.Equal (RCC_Settings.ControllerType.Keyboard, RCC_Settings.Instance.controllerType);
		Do ("call UIManager.Yes", "wait 0.1");
		Assert.Equal ("Truck Selection", Engine.scene);
		// On Android the same level switches RCC to the mobile controller.
		Application.platform = RuntimePlatform.Android;
		Level (2);
		Assert.Equal (RCC_Settings.ControllerType.Mobile, RCC_Settings.Instance.controllerType);
		Do ("call UIManager.MenuFun", "wait 0.1");
		Assert.Equal ("Truck Selection", Engine.scene);
	}

	[Fact]
	public void NitroPushesForwardWidensTheViewAndLetsGo () {
		Rigidbody body = Level (2).GetComponent<Rigidbody> ();
		Camera main = Camera.main;
		// From rest, nitro reaches speed 10 within a second along the vehicle's 40 degree yaw. For
		// example x = sin(40 * 0.0174533) * 10 ≈ 0.643 * 10 ≈ 6.4.
		Do ("call UIManager.NosDown", "wait 1");
		Assert.Equal (10, body.velocity.magnitude, 0);
		Assert.Equal (Mathf.Sin (40 * 0.0174533f) * 10, body.velocity.x, 1);
		// Field of view widens from 60 to about 70 while nitro is held. It is back at 60 two
		// seconds after release.
		Assert.InRange (main.fieldOfView, 69, 71);
		Assert.NotNull (Find ("AfterBurner"));
		Do ("call UIManager.NosUp", "wait 2");
		Assert.Equal (60, main.fieldOfView);
		Assert.Null (Find ("AfterBurner"));
		// Full brake input does not hold back the nitro push.
		body.GetComponent<RCC_CarControllerV3> ().brakeInput = 1;
		Do ("call UIManager.NosDown", "wait 1");
		Assert.Equal (10, body.velocity.magnitude, 0);

		// Vehicle index 7 ignores the UI nitro button but answers the N key within 0.1 seconds.
		body = Level (2, 7).GetComponent<Rigidbody> ();
		Do ("call UIManager.NosDown", "wait 1");
		Assert.Equal (0, body.velocity.magnitude);
		Do ("key N", "wait 0.1");
		Assert.Equal (10, body.velocity.magnitude, 3);
	}

	[Fact]
	public void GroundContactFollowsTheEntryFlagAndAirRaisesDownforce () {
		GameObject vehicle = Level (2);
		HandleTyreGrip grip = vehicle.GetComponent<HandleTyreGrip> ();
		// Setting isEnter raises downforce to 600000 and freezes rotation. Within three seconds
		// the flag clears by itself and downforce falls to 150000.
		RCC_CameraConfig.instance.isEnter = true;
		Do ("wait 0.1");
		Assert.Equal (600000, grip.downforce);
		Assert.Equal (RigidbodyConstraints.FreezeRotation, vehicle.GetComponent<Rigidbody> ().constraints);
		Do ("wait 3");
		Assert.False (RCC_CameraConfig.instance.isEnter);
		Assert.Equal (150000, grip.downforce);
		Assert.Equal (RigidbodyConstraints.None, vehicle.GetComponent<Rigidbody> ().constraints);
		// Lifted 20 units off the ground, downforce grows on each step above 150000 and rotation
		// freezes again.
		vehicle.transform.position += new Vector3 (0, 20, 0);
		Do ("wait 0.1");
		float before = grip.downforce;
		Do ("wait 0.1");
		Assert.True (grip.downforce > before && before > 150000);
		Assert.Equal (RigidbodyConstraints.FreezeRotation, vehicle.GetComponent<Rigidbody> ().constraints);
	}

	[Fact]
	public void ChaseCameraSitsBehindAndAboveTheTarget () {
		// After three seconds the camera sits 6 units behind the target along its 80 degree yaw,
		// at height 1.5. The offset (6 sin 80°, 0, 6 cos 80°) ≈ (5.91, 0, 1.04) is subtracted from
		// the target.
		Transform target = Level (3).transform;
		Do ("wait 3");
		Transform camera = Find ("FollowCamera").transform;
		Vector3 behind = target.position - Quaternion.Euler (0, 80, 0) * new Vector3 (0, 0, 6);
		Assert.Equal (behind.x, camera.position.x, 2);
		Assert.Equal (behind.z, camera.position.z, 2);
		Assert.Equal (1.5f, camera.position.y, 1);
		Assert.Equal (80, camera.eulerAngles.y, 1);
	}

	[Fact]
	public void ParkingCompletesTheLevelAndAnObstacleCrashesIt () {
		Level (2);
		// Five seconds of nitro reaches the level 2 parking. Game Over must open exactly once, so
		// splitting Output on its message gives two pieces.
		Do ("call UIManager.NosDown", "wait 5");
		Assert.Equal ("Game Over", Engine.scene);
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal (2, Output.Split ("Scene opened: Game Over").Length);

		Engine.Reset ();
		PlayerPrefs.SetInt ("TotalEarning", 100);
		PlayerPrefs.SetInt ("Earning", 300);
		GameObject vehicle = Level (2);
		// A crash sets Earning to 0 and leaves TotalEarning at 100, so the 300 is never added.
		vehicle.GetComponent<Rigidbody> ().velocity = Find ("Obstacle 2").transform.position - vehicle.transform.position;
		Do ("wait 1.5");
		Assert.Equal ("Crash", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal (100, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.NotNull (Find ("Crash"));
	}
}

// The scenes that the game opens, built as the engine would load them: the objects and wired fields
// that the scripts look up, in the counts that the code implies. Art is absent: empty objects stand
// for it.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public static class Scenes {

	/// <summary>
	/// Vehicles sizes the three showroom arrays and vehicleList, and Levels sizes both level-button
	/// arrays and the spawn and parking points; LevelsDescription gets Levels + 1 entries.
	/// </summary>
	public const int Vehicles = 8, Levels = 10;

	/// <summary>
	/// Engine.Request accepts only a name registered here and just logs any other, so registration
	/// has to come before the first LoadScene, as Host.Start does. "Truck Selection" and "Vehicle
	/// Selection" build the same showroom.
	/// </summary>
	public static void Register () {
		Engine.AddScene ("Splash", Splash);
		Engine.AddScene ("Truck Selection", Showroom);
		Engine.AddScene ("Vehicle Selection", Showroom);
		Engine.AddScene ("Mode Selection", ModeSelection);
		Engine.AddScene ("LevelSelection", LevelSelection);
		Engine.AddScene ("Game Play", GamePlay);
		Engine.AddScene ("Game Over", GameOver);
	}

	/// <summary>
	/// Puts the new object under parent, if given, then sets its own active state. With active
	/// false, the object and its children stay off until something calls SetActive(true).
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform);
		}
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Returns the component, not its object; callers that store an object, such as the button
	/// fields, take .gameObject.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component {
		return Make (name, parent, active).AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent, string text, bool active = true) {
		Text label = Add<Text> (name, parent, active);
		label.text = text;
		return label;
	}

	// A UI object that the intro slides in from its offset.
	static GameObject Slide (string name, GameObject parent, Vector3 offset) {
		var go = new GameObject (name, typeof (RectTransform));
		go.transform.SetParent (parent.transform);
		// The offset is the start position in the parent's space: TopBar, for example, starts 200
		// above its rest place.
		go.transform.localPosition = offset;
		return go;
	}

	/// <summary>
	/// Always made inactive, without a parent, holding a LoadingManager.
	/// </summary>
	static GameObject Loading () {
		return Add<LoadingManager> ("Loading", null, false).gameObject;
	}

	/// <summary>
	/// Makes count children named prefix plus a 1-based index and, unlike Make, inactive by
	/// default: prefix "Step " with count 3 gives Step 1, Step 2 and Step 3.
	/// </summary>
	static GameObject[] Children (string prefix, GameObject parent, int count, bool active = false) {
		var list = new GameObject[count];
		for (int i = 0; i < count; i++) {
			list [i] = Make (prefix + (i + 1), parent, active);
		}
		return list;
	}

	// The objects kept across scenes.
	public static void Kept () {
		// Both are roots, which matters because Engine.Load keeps an object across scenes only
		// when its root is kept. Host.Start makes them before any scene but Splash, and the Splash
		// builder makes them itself.
		Add<AdsLoader> ("AdsLoader");
		Add<PurchasingScript> ("PurchasingScript");
	}

	static void Splash () {
		Add<Splash> ("Splash");
		// Active here, unlike the inactive panels that Loading makes for the other scenes.
		Add<LoadingManager> ("Loading");
		Kept ();
	}

	static void Showroom () {
		// These root sources are handed to the settings manager further down.
		AudioSource sound = Add<AudioSource> ("Sound"), music = Add<AudioSource> ("Music");
		MainMenuScript menu = Add<MainMenuScript> ("MainMenu");
		menu.garage = Engine.Prefab ("Garage");
		menu.spawnPoint = Make ("SpawnPoints");
		// The three arrays share the vehicle index, so each needs Vehicles entries.
		menu.carList = new GameObject[Vehicles];
		menu.car_Price = new GameObject[Vehicles];
		menu.car_Specs = new GameObject[Vehicles];
		// One price per vehicle, read as vehiclesPrices[i] in the loop below, so its length must
		// match Vehicles; vehicle 1 costs 0.
		menu.vehiclesPrices = new int[] { 0, 300, 600, 900, 1200, 1500, 2000, 2500 };
		for (int i = 0; i < Vehicles; i++) {
			menu.carList [i] = Engine.Prefab ("Vehicle " + (i + 1));
			// Spawn i sits at x = i * 10: Spawn 3 (i = 2) at (20, 0, 0).
			Make ("Spawn " + (i + 1), menu.spawnPoint).transform.position = new Vector3 (i * 10, 0, 0);
			// Only the first vehicle's price and specs start active; for i = 1 the labels read
			// "300 XP" and "Speed 120 km/h, power 250 hp".
			menu.car_Price [i] = Label ("Price", null, menu.vehiclesPrices [i] + " XP", i == 0).gameObject;
			menu.car_Specs [i] = Label ("Specs", null, "Speed " + (100 + i * 20) + " km/h, power " + (200 + i * 50) + " hp", i == 0).gameObject;
		}

		var intro = Add<MainMenuAnimationHolder> ("Intro");
		GameObject top = Slide ("TopBar", intro.gameObject, new Vector3 (0, 200, 0));
		// TopBar slides down from 200 above, the right-hand buttons in from 300 to the right and
		// the left-hand ones from 300 to the left.
		intro.headerObjects = new[] { top };
		intro.objects_Right = new[] { Slide ("SettingsButton", intro.gameObject, new Vector3 (300, 0, 0)), Slide ("FreeCashButton", intro.gameObject, new Vector3 (300, -100, 0)) };
		intro.objects_Left = new[] { Slide ("RateUsButton", intro.gameObject, new Vector3 (-300, 0, 0)), Slide ("MoreGamesButton", intro.gameObject, new Vector3 (-300, -100, 0)) };
		// The XP label is a child of TopBar, so it slides in with it.
		menu.totalEarningTxt = Label ("XP", top, "");

		menu.leftButton = Add<Button> ("Left");
		menu.rightButton = Add<Button> ("Right");
		menu.buyBtn = Add<Button> ("Buy");
		// SlectBtn holds the showroom's vehicle select object, while SelectBtn at the level panel
		// holds that panel's; both are GameObjects, not Buttons.
		menu.SlectBtn = Add<Button> ("SelectVehicle").gameObject;
		menu.lockButton = Make ("Lock");
		menu.insuficientCash = Label ("InsufficientCash", null, "Not enough XP", false).gameObject;
		// The privacy policy panel is the only panel here that starts active.
		menu.privacyPolicyPanel = Label ("PrivacyPolicy", null, "Please read and accept our privacy policy.").gameObject;
		menu.exitPanel = Label ("ExitPanel", null, "Exit the game?", false).gameObject;
		menu.freeCashpanel = Make ("FreeCashPanel", null, false);
		// Each panel carries its own XP label, wired to totalEarningTxt1 to 3 besides the top
		// bar's totalEarningTxt.
		menu.totalEarningTxt1 = Label ("XP", menu.freeCashpanel, "");
		menu.loading = Loading ();

		menu.LevelSelection = Make ("LevelPanel", null, false);
		menu.totalEarningTxt2 = Label ("XP", menu.LevelSelection, "");
		menu.levelsHolder = new Button[Levels];
		for (int i = 0; i < Levels; i++) {
			// Each level button starts locked: not interactable, its BubbleFast disabled, a Lock
			// child shown and a Highlight child hidden.
			Button level = menu.levelsHolder [i] = Add<Button> ("Level " + (i + 1), menu.LevelSelection);
			level.interactable = false;
			level.gameObject.AddComponent<BubbleFast> ().enabled = false;
			Label ("Number", level.gameObject, "" + (i + 1));
			Make ("Lock", level.gameObject);
			Make ("Highlight", level.gameObject, false);
		}
		menu.SelectBtn = Add<Button> ("Select", menu.LevelSelection).gameObject;
		Text objective = Label ("Objective", menu.LevelSelection, "");
		// TWE and twe are set to the same component.
		menu.TWE = menu.twe = objective.gameObject.AddComponent<TypeWriterEffects> ();
		menu.twe.LevelObjectiveText = objective;
		menu.twe.efxSource = objective.gameObject.AddComponent<AudioSource> ();
		menu.twe.typeSound1 = new AudioClip ();
		menu.twe.typeSound2 = new AudioClip ();
		// One description per level plus a last one, at index Levels, for a locked level; index 0
		// reads "Level 1: park in the bay.".
		menu.twe.LevelsDescription = new string[Levels + 1];
		for (int i = 0; i < Levels; i++) {
			menu.twe.LevelsDescription [i] = "Level " + (i + 1) + ": park in the bay.";
		}
		menu.twe.LevelsDescription [Levels] = "This level is locked.";

		menu.settingsPanel = Make ("SettingsPanel", null, false);
		menu.totalEarningTxt3 = Label ("XP", menu.settingsPanel, "");
		var settings = menu.settingsPanel.AddComponent<GameSettingsManager> ();
		settings.soundAudioSource = sound;
		settings.musicAudioSource = music;
		// Control glows come in the order touch, steering, joystick, gyro; sound and music glows
		// in the order on, off.
		settings.controlsGlow = new[] { Make ("TouchGlow", menu.settingsPanel), Make ("SteeringGlow", menu.settingsPanel), Make ("JoystickGlow", menu.settingsPanel), Make ("GyroGlow", menu.settingsPanel) };
		settings.soundsGlow = new[] { Make ("SoundOnGlow", menu.settingsPanel), Make ("SoundOffGlow", menu.settingsPanel) };
		settings.musicglow = new[] { Make ("MusicOnGlow", menu.settingsPanel), Make ("MusicOffGlow", menu.settingsPanel) };
		settings.leftGfxButton = Add<Button> ("GraphicsLeft", menu.settingsPanel);
		settings.gfxText = Label ("Graphics", menu.settingsPanel, "");
		settings.rightGfxButton = Add<Button> ("GraphicsRight", menu.settingsPanel);
	}

	static void ModeSelection () {
		var mode = Add<ModeSelection> ("ModeSelection");
		mode.loading = Loading ();
		mode.exitDlg = Label ("ExitDialog", null, "Exit the game?", false).gameObject;
	}

	static void LevelSelection () {
		var select = Add<LevelSelection> ("LevelSelection");
		select.loading = Loading ();
		// Unlike the showroom's level panel, these buttons are roots with only a Lock child: no
		// number label and no highlight.
		select.levelsHolder = new Button[Levels];
		for (int i = 0; i < Levels; i++) {
			Button level = select.levelsHolder [i] = Add<Button> ("Level " + (i + 1));
			level.interactable = false;
			level.gameObject.AddComponent<BubbleFast> ().enabled = false;
			Make ("Lock", level.gameObject);
		}
	}

	// Level i starts at spawn point i, heading (i * 40) degrees; its parking point lies 40 ahead.
	public static Vector3 SpawnPosition (int i) {
		// Spawns lie 200 apart along x: level index 3 starts at (600, 0, 0).
		return new Vector3 (i * 200, 0, 0);
	}

	static void GamePlay () {
		Light light = Add<Light> ("Directional Light");
		GameObject camera = Make ("Main Camera");
		// Camera.main finds a camera only on an active object with this tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<PostProcessingBehaviour> ();
		// The quality checker takes these objects, while the UI manager takes their AudioSource
		// components.
		GameObject sound = Make ("Sound"), music = Make ("Music");
		sound.AddComponent<AudioSource> ();
		music.AddComponent<AudioSource> ();

		var quality = Add<CheckQualitySettingsOnGamePlay> ("QualitySettings");
		quality.directionalLight = light;
		quality.soundSource = sound;
		quality.musicSource = music;

		var ui = Add<UIManager> ("UIManager");
		ui.soundSource = sound.GetComponent<AudioSource> ();
		ui.musicSource = music.GetComponent<AudioSource> ();
		ui.pauseMenu = Label ("PauseMenu", null, "Paused", false).gameObject;
		ui.gameComplete = Label ("GameComplete", null, "Level complete", false).gameObject;
		ui.gameFailed = Label ("GameFailed", null, "Level failed", false).gameObject;
		ui.exitpanel = Label ("ExitPanel", null, "Leave the level?", false).gameObject;
		ui.sideCamera = Make ("SideCamera", null, false);
		ui.controls = Add<CanvasGroup> ("Controls");
		ui.loading = Loading ();

		var game = Add<GamePlayManager> ("GamePlayManager");
		game.directionalLight = light;
		game.tutorial = Label ("Tutorial", null, "How to play", false).gameObject;
		// Three inactive tutorial steps under the tutorial label.
		game.TutorialObj = Children ("Step ", game.tutorial, 3);
		game.environment = Engine.Prefab ("Environment");
		BoxCollider ground = Add<BoxCollider> ("Ground", game.environment);
		// Centred at x = 1000 and 4000 wide, the ground spans x from -1000 to 3000 and z from
		// -2000 to 2000, its top face at y = 0 where the spawns sit; the farthest spawn, at x =
		// 1800, lies inside it.
		ground.transform.position = new Vector3 (1000, -0.5f, 0);
		ground.size = new Vector3 (4000, 1, 4000);
		game.spawn_Points_Holder = Make ("SpawnPoints");
		game.parking_Points_Holder = Engine.Prefab ("ParkingPoints");
		for (int i = 0; i < Levels; i++) {
			GameObject spawn = Make ("Spawn " + (i + 1), game.spawn_Points_Holder);
			spawn.transform.position = SpawnPosition (i);
			spawn.transform.rotation = Quaternion.Euler (0, i * 40, 0);
			BoxCollider parking = Add<BoxCollider> ("Parking " + (i + 1), game.parking_Points_Holder);
			// The parking box lies 40 along the spawn's heading, at (0, 0, 40) for level index 0.
			// As a trigger tagged ParkingPoint, entering it reaches VehicleOutcome.OnTriggerEnter
			// and completes the level.
			parking.transform.position = SpawnPosition (i) + spawn.transform.rotation * new Vector3 (0, 0, 40);
			parking.gameObject.tag = "ParkingPoint";
			parking.isTrigger = true;
			parking.size = new Vector3 (4, 2, 6);
			// Beside the route, not on it.
			BoxCollider obstacle = Add<BoxCollider> ("Obstacle " + (i + 1), game.environment);
			// In the spawn's frame the obstacle sits 15 to the right and 20 ahead: for level index
			// 0 its 4-wide box spans x 13 to 17, while the 2-wide vehicle box runs along x -1 to
			// 1. Solid and tagged Obstacle, a hit reaches VehicleOutcome.OnCollisionEnter as a
			// crash.
			obstacle.transform.position = SpawnPosition (i) + spawn.transform.rotation * new Vector3 (15, 0, 20);
			obstacle.gameObject.tag = "Obstacle";
			obstacle.size = new Vector3 (4, 4, 4);
		}
		// vehicleList holds the vehicle prefabs' transforms, with the same index as carList and
		// the prices.
		game.vehicleList = new Transform[Vehicles];
		for (int i = 0; i < Vehicles; i++) {
			game.vehicleList [i] = Vehicle (i);
		}
	}

	// A vehicle prefab: its body, the vehicle-physics parts, its outcome, nitro, the ground ray and a
	// chase camera.
	static Transform Vehicle (int i) {
		// A prefab separate from the showroom's carList entry of the same name.
		GameObject v = Engine.Prefab ("Vehicle " + (i + 1));
		v.AddComponent<Rigidbody> ();
		BoxCollider box = v.AddComponent<BoxCollider> ();
		// The box runs from y 0 to 2 above the vehicle's origin, so it rests on the ground's top
		// at y = 0.
		box.center = new Vector3 (0, 1, 0);
		box.size = new Vector3 (2, 2, 4);
		v.AddComponent<RCC_CarControllerV3> ();
		v.AddComponent<RCC_CameraConfig> ();
		v.AddComponent<HandleTyreGrip> ();
		v.AddComponent<VehicleOutcome> ();
		VehicleNitro nitro = v.AddComponent<VehicleNitro> ();
		// Only the last vehicle, i = 7, gets Impulse nitro; the rest use Acceleration.
		nitro.mode = i == Vehicles - 1 ? VehicleNitro.Mode.Impulse : VehicleNitro.Mode.Acceleration;
		nitro.minFOV = 60;
		nitro.MaxFOV = 75;
		nitro.AfterBurner = Make ("AfterBurner", v, false);
		// The ground ray starts at y 0.5, inside the vehicle's own box, and Physics.Raycast skips
		// a box that contains the ray's start, so the vehicle's own box never blocks it.
		Add<RayCastControllerScript> ("GroundRay", v).transform.localPosition = new Vector3 (0, 0.5f, 0);
		var follow = Add<SmoothFollowCSharp> ("FollowCamera", v);
		follow.gameObject.AddComponent<Camera> ();
		follow.target = v.transform;
		return v.transform;
	}

	static void GameOver () {
		var over = Add<GameOver> ("GameOver");
		over.source = Add<AudioSource> ("Sound");
		over.musicSource = Add<AudioSource> ("Music");
		over.crash = Label ("Crash", null, "You crashed", false).gameObject;
		over.levelComplete = Label ("LevelComplete", null, "Level complete", false).gameObject;
		over.rateUs = Label ("RateUs", null, "Enjoying the game? Rate us", false).gameObject;
		// Next is a child of LevelComplete, so it shows only with that panel.
		over.nextButton = Add<Button> ("Next", over.levelComplete).gameObject;
		over.restart = Add<Button> ("Restart").gameObject;
		// Home is stored in no field and gets no BubbleFast.
		Add<Button> ("Home");
		over.nextButton.AddComponent<BubbleFast> ().enabled = false;
		over.restart.AddComponent<BubbleFast> ().enabled = false;
		over.loading = Loading ();
	}
}

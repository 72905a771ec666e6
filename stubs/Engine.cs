// Stand-in for the Unity engine's player loop and its static services (time, input, application,
// PlayerPrefs, scenes). Frames are simulated time, 1/60 s each; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static string scene;
		public static bool quit;
		internal static bool building;
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode> ();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static string pendingScene;
		static int frame;
		static double fixedTime;

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		public static void AddScene (string name, Action build) {
			builders [name] = build;
		}

		// A prefab: kept out of the scene, so no script runs on it.
		public static GameObject Prefab (string name) {
			return new GameObject (name, false);
		}

		public static void Press (KeyCode key) {
			keysPressed.Add (key);
		}

		public static void Wait (float seconds) {
			for (int i = (int)Math.Round (seconds * 60); i > 0 && !quit; i--) {
				Frame ();
			}
		}

		public static void Frame () {
			frame++;
			keysDown.UnionWith (keysPressed);
			keysPressed.Clear ();
			Time.unscaledDeltaTime = 1f / 60;
			Time.unscaledTime += Time.unscaledDeltaTime;
			float scaled = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += scaled;
			Starts ();
			for (fixedTime += scaled; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime) {
				Time.deltaTime = Time.fixedDeltaTime;
				Each ("FixedUpdate");
				Physics.Step (Time.fixedDeltaTime);
			}
			Time.deltaTime = scaled;
			Starts ();
			Each ("Update");
			foreach (Coroutine c in routines.ToArray ()) {
				if (routines.Contains (c) && Time.time >= c.resumeAt && frame >= c.resumeFrame) {
					Step (c);
				}
			}
			foreach (Invocation i in invokes.ToArray ()) {
				if (Time.time >= i.due) {
					invokes.Remove (i);
					i.owner.Call (i.method);
				}
			}
			LeanTween.Update ();
			Each ("LateUpdate");
			keysDown.Clear ();
			if (pendingScene != null) {
				Load (pendingScene);
			}
		}

		static List<MonoBehaviour> Behaviours () {
			var list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour b && b.Running) {
						list.Add (b);
					}
				}
			}
			return list;
		}

		static void Starts () {
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started && b.Running) {
					b.started = true;
					b.Call ("Start");
				}
			}
		}

		static void Each (string method) {
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.Running && b.started) {
					b.Call (method);
				}
			}
		}

		internal static void Step (Coroutine c) {
			routines.Remove (c);
			try {
				if (c.routine == null || !c.routine.MoveNext ()) {
					return;
				}
			}
			catch (Exception e) {
				Debug.Log ("Exception in coroutine of " + c.owner.GetType ().Name + ": " + e);
				return;
			}
			var wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			c.resumeFrame = frame + 1;
			routines.Add (c);
		}

		internal static void StopAll (MonoBehaviour owner) {
			routines.RemoveAll (c => c.owner == owner);
			invokes.RemoveAll (i => i.owner == owner);
		}

		internal static void Refresh (GameObject go, bool deep) {
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour b) {
					b.Refresh ();
				}
			}
			if (deep) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					Refresh (child.gameObject, true);
				}
			}
		}

		internal static void Request (string name) {
			if (builders.ContainsKey (name)) {
				pendingScene = name;
			}
			else {
				Debug.Log ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
		}

		// Destroys what is not kept, builds the scene, then wakes its objects in the order made.
		static void Load (string name) {
			pendingScene = null;
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.transform.root.gameObject.kept) {
					go.Remove ();
				}
			}
			int first = objects.Count;
			building = true;
			try {
				builders [name] ();
			}
			finally {
				building = false;
			}
			scene = name;
			Debug.Log ("Scene opened: " + name);
			foreach (GameObject go in objects.GetRange (first, objects.Count - first)) {
				Refresh (go, false);
			}
		}

		// A fresh start for tests: no objects, no PlayerPrefs, time 0, default settings.
		public static void Reset () {
			foreach (GameObject go in objects.ToArray ()) {
				go.Remove ();
			}
			routines.Clear ();
			invokes.Clear ();
			keysDown.Clear ();
			keysPressed.Clear ();
			LeanTween.tweens.Clear ();
			PlayerPrefs.DeleteAll ();
			pendingScene = scene = null;
			quit = false;
			frame = 0;
			fixedTime = 0;
			Time.time = Time.unscaledTime = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			AudioListener.volume = 1;
			QualitySettings.SetQualityLevel (0);
			RCC_Settings.Instance = new RCC_Settings ();
			UnityEngine.Purchasing.UnityPurchasing.paysForTests = false;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime, time, unscaledTime, unscaledDeltaTime;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape, N }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keysDown.Contains (key);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	// platform, identifier and internetReachability are the host's settings.
	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// A fixed string here; Unity's Application.identifier gives the app's own bundle
		/// identifier.
		/// </summary>
		public static string identifier = "com.example.parking";

		public static void OpenURL (string url) {
			Debug.Log ("Opening URL: " + url);
		}

		public static void Quit () {
			Debug.Log ("Application quits");
			Engine.quit = true;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString (string key, string value) {
			values [key] = value;
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		/// <summary>
		/// Draws nothing here; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) {
		}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class QualitySettings {
		static int level;

		public static void SetQualityLevel (int index) {
			level = index;
		}

		public static int GetQualityLevel () {
			return level;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Engine.Request (sceneName);
		}

		/// <summary>
		/// Returns nothing here, where Unity returns an AsyncOperation, and loads just as LoadScene
		/// does.
		/// </summary>
		public static void LoadSceneAsync (string sceneName) {
			Engine.Request (sceneName);
		}
	}
}

namespace AOT {

	// Only the namespace is used (`using AOT;`).
	static class Namespace {
	}
}

// The start: does the Unity engine's part for this game. It opens a scene, runs the player loop and
// takes typed commands from standard input: wait SECONDS, call Name.Method [ARG], key KEYCODE, show.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {

	public static void Main (string[] args) {
		Start (args.Length > 0 ? args [0] : "Splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Execute (line);
		}
	}

	// Opens the scene at the end of the first frame; past the splash, the objects kept across
	// scenes are made first.
	public static void Start (string scene) {
		Scenes.Register ();
		if (scene != "Splash") {
			Scenes.Kept ();
		}
		SceneManager.LoadScene (scene);
		Engine.Frame ();
	}

	public static void Execute (string line) {
		string[] words = line.Trim ().Split (' ', 2);
		try {
			if (words [0] == "wait") {
				Engine.Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			}
			else if (words [0] == "key") {
				Engine.Press (Enum.Parse<KeyCode> (words [1]));
			}
			else if (words [0] == "call") {
				Call (words [1]);
			}
			else if (words [0] == "show") {
				Console.WriteLine ("[" + Engine.scene + "]");
				foreach (GameObject go in Engine.objects) {
					if (go.transform.parent == null) {
						Show (go, 1);
					}
				}
			}
			else if (words [0] != "") {
				Console.WriteLine ("Unknown command: " + line);
			}
		}
		catch (Exception e) {
			Console.WriteLine ("Exception in '" + line + "': " + (e.InnerException ?? e).Message);
		}
	}

	// What a UI button does: a public method of the active component of that type, else SetActive
	// of the object of that name.
	static void Call (string what) {
		string[] words = what.Split (' ', 2);
		string[] target = words [0].Split ('.');
		string arg = words.Length > 1 ? words [1] : null;
		foreach (GameObject go in Engine.objects.ToArray ()) {
			foreach (Component c in go.GetComponents<Component> ()) {
				if (c.GetType ().Name == target [0] && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) {
					foreach (MethodInfo m in c.GetType ().GetMethods ()) {
						ParameterInfo[] p = m.GetParameters ();
						if (m.Name == target [1] && p.Length == (arg == null ? 0 : 1)) {
							m.Invoke (c, arg == null ? null : new[] { Convert.ChangeType (arg, p [0].ParameterType, CultureInfo.InvariantCulture) });
							return;
						}
					}
				}
			}
		}
		foreach (GameObject go in Engine.objects.ToArray ()) {
			if (go.name == target [0] && target [1] == "SetActive") {
				go.SetActive (bool.Parse (arg));
				return;
			}
		}
		Console.WriteLine ("Nothing active to call: " + words [0]);
	}

	// Each active object as a player sees it: its name, its text and its button's state.
	static void Show (GameObject go, int depth) {
		if (!go.activeSelf) {
			return;
		}
		string line = new string (' ', depth * 2) + go.name;
		Text text = go.GetComponent<Text> ();
		if (text != null) {
			line += ": \"" + text.text + "\"";
		}
		Button button = go.GetComponent<Button> ();
		if (button != null) {
			line += button.interactable ? " [button]" : " [button, off]";
		}
		Console.WriteLine (line);
		for (int i = 0; i < go.transform.childCount; i++) {
			Show (go.transform.GetChild (i).gameObject, depth + 1);
		}
	}
}

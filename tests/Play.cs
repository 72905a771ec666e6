using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the program fresh at a scene and plays it with the program's own commands.
public class Play {
	readonly StringWriter output = new StringWriter ();

	public Play () {
		Console.SetOut (output);
		Engine.Reset ();
	}

	protected string Output {
		get { return output.ToString (); }
	}

	protected static void Open (string scene) {
		Host.Start (scene);
	}

	protected static void Do (params string[] lines) {
		foreach (string line in lines) {
			Host.Execute (line);
		}
	}

	protected static GameObject Find (string name) {
		return Engine.objects.Find (go => go.name == name && go.activeInHierarchy);
	}

	protected static T Get<T> (string name) {
		return Engine.objects.Find (go => go.name == name).GetComponent<T> ();
	}
}

// Small replacements of the LeanTween and iTween assets: the tweens that the game calls, run on the
// stand-in's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr {
	internal UnityEngine.Object owner;
	internal float time, passed;
	internal bool ignoreTimeScale, elastic;
	internal Action<float> update;
	internal Action complete;

	public LTDescr setIgnoreTimeScale (bool useUnScaledTime) {
		ignoreTimeScale = useUnScaledTime;
		return this;
	}

	public LTDescr setEaseOutElastic () {
		elastic = true;
		return this;
	}

	// Eased progress from 0 to 1; the elastic ease overshoots and settles.
	internal float Ease (float t) {
		if (!elastic || t <= 0 || t >= 1) {
			return t;
		}
		return (float)(Math.Pow (2, -10 * t) * Math.Sin ((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
	}
}

public static class LeanTween {
	internal static readonly List<LTDescr> tweens = new List<LTDescr> ();

	internal static LTDescr Add (LTDescr tween) {
		tweens.Add (tween);
		return tween;
	}

	public static LTDescr move (RectTransform rectTrans, Vector3 to, float time) {
		Vector3 from = rectTrans.localPosition;
		return Add (new LTDescr { owner = rectTrans.gameObject, time = time, update = t => rectTrans.localPosition = from + (to - from) * t });
	}

	public static LTDescr delayedCall (float delayTime, Action callback) {
		return Add (new LTDescr { owner = callback.Target as UnityEngine.Object, time = delayTime, complete = callback });
	}

	// A tween whose object is gone stops, as does a call whose script is gone.
	internal static void Update () {
		foreach (LTDescr tween in tweens.ToArray ()) {
			if (tween.owner is UnityEngine.Object o && !o) {
				tweens.Remove (tween);
				continue;
			}
			tween.passed += tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = tween.time <= 0 ? 1 : Math.Min (1, tween.passed / tween.time);
			if (tween.update != null) {
				tween.update (tween.Ease (t));
			}
			if (t >= 1) {
				tweens.Remove (tween);
				if (tween.complete != null) {
					tween.complete ();
				}
			}
		}
	}
}

public static class iTween {
	public static Hashtable Hash (params object[] args) {
		var table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table [args [i]] = args [i + 1];
		}
		return table;
	}

	// Scales by the given amounts in a shaking wave that dies away over "time" (1 s unless given),
	// then settles back to the starting scale.
	public static void PunchScale (GameObject target, Hashtable args) {
		Transform t = target.transform;
		Vector3 start = t.localScale;
		var amount = new Vector3 (Get (args, "x"), Get (args, "y"), Get (args, "z"));
		float time = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1;
		LeanTween.Add (new LTDescr {
			owner = target,
			time = time,
			update = p => t.localScale = start + amount * ((float)Math.Sin (p * Math.PI * 6) * (1 - p))
		});
	}

	static float Get (Hashtable args, string key) {
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : 0;
	}
}

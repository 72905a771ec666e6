// Stand-in for the Unity engine's built-in components: cameras, lights, audio (silent), UI, and a
// plain physics of axis-aligned boxes moved by their velocity (no gravity, no collision response).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera c = go.GetComponent<Camera> ();
					if (go.tag == "MainCamera" && go.activeInHierarchy && c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour {
		public LightShadows shadows;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public float pitch = 1;

		/// <summary>
		/// Plays nothing here; Unity's PlayOneShot plays the clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip) {
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class CanvasGroup : Component {
	}

	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		// The force is in the body's own axes; Acceleration acts over the current step.
		public void AddRelativeForce (Vector3 force, ForceMode mode) {
			// Only Impulse and Acceleration change velocity here; Force and VelocityChange do
			// nothing, whereas Unity applies all four modes.
			Vector3 f = transform.rotation * force;
			if (mode == ForceMode.Impulse) {
				velocity += f / mass;
			}
			else if (mode == ForceMode.Acceleration) {
				velocity += f * Time.deltaTime;
			}
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	// Axis-aligned at the transform's position.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// These bounds ignore the transform's rotation and scale, while a Unity BoxCollider turns
		/// and scales with its object.
		/// </summary>
		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps (BoxCollider o) {
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class Collision {
		public Collider collider;

		public GameObject gameObject {
			get { return collider.gameObject; }
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		static List<BoxCollider> Boxes () {
			var boxes = new List<BoxCollider> ();
			foreach (GameObject go in Engine.objects) {
				BoxCollider box = go.GetComponent<BoxCollider> ();
				if (box != null && go.activeInHierarchy) {
					boxes.Add (box);
				}
			}
			return boxes;
		}

		// The nearest solid box that the ray meets within its distance; a ray that starts inside a
		// box does not meet that box.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 dir = direction / direction.magnitude;
			float best = maxDistance;
			foreach (BoxCollider box in Boxes ()) {
				if (box.isTrigger) {
					continue;
				}
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				Vector3 lo = box.min, hi = box.max;
				for (int i = 0; i < 3; i++) {
					if (dir [i] == 0) {
						if (origin [i] < lo [i] || origin [i] > hi [i]) {
							near = float.PositiveInfinity;
						}
						continue;
					}
					float t1 = (lo [i] - origin [i]) / dir [i], t2 = (hi [i] - origin [i]) / dir [i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near >= 0 && near <= far && near <= best) {
					best = near;
					hitInfo = new RaycastHit { point = origin + dir * near, collider = box };
				}
			}
			return hitInfo.collider != null;
		}

		// Moves each body by its velocity, then tells both sides of each box that starts to overlap.
		internal static void Step (float dt) {
			List<BoxCollider> boxes = Boxes ();
			foreach (GameObject go in Engine.objects.ToArray ()) {
				Rigidbody body = go.GetComponent<Rigidbody> ();
				if (body == null || !go.activeInHierarchy) {
					continue;
				}
				go.transform.position += body.velocity * dt;
				BoxCollider mine = go.GetComponent<BoxCollider> ();
				if (mine == null) {
					continue;
				}
				foreach (BoxCollider other in boxes) {
					if (other == mine) {
						continue;
					}
					if (!mine.Overlaps (other)) {
						touching.Remove ((mine, other));
					}
					else if (touching.Add ((mine, other))) {
						Enter (mine, other);
						Enter (other, mine);
					}
				}
			}
		}

		static void Enter (BoxCollider self, BoxCollider other) {
			bool trigger = self.isTrigger || other.isTrigger;
			foreach (Component c in self.gameObject.components.ToArray ()) {
				if (c is MonoBehaviour b && b.Running) {
					if (trigger) {
						b.Call ("OnTriggerEnter", other);
					}
					else {
						b.Call ("OnCollisionEnter", new Collision { collider = other });
					}
				}
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}

namespace UnityEngine.PostProcessing {

	public class PostProcessingBehaviour : MonoBehaviour {
	}
}

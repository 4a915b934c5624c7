// A plain stand-in for the engine, which can't be had here: bodies, colliders, rays and the camera.
// No physics simulation: a body only keeps its velocity and constraints.
using System;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 1, FreezePositionZ = 2, FreezeRotation = 4 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		/// <summary>Adds force / mass over one physics step of 0.02 s to the velocity.</summary>
		public void AddForce (Vector3 force) {
			velocity += force * (0.02f / mass);
		}
	}

	/// <summary>A box: the object's position plus or minus half its localScale.</summary>
	public class Collider : Component {
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int (LayerMask mask) {
			return mask.value;
		}

		public static implicit operator LayerMask (int value) {
			return new LayerMask { value = value };
		}
	}

	public static class Physics {
		public static Vector3 gravity;

		/// <summary>The nearest collider box on the mask's layers that the ray meets within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0) {
			hitInfo = new RaycastHit ();
			float nearest = maxDistance;
			bool found = false;
			foreach (GameObject obj in Engine.objects) {
				if (!obj.active || !obj.GetComponent<Collider> () || ((1 << obj.layer) & layerMask) == 0) {
					continue;
				}
				float enter = 0, leave = float.MaxValue;
				float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] centre = { obj.transform.position.x, obj.transform.position.y, obj.transform.position.z };
				float[] size = { obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z };
				for (int axis = 0; axis < 3; axis++) {
					float low = centre [axis] - size [axis] / 2, high = centre [axis] + size [axis] / 2;
					if (Math.Abs (direction [axis]) < 1e-6f) {
						if (origin [axis] < low || origin [axis] > high) {
							leave = -1;
						}
						continue;
					}
					float t1 = (low - origin [axis]) / direction [axis], t2 = (high - origin [axis]) / direction [axis];
					enter = Math.Max (enter, Math.Min (t1, t2));
					leave = Math.Min (leave, Math.Max (t1, t2));
				}
				if (enter <= leave && enter <= nearest) {
					nearest = enter;
					found = true;
					hitInfo.point = ray.origin + ray.direction * enter;
				}
			}
			return found;
		}
	}

	/// <summary>An orthographic camera looking along its forward.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>The enabled Camera on the object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				GameObject obj = Engine.objects.Find (o => o.tag == "MainCamera" && o.active && o.GetComponent<Camera> () && o.GetComponent<Camera> ().enabled);
				return obj ? obj.GetComponent<Camera> () : null;
			}
		}

		public Vector3 ScreenToViewportPoint (Vector3 position) {
			return new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z);
		}

		/// <summary>Starts where the screen point lies on the camera's view and runs along its forward.</summary>
		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 view = ScreenToViewportPoint (position);
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Quaternion turn = transform.rotation;
			Vector3 origin = transform.position + turn.Rotate (Vector3.right) * ((view.x - 0.5f) * width) + turn.Rotate (new Vector3 (0, 1, 0)) * ((view.y - 0.5f) * height);
			return new Ray (origin, turn.Rotate (Vector3.forward));
		}
	}
}

// A plain stand-in for the engine, which can't be had here: bodies, colliders, rays and the camera.
// No physics simulation: a body only keeps its velocity and constraints.
using System;
using System.Linq;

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
			foreach (GameObject obj in Engine.objects.Where (o => o.active && o.GetComponent<Collider> () && ((1 << o.layer) & layerMask) != 0)) {
				Vector3 low = obj.transform.position + obj.transform.localScale * -0.5f, high = obj.transform.position + obj.transform.localScale * 0.5f;
				float enter = 0, leave = nearest;
				Slab (ray.origin.x, ray.direction.x, low.x, high.x, ref enter, ref leave);
				Slab (ray.origin.y, ray.direction.y, low.y, high.y, ref enter, ref leave);
				Slab (ray.origin.z, ray.direction.z, low.z, high.z, ref enter, ref leave);
				if (enter <= leave) {
					nearest = enter;
					found = true;
					hitInfo.point = ray.origin + ray.direction * enter;
				}
			}
			return found;
		}

		/// <summary>Narrows the ray's stretch inside a box to where it lies between low and high on one axis.</summary>
		static void Slab (float origin, float direction, float low, float high, ref float enter, ref float leave) {
			float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
			enter = Math.Max (enter, Math.Min (t1, t2));
			leave = Math.Min (leave, Math.Max (t1, t2));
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
			Vector3 origin = transform.position + turn.Rotate (Vector3.right) * ((view.x - 0.5f) * width) + transform.up * ((view.y - 0.5f) * height);
			return new Ray (origin, turn.Rotate (Vector3.forward));
		}
	}
}

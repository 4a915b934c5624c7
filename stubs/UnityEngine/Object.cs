// A plain stand-in for the engine, which can't be had here: objects, components and the scene's copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null);
		}

		/// <summary>
		/// Copies a prefab or scene object into the scene with copies of its components; fields that
		/// pointed at the original or its components point at the copy's.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Dictionary<object, object> map = new Dictionary<object, object> { { source, copy }, { source.transform, copy.transform } };
			foreach (Component part in source.components) {
				if (part is Transform) {
					continue;
				}
				Component clone = (Component)part.MemberwiseClone ();
				map [part] = clone;
				copy.components.Add (clone);
			}
			foreach (Component clone in copy.components) {
				for (Type type = clone.GetType (); type != null; type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (clone);
						if (value != null && map.ContainsKey (value)) {
							field.SetValue (clone, map [value]);
						}
					}
				}
			}
			return copy;
		}

		/// <summary>Takes a game object out of the scene at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			Engine.removed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true;

		/// <summary>A new game object joins the running scene; Engine.Prefab takes it out again.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy { get { return active; } }

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T part = new T ();
			part.gameObject = this;
			components.Add (part);
			return part;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component part in components) {
				if (part is T) {
					return (T)part;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (o => o.tag == tag && o.active);
		}

		/// <summary>Calls the method of that name on each script of this object.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				Engine.Call (script, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the routine to its first yield now; the engine resumes it when its wait is over.</summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (routine);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler (0, 0, 0);
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 up { get { return rotation.Rotate (new Vector3 (0, 1, 0)); } }
	}
}

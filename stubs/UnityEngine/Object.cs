// Stand-in for the Unity engine, written for this project from what its scripts call: not the engine.
// Objects, GameObjects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 660, 661
namespace UnityEngine {

	public class Object {
		internal static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;

		public int GetInstanceID () {
			return id;
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return o != null;
		}

		public static Object Instantiate (Object original) {
			// Only a GameObject can be copied here, and a component throws InvalidCastException.
			// Unity also copies a component's GameObject and returns the copied component.
			return Engine.Copy ((GameObject)original);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Copy ((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj) {
			Destroy (obj, 0f);
		}

		public static void Destroy (Object obj, float t) {
			if ((object)obj != null) {
				Engine.destroys.Add (new KeyValuePair<Object, int> (obj, Engine.frame + Engine.Frames (t)));
			}
		}

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject g in Engine.Scene ()) {
				foreach (Component c in g.components) {
					if (type.IsInstanceOfType (c)) {
						return c;
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool prefab;
		bool active = true;
		public string name;
		/// <summary>
		/// A plain field, so any string is accepted, unlike Unity, which throws when a tag is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// This only sets the flag, while Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Nothing runs here: Start waits for the next frame, whereas Unity calls Awake and
		/// OnEnable at once.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.go = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public static GameObject FindWithTag (string tag) {
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Scene ().FindAll (g => g.tag == tag).ToArray ();
		}

		public void SendMessage (string methodName, params object[] value) {
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					// A message no component handles is silently dropped, whereas Unity by default
					// reports an error for a message without a receiver.
					Engine.Call ((MonoBehaviour)c, methodName, value);
				}
			}
		}

		public override string ToString () {
			return name + " (" + GetType ().FullName + ")";
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component {
			return go.GetComponent<T> ();
		}

		public T GetComponentInParent<T> () where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return null;
		}

		internal Component Clone () {
			Component copy = (Component)MemberwiseClone ();
			copy.id = ++lastId;
			return copy;
		}

		public override string ToString () {
			return go.name + " (" + GetType ().FullName + ")";
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (new Engine.Routine { owner = this, routine = routine });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds (time);
			while (true) {
				Engine.Call (this, methodName);
				yield return new WaitForSeconds (repeatRate);
			}
		}

		public void SendMessageUpwards (string methodName, object value) {
			for (Transform t = transform; t != null; t = t.parent) {
				t.gameObject.SendMessage (methodName, value);
			}
		}
	}

	public class Transform : Component {
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		/// <summary>
		/// Setting it keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}
}

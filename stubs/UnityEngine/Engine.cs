// Stand-in for the Unity engine, written for this project from what its scripts call: not the engine.
// The host's part, which the engine does and no script calls: frames, messages, physics, copies,
// destroys, prefabs and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>
		/// Level n's builder: Load(n) and Application.LoadLevel(n) clear the scene and run it.
		/// </summary>
		public static List<Action> levels = new List<Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<KeyValuePair<Object, int>> destroys = new List<KeyValuePair<Object, int>> ();
		internal static int frame;
		internal static int pendingLevel = -1;
		static List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		internal class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator routine;
			internal int due;
		}

		public static void Load (int level) {
			pendingLevel = -1;
			foreach (GameObject g in objects.ToArray ()) {
				Remove (g);
			}
			routines.Clear ();
			destroys.Clear ();
			touching.Clear ();
			Application.loadedLevel = level;
			levels[level] ();
		}

		/// <summary>
		/// Takes the object and its children out of the scene: never updated, found or collided, only
		/// copied; Resources.Load finds it by its name.
		/// </summary>
		public static void MakePrefab (GameObject original) {
			foreach (GameObject g in Tree (original)) {
				g.prefab = true;
			}
		}

		public static void Run (int frames) {
			for (int i = 0; i < frames; i++) {
				frame++;
				StartNew ();
				Broadcast ("FixedUpdate");
				Physics ();
				Broadcast ("Update");
				foreach (Routine r in routines.ToArray ()) {
					if (r.due <= frame) {
						Step (r);
					}
				}
				foreach (KeyValuePair<Object, int> d in destroys.ToArray ()) {
					if (d.Value <= frame) {
						destroys.Remove (d);
						Remove (d.Key);
					}
				}
				Input.keys.Clear ();
				if (pendingLevel >= 0) {
					Load (pendingLevel);
				}
			}
		}

		internal static List<GameObject> Scene () {
			return objects.FindAll (g => !g.prefab && g.activeInHierarchy);
		}

		internal static int Frames (float seconds) {
			return Math.Max (0, (int)Math.Ceiling (seconds / Time.fixedDeltaTime - 0.001));
		}

		static List<MonoBehaviour> Behaviours () {
			return Scene ().SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
		}

		static void StartNew () {
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour b in Behaviours ()) {
					if (!b.started) {
						b.started = true;
						any = true;
						Call (b, "Start");
					}
				}
			}
		}

		static void Broadcast (string name) {
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started && !b.destroyed) {
					Call (b, name);
				}
			}
		}

		/// <summary>
		/// Runs the routine up to its next yield; a WaitForSeconds resumes it once that much game time
		/// has passed, anything else on the next frame.
		/// </summary>
		internal static void Step (Routine r) {
			routines.Remove (r);
			if (r.owner == null) {
				return;
			}
			try {
				if (!r.routine.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Console.WriteLine (e);
				return;
			}
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.due = frame + Math.Max (1, Frames (wait == null ? 0f : wait.seconds));
			routines.Add (r);
		}

		/// <summary>
		/// Calls the behaviour's method of that name, public or not, inherited ones included: with the
		/// arguments, or without them where it takes none. An exception is printed, as the engine logs it.
		/// </summary>
		internal static void Call (MonoBehaviour b, string name, params object[] args) {
			MethodInfo m = Find (b.GetType (), name, args.Length);
			if (m == null && args.Length > 0) {
				m = Find (b.GetType (), name, 0);
			}
			if (m == null) {
				return;
			}
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (Exception e) {
				Console.WriteLine (e is TargetInvocationException ? e.InnerException : e);
			}
		}

		static MethodInfo Find (Type type, string name, int count) {
			MethodInfo found;
			if (!methods.TryGetValue ((type, name, count), out found)) {
				for (Type t = type; found == null && t != typeof (MonoBehaviour); t = t.BaseType) {
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
				}
				methods[(type, name, count)] = found;
			}
			return found;
		}

		/// <summary>
		/// Moves bodies, then reports overlapping spheres under different roots, a body on at least
		/// one: triggers get Enter, Stay and Exit; two solid colliders get OnCollisionEnter once.
		/// </summary>
		static void Physics () {
			float dt = Time.fixedDeltaTime;
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject g in Scene ()) {
				foreach (Component c in g.components) {
					if (c is Rigidbody body) {
						body.position += body.velocity * dt;
						body.velocity *= Math.Max (0f, 1f - body.drag * dt);
					}
					if (c is Collider collider && collider.enabled) {
						colliders.Add (collider);
					}
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius
						|| Root (a) == Root (b) || (Body (a) == null && Body (b) == null)) {
						continue;
					}
					now.Add ((a, b));
					bool was = touching.Contains ((a, b));
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage (was ? "OnTriggerStay" : "OnTriggerEnter", b);
						b.gameObject.SendMessage (was ? "OnTriggerStay" : "OnTriggerEnter", a);
					} else if (!was) {
						a.gameObject.SendMessage ("OnCollisionEnter", Hit (a, b));
						b.gameObject.SendMessage ("OnCollisionEnter", Hit (b, a));
					}
				}
			}
			HashSet<Collider> live = new HashSet<Collider> (colliders);
			foreach ((Collider a, Collider b) in touching) {
				if (!now.Contains ((a, b)) && live.Contains (a) && live.Contains (b) && (a.isTrigger || b.isTrigger)) {
					a.gameObject.SendMessage ("OnTriggerExit", b);
					b.gameObject.SendMessage ("OnTriggerExit", a);
				}
			}
			touching = now;
		}

		static Collision Hit (Collider self, Collider other) {
			Collision hit = new Collision ();
			hit.collider = other;
			hit.rigidbody = Body (other);
			hit.relativeVelocity = Velocity (other) - Velocity (self);
			ContactPoint contact = new ContactPoint ();
			contact.point = Vector3.Lerp (self.transform.position, other.transform.position, 0.5f);
			contact.normal = (self.transform.position - other.transform.position).normalized;
			hit.contacts = new ContactPoint[] { contact };
			return hit;
		}

		static Rigidbody Body (Collider c) {
			return c.GetComponentInParent<Rigidbody> ();
		}

		static Vector3 Velocity (Collider c) {
			Rigidbody body = Body (c);
			return body == null ? Vector3.zero : body.velocity;
		}

		static Transform Root (Collider c) {
			Transform t = c.transform;
			while (t.parent != null) {
				t = t.parent;
			}
			return t;
		}

		/// <summary>
		/// The object and its children, parents before children.
		/// </summary>
		static List<GameObject> Tree (GameObject root) {
			List<GameObject> tree = new List<GameObject> { root };
			foreach (GameObject g in objects) {
				Transform p = g.transform.parent;
				if (p != null && tree.Contains (p.gameObject) && !tree.Contains (g)) {
					tree.Add (g);
				}
			}
			return tree;
		}

		/// <summary>
		/// Copies the object with its children and components into the scene; fields that point
		/// inside the copied hierarchy point at the copy.
		/// </summary>
		internal static GameObject Copy (GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			foreach (GameObject g in Tree (original)) {
				GameObject copy = new GameObject (g.name);
				copy.tag = g.tag;
				copy.SetActive (g.activeSelf);
				copy.components.Clear ();
				map[g] = copy;
				foreach (Component c in g.components) {
					Component clone = c.Clone ();
					if (clone is MonoBehaviour b) {
						b.started = false;
					}
					copy.components.Add (clone);
					map[c] = clone;
				}
			}
			foreach (Object clone in map.Values) {
				if (clone is Component) {
					Remap (clone, map);
				}
			}
			GameObject root = (GameObject)map[original];
			root.name += "(Clone)";
			root.transform.parent = null;
			return root;
		}

		static void Remap (Object clone, Dictionary<Object, Object> map) {
			for (Type t = clone.GetType (); t != typeof (Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (clone);
					if (value is Array) {
						Array array = (Array)((Array)value).Clone ();
						for (int i = 0; i < array.Length; i++) {
							array.SetValue (Mapped (array.GetValue (i), map), i);
						}
						value = array;
					}
					f.SetValue (clone, Mapped (value, map));
				}
			}
		}

		static object Mapped (object value, Dictionary<Object, Object> map) {
			Object copy;
			return value is Object && map.TryGetValue ((Object)value, out copy) ? copy : value;
		}

		/// <summary>
		/// Removes a GameObject with its children, or a component, sending OnDestroy first.
		/// </summary>
		static void Remove (Object obj) {
			if (obj.destroyed) {
				return;
			}
			List<GameObject> tree = obj is GameObject ? Tree ((GameObject)obj) : new List<GameObject> ();
			List<Component> gone = obj is Component ? new List<Component> { (Component)obj } : tree.SelectMany (g => g.components).ToList ();
			foreach (Component c in gone) {
				if (c is MonoBehaviour && !c.gameObject.prefab) {
					Call ((MonoBehaviour)c, "OnDestroy");
				}
			}
			foreach (Component c in gone) {
				c.destroyed = true;
			}
			if (obj is Component) {
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
			foreach (GameObject g in tree) {
				g.destroyed = true;
				objects.Remove (g);
			}
		}
	}
}

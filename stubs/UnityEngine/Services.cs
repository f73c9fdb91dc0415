// Stand-in for the Unity engine, written for this project from what its scripts call: not the engine.
// Time, input, logging, resources, levels, camera, audio, waits and the UI's parts.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// One frame is one fixed step of 0.02 s.
	/// </summary>
	public static class Time {
		public static float time { get { return Engine.frame * fixedDeltaTime; } }
		public static float deltaTime { get { return fixedDeltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode {
		R = 114
	}

	/// <summary>
	/// The host sets axes and held buttons; keys pressed go up after the frame.
	/// </summary>
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<string> buttons = new HashSet<string> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}

		public static bool GetButton (string buttonName) {
			return buttons.Contains (buttonName);
		}

		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains (key);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration = 0f) {
		}

		public static void Break () {
			Console.WriteLine ("Debug.Break: a pause was asked for");
		}
	}

	public static class Resources {
		public static Object Load (string path) {
			return Engine.objects.Find (g => g.prefab && g.name == path && g.transform.parent == null);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}
	}

	public class Camera : Component {
		public static Camera main {
			get {
				GameObject g = GameObject.FindWithTag ("MainCamera");
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}
	}

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Slider : Component {
		public float value;
	}

	public class Image : Component {
		public Color color;
	}
}

// Stand-in for the Unity engine, written for this project from what its scripts call: not the engine.
// Plain physics: bodies, sphere colliders and the contacts that Engine reports.
namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce (Vector3 force) {
			velocity += force / mass * Time.fixedDeltaTime;
		}

		public void MoveRotation (Quaternion rot) {
			rotation = rot;
		}
	}

	/// <summary>
	/// A sphere around its object's position; radius is the host's setting.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Collision {
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}
}

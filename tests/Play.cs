using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads the start's level afresh and runs its first frame, with nothing held; and what the tests
/// do in it as a player or a scene would.
/// </summary>
public static class Play {

	public static void Start () {
		Input.axes.Clear ();
		Input.buttons.Clear ();
		Engine.levels.Clear ();
		Engine.levels.Add (Level.Build);
		Engine.Load (0);
		Engine.Run (1);
	}

	public static HudController Hud { get { return ObjectUtils.GetController<HudController> (Tags.Hud); } }

	public static GameObject Player { get { return GameObject.FindWithTag (Tags.Player); } }

	public static EnemyMover[] Enemies () {
		return GameObject.FindGameObjectsWithTag (Tags.Enemy).Select (g => g.GetComponent<EnemyMover> ()).Where (e => e != null).ToArray ();
	}

	public static GameObject Place (string prefab, Vector3 position) {
		return UnityEngine.Object.Instantiate (Resources.Load (prefab), position, Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// A bolt of a new default cannon, fired from one point along a direction.
	/// </summary>
	public static GameObject Shoot (Vector3 from, Vector3 direction) {
		GameObject spawn = new GameObject ("Spawn");
		spawn.transform.position = from;
		spawn.transform.rotation = Quaternion.LookRotation (direction, Vector3.up);
		Weapon cannon = WeaponFactory.GetWeapon<BasicCannon> (Prefabs.DefaultCannon);
		cannon.SetProjectileSpawn (spawn.transform);
		cannon.Shoot ();
		return GameObject.FindGameObjectsWithTag (Tags.WeaponFire).Last ();
	}

	/// <summary>
	/// Runs frames until the object is gone, at most max.
	/// </summary>
	public static void RunUntilGone (GameObject gone, int max) {
		for (int i = 0; i < max && gone != null; i++) {
			Engine.Run (1);
		}
	}

	public static string Log (Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	public static void Near (Vector3 expected, Vector3 actual) {
		Assert.True ((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is shared, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RuleTests {

	[Fact]
	public void InterceptTimeCoversStillEqualSpeedTwoRootsAndNoIntercept () {
		Vector3 ahead = new Vector3 (0f, 0f, 10f);
		// a still target needs no lead
		Assert.Equal (0f, BasicCannon.FirstOrderInterceptTime (20f, ahead, Vector3.zero));
		// a target as fast as the shot, coming straight in, meets it halfway
		Assert.Equal (0.25f, BasicCannon.FirstOrderInterceptTime (20f, ahead, new Vector3 (0f, 0f, -20f)), 3);
		// coming in at 30 against a shot of 20: roots 0.2 and 1, the earlier one is taken
		Assert.Equal (0.2f, BasicCannon.FirstOrderInterceptTime (20f, ahead, new Vector3 (0f, 0f, -30f)), 3);
		// crossing at 30 against a shot of 20: no intercept
		Assert.Equal (0f, BasicCannon.FirstOrderInterceptTime (20f, ahead, new Vector3 (30f, 0f, 0f)));
	}

	[Fact]
	public void FireRateGateShortensWithLevel () {
		Assert.InRange (ShotGap (UpgradeLevel.Level1), 0.5f, 0.521f);
		Assert.InRange (ShotGap (UpgradeLevel.Level2), 0.45f, 0.471f);
		Assert.InRange (ShotGap (UpgradeLevel.Level3), 0.4f, 0.421f);
	}

	/// <summary>
	/// Seconds between the first two shots of a cannon whose trigger is held every frame.
	/// </summary>
	static float ShotGap (UpgradeLevel level) {
		Play.Start ();
		Weapon cannon = WeaponFactory.GetWeapon<BasicCannon> (Prefabs.DefaultCannon);
		cannon.SetProjectileSpawn (Play.Player.transform);
		cannon.SetUpgradeLevel (level);
		List<float> shots = new List<float> ();
		while (shots.Count < 2) {
			int before = GameObject.FindGameObjectsWithTag (Tags.WeaponFire).Length;
			cannon.Shoot ();
			if (GameObject.FindGameObjectsWithTag (Tags.WeaponFire).Length > before) {
				shots.Add (Time.time);
			}
			Engine.Run (1);
		}
		return shots[1] - shots[0];
	}

	[Fact]
	public void ContactFiltersLeaveBothSidesAlone () {
		Play.Start ();
		GameObject player = Play.Player;
		player.transform.position = new Vector3 (0f, 0f, -60f);
		string[] zones = { Tags.Boundary, Tags.EnemySpawnPoints, Tags.EnemyInternals, Tags.ShopStation };
		List<GameObject> placed = new List<GameObject> ();
		// DestroyByContact on hazards, away from the enemies' vision
		foreach (string tag in zones.Concat (new string[] { Tags.Enemy, Tags.Player })) {
			placed.Add (Play.Place ("Hazard", new Vector3 (-60f, 0f, 10f * placed.Count)));
			placed.Add (Touching (tag, placed.Last ()));
		}
		GameObject untagged = Play.Place ("Hazard", new Vector3 (-60f, 0f, 10f * placed.Count));
		untagged.tag = "Untagged";
		placed.Add (untagged);
		placed.Add (Touching (Tags.WeaponFire, untagged));
		// HitEnemy on enemies' internals
		List<EnemyMover> enemies = new List<EnemyMover> ();
		foreach (string tag in zones.Concat (new string[] { Tags.Enemy, "Untagged" })) {
			enemies.Add (Play.Place ("Enemy", new Vector3 (60f, 0f, 10f * enemies.Count)).GetComponent<EnemyMover> ());
			placed.Add (Touching (tag, enemies.Last ().gameObject));
		}
		// PlayerController
		foreach (string tag in zones) {
			placed.Add (Touching (tag, player));
		}
		Engine.Run (2);

		Assert.All (placed, g => Assert.True (g != null));
		Assert.All (enemies, e => Assert.True (e != null && !e.aggressive));
		Assert.Equal ("Score: 0", Play.Hud.scoreText.text);
		Assert.Equal (100f, player.GetComponent<PlayerController> ().hullHealthCurrent);
		Assert.True (Object.FindObjectOfType (typeof (Done_DestroyByTime)) == null);
	}

	static GameObject Touching (string tag, GameObject other) {
		GameObject touching = new GameObject (tag);
		touching.tag = tag;
		touching.transform.position = other.transform.position;
		touching.AddComponent<Collider> ().isTrigger = true;
		return touching;
	}

	[Fact]
	public void HealthBarTurnsRedAtFortyOrLess () {
		Play.Start ();
		Image bar = Play.Hud.healthSliderImage;
		Color original = bar.color;
		Play.Hud.SetHealth (41f);
		Assert.Equal (original, bar.color);
		Play.Hud.SetHealth (40f);
		Assert.Equal (Color.red, bar.color);
		Play.Hud.SetHealth (100f);
		Assert.Equal (original, bar.color);
	}

	[Fact]
	public void EnemyManagerWithoutAPlayerLogsIt () {
		Play.Start ();
		Object.Destroy (Play.Player);
		Assert.Contains ("no player", Play.Log (() => Engine.Run (750)));
		Assert.Empty (Play.Enemies ());
	}
}

/*
 * Builds the level in code. Make creates and places each object. Sphere gives it a collider, the
 * only shape the engine's physics tests: two colliders touch when their distance is less than the
 * sum of their radii. Cannon wraps the shared bolt in a weapon. The objects built before the
 * MakePrefab loop become templates that are only copied. A copy keeps the field values set here,
 * and fields pointing at the template's own children are rewired to the copy's children. Fields
 * pointing at other prefabs, such as the explosion, still point at the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level, built as its scene file would: prefabs, then the scene's objects in the order in which
/// they start, with their inspector values. Engine loads it as level 0.
/// </summary>
public class Level {

	public static void Build () {
		// One explosion prefab is handed to the player, the enemy's internals, the hazard and the
		// turret below.
		GameObject explosion = Make ("Explosion", "Untagged", Vector3.zero, null);
		explosion.AddComponent<Done_DestroyByTime> ().lifetime = 2f;

		GameObject bolt = Make ("Bolt", Tags.WeaponFire, Vector3.zero, null);
		bolt.AddComponent<Rigidbody> ();
		// A trigger, so anything the bolt touches arrives as OnTriggerEnter and OnTriggerStay,
		// never as OnCollisionEnter.
		Sphere (bolt, 0.2f, true);
		// Mover enables it once the bolt is clear of its ship.
		bolt.GetComponent<Collider> ().enabled = false;
		bolt.AddComponent<Mover> ();
		bolt.AddComponent<WeaponFireDamage> ();
		bolt.AddComponent<DestroyByTime> ().lifetime = 3f;

		// Both cannons fire the same bolt at shotSpeed 20 and differ only in baseDamage, 10
		// against 25. The name HeavyCannon must match the station's weaponNames entry further
		// down, since a prefab is found by its name.
		GameObject defaultCannon = Cannon (Prefabs.DefaultCannon, bolt, 10f);
		GameObject heavyCannon = Cannon ("HeavyCannon", bolt, 25f);

		GameObject player = Make ("Player", Tags.Player, Vector3.zero, null);
		player.AddComponent<Rigidbody> ();
		Sphere (player, 1f, false);
		PlayerController playerController = player.AddComponent<PlayerController> ();
		playerController.speed = 20f;
		// A child 1.5 units ahead on z, so it is copied with the player, and each copy's shotSpawn
		// is rewired to that copy's own spawn point.
		playerController.shotSpawn = Make ("Shot Spawn", "Untagged", new Vector3 (0f, 0f, 1.5f), player).transform;
		playerController.playerExplosion = explosion;
		playerController.hitExplosion = explosion;

		GameObject enemy = Make ("Enemy", Tags.Enemy, Vector3.zero, null);
		enemy.AddComponent<Rigidbody> ();
		Sphere (enemy, 1f, false);
		enemy.AddComponent<EnemyController> ().startHealth = 30f;
		EnemyMover enemyMover = enemy.AddComponent<EnemyMover> ();
		enemyMover.speed = 5f;
		enemyMover.turnSmoothing = 5f;
		enemy.AddComponent<WeaponController> ().shotSpawn = Make ("Shot Spawn", "Untagged", new Vector3 (0f, 0f, 1.5f), enemy).transform;
		// These trigger children share the enemy's root, so the physics step never pairs them with
		// the enemy's own sphere. They still count as having a body, because the Rigidbody lookup
		// walks up to the enemy.
		GameObject internals = Make ("Internals", Tags.EnemyInternals, Vector3.zero, enemy);
		Sphere (internals, 1f, true);
		HitEnemy hitEnemy = internals.AddComponent<HitEnemy> ();
		hitEnemy.explosion = explosion;
		hitEnemy.enemyHitExplosion = explosion;
		hitEnemy.scoreValue = 20;
		GameObject vision = Make ("Vision", Tags.EnemyInternals, Vector3.zero, enemy);
		// Both spheres are centred on the enemy, so anything inside the 10-unit proximity sphere
		// is also inside this 15-unit one.
		Sphere (vision, 15f, true);
		vision.AddComponent<EnemyAgressionController> ();
		GameObject proximity = Make ("Proximity", Tags.EnemyInternals, Vector3.zero, enemy);
		Sphere (proximity, 10f, true);
		proximity.AddComponent<WeaponProximityController> ();

		// Tagged Enemy like the enemy ship, so a search by that tag returns hazards and enemies
		// alike.
		GameObject hazard = Make ("Hazard", Tags.Enemy, Vector3.zero, null);
		hazard.AddComponent<Rigidbody> ();
		Sphere (hazard, 1f, true);
		DestroyByContact destroyByContact = hazard.AddComponent<DestroyByContact> ();
		destroyByContact.explosion = explosion;
		destroyByContact.scoreValue = 10;
		hazard.AddComponent<Done_Mover> ().speed = -5f;
		hazard.AddComponent<Done_RandomRotator> ().tumble = 5f;

		// Each prefab's children leave the scene with it, so Shot Spawn, Internals, Vision and
		// Proximity never run or collide on their own.
		foreach (GameObject prefab in new GameObject[] { explosion, bolt, defaultCannon, heavyCannon, player, enemy, hazard }) {
			Engine.MakePrefab (prefab);
		}

		GameObject hud = Make ("HUD", Tags.Hud, Vector3.zero, null);
		HudController hudController = hud.AddComponent<HudController> ();
		hudController.scoreText = Make ("Score Text", "Untagged", Vector3.zero, hud).AddComponent<Text> ();
		hudController.restartText = Make ("Restart Text", "Untagged", Vector3.zero, hud).AddComponent<Text> ();
		hudController.gameOverText = Make ("Game Over Text", "Untagged", Vector3.zero, hud).AddComponent<Text> ();
		hudController.healthText = Make ("Health Text", "Untagged", Vector3.zero, hud).AddComponent<Text> ();
		GameObject healthSlider = Make ("Health Slider", "Untagged", Vector3.zero, hud);
		hudController.healthSlider = healthSlider.AddComponent<Slider> ();
		hudController.healthSliderImage = healthSlider.AddComponent<Image> ();
		hudController.healthSliderImage.color = new Color (0f, 1f, 0f);
		// The tag is a plain string, not a Tags constant. PlayerShopController receives this
		// object further down, and Program.Click checks its activeSelf before passing a shop
		// button on.
		GameObject shopPanel = Make ("Shop Panel", "ShopStationPanel", Vector3.zero, hud);

		GameController gameController = Make ("Game Controller", Tags.GameController, Vector3.zero, null).AddComponent<GameController> ();
		gameController.hudController = hudController;
		gameController.playerPrefab = player;
		gameController.totalLives = 3;
		gameController.hazard = hazard;
		gameController.spawnValues = new Vector3 (8f, 0f, 40f);
		gameController.hazardCount = 3;
		gameController.spawnWait = 1f;
		gameController.startWait = 2f;
		gameController.waveWait = 4f;

		// 15 units up and 10 back from the origin.
		GameObject mainCamera = Make ("Main Camera", "MainCamera", new Vector3 (0f, 15f, -10f), null);
		mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<CameraFollow> ();

		GameObject boundary = Make ("Boundary", Tags.Boundary, Vector3.zero, null);
		// With no Rigidbody, the boundary is only paired with objects that have one. A radius of
		// 150 around the origin holds both spawners, which sit about 42 and 67 units out.
		Sphere (boundary, 150f, true);
		boundary.AddComponent<DestroyByBoundary> ();

		Done_BGScroller background = Make ("Background", "Untagged", new Vector3 (0f, -10f, 0f), null).AddComponent<Done_BGScroller> ();
		background.scrollSpeed = -0.25f;
		background.tileSizeZ = 30f;

		// The only spawner with a collider: a 5-unit trigger that, lacking a Rigidbody, is
		// reported only against objects with one.
		GameObject enemySpawner = Make ("Enemy Spawner", Tags.EnemySpawnPoints, new Vector3 (30f, 0f, 30f), null);
		Sphere (enemySpawner, 5f, true);
		EnemySpawner triggerSpawner = enemySpawner.AddComponent<EnemySpawner> ();
		triggerSpawner.enemy = enemy;
		triggerSpawner.numberEnemies = 2;

		// No collider, so nothing reaches this spawner through physics; it differs from the one
		// above by its randomSpawner flag and waits.
		EnemySpawner randomSpawner = Make ("Random Enemy Spawner", "Untagged", new Vector3 (-30f, 0f, 60f), null).AddComponent<EnemySpawner> ();
		randomSpawner.enemy = enemy;
		randomSpawner.randomSpawner = true;
		randomSpawner.startWait = 20f;
		randomSpawner.waveWait = 20f;

		EnemyManager enemyManager = Make ("Enemy Manager", "Untagged", Vector3.zero, null).AddComponent<EnemyManager> ();
		enemyManager.enemy = enemy;
		enemyManager.spawnTime = 15f;

		// A solid sphere without a Rigidbody, so only a body touching it produces an event, and a
		// solid body produces OnCollisionEnter once per contact.
		GameObject turret = Make ("Defence Turret", "Untagged", new Vector3 (30f, 0f, 0f), null);
		Sphere (turret, 1f, false);
		turret.AddComponent<HitFriendly> ().explosion = explosion;
		turret.AddComponent<TurretController> ().shotSpawn = Make ("Shot Spawn", "Untagged", new Vector3 (0f, 0f, 1.5f), turret).transform;
		GameObject range = Make ("Range", "Untagged", Vector3.zero, turret);
		Sphere (range, 12f, true);
		range.AddComponent<FriendlyAggressionController> ();

		// The station finds no Rigidbody, because the lookup walks up from the station, which is a
		// root. The body on its Station Body child does not count, so the station meets only
		// objects that carry their own body.
		GameObject station = Make ("Shop Station", Tags.ShopStation, new Vector3 (-30f, 0f, 0f), null);
		Sphere (station, 5f, true);
		station.AddComponent<ShopStationController> ().weaponNames = new string[] { "HeavyCannon" };
		station.AddComponent<PlayerShopController> ().panel = shopPanel;
		GameObject stationBody = Make ("Station Body", "Untagged", Vector3.zero, station);
		stationBody.AddComponent<Rigidbody> ();
		stationBody.AddComponent<ShopStationBodyController> ();
	}

	/// <summary>
	/// A new object at position, relative to its parent where it has one.
	/// </summary>
	static GameObject Make (string name, string tag, Vector3 position, GameObject parent) {
		GameObject made = new GameObject (name);
		made.tag = tag;
		if (parent != null) {
			made.transform.parent = parent.transform;
			// The offset is added without the parent's rotation, and then the position setter
			// converts the sum to a local position. For a parent at (30, 0, 0), the offset (0, 0,
			// 1.5) lands at (30, 0, 1.5).
			position += parent.transform.position;
		}
		made.transform.position = position;
		return made;
	}

	static void Sphere (GameObject owner, float radius, bool trigger) {
		// The engine reads only radius and isTrigger, and a disabled collider is left out of the
		// physics step.
		Collider collider = owner.AddComponent<Collider> ();
		collider.radius = radius;
		collider.isTrigger = trigger;
	}

	static GameObject Cannon (string name, GameObject shot, float baseDamage) {
		// A cannon is a root object with no collider; Build turns it into a prefab.
		GameObject cannon = Make (name, "Untagged", Vector3.zero, null);
		BasicCannon basicCannon = cannon.AddComponent<BasicCannon> ();
		basicCannon.shot = shot;
		basicCannon.shotSpeed = 20f;
		basicCannon.baseDamage = baseDamage;
		cannon.AddComponent<AudioSource> ();
		return cannon;
	}
}

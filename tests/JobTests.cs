using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {

	/// <summary>
	/// After the first frame the HUD shows the starting score, three lives, no message and full
	/// health. The ship is armed with a DefaultCannon clone, the main camera follows it, and the
	/// shop panel stays hidden until the ship comes near.
	/// </summary>
	[Fact]
	public void SessionStartShowsHudAndArmsAFollowedShip () {
		Play.Start ();

		Assert.Equal ("Score: 0", Play.Hud.scoreText.text);
		Assert.Equal ("Lives: 3", Play.Hud.restartText.text);
		Assert.Equal ("", Play.Hud.gameOverText.text);
		Assert.Equal (100f, Play.Hud.healthSlider.value);
		GameObject player = Play.Player;
		Assert.Equal ("Player(Clone)", player.name);
		BasicCannon cannon = Assert.IsType<BasicCannon> (player.GetComponent<PlayerController> ().weapon);
		Assert.Equal ("DefaultCannon(Clone)", cannon.gameObject.name);
		Assert.Same (player.transform, Camera.main.GetComponent<CameraFollow> ().target);
		Assert.False (GameObject.FindWithTag (Tags.ShopStation).GetComponent<PlayerShopController> ().panel.activeSelf);
	}

	[Fact]
	public void FlightPushesTurnsAndIsFollowed () {
		Play.Start ();
		GameObject player = Play.Player;
		Transform ship = player.transform;
		Transform camera = Camera.main.transform;
		// The offset is taken before any movement, so the camera's eased position can be predicted
		// from the positions the ship and camera have at the start of each frame.
		Vector3 offset = camera.position - ship.position;
		Input.axes["Horizontal"] = 1f;
		// One frame of full Horizontal gives 20 × 0.02 = 0.4 along x, and 0.4 × 0.95 = 0.38. The
		// same frame turns the ship to face +x.
		Engine.Run (1);
		// speed 20 over one step, then bled to 95%
		Play.Near (new Vector3 (0.38f, 0f, 0f), player.rigidbody.velocity);
		Play.Near (Vector3.right, ship.forward);
		// The camera is expected to move a tenth of the way toward the ship's position plus the
		// first offset.
		Vector3 eased = Vector3.Lerp (camera.position, ship.position + offset, 0.1f);
		Engine.Run (1);
		Play.Near (eased, camera.position);

		Input.axes.Clear ();
		Input.axes["Vertical"] = 1f;
		// With Strafe held, Vertical pushes the ship without turning it, so it still faces +x
		// after five frames.
		Input.buttons.Add ("Strafe");
		Engine.Run (5);
		Play.Near (Vector3.right, ship.forward);
		Input.buttons.Clear ();
		Input.axes.Clear ();
		// Half yaw for 10 frames, which is 0.2 s, turns the ship 20° away from +x.
		Input.axes["Yaw"] = 0.5f;
		Engine.Run (10);
		Quaternion yawed = ship.rotation;
		Assert.Equal (20f, Quaternion.Angle (Quaternion.LookRotation (Vector3.right, Vector3.up), yawed), 1);
		// no turn toward movement for 1.5 s after a yaw
		Input.axes.Clear ();
		Input.axes["Vertical"] = 1f;
		// 70 frames is 1.4 s, still inside the 1.5 s hold, so there is no turn. Ten more frames
		// reach 1.6 s, and by then the ship has turned to face its +z push.
		Engine.Run (70);
		Assert.Equal (0f, Quaternion.Angle (yawed, ship.rotation), 1);
		Engine.Run (10);
		Play.Near (Vector3.forward, ship.forward);

		Input.axes.Clear ();
		ship.position = new Vector3 (ship.position.x, 1f, ship.position.z);
		player.rigidbody.angularVelocity = Vector3.up;
		Engine.Run (1);
		// One frame pulls a lifted ship from y = 1 to 0.8 and damps a spin of 1 to 0.98.
		Assert.Equal (0.8f, ship.position.y, 3);
		Play.Near (new Vector3 (0f, 0.98f, 0f), player.rigidbody.angularVelocity);
	}

	[Fact]
	public void PrimaryFireSendsGatedBoltsThatExpire () {
		Play.Start ();
		PlayerController controller = Play.Player.GetComponent<PlayerController> ();
		Play.Player.transform.position = new Vector3 (-15f, 0f, 0f);
		Input.buttons.Add ("Fire1");
		// Holding Fire1 for one frame makes one bolt at shotSpawn. The bolt links back to the
		// firing weapon, and the cannon's audio starts.
		Engine.Run (1);
		GameObject first = Assert.Single (GameObject.FindGameObjectsWithTag (Tags.WeaponFire));
		Assert.Same (controller.weapon, first.GetComponent<WeaponFireDamage> ().weapon);
		Assert.True (((BasicCannon)controller.weapon).audio.isPlaying);
		Play.Near (controller.shotSpawn.position, first.transform.position);
		Engine.Run (1);
		Play.Near (new Vector3 (0f, 0f, 20f), first.rigidbody.velocity);
		// Counted from the first shot, one bolt remains after 25 frames (0.5 s) and a second
		// appears by frame 27. This matches the Level1 gap that FireRateGateShortensWithLevel
		// bounds at 0.5 to 0.521 s.
		Engine.Run (23);
		Assert.Single (GameObject.FindGameObjectsWithTag (Tags.WeaponFire));
		Engine.Run (2);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag (Tags.WeaponFire).Length);
		Input.buttons.Clear ();
		// The first bolt has lived 1 + 23 + 2 + 123 = 149 frames. Two more frames remove it, so a
		// bolt lasts about 3 s, and the later second bolt is left alone.
		Engine.Run (123);
		Assert.True (first != null);
		Engine.Run (2);
		Assert.True (first == null);
		Assert.Single (GameObject.FindGameObjectsWithTag (Tags.WeaponFire));
	}

	[Fact]
	public void BoltsAndRamsDamageTheHull () {
		Play.Start ();
		GameObject player = Play.Player;
		PlayerController controller = player.GetComponent<PlayerController> ();
		player.transform.position = new Vector3 (-15f, 0f, 0f);
		// The bolt is fired from 5 ahead of the ship back toward it. One hit takes 10 hull and
		// leaves an object carrying Done_DestroyByTime.
		GameObject bolt = Play.Shoot (new Vector3 (-15f, 0f, 5f), -Vector3.forward);
		Play.RunUntilGone (bolt, 30);
		Assert.True (bolt == null);
		Assert.Equal (90f, controller.hullHealthCurrent);
		Assert.Equal (90f, Play.Hud.healthSlider.value);
		Assert.True (Object.FindObjectOfType (typeof (Done_DestroyByTime)) != null);

		// a body of mass 2 closing at 10 along the contact normal
		GameObject rock = new GameObject ("Rock");
		rock.transform.position = new Vector3 (-15f, 0f, 3f);
		rock.AddComponent<Collider> ();
		Rigidbody body = rock.AddComponent<Rigidbody> ();
		body.mass = 2f;
		body.velocity = new Vector3 (0f, 0f, -10f);
		// Both rams fit a loss equal to mass times closing speed. Here 2 × 10 = 20 takes the hull
		// from 90 to 70, and later 1 × 10 = 10 takes it from 70 to 60.
		Engine.Run (10);
		Assert.Equal (70f, controller.hullHealthCurrent, 3);

		// static scenery, a collider with no body: the ship of mass 1 rams it at 10, once its
		// velocity is bled to 95%
		GameObject wall = new GameObject ("Wall");
		wall.transform.position = new Vector3 (-15f, 0f, -20f);
		wall.AddComponent<Collider> ();
		player.transform.position = new Vector3 (-15f, 0f, -19f);
		// The starting speed is 10 / 0.95 ≈ 10.53, so after the step's bleed the ship closes at
		// exactly 10.
		player.rigidbody.velocity = new Vector3 (0f, 0f, -10f / 0.95f);
		Engine.Run (1);
		Assert.Equal (60f, controller.hullHealthCurrent, 3);
	}

	[Fact]
	public void DeathsCostLivesUntilGameOverThenRRestarts () {
		Play.Start ();
		GameController game = Singleton<GameController>.Instance;
		// R is pressed before any game over. The GameController must survive it.
		Input.keys.Add (KeyCode.R);
		Engine.Run (1);
		Assert.True (game != null);
		// This far-off enemy is used later to check that its player reference moves to the
		// respawned ship.
		EnemyMover enemy = Play.Place ("Enemy", new Vector3 (-60f, 0f, -60f)).GetComponent<EnemyMover> ();

		GameObject first = Play.Player;
		Kill (first);
		Assert.True (first == null);
		// One death takes the lives from 3 to 2.
		Assert.Equal ("Lives: 2", Play.Hud.restartText.text);
		// Each Run (50) is one second. After 1 s "Killed" shows and there is no ship. After 2 s a
		// new ship exists, and the camera and enemy target it. After 3 s the message is cleared.
		Engine.Run (50);
		Assert.Equal ("Killed", Play.Hud.gameOverText.text);
		Assert.True (Play.Player == null);
		Engine.Run (50);
		GameObject second = Play.Player;
		Assert.True (second != null);
		Assert.Same (second.transform, Camera.main.GetComponent<CameraFollow> ().target);
		Assert.Same (second.transform, enemy.player);
		Engine.Run (50);
		Assert.Equal ("", Play.Hud.gameOverText.text);

		Kill (second);
		// The 100 frames (2 s) let the next ship appear before the third death, which uses up the
		// last life.
		Engine.Run (100);
		Kill (Play.Player);
		Assert.Equal ("Game Over!", Play.Hud.gameOverText.text);
		Assert.Equal ("Press 'R' to Restart", Play.Hud.restartText.text);
		// Three seconds after game over there is still no ship. Pressing R then ends the old
		// GameController and brings back the starting HUD and a ship.
		Engine.Run (150);
		Assert.True (Play.Player == null);
		Input.keys.Add (KeyCode.R);
		Engine.Run (2);
		Assert.True (game == null);
		Assert.Equal ("Score: 0", Play.Hud.scoreText.text);
		Assert.Equal ("Lives: 3", Play.Hud.restartText.text);
		Assert.True (Play.Player != null);
	}

	static void Kill (GameObject player) {
		// a ship made this frame starts on the next, with a full hull
		Engine.Run (1);
		player.transform.position = new Vector3 (-15f, 0f, 0f);
		// A hull of 10 means one bolt's 10 damage destroys the ship. RunUntilGone waits at most 30
		// frames for that.
		player.GetComponent<PlayerController> ().hullHealthCurrent = 10f;
		Play.Shoot (new Vector3 (-15f, 0f, 5f), -Vector3.forward);
		Play.RunUntilGone (player, 30);
	}

	[Fact]
	public void HazardWavesComeAndABoltDestroysOneForScore () {
		Play.Start ();
		// Frame 101 after loading holds exactly one hazard, spawned at z = 40 with x between -8
		// and 8.
		Engine.Run (100);
		GameObject hazard = Assert.Single (Hazards ());
		Vector3 spawned = hazard.transform.position;
		Assert.InRange (spawned.x, -8f, 8f);
		Assert.Equal (new Vector3 (spawned.x, 0f, 40f), spawned);

		// Putting the ship under the hazard's x lets a bolt flying +z meet the hazard.
		Play.Player.transform.position = new Vector3 (spawned.x, 0f, 0f);
		Input.buttons.Add ("Fire1");
		Engine.Run (1);
		Input.buttons.Clear ();
		GameObject bolt = GameObject.FindWithTag (Tags.WeaponFire);
		Engine.Run (99);
		Assert.True (hazard == null && bolt == null);
		Assert.True (Object.FindObjectOfType (typeof (Done_DestroyByTime)) != null);
		// A destroyed hazard is worth 10 score.
		Assert.Equal ("Score: 10", Play.Hud.scoreText.text);
		// the rest of the wave came spawnWait apart; the next waits waveWait
		Assert.Equal (2, Hazards ().Length);
		// Counting Play.Start's frame, 450 frames pass with two hazards, and the third appears on
		// frame 451.
		Engine.Run (249);
		Assert.Equal (2, Hazards ().Length);
		Engine.Run (1);
		Assert.Equal (3, Hazards ().Length);
	}

	[Fact]
	public void SpawnersAndManagerBringEnemies () {
		Play.Start ();
		GameObject player = Play.Player;
		// At z = 22 the ship is outside the trigger spawner, so nothing spawns.
		player.transform.position = new Vector3 (30f, 0f, 22f);
		Engine.Run (1);
		Assert.Empty (Play.Enemies ());
		// into the trigger spawner at (30, 30): two passive enemies beyond it, once
		player.transform.position = new Vector3 (30f, 0f, 25f);
		Engine.Run (1);
		// The ship leaves and enters again. Still only two enemies appear, so the spawner works
		// once.
		player.transform.position = new Vector3 (30f, 0f, 15f);
		Engine.Run (1);
		player.transform.position = new Vector3 (30f, 0f, 25f);
		Engine.Run (1);
		EnemyMover[] spawned = Play.Enemies ();
		Assert.Equal (2, spawned.Length);
		// The enemies appear 20 and 24 beyond the spawner's z of 30. They are tied to the player
		// and start passive.
		Assert.Equal (new Vector3 (30f, 0f, 50f), spawned[0].transform.position);
		Assert.Equal (new Vector3 (30f, 0f, 54f), spawned[1].transform.position);
		Assert.All (spawned, e => Assert.True (e.player == player.transform && !e.aggressive));

		// the manager, every 15 s: 20 ahead and 20 right of the player
		Engine.Run (745);
		Assert.Equal (2, Play.Enemies ().Length);
		Engine.Run (1);
		Assert.Equal (new Vector3 (50f, 0f, 45f), Play.Enemies ()[2].transform.position);
		// the random spawner at (-30, 60), after 20 s: one aggressive enemy
		Engine.Run (250);
		EnemyMover random = Assert.Single (Play.Enemies (), e => e.aggressive);
		Assert.InRange (random.transform.position.x, -35f, -25f);
		Assert.Equal (player.transform, random.player);
	}

	[Fact]
	public void PassiveEnemiesWaitAggressiveOnesPursue () {
		Play.Start ();
		GameObject player = Play.Player;
		player.transform.position = new Vector3 (-15f, 0f, 0f);
		GameObject enemy = Play.Place ("Enemy", new Vector3 (-30f, 0f, 15f));
		EnemyMover mover = enemy.GetComponent<EnemyMover> ();
		mover.player = player.transform;
		// The enemy is √(15² + 15²) ≈ 21.2 away, so it stays passive and still.
		Engine.Run (10);
		Assert.False (mover.aggressive);
		Assert.Equal (new Vector3 (-30f, 0f, 15f), enemy.transform.position);

		// into its vision
		player.transform.position = new Vector3 (-20f, 0f, 5f);
		// Now the distance is √(10² + 10²) ≈ 14.1. That is inside its vision, so it turns
		// aggressive within one frame.
		Engine.Run (1);
		Assert.True (mover.aggressive);
		enemy.transform.position = new Vector3 (-30f, 1f, 15f);
		Engine.Run (1);
		// The ship lies 10 along +x and 10 along -z from the enemy, so the velocity heads
		// diagonally with equal and opposite x and z. The raised y of 1 is pulled to between 0.7
		// and 0.81.
		Vector3 heading = enemy.rigidbody.velocity;
		Assert.True (heading.x > 0f && heading.z < 0f && Mathf.Abs (heading.x + heading.z) < 0.01f);
		Assert.Equal (20f, enemy.rigidbody.drag, 2);
		Assert.True (enemy.transform.forward.x > 0f && enemy.transform.forward.z > 0f);
		Assert.InRange (enemy.transform.position.y, 0.7f, 0.81f);

		EnemyMover messaged = Play.Place ("Enemy", new Vector3 (60f, 0f, 60f)).GetComponent<EnemyMover> ();
		// SendMessage makes the enemy aggressive at once, with no frame run and at any distance.
		messaged.gameObject.SendMessage (Messages.SetAggressiveOn);
		Assert.True (messaged.aggressive);
	}

	[Fact]
	public void BoltsWoundEnemiesUntilTheyDieForScore () {
		Play.Start ();
		Play.Player.transform.position = new Vector3 (-15f, 0f, 0f);
		GameObject enemy = Play.Place ("Enemy", new Vector3 (-15f, 0f, 20f));
		Engine.Run (1);
		GameObject bolt = Play.Shoot (new Vector3 (-15f, 0f, 15f), Vector3.forward);
		Play.RunUntilGone (bolt, 30);
		Assert.True (bolt == null && enemy != null);
		// A wounding bolt turns the enemy aggressive and sets it moving along +z. No score is
		// given until it dies.
		Assert.True (enemy.GetComponent<EnemyMover> ().aggressive);
		Assert.True (enemy.rigidbody.velocity.z > 0f);
		Assert.True (Object.FindObjectOfType (typeof (Done_DestroyByTime)) != null);
		Assert.Equal ("Score: 0", Play.Hud.scoreText.text);

		// 30 health, 10 a bolt
		for (int i = 0; i < 2; i++) {
			// The enemy has moved, so each bolt is fired from 5 behind wherever it now is.
			bolt = Play.Shoot (enemy.transform.position - Vector3.forward * 5f, Vector3.forward);
			Play.RunUntilGone (bolt, 30);
		}
		Assert.True (enemy == null);
		// A destroyed enemy is worth 20 score.
		Assert.Equal ("Score: 20", Play.Hud.scoreText.text);
	}

	[Fact]
	public void EnemiesFireWhileThePlayerIsClose () {
		Play.Start ();
		GameObject gun = new GameObject ("Gun");
		gun.transform.position = new Vector3 (-60f, 0f, -60f);
		gun.AddComponent<AudioSource> ();
		Done_WeaponController doneWeapon = gun.AddComponent<Done_WeaponController> ();
		doneWeapon.shot = Resources.Load ("Bolt") as GameObject;
		doneWeapon.shotSpawn = gun.transform;
		doneWeapon.delay = 0.5f;
		doneWeapon.fireRate = 1f;
		// With a delay of 0.5 s, which is 25 frames, the gun has not fired after 24 frames and has
		// fired once by frame 26. A fireRate of 1 adds a second bolt within the next 50 frames.
		Engine.Run (24);
		Assert.Empty (GameObject.FindGameObjectsWithTag (Tags.WeaponFire));
		Engine.Run (2);
		Assert.Equal (gun.transform.position, Assert.Single (GameObject.FindGameObjectsWithTag (Tags.WeaponFire)).transform.position);
		Engine.Run (50);
		Assert.Equal (2, GameObject.FindGameObjectsWithTag (Tags.WeaponFire).Length);

		// a Level3 cannon: one shot each 0.4 s while the player is in range
		Play.Player.transform.position = new Vector3 (-15f, 0f, 0f);
		Play.Place ("Enemy", new Vector3 (-15f, 0f, 8f));
		// In 50 frames (1 s), a 0.4 s gate allows shots at about 0, 0.4 and 0.8 s, which is 3.
		// Moved to z = -40, the ship is 48 from the enemy, out of range, and gets 0 shots.
		Assert.Equal (3, EnemyShots (50));
		Play.Player.transform.position = new Vector3 (-15f, 0f, -40f);
		Assert.Equal (0, EnemyShots (50));
	}

	/// <summary>
	/// Counts each new bolt once across the frames. Bolts present before the count, and bolts whose
	/// WeaponFireDamage has no weapon, are left out.
	/// </summary>
	static int EnemyShots (int frames) {
		HashSet<GameObject> before = new HashSet<GameObject> (GameObject.FindGameObjectsWithTag (Tags.WeaponFire));
		HashSet<GameObject> shots = new HashSet<GameObject> ();
		for (int i = 0; i < frames; i++) {
			Engine.Run (1);
			shots.UnionWith (GameObject.FindGameObjectsWithTag (Tags.WeaponFire).Where (g => g.GetComponent<WeaponFireDamage> ().weapon != null && !before.Contains (g)));
		}
		return shots.Count;
	}

	[Fact]
	public void TurretLeadsEnemiesAndAbsorbsBolts () {
		Play.Start ();
		Transform turret = ((TurretController)Object.FindObjectOfType (typeof (TurretController))).transform;
		GameObject still = Play.Place ("Enemy", turret.position + new Vector3 (0f, 0f, 10f));
		Engine.Run (3);
		GameObject bolt = Assert.Single (GameObject.FindGameObjectsWithTag (Tags.WeaponFire));
		// A target standing still needs no lead, so the turret's bolt flies straight along +z at
		// 20.
		Play.Near (new Vector3 (0f, 0f, 20f), bolt.rigidbody.velocity);
		Object.Destroy (still);
		Object.Destroy (bolt);
		Engine.Run (30);

		// crossing at 5: only a bolt aimed ahead of it hits
		GameObject crossing = Play.Place ("Enemy", turret.position + new Vector3 (6f, 0f, 8f));
		// This enemy crosses at 5 in x. The test expects it to turn aggressive within 30 frames,
		// which means a bolt aimed ahead of it has hit.
		crossing.rigidbody.velocity = new Vector3 (-5f, 0f, 0f);
		Engine.Run (30);
		Assert.True (crossing.GetComponent<EnemyMover> ().aggressive);

		bolt = Play.Shoot (turret.position + new Vector3 (0f, 0f, -5f), Vector3.forward);
		// A bolt fired at the turret disappears, and the turret remains.
		Play.RunUntilGone (bolt, 30);
		Assert.True (bolt == null && turret != null);
	}

	[Fact]
	public void ShopSellsASecondGunAndUpgradesThePrimary () {
		Play.Start ();
		GameObject player = Play.Player;
		PlayerController controller = player.GetComponent<PlayerController> ();
		GameObject panel = GameObject.FindWithTag (Tags.ShopStation).GetComponent<PlayerShopController> ().panel;
		player.transform.position = new Vector3 (-30f, 0f, -4f);
		// At (-30, 0, -4) the ship is close enough for the shop panel to open.
		Engine.Run (1);
		Assert.True (panel.activeSelf);

		Program.Click ("BuyGun");
		BasicCannon bought = Assert.IsType<BasicCannon> (controller.weapon2);
		Assert.Equal ("HeavyCannon(Clone)", bought.gameObject.name);
		Input.buttons.Add ("Fire2");
		Engine.Run (1);
		Input.buttons.Clear ();
		GameObject bolt = GameObject.FindWithTag (Tags.WeaponFire);
		Assert.Same (bought, bolt.GetComponent<WeaponFireDamage> ().weapon);
		// The bought gun fires on Fire2 from the same shotSpawn as the primary.
		Assert.Equal (controller.shotSpawn.position, bolt.transform.position);

		Weapon primary = controller.weapon;
		Program.Click ("UpgradeWeapon");
		Assert.Equal (UpgradeLevel.Level2, primary.GetUpgradeLevel ());
		// Three upgrade clicks end at Level3, where shotSpeed is 26.4 against the default bolt's
		// 20.
		Program.Click ("UpgradeWeapon");
		Program.Click ("UpgradeWeapon");
		Assert.Equal (UpgradeLevel.Level3, primary.GetUpgradeLevel ());
		Assert.Equal (26.4f, ((BasicCannon)primary).shotSpeed, 3);

		player.transform.position = new Vector3 (-30f, 0f, -10f);
		Engine.Run (1);
		Assert.False (panel.activeSelf);

		Transform body = ((ShopStationBodyController)Object.FindObjectOfType (typeof (ShopStationBodyController))).transform;
		body.position = new Vector3 (-30f, 0f, 2f);
		// Displaced to z = 2, the station body settles back within 0.01 of z = 0 in 100 frames (2
		// s).
		Engine.Run (100);
		Assert.InRange (body.position.z, 0f, 0.01f);
	}

	[Fact]
	public void BoundaryAndTimersCleanUp () {
		Play.Start ();
		GameObject bolt = Play.Shoot (new Vector3 (-15f, 0f, 145f), Vector3.forward);
		GameObject rock = new GameObject ("Rock");
		rock.transform.position = new Vector3 (-20f, 0f, 145f);
		rock.AddComponent<Collider> ();
		rock.AddComponent<Rigidbody> ().velocity = new Vector3 (0f, 0f, 20f);
		// Play.Log captures console output during the frames. The bolt leaving past z = 145 is
		// destroyed, while the rock with a body only logs a try and asks for a pause.
		string log = Play.Log (() => Engine.Run (40));
		Assert.True (bolt == null && rock != null);
		Assert.Contains ("boundary try destroy: Rock (UnityEngine.Collider)", log);
		Assert.Contains ("a pause was asked for", log);

		GameObject zone = new GameObject ("Zone");
		zone.transform.position = new Vector3 (-60f, 0f, -60f);
		zone.AddComponent<Collider> ().radius = 5f;
		zone.AddComponent<Done_DestroyByBoundary> ();
		GameObject leaving = new GameObject ("Leaving");
		leaving.transform.position = new Vector3 (-60f, 0f, -60f);
		leaving.AddComponent<Collider> ().isTrigger = true;
		leaving.AddComponent<Rigidbody> ().velocity = new Vector3 (20f, 0f, 0f);
		// A trigger moving at 20 covers 8 units in 20 frames. That takes it out past the zone's
		// radius of 5, and the zone destroys it.
		Engine.Run (20);
		Assert.True (leaving == null);

		GameObject explosion = Play.Place ("Explosion", new Vector3 (-60f, 0f, 0f));
		// The explosion lasts 100 frames and is gone on frame 101, about 2 s.
		Engine.Run (100);
		Assert.True (explosion != null);
		Engine.Run (1);
		Assert.True (explosion == null);
	}

	[Fact]
	public void BackgroundScrollsAndMoversHeadForTargetsAndArmLate () {
		Play.Start ();
		Engine.Run (49);
		Transform background = ((Done_BGScroller)Object.FindObjectOfType (typeof (Done_BGScroller))).transform;
		// The double modulo turns C#'s negative remainder into a value in [0, 30). For example, at
		// Time.time 1 the sum is -0.25 + 30, giving 29.75.
		float scrolled = (Time.time * -0.25f % 30f + 30f) % 30f;
		Assert.Equal (new Vector3 (0f, -10f, scrolled), background.position);

		GameObject target = new GameObject ("Target");
		target.transform.position = new Vector3 (3f, 0f, 4f);
		GameObject bolt = Play.Place ("Bolt", Vector3.zero);
		Mover mover = bolt.GetComponent<Mover> ();
		mover.target = target.transform;
		mover.speed = 10f;
		mover.fixY = true;
		Engine.Run (1);
		// The target's direction from the origin is (0.6, 0, 0.8), and at speed 10 that gives (6,
		// 0, 8).
		Assert.Equal (new Vector3 (6f, 0f, 8f), bolt.rigidbody.velocity);
		bolt.transform.position = new Vector3 (0f, 1f, 0f);
		Engine.Run (1);
		// With fixY set, one frame pulls y from 1 to 0.8.
		Assert.Equal (0.8f, bolt.transform.position.y, 3);
		Engine.Run (4);
		// The collider is still off 6 frames after placement and on by frame 8, so the Mover arms
		// between 0.12 and 0.16 s.
		Assert.False (bolt.GetComponent<Collider> ().enabled);
		Engine.Run (2);
		Assert.True (bolt.GetComponent<Collider> ().enabled);
	}

	/// <summary>
	/// Hazards share the Enemy tag with EnemyMover enemies. Matching the clone's name keeps only
	/// hazards.
	/// </summary>
	static GameObject[] Hazards () {
		return GameObject.FindGameObjectsWithTag (Tags.Enemy).Where (g => g.name == "Hazard(Clone)").ToArray ();
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests {

	[Fact]
	public void J1SessionStartShowsHudAndArmsAFollowedShip () {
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
	public void J6HazardWavesComeAndABoltDestroysOneForScore () {
		Play.Start ();
		Engine.Run (100);
		GameObject hazard = Assert.Single (Hazards ());
		Vector3 spawned = hazard.transform.position;
		Assert.InRange (spawned.x, -8f, 8f);
		Assert.Equal (new Vector3 (spawned.x, 0f, 40f), spawned);

		Play.Player.transform.position = new Vector3 (spawned.x, 0f, 0f);
		Input.buttons.Add ("Fire1");
		Engine.Run (1);
		Input.buttons.Clear ();
		GameObject bolt = GameObject.FindWithTag (Tags.WeaponFire);
		Engine.Run (99);
		Assert.True (hazard == null && bolt == null);
		Assert.True (Object.FindObjectOfType (typeof (Done_DestroyByTime)) != null);
		Assert.Equal ("Score: 10", Play.Hud.scoreText.text);
		// the rest of the wave came spawnWait apart; the next waits waveWait
		Assert.Equal (2, Hazards ().Length);
		Engine.Run (249);
		Assert.Equal (2, Hazards ().Length);
		Engine.Run (1);
		Assert.Equal (3, Hazards ().Length);
	}

	[Fact]
	public void J7SpawnersAndManagerBringEnemies () {
		Play.Start ();
		GameObject player = Play.Player;
		player.transform.position = new Vector3 (30f, 0f, 22f);
		Engine.Run (1);
		Assert.Empty (Enemies ());
		// into the trigger spawner at (30, 30): two passive enemies beyond it, once
		player.transform.position = new Vector3 (30f, 0f, 25f);
		Engine.Run (1);
		player.transform.position = new Vector3 (30f, 0f, 15f);
		Engine.Run (1);
		player.transform.position = new Vector3 (30f, 0f, 25f);
		Engine.Run (1);
		EnemyMover[] spawned = Enemies ();
		Assert.Equal (2, spawned.Length);
		Assert.Equal (new Vector3 (30f, 0f, 50f), spawned[0].transform.position);
		Assert.Equal (new Vector3 (30f, 0f, 54f), spawned[1].transform.position);
		Assert.All (spawned, e => Assert.True (e.player == player.transform && !e.aggressive));

		// the manager, every 15 s: 20 ahead and 20 right of the player
		Engine.Run (745);
		Assert.Equal (2, Enemies ().Length);
		Engine.Run (1);
		Assert.Equal (new Vector3 (50f, 0f, 45f), Enemies ()[2].transform.position);
		// the random spawner at (-30, 60), after 20 s: one aggressive enemy
		Engine.Run (250);
		EnemyMover random = Assert.Single (Enemies (), e => e.aggressive);
		Assert.InRange (random.transform.position.x, -35f, -25f);
		Assert.Equal (player.transform, random.player);
	}

	[Fact]
	public void J12ShopSellsASecondGunAndUpgradesThePrimary () {
		Play.Start ();
		GameObject player = Play.Player;
		PlayerController controller = player.GetComponent<PlayerController> ();
		GameObject panel = GameObject.FindWithTag (Tags.ShopStation).GetComponent<PlayerShopController> ().panel;
		player.transform.position = new Vector3 (-30f, 0f, -4f);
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
		Assert.Equal (controller.shotSpawn.position, bolt.transform.position);

		Weapon primary = controller.weapon;
		Program.Click ("UpgradeWeapon");
		Assert.Equal (UpgradeLevel.Level2, primary.GetUpgradeLevel ());
		Program.Click ("UpgradeWeapon");
		Program.Click ("UpgradeWeapon");
		Assert.Equal (UpgradeLevel.Level3, primary.GetUpgradeLevel ());
		Assert.Equal (26.4f, ((BasicCannon)primary).shotSpeed, 3);

		player.transform.position = new Vector3 (-30f, 0f, -10f);
		Engine.Run (1);
		Assert.False (panel.activeSelf);

		Transform body = ((ShopStationBodyController)Object.FindObjectOfType (typeof (ShopStationBodyController))).transform;
		body.position = new Vector3 (-30f, 0f, 2f);
		Engine.Run (100);
		Assert.InRange (body.position.z, 0f, 0.01f);
	}

	[Fact]
	public void J14BackgroundScrollsAndMoversHeadForTargetsAndArmLate () {
		Play.Start ();
		Engine.Run (49);
		Transform background = ((Done_BGScroller)Object.FindObjectOfType (typeof (Done_BGScroller))).transform;
		float scrolled = (Time.time * -0.25f % 30f + 30f) % 30f;
		Assert.Equal (new Vector3 (0f, -10f, scrolled), background.position);

		GameObject target = new GameObject ("Target");
		target.transform.position = new Vector3 (3f, 0f, 4f);
		GameObject bolt = Object.Instantiate (Resources.Load ("Bolt")) as GameObject;
		Mover mover = bolt.GetComponent<Mover> ();
		mover.target = target.transform;
		mover.speed = 10f;
		mover.fixY = true;
		Engine.Run (1);
		Assert.Equal (new Vector3 (6f, 0f, 8f), bolt.rigidbody.velocity);
		bolt.transform.position = new Vector3 (0f, 1f, 0f);
		Engine.Run (1);
		Assert.Equal (0.8f, bolt.transform.position.y, 3);
		Engine.Run (4);
		Assert.False (bolt.GetComponent<Collider> ().enabled);
		Engine.Run (2);
		Assert.True (bolt.GetComponent<Collider> ().enabled);
	}

	static EnemyMover[] Enemies () {
		return GameObject.FindGameObjectsWithTag (Tags.Enemy).Select (g => g.GetComponent<EnemyMover> ()).Where (e => e != null).ToArray ();
	}

	static GameObject[] Hazards () {
		return GameObject.FindGameObjectsWithTag (Tags.Enemy).Where (g => g.name == "Hazard(Clone)").ToArray ();
	}
}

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
}

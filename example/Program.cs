using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the level and plays it on standard input, one line `FRAMES NAME...` at a time:
/// buttons held (Fire1, Fire2, Strafe), axes at a value (Horizontal=1), keys pressed on the first
/// frame (R), and the shop panel's buttons clicked (BuyGun, UpgradeWeapon). Prints the HUD when it
/// changes and after each line.
/// </summary>
public class Program {

	static string shown;

	static void Main () {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Engine.levels.Add (Level.Build);
		Engine.Load (0);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			Input.axes.Clear ();
			Input.buttons.Clear ();
			foreach (string word in words[1..]) {
				string[] axis = word.Split ('=');
				KeyCode key;
				if (axis.Length == 2) {
					Input.axes[axis[0]] = float.Parse (axis[1]);
				} else if (word == "BuyGun" || word == "UpgradeWeapon") {
					Click (word);
				} else if (Enum.TryParse (word, out key)) {
					Input.keys.Add (key);
				} else {
					Input.buttons.Add (word);
				}
			}
			for (int i = int.Parse (words[0]); i > 0; i--) {
				Engine.Run (1);
				Show (false);
			}
			Show (true);
		}
	}

	/// <summary>
	/// A shop panel button reaches the station only while the panel shows, as the engine's UI would.
	/// </summary>
	public static void Click (string button) {
		GameObject station = GameObject.FindWithTag (Tags.ShopStation);
		if (station.GetComponent<PlayerShopController> ().panel.activeSelf) {
			station.SendMessage (button);
		}
	}

	static void Show (bool always) {
		HudController hud = ObjectUtils.GetController<HudController> (Tags.Hud);
		string now = hud.scoreText.text + " | " + hud.restartText.text + " | " + hud.gameOverText.text + " | health " + hud.healthSlider.value;
		if (always || now != shown) {
			Console.WriteLine ("[" + Time.time.ToString ("F2") + " s] HUD: " + now);
		}
		shown = now;
	}
}

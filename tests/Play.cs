using UnityEngine;

/// <summary>
/// Loads the start's level afresh and runs its first frame, with nothing held.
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
}

/// <summary>
/// String constants for a resource prefab name, scene tags and message names, so callers such as
/// WeaponFactory and PlayerController compare against one spelling. Tag values must match the tags
/// defined in the project.
/// </summary>
public class Prefabs {
	public static string DefaultCannon = "DefaultCannon";
}

public class Tags {
	public static string GameController = "GameController";
 	public static string Hud = "Hud";
	public static string Boundary = "Boundary";
	public static string Player = "Player";
	public static string EnemySpawnPoints = "EnemySpawnPoints";
	public static string EnemyInternals = "EnemyInternals";
	public static string Enemy = "Enemy";
	public static string WeaponFire = "WeaponFire";
	public static string ShopStation = "ShopStation";
}

public class Messages {
	public static string Fire = "Fire";
	public static string FireOn = "FireOn";
	public static string SetAggressiveOn = "SetAggressiveOn";
}

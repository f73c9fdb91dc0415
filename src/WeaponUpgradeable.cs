/// <summary>
/// Level1 is the default, so new weapons start there.
/// </summary>
public enum UpgradeLevel{
	Level1 = 0, 
	Level2 = 1, 
	Level3 = 2
}

/// <summary>
/// Levels are applied through SetUpgradeLevel.
/// </summary>
public interface Upgradeable{
	void Upgrade(UpgradeLevel upgradeLevel);
}

/// <summary>
/// A weapon whose level can be raised; nothing calls through it yet.
/// </summary>
public interface WeaponUpgradeable{
}

namespace Marathon
{
	/// <summary>
	/// The three upgrades of the enchant tab; the number is the type column of upgradeItemInfo.csv.
	/// </summary>
	public enum UPGRADETYPE
	{
		GAME_TIME = 1,
		SCOPE_SIZE = 2,
		RELOAD_CAPACITY = 3,
	}
}

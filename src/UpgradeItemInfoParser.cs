using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Marathon;

/// <summary>
/// Loads the upgrade tiers from upgradeItemInfo.csv, one row per type and level starting at level
/// 0. value is the tier's effect: GAME_TIME the round length in seconds, RELOAD_CAPACITY the
/// magazine size, SCOPE_SIZE the scope scale (AimController uses percentage). price is the coin
/// cost of reaching that level.
/// </summary>
public class UpgradeItemInfoParser : Singleton<UpgradeItemInfoParser>
{
	private Dictionary<UPGRADETYPE, List<UpgradeItem>> items;

	protected override void Initialize()
	{
		base.Initialize();
		items = new Dictionary<UPGRADETYPE, List<UpgradeItem>>();

		TextAsset csv = Resources.Load("upgradeItemInfo") as TextAsset;
		string[,] grid = CSVReader.SplitCsvGrid(csv.text);

		// Row 0 is the header.
		for (int i = 1; i < grid.GetUpperBound(1); i++)
		{
			int k = 0;
			UPGRADETYPE type = (UPGRADETYPE)int.Parse(grid[k++, i]);
			UpgradeItem item = new UpgradeItem();
			item.lv = int.Parse(grid[k++, i]);
			item.code = int.Parse(grid[k++, i]);
			item.nameKey = grid[k++, i];
			item.price = int.Parse(grid[k++, i]);
			item.value = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			item.percentage = int.Parse(grid[k++, i]);
			item.description = grid[k++, i];

			if (!items.ContainsKey(type))
			{
				items[type] = new List<UpgradeItem>();
			}
			items[type].Add(item);
		}
	}

	/// <summary>
	/// The tier of that type at that level; null past the last level.
	/// </summary>
	public UpgradeItem GetUpgradeItem(UPGRADETYPE type, int level)
	{
		if (items.ContainsKey(type))
		{
			foreach (UpgradeItem item in items[type])
			{
				if (item.lv == level)
				{
					return item;
				}
			}
		}
		return null;
	}
}

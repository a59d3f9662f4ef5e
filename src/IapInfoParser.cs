using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Marathon;

/// <summary>
/// Loads the coin shop rows from iapInfo.csv into three lists: bought with real money (rubies,
/// no-ads), not bought with money (coins for rubies, free coins, rubies by video), and death mode
/// tickets.
/// </summary>
public class IapInfoParser : Singleton<IapInfoParser>
{
	public List<IapItem> iapInfos;
	public List<IapItem> noneIapInfos;
	public List<IapItem> deathTicketIapInfos;

	protected override void Initialize()
	{
		base.Initialize();
		iapInfos = new List<IapItem>();
		noneIapInfos = new List<IapItem>();
		deathTicketIapInfos = new List<IapItem>();

		TextAsset csv = Resources.Load("iapInfo") as TextAsset;
		string[,] grid = CSVReader.SplitCsvGrid(csv.text);

		// Row 0 is the header.
		for (int i = 1; i < grid.GetUpperBound(1); i++)
		{
			int k = 0;
			IapItem item = new IapItem();
			item.category = (IAPCATEGORY)int.Parse(grid[k++, i]);
			item.iapUniversialType = grid[k++, i];
			item.reward = int.Parse(grid[k++, i]);
			item.bonus = int.Parse(grid[k++, i]);
			item.price = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			item.thumbnailName = grid[k++, i];
			item.buttonColor = HexColor(grid[k++, i]);

			if (item.category == IAPCATEGORY.BUY_RUBI || item.category == IAPCATEGORY.NO_ADS)
			{
				iapInfos.Add(item);
			}
			else if (item.category == IAPCATEGORY.BUY_DEATH_TICKET)
			{
				deathTicketIapInfos.Add(item);
			}
			else
			{
				noneIapInfos.Add(item);
			}
		}
	}

	/// <summary>
	/// "RRGGBB" to an opaque colour.
	/// </summary>
	static Color HexColor(string hex)
	{
		int rgb = int.Parse(hex, NumberStyles.HexNumber);
		return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, 1f);
	}
}

using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Marathon;

/// <summary>
/// Loads every bird from uniqueBirdInfo.csv. infos holds the normal birds (index 0-3) and the
/// unique birds (index 4 up) in index order, so infos[i].index == i; event birds and item birds
/// (types 101-105) are kept in their own lists.
/// </summary>
public class UniqueBirdInfoParser : Singleton<UniqueBirdInfoParser>
{
	public List<UniqueBird> infos;
	public List<UniqueBird> itemBirdInfos;
	private List<UniqueBird> eventBirdInfos;

	protected override void Initialize()
	{
		base.Initialize();
		infos = new List<UniqueBird>();
		itemBirdInfos = new List<UniqueBird>();
		eventBirdInfos = new List<UniqueBird>();

		TextAsset csv = Resources.Load("uniqueBirdInfo") as TextAsset;
		string[,] grid = CSVReader.SplitCsvGrid(csv.text);

		// Row 0 is the header; rows are listed in index order within each type.
		for (int i = 1; i < grid.GetUpperBound(1); i++)
		{
			int k = 0;
			UniqueBird bird = new UniqueBird();
			bird.index = int.Parse(grid[k++, i]);
			bird.id = grid[k++, i];
			bird.type = (UniqueBird.TYPE)int.Parse(grid[k++, i]);
			bird.fileName = grid[k++, i];
			bird.title = grid[k++, i];
			bird.description = grid[k++, i];
			bird.openCount = int.Parse(grid[k++, i]);
			bird.previousOpenCount = int.Parse(grid[k++, i]);
			bird.minSpeed = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			bird.maxSpeed = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			bird.score = int.Parse(grid[k++, i]);
			bird.coin = int.Parse(grid[k++, i]);
			bird.dustColor = HexColor(grid[k++, i]);
			bird.rankText = grid[k++, i];
			bird.rankColor = HexColor(grid[k++, i]);
			bird.scale = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			bird.hp = int.Parse(grid[k++, i]);
			bird.rewardRubi = int.Parse(grid[k++, i]);
			bird.rewardVideoAds = int.Parse(grid[k++, i]);
			bird.affectValue = int.Parse(grid[k++, i]);

			if (bird.isItemBird)
			{
				itemBirdInfos.Add(bird);
			}
			else if (bird.type == UniqueBird.TYPE.EVENT)
			{
				eventBirdInfos.Add(bird);
			}
			else
			{
				infos.Add(bird);
			}
		}
	}

	/// <summary>
	/// Normal (0-3) or unique (4 up) bird by index; null past the last one.
	/// </summary>
	public UniqueBird GetUniqueBird(int index)
	{
		if (index >= 0 && index < infos.Count)
		{
			return infos[index];
		}
		return null;
	}

	/// <summary>
	/// Event bird (rage mode) by its place in the event list; null past the last one.
	/// </summary>
	public UniqueBird GetEventBird(int index)
	{
		if (index >= 0 && index < eventBirdInfos.Count)
		{
			return eventBirdInfos[index];
		}
		return null;
	}

	/// <summary>
	/// Item bird by its place in itemBirdInfos.
	/// </summary>
	public UniqueBird GetItemBird(int index)
	{
		return itemBirdInfos[index];
	}

	/// <summary>
	/// Item bird by its UniqueBird.TYPE number (101-105); null when there is none.
	/// </summary>
	public UniqueBird GetItemBirdByType(int type)
	{
		foreach (UniqueBird bird in itemBirdInfos)
		{
			if ((int)bird.type == type)
			{
				return bird;
			}
		}
		return null;
	}

	/// <summary>
	/// "RRGGBB" to an opaque colour.
	/// </summary>
	static Color32 HexColor(string hex)
	{
		int rgb = int.Parse(hex, NumberStyles.HexNumber);
		return new Color32((byte)((rgb >> 16) & 0xFF), (byte)((rgb >> 8) & 0xFF), (byte)(rgb & 0xFF), 255);
	}
}

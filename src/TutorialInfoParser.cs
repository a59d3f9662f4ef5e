using System.Collections.Generic;
using UnityEngine;
using Marathon;

/// <summary>
/// Loads tutorial texts from tutorialInfo.csv by id: ids 0-7 are TutorialScene.PHASE values,
/// ids 101 and up are TutorialController.TYPE values.
/// </summary>
public class TutorialInfoParser : Singleton<TutorialInfoParser>
{
	private Dictionary<int, TutorialInfo> infos;

	protected override void Initialize()
	{
		base.Initialize();
		infos = new Dictionary<int, TutorialInfo>();

		TextAsset csv = Resources.Load("tutorialInfo") as TextAsset;
		string[,] grid = CSVReader.SplitCsvGrid(csv.text);

		// Row 0 is the header.
		for (int i = 1; i < grid.GetUpperBound(1); i++)
		{
			int k = 0;
			int id = int.Parse(grid[k++, i]);
			TutorialInfo info = new TutorialInfo();
			info.category = int.Parse(grid[k++, i]);
			info.description_key = grid[k++, i];
			infos.Add(id, info);
		}
	}

	/// <summary>
	/// Returns null for an id with no row.
	/// </summary>
	public TutorialInfo GetTutorialInfo(int index)
	{
		if (infos.ContainsKey(index))
		{
			return infos[index];
		}
		return null;
	}
}

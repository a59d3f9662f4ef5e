/*
 * Builds the costume table from the "costumeInfo" text resource when the singleton initializes,
 * turning each CSV row into a Costume that is marked valid and indexed by id. GetCostumeByID never
 * returns null: an unknown id yields a fresh Costume with isValid false, so callers test isValid
 * instead of checking for null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Marathon;
using UnityEngine.UI;

public class CostumeInfoParser : Singleton<CostumeInfoParser>
{
    public Dictionary<int, Costume> infoDic;

    protected override void Initialize()
    {
        infoDic = new Dictionary<int, Costume>();

        base.Initialize();

        TextAsset csv = Resources.Load("costumeInfo") as TextAsset;
		string[,] grid = CSVReader.SplitCsvGrid (csv.text);

		// 첫줄은 설명이라서 점프  인덱스 1에서 시작
		for (int i = 1 ; i < grid.GetUpperBound(1) ; i++) 
		{
			// k is the column cursor. The grid is indexed [column, row], and each k++ moves one
			// column right, so index is read from column 0, id from column 1, and so on up to
			// backCostumeName in column 13.
			int k = 0;
			Costume info = new Costume ();
            info.isValid = true;
			info.index = int.Parse (grid[k++, i]);
			info.id = int.Parse(grid[k++, i]);
			info.name = grid[k++, i];
			info.thumbnailName = grid[k++, i];
			info.typeFlag = int.Parse(grid[k++, i]);
			info.openCondition = int.Parse(grid[k++, i]);
			info.buyCondition = int.Parse(grid[k++, i]);
			info.priceGold = int.Parse(grid[k++, i]);
			info.coinBonusRate = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			info.scoreBonusRate = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			info.rageBonusRate = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
                Debug.Log("info name -->" + info.name + "rage bonus rate-->" + info.rageBonusRate);
			info.bonusTime = int.Parse(grid[k++, i]);
            info.frontCostumeName = grid[k++, i];
            info.backCostumeName = grid[k++, i];
			infoDic.Add (info.id , info);
		}
    }

    public Costume GetCostumeByID(int id)
    {
        if (infoDic.ContainsKey(id))
        {
            return infoDic[id];
        }

        return new Costume(){isValid = false};
    }
}

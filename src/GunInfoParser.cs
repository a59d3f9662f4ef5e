/*
 * Loads gun definitions from the "gunInfo" text resource when the singleton initializes, parsing
 * twelve columns per row into a GunInfo and storing it by id. GetGunInfoByID returns null for an
 * id that is not in the table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Marathon;
using UnityEngine.UI;

public class GunInfoParser : Singleton<GunInfoParser>
{
    public Dictionary<int, GunInfo> infoDic;

    protected override void Initialize()
    {
        infoDic = new Dictionary<int, GunInfo>();

        base.Initialize();

        TextAsset csv = Resources.Load("gunInfo") as TextAsset;
		string[,] grid = CSVReader.SplitCsvGrid (csv.text);

		// 첫줄은 설명이라서 점프  인덱스 1에서 시작
		for (int i = 1 ; i < grid.GetUpperBound(1) ; i++) 
		{
			int k = 0;
			GunInfo info = new GunInfo();
			info.index = int.Parse (grid[k++, i]);
			info.id = int.Parse(grid[k++, i]);
			info.name_en= grid[k++, i];
			info.name_ko= grid[k++, i];
			info.category = (GunInfo.CATEGORY)int.Parse(grid[k++, i]);
			info.thumbnailName = grid[k++, i];
            info.frontCostumeName = grid[k++,i];
            info.backCostumeName = grid[k++,i];
			info.aimName = grid[k++, i];
			info.price = int.Parse(grid[k++, i]);
			info.durationDays = int.Parse(grid[k++, i]);
			// InvariantCulture makes a decimal point parse the same on devices whose locale uses a
			// comma, so "1.5" stays 1.5.
			info.baseScopeSize = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
			infoDic.Add (info.id , info);
		}
    }

    public GunInfo GetGunInfoByID(int id)
    {
        if (infoDic.ContainsKey(id))
        {
            return infoDic[id];
        }

        return null;
    }
}

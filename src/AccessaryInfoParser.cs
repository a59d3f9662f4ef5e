/*
 * Loads the accessory table from the "accessaryInfo" text resource once, when the singleton
 * initializes, and answers id lookups from the resulting dictionary. Each CSV row becomes one
 * AccessaryInfo whose fields are read column by column in a fixed order, so the column layout of
 * the resource must match the parse order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Marathon;
using UnityEngine.UI;

public class AccessaryInfoParser : Singleton<AccessaryInfoParser>
{
    /// <summary>
    /// Keyed by long, while ids are parsed as int and widened when inserted.
    /// </summary>
    public Dictionary<long, AccessaryInfo> infoDic;

    protected override void Initialize()
    {
        infoDic = new Dictionary<long, AccessaryInfo>();

        base.Initialize();

        TextAsset csv = Resources.Load("accessaryInfo") as TextAsset;
        string[,] grid = CSVReader.SplitCsvGrid (csv.text);

        // 첫줄은 설명이라서 점프  인덱스 1에서 시작
        for (int i = 1 ; i < grid.GetUpperBound(1) ; i++) {
            int k = 0;
            AccessaryInfo info = new AccessaryInfo();
            info.index = int.Parse (grid[k++, i]);
            info.id = int.Parse(grid[k++, i]);
            info.name = grid[k++, i];
            info.price = int.Parse(grid[k++, i]);
            info.durationDays = int.Parse(grid[k++, i]);
            info.type = (AccessaryInfo.TYPE)int.Parse(grid[k++, i]);
            info.thumbnailName = grid[k++, i];
            info.affectTarget = (AccessaryInfo.AFFECT_TARGET)int.Parse(grid[k++, i]);
            info.affectValue = float.Parse(grid[k++, i], CultureInfo.InvariantCulture);
            info.prefebsName = grid[k++, i];
            // Dictionary.Add throws on a repeated id, so each id must appear only once in the
            // resource.
            infoDic.Add (info.id , info);
        }
    }

    public AccessaryInfo GetAccessaryInfoByID(long id)
    {
        if(infoDic.ContainsKey(id))
        {
            return infoDic[id];
        }

        return null;
    }
}

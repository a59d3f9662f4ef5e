/*
 * Reads the "couponInfo" text resource into a dictionary of CouponInfo keyed by id, four columns
 * per row (id, type, text, reward). GetCouponInfo returns null for an id that is not in the table.
 */
using UnityEngine;
using System.Collections.Generic;
using Marathon;
using UnityEngine.UI;

public class CouponInfoParser : Singleton<CouponInfoParser> 
{
    public Dictionary<int, CouponInfo> infos;
    
    protected override void Initialize()
    {
        base.Initialize();
        infos = new Dictionary<int, CouponInfo>();

        base.Initialize();

        TextAsset csv = Resources.Load("couponInfo") as TextAsset;
        string[,] grid = CSVReader.SplitCsvGrid (csv.text);

        // 첫줄은 설명이라서 점프  인덱스 1에서 시작
        for (int i = 1 ; i < grid.GetUpperBound(1) ; i++) 
        {
            CouponInfo info = new CouponInfo();
            
            int k = 0;
            info.id = int.Parse(grid[k++, i]);
            info.type = (CouponInfo.TYPE)int.Parse(grid[k++, i]);
            info.text = grid[k++, i];
            info.reward = int.Parse(grid[k++, i]);
          

            // A duplicate id makes Dictionary.Add throw, which stops loading the rows after it.
            infos.Add (info.id , info);
        }
    }

    public CouponInfo GetCouponInfo(int id)
    {
        return infos.ContainsKey(id) ? infos[id] : null;
    }
}

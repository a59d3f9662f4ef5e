/*
 * Tracks each bird's hunt count and level in a dictionary keyed by bird id, saved as a JSON string
 * in GameProperty. HuntBird raises the count and marks the data as changed without saving.
 * SaveToJsonString writes only when something changed, and Levelup saves at once. A bird needs 8 +
 * 2 × level hunts to level up, and the extra hunts carry over. The level also sets the coin bonus
 * rate used by UniqueBird.
 */
using System.Collections.Generic;
using LitJson;
using System;
using Marathon;
using MiniJSON;

public class BirdLevelController : Singleton<BirdLevelController>
{
	const int incrementHuntBird = 2;
	/// <summary>
	/// Each value is a dictionary with "hunt" and "lv". Convert.ToInt32 is used because MiniJSON
	/// yields longs while new entries hold ints.
	/// </summary>
	private Dictionary<string, object> birdInfos;
	bool bChange;

#region  property
	/// <summary>
	/// True as soon as any recorded bird has enough hunts to level up.
	/// </summary>
	public bool HasNewMark
	{
		get
		{
			foreach (KeyValuePair<string, object> pair in birdInfos)
			{
				Dictionary<string, object> info = pair.Value as Dictionary<string, object>;
				int huntCount = Convert.ToInt32(info["hunt"]);
				if (huntCount >= NumberOfBirdForLevelup(pair.Key))
				{
					return true;
				}
			}
			return false;
		}
	}
#endregion
#region method     
	protected override void Initialize()
	{
		base.Initialize();
		LoadFrmoJsonString();
	}
	
	public void LoadFrmoJsonString()
	{
		string birdLevelJsonString = Singleton<GameProperty>.Instance.GetBirdsLevelJsonstring();
		// A stored literal "null" is treated like an empty string and gives a new empty
		// dictionary.
		if (birdLevelJsonString.Length > 0 && birdLevelJsonString != "null") {
			birdInfos = Json.Deserialize(birdLevelJsonString) as Dictionary <string, object>;
		} else {
			birdInfos = new Dictionary<string, object>();
		}
	}
	
	public void SaveToJsonString()
	{
		if (bChange)
		{
			string jsonString = Json.Serialize(birdInfos);
			Singleton<GameProperty>.Instance.SetBirdsLevelJsonstring(jsonString);
			bChange = false;
		}
	}
	
	public void Levelup(string birdID)
	{
		bChange = true;
		
		if (birdInfos.ContainsKey(birdID))
		{
			Dictionary<string, object> collection = birdInfos[birdID] as Dictionary<string, object>;
			int lv = Convert.ToInt32(collection["lv"]);
			// Example: at level 2 with 15 hunts the cost is 12, so hunt becomes 3 and lv becomes
			// 3.
			collection["hunt"] = Convert.ToInt32(collection["hunt"]) - NumberOfBirdForLevelup(birdID);
			collection["lv"] = lv + 1;
		}
		
		SaveToJsonString();
	}
	
	private void AddCollectionItem(string birdID)
	{
		Dictionary <string, object> item = new Dictionary<string, object>();
		// The first hunt of an unseen bird creates its entry with one hunt at level 1.
		item["hunt"] = 1;
		item["lv"] = 1;
		
		birdInfos.Add(birdID, item);
	}		

	public int GetLevel(string birdID)
	{
		if (birdInfos.ContainsKey(birdID))
		{
			Dictionary<string, object> collection = birdInfos[birdID] as Dictionary<string, object>;
			return Convert.ToInt32(collection["lv"]);
		}
		// An unknown bird counts as level 1, so NumberOfBirdForLevelup returns 10 for it.
		return 1;
	}

	public int GetHuntBird(string birdID)
	{
		if (birdInfos.ContainsKey(birdID))
		{
			Dictionary<string, object> collection = birdInfos[birdID] as Dictionary<string, object>;
			return Convert.ToInt32(collection["hunt"]);
		}
		return 0;
	}
	
	public void HuntBird(string birdID)
	{
		if (birdInfos.ContainsKey(birdID))
		{
			Dictionary<string, object> collection = birdInfos[birdID] as Dictionary<string, object>;
			int hunt = Convert.ToInt32(collection["hunt"]);
			collection["hunt"] = hunt + 1;
		}
		else
		{
			AddCollectionItem(birdID);
		}
		
		bChange = true;
	}
	
	public bool CanLevelup(string birdID)	
	{
		if (birdInfos.ContainsKey(birdID))
		{
			if (GetHuntBird(birdID) >= NumberOfBirdForLevelup(birdID))
			{
				return true;
			}
		}
		return false;
	}
	
	public int NumberOfBirdForLevelup(string birdID)
	{
		int currentLevel = GetLevel(birdID);
		// Example: level 1 needs 10 hunts and level 3 needs 14.
		return 8 + (currentLevel * incrementHuntBird);
	}
	
	public float BonusRate(string birdID)
	{
		int lv = GetLevel(birdID);
		// Level 1 gives a rate of 1.0 and each level adds 0.05, so level 3 gives about 1.1.
		return 0.95f + (0.05f * lv);
	}
	
	public float BonusRateForUpgrade(string birdID)
	{
		// One fifth of the current bonus rate, for example 0.2 at level 1.
		return BonusRate(birdID) * 0.2f;
	}
#endregion    
}

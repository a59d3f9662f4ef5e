/*
 * Keeps the list of owned balloon accessory ids and stores it as a JSON string in GameProperty.
 * Initialize loads the list. AddItem first removes an owned balloon that has the same affect
 * target as the new one, so only one balloon per target is kept. RemoveItem, RemoveAllItem and
 * AddItem with bSave write the list back. An empty list is saved as an empty string, which
 * LoadFromJsonstring reads back as a new empty list.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class BalloonController : Marathon.Singleton<BalloonController>
{
	/// <summary>
	/// Entries are boxed longs, because MiniJSON returns whole numbers as long and AddItem adds
	/// longs, so Contains and GetItem must treat them as long.
	/// </summary>
	public List<object> ballonList;
	
	protected override void Initialize()
	{
		base.Initialize();
		LoadFromJsonstring();
	}

	public bool Contains(long id)
	{
		return ballonList.Contains(id);
	}
	
	public void AddItem(long code, bool bSave)
	{
		if (!this.Contains(code))
		{
			Marathon.AccessaryInfo equipInfo = Marathon.Singleton<AccessaryInfoParser>.Instance.GetAccessaryInfoByID(code);
			
			if(ballonList.Count > 0)
			{
				// Only the first owned balloon with a matching target is removed, and RemoveItem
				// saves at once. The break matters, because the list has changed under the
				// foreach.
				foreach(long id in ballonList)
				{
					int ownedId = (int)id;
					Marathon.AccessaryInfo ownedInfo = Marathon.Singleton<AccessaryInfoParser>.Instance.GetAccessaryInfoByID(ownedId);
					if(equipInfo.affectTarget == ownedInfo.affectTarget)
					{
						this.RemoveItem(ownedId);
						break;
					}	
				}
			}
			
			ballonList.Add(code);
		}
		
		if (bSave)
			this.SaveJsonString();
	}
	
	public void RemoveItem(long code)
	{			
		ballonList.Remove(code);
		this.SaveJsonString();
	}
	
	public void RemoveAllItem()
	{			
		ballonList.Clear();
		this.SaveJsonString();
	}
		
		
	public void SaveJsonString()
	{
		if(ballonList.Count > 0)
			Marathon.Singleton<GameProperty>.Instance.SetHeroBallonsJsonString(Json.Serialize(ballonList));
		else
			Marathon.Singleton<GameProperty>.Instance.SetHeroBallonsJsonString(string.Empty);
	}
	
	public int GetItem(int index)
	{
		// The value is unboxed as long first, because a boxed long cannot be unboxed straight to
		// int.
		return (int)(long)ballonList[index];
	}
	
	public void LoadFromJsonstring()
	{		
		if (Marathon.Singleton<GameProperty>.Instance.GetHeroBallosJsonString().Length > 0)
		{
			ballonList = Json.Deserialize(Marathon.Singleton<GameProperty>.Instance.GetHeroBallosJsonString()) as List<object>;
		}
		else
		{
			ballonList = new List<object>();
		}
	}
}

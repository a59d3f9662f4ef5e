/*
 * Keeps the list of owned costume ids as a LitJson array stored through GameProperty. A costume
 * unlocks for free once the killed-bird count reaches its openCondition, which also sets the
 * costume new mark and refreshes the shop panel. AddItem reports Google Play achievements when the
 * owned count reaches 2 and MAX_ITEMS.
 */
using UnityEngine;
using System.Collections;
using Marathon;
using LitJson;


public class CostumeController : Singleton<CostumeController>
{
	
	/// <summary>
	/// The owned count at which IsBuyAllItem turns true and the full-collection achievement is
	/// reported.
	/// </summary>
	private const int MAX_ITEMS = 19; 
	private JsonData buyItems;	
	
	public bool IsBuyAllItem
	{
		get
		{
			if(buyItems.Count == MAX_ITEMS){
				return true;
			}else{
				return false;
			}
		}
	}
	
	public int CountBuyItems
	{
		get
		{
			return buyItems.Count;
		}
	}
	
	protected override void Initialize()
	{
		base.Initialize();
		string jsonString = Singleton<GameProperty>.Instance.GetBuyItemJsonstring();
		if (jsonString.Length > 0)
		{
			buyItems = JsonMapper.ToObject(jsonString);
		}
		else
		{
			// An empty stored string becomes an empty JSON array, so Count is 0 and Add works.
			buyItems = JsonMapper.ToObject("[]");
		}
		Debug.Log ("Aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa --->"+ jsonString);
	}

	/// <summary>Reads the owned list again, after a cloud save has replaced it.</summary>
	public void LoadBuyItems()
	{
		// Rebuilds buyItems from the stored string and throws away the list held in memory.
		Initialize();
	}

	public void AddItem(int code, bool bSave)
	{
		// If the stored data did not parse to an array, nothing is added or saved.
		if (!buyItems.IsArray)
		{
			return;
		}

		if (!Contains(code))
		{
			buyItems.Add(code);
		}
		// These counts are checked on every call, even when the code was already owned, so a call
		// while holding 2 items reports again.
		if(buyItems.Count == 2)
		{
			Singleton<GooglePlayServiceController>.Instance.AchivementReportProgress("ACHIEVEMENT_ID_COSTUME_BUY_2");
		}
		if(buyItems.Count == MAX_ITEMS)
		{
			Singleton<GooglePlayServiceController>.Instance.AchivementReportProgress("ACHIEVEMENT_ID_COSTUME_BUY_FULL");
		}

		if (bSave)
			SaveBuyItemJsonString();
	}

	public bool Contains(int code)
	{
		 // JsonData is walked through IList so that each element comes back as JsonData and can be
		 // cast to int.
		 IList temp= buyItems;
		foreach (JsonData id in temp)
		{	
			if ((int)id == code)
			{
				return true;
			}
		}
		return false;
	}

	public void CheckAllOpenCondition()
	{
		foreach (Costume info in Singleton<CostumeInfoParser>.Instance.infoDic.Values)
		{
		   CheckOpenCondition(info);	
		}
	}

	public void CheckOpenCondition(Costume costume)
	{
		if (! Contains(costume.id))
		{
			if (Singleton<GameProperty>.Instance.GetKilledBirds() >= costume.openCondition)
			{
				// Saves at once, so an unlock survives even if nothing else saves later.
				AddItem(costume.id, true);
				Singleton<GameCenter>.Instance.needCostumeTapNewmark = true;
				GameObject.FindObjectOfType<UIController>().shopPanel.RefreshNewMark();
			}
		}
	}
	
	public void SaveBuyItemJsonString()
	{
		Singleton<GameProperty>.Instance.SetBuyItemJsonstring(buyItems.ToJson());
	}
}

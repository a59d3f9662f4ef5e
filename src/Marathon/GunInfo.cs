/*
 * Data record for a gun: a name picked by the Korean setting, a category that marks auto-shooting
 * guns, a price and a scope size. The effect text is built from the localized strings.
 */
using UnityEngine;
using LitJson;
using Marathon;


namespace Marathon {
public class GunInfo 
{
	public enum CATEGORY
	{
		BASE = 1,
		AUTOSHOT = 2
	}
		
	public int index;
	public int id;
	public string name_en;
	public string name_ko;

	public CATEGORY category;	
	public string thumbnailName;
	
	public string frontCostumeName;
	public string backCostumeName;		
	public string aimName;
	public int price;		
	public int durationDays;
	public float baseScopeSize;
	
	public string Name 
	{
		get 
		{ 
			if (Util.IsKorean)
			{
				return name_ko; 
			}	
			else
			{
				return name_en;
			}
		}
	}	

	public string GetDetailEffectString()
	{
		// The scope size is shown 0.1 above the stored value, and auto-shot guns get a second
		// line.
		string effectString = Util.LocalizedText("base_scope_size") + (this.baseScopeSize + 0.1f);
		if (this.IsAutoShot)
		{
			effectString += "\n" + Util.LocalizedText("auto_hunting_rage");
		}
		return effectString;
	}	

	public bool IsAutoShot
	{
		get
		{
			return category == CATEGORY.AUTOSHOT;
		}
	}

	public bool IsEmbededGun
	{
		get
		{
			// Leading zeros do not make an octal literal in C#, so this compares with 5001.
			return id == 005001;
		}
	}
	
	public bool IsPriceTypeGold 
	{
		get {
			// A price of 1000 or more counts as a gold price.
			return price >= 1000;
		}
	}
		
	
	
}
}

/*
 * Data record for an accessory, either a balloon or a bomb. Its affect target lets
 * BalloonController keep one balloon per target. Names and effect text are localized through
 * Util.LocalizedText.
 */
using UnityEngine;

namespace Marathon { 
public class AccessaryInfo
{
	public enum AFFECT_TARGET 
	{
		RARE_BIRD = 1,
		ITEM_BIRD = 2,  // item bird
		TIME = 3,			// play time
		BOMB = 4,
		BULLET = 5,			// bullet
	}
	
	public enum TYPE 
	{
		BALLON = 1,
		BOMB = 2,
	}
	
	public int index;
	public int id;
	public string name;		
	public int price;
	public int durationDays;
	public TYPE type;
	public string thumbnailName;
	public AFFECT_TARGET affectTarget;
	public float affectValue;
    public string prefebsName;
	
	/// <summary>
	/// Only the ITEM_BIRD and RARE_BIRD targets produce text. affectValue is a fraction shown as a
	/// percent, so 0.15 gives 15, and any other target returns an empty string.
	/// </summary>
	public string GetDetailEffectString()
	{
		string effectString = string.Empty;
		if (this.affectTarget == AFFECT_TARGET.ITEM_BIRD)
		{
			effectString += string.Format(Util.LocalizedText("item_bird_probability"), (this.affectValue * 100));
		}
		else if (this.affectTarget == AFFECT_TARGET.RARE_BIRD)
		{
			effectString += string.Format(Util.LocalizedText("rare_bird_probablilty"), (this.affectValue * 100));
		}
		return effectString;
	}
	
	public string Name()
	{
		return Util.LocalizedText(this.name);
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

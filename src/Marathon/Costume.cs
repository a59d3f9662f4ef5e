/*
 * Value type that describes a costume. openCondition is the killed-bird count that
 * CostumeController compares for a free unlock, and the bonus rates are fractions shown as
 * percents.
 */
using UnityEngine;

namespace Marathon { 
public struct Costume 
{
	public int index;
	public int id;
	public string name;
	public string thumbnailName;
	public int typeFlag;
	public int openCondition;
	public int buyCondition;
	public int priceGold;
	public float coinBonusRate;
	public float scoreBonusRate;
	public float rageBonusRate;	
	public int bonusTime;
	
	public string frontCostumeName;
	public string backCostumeName;
	
	public bool isValid;
	
	public string Name() 
	{
		return Util.LocalizedText(name);
	}
	
	/// <summary>
	/// Builds one line for each positive bonus, in the order rage, coin, score, with newlines only
	/// between lines. Example: coinBonusRate 0.5 and scoreBonusRate 0.25 give the localized coin
	/// label with "+50%", then the score label with "+25%".
	/// </summary>
	public string GetDetailEffectString()
	{
		string effectString = string.Empty;
		if (rageBonusRate > 0.0f)
		{
			effectString += Util.LocalizedText("rage_point") + "+" + (rageBonusRate * 100.0f) + "%";
		}
		if (coinBonusRate > 0.0f)
		{	
			if (effectString.Length > 0)
			{
				effectString += "\n";
			}
			effectString += Util.LocalizedText("coin") + "+" + (coinBonusRate * 100.0f) + "%";
		}
		if (scoreBonusRate > 0.0f)
		{
			if (effectString.Length > 0)
			{
				effectString += "\n";
			}
			effectString += Util.LocalizedText("score") + "+" + (scoreBonusRate * 100.0f) + "%";
		}
		return effectString;
	}
}
	
}

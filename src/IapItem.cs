using UnityEngine;
using Marathon;

/// <summary>
/// One coin shop row, read from iapInfo.csv.
/// </summary>
public class IapItem
{
	public IAPCATEGORY category;
	/// <summary>
	/// Product id passed to Purchaser for the real-money categories; empty for the others.
	/// </summary>
	public string iapUniversialType;
	public int reward;
	public int bonus;
	/// <summary>
	/// Rubies for BUY_COIN; the real-money rows show the store's price instead.
	/// </summary>
	public float price;
	public string thumbnailName;
	public Color buttonColor;
}

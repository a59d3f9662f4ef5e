/*
 * Data record for an upgrade entry with a localized name from nameKey, a price, a level and its
 * effect value.
 */
using UnityEngine;

namespace Marathon
{
	public class UpgradeItem
	{
		public string nameKey;
		public int code;
		public int price;
		public int lv;
		public float value;
		public string description;
		public int percentage;  
		
		public string Name()
		{
			return Util.LocalizedText(nameKey);
		}
	}
}

/*
 * Data record for a bird type: its prefab file, speed range, score and coin rewards, unlock
 * threshold, and its kind, including the item subtypes. The lock state and final coin come from
 * GameProperty and BirdLevelController.
 */
using UnityEngine;
using Marathon;

namespace Marathon
{
	public class UniqueBird
	{
		public string id;
		public string fileName;
		public string title;
		public string description;
		public int index;
		public int openCount;
		public int previousOpenCount;
		public float minSpeed;
		public float maxSpeed;
		public int score;
		public int coin;
		public TYPE type;
		public Color32 dustColor;
		public string rankText;
		public Color32 rankColor;
		public float scale;
		
		// Unique Bird Property  
		public int hp;
		public int rewardRubi;
		public int rewardVideoAds;
		
		// Item Bird Property
		public int affectValue;
		
		public enum TYPE
		{
			NORMAL = 1, 
			UNIQUE = 2, 
			EVENT = 3, 
			ITEM_START = 100,
			ITEM_BOMB = 101,
			ITEM_COIN = 102, 
			ITEM_RAGE = 103,
			ITEM_TIME = 104,
			ITEM_KEY = 105,
		}
	
		public string Title()
		{
			return Util.LocalizedText(title);
		}

		public string Desc()
		{
			return Util.LocalizedText(description);
		}
		
        public float RandomSpeed()
        {
            // The float Random.Range includes both ends, so the speed can equal minSpeed or
            // maxSpeed.
            return Random.Range(minSpeed, maxSpeed);
        }
		
		public bool isItemBird {
			get {
				// The test is strictly greater than, so ITEM_START itself is not an item bird,
				// while ITEM_BOMB through ITEM_KEY are.
				return (int)type > (int)TYPE.ITEM_START;
			}
		}
		

		
		public bool Islock {
			get {
				// Example: with an unlocked count of 3, indices 0 to 3 are open, matching the
				// range BirdEmitter picks from.
				return index > Singleton<GameProperty>.Instance.GetUniqueBirdCount();
			}	
		}
		
		// Bird Level Bonus Rate Applied
		public int FinalCoin {
			get {
				// The coin is multiplied by the bird's level bonus rate and cut down to an int.
				return (int)(this.coin * Singleton<BirdLevelController>.Instance.BonusRate(id));
			}
		}
	}
	
}

using UnityEngine;
namespace Marathon { 
public class InitialData
{
	/// <summary>
	/// Starting bomb count.
	/// </summary>
	public const int InitialBomb = 3;
	
	// Game Over Score Bonus Rate
	public const float gameoverBonusRate = 0.5f;
	
	// Record Tooltip PresentRank
    public const float recordTooltipRankPresentTime = 5.0f;
}
	
}

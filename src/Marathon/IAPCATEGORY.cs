namespace Marathon
{
	/// <summary>
	/// Coin shop row kinds; the number is the category column of iapInfo.csv.
	/// </summary>
	public enum IAPCATEGORY
	{
		BUY_RUBI = 1,           // rubies for real money
		BUY_COIN = 2,           // coins for rubies
		BUY_DEATH_TICKET = 3,   // death mode tickets for real money
		NO_ADS = 4,             // removes ads, for real money
		ADS_FOR_COIN = 5,       // free coins once a day, else by watching a video
		WATCH_AD_FOR_RUBI = 6,  // rubies by watching a video
	}
}

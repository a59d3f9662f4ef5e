using UnityEngine;
using GoogleMobileAds.Api;
using Marathon;

/// <summary>
/// Rewarded video ads. Show remembers what the video is watched for and pays that reward when the
/// video reports it was watched.
/// </summary>
public class AdMobRewardADController : Singleton<AdMobRewardADController>
{
	public enum REWARD_TYPE
	{
		GAMEOVER_BONUS,
		GAMBLE,
		COINSHOP,
		RUBISHOP,
		INSTANT_BOMB
	}

	private const string rewardAdUnitId = "reward-video-ad-unit";

	private RewardBasedVideoAd rewardBasedVideo;
	private REWARD_TYPE rewardType;

	protected override void Initialize()
	{
		base.Initialize();
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	}

	public void PreLoadAtWifi()
	{
		if (!rewardBasedVideo.IsLoaded())
			RequestRewardBasedVideo();
	}

	void RequestRewardBasedVideo()
	{
		rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardAdUnitId);
	}

	public void Show(REWARD_TYPE type)
	{
		rewardType = type;
		if (!rewardBasedVideo.IsLoaded())
			RequestRewardBasedVideo();
		rewardBasedVideo.Show();
	}

	void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		UIController uiController = Singleton<RuntimeGameObject>.Instance.uiController;
		GameProperty gameProperty = Singleton<GameProperty>.Instance;

		switch (rewardType)
		{
			case REWARD_TYPE.GAMEOVER_BONUS:
				// The round's coins are paid once more, and the button is spent.
				GameoverPanel gameoverPanel = uiController.gameoverPanel;
				int bonus = gameoverPanel.gameController.TotalCoin;
				gameProperty.AddCoin(bonus);
				gameoverPanel.coinText.text = Util.ToFormattedThousands(bonus * 2);
				gameoverPanel.watchAdButton.interactable = false;
				break;

			case REWARD_TYPE.GAMBLE:
				gameProperty.AddLuckyTicket();
				Singleton<GameCenter>.Instance.totalShowRewardAdsForGamble++;
				uiController.RefreshGamblePanel();
				break;

			case REWARD_TYPE.COINSHOP:
				RewardForFreeCoinShop();
				uiController.topOptionPanel.Refresh();
				break;

			case REWARD_TYPE.RUBISHOP:
				// The first try of a day starts that day's window of three tries.
				if (gameProperty.GetLocalFreeRubiTryCount() == 0)
					gameProperty.SetLocalFreeRubiStartTimestamp(Singleton<SubscriptionController>.Instance.CurrentUTCTime());
				gameProperty.SetLocalFreeRubiTryCount(gameProperty.GetLocalFreeRubiTryCount() + 1);
				gameProperty.AddRubi(FreeRubiReward());
				uiController.coinShopPanel.Refresh();
				uiController.topOptionPanel.Refresh();
				break;

			case REWARD_TYPE.INSTANT_BOMB:
				gameProperty.AddHeroInstantBomb(1);
				uiController.instantItemPanel.Refresh();
				break;
		}

		RequestRewardBasedVideo();
	}

	/// <summary>
	/// Free coins of the coin shop: the video reward of the unique bird the player has reached.
	/// </summary>
	public void RewardForFreeCoinShop()
	{
		UniqueBird bird = Singleton<UniqueBirdInfoParser>.Instance.GetUniqueBird(Singleton<GameProperty>.Instance.GetUniqueBirdCount());
		Singleton<GameProperty>.Instance.AddCoin(bird.rewardVideoAds);
	}

	/// <summary>
	/// Rubies of the shop's watch-ad-for-rubi item.
	/// </summary>
	int FreeRubiReward()
	{
		IapInfoParser parser = Singleton<IapInfoParser>.Instance;
		foreach (System.Collections.Generic.List<IapItem> list in new[] { parser.iapInfos, parser.noneIapInfos, parser.deathTicketIapInfos })
		{
			foreach (IapItem item in list)
			{
				if (item.category == IAPCATEGORY.WATCH_AD_FOR_RUBI)
					return item.reward;
			}
		}
		return 0;
	}
}

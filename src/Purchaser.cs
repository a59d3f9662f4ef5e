/*
 * Starts a store purchase for a product id and handles its result. A paid purchase finds that id's
 * IapItem in IapInfoParser's lists and grants it by category; other categories grant nothing. A
 * failed payment only shows an alert.
 */
using UnityEngine;
using System.Collections.Generic;
using Billing;
using Marathon;

/// <summary>
/// In-app purchases of the coin shop (rubies, death-mode tickets, ad removal) through the store.
/// What a paid purchase grants comes from the shop's IapItem of that type.
/// </summary>
public class Purchaser : MonoBehaviour
{
	public string LocalizedPriceByUniversialType(string iapUniversialType)
	{
		return BillingStore.LocalizedPrice(iapUniversialType);
	}

	public void BuyCoinByUniversialType(string iapUniversialType)
	{
		BillingStore.Purchase(iapUniversialType, OnPurchaseResult);
	}

	void OnPurchaseResult(string iapUniversialType, bool paid)
	{
		if (!paid)
		{
			Singleton<AlertViewController>.Instance.Show(Util.LocalizedText("purchase_failed_message"), null);
			return;
		}

		IapItem item = FindIapItem(iapUniversialType);
		GameProperty gameProperty = Singleton<GameProperty>.Instance;
		switch (item.category)
		{
			case IAPCATEGORY.BUY_RUBI:
				// The bonus is added on top of the reward: a reward of 100 and a bonus of 20 add
				// 120 rubies.
				gameProperty.AddRubi(item.reward + item.bonus);
				break;
			case IAPCATEGORY.BUY_DEATH_TICKET:
				// Adds to the tickets already held rather than replacing them.
				gameProperty.SetHeroDeathModeTicket(gameProperty.GetHeroDeathModeTicket() + item.reward);
				break;
			case IAPCATEGORY.NO_ADS:
				gameProperty.SetRemoveAds(true);
				Singleton<AdMobCenter>.Instance.HideBottomBanner();
				break;
		}
	}

	IapItem FindIapItem(string iapUniversialType)
	{
		IapInfoParser parser = Singleton<IapInfoParser>.Instance;
		// Searches the real-money list first, and the first row with this id wins.
		foreach (List<IapItem> list in new[] { parser.iapInfos, parser.noneIapInfos, parser.deathTicketIapInfos })
		{
			foreach (IapItem item in list)
			{
				if (item.iapUniversialType == iapUniversialType)
					return item;
			}
		}
		return null;
	}
}

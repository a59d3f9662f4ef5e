/*
 * Checks whether the player holds enough coin or rubi for a price. On a shortage it shows a
 * confirm dialog that leads to the matching shop panel. The costume methods use the costume's
 * openCondition as the amount to check.
 */
using UnityEngine;
using Marathon;

public class BuyItemCenter : Singleton<BuyItemCenter>
{
	protected override void Initialize()
	{
		base.Initialize();
	}

	public void BuyCostumeByCoin(Costume costume)
	{
		if (CheckCoin(costume.openCondition))
		{
		}
	}

	public void BuyCostumeByRubi(Costume costume)
	{	
		if (CheckRubi(costume.openCondition))
		{
		}
	}

	public void BuyGunByCoin(GunInfo info)
	{
	}
	
	public void BuyGunByRubi(GunInfo info)
	{
	}

	public bool CheckCoin(int coin)
	{
		// On a shortage it returns false right after showing the dialog. Accepting opens the
		// non-IAP coin shop and logs a "moveCoinshop" event, and cancelling does nothing.
		if (Singleton<GameProperty>.Instance.GetCoin() < coin)
		{
			Singleton<AlertViewController>.Instance.Confirm(Util.LocalizedText("confirm_coin_not_enough"), delegate(){
				Singleton<RuntimeGameObject>.Instance.uiController.ShowCoinShopNoneIapPanel();
				Singleton<GACenter>.Instance.LogEvent("game", "moveCoinshop");
			},		
			delegate(){ });
			return false;		
		}
		return true;
	}	
	
	public bool CheckRubi(int rubi)
	{
		// Accepting here finds the UIController in the scene and opens the IAP shop panel, and no
		// cancel handler is given.
		if (Singleton<GameProperty>.Instance.GetRubi() < rubi)
		{
			Singleton<AlertViewController>.Instance.Confirm(Util.LocalizedText("confirm_get_more_rubi"), 
			delegate(){
				GameObject.FindObjectOfType<UIController>().ShowCoinShopIapPanel();
			},		
			null);
			return false;
		}
		return true;
	}
}

/*
 * Redeems coupon codes typed by the player. Each code is first matched, ignoring case, against the
 * static coupons in CouponInfoParser and rewarded locally, and used IDs are saved as a JSON array.
 * Any other code is sent to the server, whose reply comes back through RefreshReslut.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Marathon;
using SmartLocalization;

public class CouponPanel : BackButtonSupportMonoBehaviour {
	public	InputField inputField;
	public Button submitButton;
	/// <summary>
	/// IDs of static coupons already redeemed; loaded in Start and written back in full on each new
	/// redemption.
	/// </summary>
	private List<int> usedCouponList = new List<int>();

	// Use this for initialization

	void Start () {
		// An empty stored string skips parsing and leaves the list empty; JSON that is not an
		// array is ignored too.
		if (Marathon.Singleton<GameProperty>.Instance.GetUsedCouponListJsonString().Length > 0) {
			LitJson.JsonData usedCouponArray = LitJson.JsonMapper.ToObject(Marathon.Singleton<GameProperty>.Instance.GetUsedCouponListJsonString());
			
			if (usedCouponArray.IsArray) {
				for (int i = 0; i < usedCouponArray.Count; i++) {
					usedCouponList.Add((int)usedCouponArray[i]);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Submit is enabled only while the field holds text.
		submitButton.interactable = inputField.text.Length > 0;
	}

	public bool CheckUsedCoupon()
	{
		foreach (int couponID in usedCouponList) {
			CouponInfo couponInfo = Marathon.Singleton<CouponInfoParser>.Instance.GetCouponInfo(couponID);
			// IDs no longer known to the parser are skipped.
			if(couponInfo != null && couponInfo.text.ToLower().Equals(inputField.text.ToLower()))
			{
				return true;
			}
		}
		return false;
	}

	public void VerifyCoupon()
	{
		if (CheckUsedCoupon()) {
			// Already used coupon
			Marathon.Singleton<AlertViewController>.Instance.Show(LanguageManager.Instance.GetTextValue("alread_used_coupon"), null);
			
			return;
		} else {
			// A code that matches no static coupon falls through to the server request below.
			foreach (CouponInfo staticCoupon in Marathon.Singleton<CouponInfoParser>.Instance.infos.Values)
			{
				if(staticCoupon.text.ToLower().Equals(inputField.text.ToLower()))
				{
					usedCouponList.Add(staticCoupon.id);
					// The whole list is re-serialised; for example, it becomes [3,7] after adding
					// 7.
					Marathon.Singleton<GameProperty>.Instance.SetUsedCouponListJsonString(LitJson.JsonMapper.ToJson(usedCouponList));
					
					// Types other than COIN and RUBI still record the coupon but grant nothing
					// here.
					if(staticCoupon.type == CouponInfo.TYPE.COIN)
					{
						Marathon.Singleton<AlertViewController>.Instance.Show(string.Format(LanguageManager.Instance.GetTextValue("get_coin_by_coupon"), Util.ToFormattedThousands(staticCoupon.reward)), null);
						Marathon.Singleton<GameProperty>.Instance.AddCoin(staticCoupon.reward);
					}
					else if(staticCoupon.type == CouponInfo.TYPE.RUBI)
					{
						Marathon.Singleton<AlertViewController>.Instance.Show(string.Format(LanguageManager.Instance.GetTextValue("get_rubi_by_coupon"), Util.ToFormattedThousands(staticCoupon.reward)), null);
						Marathon.Singleton<GameProperty>.Instance.AddRubi(staticCoupon.reward);
					}

					Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent("game","use_static_coupon");

					Marathon.Singleton<RuntimeGameObject>.Instance.uiController.topOptionPanel.Refresh();

					// Returning here keeps a matched static code from also going to the server.
					return;
				}
			}
		}

		// Use server
		ActivityIndicatorController.Show();
		WebClientCenter web = GameObject.FindObjectOfType<WebClientCenter>();
		// Server codes are not added to usedCouponList; a repeat is reported only when the reply's
		// result is used_coupon.
		web.VerifyCoupon(inputField.text);
	}

	public void RefreshReslut(LitJson.JsonData data)
	{
		// A non-string result, or a result other than the three handled values, shows nothing.
		if (data["result"].IsString) {
			string result = (string)data["result"];
			
			if (result == "success") {
				int coin = (int)data["coin"];
				int rubi = (int)data["rubi"];
				
				
				// The message depends on which amounts are positive; for example, coin 500 and
				// rubi 0 shows only the coin message.
				if (coin > 0 && rubi > 0) {
					Marathon.Singleton<AlertViewController>.Instance.Show(string.Format(LanguageManager.Instance.GetTextValue("get_both_by_coupon"), Util.ToFormattedThousands(coin), rubi), null);
				} else if (coin > 0) {
					Marathon.Singleton<AlertViewController>.Instance.Show(string.Format(LanguageManager.Instance.GetTextValue("get_coin_by_coupon"), Util.ToFormattedThousands(coin)), null);
				} else if (rubi > 0) {
					Marathon.Singleton<AlertViewController>.Instance.Show(string.Format(LanguageManager.Instance.GetTextValue("get_rubi_by_coupon"), Util.ToFormattedThousands(rubi)), null);
				}

				Marathon.Singleton<Marathon.GACenter>.Instance.LogEvent("game","use_server_coupon");

				// Both amounts are added, whichever message was shown.
				Marathon.Singleton<GameProperty>.Instance.AddCoin(coin);
				Marathon.Singleton<GameProperty>.Instance.AddRubi(rubi);
				
				// The field is cleared only after a successful redemption.
				inputField.text = string.Empty;
				
			} else if (result == "used_coupon") {
				Marathon.Singleton<AlertViewController>.Instance.Show(LanguageManager.Instance.GetTextValue("alread_used_coupon"), null);
			} else if (result == "invalid") {
				Marathon.Singleton<AlertViewController>.Instance.Show(LanguageManager.Instance.GetTextValue("invalid_coupon"), null);
			}
		}
		
	}
}

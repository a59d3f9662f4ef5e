/*
 * Sends GET requests to baseURL from coroutines, one to verify a coupon for the scene's
 * CouponPanel and one to fetch the game config. The config's JSON fields are copied into
 * GameProperty, GameConfigCenter, AttendanceController and the AdMob controller. Most config keys
 * are optional, and a setting keeps its previous value when its key is absent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.SceneManagement;
using Marathon;

public class WebClientCenter : MonoBehaviour
{
	public string baseURL = "http://config.example";
	// Use this for initialization
	void Awake()
	{
		// The object survives scene loads, so a scene change does not destroy it and stop its
		// running coroutines.
		DontDestroyOnLoad(gameObject);
	}

	public void VerifyCoupon(string coupon)
	{
		StartCoroutine(coroutine_verifyCoupon(coupon));
	}

	IEnumerator coroutine_verifyCoupon(string coupon)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("User-Agent", "birdcrush");

		// The coupon is escaped so that reserved characters cannot break the query string.
		WWW www = new WWW(baseURL + "/verifyCoupon?coupon=" + System.Uri.EscapeDataString(coupon), null, headers);

		yield return www;

		if (www == null)
		{ }
		else if (www.error == null)
		{
			// The activity indicator is hidden on both the success and error paths before any
			// result or alert appears.
			ActivityIndicatorController.Hide();

			string jsonString = www.text;
			JsonData jsonData = JsonMapper.ToObject(jsonString);

			if (jsonData.Keys.Contains("result"))
			{
				CouponPanel couponPanel = FindObjectOfType<CouponPanel>();
				couponPanel.RefreshReslut(jsonData);
			}
			else
			{
				Singleton<AlertViewController>.Instance.Show(Util.LocalizedText("network_error_message"), null);
			}
		}
		else
		{
			ActivityIndicatorController.Hide();
			Singleton<AlertViewController>.Instance.Show(Util.LocalizedText("network_error_message"), null);
		}
	}

	public void FetchGameConfig()
	{
		if (!Singleton<GameConfigCenter>.Instance.didReceiveConfig)
		{
			StartCoroutine(coroutine_config());
		}
	}
	IEnumerator coroutine_config()
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("User-Agent", "birdcrush");
		headers.Add("Api-Version", "50");

		WWW www = new WWW(baseURL + "/config", null, headers);

		yield return www;

		if (www == null)
		{
			// A failure leaves didReceiveConfig false, so a later FetchGameConfig, such as from
			// the shop, starts a new request.
			ResetHeroItemForFailConfig();
		}
		else if (www.error != null)
		{
			ResetHeroItemForFailConfig();
		}
		else
		{
			// The flag is set before parsing, so once a body arrives, later fetches are skipped
			// even if a read below stops partway.
			Singleton<GameConfigCenter>.Instance.didReceiveConfig = true;

			string jsonString = www.text;
			JsonData jsonData = JsonMapper.ToObject(jsonString);

			if (jsonData.Keys.Contains("gamble_period"))
			{
				Singleton<GameProperty>.Instance.SetLocalGamblePeriod((int)jsonData["gamble_period"]);
			}

			if (jsonData.Keys.Contains("interstitial_period"))
			{
				Singleton<GameProperty>.Instance.SetLocalInterstitialPeriod((int)jsonData["interstitial_period"]);
			}

			if (jsonData.Keys.Contains("bombbird_probability"))
			{
				Singleton<GameProperty>.Instance.SetLocalBombBirdProbability((double)jsonData["bombbird_probability"]);
			}

			if (jsonData.Keys.Contains("coinbird_probability"))
			{
				Singleton<GameProperty>.Instance.SetLocalCoinBirdProbability((double)jsonData["coinbird_probability"]);
			}

			if (jsonData.Keys.Contains("ragebird_probability"))
			{
				Singleton<GameProperty>.Instance.SetLocalRageBirdProbability((double)jsonData["ragebird_probability"]);
			}

			if (jsonData.Keys.Contains("timebird_probability"))
			{
				Singleton<GameProperty>.Instance.SetLocalTimeBirdProbability((double)jsonData["timebird_probability"]);
			}

			if (jsonData.Keys.Contains("timestamp"))
			{
				Singleton<AttendanceController>.Instance.currentUTCTimeStamp = (int)jsonData["timestamp"];

				int currentUTCTimeStamp = (int)jsonData["timestamp"];
				int localLastConnectTimestamp = Singleton<GameProperty>.Instance.GetLastConnectTimestamp();

				// One connect reward is counted per full coinRewardSeconds since the stored
				// timestamp. For example, stored 1000, server 4600 and interval 1200 give a
				// difference of 3600 and a count of 3. On a first run, when the stored value is
				// not above zero, nothing is counted, and the new timestamp is saved in every
				// case.
				if (localLastConnectTimestamp > 0)
				{
					int diffSeconds = currentUTCTimeStamp - localLastConnectTimestamp;
					// coinRewardSeconds here still holds the value from before this response,
					// since cr_interval is applied further down; a zero value makes this integer
					// division throw.
					int rewardCount = diffSeconds / Singleton<GameConfigCenter>.Instance.coinRewardSeconds;
					if (rewardCount > 0)
					{
						Singleton<GameProperty>.Instance.AddConnectRewardCount(rewardCount);
					}
				}

				Singleton<GameProperty>.Instance.SetLastConnectTimestamp(currentUTCTimeStamp);
			}

			if (jsonData.Keys.Contains("interstitial_rotation"))
			{
				Singleton<AdMobCenter>.Instance.admobController.interstitialADPeriods = jsonData["interstitial_rotation"];
			}

			if (jsonData.Keys.Contains("rubi_drop_ratio"))
			{
				Singleton<GameConfigCenter>.Instance.rubiDropRatio = (int)jsonData["rubi_drop_ratio"];
			}

			// Unlike the keys above, these two are read without a key check, so the response must
			// contain them.
			Singleton<GameConfigCenter>.Instance.maxCoinRewardCount = (int)jsonData["max_cr_frequency"];
			Singleton<GameConfigCenter>.Instance.coinRewardSeconds = (int)jsonData["cr_interval"];

			if (jsonData.Keys.Contains("fanpage"))
			{
				Singleton<GameConfigCenter>.Instance.fanpageURL = (string)jsonData["fanpage"];
			}

			Singleton<GameConfigCenter>.Instance.Refresh();

			if (SceneManager.GetActiveScene().buildIndex == 1)
			{
				Singleton<GameConfigCenter>.Instance.ApplyGameConfigAtGame();
			}
		}
	}


	private void ResetHeroItemForFailConfig()
	{
	}
}

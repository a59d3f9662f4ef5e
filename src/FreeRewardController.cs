/*
 * Decides daily free rewards by comparing the attendance controller's current UTC timestamp with
 * stored start timestamps through Util.DifferanceDays.
 */
using Marathon;
using UnityEngine;

public class FreeRewardController : Marathon.Singleton<FreeRewardController> 
{
	public bool IsAvaliableGetFreeCoin()
	{
		double differanceDays = Marathon.Util.DifferanceDays (
			Singleton<AttendanceController>.Instance.currentUTCTimeStamp,
			Marathon.Singleton<GameProperty>.Instance.GetLocalFreeCoinStartTimestamp ());

		// True once at least one full day (1.0 or more) has passed since the free coin start
		// timestamp.
		if (differanceDays >= 1) 
		{
			return true;
		}

		return false;
	}

	public void CheckResetingTryCount()
	{
		double differanceDays = Marathon.Util.DifferanceDays (
			Singleton<AttendanceController>.Instance.currentUTCTimeStamp,
			Marathon.Singleton<GameProperty>.Instance.GetLocalFreeRubiStartTimestamp ());

		if (differanceDays >= 1) 
		{
			Marathon.Singleton<GameProperty>.Instance.SetLocalFreeRubiTryCount (0);
		}

		// This runs after the reset above, so without a received config the try count ends at 3
		// even when it was just set to 0.
		if (!Singleton<GameConfigCenter>.Instance.didReceiveConfig) 
		{
			Marathon.Singleton<GameProperty>.Instance.SetLocalFreeRubiTryCount (3);
		}

	}
}

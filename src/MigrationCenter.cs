using LitJson;
using Marathon;

/// <summary>
/// Brings saved state up to what this version expects, at start (DoMigrate(false) from
/// GameConfigCenter) and after a cloud save is applied (DoMigrate(true) from GameCenter.LoadGame):
/// the default costume 1006 is owned, the worn costume is an owned one (else 1006), the equipped
/// gun is gun 5001 or an active subscription (else 5001), the balloons worn are active
/// subscriptions (expired ones are taken off), and the saved bundle version is the current one.
/// After a cloud load the costume and bird-level controllers read the loaded lists again.
/// Writes only what it changes and touches no UI.
/// </summary>
public class MigrationCenter : Singleton<MigrationCenter>
{
	const int DEFAULT_COSTUME_ID = 1006;
	const int DEFAULT_GUN_ID = 5001;

	public void DoMigrate(bool afterCloudLoad)
	{
		GameProperty property = Singleton<GameProperty>.Instance;

		string buyItemsJson = property.GetBuyItemJsonstring();
		JsonData buyItems = JsonMapper.ToObject(buyItemsJson.Length > 0 ? buyItemsJson : "[]");
		buyItems.SetJsonType(JsonType.Array);
		if (!Contains(buyItems, DEFAULT_COSTUME_ID))
		{
			buyItems.Add(DEFAULT_COSTUME_ID);
			property.SetBuyItemJsonstring(buyItems.ToJson());
		}

		int costumeID = property.GetCostumeID();
		if (!Contains(buyItems, costumeID) || !Singleton<CostumeInfoParser>.Instance.GetCostumeByID(costumeID).isValid)
		{
			property.SetCostumeID(DEFAULT_COSTUME_ID);
		}

		int gunID = property.GetHeroGunID();
		if (gunID != DEFAULT_GUN_ID && (Singleton<GunInfoParser>.Instance.GetGunInfoByID(gunID) == null || !Singleton<SubscriptionController>.Instance.IsActiveItem(gunID)))
		{
			property.SetHeroGunID(DEFAULT_GUN_ID);
		}

		// Read again: after a cloud load the controller still holds the balloons from before it.
		BalloonController balloons = Singleton<BalloonController>.Instance;
		balloons.LoadFromJsonstring();
		for (int i = balloons.ballonList.Count - 1; i >= 0; i--)
		{
			int balloonID = balloons.GetItem(i);
			if (!Singleton<SubscriptionController>.Instance.IsActiveItem(balloonID))
			{
				balloons.RemoveItem(balloonID);
			}
		}

		if (afterCloudLoad)
		{
			Singleton<CostumeController>.Instance.LoadBuyItems();
			Singleton<BirdLevelController>.Instance.LoadFrmoJsonString();
		}

		if (property.GetBundleVersionCode() < GameProperty.BASE_BUNDLE_VERSION)
		{
			property.SetBundleVersionCode(GameProperty.BASE_BUNDLE_VERSION);
		}
	}

	static bool Contains(JsonData array, int id)
	{
		for (int i = 0; i < array.Count; i++)
		{
			if ((int)array[i] == id)
			{
				return true;
			}
		}
		return false;
	}
}

using System;
using System.Globalization;
using LitJson;
using Marathon;

/// <summary>
/// Time-limited items (guns, balloons): item id → expiry in UTC seconds, kept in GameProperty's
/// subscription JSON as an array of {"id": id, "expire": seconds}. An item is active until its
/// expiry passes.
/// </summary>
public class SubscriptionController : Singleton<SubscriptionController>
{
	/// <summary>
	/// Extends the item by durationDays from its current expiry, or from now when it has none or
	/// it has passed.
	/// </summary>
	public void AddSubscription(int id, int durationDays)
	{
		JsonData items = Load();
		double now = CurrentUTCTime();
		JsonData entry = null;
		for (int i = 0; i < items.Count; i++)
		{
			if ((int)items[i]["id"] == id)
			{
				entry = items[i];
			}
		}

		double start = now;
		if (entry != null && Expiry(entry) > now)
		{
			start = Expiry(entry);
		}
		long expire = (long)(start + durationDays * 24.0 * 60.0 * 60.0);

		if (entry == null)
		{
			entry = new JsonData();
			entry["id"] = id;
			items.Add(entry);
		}
		entry["expire"] = expire;

		Singleton<GameProperty>.Instance.SetSubscriptionItemsJsonstring(items.ToJson());
	}

	public bool IsActiveItem(int id)
	{
		JsonData items = Load();
		for (int i = 0; i < items.Count; i++)
		{
			if ((int)items[i]["id"] == id)
			{
				return CurrentUTCTime() < Expiry(items[i]);
			}
		}
		return false;
	}

	/// <summary>
	/// Seconds since 1970-01-01 UTC.
	/// </summary>
	public double CurrentUTCTime()
	{
		return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	JsonData Load()
	{
		JsonData items = JsonMapper.ToObject(Singleton<GameProperty>.Instance.GetSubscriptionItemsJsonstring());
		// An empty array is read as an untyped node; make it an array before use.
		items.SetJsonType(JsonType.Array);
		return items;
	}

	static double Expiry(JsonData entry)
	{
		// The number may come back as int, long or double; its text reads as any of them.
		return double.Parse(entry["expire"].ToString(), CultureInfo.InvariantCulture);
	}
}

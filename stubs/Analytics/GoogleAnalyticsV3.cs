// Stand-in for the Google Analytics v3 plug-in (global namespace): the GoogleAnalyticsV3
// component (on the "Gav3" prefab) and its EventHitBuilder. Nothing is sent; each event is
// logged as "[analytics] ...".
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public string bundleVersion;

	public void StartSession()
	{
		Debug.Log("[analytics] start session");
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Debug.Log("[analytics] event " + builder.category + "/" + builder.action
			+ (builder.label != null ? " label " + builder.label : "")
			+ (builder.hasValue ? " value " + builder.value : ""));
	}
}

public class EventHitBuilder
{
	internal string category;
	internal string action;
	internal string label;
	internal long value;
	internal bool hasValue;

	public EventHitBuilder SetEventCategory(string eventCategory)
	{
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction)
	{
		action = eventAction;
		return this;
	}

	public EventHitBuilder SetEventLabel(string eventLabel)
	{
		label = eventLabel;
		return this;
	}

	public EventHitBuilder SetEventValue(long eventValue)
	{
		value = eventValue;
		hasValue = true;
		return this;
	}
}

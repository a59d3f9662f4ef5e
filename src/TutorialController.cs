using System.Collections.Generic;
using LitJson;
using Marathon;

/// <summary>
/// Shop-tab tutorials done so far, kept in GameProperty's tutorial flags as a JSON array of TYPE
/// numbers. NONE is no tutorial and always counts as complete.
/// </summary>
public class TutorialController : Singleton<TutorialController>
{
	/// <summary>
	/// Numbers start at 100 because TutorialInfoParser ids 0-7 belong to TutorialScene.PHASE.
	/// </summary>
	public enum TYPE
	{
		NONE = 100,
		ENCHANT_TAP = 101,
		COSTUME_TAP = 102,
		WEAPON_TAP = 103,
		BALLOON_TAP = 104,
		COLLECTION_TAP = 105,
		REWARD_TAP = 106,
	}

	public bool IsCompleteTutorial(TYPE type)
	{
		if (type == TYPE.NONE)
		{
			return true;
		}
		return LoadFlags().Contains((int)type);
	}

	public void CompleteTutorial(TYPE type)
	{
		if (type == TYPE.NONE)
		{
			return;
		}
		List<int> flags = LoadFlags();
		if (!flags.Contains((int)type))
		{
			flags.Add((int)type);
			Singleton<GameProperty>.Instance.SetLocalTutorialFlags(JsonMapper.ToJson(flags));
		}
	}

	List<int> LoadFlags()
	{
		List<int> flags = new List<int>();
		string jsonString = Singleton<GameProperty>.Instance.GetLocalTutorialFlags();
		if (jsonString.Length > 0)
		{
			JsonData array = JsonMapper.ToObject(jsonString);
			for (int i = 0; i < array.Count; i++)
			{
				flags.Add((int)array[i]);
			}
		}
		return flags;
	}
}

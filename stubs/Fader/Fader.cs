// Stand-in for the screen-fader asset's Fader component (global namespace). There is no screen:
// FadeOutAndIn logs "[fader] ..." and calls onFadedOut, then onFadedIn, at once.
using System;
using UnityEngine;

public class Fader : MonoBehaviour
{
	static Fader instance;

	/// <summary>The Fader in the scene, made on a new GameObject when there is none.</summary>
	public static Fader Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject("Fader").AddComponent<Fader>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void FadeOutAndIn(Action onFadedOut, Action onFadedIn)
	{
		Debug.Log("[fader] faded out");
		if (onFadedOut != null)
			onFadedOut();
		Debug.Log("[fader] faded in");
		if (onFadedIn != null)
			onFadedIn();
	}
}

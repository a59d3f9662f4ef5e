// Stand-in for the mobile share plug-in's SPShareUtility (global namespace). Nothing is posted:
// each share is logged as "[share] ..." and the last shared text is kept for tests.
using UnityEngine;

public static class SPShareUtility
{
	/// <summary>Where the last share went: "media", "facebook" or "twitter".</summary>
	public static string LastTarget;
	/// <summary>Text of the last share.</summary>
	public static string LastText;

	public static void ShareMedia(string caption, string message)
	{
		Shared("media", message);
	}

	public static void FacebookShare(string message, Texture2D texture = null)
	{
		Shared("facebook", message);
	}

	public static void TwitterShare(string status, Texture2D texture = null)
	{
		Shared("twitter", status);
	}

	static void Shared(string target, string text)
	{
		LastTarget = target;
		LastText = text;
		Debug.Log("[share] " + target + ": " + text);
	}
}

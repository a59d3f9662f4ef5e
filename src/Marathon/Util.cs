using System;
using System.Globalization;
using UnityEngine;

namespace Marathon
{
	/// <summary>
	/// Small shared helpers: localized text, number and time formatting, resource instancing.
	/// </summary>
	public static class Util
	{
		public static string LocalizedText(string key)
		{
			return SmartLocalization.LanguageManager.Instance.GetTextValue(key);
		}

		/// <summary>
		/// True when the saved language code is Korean ("ko"). UIController saves the device
		/// language when it is supported, so the saved code is the language being shown.
		/// </summary>
		public static bool IsKorean
		{
			get
			{
				return Singleton<GameProperty>.Instance.GetLanguageCode() == "ko";
			}
		}

		/// <summary>
		/// 1234 gives "1,234".
		/// </summary>
		public static string ToFormattedThousands(int value)
		{
			return value.ToString("#,##0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Days between two UTC timestamps in seconds, whichever comes first; a stored timestamp of 0
		/// (never set) therefore reads as many days ago.
		/// </summary>
		public static double DifferanceDays(double fromTimestamp, double toTimestamp)
		{
			return Math.Abs(toTimestamp - fromTimestamp) / (24.0 * 60.0 * 60.0);
		}

		public static DateTime UnixTimeStampToLocalDateTime(double unixTimeStamp)
		{
			DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return epoch.AddSeconds(unixTimeStamp).ToLocalTime();
		}

		/// <summary>
		/// Marks a text that has no localization key yet; it is shown as written.
		/// </summary>
		public static string TEMPSTRING(string text)
		{
			return text;
		}

		/// <summary>
		/// Instantiates the prefab at the Resources path and returns the new GameObject.
		/// </summary>
		public static GameObject CreateInResource(string resourcePath)
		{
			return UnityEngine.Object.Instantiate(Resources.Load(resourcePath)) as GameObject;
		}
	}
}

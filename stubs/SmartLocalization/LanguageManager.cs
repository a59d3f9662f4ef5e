// Stand-in for the SmartLocalization plug-in: LanguageManager, SmartCultureInfo and the
// language-change delegate. A plain singleton (no scene object) that reads one string table per
// language, Resources "Localization/<code>" (a JSON object key -> text), for "en" and "ko";
// "en" is loaded first. A missing key gives the key itself.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class SmartCultureInfo
	{
		public string languageCode;

		public SmartCultureInfo(string languageCode)
		{
			this.languageCode = languageCode;
		}
	}

	public class LanguageManager
	{
		static readonly string[] availableLanguages = { "en", "ko" };
		static LanguageManager instance;

		public event ChangeLanguageEventHandler OnChangeLanguage;
		public SmartCultureInfo CurrentlyLoadedCulture;

		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.ChangeLanguage("en");
				}
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		public SmartCultureInfo GetDeviceCultureIfSupported()
		{
			string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			if (System.Array.IndexOf(availableLanguages, code) < 0)
				return null;
			return new SmartCultureInfo(code);
		}

		public void ChangeLanguage(SmartCultureInfo cultureInfo)
		{
			ChangeLanguage(cultureInfo.languageCode);
		}

		public void ChangeLanguage(string languageCode)
		{
			if (System.Array.IndexOf(availableLanguages, languageCode) < 0)
			{
				Debug.Log("[localization] no language " + languageCode);
				return;
			}
			TextAsset table = Resources.Load("Localization/" + languageCode) as TextAsset;
			texts = JsonSerializer.Deserialize<Dictionary<string, string>>(table.text);
			CurrentlyLoadedCulture = new SmartCultureInfo(languageCode);
			if (OnChangeLanguage != null)
				OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string text;
			if (key != null && texts.TryGetValue(key, out text))
				return text;
			return key;
		}
	}
}

using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Saves values through PlayerPrefs, each with a check value (HMAC-SHA256 over the key and value,
/// keyed by <see cref="keys"/>) under "key.check". A value whose check does not match, because it
/// was edited or saved under other keys, reads as the default.
/// </summary>
public static class EncryptedPlayerPrefs
{
	/// <summary>
	/// Secret parts of the check value; set once (GameProperty.Initialize) before any read or write.
	/// </summary>
	public static string[] keys;

	const string CHECK_SUFFIX = ".check";

	static string Check(string key, string value)
	{
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(string.Join("|", keys))))
		{
			byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(key + "=" + value));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hash)
			{
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}

	static void Save(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + CHECK_SUFFIX, Check(key, value));
	}

	/// <summary>
	/// The saved text, or null when it is missing or its check does not match.
	/// </summary>
	static string Load(string key)
	{
		if (!PlayerPrefs.HasKey(key) || !PlayerPrefs.HasKey(key + CHECK_SUFFIX))
		{
			return null;
		}
		string value = PlayerPrefs.GetString(key);
		if (PlayerPrefs.GetString(key + CHECK_SUFFIX) != Check(key, value))
		{
			return null;
		}
		return value;
	}

	public static void SetInt(string key, int value)
	{
		Save(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetInt(string key, int defaultValue)
	{
		string value = Load(key);
		return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
	}

	public static void SetFloat(string key, float value)
	{
		Save(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static float GetFloat(string key, float defaultValue)
	{
		string value = Load(key);
		return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
	}

	public static void SetString(string key, string value)
	{
		Save(key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		string value = Load(key);
		return value == null ? defaultValue : value;
	}

	public static void SetBool(string key, bool value)
	{
		Save(key, value ? "1" : "0");
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		string value = Load(key);
		return value == null ? defaultValue : value == "1";
	}
}

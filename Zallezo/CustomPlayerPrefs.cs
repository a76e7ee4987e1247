using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// The game's own door to PlayerPrefs for the login and social keys: each Set is saved at once,
	/// so a stored login id outlives a crash.
	/// </summary>
	public static class CustomPlayerPrefs
	{
		public static string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public static int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
	}
}

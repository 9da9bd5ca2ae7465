// Stand-in for the PlayerPrefsX helper: int and string arrays kept in PlayerPrefs as one string
// under the key itself, so PlayerPrefs.HasKey sees them. A missing key gives an empty array.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(intArray ?? new int[0]));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s == "" ? new int[0] : JsonSerializer.Deserialize<int[]>(s);
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray ?? new string[0]));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s == "" ? new string[0] : JsonSerializer.Deserialize<string[]>(s);
	}
}

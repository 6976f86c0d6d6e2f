using UnityEngine;

/// <summary>
/// Saves a whole int array in PlayerPrefs, as one comma-separated string under its key.
/// </summary>
public class MyPlayerPrefs {

	public static void SaveIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}
}

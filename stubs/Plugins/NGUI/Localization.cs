// Stand-in for NGUI's Localization: LoadCSV reads a table whose first row is "KEY" followed by the
// language names and whose other rows are a key followed by its texts; it keeps each key's first
// text. (Only LoadCSV is called; the texts are not read back by the project.)
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static bool LoadCSV(TextAsset asset)
	{
		if (asset == null || string.IsNullOrEmpty(asset.text)) return false;
		string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split(',');
			if (cells.Length < 2 || cells[0].Length == 0) continue;
			mDictionary[cells[0]] = cells[1];
		}
		return true;
	}
}

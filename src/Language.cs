using UnityEngine;
using System.Collections.Generic;

public enum LanguageCode
{
	KO,
	EN,
}

/// <summary>
/// String tables in Resources/Languages/&lt;code&gt;, one KEY=text a line. The language follows the
/// system's: Korean there, English elsewhere. A key with no text comes back as it is.
/// </summary>
public static class Language
{
	static Dictionary<LanguageCode, Dictionary<string, string>> tables = new Dictionary<LanguageCode, Dictionary<string, string>>();

	public static LanguageCode CurrentLanguage()
	{
		return Application.systemLanguage == SystemLanguage.Korean ? LanguageCode.KO : LanguageCode.EN;
	}

	public static string Get(string key)
	{
		LanguageCode code = CurrentLanguage();
		if (!tables.ContainsKey(code)) {
			Dictionary<string, string> table = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Languages/" + code) as TextAsset;
			foreach (string line in asset.text.Split('\n')) {
				int split = line.IndexOf('=');
				if (split > 0) {
					table[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
				}
			}
			tables[code] = table;
		}
		string text;
		return tables[code].TryGetValue(key, out text) ? text : key;
	}
}

/*
 * Fills Fields once, on first use of the class, from the text resource named by GetLanguage.
 */
using System.Collections.Generic;
using UnityEngine;

public static class I18n
{
	public static Dictionary<string, string> Fields = Load();

	public static string GetLanguage()
	{
		return "en";
	}

	// Reads Resources/en: one "key=text" a line.
	static Dictionary<string, string> Load()
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string line in Resources.Load<TextAsset>(GetLanguage()).text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			// Splits at the first '=', so a text may itself hold '='; lines with no '=' or an
			// empty key are skipped, and a repeated key keeps its last text.
			if (eq > 0)
			{
				fields[line.Substring(0, eq)] = line.Substring(eq + 1).TrimEnd('\r');
			}
		}
		return fields;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized texts from Resources/Localization.txt, read once. The file is tab separated: a header
/// "key" row naming the language columns, then one row per key. A row whose key starts with "@"
/// (such as "@font_style") is a style that applies to every key in that language's column; an
/// empty cell means no such style. "\n" in a text is a line break; lines starting with "#" are notes.
/// </summary>
public static class EnhanceLocalization {
	public static string language = "eng";

	static Dictionary<string, Dictionary<string, string>> myTexts;
	static Dictionary<string, Dictionary<string, object>> myStyles;

	static void Load()
	{
		if(myTexts != null)
		{ return; }
		myTexts = new Dictionary<string, Dictionary<string, string>>();
		myStyles = new Dictionary<string, Dictionary<string, object>>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if(asset == null)
		{ return; }

		string[] langs = null;
		foreach(string line in asset.text.Split('\n'))
		{
			string row = line.TrimEnd('\r');
			if(row.Length == 0 || row.StartsWith("#"))
			{ continue; }
			string[] cells = row.Split('\t');
			if(langs == null)
			{
				langs = cells;
				continue;
			}
			for(int i = 1; i < cells.Length && i < langs.Length; i++)
			{
				if(cells[i].Length == 0)
				{ continue; }
				if(cells[0].StartsWith("@"))
				{
					if(!myStyles.ContainsKey(langs[i]))
					{ myStyles[langs[i]] = new Dictionary<string, object>(); }
					myStyles[langs[i]][cells[0].Substring(1)] = cells[i];
				} else {
					if(!myTexts.ContainsKey(langs[i]))
					{ myTexts[langs[i]] = new Dictionary<string, string>(); }
					myTexts[langs[i]][cells[0]] = cells[i].Replace("\\n", "\n");
				}
			}
		}
	}

	/// <summary>
	/// The key's text in the current language, or the key itself when there is none.
	/// </summary>
	public static string Get(string key)
	{
		Load();
		Dictionary<string, string> texts;
		string value;
		if(myTexts.TryGetValue(language, out texts) && texts.TryGetValue(key, out value))
		{ return value; }
		return key;
	}

	/// <summary>
	/// The style of a key that has a text in the current language (e.g. {"font_style": font name}),
	/// or null.
	/// </summary>
	public static Dictionary<string, object> GetStyle(string key)
	{
		Load();
		Dictionary<string, string> texts;
		Dictionary<string, object> style;
		if(myTexts.TryGetValue(language, out texts) && texts.ContainsKey(key)
			&& myStyles.TryGetValue(language, out style))
		{ return style; }
		return null;
	}
}

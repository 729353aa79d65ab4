using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the selected language ("eng", "jap" or "hant") and the fonts loaded for it.
/// </summary>
public class LanguageManager : GenericSingletonClass<LanguageManager> {
	public string mySelectedLang = "eng";
	public Dictionary<string, Font> LoadedFont = new Dictionary<string, Font>();

	/// <summary>
	/// Picks the device language when the server's SUPPORT_LANG lists it, otherwise English.
	/// </summary>
	public void Init()
	{
		string lang = "eng";
		if(Application.systemLanguage == SystemLanguage.Japanese)
		{ lang = "jap"; }
		else if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{ lang = "hant"; }

		string support = null;
		Dictionary<string, string> setting = GenericSingletonClass<ServerSettingManager>.Instance.Setting;
		if(setting != null)
		{ setting.TryGetValue(ServerSettingManager.SETTING_SUPPORT_LANG, out support); }
		if(support == null || Array.IndexOf(support.Replace(" ", "").Split(','), lang) < 0)
		{ lang = "eng"; }

		mySelectedLang = lang;
		EnhanceLocalization.language = lang;
	}

	/// <summary>
	/// Takes a language list item ("English", "日本語", "繁體中文") or a language id, then
	/// relocalizes every UI root.
	/// </summary>
	public void setLanguage(string item)
	{
		string lang = item;
		if(item == "English") { lang = "eng"; }
		else if(item == "日本語") { lang = "jap"; }
		else if(item == "繁體中文") { lang = "hant"; }
		if(lang != "eng" && lang != "jap" && lang != "hant")
		{ return; }

		mySelectedLang = lang;
		EnhanceLocalization.language = lang;
		UIRoot.Broadcast("OnLocalize");
	}
}

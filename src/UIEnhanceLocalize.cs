/*
 * Localizes an NGUI widget from a key. OnLocalize, run at Start and on each later enable, falls
 * back to the label's current text as the key, then feeds the text from EnhanceLocalization to the
 * value setter. The setter writes the label, or the placeholder of an input that owns it, and
 * applies a font_style font, either from LanguageManager's cache or loaded from the language's
 * asset bundle. For sprites it sets the sprite name and the normal sprite of a button that targets
 * it.
 */
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
[AddComponentMenu("NGUI/UI/EnhanceLocalize")]
public class UIEnhanceLocalize : MonoBehaviour {
    public string key;
    
    [SerializeField]
    private string language;
    [SerializeField]
    private string fontStyle;    
    [SerializeField]
    private bool keepPixelPerfect;    
    
    public  Dictionary<string, System.Object> style;
	
	private bool mStarted = false;

	public string value
    {
		set
        {
			// Null or empty text leaves the widget unchanged.
			if (!string.IsNullOrEmpty(value))
            {
				UIWidget widget = GetComponent<UIWidget>();
				UILabel lbl = widget as UILabel;
				UISprite sprite = widget as UISprite;

				if (lbl != null)
                {
					UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);
					// The input's own label displays the default text, so the value goes through
					// defaultText rather than straight to the label.
					if (input != null && input.label == lbl)
                    {
						input.defaultText = value;
                    }else
					{
						lbl.text = value;
					}
					
					style = EnhanceLocalization.GetStyle(key);
					if (style != null) {
						foreach(KeyValuePair<string,object> pair in style)
						{
							switch (pair.Key)
							{
									case "font_style":
										// A style font is applied only when its name differs from
										// the current font's name.
										if (lbl.trueTypeFont.name != pair.Value)
										{
											string fontName = (string)pair.Value;

											LanguageManager langMan = LanguageManager.Instance;

											if (langMan.LoadedFont.ContainsKey (fontName))
											{
												lbl.trueTypeFont = langMan.LoadedFont [fontName];
											} else
											{
												string language = EnhanceLocalization.language;
												// For example, the language "ko" reads the bundle
												// locale.ko.
												string bundleName = "locale." + language;
												
												object obj = AssetBundleManager.LoadAsset (bundleName, fontName);
												if (obj != null)
												{
													lbl.trueTypeFont = (Font) obj;
													// Caching the loaded font lets later labels that use
													// the same font skip the bundle.
													langMan.LoadedFont.Add (fontName, (Font) obj);
												}
											}

										}
								break;
							}
						}
					}
                
                }else if (sprite != null)
                {
					UIButton btn = NGUITools.FindInParents<UIButton>(sprite.gameObject);
					if (btn != null && btn.tweenTarget == sprite.gameObject)
					{
						btn.normalSprite = value;
					}
					sprite.spriteName = value;
					if (keepPixelPerfect)
					{
						sprite.MakePixelPerfect();
					}
                }
            }
		}
	}
	
	void OnEnable ()
	{
		// The guard stops the first enable, which comes before Start, from localizing a second
		// time.
		if (mStarted) OnLocalize();
	}

	void Start ()
	{
		mStarted = true;
		OnLocalize();
	}

	void OnLocalize()
    {
		if (string.IsNullOrEmpty(key))
        {
			UILabel lbl = GetComponent<UILabel>();
			if (lbl != null)
            {
				// Taking the text as the key means the label's starting text must itself be a
				// valid key.
				key = lbl.text;
			}
		}

		if (!string.IsNullOrEmpty(key))
        {
			style = EnhanceLocalization.GetStyle(key);
			value = EnhanceLocalization.Get(key);
		}
	}
}

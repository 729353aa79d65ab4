/*
 * Settings panel. Show copies the sound manager's volumes into the sliders, sets the animator's
 * Status to 1 and applies the current language. Hide sets Status to 0, and does so only while
 * showing. UIManager reads myIsShowing to decide whether the panel counts as open.
 */
using UnityEngine;

public class UISettingPopUp : MonoBehaviour {
	Animator myAnim;
	[SerializeField] UISlider myBGMSlider;
	[SerializeField] UISlider mySFXSlider;
	[SerializeField] UISprite myTitleSprite;
	[SerializeField] UIPopupList myPopUpList;
	ConstentRes.MyCallBack myCallBack;

	public bool myIsShowing;

	public void Init()
	{
		myAnim = GetComponent<Animator>();
	}

	public void Show()
	{
		UpdateVal();
		gameObject.SetActive(true);
		myAnim.SetInteger("Status", 1);
		UpdateLanguage();
		myIsShowing = true;
	}

	public void Hide()
	{
		if(!myIsShowing)
		{ return; }
		myAnim.SetInteger("Status", 0);
		myIsShowing = false;
	}

    public void setHideCallBack(ConstentRes.MyCallBack callback)
    {
        myCallBack = callback;
    }

	/// <summary>
	/// Runs the hide callback only while Game's status is gameplay.
	/// </summary>
	void HideEvent(){
		if(Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_GAME)
		{
			myCallBack();
		}
	}

	void UpdateVal()
	{
		myBGMSlider.value = GenericSingletonClass<InGameSoundManager>.Instance.BGMVolume;
		mySFXSlider.value = GenericSingletonClass<InGameSoundManager>.Instance.SFXVolume;
		// Forces the sliders to redraw from the values just assigned.
		myBGMSlider.ForceUpdate();
		mySFXSlider.ForceUpdate();
	}

	public void UpdateLanguage()
	{
		// "jap" selects the Japanese label and "hant" the Traditional Chinese one, and any other
		// code falls back to English.
		string langName = "English";
		if(GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("jap") == 0)
		{
			langName = "日本語";
		} else if(GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("hant") == 0)
		{
			langName = "繁體中文";
		}
		myPopUpList.Set(langName, true);
		if(GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("jap") == 0)
		{
			myTitleSprite.spriteName = "setting_JP";
		} else if(GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("hant") == 0)
		{
			myTitleSprite.spriteName = "setting_TC";
		} else {
			myTitleSprite.spriteName = "setting";
		}
	}

}

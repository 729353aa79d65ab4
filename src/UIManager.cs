/*
 * Central UI hub: a singleton component that holds inspector references to every panel and popup,
 * forwards show and hide requests to them, and writes Game's myGameStatus as screens change. Start
 * has to run before getInstance is useful, because it sets the static instance and calls Init on
 * the child panels, which also wires the rate-us buttons. The caller drives Process every frame.
 * It ticks the game-over and title panels and maps Escape or Return to closing open popups or, on
 * the title screen, to the exit prompt. Opening and closing the settings popup share myPrevUI, so
 * closing it restores the status that was active before it opened.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Assigned only in Start, so getInstance returns null until this component's Start has run.
	/// </summary>
	static UIManager _instance = null;

	// Inspector var
	[SerializeField] UIPanelControl myUIBgController;
	[SerializeField] UIPanel myUIStartUpPanel;
	[SerializeField] UIGameOver myGameoverUI;
	[SerializeField] UITitle myTitleUI;
	[SerializeField] UIUpgradePopUp myUpgradePopUp;
	[SerializeField] UISettingPopUp mySettingPopUp;
	[SerializeField] GameObject myInGameUI;
	[SerializeField] UIPopUp myContinuePopUpUI;
	[SerializeField] UIPopUp myRateUsPopUpUI;
	[SerializeField] Animator myWhiteAnimtor;
	[SerializeField] UIPopUpExit myExitPopUpUI;
	[SerializeField] UITutorial myUITutorial;
	[SerializeField] GameObject myTutPointer;
	[SerializeField] TutorialTalk myTutTalk;
	
	/// <summary>
	/// Live clone made by ShowWebview. Through Unity's object bool conversion it tests false once
	/// destroyed, which isOtherPopUpShowing and CloseAllPopUp rely on.
	/// </summary>
	InGameWebView myInGameWebview;
	[SerializeField] InGameWebView myInGmeWebViewScource;
	
	// not a inspector var

	ConstentRes.MyCallBack myCallBack;

	/// <summary>
	/// Game status captured when settings open and written back when they close.
	/// </summary>
	int myPrevUI;
	public static UIManager getInstance()
	{
		return _instance;
	}

	void Start()
	{
		_instance = this;
		myUIBgController.Init();
		mySettingPopUp.Init();
		myUpgradePopUp.Init();
		myContinuePopUpUI.Init();
		myRateUsPopUpUI.Init();
		// OK on the rate-us popup opens the store, hides the popup instantly, then calls
		// Chararacter Die.
		myRateUsPopUpUI.setOpenCallBack(() => {
			ShowRateUs();
			Chararacter.getInstance().Die();
		});
		// The popup's close event also calls Die, so the OK path and the close-event path both
		// reach it.
		myRateUsPopUpUI.setCloseEvent(Chararacter.getInstance().Die);
		// Cancel only starts the hide animation. Replacing the default CancelCallBack keeps it
		// from arming GameOver as the close event.
		myRateUsPopUpUI.setCloseCallBack(() => {
			myRateUsPopUpUI.HidePopUp();
		});
		myExitPopUpUI.Init();
		myUITutorial.Init();
	}

	public void UIBgOpen()
	{
		myUIBgController.SetStatus(ConstentRes.UI_BG_OPEN);
	}

	public void UIBgClose()
	{
		myUIBgController.SetStatus(ConstentRes.UI_BG_CLOSE);
	}

	public bool isBGON()
	{
		return myUIBgController.myIsBGON;
	}

	// StartUp

	public void ShowStartUpPanel(bool show)
	{ 
		myUIStartUpPanel.gameObject.SetActive(show); 
	}

	// Title

	public void setTitleCallBack(ConstentRes.MyCallBack callback)
	{
		myTitleUI.setCallBack(callback);
	}

	public void ShowTitle(bool show)
	{
		// The status becomes title on both branches, including when the title is being hidden.
		Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_TITLE;
		if(show){
			myTitleUI.Show();
			Game.getInstance().ResetCloud();
			Game.getInstance().ShowIntertitial();
			GenericSingletonClass<InGameSoundManager>.Instance.PlayBGM(ConstentRes.BGM_TITLE, true);
		} else {
			GenericSingletonClass<InGameSoundManager>.Instance.StopBGM();
			myTitleUI.Hide();
		}
	}

    public void SetUIBgOpenCallBack(ConstentRes.MyCallBack callback)
    {
        myUIBgController.SetOpenedCallBack(callback);
    }

    public void SetUIBgCloseCallBack(ConstentRes.MyCallBack callback)
    {
        myUIBgController.SetClosedCallBack(callback);
    }

	// GameOver

	public void ShowGameOver(int level, int coin)
	{
		Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAMEOVER;
		myGameoverUI.UpdateData(level, coin);
		myGameoverUI.Show();
	}

	public bool isGameOverDisplay()
	{
		return myGameoverUI.gameObject.activeSelf;
	}

	public void UpdateRewardUI(int level, int reward)
	{
		myGameoverUI.UpdateData(level, reward);
	}

	public void HideGameOver()
	{
		myGameoverUI.Hide();
	}

	// UIs in game

	public bool isOtherUION()
	{
		return true;
	}

	// Upgrade popup

	public void ShowUpgradePopup(bool show)
	{
		if(show){
			myUpgradePopUp.Show();
		} else {
			myUpgradePopUp.Hide();
		}
	}

	/// <summary>
	/// Any negative index refreshes entries 1 to 4 in turn. For example, -1 calls UpdateContent(1),
	/// (2), (3) and (4), and entry 0 is not refreshed by the loop.
	/// </summary>
	public void UpdateUpgradePopup(int contentIndex)
	{
		if(contentIndex > -1)
		{
			myUpgradePopUp.UpdateContent(contentIndex);
		} else {
			for(int i = 1; i < 5; i++)
			{
				myUpgradePopUp.UpdateContent(i);
			}

		}
	}

	public void setSettingCallBack(ConstentRes.MyCallBack callback)
	{
		mySettingPopUp.setHideCallBack(callback);
	}

	public void ShowSettingPopUp(bool show)
	{
		if(show)
		{
			mySettingPopUp.Show();
			// The game is paused only when gameplay is running. The prior status is saved after
			// that check, so settings opened from the title return to the title.
			if(Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_GAME)
			{ Game.getInstance().PauseGame(true); }
			myPrevUI = Game.getInstance().myGameStatus;
			Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_OPTION;
		} else {
			mySettingPopUp.Hide();
			// Restores whatever was saved on the last open. CloseAllPopUp only calls this while
			// the popup is showing, so a stale value is not written back.
			Game.getInstance().myGameStatus = myPrevUI;
		}
	}

	// InGame

	public void ShowGameUI(bool show){
		myInGameUI.SetActive(show);
	}

	// continue

	public void ShowContinuePopUp()
	{
		// While the popup is up the status reads game over, and a finished rewarded video calls
		// Game ContinueGame.
		Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAMEOVER;
		GenericSingletonClass<AdsManager>.Instance.setVideorewardCallBack(Game.getInstance().ContinueGame);
		myContinuePopUpUI.gameObject.SetActive(true);
		// Both button handlers are reassigned on every show because CloseAllPopUp sets the cancel
		// handler to null.
		myContinuePopUpUI.setOpenCallBack(myContinuePopUpUI.ShowVideo);
		myContinuePopUpUI.setCloseCallBack(myContinuePopUpUI.CancelCallBack);

		myContinuePopUpUI.ShowPopUp();
	}

	public void HideContinuePopUpNow()
	{
		myContinuePopUpUI.gameObject.SetActive(false);
		// Skips the hide animation and clears the flag directly, so isContinueShow and
		// isOtherPopUpShowing read false at once.
		myContinuePopUpUI.myIsShowing = false;
	}

	public bool isContinueShow()
	{
		return myContinuePopUpUI.myIsShowing;
	}

	public void ShowRateUsPopUp()
	{
		if(myRateUsPopUpUI == null) {return;}
		Debug.Log("Show Rate Us");
		myRateUsPopUpUI.gameObject.SetActive(true);

		myRateUsPopUpUI.UpdateContent("Rate Us!!", "Pls rate this game!!");
		myRateUsPopUpUI.ShowPopUp();
	}

	public void HideRateUsPopUpNow()
	{
		if(myRateUsPopUpUI == null) {return;}
		myRateUsPopUpUI.HidePopUp();
		myRateUsPopUpUI.gameObject.SetActive(false);
	}

	void ShowRateUs()
	{
		GenericSingletonClass<VersionManager>.Instance.OpenStore();
		myRateUsPopUpUI.HidePopUpNow();
	}

	// white layer

	public void FadeInWhite()
	{
		myWhiteAnimtor.Play("UIWhiteLayerFadeIn");
	}

	public void FadeOutWhite()
	{
		myWhiteAnimtor.Play("UIWhiteLayerFadeOut");
	}

	public void Process(float dt)
	{
		myGameoverUI.Process(dt);
		myTitleUI.Process(dt);

		// Keys are ignored while the startup panel is active. Open popups take priority, and the
		// exit prompt appears only on the title screen when no popup is showing.
		if(!myUIStartUpPanel.gameObject.activeSelf){
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return))
			{
				if(getInstance().isOtherPopUpShowing())
				{
					getInstance().CloseAllPopUp();
				} else if(myTitleUI.isShowing())
				{
					getInstance().ShowExitPopUp();
				}
			}
		}
	}

	// Languge Change
	public void UpdateLanguage()
	{
		mySettingPopUp.UpdateLanguage();
		myTitleUI.UpdateLanguge();
	}

	// Webview

	public void ShowWebview(string link)
	{
		// A new view is created on every call; an earlier one still open is closed first.
		if(myInGameWebview)
		{
			myInGameWebview.DestroyView();
		}
		// Parented under the UI root with local position and scale reset, so the clone sits at the
		// root's origin at unit scale.
		myInGameWebview = Instantiate(myInGmeWebViewScource) as InGameWebView;
		myInGameWebview.Url = link;
		myInGameWebview.transform.parent = Game.getInstance().getmyUIRoot().transform;
		myInGameWebview.transform.localPosition = Vector3.zero;
		myInGameWebview.transform.localScale = Vector3.one;
	}

	// Exit

	public void ShowExitPopUp()
	{
		myExitPopUpUI.gameObject.SetActive(true);
		myExitPopUpUI.ShowPopUp();
	}

	public bool isExitPopUpShow()
	{
		return myExitPopUpUI.myIsShowing;
	}

	// close all

	public bool isOtherPopUpShowing()
	{
		bool isPopUpON = false;
		// The webview term counts as an open popup for as long as its instance exists.
		isPopUpON = myExitPopUpUI.myIsShowing || mySettingPopUp.myIsShowing 
		|| myUpgradePopUp.myIsShowing ||  myContinuePopUpUI.myIsShowing 
		|| myRateUsPopUpUI.myIsShowing ||  myInGameWebview;
		return isPopUpON ;
	}

	public void CloseAllPopUp()
	{
		myExitPopUpUI.HidePopUp();
		// Goes through ShowSettingPopUp only when showing, so the saved status is restored exactly
		// once.
		if(mySettingPopUp.myIsShowing) { ShowSettingPopUp(false); }
		myUpgradePopUp.Hide();
		myRateUsPopUpUI.HidePopUp();
		// The cancel handler is cleared first. CancelCallBack then arms GameOver as the close
		// event and starts hiding, which does nothing if the popup is not showing.
		myContinuePopUpUI.setCloseCallBack(null);
		myContinuePopUpUI.CancelCallBack();
		if(myInGameWebview)
		{
			myInGameWebview.DestroyView();
		}
	}

	// tutorial
	public void ShowTutorial()
	{
		myUITutorial.ShowPopUp();
	}

	public void ShowTutorialWithIndex(int index)
	{ 
		// Any talk bubble is hidden before a single tutorial page is shown.
		ShowTutorialTalk(false);
		myUITutorial.ShowPopUpWithIndex(index);
	}

	public bool isTutorialShowing()
	{
		return myUITutorial.myIsShowing;
	}

	// in game set enacble
	public void setInGameUIEnable(bool isEnable)
	{
		// The component is looked up on each call rather than cached.
		UIInGame inGame = myInGameUI.GetComponent<UIInGame>();
		inGame.SetUION(isEnable);
	}

	// tut pointer

	public void ShowTutPointer(bool isShow, Vector3 pos)
	{
        myTutPointer.SetActive(isShow);
		myTutPointer.transform.localPosition = pos;
	}

	public void ShowTutPointer(bool isShow)
	{
        myTutPointer.SetActive(isShow);
		// This overload always returns the pointer to its parent's local origin.
		myTutPointer.transform.localPosition = Vector3.zero;
	}

	public void ShowUpgradeTutCircle(){ myUpgradePopUp.ShowTutCircle(true);}
	public void ShowGameOverTutCircle(bool flag){ myGameoverUI.ShowTutCircle(flag);}

	public void ShowTutorialTalk(bool flag)
	{
		if(flag)
		{
			myTutTalk.Show();
		} else {
			myTutTalk.Hide();
		}
	}

	public void SetTutorialTalkKey(string key)
	{
		myTutTalk.SetLocalKey(key);
	}

	public void SetShowInGameSkip(bool flag)
	{
		UIInGame inGame = myInGameUI.GetComponent<UIInGame>();
		inGame.ShowSkipButton(flag);
	}
}

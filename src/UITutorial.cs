/*
 * Five-page tutorial popup built on UIPopUp. A full run starts at page 0, the OK button advances
 * with NextPage, and the popup hides after the last page. ShowPopUpWithIndex shows a single page,
 * and OK just exits. CloseEvent resumes play, either directly or through the start countdown, and
 * advances Game's myTutorialStep, queuing the matching talk bubble.
 */
using UnityEngine;

public class UITutorial : UIPopUp{
	private int myCurrentIndex;
	/// <summary>
	/// NextPage and ShowTut assume five pages, indices 0 to 4.
	/// </summary>
	[SerializeField] GameObject[] myTutObj = new GameObject[5];
	[SerializeField] GameObject[] myObj_Tut2Language = new GameObject[2];
	bool myIsIndexCall;
	public override void Init()
	{
		base.Init();
		setOpenCallBack(NextPage);
	}

	public void NextPage()
	{
		myCurrentIndex++;
		GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN, false);
		// For example, on page 4 the index becomes 5, so the popup hides instead of showing a
		// page.
		if(myCurrentIndex < 5)
		{
			ShowTut(myCurrentIndex);
		} else {
			Exit();
		}
	}

	void ShowTut(int index)
	{
		for (int i = 0;  i <5; i++)
		{
			myTutObj[i].SetActive(false);
		}
		myTutObj[index].SetActive(true);
    
        // Page 1 has two variants: "jap" and "hant" share the first, and other languages get the
        // second.
        if(index == 1)
        {
        	myObj_Tut2Language[0].SetActive(false);
        	myObj_Tut2Language[1].SetActive(false);
            if(GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("jap") == 0 
            || GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("hant") == 0)
            {
            	myObj_Tut2Language[0].SetActive(true);
            } else {
                myObj_Tut2Language[1].SetActive(true);
            }
            
        }
	}

	void Exit()
	{
		HidePopUp();
	}

	public override void ShowPopUp()
	{
		myIsIndexCall = false;
		gameObject.SetActive(true);
		setOpenCallBack(NextPage);
		// Page 0 is shown alone, so a page left on from an earlier indexed call is hidden.
		ShowTut(0);
		myCurrentIndex = 0;
		base.ShowPopUp();
		Game.getInstance().PauseGame(true);
	}

	public void ShowPopUpWithIndex(int index)
	{
		myIsIndexCall = true;
		gameObject.SetActive(true);
		// In single-page mode OK closes the popup straight away.
		setOpenCallBack(Exit);
		ShowTut(index);
		base.ShowPopUp();
		Game.getInstance().PauseGame(true);
	}

	public override void CloseEvent(){
		base.CloseEvent();
		gameObject.SetActive(false);
		// A full run during gameplay resumes through the start countdown, while single-page shows
		// unpause directly and reset the flag.
		if(Game.getInstance().myGameStatus == ConstentRes.UI_STATUS_GAME && !myIsIndexCall)
		{ Game.getInstance().ShowStartUpCount(); }
		if(myIsIndexCall){
			Game.getInstance().PauseGame(false);
			myIsIndexCall = false;
		}

		// Tutorial steps: closing at TUT_POPUP_1 moves to TUT_POPUP_1_END, and TUT_LEVELUP moves
		// to TUT_LEVELUP_END with the upgrade circle. The TUT_BROKE_PLATFORM_END and TUT_BLOCK
		// branches only show talk, and a close at TUT_LEVELUP_END ends tutorial mode.
		if(Game.getInstance().myTutorialStep == ConstentRes.TUT_POPUP_1)
		{
			Game.getInstance().myTutorialStep = ConstentRes.TUT_POPUP_1_END;
			UIManager.getInstance().SetTutorialTalkKey("txt_tut01");
			UIManager.getInstance().ShowTutorialTalk(true);
		} else if(Game.getInstance().myTutorialStep == ConstentRes.TUT_BROKE_PLATFORM_END)
		{
			UIManager.getInstance().SetTutorialTalkKey("txt_tut02a");
			UIManager.getInstance().ShowTutorialTalk(true);
		} else if(Game.getInstance().myTutorialStep == ConstentRes.TUT_BLOCK)
		{
			UIManager.getInstance().SetTutorialTalkKey("txt_tut02b");
			UIManager.getInstance().ShowTutorialTalk(true);
		}else if(Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP)
		{
			Game.getInstance().myTutorialStep = ConstentRes.TUT_LEVELUP_END;
			UIManager.getInstance().ShowUpgradeTutCircle();
			UIManager.getInstance().SetTutorialTalkKey("txt_tut05");
			UIManager.getInstance().ShowTutorialTalk(true);
		} else if(Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP_END)
		{
			Game.getInstance().myTutorialStep = ConstentRes.TUT_END;
			Game.getInstance().myIsTutorialMode = false;
			// Started from the title: the game resets, the background opens, and the tutorial is
			// marked played and saved. Otherwise game over is hidden, the close callback cleared
			// and the title shown.
			if(Game.getInstance().myTutOnTitle)
			{
				Game.getInstance().Reset();
				UIManager.getInstance().UIBgOpen();
				Game.getInstance().myIsTutorialPlayed = true;
				Game.getInstance().SaveGame();
			} else {
				UIManager.getInstance().HideGameOver();
				UIManager.getInstance().SetUIBgCloseCallBack(null);
				UIManager.getInstance().ShowTitle(true);
			}
		}
	}
}

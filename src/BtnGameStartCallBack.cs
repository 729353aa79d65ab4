/*
 * Starts a normal game from the title. It clears the cheat flag, hides the title and sets the
 * in-game status, then either enters the tutorial on a first play or shows the ad banner.
 */
using UnityEngine;

public class BtnGameStartCallBack : MonoBehaviour {

    private void OnClick()
    {
        ConstentRes.CHEAT_LEVEL = false;
        UIManager.getInstance().ShowTitle(false);
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAME;
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_TITLEBTN);
        bool firstTime= Game.getInstance().myIsTutorialPlayed;
        UIManager.getInstance().SetShowInGameSkip(false);
        // When myIsTutorialPlayed is false, the tutorial has not been seen yet, so tutorial mode
        // starts with the banner hidden and the skip button off.
        if (!firstTime) // show tutorial
        {
            Game.getInstance().TutorialMode(true);
            UIManager.getInstance().SetShowInGameSkip(false);
            GenericSingletonClass<AdsManager>.Instance.hideBanner();
        }
        else
        {
            GenericSingletonClass<AdsManager>.Instance.showBanner();
            
        }
    }

   
}

/*
 * Replays the tutorial from the title. It starts a non-cheat game, enters tutorial mode and shows
 * the skip button.
 */
using UnityEngine;

public class BtnHelpCallBack : MonoBehaviour {

     private void OnClick()
    {
        ConstentRes.CHEAT_LEVEL = false;

        UIManager.getInstance().ShowTitle(false);
        Game.getInstance().myGameStatus = ConstentRes.UI_STATUS_GAME;
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_TITLEBTN);


        // The first-play path passes true and hides skip; this path passes false and keeps skip
        // visible.
        Game.getInstance().TutorialMode(false);
        UIManager.getInstance().SetShowInGameSkip(true);
        GenericSingletonClass<AdsManager>.Instance.hideBanner();
    }
   
}

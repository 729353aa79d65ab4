/*
 * Restarts play from the game-over screen by resetting the game and opening the UI background.
 * Clicks are ignored during the tutorial's level-up step.
 */
using UnityEngine;

public class BtnRetryCallBack : MonoBehaviour {

     private void OnClick()
    {
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP)
        {
            return;
        }
        Game.getInstance().Reset();
        UIManager.getInstance().UIBgOpen();
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

}

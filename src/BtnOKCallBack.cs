/*
 * Leaves the game-over screen for the title and clears the background close callback. Clicks are
 * ignored during the tutorial's level-up step.
 */
using UnityEngine;

public class BtnOKCallBack : MonoBehaviour {

    private void OnClick()
    {
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP) {
            return;
        }
        UIManager.getInstance().HideGameOver();
        UIManager.getInstance().SetUIBgCloseCallBack(null);
        UIManager.getInstance().ShowTitle(true);
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }
}

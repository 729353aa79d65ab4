/*
 * Closes the upgrade popup, except while tutorial mode is on and the step is before
 * TUT_LEVELUP_END.
 */
using UnityEngine;

public class BtnUpgradeCloseCallBack : MonoBehaviour {

     private void OnClick()
    {
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep < ConstentRes.TUT_LEVELUP_END)
        {
            return;
        }
        UIManager.getInstance().ShowUpgradePopup(false);
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
        // At exactly the level-up-end step, closing moves the tutorial on to talk index 4; this
        // check does not look at tutorial mode.
        if (Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP_END )
        {
            UIManager.getInstance().ShowTutorialWithIndex(4);
         
        }
    }
}

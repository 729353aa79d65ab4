/*
 * Opens the settings popup and requests an interstitial ad. It does nothing while the start
 * countdown runs or tutorial mode is on.
 */
using UnityEngine;

public class BtnOptionCallBack : MonoBehaviour {



     private void OnClick()
    {
        // A count above zero means the pre-game countdown is still running.
        if (Game.getInstance().myGameStartCount > 0)
        {
            return;
        }
        if (Game.getInstance().myIsTutorialMode)
        {
            return;
        }
        UIManager.getInstance().ShowSettingPopUp(true);
        Game.getInstance().ShowIntertitial();
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

}

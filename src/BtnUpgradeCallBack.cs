/*
 * Opens the upgrade popup, plays the button sound and hides the tutorial highlight circle on the
 * game-over screen.
 */
using UnityEngine;

public class BtnUpgradeCallBack : MonoBehaviour {

     private void OnClick()
    {
        Debug.Log("Upgrade Clicked.");
        UIManager.getInstance().ShowUpgradePopup(true);
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
        UIManager.getInstance().ShowGameOverTutCircle(false);
    }
}

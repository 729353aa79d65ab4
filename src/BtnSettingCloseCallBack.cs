/*
 * On click, hides the settings popup and plays the button sound.
 */
using UnityEngine;

public class BtnSettingCloseCallBack : MonoBehaviour {

     private void OnClick()
    {
        UIManager.getInstance().ShowSettingPopUp(false);
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

}

/*
 * On click, this shows the ads manager's debug screen and plays the button sound.
 */
using UnityEngine;

public class BtnGameCenterCallBack : MonoBehaviour {

    private void OnClick()
    {

        GenericSingletonClass<AdsManager>.Instance.showDebugScreen();
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

   
       
}

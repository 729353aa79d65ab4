/*
 * On click, triggers the character's right action and plays the button sound.
 */
using UnityEngine;

public class BtnRightCallBack : MonoBehaviour {

     private void OnClick()
    {
        Chararacter.getInstance().RightAction();
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }
}

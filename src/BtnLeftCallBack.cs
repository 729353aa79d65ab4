/*
 * On click, triggers the character's left action and plays the button sound.
 */
using UnityEngine;

public class BtnLeftCallBack : MonoBehaviour {

     private void OnClick()
    {
        Chararacter.getInstance().LeftAction();
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }
}

/*
 * Generic popup button whose action is injected through setCallBack. On click it runs that
 * callback, if one is set, and plays the button sound.
 */
using UnityEngine;

public class BtnPopUpCallBack : MonoBehaviour {

    private ConstentRes.MyCallBack myCallBack;

     private void OnClick()
    {
        // With no callback set yet, a click only plays the sound.
        if (myCallBack != null) {
            myCallBack.Invoke();
        }

        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

    public void setCallBack( ConstentRes.MyCallBack callBack)
    {
        this.myCallBack = callBack;
    }
}

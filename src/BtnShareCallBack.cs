/*
 * Shares a localized title-screen message with the share URL. A callback registered first logs a
 * SHARE_TITLE analytics event when the share manager reports success.
 */
using UnityEngine;

public class BtnShareCallBack : MonoBehaviour {

     private void OnClick()
    {
        string title = EnhanceLocalization.Get("txt_shareTitle");
        string msg = EnhanceLocalization.Get("txt_shareMsgInTitle");
        // The handler is registered before ShareText so that it is already in place for this
        // share.
        GenericSingletonClass<ShareManager>.Instance.setShareSucessCallBack(new ConstentRes.MyCallBack(()=>{
            Firebase.Analytics.FirebaseAnalytics.LogEvent("SHARE_TITLE");
        }));
        GenericSingletonClass<ShareManager>.Instance.ShareText(msg,ConstentRes.SHARE_URL, title);

        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

}

/*
 * Shares a screenshot with a localized game-over message that includes the highest level reached.
 * It is blocked during the tutorial's level-up step.
 */
using UnityEngine;

public class BtnShareGameOverCallBack : MonoBehaviour {

     private void OnClick()
    {
        if (Game.getInstance().myIsTutorialMode && Game.getInstance().myTutorialStep == ConstentRes.TUT_LEVELUP) {
            return;
        }

        string title = EnhanceLocalization.Get("txt_shareTitle");
        string msg = EnhanceLocalization.Get("txt_shareMsgInGame");
        // The @n placeholder is replaced with the highest level; for example, a best of 12 turns
        // "@n" into "12".
        msg= msg.Replace("@n", ""+Game.getInstance().myHighestLevel);
         // This logs the same SHARE_TITLE event name as the title-screen share, so analytics does
         // not tell the two apart.
         GenericSingletonClass<ShareManager>.Instance.setShareSucessCallBack(new ConstentRes.MyCallBack(()=>{
            Firebase.Analytics.FirebaseAnalytics.LogEvent("SHARE_TITLE");
        }));
        GenericSingletonClass<ShareManager>.Instance.ShareScreenshotWithText(msg, ConstentRes.SHARE_URL, title);

        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

}

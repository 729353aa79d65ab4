/*
 * Offers a rewarded video. When one is available, it registers a callback that logs an analytics
 * event and grants MOVIE_REWARD, then shows the video.
 */
using UnityEngine;

public class BtnMovieCallBack : MonoBehaviour {

    private void OnClick()
    {
        if( GenericSingletonClass<AdsManager>.Instance.isVideoAvailable() )
        {
            // The callback is registered before showVideo; the reward is granted only when the ads
            // manager invokes it, not here.
            GenericSingletonClass<AdsManager>.Instance.setVideorewardCallBack(new ConstentRes.MyCallBack(()=>{
                Firebase.Analytics.FirebaseAnalytics.LogEvent("VIDEO_PLAY_COUNT");
                Game.getInstance().UpdateReward(ConstentRes.MOVIE_REWARD);
            }));

            GenericSingletonClass<AdsManager>.Instance.showVideo();
        }
        // The sound plays even when no video is available.
        GenericSingletonClass<InGameSoundManager>.Instance.PlaySfx(ConstentRes.SFX_BTN);
    }

}

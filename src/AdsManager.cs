/*
 * Wraps the Heyzap SDK in a singleton that shows a bottom banner, interstitials and rewarded
 * videos. Init reads the ENABLE_ADS server setting. Only when that setting is "1" does Init start
 * the SDK, install one display listener per ad kind and set myIsEnable, which the banner,
 * interstitial and video methods check first. The listeners keep the showing flags and
 * myInterstitialTimer current, then forward each event to the delegates added through
 * AddInterstitialListener and AddIncentivizedListener. Update counts the timer down, and
 * showInterstitial refuses while it is positive, so interstitials are spaced out after any ad.
 */
using System;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsManager : GenericSingletonClass<AdsManager> {
    public const string KEY_FOR_TAP_COUNT_FOR_VIDEO = "TAP_COUNT_FOR_VIDEO";
    public const string KEY_FOR_WAIT_SEC_TO_SHOW_AD = "WAIT_SEC_TO_SHOW_AD";

    private bool myInitFlag = false;
    public bool myIsEnable { get; set; }
    private bool myIsBannerShow = false;
    public bool IsBannerShow { get { return myIsBannerShow; } }

    [SerializeField]
    private GameObject bannerBGSource;
    private UISprite bannerBG;
    private Rect bannerSize;

    private HZInterstitialAd.AdDisplayListener interstitialDisplayListener;
    private HZIncentivizedAd.AdDisplayListener incentivizedDisplayListener;

    /// <summary>
    /// Called when a rewarded video reports incentivized_result_complete, so it must be set through
    /// setVideorewardCallBack before any video can complete.
    /// </summary>
    private ConstentRes.MyCallBack myVideoRewardCallBack;

    /// <summary>
    /// Seconds left before showInterstitial may show again. It is set to 10 after each interstitial
    /// and each completed video, and to 60 when a video starts; Update keeps lowering it, so it
    /// goes below zero while idle.
    /// </summary>
    float myInterstitialTimer = 0.0f;
    bool myIsInterstitialShowing = false;
    bool myIsVideoShowing = false;

    private int showInterstitialCount = 1;

    private bool enableAds = false;

    public void Init() {

        var serverSetting = GenericSingletonClass<ServerSettingManager>.Instance;

        // The setting is read on every call, before the myInitFlag check, so a later call updates
        // enableAds but repeats none of the setup below.
        if (serverSetting.Setting.ContainsKey("ENABLE_ADS")) {
            Debug.Log(serverSetting.Setting["ENABLE_ADS"]);
            enableAds = serverSetting.Setting["ENABLE_ADS"].Equals("1");
        }
        Debug.Log("ENABLE_ADS " + enableAds);

        if (myInitFlag) {
            return;
        }

        // With ads disabled myInitFlag stays false, so a later Init call made after the setting
        // turns to "1" still runs the full setup.
        if (!enableAds)
            return;

        
        HeyzapAds.Start(ConstentRes.KEY_HEYZAP, HeyzapAds.FLAG_NO_OPTIONS);

        IncentivizedAdSetUp();
        InterstitialAdSetup();

        myInitFlag = true;
        // A zero height marks the banner size as not yet known; OnlevelFinishedLoading resizes a
        // newly created background only when the height is nonzero.
        bannerSize = new Rect(0, 0, 0, 0);
        HZBannerAd.SetDisplayListener(new HZBannerAd.AdDisplayListener(bannerDispalyListener));

        SceneManager.sceneLoaded += OnlevelFinishedLoading;

        // Any network callback asks for the banner; showBanner returns at once while
        // myIsBannerShow is set, so repeated callbacks don't show it again.
        HeyzapAds.SetNetworkCallbackListener(
        (network, callback) => {
            this.showBanner();
        });

        myIsEnable = true;
    }

    private void OnlevelFinishedLoading(Scene scene, LoadSceneMode mode) {
        // The Loading scene is skipped. The anchor is the sprite's parent, so the parent is moved
        // under the first UIRoot and its scale is reset. When no background exists yet, one is
        // created from bannerBGSource and given the banner height if the loaded event has already
        // arrived.
        if (scene.name != SceneController.Scene.Loading.ToString()) {
            if (UIRoot.list.Count > 0) {
                if (bannerBG) {
                    bannerBG.transform.parent.SetParent(UIRoot.list[0].transform);
                    bannerBG.transform.parent.localScale = Vector3.one;
                }
                else {
                    GameObject anchor = NGUITools.AddChild(UIRoot.list[0].gameObject, bannerBGSource);
                    bannerBG = anchor.GetComponentInChildren<UISprite>();
                    if (bannerSize.height != 0) {
                        bannerBG.SetDimensions(bannerBG.width, (int)(bannerSize.height));
                    }
                }
            }
        }
    }

    void IncentivizedAdSetUp() {
        HZIncentivizedAd.Fetch();
        // Completion pays the reward, sets the interstitial timer to 10 so no interstitial follows
        // at once, fetches the next video and clears myIsVideoShowing. An incomplete result only
        // fetches and clears. Every state is then forwarded to the added listeners.
        HZIncentivizedAd.AdDisplayListener incentivizedAdDisplayListener = delegate (string adState, string adTag) {
            if (adState.Equals("show")) {
                showInterstitialCount++;
            }

            if (adState.Equals("incentivized_result_complete")) {
                myVideoRewardCallBack();
                myInterstitialTimer = 10.0f;
                Heyzap.HZIncentivizedAd.Fetch();
                myIsVideoShowing = false;
            }

            if (adState.Equals("incentivized_result_incomplete")) {
                Heyzap.HZIncentivizedAd.Fetch();
                myIsVideoShowing = false;
            }

            if (incentivizedDisplayListener != null) {
                incentivizedDisplayListener(adState, adTag);
            }
        };
        HZIncentivizedAd.SetDisplayListener(incentivizedAdDisplayListener);
    }

    public void InterstitialAdSetup() {
        HZInterstitialAd.Fetch();

        // Show marks an interstitial as up and starts a 10-second gap. Hide fetches the next ad
        // and restarts the gap, so it counts from the close. Failed only fetches again.
        HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            if (adState.Equals("show")) {
                myIsInterstitialShowing = true;
                myInterstitialTimer = 10.0f;
                showInterstitialCount++;
            }

            if (adState.Equals("hide")) {
                Heyzap.HZInterstitialAd.Fetch();
                myInterstitialTimer = 10.0f;
                myIsInterstitialShowing = false;
            }

            if (adState.Equals("failed")) {
                Heyzap.HZInterstitialAd.Fetch();
            }

            if (adState.Equals("available")) {
            }

            if (adState.Equals("fetch_failed")) {
            }

            if (adState.Equals("audio_starting")) {
            }

            if (adState.Equals("audio_finished")) {
            }

            if (interstitialDisplayListener != null) {
                interstitialDisplayListener(adState, adTag);
            }
        };
        HZInterstitialAd.SetDisplayListener(listener);
    }

    public void showDebugScreen() {
        HeyzapAds.ShowMediationTestSuite();
        HeyzapAds.ShowDebugLogs();
    }

    public void showBanner() {
        if (!myIsEnable) {
            return;
        }

        if (myIsBannerShow) {
            return;
        }
        HZBannerShowOptions options = new HZBannerShowOptions();
        options.Position = "bottom";
        HZBannerAd.ShowWithOptions(options);
        myIsBannerShow = true;
    }
    public void hideBanner() {
        if (!myIsEnable) {
            return;
        }


        if (!myIsBannerShow) {
            return;
        }
        // Destroying the banner and clearing the flag lets a later showBanner show a fresh one.
        HZBannerAd.Destroy();
        myIsBannerShow = false;
    }

    public void showInterstitial() {

        if (!myIsEnable) {
            return;
        }


        // Skips while the gap is running, while an interstitial is up, or while a rewarded video
        // is up. The timer is set here and again by the show event.
        if (myInterstitialTimer > 0 || myIsInterstitialShowing) {
            return;
        }

        if (getMyIsAdsShowing()) {
            return;
        }

        string directory = string.Empty;

        if (Heyzap.HZInterstitialAd.IsAvailable()) {
            Heyzap.HZInterstitialAd.Show();
            myInterstitialTimer = 10.0f;
        }
    }

    public bool getMyIsAdsShowing() {
        return myIsInterstitialShowing || myIsVideoShowing;
    }

    public void showVideo() {

        if (!myIsEnable) {
            return;
        }


        if (HZIncentivizedAd.IsAvailable()) {
            // A 60-second gap blocks interstitials while the video plays; a completed video
            // shortens it to 10, and an incomplete one leaves the 60.
            myInterstitialTimer = 60.0f;
            Heyzap.HZIncentivizedAd.Show();
            myIsVideoShowing = true;
        }
    }

    public bool isVideoAvailable() {

        if (!myIsEnable) {
            return false;
        }

        return Heyzap.HZIncentivizedAd.IsAvailable();
    }
    public bool isVideoShowing() {
        return myIsVideoShowing;
    }

    public void setVideorewardCallBack(ConstentRes.MyCallBack callback) {
        myVideoRewardCallBack = callback;
    }

    public void TestVideoreward() {
        myVideoRewardCallBack();
    }

    public void Update() {
        // While no interstitial is up the timer falls without bound; while one is up it only falls
        // until it reaches zero. Example: after a hide at 10, about 10 seconds of frames pass
        // before showInterstitial gets past its check.
        if (myInterstitialTimer > 0 || myIsInterstitialShowing == false) {
            myInterstitialTimer -= Time.deltaTime;
        }
    }
    void bannerDispalyListener(string adState, string adTag) {
        // On loaded the current banner size is read. With a background present its height is
        // matched at once; otherwise the size is kept in bannerSize for OnlevelFinishedLoading.
        if (adState == "loaded") {
            if (bannerBG) {
                bannerSize = new Rect(0, 0, 0, 0);
                bool success = Heyzap.HZBannerAd.GetCurrentBannerDimensions(ref bannerSize);
                Debug.Log("success: " + success);
                if (success) {
                    bannerBG.SetDimensions(bannerBG.width, (int)(bannerSize.height));
                }
            }
            else {
                Heyzap.HZBannerAd.GetCurrentBannerDimensions(ref bannerSize);
            }
        }

        if (adState == "error") {
            Debug.Log("error");
        }

        if (adState == "click") {
            Debug.Log("click");
        }
    }

    public void AddInterstitialListener(HZInterstitialAd.AdDisplayListener listener) {
        // Delegates are combined with +=, so a listener added twice runs twice per event until it
        // is removed twice.
        interstitialDisplayListener += listener;
    }

    public void RemoveInterstitialListener(HZInterstitialAd.AdDisplayListener listener) {
        interstitialDisplayListener -= listener;
    }

    public void AddIncentivizedListener(HZIncentivizedAd.AdDisplayListener listener) {
        incentivizedDisplayListener += listener;
    }

    public void RemoveIncentivizedListener(HZIncentivizedAd.AdDisplayListener listener) {
        incentivizedDisplayListener -= listener;
    }

}

/*
 * Startup loading screen. Start initializes sound, the force-update popup and server settings, and
 * once the settings download, Init loads asset bundles, language and logo, then checks the client
 * version. Update maps download progress onto the first half of the slider; after startup it waits
 * 0.3 seconds and begins loading the main scene with activation held back. Once loading reaches
 * 0.9 and settings are received, the slider fills and the scene activates 0.3 seconds later. An
 * invalid version instead shows a popup that opens the store.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class UILoading : MonoBehaviour
{

    /// <summary>
    /// Scene load handle; it stays null until DisplayLoadingScreen starts, and while it is null
    /// Update skips the activation logic.
    /// </summary>
    AsyncOperation async = null;
    /// <summary>
    /// Set true once the scene load has been started, so the wait timer triggers the load only
    /// once.
    /// </summary>
    private bool isSoundLoaded = false;
    private float WAIT_TIME = 0.3f;
    /// <summary>
    /// Counts up to WAIT_TIME after startup finishes, before the scene load begins.
    /// </summary>
    private float myTimer = 0;

    /// <summary>
    /// Countdown of 0.3 seconds started when the scene reaches 0.9; activation happens when it
    /// reaches zero.
    /// </summary>
    private float myTimer1;

    [SerializeField]
    private UISlider mySlider;
    [SerializeField]
    private GameObject myLOAD_A;
    [SerializeField]
    private GameObject myLOAD_B;

    /// <summary>
    /// Set by Init only when the version check passes; until then Update does nothing beyond the
    /// download progress.
    /// </summary>
    bool isFinishStartUp = false;

    private bool myIsStartLoadAsset;

    [SerializeField]
    private UISprite mylogo;

    [SerializeField]
    private UIPopUp myForceUpdatePopUp;

    IEnumerator Init()
    {
        // The asset bundle check runs as its own coroutine, and this coroutine waits until the
        // version manager reports it finished.
        StartCoroutine(GenericSingletonClass<VersionManager>.Instance.initAssetbundle());
        yield return new WaitUntil(GenericSingletonClass<VersionManager>.Instance.FinishCheckAssetBundle);

       
        // The bundle phase is done, so the slider is set to halfway before scene loading fills the
        // rest.
        mySlider.value = 0.5f;

        GenericSingletonClass<LanguageManager>.Instance.Init();
        mylogo.gameObject.SetActive(true);


        // The logo sprite follows the selected language: "jap", "hant", or the default logo for
        // any other value.
        if (GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("jap") == 0)
        {
            mylogo.spriteName = "small logo jp";
        }
        else if (GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("hant") == 0)
        {
            mylogo.spriteName = "small logo tc";
        }
        else
        {
            mylogo.spriteName = "small logo";
        }
        bool validVersion = GenericSingletonClass<VersionManager>.Instance.checkClientVersion();

        // An invalid version stops startup here; isFinishStartUp stays false, so the scene is
        // never loaded.
        if (!validVersion) {
            ShowForceUpdatePopUp();
            yield break;
        }
        isFinishStartUp = true;
    }
    void Start()
    {
        myForceUpdatePopUp.Init() ; 
        GenericSingletonClass<InGameSoundManager>.Instance.Init();
        GenericSingletonClass<ServerSettingManager>.Instance.Init();
        // The rest of startup waits on this callback: Init starts only after the server settings
        // have downloaded.
        GenericSingletonClass<ServerSettingManager>.Instance.setDownloadedCallBack(new ConstentRes.MyCallBack(() => {
            StartCoroutine(Init());
        }));
        if (mySlider != null)
        {
            mySlider.value = 0;
        }

        if (myLOAD_A != null && myLOAD_B != null)
        {
            myLOAD_A.SetActive(false);
            myLOAD_B.SetActive(false);
            // Random.Range with int arguments excludes the maximum, so id is 0 or 1 and either
            // loading image is picked with equal odds.
            int id = UnityEngine.Random.Range(0, 2);
            if( id ==0)
            {
                myLOAD_A.SetActive(true);
            }
            else{
                myLOAD_B.SetActive(true);
            }
        }
    }

    void Update()
    {
        // A needed count of -1 skips this update, and download progress drives the slider only
        // while the slider is below half. For example, 2 of 2 downloaded gives 0.5.
        if (mySlider.value < 0.5f && GenericSingletonClass<VersionManager>.Instance.getNeededDownloadCount() != -1)
        {
            float progress = GenericSingletonClass<VersionManager>.Instance.getDownloadedCount() / GenericSingletonClass<VersionManager>.Instance.getNeededDownloadCount() *0.5f;
            Debug.Log("DownalodProgress: " + progress);
            mySlider.value =progress;
        }
        if (!isFinishStartUp)
        {
            return;
        }
        // Runs once after startup: it accumulates WAIT_TIME before starting the scene load.
        if (myTimer < WAIT_TIME && !isSoundLoaded)
        {
            myTimer += Time.deltaTime;
            if (myTimer >= WAIT_TIME)
            {
                StartCoroutine(DisplayLoadingScreen("Scene/MainGame2"));
                isSoundLoaded = true;
            }

        }


        // Activation also waits for the server settings to be received.
        if (async!=null && GenericSingletonClass<ServerSettingManager>.Instance.IsReceiveSetting()&&isSoundLoaded)
        {


            // While allowSceneActivation is false, Unity holds progress at 0.9, so reaching 0.9
            // means loading is complete.
            if (async.progress >= 0.9f)
            {

                // Because activation is still held and myTimer1 has not been set, this branch runs
                // once: it fills the slider and arms the 0.3-second delay.
                if (myTimer1 <= 0 && async.allowSceneActivation == false && mySlider != null)
                {
                    mySlider.value = 1f;
                    myTimer1 = 0.3f;
                    Debug.Log("Scene Loaded");
                }
            }

            if (myTimer1 > 0)
            {
                myTimer1 -= Time.deltaTime;
                if (myTimer1 <= 0)
                {
                    // Releasing activation lets the load finish and switches to the main scene.
                    async.allowSceneActivation = true;
                }
            }
        }

    }


    IEnumerator DisplayLoadingScreen(string sceneName)
    {

        if (async != null)
            yield return 0;
        async = SceneManager.LoadSceneAsync(sceneName);
        Debug.Log("Loading " + async.progress);
        // Activation is held back so that Update decides when the scene switches.
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            if (async.progress < 0.9f)
            {
                if (mySlider != null)
                    mySlider.value = 0.5f+async.progress*0.5f;
            }
            yield return null;
        }

        yield return 0;
    }

    /// <summary>
    /// Preloads the five music tracks and eleven sound effects named in ConstentRes.
    /// </summary>
    public void LoadSound()
    {
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_TITLE);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_1);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_2);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_3);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_GameOver);

        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_BTN);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_CD);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_CDE);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_CLOUD);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_GO);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_HIT);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_JUMP);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_LOOT);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_SKILLUP);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_WARN);

        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.SFX_TITLEBTN);
    }

    /// <summary>
    /// Activates the popup, wires its open callback to ForceUpdateCallback, then shows it.
    /// </summary>
    public void ShowForceUpdatePopUp() {
        Debug.Log("Show Force Update;");
        myForceUpdatePopUp.gameObject.SetActive(true);
        myForceUpdatePopUp.setOpenCallBack(new ConstentRes.MyCallBack(ForceUpdateCallback));
        myForceUpdatePopUp.ShowPopUp();
    }

    /// <summary>
    /// Resets myIsShowing along with deactivating the popup object.
    /// </summary>
    public void HideForceUpdatePopUp() {
        Debug.Log("Hide Force Update;");
        myForceUpdatePopUp.gameObject.SetActive(false);
        myForceUpdatePopUp.myIsShowing = false;
       
    }

    /// <summary>
    /// Invoked through the popup's open callback; it sends the player to the store page through
    /// VersionManager.
    /// </summary>
    public void ForceUpdateCallback() {
        Debug.Log("ForceUpdateCallback");
        GenericSingletonClass<VersionManager>.Instance.OpenStore();
    }

}

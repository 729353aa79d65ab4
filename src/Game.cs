/*
 * Central singleton MonoBehaviour that loads the save, builds the stage, tower, cloud, coin,
 * background and drop managers, hooks up ads, Facebook and Firebase, and then drives each frame.
 * Update runs camera and title processing and counts down the start timer in myGameStartCount;
 * only when that is over and the game is unpaused does GameProcess route tap or arrow input to the
 * character. Reset starts a run at a level set by the boost level. GameOver closes the UI
 * background, and its close callback ShowGameOverUI pays the coin reward and saves. ContinueGame,
 * registered as the video reward callback, puts the character back at the highest level reached
 * and restarts the countdown.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;


using Facebook.Unity;
using Firebase.DynamicLinks;
public class Game : MonoBehaviour
{
    /// <summary>
    /// Scene root: handed to StageManager.Init, and used as the parent of the character in Reset
    /// and of spawned smoke in EffectExplode.
    /// </summary>
    [SerializeField]
    private GameObject myRootObj;
#pragma warning disable 0414
    [SerializeField]
    private GameObject myUIRootObj;
    [SerializeField]
    private GameObject myBGLayerObj;
    [SerializeField]
    private GameObject myFrontLayerObj;

#pragma warning restore
    /// <summary>
    /// Init and Process run on it only when assigned; Reset, ResetCloud and StartCloud use it
    /// directly.
    /// </summary>
    [SerializeField]
    private BigCloud myCloudClass;

    public GameObject getmyUIRoot()
    {
        return myUIRootObj;
    }

    /** Member variable for Game Over*/
    public bool myIsGameOver { get; set; }

    /** Member variablefor Tutorial */
#pragma warning disable 0414
    public float myGameStartCount;
    /// <summary>
    /// Cleared by Reset and advanced in Update whenever the countdown is over and the game isn't
    /// paused, including on the title screen.
    /// </summary>
    public float myGameTimer { get; set; }

    /** Member variable for Coin */
    public int myCoin { get; set; }
    /// <summary>
    /// Added to the game-over payout after the coin-level multiplier and before the video
    /// multiplier; Reset clears it.
    /// </summary>
    public int myExtraCoin { get; set; }


    /** Member variable for Game */
    public int myGameStatus;
    /// <summary>
    /// Set by ContinueGame and cleared by Reset.
    /// </summary>
    public bool myIsContinued;
    /// <summary>
    /// Best level of the current run: Reset seeds it with the start level, UpdateLevel only raises
    /// it, and SaveGame folds it into myRecordLevel.
    /// </summary>
    public int myHighestLevel { get; set; }
    /// <summary>
    /// Counts ShowIntertitial calls that pass its guards; it wraps to 0 at NUM_INTERTITIAL.
    /// </summary>
    public int myAdsCount;

    public bool myIsTutorialMode;
    /// <summary>
    /// A float holding TUT_* step numbers, compared against them in GameProcess and TutProcess.
    /// </summary>
    public float myTutorialStep;
    public float myTutorialTimer;
    public bool myTutOnTitle;
    public bool myIsPause;
    /// <summary>
    /// myReward is the coin amount paid at game over; myDisplayReward is what the UI shows, scaled
    /// by UpdateReward.
    /// </summary>
    private int myReward;
    private int myDisplayReward;

    /// <summary>
    /// Best level across runs, loaded from and written to the save; unlike myHighestLevel, it
    /// persists.
    /// </summary>
    private int myRecordLevel { get; set; }

    /** Member variable for Skill */
    public int myTimeLevel { get; set; }
    public int myCoinLevel { get; set; }
    public int myBoostLevel { get; set; }
    public int myDropRateLevel { get; set; }

    /** Member variable for Skill */
    public int myMovieRewardRate { get; set; }

    /** Member variable for Rate Us Popup */
    private int myRateUsCounter;

    /** Tutorial On the Play */
    public bool myIsTutorialPlayed;
#pragma warning restore
    /** For Debug */
    [SerializeField]
    private UILabel myLbl_DebugLevel;

    /** If Ads Show Out of Game */
    public bool myIsReward { get; set; }

    /** In the Middle of Jalrito Mode */
    public bool myIsJalritoMode = false;

    /// <summary>
    /// Flipped before each tutorial pointer, so the pointer alternates sides: x is 300 on the first
    /// show and -300 on the next.
    /// </summary>
    private int myTutDir = 1;
    
    /// <summary>
    /// If the scene's Game has not started yet, this finds it and initialises it. Init then
    /// sets _instance to this.
    /// </summary>
    public static Game getInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<Game>();
            _instance.Init();
        }
        return _instance;

    }

    public void Init()
    {
        string path = Application.persistentDataPath + "/ScreenshotName";
        Debug.Log("path: "+ path);
        // Assigned before the managers are built, so a Game.getInstance() call made during their
        // Init returns this object instead of entering Init again.
        _instance = this;

        /** Load Save Data for Highest Level, Coin, Levels */
        LoadGame();

        /** Init Res Manager */
        ResManager pResManager = new ResManager();
        pResManager.Init();


        /** Init Tower Manager */
        StageManager pStageManager = new StageManager();
        // StageManager gets the scene root to build under; the other managers are created without
        // arguments.
        pStageManager.Init(myRootObj);

        /** Init Drop Manager */
        DropObstacleManager pDropObstacleManager = new DropObstacleManager();
        pDropObstacleManager.Init();

        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.LogEvent("GAME_INIT", "UDID", SystemInfo.deviceUniqueIdentifier);
        /** Init Tower Manager */
        TowerManager pTowerManager = new TowerManager();
        pTowerManager.Init();

        /** Init Cloud Manager */
        CloudManager pCloudManager = new CloudManager();
        pCloudManager.Init();

        /**Init CoinManager */
        CoinManager pCoinManager = new CoinManager();
        pCoinManager.Init();

        /** Init BgManager  */
        BgManager pBgManager = new BgManager();
        pBgManager.Init();

        /** Init ShareManager */
        ShareManager pShareManager = GenericSingletonClass<ShareManager>.Instance;

        /** Init AdManager */
        AdsManager pAdsManager = GenericSingletonClass<AdsManager>.Instance;
        pAdsManager.Init();
        // ContinueGame is registered as the video reward callback; it restores the run at
        // myHighestLevel.
        pAdsManager.setVideorewardCallBack(ContinueGame);

        if (myCloudClass != null)
        {
            myCloudClass.Init();
        }


        /** Init Sound */
        GenericSingletonClass<InGameSoundManager>.Instance.Init();

        /** Start Ads */
        pAdsManager.myIsEnable = true;

        /** Coins */
        myMovieRewardRate = 1;

        /** Show Title UI */
        myGameStatus = ConstentRes.UI_STATUS_TITLE;
        if (UIManager.getInstance() != null)
        {
            UIManager.getInstance().ShowTitle(true);

            // The title callback starts a run through Reset; the setting callback restarts the
            // countdown through ShowStartUpCount.
            UIManager.getInstance().setTitleCallBack(Reset);
            UIManager.getInstance().setSettingCallBack(ShowStartUpCount);
        }

        /** Set Char Height */
        ConstentRes.CHAR_HEIGHT = 298;

        Application.targetFrameRate = 60;

        /** Init Sound */
        GenericSingletonClass<InGameSoundManager>.Instance.PlayBGM(ConstentRes.BGM_TITLE, true);


        // Initialize the Facebook SDK
        if (!FB.IsInitialized)
        {
            // FBOnHideUnity freezes Time.timeScale while the SDK hides the game and restores it
            // afterwards.
            FB.Init(FBInitCallback, FBOnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }


        //Prepare Firebase Dyanmic Link

        DynamicLinks.DynamicLinkReceived += OnDynamicLink;
    }

    private void OnDestroy()
    {
        // Removes the handler added in Init, so the static event stops referencing a destroyed
        // Game.
        DynamicLinks.DynamicLinkReceived -= OnDynamicLink;
    }

    private void FBInitCallback()

    {

        if (FB.IsInitialized)
        {

            // Signal an app activation App Event

            FB.ActivateApp();

            // Continue with Facebook SDK
            Debug.Log("FaceBook SDK Inited!!!!");

        }

        else

        {

            Debug.Log("Failed to Initialize the Facebook SDK");

        }

    }

    private void FBOnHideUnity(bool isGameShown)

    {

        if (!isGameShown)

        {

            // With timeScale 0, Time.deltaTime is 0, so the countdown, timers and GameProcess stop
            // advancing.
            Time.timeScale = 0;

        }

        else

        {

            Time.timeScale = 1;

        }

    }

    private void OnDynamicLink(object sender, System.EventArgs args)
    {
        var e = args as ReceivedDynamicLinkEventArgs;
        Debug.LogFormat("Received dynamic link {0}",
          e.ReceivedDynamicLink.Url.OriginalString);
    }

    public void PreLoadSounds()
    {
        GenericSingletonClass<InGameSoundManager>.Instance.Init();

        /** BGM List */
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_TITLE);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_1);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_2);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_3);
        GenericSingletonClass<InGameSoundManager>.Instance.PreLoad(ConstentRes.BGM_GameOver);

        /** SFX List*/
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

    public GameObject getRootObject()
    {
        return myRootObj;
    }
    public GameObject getBGLayer()
    {
        return myBGLayerObj;
    }

    public GameObject getFrontLayer()
    {
        return myFrontLayerObj;
    }


    /// <summary>
    /// Arms the tutorial at TUT_START with a zero timer; TutProcess only runs once myGameStatus is
    /// GAME.
    /// </summary>
    public void TutorialMode(bool isTitle)
    {
        myIsTutorialMode = true;
        myTutorialStep = ConstentRes.TUT_START;
        myTutorialTimer = 0;
        myTutOnTitle = isTitle;
    }
    private void Start()
    {
        // Skips Init when getInstance has already initialised this object, so Init runs once for
        // the scene's Game.
        if (_instance != this) Init();
    }

    /// <summary>
    /// On Application Pause
    /// </summary>
    /// <param name="pauseStatus"></param>
    private void OnApplicationPause(bool pauseStatus)
    {
        //Show interstitial whenever the app gain focus.
        if (!pauseStatus)
        {
            GenericSingletonClass<AdsManager>.Instance.showInterstitial();
            // On resume during a run, if no tutorial, game-over or continue overlay is up, the
            // character is alive and tutorial mode is off, the game stays paused and the countdown
            // restarts, so play resumes after TIME_START seconds.
            if (myGameStatus == ConstentRes.UI_STATUS_GAME)
            {
                if (!UIManager.getInstance().isTutorialShowing())
                {
                    if (!UIManager.getInstance().isGameOverDisplay()
                        && !UIManager.getInstance().isContinueShow()
                    && !Chararacter.getInstance().myIsDie && !myIsTutorialMode)
                    {
                        PauseGame(true);
                        ShowStartUpCount();

                    }
                    else
                    {
                        // A game-over or continue overlay, a dead character or tutorial mode is
                        // active, so the game is unpaused instead of counting down.
                        PauseGame(false);
                    }
                }
            }
        }
        else
        {
            if (myGameStatus == ConstentRes.UI_STATUS_GAME)
            {
                // Leaving the app mid-run pauses the character, the coins and all tweens.
                PauseGame(true);
            }
        }

    }


    void Update()
    {
        float deltaTime = Time.deltaTime;
        if (CamControl.getInstance() != null)
        {
            CamControl.getInstance().Process(deltaTime);
        }

        if (getInstance().myGameStatus == ConstentRes.UI_STATUS_TITLE)
        {
            TowerManager.getInstance().Process(deltaTime);
        }

        if (myIsTutorialMode && myGameStatus == ConstentRes.UI_STATUS_GAME)
        {
            TutProcess(deltaTime);
        }


        // The countdown ticks only while the UI background is off; at 60 fps a TIME_START of 3
        // takes about 180 frames, after which the panel hides, the status becomes GAME and the
        // game unpauses.
        if (myGameStartCount > 0 && !(UIManager.getInstance().isBGON()))
        {
            myGameStartCount -= deltaTime;
            if (myGameStartCount <= 0)
            {
                UIManager.getInstance().ShowStartUpPanel(false);
                myGameStatus = ConstentRes.UI_STATUS_GAME;
                PauseGame(false);
            }
        }
        else if (myGameStartCount <= 0 && !myIsPause)
        {
            if (UIManager.getInstance() != null && !(UIManager.getInstance().isBGON()))
            {
                /** Game Process */
                if (myGameStatus == ConstentRes.UI_STATUS_GAME)
                {
                    GameProcess(deltaTime);
                }
            }
            // Runs after the countdown whenever the game is unpaused, whatever myGameStatus is.
            myGameTimer += deltaTime;
        }

        if (!myIsPause)
        {
            // The stage advances whenever the game is unpaused, on the title screen as well as in
            // play; UIManager below runs every frame, even while paused.
            StageManager.getInstance().Process(deltaTime);
        }
        UIManager.getInstance().Process(deltaTime);
    }

    private void GameProcess(float dt)
    {
        if (myIsPause)
        {
            return;
        }

        // In tutorial mode, input and world updates halt at TUT_START and from TUT_LEVELUP on; the
        // steps between allow play.
        if (myTutorialStep == ConstentRes.TUT_START
            || myTutorialStep >= ConstentRes.TUT_LEVELUP)
        {
            if (myIsTutorialMode)
            {
                return;
            }
        }

        // Taps within notiSize pixels of the top edge are ignored, e.g. 165 pixels on a
        // 1080-pixel-wide screen.
        float notiSize = Screen.width / 6.5454545f;
        // Left arrow or a tap on the left half; during TUT_BROKE_PLATFORM only left taps are
        // blocked, and the arrow key still acts.
        if (Input.GetKeyDown(KeyCode.LeftArrow)
            || (Input.GetMouseButtonDown(0)
            && Input.mousePosition.x <= Screen.width / 2
            && (Input.mousePosition.y < Screen.height - notiSize && myTutorialStep != ConstentRes.TUT_BROKE_PLATFORM)))
        {
            // In Jalrito mode a left tap moves toward the safe side of the next level. A right tap
            // kills the character.
            if (getInstance().myIsJalritoMode)
            {
                int dir = StageManager.getInstance().getSafeDir(Chararacter.getInstance().getMyLevel() + 1);
                if( dir <= 0 )
                {
                    // dir 가 0 왼쪽과 같다. 
                    Chararacter.getInstance().LeftAction();

                }
                else
                {
                    Chararacter.getInstance().RightAction();
                }
            }
            else
            { Chararacter.getInstance().LeftAction(); }


        }
        else if (Input.GetKeyDown(KeyCode.RightArrow) || (Input.GetMouseButtonDown(0) && Input.mousePosition.x > Screen.width / 2 && Input.mousePosition.y < Screen.height - notiSize))
        {
            if (getInstance().myIsJalritoMode)
            {
                /** Jalrito Mode : Die */
                Chararacter.getInstance().Die();
            }
            else
            {
                Chararacter.getInstance().RightAction();
            }
        }

        // Within this class these updates run only through GameProcess, so they stop on the title
        // screen, during the countdown and while paused.
        Chararacter.getInstance().Process(dt);
        DropObstacleManager.getInstance().Process(dt);

        // Clouds stop updating once the character reaches level 380.
        if (Chararacter.getInstance().getMyLevel() < 380)
        {
            CloudManager.getinstance().Process(dt);
        }
        
        BgManager.getInstance().Process(dt);

        if (myCloudClass != null)
        {
            myCloudClass.Process(dt);
        }

    }


    public void TutProcess(float dt)
    {
        if (myTutorialStep == ConstentRes.TUT_START)
        {
            // TUT_START waits one second, shows tutorial popup 0 and moves to TUT_POPUP_1.
            if (myTutorialTimer < 1)
            {
                myTutorialTimer += dt;
                if (myTutorialTimer >= 1)
                {
                    UIManager.getInstance().ShowTutorialWithIndex(0);
                    myTutorialStep = ConstentRes.TUT_POPUP_1;
                    // Presetting 1.5 means the TUT_POPUP_1_END branch, which counts to 2, reaches
                    // its first pointer after half a second unless the timer changes in between.
                    myTutorialTimer = 1.5f;
                }
            }
        }
        else if (myTutorialStep == ConstentRes.TUT_POPUP_1_END)
        {
            // Shows the pointer every two seconds on alternating sides: after each show the timer
            // drops to 0 and counts back up.
            if (myTutorialTimer < 2)
            {
                myTutorialTimer += dt;
                if (myTutorialTimer >= 2)
                {
                    // Screen height in units of the reference width; the pointer's y is half of it
                    // below zero plus 600.
                    float myHeight = Screen.height / (Screen.width / Util.myReferenceWidth);
                    myTutDir = myTutDir * (-1);
                    UIManager.getInstance().ShowTutPointer(true, new Vector3(-300 * myTutDir, -(myHeight) / 2 + 600, 400));
                    myTutorialTimer = 0;
                }
            }
        }
    }

    /// <summary>
    /// Starts a new run: it clears the run flags, puts the character at the start level, clears
    /// obstacles and coins, and picks one of three tracks at random. myGameStartCount is zeroed and
    /// the status set to GAME, so play begins without a countdown unless ShowStartUpCount follows.
    /// </summary>
    public void Reset()
    {
        UnityEngine.Debug.Log("Reset 0");
        myIsGameOver = false;
        myIsReward = false;
        myIsContinued = false;

        /** Initialize Title UI */
        UIManager.getInstance().setInGameUIEnable(true);

        /** Set for Difficulty */
        int levelIdx = myIsTutorialMode ? 0 : ConstentRes.LEVEL_BOOST_EACH * myBoostLevel;

        // Reparents the character to the root first, undoing ContinueGame's parenting to a level
        // block.
        Chararacter.getInstance().transform.parent = getRootObject().transform;
        // levelIdx is 0 in tutorial mode and otherwise 10 per boost level, e.g. boost level 2
        // starts at 20; myHighestLevel starts there too, so reward steps count from that level.
        SetToLevel(levelIdx);
        myHighestLevel = levelIdx;
        myGameTimer = 0;
        myExtraCoin = 0;
        UIManager.getInstance().HideGameOver();
        myGameStatus = ConstentRes.UI_STATUS_GAME;
        DropObstacleManager.getInstance().ClearAllObs();
        myGameStartCount = 0;

        UIManager.getInstance().SetUIBgOpenCallBack(null);


        UIManager.getInstance().ShowGameUI(true);

        /** Reset Coin Manager */
        CoinManager.getInstance().Reset();

        /** Reset Cloud */
        myCloudClass.Reset();

        // Integer Range excludes its maximum, giving 0, 1 or 2 with equal odds.
        int bgPicker = UnityEngine.Random.Range(0, 3);

        if (bgPicker == 0)
        {
            GenericSingletonClass<InGameSoundManager>.Instance.PlayBGM(ConstentRes.BGM_1, true);
        }
        else if (bgPicker == 1)
        {
            GenericSingletonClass<InGameSoundManager>.Instance.PlayBGM(ConstentRes.BGM_2, true);
        }
        else if (bgPicker == 2)
        {
            GenericSingletonClass<InGameSoundManager>.Instance.PlayBGM(ConstentRes.BGM_3, true);
        }
    }

    /// <summary>
    /// Level 0 places the character at a fixed start point; any other level marks level+1 safe and
    /// resets the character there with a random dir, already finished climbing. Tower and camera
    /// are reset after the character is reactivated.
    /// </summary>
    public void SetToLevel(int level)
    {

        /** Reset Tower Manager */
        StageManager.getInstance().Reset(level);
        if (level == 0)
        {
            Chararacter.getInstance().gameObject.transform.localPosition = new Vector3(560, 300, -5);
            Chararacter.getInstance().Reset(0, 0);

        }
        else
        {
            StageManager.getInstance().ChangeSafeLevel(level + 1);
            int dir = -1;
            // Range(0,100) gives 0–99, and 51–99 exceed 50, so dir is 1 with 49% odds and -1 with
            // 51%.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                dir = 1;
            }
            Chararacter.getInstance().Reset(level + 1, dir);
            Chararacter.getInstance().ClimbActionEnd();
        }

        Chararacter.getInstance().gameObject.SetActive(true);

        /** BG -> Stars Reset  */
        TowerManager.getInstance().Reset(level);

        /** Camera Home Positon */
        CamControl.getInstance().Reset(level);
    }

    private void StartGameEvent()
    {
        ShowStartUpCount();
    }

    public void ShowStartUpCount()
    {
        myGameStartCount = ConstentRes.TIME_START;
        UIManager.getInstance().ShowStartUpPanel(true);
        UIManager.getInstance().ShowGameUI(true);
    }

    /// <summary>
    /// ShowGameOverUI is registered as the UI background close callback before the close starts, so
    /// the game-over screen follows it.
    /// </summary>
    public void GameOver()
    {
        myIsGameOver = true;

        //Show UI at First
        UIManager.getInstance().SetUIBgCloseCallBack(ShowGameOverUI);
        UIManager.getInstance().UIBgClose();
        UIManager.getInstance().ShowGameUI(false);
    }

    private void ShowGameOverUI()
    {
        // 보상 골드 설정
        int reward = myHighestLevel / ConstentRes.STEP_COIN;

        myReward = 0;

        // Every 20 steps raise the pay per step by one: steps 1–19 pay 1 and 20–39 pay 2, so level
        // 250 gives 25 steps and 19 + 6×2 = 31.
        for (int i = 1; i <= reward; i++)
        {
            int index = (i / 20) + 1;
            myReward += index;
        }

        // At coin level 2, 31 × 1.1 = 34.1 truncates to 34; myExtraCoin is then added before the
        // video multiplier.
        myReward = (int)(myReward * (1 + ConstentRes.LEVEL_COIN_EACH * getInstance().myCoinLevel)) + myExtraCoin;
        myReward = myReward * myMovieRewardRate;
        // Reset to 1, so a video multiplier applies to one payout only.
        myMovieRewardRate = 1;
        // Guarantees at least one coin, e.g. for a run ending below level 10 with no extra coins.
        myReward = Mathf.Max(1, myReward);
        AddCoin(myReward);
        SaveGame();

        myDisplayReward = myReward;

        UIManager.getInstance().ShowGameOver(myHighestLevel, myDisplayReward);
        FirebaseAnalytics.LogEvent("HIGHEST_LEVEL", "LEVEL", myHighestLevel);
    }


    /// <summary>
    /// Credits myReward again on top of the payout from ShowGameOverUI and shows rate × myReward;
    /// with rate 2 and myReward 34, 68 is shown and 68 has been credited in total.
    /// </summary>
    public void UpdateReward(float rate)
    {
        myIsReward = true;

        myDisplayReward = (int)(rate * myReward);
        AddCoin(myReward);
        SaveGame();
        UIManager.getInstance().UpdateRewardUI(myHighestLevel, myDisplayReward);
    }

    /// <summary>
    /// Credits myReward once more and zeroes it, so repeated calls add nothing.
    /// </summary>
    public void AddRewardCoin()
    {
        AddCoin(myReward);
        SaveGame();
        myReward = 0;

    }

    public void UpdateLevel(int level)
    {
        if (level > myHighestLevel)
        {
            myHighestLevel = level;
        }
    }


    public void AddCoin(int coin)
    {
        myCoin += coin;
    }

    public void UseCoin(int coin)
    {
        myCoin -= coin;


    }
    /// <summary>
    /// Passes the flag to the character and coin manager and pauses or resumes every LeanTween
    /// tween.
    /// </summary>
    public void PauseGame(bool pause)
    {
        myIsPause = pause;
        Chararacter.getInstance().setPause(myIsPause);
        CoinManager.getInstance().setPause(myIsPause);

        if (pause)
        {
            LeanTween.pauseAll();
        }
        else
        {
            LeanTween.resumeAll();
        }
    }


    public void LoadGame()
    {
        // The save is keyed by the type name SaveData; null means no save was loaded.
        SaveData pSaveData = SaveDataManager.LoadEncryptData<SaveData>(typeof(SaveData).Name);

        // With the money cheat on, coins start at 1000 regardless of the save, though the levels
        // are still loaded.
        if (ConstentRes.CHEAT_MONEY_ENABLE)
        {
            myCoin = 1000;
        }
        else if (pSaveData == null)
        {
            myCoin = 0;
        }
        else
        {
            myCoin = pSaveData.myCoin;
        }

        if (pSaveData != null)
        {
            myRecordLevel = pSaveData.myHighestLevel;
            // The run's best level always starts at 0; the stored best goes to myRecordLevel.
            myHighestLevel = 0;
            myCoinLevel = pSaveData.myCoinLevel;
            myBoostLevel = pSaveData.myBoostLevel;
            myTimeLevel = pSaveData.myTimeLevel;
            myDropRateLevel = pSaveData.myDropLevel;
            myRateUsCounter = pSaveData.myRateUsCount;
            myIsTutorialPlayed = pSaveData.myTutorial;
        }
        else
        {
            myRecordLevel = 0;
            myHighestLevel = 0;
            myCoinLevel = 0;
            myBoostLevel = 0;
            myTimeLevel = 0;
            myDropRateLevel = 0;
            myRateUsCounter = 0;
            myIsTutorialPlayed = false;
        }
    }

    public void SaveGame()
    {

        SaveData pSaveData = new SaveData();
        pSaveData.myCoin = myCoin;
        // Folds the run's best into the record first, so within this class a save never lowers the
        // stored best level.
        if (myHighestLevel > myRecordLevel)
        {
            myRecordLevel = myHighestLevel;
        }
        pSaveData.myHighestLevel = myRecordLevel;
        pSaveData.myTimeLevel = myTimeLevel;
        pSaveData.myCoinLevel = myCoinLevel;
        pSaveData.myBoostLevel = myBoostLevel;
        pSaveData.myDropLevel = myDropRateLevel;
        pSaveData.myRateUsCount = myRateUsCounter;
        pSaveData.myTutorial = myIsTutorialPlayed;
        // Each call writes the whole state, so coins, upgrade levels and counters are saved
        // together.
        SaveDataManager.SaveEncryptData(pSaveData);
    }

    /** Function for Continue */
    public void ContinueGame()
    {
        FirebaseAnalytics.LogEvent("VIDEO_PLAY_COUNT");
        UIManager.getInstance().HideContinuePopUpNow();
        UIManager.getInstance().HideGameOver();
        myGameStatus = ConstentRes.UI_STATUS_GAME;
        myIsContinued = true;

        /** Initialize Title UI */
        UIManager.getInstance().setInGameUIEnable(true);

        // Makes levels myHighestLevel to myHighestLevel+3 safe, e.g. 57, 58, 59 and 60, before
        // placing the character on level myHighestLevel.
        StageManager.getInstance().mySafeLevel = myHighestLevel;
        for (int i = 0; i < 4; i++)
        {
            StageManager.getInstance().ChangeSafeLevel(myHighestLevel + i);
        }
        Chararacter.getInstance().Reset(myHighestLevel, -1);

        Chararacter.getInstance().gameObject.SetActive(true);

        GameObject goTarget1 = StageManager.getInstance().getLevelBlock(myHighestLevel, -1);
        // The character is parented to the block at (myHighestLevel, -1) and set 159 units up,
        // half of CHAR_HEIGHT 298 plus 10; Reset later reparents it to the root.
        Chararacter.getInstance().gameObject.transform.parent = goTarget1.transform;
        Chararacter.getInstance().transform.localPosition = new Vector3(-120,ConstentRes.CHAR_HEIGHT / 2 + 10,- 5);
        myIsGameOver = false;
        // Play resumes only after the start countdown.
        ShowStartUpCount();
    }

    public void StartCloud()
    {
        // Returns early when the cloud object is already active, so only the first call activates
        // it.
        if (myCloudClass.gameObject.activeSelf)
        {
            return;
        }
        myCloudClass.gameObject.SetActive(true);

    }


    public void ShowIntertitial()
    {
        // Calls made while an ad is showing or in tutorial mode don't count; every third counted
        // call shows an interstitial.
        if (GenericSingletonClass<AdsManager>.Instance.getMyIsAdsShowing())
        {
            return;
        }

        if (myIsTutorialMode)
        {
            return;
        }

        myAdsCount++;

        if (myAdsCount >= ConstentRes.NUM_INTERTITIAL)
        {
            myAdsCount = 0;
            GenericSingletonClass<AdsManager>.Instance.showInterstitial();
        }
    }

    /** Reset Cloud Event */
    public void ResetCloud()
    {
        myCloudClass.Reset();
    }

    /// <summary>
    /// Counts calls up to 5, saving each time, and returns true only on the fifth; later calls
    /// return false without saving.
    /// </summary>
    public bool isRateShow()
    {
        if (myRateUsCounter < 5)
        {
            myRateUsCounter++;
            SaveGame();
            if (myRateUsCounter >= 5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Set by Init and read through getInstance.
    /// </summary>
    public static Game _instance = null;
}

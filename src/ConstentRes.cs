/*
 * Static tuning values and lookup keys read across the game: status codes, tutorial step numbers,
 * upgrade rates and cost tables, key strings, and sound asset keys. The fields are public static
 * and not readonly, and Game writes at least one of them, CHAR_HEIGHT, at startup, so values can
 * change at runtime.
 */
using UnityEngine;
using UnityEngine.UI;


public class ConstentRes : MonoBehaviour
{
    

    /// <summary>
    /// Parameterless void callback type; methods such as Game.Reset and Game.ShowStartUpCount match
    /// its signature.
    /// </summary>
    public delegate void MyCallBack();



    public static string APP_ID = "YOUR_APP_ID";
    public static int STATUS_SAFE = 0;
    public static int STATUS_FALL = 1;
    public static int STATUS_RETURN = 2;
    public static int STATUS_DIE = 3;
    public static int STATUS_STUN = 4;

    /// <summary>
    /// Game.ShowStartUpCount loads this into myGameStartCount, and Game.Update subtracts frame time
    /// until it reaches zero, so play resumes about three seconds later.
    /// </summary>
    public static int TIME_START = 3;

    public static int NUM_REDUCE = 70;

    public static float ITEM_DROP_TIME = 5;

    public static float BASE_TOWER_HEIGHT = 570;

    public static float BASE_CHAR_HEIGHT = 350;

    public static float STAR_START_HEIGHT = 94520;


    public static int UI_BG_CLOSED = 0;
    public static int UI_BG_OPEN = 1;
    public static int UI_BG_OPENED = 2;
    public static int UI_BG_CLOSE = 3;

    public static float CAM_SCROLL_SPEED = 1000;
    /// <summary>
    /// Starts at 0 and is set to 298 by Game.Init; Game.ContinueGame places the character at half
    /// of it plus 10, which is 159.
    /// </summary>
    public static float CHAR_HEIGHT = 0;

    public static float MOVIE_REWARD = 2.0f;
    public static int LEVEL_CHANGE = 200;
    public static int LEVEL_1 = 0;
    /// <summary>
    /// Static initialisers run in declaration order, so LEVEL_CHANGE must stay above these lines.
    /// With it at 200, LEVEL_2 is 200 and LEVEL_3 is 400.
    /// </summary>
    public static int LEVEL_2 = LEVEL_CHANGE ;
    public static int LEVEL_3 = LEVEL_CHANGE * 2;

    /// <summary>
    /// Values stored in Game.myGameStatus; Game.Update processes the tower only at TITLE and runs
    /// gameplay only at GAME.
    /// </summary>
    public static int UI_STATUS_TITLE = 0;
    public static int UI_STATUS_GAMEOVER = 1;
    public static int UI_STATUS_OPTION = 2;
    public static int UI_STATUS_GAME = 3;
    public static float[] LIST_TIME_STEP = new float[] { 1.4f, 1.1f, 0.8f, 0.5f, 0.3f };

    public static int[] LIST_DIFF_LEVEL = new int[] { 0, 70, 120, 160, 300 };

    public static int OBS_LEVEL = 30;

    /// <summary>
    /// Game.ShowGameOverUI divides the highest level by this to get reward steps, so level 250
    /// gives 25 steps.
    /// </summary>
    public static int STEP_COIN = 10;

    public static string SHARE_URL = "https://game-share.example/link";

    public static string SHARE_KEY = "SHARE_URL";

    public static float LEVEL_TIME_EACH = 0.03f;

    public static int LEVEL_TIME_CAP = 10;

    /// <summary>
    /// Coin upgrade bonus on the game-over reward: the payout is multiplied by 1 + 0.05 × coin
    /// level, e.g. ×1.2 at coin level 4.
    /// </summary>
    public static float LEVEL_COIN_EACH = 0.05f;

    public static int LEVEL_COIN_CAP = 10;


    /// <summary>
    /// Game.Reset starts a non-tutorial run at this many levels per boost level, e.g. boost level 3
    /// starts at level 30.
    /// </summary>
    public static int LEVEL_BOOST_EACH = 10;

    public static int LEVEL_BOOST_CAP = 10;

    public static int LEVEL_DROP_EACH = 3;

    public static int LEVEL_DROP_CAP = 10;

    public static int LEVEL_DROP_INIT_VAL = 10;

    public static int SKILL_ALL = -1;

    public static int SKILL_TIME = 1;

    public static int SKILL_COIN = 2;

    public static int SKILL_BOOST = 3;

    public static int SKILL_DROP = 4;


    /// <summary>
    /// Each cost table has ten entries, the same count as the LEVEL_*_CAP values of 10.
    /// </summary>
    public static int[] COST_TIME = new int[] { 50, 150, 375, 775, 1400, 2300, 3525, 5125, 7150, 9650 };

    public static int[] COST_COIN = new int[] { 50, 150, 375, 775, 1400, 2300, 3525, 5125, 7150, 9650 };

    public static int[] COST_BOOST= new int[] { 50, 150, 375, 775, 1400, 2300, 3525, 5125, 7150, 9650 };

    public static int[] COST_DROP = new int[] { 50, 150, 375, 775, 1400, 2300, 3525, 5125, 7150, 9650 };


    public static bool CHEAT_MONEY_ENABLE = false;
    public static bool CHEAT_LEVEL = true;

    #region KeyString
    /// <summary>
    /// Each key string equals the name of the field it goes with.
    /// </summary>
    public static string KEY_LEVEL_TIME_EACH = "LEVEL_TIME_EACH";

    public static string KEY_LEVEL_COIN_EACH = "LEVEL_COIN_EACH";

    public static string KEY_LEVEL_BOOST_EACH = "LEVEL_BOOST_EACH";

    public static string KEY_COST_TIME = "COST_TIME";

    public static string KEY_COST_COIN = "COST_COIN";

    public static string KEY_COST_BOOST = "COST_BOOST";


    public static string KEY_COST_DROP = "COST_DROP";

    public static string KEY_LIST_TIME_STEP = "LIST_TIME_STEP";

    public static string KEY_LIST_DIFF_LEVEL = "LIST_DIFF_LEVEL";

    public static string KEY_STEP_COIN = "STEP_COIN";

    #endregion


    /// <summary>
    /// Game.ShowIntertitial shows an interstitial on every third counted call and then zeroes its
    /// counter.
    /// </summary>
    public static int NUM_INTERTITIAL = 3;

    /** Heyzap Keys : DEVELOP */
    public static string KEY_HEYZAP = "YOUR_HEYZAP_KEY";





    /// <summary>
    /// Step numbers held in Game.myTutorialStep; keep them ascending, since Game.GameProcess tests
    /// myTutorialStep &gt;= TUT_LEVELUP to halt play in tutorial mode.
    /// </summary>
    public static int TUT_START = 0;

    public static int TUT_POPUP_1 = 1;

    public static int TUT_POPUP_1_END = 2;

    public static int TUT_BROKE_PLATFORM = 3;

    public static int TUT_BROKE_PLATFORM_END = 4;

    public static int TUT_BLOCK = 5;

    public static int TUT_BLOCK_END = 6;

    public static int TUT_GAMEOVER = 7;

    public static int TUT_GAMEOVER_END = 8;

    public static int TUT_LEVELUP = 9;

    public static int TUT_LEVELUP_END = 10;

    public static int TUT_END = 11;


    #region InGameSoundKey

    /// <summary>
    /// Music keys handed to InGameSoundManager by Game for preloading and for PlayBGM.
    /// </summary>
    public static string BGM_TITLE = "bgm_Title";

    public static string BGM_1 = "bgm_1";

    public static string BGM_2 = "bgm_2";

    public static string BGM_3 = "bgm_3";

    public static string BGM_GameOver = "bgm_GameOver";


    #endregion



    #region InGameSoundKey
    /// <summary>
    /// Effect sound keys; Game.PreLoadSounds preloads the first eleven declared here, from SFX_BTN
    /// to SFX_TITLEBTN.
    /// </summary>
    public static string SFX_BTN = "sfx_btn";

    public static string SFX_CLOUD = "sfx_Cloud";

    public static string SFX_CD = "sfx_countDown";

    public static string SFX_CDE = "sfx_countDownEnd";

    public static string SFX_HIT = "sfx_hit";

    public static string SFX_JUMP = "sfx_jump";

    public static string SFX_GO = "sfx_LetGo";

    public static string SFX_LOOT = "sfx_loot";

    public static string SFX_SKILLUP = "sfx_skillUp";

    public static string SFX_WARN = "sfx_warning";

    public static string SFX_TITLEBTN = "sfx_btnTitle";

    public static string SFX_DIE = "sfx_chickDie";

    public static string SFX_DROP = "sfx_dropCrush";

    public static string SFX_KISS = "sfx_kiss";

    public static string SFX_MISSLE = "sfx_missle";

    public static string SFX_ROCKHIT1 = "sfx_rockHit1";

    public static string SFX_ROCKHIT2 = "sfx_rockHit2";

    public static string SFX_ROCKHIT3 = "sfx_rockHit3";

    public static string SFX_KILLFALL = "sfx_kissfall";

    #endregion
}

/*
 * Game-over panel. UpdateData sets the highest-level label and starts a coin count-up, Show picks
 * a language-specific title sprite and tutorial prompts, and Process animates the coin label each
 * frame. When the count-up ends, Process requests an interstitial. The movie button is shown only
 * when a video is available, myIsReward is false and tutorial mode is off.
 */
using UnityEngine;
/// <summary>
/// Ui game over.
/// </summary>
public class UIGameOver : MonoBehaviour {


    [SerializeField]
    private UILabel myHighestScoreLabel;
    [SerializeField]
    private UILabel myCoinGetLabel;
    [SerializeField]
    private GameObject myBtnMovie;
    [SerializeField]
    private UISprite myTitleSprite;
    [SerializeField]
    private GameObject myTutCirlce;
    
    /// <summary>
    /// The count-up runs from myStartScore to myFinalScore, and myDisplayScore holds the value
    /// currently shown.
    /// </summary>
    private int myFinalScore;
	private int myDisplayScore;
	private int myStartScore;
	
	/// <summary>
	/// Count-up progress; it runs from 0 to just past 1, and Process stops once it is above 1.
	/// </summary>
	private float myTimer;

	void Start () {
	   
	}


    public void UpdateData(int level, int coin)
    {

        myHighestScoreLabel.text = "" + level;
        myTimer = 0;
        // The count-up starts from the value last shown, so a second call counts on from the
        // previous total rather than from zero.
        myStartScore = myDisplayScore;
        myFinalScore = coin;
        UpdateMovieStatus();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        myTimer = 0;
        if (GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("jap") == 0)
        {
            myTitleSprite.spriteName = "GAME OVER_JP";
        }
        else if (GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("hant") == 0)
        {
            myTitleSprite.spriteName = "GAME OVER_TC";
        }
        else
        { myTitleSprite.spriteName = "GAME OVER"; }
        UpdateMovieStatus();
        // The tutorial circle and the tutorial talk prompt appear only in tutorial mode.
        myTutCirlce.SetActive(Game.getInstance().myIsTutorialMode);
        if( Game.getInstance().myIsTutorialMode)
        {
            UIManager.getInstance().SetTutorialTalkKey("txt_tut04a");
            UIManager.getInstance().ShowTutorialTalk(true);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false); 
    }

    public void UpdateMovieStatus()
    {
        
        bool available = GenericSingletonClass<AdsManager>.Instance.isVideoAvailable();
        if (Game.getInstance().myIsReward || !available||Game.getInstance().myIsTutorialMode)
        {
            myBtnMovie.SetActive(false);
        }
        else
        {
            myBtnMovie.SetActive(true);
        }
    }

	
	public void Process(float dt){
        // While the game is paused, the count-up freezes.
        if (Game.getInstance().myIsPause) return;
        if (myTimer <= 1)
		{
			// The timer advances by three times dt, so the count-up lasts about a third of a
			// second. For example, a start of 0, a final of 90 and a timer of 0.5 show 45.
			myTimer+=dt*3f;
			// Mathf.Lerp clamps its factor to 1, so the last step lands exactly on myFinalScore.
			myDisplayScore = (int)Mathf.Lerp(myStartScore, myFinalScore, myTimer);
			myCoinGetLabel.text = myDisplayScore +"";
            // This runs once: the first frame the timer passes 1 shows the interstitial, and the
            // outer check then stops all further updates.
            if (myTimer > 1f) {
                Game.getInstance().ShowIntertitial();
            }
		}
	}

    public void ShowTutCircle(bool flag)
    {
        myTutCirlce.SetActive(flag);
    }
}

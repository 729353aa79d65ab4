/*
 * Title screen. Show fades the white layer out, closes the background, plays TitleShow and applies
 * the language. Hide reverses each step. The Animator is fetched in Start, so Show and Hide need
 * Start to have run. CallBackEvent runs the callback stored by setCallBack, and Process does
 * nothing.
 */
using UnityEngine;

public class UITitle : MonoBehaviour {
	Animator myAnime;
	ConstentRes.MyCallBack myCallBack;

	[SerializeField] UISprite myTapSprite;
	[SerializeField] UIButton myTapButton;
	[SerializeField] GameObject myLogo_TC;
	[SerializeField] GameObject myLogo_EN;
	[SerializeField] GameObject myLogo_JP;
	[SerializeField] GameObject myMist;

	private bool myIsShow;
 
	void Start () {
		myAnime = GetComponent<Animator>();
	}
	
	public void Show()
	{
		UIManager.getInstance().FadeOutWhite();
		UIManager.getInstance().UIBgClose();
		myAnime.Play("TitleShow", 0);
		UpdateLanguge();
		myIsShow = true;
	}

	public void UpdateLanguge()
	{
		// All three logos are hidden first, then the one for the current language is shown. Its
		// Spine animation is cleared and replayed once on track 0.
		myLogo_JP.SetActive(false);
		myLogo_TC.SetActive(false);
		myLogo_EN.SetActive(false);

		if(GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("jap") == 0)
		{
			myTapButton.normalSprite = "start_btn_JP";
			myLogo_JP.SetActive(true);
			myLogo_JP.GetComponent<Spine.Unity.SkeletonAnimation>().state.ClearTracks();
			myLogo_JP.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "ani", false);
		} else if(GenericSingletonClass<LanguageManager>.Instance.mySelectedLang.CompareTo("hant") == 0)
		{
			myTapButton.normalSprite = "start_btn_TC";
			myLogo_TC.SetActive(true);
			myLogo_TC.GetComponent<Spine.Unity.SkeletonAnimation>().state.ClearTracks();
			myLogo_TC.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "ani", false);
		} else {
			myTapButton.normalSprite = "start_btn";
			myLogo_EN.SetActive(true);
			myLogo_EN.GetComponent<Spine.Unity.SkeletonAnimation>().state.ClearTracks();
			myLogo_EN.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "ani", false);
		}
	}

	public void Hide()
	{
		myIsShow = false;
		UIManager.getInstance().FadeInWhite();
		UIManager.getInstance().UIBgOpen();
		myAnime.Play("TitleClose", 0);
	}

    public void setCallBack(ConstentRes.MyCallBack callBack)
    {
        myCallBack = callBack;
    }

    void CallBackEvent()
    {
        myCallBack();
    }

	public void Process(float dt)
	{
	}

	public bool isShowing()
	{
		return myIsShow;
	}
}

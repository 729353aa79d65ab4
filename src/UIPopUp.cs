/*
 * Base animated popup whose OK and cancel buttons hold their handlers in BtnPopUpCallBack
 * components. Show and hide methods set myIsShowing and play animator clips. OpenEvent and
 * CloseEvent update the flags and fire optional callbacks set through setOpenEvent and
 * setCloseEvent. UITutorial extends it.
 */
using UnityEngine;

public class UIPopUp : MonoBehaviour {
	Animator myAnime;
	[SerializeField] BtnPopUpCallBack myOKCallBackClass;
	[SerializeField] BtnPopUpCallBack myCancelCallBackClass;
	[SerializeField] UILabel myTitle;
	[SerializeField] UILabel myContent;

	ConstentRes.MyCallBack myOpenCallBack;
	ConstentRes.MyCallBack myCloseCallBack;

	public bool myIsShowing;
	bool myIsButtonEnable;

	public virtual void Init()
	{
		myAnime = gameObject.GetComponent<Animator>();
		// By default OK starts a rewarded video, and setOpenCallBack replaces that.
		myOKCallBackClass.setCallBack(ShowVideo);
		if( myCancelCallBackClass != null)
		{
			myCancelCallBackClass.setCallBack(CancelCallBack);
		}
	}

	public void UpdateContent(string title, string content)
	{
		if(myTitle != null){
			myTitle.text = title;
		}
		if(myContent != null)
		{
			myContent.text = content;
		}
	}

	public void CancelCallBack()
	{
		// Cancel is ignored while a video is playing. Otherwise GameOver is armed to run when
		// CloseEvent fires.
		if(GenericSingletonClass<AdsManager>.Instance.isVideoShowing())
		{ return; }
		setCloseEvent(Game.getInstance().GameOver);
		HidePopUp();
	}

	public virtual void ShowPopUp()
	{
		myIsShowing = true;
		gameObject.SetActive(true);
		myAnime.Play("UIPopUpClose");
	}

	public virtual void HidePopUpNow()
	{
		// Hides at once without animation and does nothing when the popup is not showing.
		if(!myIsShowing)
		{ return; }
		myIsShowing = false;
		myIsButtonEnable = false;
		gameObject.SetActive(false);
	}

	public virtual void HidePopUp()
	{
		if(!myIsShowing)
		{ return; }
		// myIsShowing stays true here. CloseEvent is what clears it.
		myIsButtonEnable = false;
		myAnime.Play("UIPopUpOpen");
	}

	/// <summary>
	/// Sets the OK button's handler, unlike setOpenEvent, which sets the callback OpenEvent fires.
	/// </summary>
	public void setOpenCallBack(ConstentRes.MyCallBack callBack)
	{
		myOKCallBackClass.setCallBack(callBack);
	}

	public void setCloseCallBack(ConstentRes.MyCallBack callBack)
	{
		myCancelCallBackClass.setCallBack(callBack);
	}

	public void setCloseEvent(ConstentRes.MyCallBack callBack)
	{
		myCloseCallBack = callBack;
	}

	public void setOpenEvent(ConstentRes.MyCallBack callBack)
	{
		myOpenCallBack = callBack;
	}

	// button event

	public virtual void OpenEvent()
	{
        myIsShowing = true;
		myIsButtonEnable = true;
		if(myOpenCallBack == null)
		{ return; }
		myOpenCallBack();
	}

	public virtual void CloseEvent()
	{
		myIsShowing = false;
		if(myCloseCallBack == null)
		{ return; }
		myCloseCallBack();
	}

	public void ShowVideo()
	{
		GenericSingletonClass<AdsManager>.Instance.showVideo();
	}


}

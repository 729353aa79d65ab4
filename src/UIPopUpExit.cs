/*
 * Exit prompt with the same layout as UIPopUp but standalone: OK quits the application, and cancel
 * hides unless a video is playing. ShowPopUp does not activate the GameObject, so UIManager does
 * that first. HidePopUp clears myIsShowing as soon as the hide clip starts.
 */
using UnityEngine;

public class UIPopUpExit : MonoBehaviour {
	Animator myAnime;
	[SerializeField] BtnPopUpCallBack myOKCallBackClass;
	[SerializeField] BtnPopUpCallBack myCancelCallBackClass;
	[SerializeField] UILabel myTitle;
	[SerializeField] UILabel myContent;

	ConstentRes.MyCallBack myOpenCallBack;
	ConstentRes.MyCallBack myCloseCallBack;

	public bool myIsShowing;
	bool myIsButtonEnable;

	public void Init()
	{
		myAnime = gameObject.GetComponent<Animator>();
		// Application.Quit has no effect in the editor.
		myOKCallBackClass.setCallBack( () => { Application.Quit(); } );
		myCancelCallBackClass.setCallBack(CancelCallBack);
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

	void CancelCallBack()
	{
		if(GenericSingletonClass<AdsManager>.Instance.isVideoShowing())
		{ return; }
		HidePopUp();
	}

	public void ShowPopUp()
	{
		myAnime.Play("UIPopUpClose");
		myIsShowing = true;
	}


	public void HidePopUp()
	{
		if(!myIsShowing)
		{ return; }
		myIsButtonEnable = false;
		myAnime.Play("UIPopUpOpen");
        myIsShowing = false;
	}

	public void setOpenCallBack(ConstentRes.MyCallBack callBack)
	{
		myOpenCallBack = callBack;
	}

	public void setCloseCallBack(ConstentRes.MyCallBack callBack)
	{
		myCloseCallBack = callBack;
	}

	// button event

	public void OpenEvent()
	{
		// The flags change only when a callback is set, and only after it has run.
		if(myOpenCallBack == null)
		{ return; }
		myOpenCallBack();
		myIsShowing = true;
		myIsButtonEnable = true;
	}

	public void CloseEvent()
	{
		if(myCloseCallBack == null)
		{ return; }
		myCloseCallBack();
		myIsShowing = false;
	}
}

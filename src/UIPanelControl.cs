/*
 * Plays the background panel's open or close clip and relays completion to optional callbacks.
 * SetStatus sets myIsBGON true. SetOpened clears it and runs the opened callback, and SetClosed
 * runs the closed callback. Init must run first to fetch the Animator.
 */
using UnityEngine;

public class UIPanelControl : MonoBehaviour {
	Animator myAnimator;
	public bool myIsBGON;
	ConstentRes.MyCallBack myCallBack;
	ConstentRes.MyCallBack myCloseCallBack;

	public void Init()
	{
		myAnimator = GetComponent<Animator>();
        myIsBGON = true;
	}

	public void SetStatus(int status)
	{
        myIsBGON = true;
		// Any status other than UI_BG_CLOSE plays the open clip.
		if(status == ConstentRes.UI_BG_CLOSE)
		{
			myAnimator.Play("UI_Close");
		} else {
			myAnimator.Play("UI_Open");
		}
	}

	public void SetOpened()
	{
		myIsBGON = false;
		// A null callback is skipped, so passing null clears it.
		if(myCallBack != null)
		{
			myCallBack();
		}
	}

    public void SetClosed()
    {
        if(myCloseCallBack != null)
        {
            myCloseCallBack();
        }
    }

    public void SetOpenedCallBack(ConstentRes.MyCallBack callBack)
    {
        myCallBack = callBack;
    }

	public void SetClosedCallBack(ConstentRes.MyCallBack callBack)
    {
        myCloseCallBack = callBack;
    }
}

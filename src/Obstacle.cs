/*
 * Base for block obstacles. Init caches the Animator that subclasses use, setKill is overridden
 * per type, and AnimationEndEvent fires a registered callback if one exists.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour 
{
	protected ConstentRes.MyCallBack myCallBack;
	protected Animator myAnimator;

	public void Init()
	{
		myAnimator = gameObject.GetComponent<Animator>();
	}

	public void setTargetColor(Color color)
	{
	}

	public void DestoryEvent()
	{
		Destroy(gameObject);
	}

	public virtual void setKill(int dir)
	{
	}

	public void SetAnimationEndCallBack(ConstentRes.MyCallBack callback)
	{
		myCallBack = callback;
	}

	protected void AnimationEndEvent()
	{
		if(myCallBack != null)
		{
			myCallBack();
		}
	}
}

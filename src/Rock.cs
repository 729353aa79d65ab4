/*
 * A falling rock that spins 720 degrees per second, counts down its lifetime and becomes safe once
 * it is below the camera view's top edge.
 */
using UnityEngine;

public class Rock : MonoBehaviour 
{
	protected float myTimer = ConstentRes.ITEM_DROP_TIME;

	public bool myIsSafe
	{
		set;
		get;
	}

	public int myDir
	{
		set;
		get;
	}

	public void SetupTimer()
	{
		myTimer = ConstentRes.ITEM_DROP_TIME;
		myIsSafe = false;
	}

	public void Process(float dt)
	{
		transform.localEulerAngles += new Vector3(0, 0, dt * 720f);
		myTimer -= dt;
		if(!myIsSafe)
		{
			// Safety latches: once set, only SetupTimer clears it.
			if(transform.localPosition.y < CamControl.getInstance().gameObject.transform.localPosition.y + (Util.myReferenecHieght / 2f))
			{
				myIsSafe = true;
			}
		}
	}

	public void SelfDestory()
	{
		GameObject.Destroy(gameObject);
	}

	public float getTimer()
	{
		return myTimer;
	}
}

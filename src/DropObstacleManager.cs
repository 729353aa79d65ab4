/*
 * Tracks falling rocks. AddDropObstacle resets each rock's timer and tags it as left or right of
 * screen centre. Process spins and ages the rocks each frame and destroys those whose timer ran
 * out. Queries report whether all rocks are safe or whether an unsafe one remains on a side. Init
 * must run before use.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropObstacleManager
{
	private List<Rock> mylst_Rock;

	private static DropObstacleManager _instance = null;

	public static DropObstacleManager getInstance()
	{
		return _instance;
	}

	public void Init()
	{
		_instance = this;
		mylst_Rock = new List<Rock>();
	}

	public void Process(float dt)
	{
		// Iterating backwards keeps removal of a finished rock from skipping the next one.
		for(int i=mylst_Rock.Count - 1;i>=0;i--)
		{
			Rock rock = mylst_Rock[i];
			rock.Process(dt);
			if(rock.getTimer() <= 0)
			{
				rock.SelfDestory();
				mylst_Rock.Remove(rock);
			}
		}
	}

	public void AddDropObstacle(GameObject obj)
	{
		Rock rock = obj.GetComponent<Rock>();
		if(rock != null)
		{
			rock.SetupTimer();
			mylst_Rock.Add(rock);

			// A rock exactly at the centre counts as left (-1).
			if(obj.transform.localPosition.x > Util.myReferenceWidth / 2f)
			{
				rock.myDir = 1;
			}
			else
			{
				rock.myDir = -1;
			}
		}
	}

	public int getDropCount()
	{
		return mylst_Rock.Count;
	}

	public bool isSafeNow()
	{
		foreach(Rock rock in mylst_Rock)
		{
			if(!rock.myIsSafe)
			{
				return false;
			}
		}
		return true;
	}

	public bool haveLeftDrop()
	{
		foreach(Rock rock in mylst_Rock)
		{
			if(!rock.myIsSafe && rock.myDir == -1)
			{
				return true;
			}
		}
		return false;
	}

	public bool haveRightDrop()
	{
		foreach(Rock rock in mylst_Rock)
		{
			if(!rock.myIsSafe && rock.myDir == 1)
			{
				return true;
			}
		}
		return false;
	}

	public void ClearAllObs()
	{
		for(int i=mylst_Rock.Count-1;i>=0;i--)
		{
			Rock rock = mylst_Rock[i];
			rock.SelfDestory();
			mylst_Rock.Remove(rock);
		}
	}
}

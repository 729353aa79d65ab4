/*
 * Pairs a left and a right platform and caches each one's Block component. Step checks start the
 * chosen block's crumble timer and report whether it can be stood on. Process ticks only active
 * blocks, getRandomBlock picks among active ones, and ActivateObstacle triggers obstacles on one
 * or both sides. myDir and myObsType hold values only.
 */
using UnityEngine;

public class Level 
{
	public Level(GameObject left, GameObject right)
	{
		myLeftBlock = left;
		myRightBlock = right;
		myLeftBlockClass = myLeftBlock.GetComponent<Block>();
		myRightBlockClass = myRightBlock.GetComponent<Block>();
	}

	public GameObject myLeftBlock
	{
		get;
		set;
	}

	public GameObject myRightBlock
	{
		get;
		set;
	}

	public int myDir
	{
		set;
		get;
	}

	public int myObsType
	{
		set;
		get;
	}

	public Block myLeftBlockClass
	{
		get;
		set;
	}
	
	public Block myRightBlockClass
	{
		get;
		set;
	}

	public bool isLeftStepON()
	{
		// The break starts on every check, even a failed step, because StartToBreak runs before
		// the visibility test.
		myLeftBlockClass.StartToBreak();
		// A step succeeds only if the block is shown and carries no defend block.
		return (myLeftBlock.activeSelf && !myLeftBlockClass.myHaveDefBlk);
	}

	public bool isRightStepON()
	{
		myRightBlockClass.StartToBreak();
		return (myRightBlock.activeSelf && !myRightBlockClass.myHaveDefBlk);
	}

	public void Destory()
	{
		GameObject.Destroy(myLeftBlock);
		GameObject.Destroy(myRightBlock);
	}

	public Block getRandomBlock()
	{
		if(myLeftBlock.activeSelf && myRightBlock.activeSelf)
		{
			// With both active, a roll of 0..49 picks left and anything else right; with one
			// active, that one is returned; with neither, null.
			int rand = Random.Range(0, 100);
			if(rand < 50)
			{
				return myLeftBlockClass;
			}
			return myRightBlockClass;
		}
		else
		{
			if(myLeftBlock.activeSelf)
			{
				return myLeftBlockClass;
			}
			else if(myRightBlock.activeSelf)
			{
				return myRightBlockClass;
			}
		}
		
		return null;
	}

	public void Process(float dt)
	{
		if(myLeftBlock.activeSelf)
		{
			myLeftBlockClass.Process(dt);
		}
		if(myRightBlock.activeSelf)
		{
			myRightBlockClass.Process(dt);
		}
	}

	public void ActivateObstacle(int dir)
	{
		// 0 triggers both sides, -1 left and 1 right; any other value does nothing.
		if(dir == 0)
		{
			myLeftBlockClass.ActivateObs(-1);
			myRightBlockClass.ActivateObs(1);
		}
		else if(dir == -1)
		{
			myLeftBlockClass.ActivateObs(-1);
		}
		else if(dir == 1)
		{
			myRightBlockClass.ActivateObs(1);
		}
	}
}

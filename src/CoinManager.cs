/*
 * Spawns coin drops from a single registered instance. Init runs once: it registers the instance,
 * computes the drop rate from the game's drop-rate level and loads the coin prefab. genCoin rolls
 * a percentage against that rate and tracks each spawned coin, naming it with its level.
 * UpdateCoinList uses that name to destroy coins left well below the character. getInstance
 * returns null until Init has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinManager
{
	bool myInitFlag = false;
	GameObject myRefCoin;
	List<GameObject> myLst_Coin;
	int myRate = 0;

	private static CoinManager _instance = null;

	public static CoinManager getInstance()
	{
		return _instance;
	}

	public void Init()
	{
		if(myInitFlag)
		{
			return;
		}
		_instance = this;
		myLst_Coin = new List<GameObject>();
		CalDropRate();
		myRefCoin = (Resources.Load("Prefab/CoinObj") as GameObject);

		myInitFlag = true;
	}

	public int getDropRate()
	{
		return myRate;
	}

	public void CalDropRate()
	{
		myRate = ConstentRes.LEVEL_DROP_INIT_VAL;
		for(int i=0;i<Game.getInstance().myDropRateLevel;i++)
		{
			// Step i adds i/3 plus the per-level bonus, truncated after summing; with a bonus of
			// 1, steps 0..2 each add 1 and step 3 adds 2.
			myRate += (int)((i / 3f) + ConstentRes.LEVEL_DROP_EACH);
		}
	}

	public void AddDropRate()
	{
		// Uses the current myDropRateLevel as the step index, the same formula as one CalDropRate
		// iteration.
		myRate += (int)((Game.getInstance().myDropRateLevel / 3f) + ConstentRes.LEVEL_DROP_EACH);
		Debug.Log("Rate: " + myRate);
	}

	public GameObject genCoin(int level)
	{
		GameObject ret = null;
		// Range(1, 101) yields 1..100, so a rate of 30 drops a coin 30% of the time, and 100 or
		// more always drops.
		int diceInt = UnityEngine.Random.Range(1, 101);
		if(diceInt <= myRate)
		{
			ret = GameObject.Instantiate(myRefCoin) as GameObject;
			myLst_Coin.Add(ret);
			ret.name = "Coin_" + level;
		}

		return ret;
	}

	public void UpdateCoinList()
	{
		for(int i=myLst_Coin.Count-1;i>=0;i--)
		{
			GameObject coin = myLst_Coin[i];
			string[] temp = coin.name.Split('_');
			if(temp.Length >= 2)
			{
				int level = int.Parse(temp[1]);
				// Coins from more than seven levels below the character are destroyed, reading the
				// level from the "Coin_" name suffix.
				if(level < Chararacter.getInstance().getMyLevel() - 7)
				{
					GameObject.DestroyObject(coin);
					myLst_Coin.RemoveAt(i);
				}
			}
		}
	}

	public void Reset()
	{
		for(int i=myLst_Coin.Count-1;i>=0;i--)
		{
			GameObject coin = myLst_Coin[i];
			GameObject.DestroyObject(coin);
		}
		myLst_Coin.Clear();
	}

	public void setPause(bool pause)
	{
		int speed = 1;
		if(pause)
		{
			// Freezes or resumes coin animations by setting Animator speed to 0 or 1.
			speed = 0;
		}
		foreach(GameObject obj in myLst_Coin)
		{
			Animator anim = obj.GetComponent<Animator>();
			if(anim != null)
			{
				anim.speed = speed;
			}
		}
	}
}

/*
 * A serializable container for persisted player progress, coin total, upgrade levels and prompt
 * and tutorial state.
 */
using UnityEngine;

[System.Serializable]
public class SaveData
{
	public int myHighestLevel
	{
		set;
		get;
	}

	public int myCoin
	{
		set;
		get;
	}

	public int myTimeLevel
	{
		set;
		get;
	}

	public int myCoinLevel
	{
		set;
		get;
	}

	public int myBoostLevel
	{
		set;
		get;
	}

	public int myDropLevel
	{
		set;
		get;
	}

	public int myRateUsCount
	{
		set;
		get;
	}

	public bool myTutorial
	{
		set;
		get;
	}
}

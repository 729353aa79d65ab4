/*
 * Holds hit points for a defensive block, starting at one; setMaxHp resets current and maximum
 * together.
 */
using UnityEngine;

public class DefendBlock : MonoBehaviour 
{
	// Use this for initialization
	void Awake() 
	{
		myMaxHp = myHp = 1;
	}

	public float myHp
	{
		set;
		get;
	}

	public float myMaxHp
	{
		set;
		get;
	}

	public void SetParentBlock(Block blk)
	{
	}

	public void setMaxHp(int hp)
	{
		myMaxHp = myHp = hp;
	}

	public void setTargetColor(Color color)
	{
	}
}

/*
 * Animation-event hook whose DieEvent hides the owning Block, marking it fallen.
 */
using UnityEngine;

public class BlockObj : MonoBehaviour 
{
	[SerializeField]
	private Block myBlockClass;

	private void DieEvent()
	{
		myBlockClass.setBlockActive(false);
	}
}

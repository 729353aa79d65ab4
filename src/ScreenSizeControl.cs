/*
 * Scales the object uniformly so the reference width spans the screen width.
 */
using UnityEngine;

public class ScreenSizeControl : MonoBehaviour 
{
	void Start()
	{
		float scaleX = Screen.width / Util.myReferenceWidth;
		transform.localScale = new Vector3(scaleX, scaleX, 1);
	}
}

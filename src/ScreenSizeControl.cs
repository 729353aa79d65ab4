using UnityEngine;

public class ScreenSizeControl : MonoBehaviour 
{
	void Start()
	{
		// Scales uniformly from a 1080-wide reference to the screen width.
		float scaleX = (float)Screen.width / (float)(1080);
		transform.localScale = new Vector3(scaleX, scaleX, 1);
	}
}

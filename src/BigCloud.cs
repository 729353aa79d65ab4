/*
 * Fades a sprite in, then fades its cloud child to half opacity, then drifts the cloud up and down
 * with tweens after random waits.
 */
using UnityEngine;

public class BigCloud : MonoBehaviour {
	[SerializeField]
	private GameObject myObj_Cloud;
	[SerializeField]
	private SpriteRenderer myCloudRender;
	private SpriteRenderer myRender;
	private bool myIsMoving;
	private float myTimer = 10;
	public void Init()
	{
		// Process and Reset read myRender, so Init must be called before them.
		myRender = GetComponent<SpriteRenderer> ();
		// The integer range gives a wait of 10 to 16 seconds.
		myTimer = Random.Range(10,17);
	}
	public void Process(float dt)
	{
		if (!this.gameObject.activeSelf) {
			return;
		}
		// Alpha grows by dt, so each fade takes about a second, and only one stage advances per
		// call.
		if (myRender.color.a < 1) {
			myRender.color = new Color(myRender.color.r,myRender.color.g,myRender.color.b,myRender.color.a+dt);
		}
		else if (myCloudRender.color.a < 0.5) {
			if(!myObj_Cloud.activeSelf)
			{
				myObj_Cloud.SetActive(true);
			}
			myCloudRender.color = new Color(myCloudRender.color.r,myCloudRender.color.g,myCloudRender.color.b,myCloudRender.color.a+dt*1.2f);
			Debug.Log(myCloudRender.color.a + " 123 4 ");
		} 
		else if(!myIsMoving)
		{
			myTimer -=dt;
			if(myTimer < 0)
			{
				myIsMoving = true;
				float h = 0.591f;
				// A cloud at or above 0 moves to -0.2, and otherwise to 0.591, over 10 seconds.
				if(myObj_Cloud.transform.localPosition.y >= 0)
				{
					h = -0.2f;
				}
				Debug.Log(" "+h);
				LeanTween.moveLocalY(myObj_Cloud,h,10).setOnComplete(()=>
				{
					myTimer = Random.Range(10,17);
					myIsMoving = false;
				});
			}
		}
	}
	public void Reset()
	{
		myRender.color = new Color(myRender.color.r,myRender.color.g,myRender.color.b,0);
		myCloudRender.color = new Color(myCloudRender.color.r,myCloudRender.color.g,myCloudRender.color.b,0);
		myTimer = Random.Range(10,17);
		myIsMoving = false;
		// Process returns early while the object is inactive.
		this.gameObject.SetActive (false);
		myObj_Cloud.SetActive (false);
	}
}

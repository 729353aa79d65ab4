using UnityEngine;

public class Smoke : MonoBehaviour 
{
	private float myTimer = 0;
	// Update is called once per frame
	void Update () 
	{
		// Destroys its object two seconds after spawning.
		if(myTimer < 2)
		{
			myTimer += Time.deltaTime;
			if(myTimer >= 2)
			{
				GameObject.DestroyObject(gameObject);
			}
		}
	}
}
